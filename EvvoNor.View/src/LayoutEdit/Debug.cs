namespace EvvoNor.Utils
{
    /// <summary>
    /// 调试输出
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// 写一行到调试输出
        /// </summary>
        public static void PrintLog(string message)
        {
            System.Diagnostics.Debug.WriteLine(message);
        }
    }
}

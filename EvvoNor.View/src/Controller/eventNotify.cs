namespace EvvoNor.Controller
{
    /// <summary>
    /// 设计器里的通知标志
    /// </summary>
    public static class eventNotify
    {
        /// <summary>
        /// 设备分类已改动，设备树要重新加载
        /// </summary>
        public static bool EventBsolre { get; set; }
    }
}

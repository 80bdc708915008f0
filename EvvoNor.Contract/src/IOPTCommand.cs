namespace EvvoNor.Contract
{
    /// <summary>
    /// 操作命令行接口
    /// </summary>
    public interface IOPTCommand
    {
        /// <summary>
        /// 执行命令
        /// </summary>
        void Execute();
        /// <summary>
        /// 撤销命令
        /// </summary>
        void Undo();
    }
}

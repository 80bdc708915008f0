namespace EvvoNor.Utils
{
    /// <summary>
    /// 文件路径（加载图片等时由加载方填上保存的位置）
    /// </summary>
    public class PathEx
    {
        /// <summary>
        /// 完整路径
        /// </summary>
        public string FullPath { get; set; }
    }
}

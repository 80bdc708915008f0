using EvvoNor.Enity;

namespace EvvoNor.UC
{
    /// <summary>
    /// 设计器缓存：属性面板读取的当前工程信息
    /// </summary>
    public static class DesignerCache
    {
        /// <summary>
        /// 当前打开的工程；由主程序在打开或新建工程时设置，未打开工程时为 null
        /// </summary>
        public static EnityProject ProjectInfo { get; set; }
    }
}

using System;
using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 图标库中的一个图标;控件只保存图标ID,载入时到All中按ID找回图标
    /// </summary>
    [Serializable]
    public class EnityIcon
    {
        /// <summary>
        /// 图标库
        /// </summary>
        public static ObservableCollection<EnityIcon> All = new ObservableCollection<EnityIcon>();

        /// <summary>
        /// 图标ID
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// 图标文件名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 图标文件的路径或资源URI
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// 文件替换次数,附在路径后使图片重新读取
        /// </summary>
        public int RefreshCount { get; set; }
    }
}

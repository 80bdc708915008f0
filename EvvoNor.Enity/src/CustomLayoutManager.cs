/*
 * Keeps one process-wide list of named custom layouts behind a singleton. The private constructor
 * and the readonly field mean the list object never changes; only its contents do.
 */
using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 自定义布局管理：保存工程中全部已命名的大屏布局
    /// </summary>
    public class CustomLayoutManager
    {
        private static readonly CustomLayoutManager instance = new CustomLayoutManager();
        private readonly ObservableCollection<CustomLayout> layoutList = new ObservableCollection<CustomLayout>();

        private CustomLayoutManager()
        {
        }

        public static CustomLayoutManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 布局列表，供动作界面按名称选择
        /// </summary>
        public ObservableCollection<CustomLayout> LayoutList
        {
            get { return layoutList; }
        }
    }
}

/*
 * Copy helpers for container controls: action lists are duplicated per event through
 * Utility.Clone, and child controls through each control's own Clone.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvvoNor.DataProviders;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 容器类控件（画面、网页）合并与复制动作集、子控件时用到的集合操作
    /// </summary>
    public static class EnityCollectionExtensions
    {
        /// <summary>
        /// 把序列装入新的可通知集合
        /// </summary>
        public static ObservableCollection<T> ConvertToObservable<T>(this IEnumerable<T> items)
        {
            return new ObservableCollection<T>(items);
        }

        /// <summary>
        /// 复制动作集：每个事件的动作列表各自复制
        /// </summary>
        public static Dictionary<string, ObservableCollection<EnityAction>> Clone(this Dictionary<string, ObservableCollection<EnityAction>> actions)
        {
            // Each event key maps to a new collection, so adding or removing actions in the copy
            // leaves the source untouched.
            Dictionary<string, ObservableCollection<EnityAction>> dic = new Dictionary<string, ObservableCollection<EnityAction>>();
            foreach (var item in actions)
            {
                // A null action list stays null in the copy, because Utility.Clone returns null
                // for null.
                dic.Add(item.Key, Utility.Clone(item.Value));
            }
            return dic;
        }

        /// <summary>
        /// 复制子控件：每个子控件经它自己的Clone复制，不能复制的（Clone为null）不放入
        /// </summary>
        public static ObservableCollection<EnityControl> Clone(this ObservableCollection<EnityControl> controls)
        {
            // Order is kept and null results are dropped; a null element in controls throws
            // NullReferenceException at c.Clone().
            return new ObservableCollection<EnityControl>(controls.Select(c => c.Clone()).Where(c => c != null));
        }
    }
}

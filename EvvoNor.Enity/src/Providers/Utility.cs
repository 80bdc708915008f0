/*
 * Holds project-wide services: the current AppProvider, a lazily built map from class name to
 * every concrete EnityControl type in its assembly, and deep copying of action lists. AppProvider
 * hands out action-source codes by counting up per type from the last number it issued. It hands
 * out control names by taking the smallest free number. Both check EnityControl.list for values
 * already in use.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvvoNor.Enity;

namespace EvvoNor.DataProviders
{
    /// <summary>
    /// 当前工程的数据服务
    /// </summary>
    public static class Utility
    {
        private static AppProvider _currentApp = new AppProvider();
        private static Dictionary<string, Type> _enityType;

        /// <summary>
        /// 当前工程
        /// </summary>
        public static AppProvider CurrentApp
        {
            get { return _currentApp; }
            // Replacing the provider also drops the per-type counters kept in the old one.
            set { _currentApp = value; }
        }

        /// <summary>
        /// 实体类名到实体类型
        /// </summary>
        public static Dictionary<string, Type> EnityType
        {
            get
            {
                if (_enityType == null)
                {
                    _enityType = typeof(EnityControl).Assembly.GetTypes()
                        .Where(t => typeof(EnityControl).IsAssignableFrom(t) && !t.IsAbstract)
                        .ToDictionary(t => t.Name, t => t);
                }
                return _enityType;
            }
        }

        /// <summary>
        /// 复制动作集合,每个动作连同子动作复制一份
        /// </summary>
        public static ObservableCollection<EnityAction> Clone(ObservableCollection<EnityAction> actions)
        {
            if (actions == null)
            {
                // A null input passes through as null rather than as an empty collection.
                return null;
            }
            ObservableCollection<EnityAction> list = new ObservableCollection<EnityAction>();
            foreach (EnityAction action in actions)
            {
                list.Add(action.Clone());
            }
            return list;
        }
    }

    /// <summary>
    /// 工程内的编码与名称分配
    /// </summary>
    public class AppProvider
    {
        private readonly Dictionary<string, int> codeIndex = new Dictionary<string, int>();

        /// <summary>
        /// 分配新的动作源编码:类型名加序号,如"EnityDial1",跳过工程中已有的编码
        /// </summary>
        public string CreateCode(string enityType)
        {
            HashSet<string> used = new HashSet<string>(EnityControl.list.OfType<IActionSource>().Select(s => s.Code).Where(c => c != null));
            lock (codeIndex)
            {
                int index;
                // An unseen type leaves index at 0, so its first code is numbered 1. Example: with
                // the counter for "EnityDial" at 2 and "EnityDial3" in use, the result is
                // "EnityDial4" and 4 is stored.
                codeIndex.TryGetValue(enityType, out index);
                string code;
                do
                {
                    index++;
                    code = enityType + index;
                } while (used.Contains(code));
                codeIndex[enityType] = index;
                return code;
            }
        }

        /// <summary>
        /// 分配新的控件名称:名称加最小的未用序号,如"视频预览1"
        /// </summary>
        public string CreateName(string name)
        {
            HashSet<string> used = new HashSet<string>(EnityControl.list.Select(c => c.Name).Where(n => n != null));
            int index = 1;
            // Example: with "Image1" and "Image3" taken, "Image" yields "Image2". Nothing is
            // reserved, so two calls made before either name is used return the same result.
            while (used.Contains(name + index))
            {
                index++;
            }
            return name + index;
        }
    }
}

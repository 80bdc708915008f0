/*
 * Finds an action source by its code. It searches the IActionSource items in EnityControl.list
 * first, then the items held in a public static All field or property of each non-interface
 * IActionSource type in this assembly. Sources are produced lazily, so the search stops at the
 * first match. When two sources share a code, the one from EnityControl.list wins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 动作源查找
    /// </summary>
    public static class ActionHelper
    {
        /// <summary>
        /// 按编号查找动作源:先找工程实体集合EnityControl.list,再找各动作源类型的静态集合All
        /// (设备、内存变量、监测方案、定时器、各类控件...)。找不到返回null。
        /// </summary>
        public static IActionSource GetActionSourceByCode(string code)
        {
            // A null or empty code returns null without enumerating any source.
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }
            return GetActionSources().FirstOrDefault(s => s.Code == code);
        }

        private static IEnumerable<IActionSource> GetActionSources()
        {
            foreach (IActionSource source in EnityControl.list.OfType<IActionSource>())
            {
                yield return source;
            }
            foreach (Type type in typeof(IActionSource).Assembly.GetTypes().Where(t => typeof(IActionSource).IsAssignableFrom(t) && !t.IsInterface))
            {
                IEnumerable all = null;
                // DeclaredOnly skips an All inherited from a base type, so a base type's list is
                // read only for that base type itself; a field is tried before a property.
                FieldInfo field = type.GetField("All", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    all = field.GetValue(null) as IEnumerable;
                }
                else
                {
                    PropertyInfo property = type.GetProperty("All", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
                    if (property != null)
                    {
                        all = property.GetValue(null) as IEnumerable;
                    }
                }
                if (all == null)
                {
                    continue;
                }
                // ToList copies the items before any is yielded; items that are not IActionSource
                // are dropped.
                foreach (IActionSource source in all.OfType<IActionSource>().ToList())
                {
                    yield return source;
                }
            }
        }
    }
}

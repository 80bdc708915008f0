/*
 * Keeps one count per name in a single shared instance, which is created when the type is
 * initialised and returned by every Instance() call.
 */
using System.Collections.Generic;

namespace EvvoNor.View
{
    /// <summary>
    /// 设计器里各类对象的数量统计
    /// </summary>
    public class StatisticsSingleton
    {
        private static readonly StatisticsSingleton instance = new StatisticsSingleton();
        private readonly Dictionary<string, int> counts = new Dictionary<string, int>();

        public static StatisticsSingleton Instance()
        {
            return instance;
        }

        /// <summary>
        /// 登记某类对象的数量
        /// </summary>
        public void PropaGanda(string name, int count)
        {
            // The indexer adds a new name or overwrites the earlier count; counts are never
            // summed.
            counts[name] = count;
        }
    }
}

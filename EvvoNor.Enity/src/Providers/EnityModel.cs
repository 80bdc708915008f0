/*
 * Lists the project's entities by filtering EnityControl.list to EnityBase items; the query is
 * lazy and runs again on every enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using EvvoNor.Enity;

namespace EvvoNor.DataProviders
{
    /// <summary>
    /// 工程实体模型
    /// </summary>
    public static class EnityModel
    {
        /// <summary>
        /// 工程中的全部实体
        /// </summary>
        public static IEnumerable<EnityBase> EnityAll
        {
            get { return EnityControl.list.OfType<EnityBase>(); }
        }
    }
}

/*
 * Holds learned infrared codes in one static list. DataList returns that same list, so callers add
 * to it and clear it in place.
 */
using System.Collections.Generic;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 学到的红外码
    /// </summary>
    public static class IrInfo
    {
        private static readonly List<string> dataList = new List<string>();

        /// <summary>
        /// 学到的红外码数据
        /// </summary>
        public static List<string> DataList
        {
            get { return dataList; }
        }
    }
}

/*
 * Turns a loosely typed value read from the UI into a bool by testing its cases in order.
 */
using System;
using System.Globalization;

namespace EvvoNor.Common
{
    /// <summary>
    /// 界面取值的判断
    /// </summary>
    public static class UIControler
    {
        /// <summary>
        /// 值是否为“真”：空为假，bool 取其值，"true"/"false" 按文字，其余按数值非零
        /// </summary>
        public static bool IsTrue(object value)
        {
            if (value == null)
            {
                return false;
            }
            if (value is bool)
            {
                return (bool)value;
            }
            bool b;
            // bool.TryParse ignores case, so "True" and "FALSE" are accepted as words.
            if (value is string && bool.TryParse((string)value, out b))
            {
                return b;
            }
            return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
        }
    }
}

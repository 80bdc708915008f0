/*
 * Exposes the program's base directory.
 */
using System;

namespace EvvoNor.Enity
{
    public static class GlobalControl
    {
        /// <summary>
        /// 程序所在目录,不带末尾的目录分隔符
        /// </summary>
        public static string CurrentPath
        {
            // Trailing slashes or backslashes are trimmed, so "D:\Bin\" becomes "D:\Bin".
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/'); }
        }
    }
}

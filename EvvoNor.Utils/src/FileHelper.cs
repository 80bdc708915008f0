using System;
using System.IO;

namespace EvvoNor.Utils
{
    /// <summary>
    /// 程序文件位置
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// 程序所在文件夹，以路径分隔符结尾
        /// </summary>
        public static string GetAppPath()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory;
            // Callers can append a file name directly, e.g. C:\App becomes C:\App\.
            return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
        }
    }
}

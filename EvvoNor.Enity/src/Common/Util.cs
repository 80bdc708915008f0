/*
 * Holds the data directory configuration and the per-type name counters shared across the process.
 */
using System;
using System.Collections.Generic;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 模板配置:数据文件所在目录
    /// </summary>
    public class TemplateConfig
    {
        /// <summary>
        /// System.IO is spelled out because Path in this namespace names the data file class. The
        /// base directory is joined with "Data" plus a trailing separator, so a file name such as
        /// Path.MemoryPath can be appended directly.
        /// </summary>
        private string _dataDirectoryPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data") + System.IO.Path.DirectorySeparatorChar;

        /// <summary>
        /// 数据目录,以目录分隔符结尾,后接数据文件名
        /// </summary>
        public string DataDirectoryPath
        {
            get { return _dataDirectoryPath; }
            set { _dataDirectoryPath = value; }
        }
    }

    public static class Util
    {
        private static TemplateConfig _templateConfig = new TemplateConfig();
        private static readonly Dictionary<string, int> nameIndex = new Dictionary<string, int>();

        public static TemplateConfig TemplateConfig
        {
            get { return _templateConfig; }
            set { _templateConfig = value; }
        }

        /// <summary>
        /// 同一类控件的名称序号:每次调用加一,如第一次"1",第二次"2"
        /// </summary>
        public static string GetName(string type)
        {
            // The lock keeps concurrent callers from receiving the same number.
            lock (nameIndex)
            {
                int index;
                // A type not seen before leaves index at 0, so its first name is "1". Counters are
                // case-sensitive per type string and live only in memory.
                nameIndex.TryGetValue(type, out index);
                index++;
                nameIndex[type] = index;
                return index.ToString();
            }
        }
    }
}

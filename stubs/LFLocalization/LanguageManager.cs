// Stand-in for LFLocalization.LanguageManager (outside library, not served on NuGet): reads the program's string
// table, the INI file "Language.ini" beside the program (UTF-8, "[Section]" lines, "Key=Value" lines, ';' comments),
// falling back to the key when the file, section or key is missing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LFLocalization
{
    public static class LanguageManager
    {
        private static Dictionary<string, Dictionary<string, string>> table;
        private static string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language.ini");

        /// <summary>
        /// String table file; setting it reloads the table on the next lookup.
        /// </summary>
        public static string FileName
        {
            get { return fileName; }
            set { fileName = value; table = null; }
        }

        public static string GetLocalizationValue(string section, string key)
        {
            Dictionary<string, Dictionary<string, string>> current = table;
            if (current == null)
            {
                current = Load(fileName);
                table = current;
            }
            Dictionary<string, string> values;
            string value;
            if (section != null && key != null && current.TryGetValue(section, out values) && values.TryGetValue(key, out value))
            {
                return value;
            }
            return key;
        }

        private static Dictionary<string, Dictionary<string, string>> Load(string file)
        {
            Dictionary<string, Dictionary<string, string>> result = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            if (!File.Exists(file))
            {
                return result;
            }
            Dictionary<string, string> values = null;
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    if (!result.TryGetValue(name, out values))
                    {
                        values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        result.Add(name, values);
                    }
                    continue;
                }
                int index = line.IndexOf('=');
                if (values != null && index > 0)
                {
                    values[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
                }
            }
            return result;
        }
    }
}

using System.Configuration;

namespace EvvoNor.Common
{
    /// <summary>
    /// 程序设置：程序配置文件（App.config，随程序为 EvvoNor.View.dll.config）appSettings 里的值，
    /// 没有这一项时用缺省值
    /// </summary>
    public static class ProgramSettings
    {
        public static string GetString(string key, string defaultValue)
        {
            string value = ConfigurationManager.AppSettings[key];
            return value ?? defaultValue;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return int.TryParse(ConfigurationManager.AppSettings[key], out value) ? value : defaultValue;
        }
    }
}

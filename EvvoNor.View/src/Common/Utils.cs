using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace EvvoNor.Common
{
    /// <summary>
    /// 设置文件的读写与升级指令的字节转换
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// 授权信息文件（程序目录下）
        /// </summary>
        public static readonly string UserInfPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserInfo.json");

        /// <summary>
        /// 从 JSON 文件读出对象；文件不存在或读不出时为 default
        /// </summary>
        public static T ReadFromFile<T>(string path)
        {
            try
            {
                return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path, Encoding.UTF8)) : default(T);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// 把对象写成 JSON 文件；写成功返回 true
        /// </summary>
        public static bool WriteToFile<T>(T obj, string path)
        {
            try
            {
                File.WriteAllText(path, JsonConvert.SerializeObject(obj, Formatting.Indented), Encoding.UTF8);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 8 字节，高位在前
        /// </summary>
        public static byte[] LongToBytes(ulong value)
        {
            byte[] bytes = new byte[8];
            for (int i = 7; i >= 0; i--)
            {
                bytes[i] = (byte)value;
                value >>= 8;
            }
            return bytes;
        }
    }
}

using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvvoNor.Utils
{
    /// <summary>
    /// 发给终端的 JSON 文本所装的内容
    /// </summary>
    public enum _JsonTpname
    {
        /// <summary>
        /// 设备列表
        /// </summary>
        ListDevicek,
    }

    public static class JsonSerialize
    {
        /// <summary>
        /// 序列化为 {"名称": 内容}，名称说明装的是什么；返回按 encoding 存成文本后读回的内容
        /// （该编码写不出的字符成为替代字符）
        /// </summary>
        public static string SerializeJson(this object obj, Encoding encoding, _JsonTpname tpname)
        {
            JObject json = new JObject();
            json[tpname.ToString()] = obj == null ? JValue.CreateNull() : JToken.FromObject(obj);
            string text = json.ToString(Formatting.None);
            return encoding.GetString(encoding.GetBytes(text));
        }
    }
}

using Newtonsoft.Json;
using System.Collections.Concurrent;

namespace EvvoNor.Utils.Avsys
{
    /// <summary>
    /// Property names have no JsonProperty attributes, so Newtonsoft.Json reads and writes them
    /// exactly as spelled, and renaming one changes the JSON field name. profileDescription and
    /// parentToken are typed object, so they accept any JSON value, not only strings.
    /// </summary>
    public class SignalInfoAvsys
    {
        public string token { get; set; }
        /// <summary>
        /// 信号描述
        /// </summary>
        public object profileDescription { get; set; }
        /// <summary>
        /// 源设备风格
        /// </summary>
        public string deviceToken { get; set; }

        /// <summary>
        /// 分组
        /// </summary>
        public object parentToken { get; set; }

        /// <summary>
        /// 信号地址
        /// </summary>
        public string address { get; set; }

        /// <summary>
        /// 从站地址
        /// </summary>
        public string slaveAddress { get; set; }

        /// <summary>
        /// 通讯协议
        /// </summary>
        public string protocol { get; set; }

        /// <summary>
        /// 细化
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// 系统
        /// </summary>
        public string system { get; set; }

        /// <summary>
        /// 信号IP地址
        /// </summary>
        public string deviceIp { get; set; }

        /// <summary>
        /// 编码器
        /// </summary>
        public string encoder { get; set; }

        /// <summary>
        /// 目标源设备
        /// </summary>
        public string mudpAddress { get; set; }

        /// <summary>
        /// 目标 从机地址
        /// </summary>
        public string mudpSlaveAddress { get; set; }
    }
}

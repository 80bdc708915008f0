/*
 * Mutable signal record made only of string properties, with no logic; every property is null
 * until assigned, so readers should check before use.
 */
namespace EvvoNor.Utils.Avsys
{
    public class SignalAvsys
    {
        //信号地址
        public string address { get; set; }
        //信号描述
        public string description { get; set; }
        //设备IP
        public string deviceIp { get; set; }
        //设备token
        public string deviceToken { get; set; }
        //设备协议
        public string protocol { get; set; }
        //从机地址
        public string slaveAddress { get; set; }
        //对应的系统
       public string system { get; set; }
    }
}

using System;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 设备接口(端子),由设备型号的接口表解析而来
    /// </summary>
    [Serializable]
    public class SystemDeviceInterface
    {
        /// <summary>
        /// 接口名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 接口方向
        /// </summary>
        public InterfaceDirection Direction { get; set; }
    }
}

using System;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 设备参数(系统参数或用户自定义参数),由设备型号的参数表解析而来
    /// </summary>
    [Serializable]
    public class SystemDeviceParameter
    {
        /// <summary>
        /// 参数名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 参数值
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue { get; set; }
        /// <summary>
        /// 数据类型
        /// </summary>
        public string DataType { get; set; }
        /// <summary>
        /// 适用的控件类型,空表示所有控件类型
        /// </summary>
        public string ControlType { get; set; }
    }
}

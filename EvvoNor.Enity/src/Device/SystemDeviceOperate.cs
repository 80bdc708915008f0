using System;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 设备操作(指令),Content中的"[参数名]"由设备的用户参数替换
    /// </summary>
    [Serializable]
    public class SystemDeviceOperate
    {
        /// <summary>
        /// 指令ID
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// 指令名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 指令内容
        /// </summary>
        public string Content { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}

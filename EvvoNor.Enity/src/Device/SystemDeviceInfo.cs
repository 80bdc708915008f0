/*
 * Serializable device-category record; a zero CategoryId marks a category not yet saved.
 */
using System;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 设备分类信息,CategoryId为0表示尚未保存的新分类
    /// </summary>
    [Serializable]
    public class SystemDeviceInfo
    {
        public int CategoryId { get; set; }
        public string Name { get; set; }
    }
}

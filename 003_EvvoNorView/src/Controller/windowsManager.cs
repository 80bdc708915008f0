using System.Collections.Generic;
using EvvoNor.Enity;

namespace EvvoNor.Controller
{
    /// <summary>
    /// 设计器的窗口与设备管理
    /// </summary>
    public static class windowsManager
    {
        private static readonly DeviceManager deviceManager = new DeviceManager();

        /// <summary>
        /// 已加载的设备分类
        /// </summary>
        public static DeviceManager DeviceManager
        {
            get { return deviceManager; }
        }
    }

    /// <summary>
    /// 已加载的设备分类
    /// </summary>
    public class DeviceManager
    {
        private readonly List<SystemDeviceInfo> loaded = new List<SystemDeviceInfo>();

        /// <summary>
        /// 已加载的设备分类
        /// </summary>
        public IList<SystemDeviceInfo> LoadedDevices
        {
            get { return loaded.AsReadOnly(); }
        }

        /// <summary>
        /// 加载设备分类
        /// </summary>
        public void LoadDevice(SystemDeviceInfo info)
        {
            if (!loaded.Contains(info))
            {
                loaded.Add(info);
            }
        }

        /// <summary>
        /// 卸载设备分类
        /// </summary>
        public void UnLoadDevice(SystemDeviceInfo info)
        {
            loaded.Remove(info);
        }
    }
}

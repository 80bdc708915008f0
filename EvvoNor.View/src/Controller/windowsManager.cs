/*
 * Holds one process-wide DeviceManager that exposes its loaded device categories as a read-only
 * live view. Callers load and unload SystemDeviceInfo entries through its methods, and
 * DataManager.Add loads each stored category here.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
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
        private readonly ObservableCollection<SystemDeviceInfo> loaded = new ObservableCollection<SystemDeviceInfo>();
        private readonly ReadOnlyObservableCollection<SystemDeviceInfo> loadedView;

        public DeviceManager()
        {
            // The view wraps the same collection, so readers see every add and remove and its
            // change notifications but cannot change it themselves.
            loadedView = new ReadOnlyObservableCollection<SystemDeviceInfo>(loaded);
        }

        /// <summary>
        /// 设备文本文件（发给终端的设备列表）的编码
        /// </summary>
        public Encoding TextFileCoding { get; set; } = Encoding.UTF8;

        /// <summary>
        /// 已加载的设备分类（设备列表按它显示分类；卸载再加载使改名后的分类重新显示）
        /// </summary>
        public ReadOnlyObservableCollection<SystemDeviceInfo> LoadedDevices
        {
            get { return loadedView; }
        }

        /// <summary>
        /// 加载设备分类
        /// </summary>
        public void LoadDevice(SystemDeviceInfo info)
        {
            // The Contains check keeps a category from being listed twice when it is loaded again.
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
            // Removing a category that is not loaded does nothing.
            loaded.Remove(info);
        }
    }
}

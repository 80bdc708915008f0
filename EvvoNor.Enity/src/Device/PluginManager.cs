/*
 * Loads and caches one IDevice per device-library name. GetDevice turns the name into a DLL path
 * under the Plugins folder. It creates the first concrete IDevice type found in that DLL and
 * stores the result, null included, in a shared dictionary guarded by a lock. GetFunctions then
 * reads a plugin's functions, with a null plugin or a null result turned into an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 设备插件管理:按设备的设备库组件名(DllName)从程序目录下的Plugins文件夹加载插件
    /// </summary>
    public static class PluginManager
    {
        /// <summary>
        /// Keys are DllName exactly as given and are compared ignoring case, so "Cam" and "CAM"
        /// share an entry but "Cam" and "Cam.dll" do not.
        /// </summary>
        private static readonly Dictionary<string, IDevice> devices = new Dictionary<string, IDevice>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// 插件目录
        /// </summary>
        public static string PluginDirectory
        {
            get { return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins"); }
        }

        /// <summary>
        /// 取设备对应的插件,没有组件名或找不到组件时返回null
        /// </summary>
        public static IDevice GetDevice(EnityDevice device)
        {
            if (device == null || string.IsNullOrEmpty(device.DllName))
            {
                return null;
            }
            lock (devices)
            {
                IDevice idevice;
                if (devices.TryGetValue(device.DllName, out idevice))
                {
                    return idevice;
                }
                // Example: DllName "Cam" becomes <base>\Plugins\Cam.dll, while "Cam.DLL" already
                // ends in .dll ignoring case and is left unchanged.
                string file = System.IO.Path.Combine(PluginDirectory, device.DllName);
                if (!file.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
                {
                    file += ".dll";
                }
                if (File.Exists(file))
                {
                    Assembly assembly = Assembly.LoadFrom(file);
                    // Takes the first type, in GetTypes order, that implements IDevice, is not
                    // abstract (which also rules out interfaces) and has a public parameterless
                    // constructor. If LoadFrom or GetTypes throws, the exception leaves the method
                    // before anything is cached.
                    Type type = assembly.GetTypes().FirstOrDefault(t => typeof(IDevice).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
                    if (type != null)
                    {
                        idevice = (IDevice)Activator.CreateInstance(type);
                    }
                }
                // A missing file or an assembly without such a type stores null, so later calls
                // for the same name return null without checking the disk again.
                devices[device.DllName] = idevice;
                return idevice;
            }
        }

        /// <summary>
        /// 取插件提供的函数,没有插件时为空列表
        /// </summary>
        public static List<EMFunctionInfo> GetFunctions(IDevice device)
        {
            if (device == null)
            {
                return new List<EMFunctionInfo>();
            }
            return device.GetFunctions() ?? new List<EMFunctionInfo>();
        }
    }
}

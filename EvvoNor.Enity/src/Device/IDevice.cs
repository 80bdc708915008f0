/*
 * Plugin contract: the loaded device type reports its callable functions through GetFunctions.
 */
using System.Collections.Generic;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 设备插件:设备库组件(DllName)中实现此接口的类型,提供设备可调用的函数
    /// </summary>
    public interface IDevice
    {
        List<EMFunctionInfo> GetFunctions();
    }
}

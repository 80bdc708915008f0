/*
 * Keeps designer objects in one process-wide DataManager, grouped into lists by exact runtime
 * type. Add appends an object, gives a new SystemDeviceInfo a category number and loads every
 * SystemDeviceInfo into windowsManager.DeviceManager. Update appends only objects not yet stored.
 * When notify is true, both then call EventNotify.OnSystemDeviceEidt with the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvvoNor.Contract;
using EvvoNor.Enity;

namespace EvvoNor.Controller
{
    /// <summary>
    /// 运行中的数据管理
    /// </summary>
    public static partial class RuntimeControllers
    {
        private static readonly DataManager dataManager = new DataManager();

        /// <summary>
        /// 设计器的数据（设备分类等），按类型存放
        /// </summary>
        public static DataManager DataManager
        {
            get { return dataManager; }
        }
    }

    /// <summary>
    /// 按类型存放设计器数据；notify 为 true 时发出系统设备修改通知
    /// </summary>
    public class DataManager
    {
        private readonly Dictionary<Type, List<object>> store = new Dictionary<Type, List<object>>();

        /// <summary>
        /// 新增：新设备分类（CategoryId 为 0）取现有最大编号加一，并加载到设备列表显示的分类里
        /// </summary>
        public void Add(object item, bool notify)
        {
            List<object> list = GetList(item.GetType());
            SystemDeviceInfo info = item as SystemDeviceInfo;
            if (info != null && info.CategoryId == 0)
            {
                // Numbers run on from the largest CategoryId in this type's list: with stored ids
                // 1 and 3 the new one gets 4; with an empty list DefaultIfEmpty yields 0, so it
                // gets 1.
                info.CategoryId = list.OfType<SystemDeviceInfo>().Select(p => p.CategoryId).DefaultIfEmpty(0).Max() + 1;
            }
            if (info != null)
            {
                windowsManager.DeviceManager.LoadDevice(info);
            }
            list.Add(item);
            if (notify)
            {
                EventNotify.OnSystemDeviceEidt(item, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 更新：已存放的对象原样保留，未存放的加进来
        /// </summary>
        public void Update(object item, bool notify)
        {
            List<object> list = GetList(item.GetType());
            if (!list.Contains(item))
            {
                list.Add(item);
            }
            if (notify)
            {
                EventNotify.OnSystemDeviceEidt(item, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Creates the list on first use. Because keys come from GetType, a subclass instance is
        /// stored apart from its base type's list.
        /// </summary>
        private List<object> GetList(Type type)
        {
            List<object> list;
            if (!store.TryGetValue(type, out list))
            {
                list = new List<object>();
                store[type] = list;
            }
            return list;
        }
    }
}

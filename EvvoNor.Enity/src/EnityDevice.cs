/*
 * Device entity that adds model, database code and plugin state to the shared device properties.
 * All is one static collection that holds every device, and Init(list) swaps in the caller's
 * collection. GetSameModelCount and GetDevByCode query a snapshot of All. Init(EnityDeviceBase)
 * fills a device from a base record by going through the property setters, so the ControlType
 * setter's database reload runs partway through the copy. GetFunctions asks PluginManager for the
 * device's plugin and then for that plugin's functions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using EvvoNor.Contract;

namespace EvvoNor.Enity
{
    public class EnityDevice : EnityDeviceBase, IActionSource
    {
        /// <summary>
        /// Shared by all code. After Init(list) replaces it, anything still holding the old
        /// collection, or subscribed to it, no longer sees updates.
        /// </summary>
        public static ObservableCollection<EnityDevice> All = new ObservableCollection<EnityDevice>();
        private string _deviceModelId;//设备型号ID
        private string _deviceModelName;//设备型号名称；
        private string _code;//当前设备在数据库中的唯一编号.
        private bool idle;//插件是否处于启用状态,如果没有启用则不检测状态

        /// <summary>
        /// 初始化设备集合
        /// </summary>
       public static void Init(ObservableCollection<EnityDevice> list)
        {
            // Replaces the reference rather than copying the items, so later changes to the
            // caller's collection show up in All.
            All = list;
        }

        /// <summary>
        /// 设备型号ID
        /// </summary>
        public string DeviceModelID
        {
            get { return _deviceModelId; }
            set { _deviceModelId = value; }
        }
        /// <summary>
        /// 设备型号名称
        /// </summary>
        public string DeviceModelName
        {
            get { return _deviceModelName; }
            set { _deviceModelName = value; }
        }
        /// <summary>
        /// 当前设备在数据库中的唯一编号.
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// 设备树里挂在本设备下的设备
        /// </summary>
        public List<EnityDevice> Children { get; set; }
        /// <summary>
        /// 动作来源类型
        /// </summary>
        public ActionSourceType ActionType
        {
            get { return ActionSourceType.Device; }
        }
        /// <summary>
        /// 获取设备提供的运算式
        /// </summary>
        /// <returns></returns>
        public List<EMFunctionInfo> GetFunctions()
        {
            IDevice idevice = PluginManager.GetDevice(this);
            return PluginManager.GetFunctions(idevice);
        }

        /// <summary>
        /// 获取当前设备是否处于空闲状态
        /// </summary>
        [JsonIgnore]
        public bool Idle
        {
            get { return this.idle; }
            set { this.idle = value; }
        }
        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="deviceBase"></param>
        public void Init(EnityDeviceBase deviceBase)
        {
           
            // ID has to be copied first: assigning ControlType below reloads parameters from the
            // device model with this ID.
            this.ID = deviceBase.ID;
            this.Name = deviceBase.Name;
            this.IsCore = deviceBase.IsCore;
            this.Color = deviceBase.Color;
            this.StateCheckType = deviceBase.StateCheckType;
            this.Classify = deviceBase.Classify;
            this.DeviceType = deviceBase.DeviceType;
            // This setter runs InitControlType. When a model with this ID exists, it overwrites
            // the Classify and DeviceType just copied with the model's values. It also loads user
            // parameters from the database, and no later line replaces them.
            this.ControlType = deviceBase.ControlType;
            this.DllName = deviceBase.DllName;
            this.IP = deviceBase.IP;
            this.Port = deviceBase.Port;
            this.BaudRate = deviceBase.BaudRate;
            this.BaudRate_Verify = deviceBase.BaudRate_Verify;
            this.BaudRate_Number = deviceBase.BaudRate_Number;
            this.BaudRate_Stop = deviceBase.BaudRate_Stop;
            this.PinPrefix = deviceBase.PinPrefix;
            this.BlinkNumber = deviceBase.BlinkNumber;
            // These three lists take the source's instances, replacing the ones the ControlType
            // reload just built, so both devices share them.
            this.SystemParameters = deviceBase.SystemParameters;
            this.DeviceInterfaces = deviceBase.DeviceInterfaces;
            this.DeviceOperates = deviceBase.DeviceOperates;
        }

        /// <summary>
        /// 获取当前数据库中有多少个同型号的设备。
        /// </summary>
        /// <param name="systemDeviceID"></param>
        /// <returns></returns>
        public static int GetSameModelCount(string systemDeviceID)
        {
            // ToList takes a snapshot, so changes to All during the query do not affect it. The
            // count is of devices whose ID equals the argument.
            var result= from item in All.ToList()
                 where item.ID == systemDeviceID
                 select item;
            return result.Count();
        }

        /// <summary>
        /// 通过设备编号查找设备
        /// </summary>
        /// <returns></returns>
        public static EnityDevice GetDevByCode(string code)
        {
            var result = from item in All.ToList()
                         where item.Code == code
                         select item;
            // Returns the first device with a matching Code, or null if none matches. A null code
            // matches devices whose Code is null.
            foreach (var item in result)
            {
               return item; 
            }
            return null;
        }
    }
}

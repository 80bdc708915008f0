/*
 * Models a device status indicator control, registered in a static All collection. Init merges
 * loaded items by ID. CreateEnity builds an indicator with fixed layout and styling, sets Type to
 * StateType.State, and adds it to All. DeviceCode holds the device code, and OnlineImage and
 * OfflineImage hold the two image references as strings. The child-control overrides are empty,
 * and the action and function lookups return empty collections.
 */
using GalleLix.Common.DevolopClass;
using EvvoNor.Enity.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 设备状态
    /// </summary>
    public class EntityDeviceStatus : EnityControl, IActionSource
    {
        /// <summary>
        /// 当前实体类型的存储集合
        /// </summary>
        public static ObservableCollection<EntityDeviceStatus> All = new ObservableCollection<EntityDeviceStatus>();
        /// <summary>
        /// Plain backing fields; none of the setters that use them raise change notification.
        /// </summary>
        private string code;
        private string _deviceCode;
        private string _onlineImage;
        private string _offlineImage;
        private StateType _type;

        /// <summary>
        /// 初始化实体
        /// </summary>
        /// <param name="list"></param>
        public static void Init(ObservableCollection<EntityDeviceStatus> list)
        {
            foreach (var item in list)
            {
                // Duplicate IDs are skipped, both against existing entries and within the list
                // itself, so running Init again with the same list adds nothing new.
                if (All.Any(p => p.ID == item.ID) == false)
                {
                    All.Add(item);
                }
            }
        }
        /// <summary>
        /// 实体编码
        /// </summary>
        public string Code
        {
            get
            {
                return code;
            }

            set
            {
                code = value;
            }
        }

        /// <summary>
        /// 创建实体
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="WinID"></param>
        /// <returns></returns>
        public static EntityDeviceStatus CreateEnity(double left, double top, string WinID)
        {
            var enity = new EntityDeviceStatus();
            // The owning window's ID is stored as given, with no check that such a window exists.
            enity.WindowID = WinID;
            // The left and top arguments are ignored; new indicators always start at 600,150.
            enity.Left = 600;
            enity.Top = 150;
            // Every new indicator gets a fixed box 100 wide and 30 tall.
            enity.Height = 30;
                enity.Width = 100;
            enity.Name = "DeviceStatus";
            enity.Code = "sys_con_devicestatus";
            enity.FontFamily = "新宋体";
            enity.FontSize = 20;
            enity.FontColor = "#AAAAAA";
            enity.Background = "#2f343c";
            enity.Foreground = "#AAAAAA";
            enity.FontBold = true;
            // Every new indicator starts with StateType.State.
            enity.Type = StateType.State;
            // Registered immediately, so two calls leave two entries that are both named
            // DeviceStatus with Code sys_con_devicestatus.
            All.Add(enity);

            return enity;
        }

        /// <summary>
        /// 字体颜色
        /// </summary>
        public string FontColor { get; set; }
        /// <summary>
        /// 背景颜色
        /// </summary>
        public string Background { get; set; }
        /// <summary>
        /// 前景颜色
        /// </summary>
        public string Foreground { get; set; }
        /// <summary>
        /// 是否粗体
        /// </summary>
        public bool FontBold { get; set; }
        /// <summary>
        /// 设备编码
        /// </summary>
        public string DeviceCode
        {
            // Stored as given; nothing here checks it against any list of devices.
            get
            {
                return _deviceCode;
            }

            set
            {
                _deviceCode = value;
            }
        }
        /// <summary>
        /// 在线时显示的图片
        /// </summary>
        public string OnlineImage
        {
            // Stored as a string reference. It is not resolved to a path here.
            get
            {
                return _onlineImage;
            }

            set
            {
                _onlineImage = value;
            }
        }
        /// <summary>
        /// 离线时显示的图片
        /// </summary>
        public string OfflineImage
        {
            // Stored the same plain way as OnlineImage.
            get
            {
                return _offlineImage;
            }

            set
            {
                _offlineImage = value;
            }
        }
        /// <summary>
        /// 状态类型
        /// </summary>
        public StateType Type
        {
            // An object built without CreateEnity keeps the enum's default value here until Type
            // is set.
            get
            {
                return _type;
            }

            set
            {
                _type = value;
            }
        }
        /// <summary>
        /// 获取动作类型
        /// </summary>
        public ActionSourceType ActionType
        {
            get
            {
                return ActionSourceType.DeviceStatus;
            }
        }
        /// <summary>
        /// 是否是容器，与 EnityPanelControl 类不同
        /// </summary>
        public override bool IsPanel
        {
            get
            {
                // Reported as a container although it holds no children.
                return true;
            }
        }
        /// <summary>
        /// 实体名称
        /// </summary>
        public override string EnityName
        {
            get
            {
                return "设备状态显示";
            }
        }

        /// <summary>
        /// 克隆实体
        /// </summary>
        /// <returns></returns>
        public override EnityControl Clone()
        {
            // The copy is named after its source with 1 appended, so DeviceStatus becomes
            // DeviceStatus1, gets a new GUID ID, and is not added to All.
            var item = AppEntityBLL.Instance.ClassDeepCopy2(this);
            item.Name = this.Name + "1";
            item.ID = Guid.NewGuid().ToString("N");
            return item;
        }

        #region 包含方法
        /// <summary>
        ///     添加控件
        /// </summary>
        /// <param name="enobj"></param>
        public override void EnityAdd(EnityControl enobj)
        {
        }

        /// <summary>
        ///     返回所有控件，当控件属性绑定时需要重写该方法
        ///     特殊的类比如菜～单来引用控件时需要重写该方法
        /// </summary>
        /// <returns></returns>
        public override List<EnityControl> EnityAll()
        {
            // Returns null, not an empty list, so callers must check before iterating.
            return null;
        }


        /// <summary>
        ///     窗口中控件数量
        /// </summary>
        /// <returns></returns>
        public override int EnityCount()
        {
            // Always zero, matching the empty EnityAdd and EnityRemove.
            return 0;
        }

        /// <summary>
        ///     移除控件
        /// </summary>
        /// <param name="enobj"></param>
        public override void EnityRemove(EnityControl enobj)
        {
        }
        #endregion

        #region 操作
        /// <summary>
        /// 实体可以操作的引动源类型
        /// </summary>
        /// <returns>key为类别，value为同类型方法集合</returns>
        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            // The caller gets zero entries rather than null.
            Dictionary<string, ObservableCollection<EnityAction>> dic = new Dictionary<string, ObservableCollection<EnityAction>>();
            return dic;
        }
        /// <summary>
        /// 实体支持的方法
        /// 不是动作
        /// </summary>
        /// <returns>key为类别，value为同类型方法集、对应动作编号、动作参数个数、动作参数类型</returns>
        public List<EMFunctionInfo> GetFunctions()
        {
            // A new empty list on each call.
            return new List<EMFunctionInfo>();
        }
        #endregion
    }
}

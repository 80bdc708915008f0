/*
 * Models a date-time display control with its own static All registry. Init adds loaded items
 * whose ID is not yet registered. CreateEnity builds a control with fixed size, font, colors and
 * Format pattern and adds it to All straight away. Styling is held as plain strings. The
 * child-control overrides are empty, and the action and function lookups return empty collections.
 */
using GalleLix.Common.DevolopClass;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace EvvoNor.Enity
{
    /// <summary>
    /// DateTime
    /// </summary>
    public class EntityDateTime : EnityControl, IActionSource
    {
        /// <summary>
        /// 当前实体类型的存储集合
        /// </summary>
        public static ObservableCollection<EntityDateTime> All = new ObservableCollection<EntityDateTime>();
        /// <summary>
        /// Plain backing fields; none of the setters that use them raise change notification.
        /// </summary>
        private string code;
        private string _format;
        private string _foreground;

        /// <summary>
        /// 初始化实体
        /// </summary>
        /// <param name="list"></param>
        public static void Init(ObservableCollection<EntityDateTime> list)
        {
            foreach (var item in list)
            {
                // Skips any item whose ID is already registered, whether it came from an earlier
                // call or from earlier in this same list, so repeating Init with the same list
                // adds nothing.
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
        public static EntityDateTime CreateEnity(double left, double top, string WinID)
        {
            var enity = new EntityDateTime();
            // The owning window's ID is stored as given, with no check against EnityWindow.All.
            enity.WindowID = WinID;
            // The left and top arguments are unused; the position is fixed at 600,150.
            enity.Left = 600;
            enity.Top = 150;
                // Every new control gets a fixed box 250 wide and 60 tall.
                enity.Height = 60;
                enity.Width = 250;
            enity.Name = "DateTime";
            enity.Code = "sys_con_datetime";
            enity.FontFamily = "新宋体";
            enity.FontSize = 20;
            enity.FontColor = "#AAAAAA";
            // Colors are kept as text; nothing in this class parses them.
            enity.Background = "#2f343c";
            enity.Foreground = "#AAAAAA";
            enity.FontBold = true;
            // 24-hour clock: 2 March 2024 15:04:05 shows as 20240302 15:04:05.
            enity.Format = "yyyyMMdd HH:mm:ss";
            // Unlike EnityWindow.GetNewInstance, this method registers the control itself, so two
            // calls leave two entries that are both named DateTime with Code sys_con_datetime.
            All.Add(enity);

            return enity;
        }

        /// <summary>
        /// The pattern is stored as given; a null or empty value is not replaced here.
        /// </summary>
        public string Format
        {
            get
            {
                return _format;
            }

            set
            {
                _format = value;
            }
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
        /// 是否粗体
        /// </summary>
        public bool FontBold { get; set; }
        public string Foreground
        {
            get
            {
                return _foreground;
            }

            set
            {
                _foreground = value;
            }
        }
        /// <summary>
        /// 获取动作类型
        /// </summary>
        public ActionSourceType ActionType
        {
            get
            {
                return ActionSourceType.DateTime;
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
                return "时间日期";
            }
        }

        /// <summary>
        /// 克隆实体
        /// </summary>
        /// <returns></returns>
        public override EnityControl Clone()
        {
            // The copy is named after its source with 1 appended, so DateTime becomes DateTime1,
            // gets a new GUID ID, and is not added to All.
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
            // Returns null, not an empty list.
            return null;
        }


        /// <summary>
        ///     窗口中控件数量
        /// </summary>
        /// <returns></returns>
        public override int EnityCount()
        {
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
            // The caller gets zero entries rather than null, so this control offers nothing to
            // trigger.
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

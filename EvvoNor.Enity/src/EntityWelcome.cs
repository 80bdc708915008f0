/*
 * Models a welcome panel control with a static All registry. Init merges loaded items by ID.
 * CreateEnity places a panel 350 by 350 at 0,0, sets its background color, image ID and font, and
 * adds it to All. DevCode holds a second code string beside Code. The child-control overrides are
 * empty, and GetActions returns null where the other entity types shown return an empty
 * dictionary.
 */
using GalleLix.Common.DevolopClass;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace EvvoNor.Enity
{
    /// <summary>
    /// Welcome
    /// </summary>
    public class EntityWelcome : EnityControl, IActionSource
    {
        /// <summary>
        /// 当前实体类型的存储集合
        /// </summary>
        public static ObservableCollection<EntityWelcome> All = new ObservableCollection<EntityWelcome>();
        /// <summary>
        /// Plain backing fields; none of the setters that use them raise change notification.
        /// </summary>
        private string code;
        private string _devCode;

        /// <summary>
        /// 初始化实体
        /// </summary>
        /// <param name="list"></param>
        public static void Init(ObservableCollection<EntityWelcome> list)
        {
            foreach (var item in list)
            {
                // Skips IDs that are already registered, including repeats within the list, so
                // repeating Init adds nothing new.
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
        public static EntityWelcome CreateEnity(double left, double top, string WinID)
        {
            var enity = new EntityWelcome();
            // The owning window's ID is stored as given.
            enity.WindowID = WinID;
            // The left and top arguments are not used; every new panel starts at 0,0.
            enity.Left = 0;
            enity.Top = 0;
                // A fixed square of 350 by 350.
                enity.Height = 350;
                enity.Width = 350;
            enity.Name = "Welcome";
            enity.Code = "sys_con_welcome";
            enity.Background = "#1f2329";
            // A fixed image ID string; nothing in this class resolves it to a file.
            enity.BackImageID = "welicon";
            enity.FontFamily = "新宋体";
            enity.FontSize = 16;
            enity.FontColor = "#02B0FB";
            // Registered immediately, so two calls leave two entries that are both named Welcome.
            All.Add(enity);

            return enity;
        }

        /// <summary>
        /// 背景颜色
        /// </summary>
        public string Background { get; set; }
        /// <summary>
        /// 背景图片ID
        /// </summary>
        public string BackImageID { get; set; }
        /// <summary>
        /// 字体颜色
        /// </summary>
        public string FontColor { get; set; }
        /// <summary>
        /// 获取动作类型
        /// </summary>
        public ActionSourceType ActionType
        {
            get
            {
                return ActionSourceType.Welcome;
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
                return "Welcome";
            }
        }

        /// <summary>
        /// 克隆实体
        /// </summary>
        /// <returns></returns>
        public override EnityControl Clone()
        {
            // The copy is named after its source with 1 appended, so Welcome becomes Welcome1,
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
        /// 返回所有控件，当控件属性绑定时需要重写该方法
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
            // Returns null rather than an empty dictionary, so a caller that iterates the result
            // must check for null first.
            return null;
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


        /// <summary>
        /// 开发者自动生成编码
        /// </summary>
        public string DevCode
        {
            // Kept separate from Code; nothing in this class sets it, CreateEnity included.
            get
            {
                return _devCode;
            }

            set
            {
                _devCode = value;
            }
        }
    }
}

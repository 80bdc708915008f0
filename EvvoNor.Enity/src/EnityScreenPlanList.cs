/*
 * Models a screen plan list that can be serialized: a code, three colour strings, an Orientation
 * value from WPF controls, and a screen code, each kept in a plain field behind a property. As an
 * IActionSource it always names itself ScreenPlan. CreateEnity sets a tall, narrow default size at
 * a drop point whose coordinates are cast to int. The child methods store nothing, Clone and
 * GetActions give null, and GetFunctions gives a new empty list. Because All is static, it is not
 * part of any serialized object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using WPFLocalizeExtension.Extensions;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 屏幕计划表包含多个屏幕业务
    /// </summary>
    [Serializable]
    public class EnityScreenPlanList : EnityControl, IActionSource
    {
        /// <summary>
        /// Static, so it is shared by every caller and is not carried when an instance is
        /// serialized.
        /// </summary>
        public static ObservableCollection<EnityScreenPlanList> All = new ObservableCollection<EnityScreenPlanList>();

        /// <summary>
        /// Stays null until Code is set; no check ties it to ScreenCode.
        /// </summary>
        private string code;
        private string screenColor;
        private string windowsColor;
        private string borderBrush;

        /// <summary>
        /// Defaults to Orientation.Horizontal, the enum's zero value, until it is set.
        /// </summary>
        private Orientation orientation;
        private string screenCode;

        /// <summary>
        /// Leaves both the list it is given and All unchanged.
        /// </summary>
        public static void Init(ObservableCollection<EnityScreenPlanList> list)
        {
          
        }

        /// <summary>
        /// 编码
        /// </summary>
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// 创建实体控件
        /// </summary>
        /// <param name="left">左边距</param>
        /// <param name="top">上边距</param>
        /// <param name="WinID">所在容器ID</param>
        /// <returns></returns>
        public static EnityScreenPlanList CreateEnity(double left, double top, string WinID)
        {
            // The size is 150 wide and 500 tall. The casts truncate toward zero, so left 10.9
            // gives 10 and top -0.5 gives 0.
            return new EnityScreenPlanList { Left = (int)left, Top = (int)top, Width = 150, Height = 500, WindowID = WinID };
        }

        /// <summary>
        /// 屏幕颜色标识
        /// </summary>
        public string ScreenColor
        {
            get { return screenColor; }
            set { screenColor = value; }
        }

        /// <summary>
        /// 窗口颜色标识
        /// </summary>
        public string WindowsColor
        {
            get { return windowsColor; }
            set { windowsColor = value; }
        }

        /// <summary>
        /// 窗口边框颜色标识	
        /// </summary>
        public string BorderBrush
        {
            get { return borderBrush; }
            set { borderBrush = value; }
        }

        #region 非数据库属性

        /// <summary>
        /// 窗口方向属性
        /// </summary>
        public Orientation Orientation
        {
            get { return orientation; }
            set { orientation = value; }
        }

        /// <summary>
        /// 子屏信息_在视图里面拖拽时用于记录子屏编码。
        /// 子屏信息与屏幕关联
        /// </summary>
        public string ScreenCode
        {
            get { return screenCode; }
            set { screenCode = value; }
        }

        public ActionSourceType ActionType
        {
            // Fixed whatever Code or ScreenCode hold, so every plan list reports itself as the
            // same kind of action source.
            get { return ActionSourceType.ScreenPlan; }
        }

        /// <summary>
        /// 是否窗口容器
        /// </summary>
        public override bool IsPanel
        {
            // True even though EnityAdd keeps no children.
            get { return true; }
        }

        public override string EnityName
        {
            // Null, so any code that shows EnityName must handle a missing name.
            get { return null; }
        }

        #endregion 非数据库属性

        #region ICloneable 成员
        /// <summary>
        /// 添加子容器
        /// </summary>
        /// <param name="enobj"></param>
        public override void EnityAdd(EnityControl enobj)
        {

        }
        /// <summary>
        /// 移除子容器
        /// </summary>
        /// <param name="enobj"></param>
        public override void EnityRemove(EnityControl enobj)
        {

        }

        /// <summary>
        /// 所有子容器
        /// </summary>
        /// <returns></returns>
        public override List<EnityControl> EnityAll()
        {
            // Null rather than empty, so callers must check before iterating.
            return null;
        }

        public override int EnityCount()
        {
            // Always 0, which matches EnityAdd keeping nothing.
            return 0;
        }
        #endregion

        #region IEntity 成员

        /// <summary>
        /// 克隆对象
        /// </summary>
        /// <returns></returns>
        public override EnityControl Clone()
        {
            // Gives null, not a copy of the colours, code or orientation.
            return null;
        }

        #endregion

        /// <summary>
        /// 获取所有事件
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            // Null, unlike GetFunctions below, so the two need different handling by callers.
            return null;
        }

        public List<EMFunctionInfo> GetFunctions()
        {
            // Each call gives a fresh empty list, so a caller can add to it without changing what
            // later calls return.
            return new List<EMFunctionInfo>();
        }
    }
}

/*
 * Models a screen group whose only stored value is its group name, which lives in the field
 * screenGroup and is reached through GroupName. CreateEnity builds a new group at a drop point and
 * casts the coordinates to int, which truncates toward zero: left 12.7 gives 12 and -3.5 gives -3.
 * The group counts as a panel, but its child methods store nothing, so the count stays 0 and the
 * list comes back null. The static All and Init do not depend on each other.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WPFLocalizeExtension.Extensions;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 屏幕组合实体
    /// </summary>
    public class EnityScreenGroup : EnityControl
    {
        /// <summary>
        /// Shared by every caller in the process; neither Init nor CreateEnity adds to it.
        /// </summary>
        public static ObservableCollection<EnityScreenGroup> All = new ObservableCollection<EnityScreenGroup>();

        /// <summary>
        /// Backs GroupName and stays null until that property is set.
        /// </summary>
        private string screenGroup;

        /// <summary>
        /// 是否窗口容器
        /// </summary>
        public override bool IsPanel
        {
            get { return true; }
        }

        public override string EnityName
        {
            // Null, so any display that uses EnityName must handle a missing name.
            get { return null; }
        }

        /// <summary>
        /// Takes a list but changes neither it nor All.
        /// </summary>
        public static void Init(ObservableCollection<EnityScreenGroup> list)
        {
          
        }

        #region ICloneable 成员

        public override EnityControl Clone()
        {
            // Gives null, not a copy of the group or its name.
            return null;
        }

        #endregion
        #region EnityControl 成员

        /// <summary>
        /// 添加子容器
        /// </summary>
        /// <param name="enobj"></param>
        public override void EnityAdd(EnityControl enobj)
        {
        }

        /// <summary>
        /// 所有子容器
        /// </summary>
        /// <returns></returns>
        public override List<EnityControl> EnityAll()
        {
            // Null rather than empty, even right after EnityAdd, which keeps nothing.
            return null;
        }

        public override int EnityCount()
        {
            // Fixed at 0 whatever EnityAdd received.
            return 0;
        }

        /// <summary>
        /// 移除子容器
        /// </summary>
        /// <param name="enobj"></param>
        public override void EnityRemove(EnityControl enobj)
        {
        }

        #endregion
        /// <summary>
        /// 获取所有事件
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            // Null, so callers must check before they look up an action by key.
            return null;
        }

        /// <summary>
        /// 创建实体控件
        /// </summary>
        /// <param name="left">左边距</param>
        /// <param name="top">上边距</param>
        /// <param name="WinID">所在容器ID</param>
        /// <returns></returns>
        public static EnityScreenGroup CreateEnity(double left, double top, string WinID)
        {
            // A new group is 200 by 100 at the drop point.
            return new EnityScreenGroup { Left = (int)left, Top = (int)top, Width = 200, Height = 100, WindowID = WinID };
        }

        /// <summary>
        /// 分组名称
        /// </summary>
        public string GroupName
        {
            get { return screenGroup; }
            set { screenGroup = value; }
        }
    }
}

/*
 * Configures a group-call control bound to one device and tracks all instances in the static All
 * collection through the Enity* overrides. It also acts as an action source of type GroupCall that
 * offers no functions. CreateEnity sets a 140×90 size and the project's default font size. Clone
 * copies the base state through CloneOwn.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 控件配置--组呼,绑定一台设备(Binding为设备编号)
    /// </summary>
    public class EnityGroupCall : EnityControl, IActionSource
    {
        /// <summary>
        /// 工程中的全部组呼控件
        /// </summary>
        public static ObservableCollection<EnityGroupCall> All = new ObservableCollection<EnityGroupCall>();

        private string _background;//背景色,如"#FF000000"
        private string _binding;//绑定设备的编号

        #region 实体对象管理
        public override void EnityAdd(EnityControl enobj)
        {
            // Throws InvalidCastException for any other control type; the same object added twice
            // appears twice.
            All.Add((EnityGroupCall)enobj);
        }

        public override void EnityRemove(EnityControl enobj)
        {
            // Only the first matching reference is removed; a missing object is ignored.
            All.Remove((EnityGroupCall)enobj);
        }

        public override int EnityCount()
        {
            return All.Count;
        }

        public override List<EnityControl> EnityAll()
        {
            // Builds a fresh list, so callers cannot alter All through the result.
            List<EnityControl> items = new List<EnityControl>();
            foreach (EnityGroupCall item in All)
            {
                items.Add(item);
            }
            return items;
        }
        #endregion

        /// <summary>
        /// 在窗口WinID的拖放位置新建140×90的组呼控件
        /// </summary>
        public static EnityGroupCall CreateEnity(double left, double top, string WinID)
        {
            EnityGroupCall groupCall = new EnityGroupCall();
            groupCall.EnityInitByCreate(left, top);
            groupCall.Width = 140;
            groupCall.Height = 90;
            groupCall.WindowID = WinID;
            // Unlike the image and preview-list controls, this control takes its font size from
            // Projects.AresDefaultFontSize.
            groupCall.FontSize = Projects.AresDefaultFontSize;
            groupCall.Name = "组呼";
            return groupCall;
        }

        /// <summary>
        /// 背景色
        /// </summary>
        public string Background
        {
            get { return _background; }
            set { _background = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 绑定设备的编号
        /// </summary>
        public string Binding
        {
            get { return _binding; }
            set { _binding = value; OnPropertyChanged(); }
        }

        public override bool IsPanel
        {
            get { return false; }
        }

        public override string EnityName
        {
            get { return typeof(EnityGroupCall).Name; }
        }

        public ActionSourceType ActionType
        {
            // This value is the same for every instance and identifies the source's kind through
            // IActionSource.
            get { return ActionSourceType.GroupCall; }
        }

        /// <summary>
        /// 组呼没有可调用的函数,返回空列表
        /// </summary>
        public List<EMFunctionInfo> GetFunctions()
        {
            // A new empty list is built on each call, so a caller that adds to it changes nothing
            // else.
            return new List<EMFunctionInfo>();
        }

        /// <summary>
        /// 复制全部属性,副本有新的ID
        /// </summary>
        public override EnityControl Clone()
        {
            EnityGroupCall groupCall = new EnityGroupCall();
            groupCall.CloneOwn(this);
            return groupCall;
        }
    }
}

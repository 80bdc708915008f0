using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 录像通道实体
    /// </summary>
    public class EnityRecordChannel : EnityControl
    {
        /// <summary>
        /// Shared by every record channel instance; there is one list per process, not one per
        /// designer document.
        /// </summary>
        public static ObservableCollection<EnityRecordChannel> All = new ObservableCollection<EnityRecordChannel>();

        private string binding;
        private string background;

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

        public static void Init(ObservableCollection<EnityRecordChannel> list)
        {
          
        }

        /// <summary>
        /// 实体数量
        /// </summary>
        /// <returns></returns>
        public override int EnityCount()
        {
            // Always zero: a record channel holds no child entities even though IsPanel reports
            // true.
            return 0;
        }

        /// <summary>
        /// 所有实体控件
        /// </summary>
        /// <returns></returns>
        public override List<EnityControl> EnityAll()
        {
            // Returns null rather than an empty list, so callers that enumerate children must
            // check for null first.
            return null;
        }

        /// <summary>
        /// 创建实体控件
        /// </summary>
        /// <param name="left">左边距</param>
        /// <param name="top">上边距</param>
        /// <param name="WinID">所在容器ID</param>
        /// <returns></returns>
        public static EnityRecordChannel CreateEnity(double left, double top, string WinID)
        {
            // A new channel is 320 by 180 at the drop point.
            return new EnityRecordChannel { Left = (int)left, Top = (int)top, Width = 320, Height = 180, WindowID = WinID };
        }


        /// <summary>
        /// 绑定的录像通道 
        /// </summary>
        public string Binding
        {
            get { return binding; }
            set { binding = value; }
        }

        /// <summary>
        /// 布局背景
        /// </summary>
        public string Background
        {
            get { return background; }
            set { background = value; }
        }

        #region EnityRecordChannel

        /// <summary>
        /// 是否窗口容器
        /// </summary>
        public override bool IsPanel
        {
            // Reports itself as a window container while EnityAdd and EnityRemove ignore their
            // argument.
            get { return true; }
        }

        #endregion EnityRecordChannel

        #region ISource 成员
        /// <summary>
        /// 实体名称
        /// </summary>
        public override string EnityName
        {
            get { return null; }
        }

        #endregion

        #region ICloneable 成员

        /// <summary>
        /// Returns null, so a copy-and-paste path that clones this entity gets no object back.
        /// </summary>
        public override EnityControl Clone()
        {
            return null;
        }

        #endregion
    }
}

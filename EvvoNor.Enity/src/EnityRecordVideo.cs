using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 录像文件实体
    /// </summary>
    public class EnityRecordVideo : EnityControl
    {
        /// <summary>
        /// One static list shared by all record video entities across the whole process.
        /// </summary>
        public static ObservableCollection<EnityRecordVideo> All = new ObservableCollection<EnityRecordVideo>();

        private string binding;
        private string background;
        private string savePath;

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

        public static void Init(ObservableCollection<EnityRecordVideo> list)
        {
          
        }

        /// <summary>
        /// 实体数量
        /// </summary>
        /// <returns></returns>
        public override int EnityCount()
        {
            // Always zero; no child entities are ever kept, whatever is passed to EnityAdd.
            return 0;
        }

        /// <summary>
        /// 所有实体控件
        /// </summary>
        /// <returns></returns>
        public override List<EnityControl> EnityAll()
        {
            // Null, not an empty list, so enumerating the children without a null check throws.
            return null;
        }

        /// <summary>
        /// 创建实体控件
        /// </summary>
        /// <param name="left">左边距</param>
        /// <param name="top">上边距</param>
        /// <param name="WinID">所在容器ID</param>
        /// <returns></returns>
        public static EnityRecordVideo CreateEnity(double left, double top, string WinID)
        {
            // A new recorder is 320 by 180 at the drop point.
            return new EnityRecordVideo { Left = (int)left, Top = (int)top, Width = 320, Height = 180, WindowID = WinID };
        }


        /// <summary>
        /// 绑定的录像文件 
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

        #region EnityRecordVideo

        /// <summary>
        /// 是否窗口容器
        /// </summary>
        public override bool IsPanel
        {
            // True even though this entity stores no children; EnityAdd and EnityRemove do
            // nothing.
            get { return true; }
        }

        /// <summary>
        /// 保存路径
        /// </summary>
        public string SavePath
        {
            // Plain string with no path checks; empty, relative or null values are stored as
            // given.
            get { return savePath; }
            set { savePath = value; }
        }

        #endregion EnityRecordVideo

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
        /// Returns null, so the binding, background and save path are never copied by cloning.
        /// </summary>
        public override EnityControl Clone()
        {
            return null;
        }

        #endregion
    }
}

/*
 * Configures an image control that holds a file path (BackIcon) and an icon-library ID
 * (ResourceID). Every instance is kept in the static All collection, which the Enity* overrides
 * read and change no matter which instance they are called on. CreateEnity makes a 100×100 image
 * for a window. Clone copies the base state through CloneOwn.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 控件配置--图片
    /// </summary>
    public class EnityImage : EnityControl
    {
        /// <summary>
        /// 工程中的全部图片
        /// </summary>
        public static ObservableCollection<EnityImage> All = new ObservableCollection<EnityImage>();

        private string _backIcon;//图片文件
        private string _resourceID;//图标库中的图标ID

        #region 实体对象管理
        public override void EnityAdd(EnityControl enobj)
        {
            // Throws InvalidCastException for a non-image control; duplicates are not checked.
            All.Add((EnityImage)enobj);
        }

        public override void EnityRemove(EnityControl enobj)
        {
            // Removes the first matching reference and ignores an object that is absent.
            All.Remove((EnityImage)enobj);
        }

        public override int EnityCount()
        {
            return All.Count;
        }

        public override List<EnityControl> EnityAll()
        {
            // Copies references into a new list, so the result is a snapshot of All at the time of
            // the call.
            List<EnityControl> items = new List<EnityControl>();
            foreach (EnityImage item in All)
            {
                items.Add(item);
            }
            return items;
        }
        #endregion

        /// <summary>
        /// 在窗口WinID的拖放位置新建100×100的图片
        /// </summary>
        public static EnityImage CreateEnity(double left, double top, string WinID)
        {
            EnityImage image = new EnityImage();
            image.EnityInitByCreate(left, top);
            // Assigned after EnityInitByCreate, so this size replaces any it sets.
            image.Width = 100;
            image.Height = 100;
            image.WindowID = WinID;
            image.Name = "图片";
            return image;
        }

        /// <summary>
        /// 图片文件的路径
        /// </summary>
        public string BackIcon
        {
            get { return _backIcon; }
            set { _backIcon = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 图片来自图标库时的图标ID
        /// </summary>
        public string ResourceID
        {
            get { return _resourceID; }
            set { _resourceID = value; OnPropertyChanged(); }
        }

        public override bool IsPanel
        {
            get { return false; }
        }

        public override string EnityName
        {
            // The simple class name "EnityImage", which matches the key Utility.EnityType gives
            // this type.
            get { return typeof(EnityImage).Name; }
        }

        /// <summary>
        /// 复制全部属性,副本有新的ID
        /// </summary>
        public override EnityControl Clone()
        {
            EnityImage image = new EnityImage();
            image.CloneOwn(this);
            return image;
        }
    }
}

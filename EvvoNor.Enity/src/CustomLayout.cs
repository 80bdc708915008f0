/*
 * Holds a serializable screen layout: grid and screen sizes, mode flags, split-line positions and
 * the video devices placed on it. The three lists start empty and their setters store whatever
 * list they are given. Clone gives the copy its own lists, so adding or removing lines or devices
 * on the copy leaves the source layout unchanged.
 */
using System;
using System.Collections.Generic;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 大屏自定义布局：行列网格、分割线与摄像机位置
    /// </summary>
    [Serializable]
    public class CustomLayout
    {
        /// <summary>
        /// Starting these as empty lists means a new layout has no null lists unless a setter
        /// assigns null.
        /// </summary>
        private List<int> rowLines = new List<int>();
        private List<int> colLines = new List<int>();
        private List<VideoDevice> cameras = new List<VideoDevice>();

        /// <summary>
        /// 布局名称，动作按名称选择布局
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 布局网格行数
        /// </summary>
        public int Row { get; set; }

        /// <summary>
        /// 布局网格列数
        /// </summary>
        public int Col { get; set; }

        /// <summary>
        /// 大屏行数
        /// </summary>
        public int Rows { get; set; }

        /// <summary>
        /// 大屏列数
        /// </summary>
        public int Cols { get; set; }

        /// <summary>
        /// 屏幕像素宽
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// 屏幕像素高
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// 是否自定义模式
        /// </summary>
        public bool CustMode { get; set; }

        /// <summary>
        /// 3+1+1 样式的画面比例
        /// </summary>
        public double Style311Ratio { get; set; }

        /// <summary>
        /// 横向分割线所在的行号
        /// </summary>
        public List<int> RowLines
        {
            get { return rowLines; }
            // The setter keeps the caller's list itself, so later changes the caller makes to that
            // list show in this layout.
            set { rowLines = value; }
        }

        /// <summary>
        /// 纵向分割线所在的列号
        /// </summary>
        public List<int> ColLines
        {
            get { return colLines; }
            set { colLines = value; }
        }

        /// <summary>
        /// 布局中放置的视频设备
        /// </summary>
        public List<VideoDevice> Cameras
        {
            get { return cameras; }
            set { cameras = value; }
        }

        /// <summary>
        /// 复制一份布局（分割线与设备列表为新列表），供编辑时改动而不影响原布局
        /// </summary>
        public CustomLayout Clone()
        {
            // MemberwiseClone copies the name, sizes and flags, but the copy would still point at
            // the same three lists.
            CustomLayout layout = (CustomLayout)MemberwiseClone();
            layout.rowLines = new List<int>(rowLines);
            layout.colLines = new List<int>(colLines);
            // Only the list is new: both layouts hold the same VideoDevice objects, so changing a
            // device's fields shows in both.
            layout.cameras = new List<VideoDevice>(cameras);
            return layout;
        }
    }
}

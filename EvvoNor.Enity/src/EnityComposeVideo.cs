using EvvoNor.Common;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 多视频源窗体
    /// </summary>
    public class EnityComposeVideo : INotifyPropertyChanged
    {
        /// <summary>
        /// 视图编码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 视图名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 视源设备
        /// </summary>
        public List<VideoDevice> VideoDevices { get; set; }

        /// <summary>
        /// 行数
        /// </summary>
        public int Row { get; set; }

        /// <summary>
        /// 列数
        /// </summary>
        public int Column { get; set; }

        /// <summary>
        /// Not written to JSON, so every layout reads as unsaved after it is loaded.
        /// </summary>
        private bool isSave = false;
        /// <summary>
        /// 是否已经保存的布局
        /// </summary>
        [JsonIgnore]
        public bool IsSave { get { return isSave; } set { isSave = value; } }


        /// <summary>
        /// 用于UI呈现
        /// </summary>
        public static ObservableCollection<EnityComposeVideo> All = new ObservableCollection<EnityComposeVideo>();

        /// <summary>
        /// 加载多分屏全方案
        /// </summary>
        /// <param name="videos"></param>
        public static void Init(ObservableCollection<EnityComposeVideo> videos)
        {
            // Replaces the shared collection, so UI bound to the old instance must rebind to see
            // the loaded layouts.
            All = videos;
        }

        #region 属性更改通知接口

        /// <summary>
        /// 属性改变通知
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性改变通知
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // The check against null guards the case where no listener is attached; no setter in
            // this class raises the event.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

    }

    /// <summary>
    /// 视的设备
    /// </summary>
    public class VideoDevice
    {
        /// <summary>
        /// 屏幕缩放位置X
        /// </summary>
        public double ScaleX { get; set; }
        /// <summary>
        /// Vertical scaled position, paired with ScaleX; the code sets no range or base for these
        /// values.
        /// </summary>
        public double ScaleY { get; set; }

        /// <summary>
        /// Scaled size of the source window; the code does not check that it fits the layout or
        /// stays above zero.
        /// </summary>
        public double ScaleWidth { get; set; }
        public double ScaleHeight { get; set; }

        /// <summary>
        /// 视频设备编码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 设备ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// 所绑定大屏的ID，未绑定为空
        /// </summary>
        public string BigID { get; set; }

        /// <summary>
        /// 在布局网格中占的行数
        /// </summary>
        public int Rows { get; set; }

        /// <summary>
        /// 在布局网格中占的列数
        /// </summary>
        public int Cols { get; set; }

        /// <summary>
        /// 在布局网格中的列号
        /// </summary>
        public int ClolIndex { get; set; }

        /// <summary>
        /// 在布局网格中的行号
        /// </summary>
        public int RowIndex { get; set; }
    }
}

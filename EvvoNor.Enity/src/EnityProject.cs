/*
 * Holds project-level settings: name, design width and height, UI adaptation mode, version type
 * and number, canvas orientation, and automatic resolution choice. The save path is excluded from
 * JSON. ZppData builds a fresh snapshot from this object on each read. A static All collection
 * holds the projects.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace EvvoNor.Enity
{
    public class EnityProject : INotifyPropertyChanged
    {
        /// <summary>
        /// Backs Path. It is excluded from JSON, so a deserialized project has no path until one is
        /// assigned.
        /// </summary>
        private string _path;
        /// <summary>
        /// 保存路径
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        private string _name;
        /// <summary>
        /// 工程名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _devWidth;
        /// <summary>
        /// 设计宽度
        /// </summary>
        public int DevWidth
        {
            get { return _devWidth; }
            set { _devWidth = value; }
        }

        private int _devHeight;
        /// <summary>
        /// 设计高度
        /// </summary>
        public int DevHeight
        {
            get { return _devHeight; }
            set { _devHeight = value; }
        }

        /// <summary>
        /// Kept as a plain int. No range is enforced here.
        /// </summary>
        private int _uiAdaption;
        /// <summary>
        /// UI适应
        /// </summary>
        public int UIAdaption
        {
            get { return _uiAdaption; }
            set { _uiAdaption = value; }
        }

        private VersionType _verType;
        /// <summary>
        /// 版本类型
        /// </summary>
        public VersionType VerType
        {
            get { return _verType; }
            set { _verType = value; }
        }
        private string _version;
        /// <summary>
        /// 工程版本
        /// </summary>
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// Expected to be "H" or "V", but the setter does not check the value.
        /// </summary>
        private string _canvasVerType;
        /// <summary>
        /// 画布方向：H 横屏，V 竖屏
        /// </summary>
        public string CanvasVerType
        {
            get { return _canvasVerType; }
            set { _canvasVerType = value; }
        }

        private bool _isAutoSelectScreen;
        /// <summary>
        /// 按控件大小自动选分辨率
        /// </summary>
        public bool IsAutoSelectScreen
        {
            get { return _isAutoSelectScreen; }
            set { _isAutoSelectScreen = value; }
        }

        /// <summary>
        /// 工程画布数据（名称、画布大小、方向）
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ZppData ZppData
        {
            // Creates a new ZppData from this project on every read, so two reads return different
            // objects. Changes made to a returned object do not write back through this property.
            get { return new ZppData(this); }
        }

        #region INotifyPropertyChanged 成员
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name when at least one handler is attached. The
        /// setters in this class assign their fields directly and do not call it, so their changes
        /// raise no notification.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// Shared static collection of projects. Nothing in this class fills it.
        /// </summary>
        public static ObservableCollection<EnityProject> All=new ObservableCollection<EnityProject>();
 
       
    }
}

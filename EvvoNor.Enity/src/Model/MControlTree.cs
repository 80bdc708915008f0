using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace EvvoNor.Enity.Model
{
    /// <summary>
    /// One node in the designer's tree of controls and windows. No constructor sets Children, so it
    /// stays null until assigned, and code walking the tree must check for that.
    /// </summary>
    public class MControlTree:INotifyPropertyChanged
    {

         /// <summary>
        /// 获取或设置一个值，用于指示此控件是否是开始项！
        /// </summary>
        public bool StartWindow { get; set; }


        /// <summary>
        /// 获取或设置一个值，用于指示此控件是否是窗体！
        /// </summary>
        public bool IsWindow { get; set; }
        
        /// <summary>
        /// 获取或设置控件的名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 当前控件ID Guid
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 当前控件的容器
        /// </summary>
        public ObservableCollection<MControlTree> Children { get; set; }

        /// <summary>
        /// 获取或设置此控件是否显示
        /// </summary>
        public bool IsShow { get; set; }
        /// <summary>
        /// 获取或设置此控件是否显示
        /// </summary>
        public bool IsView { get; set; }


        /// <summary>
        /// 获容器属性
        /// </summary>
        public EnityControl Content { get; set; }

        /// <summary>
        /// 图标路径
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// 是否可见
        /// </summary>
        public bool IsVisibility { get; set; }

        /// <summary>
        /// 获取或设置锁定
        /// </summary>
        public bool IsLock { get; set; }
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// 层级  相对应子控件中的类  此属性是供 ExtendDeteiDesignerControl 扩展按钮使用的
        /// </summary>
        public int ZIndex { get; set; }


        /// <summary>
        /// 事项通知
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Derived classes pass the property name. Listeners get only the change notifications that
        /// code raises through this method.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // When no handler is attached, nothing is raised and no event args are created.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

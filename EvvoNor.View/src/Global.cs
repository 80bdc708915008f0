/*
 * Gives the designer one shared Global that exposes the current project, the object shown in the
 * property box and a memory monitor. DesignerProject passes through the entity types' static
 * collections and wraps each control in a DesignerControl, whose DesignerProperty items read and
 * write that control's string properties by reflection. LoadImage copies an image stream into the
 * Images folder and loads it back, and GetActionValue reads one property as text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EvvoNor.Enity;
using EvvoNor.Utils;

namespace EvvoNor.View
{
    /// <summary>
    /// 设计器的全局数据：当前工程、属性框里的对象、监测
    /// </summary>
    public class Global
    {
        private static readonly Global current = new Global();

        /// <summary>
        /// 运行中的设计器数据
        /// </summary>
        public static Global Current
        {
            get { return current; }
        }

        private readonly DesignerProject project = new DesignerProject();
        private readonly MonitorCenter monitor = new MonitorCenter();

        /// <summary>
        /// 当前工程
        /// </summary>
        public DesignerProject Project
        {
            get { return project; }
        }

        /// <summary>
        /// 属性框正在编辑的对象
        /// </summary>
        public object Property { get; set; }

        /// <summary>
        /// 监测（存储器等）
        /// </summary>
        public MonitorCenter Monitor
        {
            get { return monitor; }
        }

        /// <summary>
        /// 把图片流存进程序的 Images 目录（文件名记在 path 里），再从文件读出图片
        /// </summary>
        public ImageSource LoadImage(Stream file, PathEx path, string ext)
        {
            // The folder sits beside the program; CreateDirectory does nothing when it already
            // exists.
            string dir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images");
            Directory.CreateDirectory(dir);
            // The name is a 32-digit GUID plus the extension with leading dots trimmed, so "png"
            // and ".png" both give a .png file. The path is stored on the caller's PathEx before
            // any copying.
            path.FullPath = System.IO.Path.Combine(dir, Guid.NewGuid().ToString("N") + "." + (ext ?? string.Empty).TrimStart('.'));
            using (FileStream fs = File.Create(path.FullPath))
            {
                // Copying starts at the stream's current position.
                file.CopyTo(fs);
            }
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            // OnLoad reads the whole file during EndInit, so the file is not kept open afterwards;
            // Freeze makes the image read-only and usable from other threads.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.UriSource = new Uri(path.FullPath);
            image.EndInit();
            image.Freeze();
            return image;
        }

        /// <summary>
        /// 控件某个属性的当前值（文本）
        /// </summary>
        public string GetActionValue(object control, string property)
        {
            // Returns empty text for a null control, a missing property name, a name with no
            // public instance property, or a null value.
            if (control == null || string.IsNullOrEmpty(property))
            {
                return string.Empty;
            }
            PropertyInfo info = control.GetType().GetProperty(property);
            object value = info == null ? null : info.GetValue(control);
            return value == null ? string.Empty : value.ToString();
        }
    }

    /// <summary>
    /// 当前工程的数据
    /// </summary>
    public class DesignerProject
    {
        /// <summary>
        /// 存储器
        /// </summary>
        public ObservableCollection<EnityMemory> Memorys
        {
            get { return EnityMemory.All; }
        }

        /// <summary>
        /// 设备
        /// </summary>
        public ObservableCollection<EnityDevice> Devices
        {
            get { return EnityDevice.All; }
        }

        /// <summary>
        /// 监测
        /// </summary>
        public ObservableCollection<EnityMonitor> Monitors
        {
            get { return EnityMonitor.All; }
        }

        /// <summary>
        /// 工程里的控件，各带可改的文本属性
        /// </summary>
        public List<DesignerControl> Controls
        {
            // Each read builds a new list of new wrappers, so adding to or removing from the
            // result does not change EnityControl.list.
            get { return EnityControl.list.Select(p => new DesignerControl(p)).ToList(); }
        }
    }

    /// <summary>
    /// 控件及其可读写的文本属性
    /// </summary>
    public class DesignerControl
    {
        public DesignerControl(EnityControl control)
        {
            Control = control;
        }

        public EnityControl Control { get; private set; }

        public IEnumerable<DesignerProperty> Properties
        {
            get
            {
                // The query runs again on every enumeration and uses the control's runtime type.
                // It keeps only public, readable, writable, non-indexed string properties.
                return from p in Control.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                       where p.PropertyType == typeof(string) && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                       select new DesignerProperty(Control, p);
            }
        }
    }

    /// <summary>
    /// 控件的一个文本属性
    /// </summary>
    public class DesignerProperty
    {
        private readonly object owner;
        private readonly PropertyInfo info;

        public DesignerProperty(object owner, PropertyInfo info)
        {
            this.owner = owner;
            this.info = info;
        }

        public string PropName
        {
            get { return info.Name; }
        }

        public string PropValue
        {
            get { return info.GetValue(owner) as string; }
            set { info.SetValue(owner, value); }
        }
    }

    /// <summary>
    /// 监测：客户端存储器
    /// </summary>
    public class MonitorCenter
    {
        /// <summary>
        /// 工程里的存储器，按 ID
        /// </summary>
        public Dictionary<string, EnityMemory> GetAllClientMemory()
        {
            Dictionary<string, EnityMemory> memorys = new Dictionary<string, EnityMemory>();
            foreach (EnityMemory mem in Global.Current.Project.Memorys)
            {
                // A later memory with the same ID replaces an earlier one; a null ID throws,
                // because Dictionary keys cannot be null.
                memorys[mem.ID] = mem;
            }
            return memorys;
        }
    }
}

/*
 * Holds the designer's process-wide pieces: one DesignerService, one EnityEvent as the current
 * presentation, and access to the main window. PluginCatalog builds a MEF catalog and container
 * over the program's EvvoNor*.dll files on its first call and hands back the same pair afterwards.
 * DesignerService tracks the current selection, action list and property box. It also shows modal
 * message boxes, adds timers to the presentation and removes sliders bound to a device.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;
using EvvoNor.Enity;
using EvvoNor.Language;

namespace EvvoNor.View
{
    /// <summary>
    /// 运行中的设计器：服务、当前演示（事件与定时器）和主窗口
    /// </summary>
    public static class Instance
    {
        private static readonly DesignerService service = new DesignerService();
        private static readonly EnityEvent presentation = new EnityEvent();

        /// <summary>
        /// 设计器服务
        /// </summary>
        public static DesignerService Service
        {
            get { return service; }
        }

        /// <summary>
        /// 当前演示：定时器等
        /// </summary>
        public static EnityEvent Presentation
        {
            get { return presentation; }
        }

        /// <summary>
        /// 主窗口
        /// </summary>
        public static MainWindow MainWindow
        {
            get { return EvvoNor.View.MainWindow.mainWindow; }
        }

        private static AggregateCatalog catalog;
        private static CompositionContainer container;

        /// <summary>
        /// 程序目录下的插件：EvvoNor*.dll（程序自己的代码也在 EvvoNor.View.dll 里）。
        /// 只组合一次，属性面板、动作编辑窗口和设备参数编辑器都从同一个容器取
        /// </summary>
        public static AggregateCatalog PluginCatalog(out CompositionContainer container)
        {
            // The catalog and container are built together once and later calls reuse them, so
            // assemblies added to the folder after the first call are not picked up.
            if (catalog == null)
            {
                catalog = new AggregateCatalog();
                catalog.Catalogs.Add(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory, "EvvoNor*.dll"));
                Instance.container = new CompositionContainer(catalog);
            }
            // The out parameter shares the field's name, so the field is read through Instance.
            container = Instance.container;
            return catalog;
        }
    }

    /// <summary>
    /// 设计器服务：当前选中、属性框、设备与定时器
    /// </summary>
    public class DesignerService
    {
        /// <summary>
        /// 当前选中的标注
        /// </summary>
        public EnityMarked SelectionMark { get; set; }

        /// <summary>
        /// 当前选中的设备
        /// </summary>
        public EnityDevice SelectionDevice { get; set; }

        /// <summary>
        /// 当前显示的事件动作列表
        /// </summary>
        public ObservableCollection<EnityAction> ActionList { get; set; }

        /// <summary>
        /// 当前打开的属性框
        /// </summary>
        public Window PropertyBox { get; set; }

        /// <summary>
        /// 工程里的设备
        /// </summary>
        public List<EnityDevice> DeviceList
        {
            // Returns a new list copy on each read.
            get { return Global.Current.Project.Devices.ToList(); }
        }

        /// <summary>
        /// 提示框：cancel 为空时只有确定按钮；确定返回 true
        /// </summary>
        public bool DisplayBox(string message, string ok, string cancel)
        {
            // Here message comes first, while the four-argument overload takes it last.
            return DisplayBox(LanguageConfig.Language.UC_MessageTips, ok, cancel, message);
        }

        /// <summary>
        /// 带标题的提示框：cancel 为空时只有确定按钮；确定返回 true
        /// </summary>
        public bool DisplayBox(string title, string ok, string cancel, string message)
        {
            // An empty cancel gives an OK-only box; the cancel text is still assigned to the
            // cancel button.
            WinMessage win = new WinMessage(message, string.IsNullOrEmpty(cancel) ? MessageBoxButton.OK : MessageBoxButton.OKCancel);
            win.Title = title;
            win.btnOk.Content = ok;
            win.btnCancel.Content = cancel;
            // WPF refuses an Owner window that has not yet been shown, so the owner is set only
            // once the main window is loaded.
            if (Instance.MainWindow != null && Instance.MainWindow.IsLoaded)
            {
                win.Owner = Instance.MainWindow;
            }
            win.ShowDialog();
            return win.Result;
        }

        /// <summary>
        /// 新增定时器
        /// </summary>
        public void AddTimer(EnityTimer timer)
        {
            if (string.IsNullOrEmpty(timer.ID))
            {
                // Only a missing ID is filled in; a timer that already has one keeps it.
                timer.ID = System.Guid.NewGuid().ToString();
            }
            Instance.Presentation.TimerCollection.Add(timer);
        }

        /// <summary>
        /// 删除与设备绑定的控制器（绑定同一设备的滑条）
        /// </summary>
        public void RemoveConsole(EnitySlider slider)
        {
            // ToList takes a snapshot first, because removing from a collection while enumerating
            // it throws. Every slider sharing the DevCode is removed, including the given one if
            // it is in the collection.
            foreach (EnitySlider item in EnitySlider.All.Where(p => p.DevCode == slider.DevCode).ToList())
            {
                EnitySlider.All.Remove(item);
            }
        }

        /// <summary>
        /// 关闭当前属性框，返回关掉的属性框；没有打开的返回 null
        /// </summary>
        public object ClosePropertyBox()
        {
            Window box = PropertyBox;
            if (box != null)
            {
                // The property is cleared before Close, so any code that runs while the window
                // closes already sees no open box.
                PropertyBox = null;
                box.Close();
            }
            return box;
        }
    }
}

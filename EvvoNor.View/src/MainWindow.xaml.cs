/*
 * Main window of the designer. The constructor lists sibling executables, starts an unsaved new
 * project, loads plugin property panels and parameter editors from one MEF container, and binds
 * the resource lists. Dropping a tool name on the canvas opens that tool's panel in a modeless
 * property box. When the panel reports back through its EventNotify, Draw places the control and
 * records it in designerUCs, which HitTest searches for every canvas click. Canvas presses are
 * intercepted: a double-click reopens the panel, dragging past the system distance drags the
 * control's entity out, and a release shows its event panel. The lists share the same drag test
 * through pressedPoint, and the menu handlers open dialogs owned by this window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using EvvoNor.Contract;
using EvvoNor.Enity;
using EvvoNor.UC;

namespace EvvoNor.View
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// 程序主窗口：载入插件，画布上放页面和控件（属性面板在属性框里编辑），
    /// 选中控件显示事件面板，选中设备显示参数，菜单打开工程、存储器、监测、定时器等窗口
    /// </summary>
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// 正在运行的主窗口
        /// </summary>
        public static MainWindow mainWindow;

        /// <summary>
        /// Created on the first GetResource call and reused after that.
        /// </summary>
        private static ResourceManager resource;

        /// <summary>
        /// 可调用的应用（程序目录下的其他 exe）：Content 为名称，Uid 为文件名。
        /// 每次取都新建下拉项：一个 ComboBoxItem 只能放进一个下拉框，再开一个调用应用窗口时不能再用
        /// </summary>
        public ObservableCollection<ComboBoxItem> ApplicationList
        {
            get { return new ObservableCollection<ComboBoxItem>(applications.Select(p => new ComboBoxItem() { Content = System.IO.Path.GetFileNameWithoutExtension(p), Uid = p })); }
        }
        /// <summary>
        /// Holds file names only, without paths. It is filled once in the constructor.
        /// </summary>
        private readonly List<string> applications = new List<string>();

        /// <summary>
        /// 工程里的大屏
        /// </summary>
        public ObservableCollection<EnityBigScreen> BigScreenList
        {
            get { return EnityBigScreen.All; }
        }

        /// <summary>
        /// 当前大屏
        /// </summary>
        public EnityBigScreen _curBigScreen;

        /// <summary>
        /// 当前编辑布局的大屏
        /// </summary>
        public EnityBigScreen currScreen;

        /// <summary>
        /// 当前要绑定到大屏的分割线
        /// </summary>
        public UIElement CurSplitter;

        /// <summary>
        /// 绑定到当前大屏的分割线
        /// </summary>
        public List<UIElement> SplitterList = new List<UIElement>();
        /// <summary>
        /// The screen whose splitters SplitterList currently holds. bandSplitter compares it with
        /// currScreen.
        /// </summary>
        private EnityBigScreen splitterScreen;

        /// <summary>
        /// 当前大屏的布局格子有变化
        /// </summary>
        public event EventHandler ScreenGridChanged;

        /// <summary>
        /// 属性面板（IUCProperty），按 GetUCName，也就是画布控件的 GetItemType
        /// </summary>
        private readonly Dictionary<string, IUCProperty> ucProperties = new Dictionary<string, IUCProperty>();

        /// <summary>
        /// 设备参数编辑器（IPropertyEdit），按 GetPropertyType
        /// </summary>
        private readonly Dictionary<string, IPropertyEdit> propertyEdits = new Dictionary<string, IPropertyEdit>();

        /// <summary>
        /// 画布上的页面和控件，按放上去的先后
        /// </summary>
        private readonly List<IDesignerUC> designerUCs = new List<IDesignerUC>();

        /// <summary>
        /// 在画布上按下的控件和按下的位置（主窗口坐标）
        /// </summary>
        private IDesignerUC pressedUC;
        /// <summary>
        /// Stored in main-window coordinates by both the canvas and list press handlers, so
        /// IsDragMove measures the move in the same space.
        /// </summary>
        private Point pressedPoint;

        public MainWindow()
        {
            InitializeComponent();
            mainWindow = this;
            // If the process path is unknown the name is empty, no file matches it, and every exe
            // in the folder is listed.
            string self = System.IO.Path.GetFileName(Environment.ProcessPath ?? string.Empty);
            foreach (string file in System.IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.exe"))
            {
                // The comparison ignores case, so the running program is left out whatever the
                // casing of its file name.
                if (!string.Equals(System.IO.Path.GetFileName(file), self, StringComparison.OrdinalIgnoreCase))
                {
                    applications.Add(System.IO.Path.GetFileName(file));
                }
            }

            // 新工程（不读写工程文件）
            DesignerCache.ProjectInfo = new EnityProject() { Name = "新工程", DevWidth = 1280, DevHeight = 720, CanvasVerType = "H" };
            // Sizes the canvas to the new project's 1280 × 720 and sets the window title.
            SetCanvasSize();

            // 插件：程序目录的一次 MEF 组合给出动作编辑窗口、属性面板和设备参数编辑器
            UCDesignerActionHelper.Init();
            CompositionContainer container;
            Instance.PluginCatalog(out container);
            foreach (IUCProperty item in container.GetExportedValues<IUCProperty>())
            {
                // The dictionary indexer overwrites, so when two panels report the same name the
                // one enumerated last is kept.
                ucProperties[item.GetUCName()] = item;
            }
            foreach (IPropertyEdit item in container.GetExportedValues<IPropertyEdit>())
            {
                propertyEdits[item.GetPropertyType()] = item;
            }
            // The tool list shows the panel names in sorted order. These strings are the keys
            // canvas_Drop looks up.
            lstTool.ItemsSource = ucProperties.Keys.OrderBy(p => p).ToList();

            lstDevice.ItemsSource = Global.Current.Project.Devices;
            lstMemory.ItemsSource = Global.Current.Project.Memorys;
            lstMonitor.ItemsSource = Global.Current.Project.Monitors;
            lstTimer.ItemsSource = Instance.Presentation.TimerCollection;
            lstCategory.ItemsSource = EvvoNor.Controller.windowsManager.DeviceManager.LoadedDevices;

            // 标注：EnityMarked 固定数据的每一种（功能标注），拖到事件面板上加对应的动作
            string[,] markeds = { { EnityMarked.StartFlow, "启动流程" }, { EnityMarked.StopFlow, "停止流程" }, { EnityMarked.WakeUp, "唤醒" },
                { EnityMarked.ExecProcess, "执行业务" }, { EnityMarked.SavePlan, "保存状态" }, { EnityMarked.FeedBackSave, "反馈接力" },
                { EnityMarked.LoopStep, "循环" }, { EnityMarked.ApplicationAction, "其他程序动作" }, { EnityMarked.SmartScreenControl, "控制SmartScreen窗口" } };
            // One fixed marker is added per row, taking its ID and display name from the two
            // columns and the same "even" marker type.
            for (int i = 0; i < markeds.GetLength(0); i++)
            {
                EnityMarked.All.Add(new EnityMarked() { ID = markeds[i, 0], Name = markeds[i, 1], MarkerType = new UIType("even") });
            }
            // 滑条标注：给滑条类设备赋值（SliderForDragAction）
            EnityMarked.All.Add(new EnityMarked() { ID = UIType.SliderA.TypeValue, Name = "滑条赋值", MarkerType = UIType.SliderA });
            lstMarked.ItemsSource = EnityMarked.All;

            // 型号库（JYModel 读取的数据文件）里的设备型号：ID 与名称
            string models = JYModel.DallModel.DBHelperFactory.DbHelper.FileName;
            // Without the model file the model combo stays empty, and adding a device then only
            // shows the "select an item" message.
            if (File.Exists(models))
            {
                // Each root child named after the SystemDeviceModel type becomes an ID/name pair.
                // A missing attribute gives null through the explicit string conversion.
                cbModel.ItemsSource = XDocument.Load(models).Root.Elements(typeof(JYModel.DallModel.Models.SystemDeviceModel).Name)
                    .Select(p => new KeyValuePair<string, string>((string)p.Attribute("ID"), (string)p.Attribute("Name"))).ToList();
            }
        }

        /// <summary>
        /// 程序的字符串表（Properties/Resources.resx）
        /// </summary>
        public static ResourceManager GetResource()
        {
            if (resource == null)
            {
                resource = new ResourceManager("EvvoNor.View.Properties.Resources", typeof(MainWindow).Assembly);
            }
            return resource;
        }

        /// <summary>
        /// 提示框（只有确定按钮）
        /// </summary>
        public static void MessageBoxShow(string message)
        {
            WinMessage win = new WinMessage(message);
            // The owner is set only once the main window is loaded. A message shown earlier, such
            // as during construction, has no owner.
            if (mainWindow != null && mainWindow.IsLoaded)
            {
                win.Owner = mainWindow;
            }
            win.ShowDialog();
        }

        /// <summary>
        /// 把当前分割线绑定到当前大屏；换了大屏时先清掉旧大屏的分割线
        /// </summary>
        public void bandSplitter()
        {
            // When the current screen changes, the splitters bound to the previous screen are
            // discarded first.
            if (splitterScreen != currScreen)
            {
                SplitterList.Clear();
                splitterScreen = currScreen;
            }
            // A null splitter is ignored, and one already bound is not added twice.
            if (CurSplitter != null && !SplitterList.Contains(CurSplitter))
            {
                SplitterList.Add(CurSplitter);
            }
        }

        /// <summary>
        /// 当前大屏的格子按已绑定的分割线重新划分
        /// </summary>
        public void bandGrid()
        {
            EventHandler handler = ScreenGridChanged;
            // The handler is copied to a local first, so a subscriber removed after the null check
            // cannot cause a null call.
            if (handler != null) handler(this, EventArgs.Empty);
        }

        #region 画布：页面和控件

        /// <summary>
        /// 画布大小取工程的设计宽高
        /// </summary>
        private void SetCanvasSize()
        {
            canvas.Width = DesignerCache.ProjectInfo.DevWidth;
            canvas.Height = DesignerCache.ProjectInfo.DevHeight;
            Title = "EvvoNor - " + DesignerCache.ProjectInfo.Name;
        }

        /// <summary>
        /// 在属性框（非模态的 UCWinBase，可以从主窗口往里拖图标和设备）里打开属性面板；
        /// 面板确定时经 Notify 把新控件交给画布，再以 Tag 发出 CloseEvent 关闭属性框
        /// </summary>
        private void ShowProperty(IUCProperty property, UCObject info)
        {
            // Only one property box is open at a time; any earlier one is closed before the new
            // one opens.
            Instance.Service.ClosePropertyBox();
            info.Notify = new EventNotify();
            // Each opening gets its own EventNotify, so only the panel opened here reaches Draw
            // through this subscription.
            info.Notify.PropertyEidtEvent += (s, e) => Draw(s as IDesignerUC);
            UserControl panel = (UserControl)property.GetUCProperty(info);
            UCWinBase win = new UCWinBase() { Owner = this };
            panel.Tag = win;
            win.SetTitle(property.GetUCName());
            win.SetControl(panel);
            // The shared reference is cleared only if it still points at this box, so closing an
            // older box cannot clear a newer one.
            win.Closed += (s, e) =>
            {
                if (Instance.Service.PropertyBox == win)
                {
                    Instance.Service.PropertyBox = null;
                }
            };
            Instance.Service.PropertyBox = win;
            win.Show();
        }

        /// <summary>
        /// 把面板交回的控件放到画布上，替换同一实体原来的控件；页面在控件下面。实体记入工程的实体集合
        /// </summary>
        private void Draw(IDesignerUC uc)
        {
            // The control is matched by its info object, so re-editing replaces the canvas element
            // instead of adding a second one.
            IDesignerUC old = designerUCs.FirstOrDefault(p => p.GetInfo() == uc.GetInfo());
            if (old != null)
            {
                canvas.Children.Remove((UIElement)old.GetUC());
                designerUCs.Remove(old);
            }
            FrameworkElement element = (FrameworkElement)uc.GetUC();
            Canvas.SetLeft(element, uc.GetLeft());
            Canvas.SetTop(element, uc.GetTop());
            element.Width = uc.GetWidth();
            element.Height = uc.GetHeight();
            // Pages get Z-index 0 and other controls 1, so controls draw above pages whatever
            // order they were added in.
            Panel.SetZIndex(element, uc.GetInfo() is EnityWindow ? 0 : 1);
            canvas.Children.Add(element);
            designerUCs.Add(uc);
            // 工程的实体集合：按 ID、编号找控件的都查它
            EnityControl control = uc.GetInfo() as EnityControl;
            // The Contains check keeps a re-edited control from being listed twice.
            if (control != null && !EnityControl.list.Contains(control))
            {
                EnityControl.list.Add(control);
            }
        }

        /// <summary>
        /// 画布上某点最上面的控件：控件在页面上面，后放的在先放的上面
        /// </summary>
        private IDesignerUC HitTest(Point point)
        {
            // OrderBy is stable, so insertion order is kept inside each group, and LastOrDefault
            // picks the newest control, or the newest page if no control covers the point.
            // Example: page A placed first, then button B over it: a click on B returns B. An
            // empty spot returns null.
            return designerUCs.Where(p => new Rect(p.GetLeft(), p.GetTop(), p.GetWidth(), p.GetHeight()).Contains(point))
                .OrderBy(p => p.GetInfo() is EnityWindow ? 0 : 1).LastOrDefault();
        }

        /// <summary>
        /// 从工具箱放下一个控件：页面（Window）放在哪都行，其他控件要放在页面上
        /// </summary>
        private void canvas_Drop(object sender, DragEventArgs e)
        {
            IUCProperty property;
            // Only drags carrying a string that names a known tool continue. Entity drags from the
            // resource lists carry no string and are ignored.
            string name = e.Data.GetData(typeof(string)) as string;
            if (name == null || !ucProperties.TryGetValue(name, out property))
            {
                return;
            }
            Point point = e.GetPosition(canvas);
            // When pages overlap, the last one in EnityWindow.All that contains the point is
            // taken.
            EnityWindow win = EnityWindow.All.LastOrDefault(p => new Rect(p.Left, p.Top, p.Width, p.Height).Contains(point));
            if (win == null && name != "Window")
            {
                MessageBoxShow("请先在画布上放一个页面（Window），再把控件放到页面上");
                return;
            }
            // A page dropped where there is no page gets a null WinID. A page dropped inside
            // another page takes that page's ID.
            ShowProperty(property, new UCObject() { Left = point.X, Top = point.Y, WinID = win == null ? null : win.ID });
        }

        /// <summary>
        /// 设计时控件本身不响应鼠标：双击打开它的属性面板，拖动把它的实体拖出去，单击选中
        /// </summary>
        private void canvas_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The press point is kept in window coordinates for the drag test, while hit-testing
            // uses canvas coordinates.
            pressedPoint = e.GetPosition(this);
            pressedUC = HitTest(e.GetPosition(canvas));
            if (pressedUC == null)
            {
                return;
            }
            // Marking the press handled keeps it from reaching the control under it, so controls
            // do not react to the mouse while in design.
            e.Handled = true;
            IUCProperty property;
            if (e.ClickCount == 2 && ucProperties.TryGetValue(pressedUC.GetItemType(), out property))
            {
                ShowProperty(property, new UCObject() { Left = pressedUC.GetLeft(), Top = pressedUC.GetTop(), EnityObj = pressedUC.GetInfo() });
                // Clearing the pressed control keeps the rest of the double-click from starting a
                // drag or changing the selection.
                pressedUC = null;
            }
        }

        private void canvas_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (pressedUC != null && IsDragMove(e))
            {
                object info = pressedUC.GetInfo();
                // Cleared before DoDragDrop, which blocks until the drop ends, so the release that
                // follows does not also select the control.
                pressedUC = null;
                DragSource(canvas, info);
            }
        }

        /// <summary>
        /// 选中控件：事件触发者在右边显示事件面板；大屏记为当前大屏
        /// </summary>
        private void canvas_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (pressedUC == null)
            {
                return;
            }
            object info = pressedUC.GetInfo();
            pressedUC = null;
            // Selecting anything other than a big screen sets the current big screen to null.
            _curBigScreen = info as EnityBigScreen;
            IEventTrigger trigger = info as IEventTrigger;
            // 没有事件表（GetActions 为 null）的控件不显示事件面板
            Dictionary<string, ObservableCollection<EnityAction>> actions = trigger == null ? null : trigger.GetActions();
            // A control that is not an event trigger, or has no action table, empties the
            // selection box.
            selectionBox.Content = actions == null ? null : new UCDesignerActionView(trigger, actions);
        }

        /// <summary>
        /// 右键：滑块绑定设备，大屏编辑布局
        /// </summary>
        private void canvas_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            IDesignerUC uc = HitTest(e.GetPosition(canvas));
            object info = uc == null ? null : uc.GetInfo();
            if (info is EnitySlider)
            {
                new SliderForBindDeviceAction((EnitySlider)info) { Owner = this }.ShowDialog();
            }
            else if (info is EnityBigScreen)
            {
                _curBigScreen = (EnityBigScreen)info;
                // Right-clicking a big screen makes it current and opens the layout editor through
                // the menu handler.
                menuLayout_Click(sender, e);
            }
        }

        #endregion

        #region 拖动资源

        /// <summary>
        /// 按下后移动超过系统拖动距离才算拖动
        /// </summary>
        private bool IsDragMove(MouseEventArgs e)
        {
            Vector move = e.GetPosition(this) - pressedPoint;
            // The left button must still be down. Movement past the limit on either axis is
            // enough, for example a purely horizontal move with no vertical change.
            return e.LeftButton == MouseButtonState.Pressed
                && (Math.Abs(move.X) > SystemParameters.MinimumHorizontalDragDistance || Math.Abs(move.Y) > SystemParameters.MinimumVerticalDragDistance);
        }

        /// <summary>
        /// 拖出一个对象：DataObject 以它的类型为格式（属性面板按 typeof(EnityDevice) 等取），
        /// 动作源另带一个拖放项给事件面板（DesignerData.DataFormat）
        /// </summary>
        private static void DragSource(DependencyObject from, object item)
        {
            // The data format is the full name of the item's runtime type, so receivers ask for
            // exactly that type.
            DataObject data = new DataObject(item.GetType(), item);
            if (item is IActionSource)
            {
                data.SetData(DesignerData.DataFormat, new DesignerDragItem((IActionSource)item));
            }
            // DoDragDrop blocks until the drop completes or is cancelled.
            DragDrop.DoDragDrop(from, data, DragDropEffects.Copy | DragDropEffects.Move);
        }

        private void lstSource_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            pressedPoint = e.GetPosition(this);
        }

        private void lstSource_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            ListBox list = sender as ListBox;
            // A drag starts only when the list already has a selected item and the pointer has
            // moved far enough since the last press.
            if (list.SelectedItem != null && IsDragMove(e))
            {
                DragSource(list, list.SelectedItem);
            }
        }

        /// <summary>
        /// 双击存储器、监测、定时器修改它
        /// </summary>
        private void lstSource_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The item types are checked in order; any other selected item, or none, does nothing.
            object item = (sender as ListBox).SelectedItem;
            if (item is EnityMemory)
            {
                ShowDialog(new MemoryProperty((EnityMemory)item), "存储器");
            }
            else if (item is EnityMonitor)
            {
                ShowDialog(new MonitorProperty((EnityMonitor)item), "监测");
            }
            else if (item is EnityTimer)
            {
                new TimerProperty((EnityTimer)item) { Owner = this }.ShowDialog();
            }
            else if (item is SystemDeviceInfo)
            {
                new WinCategoryManage((SystemDeviceInfo)item) { Owner = this }.ShowDialog();
            }
        }

        /// <summary>
        /// 选中标注：记为当前标注（流程动作的编辑日志记它）
        /// </summary>
        private void lstMarked_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Becomes null when the selection is cleared.
            Instance.Service.SelectionMark = lstMarked.SelectedItem as EnityMarked;
        }

        #endregion

        #region 设备

        /// <summary>
        /// 按型号库里的型号新增设备：先设 ID（型号），再设控件类型，从型号库载入参数、接口和操作
        /// </summary>
        private void btnAddDevice_Click(object sender, RoutedEventArgs e)
        {
            if (cbModel.SelectedItem == null)
            {
                MessageBoxShow(GetResource().GetString("MessageBoxTxt_PleaseSelectTheItemToAdd"));
                return;
            }
            KeyValuePair<string, string> model = (KeyValuePair<string, string>)cbModel.SelectedItem;
            // ID and DeviceModelID both take the model key, and Code is a new GUID written as 32
            // hex digits without hyphens.
            EnityDevice device = new EnityDevice() { ID = model.Key, DeviceModelID = model.Key, DeviceModelName = model.Value, Code = Guid.NewGuid().ToString("N") };
            // Example: if GetSameModelCount returns 2, the name is the model name followed by 3.
            device.Name = model.Value + (EnityDevice.GetSameModelCount(model.Key) + 1);
            device.ControlType = "";
            Global.Current.Project.Devices.Add(device);
        }

        /// <summary>
        /// 选中设备：记为当前设备，设备列表下面列出它的系统参数和用户参数（右边的事件面板不换掉，设备可拖到它上面）
        /// </summary>
        private void lstDevice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EnityDevice device = lstDevice.SelectedItem as EnityDevice;
            Instance.Service.SelectionDevice = device;
            // Clearing the selection leaves the previous parameter panel in deviceBox.
            if (device == null)
            {
                return;
            }
            StackPanel panel = new StackPanel();
            // System parameters are listed first, then user parameters. The flag tells each editor
            // which group it writes to.
            AddParameters(panel, device, device.SystemParameters, true);
            AddParameters(panel, device, device.UserParameters, false);
            deviceBox.Content = panel;
        }

        /// <summary>
        /// 每个参数一行：名称和控件类型对应的编辑器（没有对应的用文本框），编辑器经设备的 IDeviceProperty 写回
        /// </summary>
        private void AddParameters(StackPanel panel, EnityDevice device, List<SystemDeviceParameter> parameters, bool isSystem)
        {
            foreach (SystemDeviceParameter item in parameters)
            {
                IPropertyEdit edit;
                // A null control type is looked up as an empty string. Types with no editor fall
                // back to "Textbox", and if that is missing too the parameter gets no row.
                if (!propertyEdits.TryGetValue(item.ControlType ?? "", out edit) && !propertyEdits.TryGetValue("Textbox", out edit))
                {
                    continue;
                }
                DockPanel row = new DockPanel();
                // The fixed-width label docks left by default, and the editor, added last, fills
                // the rest of the row.
                row.Children.Add(new TextBlock() { Text = item.Name, Width = 100 });
                row.Children.Add((UIElement)edit.GetContent(device, item.Name, item.Value, isSystem));
                panel.Children.Add(row);
            }
        }

        #endregion

        #region 菜单

        /// <summary>
        /// 在 UCWinBase 里模态打开一个自己设 DialogResult 的面板
        /// </summary>
        private bool ShowDialog(UserControl panel, string title)
        {
            UCWinBase win = new UCWinBase() { Owner = this };
            win.SetTitle(title);
            win.SetControl(panel);
            // A false or null dialog result both count as not confirmed.
            return win.ShowDialog() == true;
        }

        private void menuProject_Click(object sender, RoutedEventArgs e)
        {
            if (new ProjectWindow(DesignerCache.ProjectInfo) { Owner = this }.ShowDialog() == true)
            {
                // The canvas size and title are refreshed only when the dialog is confirmed.
                SetCanvasSize();
            }
        }

        private void menuProjectEdit_Click(object sender, RoutedEventArgs e)
        {
            if (new ProjectEidtWindow(DesignerCache.ProjectInfo, EnityControl.list) { Owner = this }.ShowDialog() == true)
            {
                SetCanvasSize();
            }
        }

        private void menuMemory_Click(object sender, RoutedEventArgs e)
        {
            // The new memory gets a GUID ID and joins the project only if the dialog is confirmed;
            // cancelling discards it.
            EnityMemory memory = new EnityMemory() { ID = Guid.NewGuid().ToString() };
            if (ShowDialog(new MemoryProperty() { DataContext = memory }, "存储器"))
            {
                Global.Current.Project.Memorys.Add(memory);
            }
        }

        private void menuMonitor_Click(object sender, RoutedEventArgs e)
        {
            // The monitor dialog's result is not used here.
            ShowDialog(new MonitorProperty(), "监测");
        }

        private void menuTimer_Click(object sender, RoutedEventArgs e)
        {
            new TimerProperty() { Owner = this }.ShowDialog();
        }

        private void menuCategory_Click(object sender, RoutedEventArgs e)
        {
            new WinCategoryManage(new SystemDeviceInfo()) { Owner = this }.ShowDialog();
        }

        private void menuServer_Click(object sender, RoutedEventArgs e)
        {
            new UCServerSeting() { Owner = this }.ShowDialog();
        }

        /// <summary>
        /// 选一个工程文件（.ias）或设备文件发布到终端
        /// </summary>
        private void menuUpload_Click(object sender, RoutedEventArgs e)
        {
            // The filter accepts .ias files and files whose names end with DeviceList.json.
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog { Filter = "(*.ias;*DeviceList.json)|*.ias;*DeviceList.json" };
            if (dialog.ShowDialog(this) == true)
            {
                // The full path and the name-only list from SafeFileNames are both passed to the
                // upload window.
                new UCUploadFile(dialog.FileName, dialog.SafeFileNames) { Owner = this }.ShowDialog();
            }
        }

        private void menuLayout_Click(object sender, RoutedEventArgs e)
        {
            // A big screen becomes current through a left-click release on it or a right-click on
            // it.
            if (_curBigScreen == null)
            {
                MessageBoxShow("请先在画布上选中一个大屏");
                return;
            }
            new LayoutEdit.WinLayoutEditor(_curBigScreen) { Owner = this }.ShowDialog();
        }

        #endregion
    }
}

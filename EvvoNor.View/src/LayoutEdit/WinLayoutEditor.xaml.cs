/*
 * A window for editing one big screen's custom layout: a grid of rows and columns, splitter lines,
 * and video windows placed on cells. The constructor makes sure the screen has a layout, and
 * Loaded copies it into curLayout and fills the canvas and the list of devices not yet on the
 * screen. Splitter Create and Destory events keep curLayout's line lists in step with the
 * splitters. Each button changes curLayout and rebuilds the canvas from it, so every rebuild must
 * hook the new splitters again. Save writes curLayout back to the screen and the layout manager,
 * then hands the splitters to the main window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using EvvoNor.Enity;
using System.Windows.Media.Effects;
using EvvoNor.Common;
using EvvoNor.Utils.CommandBuilder;

namespace EvvoNor.View.LayoutEdit
{
    /// <summary>
    /// WinLayoutEditor.xaml 的交互逻辑
    /// 自定义布局窗口
    /// </summary>
    public partial class WinLayoutEditor : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// 自定义布局
        /// </summary>
        CustomLayout curLayout;
        /// <summary>
        /// 打开编辑器的大屏，保存时布局写回它
        /// </summary>
        EnityBigScreen screen;
        /// <summary>
        /// 自定义布局窗口
        /// </summary>
        public WinLayoutEditor(EnityBigScreen s)
        {
            // Everything that needs the canvas and the layout waits for Loaded.
            InitializeComponent();
            Loaded += WinLayoutEditor_Loaded;
            //绑定布局列表
            lstLayout.ItemsSource = MainWindow.mainWindow.BigScreenList;
            EnityBigScreen currScreen = s;
            screen = s;
            // A screen with no custom layout gets a new 9 by 16 one the size of the whole screen;
            // the passed screen itself must be in BigScreenList to be selected.
            if (currScreen.CustomLayout == null) //如果大屏布局为空 新建布局
            {
                // The new layout is 9 rows by 16 columns, sized to the screen's view width and
                // height.
                currScreen.CustomLayout = new CustomLayout() { Rows = 9, Cols = 16, Row = 9, Col = 16, Width = currScreen.ViewWidth, Height = currScreen.ViewHeight };
                lstLayout.SelectedItem = currScreen;
            }
            else
            {
                lstLayout.SelectedItem = currScreen; //选中大屏布局

            }
        }

        void WinLayoutEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // The working layout is a copy of the layout of the screen the editor was opened for;
            // only Save writes it back.
            curLayout = screen.CustomLayout.Clone();
            // The device list is loaded afresh each time the window loads.
            var videoList = VideoDeviceList.LoadFullDevice();

            //分割布局视图
            VideoDevice device;
            // Counts positions in the screen's device list, including entries with an empty code.
            int a = 0;
            EnityBigScreen e1 = screen;
            if (e1 != null)
            {
                nudPixel.Value = e1.CustomLayout.Style311Ratio;
            }
            foreach (var item in e1.VDeviceList)
            {
               
                if (!string.IsNullOrEmpty(item.Code))
                {
                    // A device that no longer exists is passed over; of two with this machine
                    // code the first is taken.
                    device = videoList.FirstOrDefault(video => video.Code == item.Code);

                    // Devices at positions 0, 1, 2, 5 and 6 of the screen's list are given a size
                    // of 3 by 3 units; devices at other positions keep their own size.
                    if (device != null && (a < 3 || a == 5 || a == 6))
                    {
                        device.Rows = 3;
                        device.Cols = 3;
                    }
                    // Every device already on the screen leaves the list, so the list box below
                    // offers only devices not yet placed.
                    videoList.Remove(device);
                }
                a++;
            }
            //删除显示器因素显示左下两个框框为显示器
            if (gdLayout.Children.Count > 3)
                gdLayout.Children.RemoveAt(3);

            // The label and the device list fill rows 4 and 5 of gdLayout across both columns.
            Label label = new Label();
            label.Content = "当前布局已绑定监视器:";
            label.SetValue(Grid.RowProperty, 4);
            label.SetValue(Grid.ColumnSpanProperty, 2);
            label.Margin = new Thickness(2, 1, 2, 1);
            gdLayout.Children.Add(label);

            //列表显示屏幕标签视图
            ListBox listBox = new ListBox();
            listBox.SetValue(Grid.RowProperty, 5);
            listBox.SetValue(Grid.ColumnSpanProperty, 2);
            listBox.BorderThickness = new Thickness(1);
            listBox.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 0xA2, 0xC9, 0xEE));
            listBox.Margin = new Thickness(2, 3, 2, 2);
            // Add_Click finds this list box again as the last ListBox in gdLayout.
            listBox.ItemsSource = videoList;
            listBox.ItemTemplate = Resources["VideoTypeTemplate"] as DataTemplate;
            gdLayout.Children.Add(listBox);
#region - 布局显示器框 -

            Grid.SetRowSpan(cvsScreen, 4);

            // The canvas takes the layout's pixel size, capped to fit the primary screen beside
            // the side panel; this must come before InitLayout, which divides these sizes into
            // units.
            cvsScreen.Width = e1.CustomLayout.Width;
            cvsScreen.Height = e1.CustomLayout.Height;

            // For a 3840-wide layout on a 1920-wide primary screen the width becomes 1920 − 315 =
            // 1605.
            cvsScreen.Width = Math.Min(cvsScreen.Width, SystemParameters.FullPrimaryScreenWidth - 280 - 35);
            cvsScreen.Height = Math.Min(cvsScreen.Height, SystemParameters.FullPrimaryScreenHeight - 80);
            if (e1.VDeviceList.Count != 0 && e1.VDeviceList[0].Code != "")
            {
                //初始化布局加载：先取布局的行列和分割线，设备按它们摆放
                cvsScreen.InitLayout(curLayout);
                // The device overload clears the cells from the layout's cameras and places one
                // cell for each entry in the screen's device list instead.
                cvsScreen.InitLayout(e1.VDeviceList);
            }
            else
            {
                //初始化布局加载
                cvsScreen.InitLayout(curLayout);
            }
            // One preview handler sees every press on the canvas; it acts only on double clicks.
            cvsScreen.PreviewMouseDown += new MouseButtonEventHandler(Item_MouseDoubleClick);//双击移除格子
#endregion

            // These sort the screen's own layout lists; curLayout is a separate copy.
            e1.CustomLayout.RowLines.Sort();
            e1.CustomLayout.ColLines.Sort();

            foreach (var item in cvsScreen.Children)
            {
                Controls.UCSplitter split = item as Controls.UCSplitter;
                if (split != null)
                {
                    if (split.Direction == Controls.UCSplitter.Dir.Horizontal)
                        split.MaxRaise = curLayout.RowLines.FirstOrDefault(row => row > split.Rc) - split.Rc;
                    else
                        split.MaxRaise = curLayout.ColLines.FirstOrDefault(col => col > split.Rc) - split.Rc;

                    // These hooks are what record splitter changes in curLayout; splitters built
                    // later must be hooked the same way.
                    split.Create += new EventHandler(SubWin_Create);
                    split.Destory += new EventHandler(SubWin_Destory);
                }
            }
        }
        //创建右边显示框
        void SubWin_Create(object sender, EventArgs e)
        {
            // List.Add keeps duplicates, so the same value can appear twice.
            Controls.UCSplitter split = sender as Controls.UCSplitter;
            if (split.Direction == Controls.UCSplitter.Dir.Horizontal)
                curLayout.RowLines.Add(split.Rc);
            else
                curLayout.ColLines.Add(split.Rc);
        }
        //销毁右边方法
        void SubWin_Destory(object sender, EventArgs e)
        {
            // List.Remove drops only the first matching value, and does nothing if there is none.
            Controls.UCSplitter split = sender as Controls.UCSplitter;
            if (split.Direction == Controls.UCSplitter.Dir.Horizontal)
                curLayout.RowLines.Remove(split.Rc);
            else
                curLayout.ColLines.Remove(split.Rc);
        }
        //清空
        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            // Empties the working layout but keeps its row and column counts.
            curLayout.RowLines.Clear();
            curLayout.ColLines.Clear();
            curLayout.Cameras.Clear();

            // InitLayout clears all children anyway and rebuilds from the now empty lists, so the
            // canvas ends up showing no cells and only the two loose splitters, if ButtonView is
            // on.
            cvsScreen.Clear();
            cvsScreen.InitLayout(curLayout);
            // Rebuilt splitters are new objects and must be hooked again.
            foreach (var split in cvsScreen.Children.OfType<Controls.UCSplitter>()) { split.Create += SubWin_Create; split.Destory += SubWin_Destory; }
        }
        //恢复
        private void Restore_Click(object sender, RoutedEventArgs e)
        {
            // Restores from the screen selected in the list, which need not be the screen the
            // editor was opened for.
            EnityBigScreen s = lstLayout.SelectedItem as EnityBigScreen;
            EnityBigScreen currScreen = s;
            // A screen with no ID or no saved layout has nothing to restore.
            if (currScreen == null || string.IsNullOrEmpty(currScreen.ID) || currScreen.CustomLayout == null)
                return;
            // A fresh copy, so edits made after a restore do not touch the stored layout until
            // Save.
            curLayout = currScreen.CustomLayout.Clone();

            this.DataContext = this.curLayout;

            cvsScreen.InitLayout(curLayout);
            foreach (var split in cvsScreen.Children.OfType<Controls.UCSplitter>()) { split.Create += SubWin_Create; split.Destory += SubWin_Destory; }
        }
        //保存自定义布局
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // The lines are sorted before the splitters are rebuilt from them and before the
            // layout is stored.
            curLayout.RowLines.Sort();
            curLayout.ColLines.Sort();

            // The current splitters are unhooked so that their events no longer change curLayout.
            foreach (var item in cvsScreen.Children)
            {
                Controls.UCSplitter split = item as Controls.UCSplitter;
                if (split != null)
                {
                    split.Create -= new EventHandler(SubWin_Create);
                    split.Destory -= new EventHandler(SubWin_Destory);
                }
            }

            EnityBigScreen s = screen;
            EnityBigScreen currScreen = s;
            // Shows a message and stays open when no screen was passed.
            if (currScreen == null)
            {
                MainWindow.MessageBoxShow(MainWindow.GetResource().GetString("MessageBoxTxt_PleaseNewAScreen"));
                return;
            }

            // The ratio is read from nudPixel into the saved layout.
            curLayout.Style311Ratio = (double)nudPixel.Value;
            List<VideoDevice> HavingVideoDeviceList = new List<VideoDevice>();
            List<VideoDevice> BindingVideoDeviceList = new List<VideoDevice>();
            HavingVideoDeviceList = VideoDeviceList.LoadFullDevice();

            //获取该大屏下已绑定的设备
            foreach (VideoDevice item in HavingVideoDeviceList)
            {
                // A device belongs to this screen when its BigID equals the screen's ID.
                if (item.BigID == currScreen.ID)
                {
                    BindingVideoDeviceList.Add(item);
                }
            }

            // Pads with empty-code devices up to one per grid unit: a 9 by 16 layout with 10 bound
            // devices gets 134 blanks, 144 in all. When there are already enough, nothing is
            // added.
            for (int k = BindingVideoDeviceList.Count; k < curLayout.Row * curLayout.Col; k++)
            {
                BindingVideoDeviceList.Add(new VideoDevice() { Code = "" });
            }
            // The screen's device list is refilled in place, so anything holding that list sees
            // the new contents.
            currScreen.VDeviceList.Clear();
            currScreen.VDeviceList.AddRange(BindingVideoDeviceList.ToList<VideoDevice>());
            //布局登记到布局列表（多屏动作按名称选用），替换该大屏原来的布局
            if (string.IsNullOrEmpty(curLayout.Name))
                curLayout.Name = currScreen.Name;
            // The old layout leaves the manager's list before the new one takes its place, so the
            // manager keeps one entry for this screen.
            CustomLayoutManager.Instance.LayoutList.Remove(currScreen.CustomLayout);
            currScreen.CustomLayout = curLayout;
            CustomLayoutManager.Instance.LayoutList.Add(curLayout);
            cvsScreen.Clear();
            // Rebuilds splitters from the sorted lines; a row line at 3 on a 900-pixel canvas of 9
            // rows goes at a top of 300.
            int i = 0;
            for (; i < curLayout.RowLines.Count; i++)
            {
                UIElement ui = null;
                ui = new Controls.UCSplitter(Controls.UCSplitter.Dir.Horizontal, cvsScreen);

                ui.SetValue(Canvas.LeftProperty, 0d);
                ui.SetValue(Canvas.TopProperty, cvsScreen.Height / curLayout.Row * curLayout.RowLines[i]);
                cvsScreen.Children.Add(ui);
            }

            for (i = 0; i < curLayout.ColLines.Count; i++)
            {
                UIElement ui = null;
                ui = new Controls.UCSplitter(Controls.UCSplitter.Dir.Vertical, cvsScreen);

                ui.SetValue(Canvas.LeftProperty, cvsScreen.Width / curLayout.Col * curLayout.ColLines[i]);
                ui.SetValue(Canvas.TopProperty, 0d);

                cvsScreen.Children.Add(ui);
            }
            foreach (var item in cvsScreen.Children)
            {
                Controls.UCSplitter split = item as Controls.UCSplitter;
                if (split != null)
                {
                    split.Create += new EventHandler(SubWin_Create);
                    split.Destory += new EventHandler(SubWin_Destory);
                }
            }

            // The main window is told which screen was just saved before it receives the
            // splitters.
            MainWindow.mainWindow.currScreen = currScreen;
            MainWindow.mainWindow._curBigScreen = currScreen;
            // Runs Row times Col times; while i is below a list's length, the i-th row line and
            // column line are each built and passed to the main window through CurSplitter and
            // bandSplitter. A horizontal splitter is passed before it joins the canvas, and a
            // vertical one after.
            for (i = 0; i < curLayout.Row * curLayout.Col; i++)
            {
                if (i < curLayout.RowLines.Count)
                {
                    UIElement ui = null;
                    ui = new Controls.UCSplitter(Controls.UCSplitter.Dir.Horizontal, cvsScreen);

                    ui.SetValue(Canvas.LeftProperty, 0d);
                    ui.SetValue(Canvas.TopProperty, cvsScreen.Height / curLayout.Row * curLayout.RowLines[i]);
                    MainWindow.mainWindow.CurSplitter = ui as Controls.UCSplitter;
                    MainWindow.mainWindow.bandSplitter();
                    cvsScreen.Children.Add(ui);
                }
                if (i < curLayout.ColLines.Count)
                {
                    UIElement ui = null;
                    ui = new Controls.UCSplitter(Controls.UCSplitter.Dir.Vertical, cvsScreen);

                    ui.SetValue(Canvas.LeftProperty, cvsScreen.Width / curLayout.Col * curLayout.ColLines[i]);
                    ui.SetValue(Canvas.TopProperty, 0d);
                    cvsScreen.Children.Add(ui);
                    MainWindow.mainWindow.CurSplitter = ui as Controls.UCSplitter;
                    MainWindow.mainWindow.bandSplitter();
                }
                // bandGrid is called on every pass, whether or not a splitter was added.
                MainWindow.mainWindow.bandGrid();
            }


            // Setting DialogResult true tells the caller the layout was saved.
            this.DialogResult = true;
            Close();
        }
        //移除当前框框
        private void Item_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {//Remove
            // Any exception here is caught and dropped, so a failing removal leaves things as they
            // are.
            try
            {
                // The press may land on the cell's content, so the nearest SurfaceItem up the
                // visual tree is taken.
                SurfaceItem item = VisualTreeHelperExtension.FindParent<SurfaceItem>(e.OriginalSource as DependencyObject);
                if (e.ClickCount != 2 || item == null)
                    return;
                // A window's place among the windows is read before it is removed; windows are in
                // the order of the layout's cameras. A drawn cell holds no camera.
                int index = cvsScreen.Children.OfType<SurfaceItem>().Where(s => s.Content is Controls.UCVideo).ToList().IndexOf(item);
                cvsScreen.Children.Remove(item);
                if (index >= 0)
                    curLayout.Cameras.RemoveAt(index);
            }
            catch (Exception)
            {
            }
        }
        private void Del_Click(object sender, RoutedEventArgs e)
        {
        }
        //大视频框框 添加当前视频分屏
        private void Add_Click(object sender, RoutedEventArgs e)
        {
            // Any exception is caught and dropped, and the click then adds nothing.
            try
            {
                // Without a selected device in the device list box, Add shows a message and stops.
                ListBox lstScrean = gdLayout.Children.OfType<ListBox>().LastOrDefault();
                if (lstScrean == null || lstScrean.SelectedIndex < 0)
                {
                    MessageBox.Show(MainWindow.GetResource().GetString("MessageBoxTxt_PleaseSelectTheItemToAdd"));
                    return;
                }
                VideoDevice re1 = lstScrean.SelectedItem as VideoDevice;

                // Splitters are passed over; only cells are candidates.
                for (int k = 0; k < cvsScreen.Children.Count; k++)
                {
                    SurfaceItem si = cvsScreen.Children[k] as SurfaceItem;
                    if (si == null)
                        continue;
                    // Cells where the device would run past the grid are passed over: with 16
                    // columns, a device 3 wide on a cell at column 14 reaches 17, so that cell is
                    // skipped.
                    if (re1.Cols + si.RealX > cvsScreen.Col || re1.Rows + si.RealY > cvsScreen.Row)
                        continue;
                    // A cell qualifies only if no other cell overlaps it with a positive area.
                    // Rect.Intersect returns Rect.Empty when there is no overlap, and its
                    // negative-infinity width fails the test.
                    Rect bigRect = new Rect(si.RealX, si.RealY, si.RealWidth, si.RealHeight);
                    bool overlapped = false;
                    for (int i = cvsScreen.Children.Count - 1; i >= 0; i--) //寻找
                    {
                        SurfaceItem item = cvsScreen.Children[i] as SurfaceItem;
                        if (item == null)
                            continue;

                        Rect itemRect = new Rect(item.RealX, item.RealY, item.RealWidth, item.RealHeight);

                        Rect shared = Rect.Intersect(itemRect, bigRect);
                        if (shared.Width > 0 && shared.Height > 0 && !object.ReferenceEquals(item, si))
                        {
                            overlapped = true;
                            break;
                        }
                    }
                    if (overlapped)
                        continue;

                    // The new window takes the device's size at the free cell's corner, not the
                    // cell's size. Because it now overlaps that cell, a later Add passes the cell
                    // over.
                    var wi = new SurfaceItem() { Width = cvsScreen.UnitWidth * re1.Cols, Height = cvsScreen.UnitHeight * re1.Rows, RealWidth = re1.Cols, RealHeight = re1.Rows, RealX = si.RealX, RealY = si.RealY };
                    wi.SetValue(Canvas.LeftProperty, cvsScreen.UnitWidth * si.RealX);
                    wi.SetValue(Canvas.TopProperty, cvsScreen.UnitHeight * si.RealY);

                    VideoDevice item1 = lstScrean.SelectedItem as VideoDevice;
                    var module = new Controls.UCVideo();
                    module.LargeRow = this.cvsScreen.Row;
                    module.LargeColum = this.cvsScreen.Col;
                    module.BigScreen = true;
                    module.ID = item1.ID;
                    module.MachineCode = item1.Code;
                    wi.Content = module;
                    module.ScreenWidth = this.cvsScreen.ScreenWidth;
                    module.ScreenHeight = this.cvsScreen.ScreenHeight;
                    module.BigScreen = true;
                    cvsScreen.Children.Add(wi);
                    // Recording the camera in curLayout is what lets Save keep the window and lets
                    // a double click find its index.
                    curLayout.Cameras.Add(new VideoDevice() { ID = item1.ID, Code = item1.Code, Rows = re1.Rows, Cols = re1.Cols, ClolIndex = (int)si.RealX, RowIndex = (int)si.RealY });

                    // Only the first qualifying cell is used; if none qualifies, nothing is added
                    // and no message appears.
                    return;
                }
            }
            catch (Exception)
            {
            }
        }
        //添加视窗列数
        private void SplitType_Checked(object sender, RoutedEventArgs e)
        {
            // The radio button's Tag sets the column count, and then both the column and row lines
            // are redrawn.
            if (sender != null)
            {
                // Convert.ToInt32 accepts a numeric Tag or a numeric string; any other Tag throws
                // here.
                nudCol.Value = Convert.ToInt32((sender as RadioButton).Tag);
                AddVerLine_Click(sender, e);
                AddHorLine_Click(sender, e);
            }
        }
        //布局面板画横线
        private void AddHorLine_Click(object sender, RoutedEventArgs e)
        {
            // With no row count set, nothing changes.
            if (!nudRow.Value.HasValue)
            {
                return;
            }
            // After InitLayout(curLayout) this is curLayout's own list, so the old row lines leave
            // the layout too.
            cvsScreen.RowLines.Clear();

            // A row count of n gives n − 1 lines: 3 rows give 2.
            int did = (int)nudRow.Value - 1;

            //按钮自定义模式设置 除了使用9屏按钮
            curLayout.CustMode = did <= 0 || UIControler.IsTrue(nudCol.Value);

            // Removes a run of children that starts at the first horizontal splitter and is as
            // long as the number of horizontal splitters; First throws when the canvas has no
            // horizontal splitter.
            cvsScreen.Children.RemoveRange(Array.IndexOf(cvsScreen.Children.Cast<UIElement>().ToArray(), cvsScreen.Children.OfType<Controls.UCSplitter>().First(v => v.Direction == Controls.UCSplitter.Dir.Horizontal)), cvsScreen.Children.OfType<Controls.UCSplitter>().Count(v => v.Direction == Controls.UCSplitter.Dir.Horizontal));

            for (int i = 0; i < did; i++)
            {
                Controls.UCSplitter ui = new Controls.UCSplitter(Controls.UCSplitter.Dir.Horizontal, cvsScreen);
                ui.Create += new EventHandler(SubWin_Create);
                ui.Destory += new EventHandler(SubWin_Destory);

                ui.SetValue(Canvas.LeftProperty, 0d);
                // The lines are spread evenly: 3 rows on a 900-pixel canvas put them at 300 and
                // 600.
                ui.SetValue(Canvas.TopProperty, cvsScreen.Height * (i + 1) / (did + 1));
                cvsScreen.Children.Add(ui);
            }

            { //按钮分屏刷新刷新
                // The canvas is rebuilt from curLayout straight after: the splitters just added
                // are discarded, but their Create handlers have put their lines into curLayout,
                // and the rebuilt splitters get the handlers in turn.
                cvsScreen.Clear();
                cvsScreen.InitLayout(curLayout);
                foreach (var split in cvsScreen.Children.OfType<Controls.UCSplitter>()) { split.Create += SubWin_Create; split.Destory += SubWin_Destory; }

                return;
            }
        }
        //布局面板画竖线
        private void AddVerLine_Click(object sender, RoutedEventArgs e)
        {
            if (!nudCol.Value.HasValue)
            {
                return;
            }
            // This clears curLayout's own column list, for the same reason as the row lines.
            cvsScreen.ColLines.Clear();

            // A column count of n gives n − 1 lines.
            int did = (int)nudCol.Value - 1;

            curLayout.CustMode = did <= 0 || UIControler.IsTrue(nudRow.Value);

            // The same removal as for rows, but counting vertical splitters; it throws when there
            // is none.
            cvsScreen.Children.RemoveRange(Array.IndexOf(cvsScreen.Children.Cast<UIElement>().ToArray(), cvsScreen.Children.OfType<Controls.UCSplitter>().First(v => v.Direction == Controls.UCSplitter.Dir.Vertical)), cvsScreen.Children.OfType<Controls.UCSplitter>().Count(v => v.Direction == Controls.UCSplitter.Dir.Vertical));

            for (int i = 0; i < did; i++)
            {
                Controls.UCSplitter ui = new Controls.UCSplitter(Controls.UCSplitter.Dir.Vertical, cvsScreen);
                ui.Create += new EventHandler(SubWin_Create);
                ui.Destory += new EventHandler(SubWin_Destory);

                ui.SetValue(Canvas.TopProperty, 0d);
                // With 4 columns on a 1600-pixel canvas, the lines fall at 400, 800 and 1200.
                ui.SetValue(Canvas.LeftProperty, cvsScreen.Width * (i + 1) / (did + 1)); 
                cvsScreen.Children.Add(ui);
            }

            { //按钮分屏刷新刷新
                cvsScreen.Clear();
                cvsScreen.InitLayout(curLayout);
                foreach (var split in cvsScreen.Children.OfType<Controls.UCSplitter>()) { split.Create += SubWin_Create; split.Destory += SubWin_Destory; }

                return;
            }
        }
    }
}

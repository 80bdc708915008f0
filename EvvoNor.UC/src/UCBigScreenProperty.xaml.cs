/*
 * Edits one big-screen entity in a property panel and previews its grid of cells, into which
 * decoder devices are dragged. The constructor copies the entity's values into the input boxes,
 * and the preview is drawn once the control has loaded and again whenever the row or column count
 * changes. Dropping a decoder on a cell binds it in the entity's BindList and marks the device
 * busy, while right-clicking a cell unbinds it and frees the device unless another screen still
 * uses it. OK writes the boxes back into the same entity, adds it to the global screen list if
 * new, notifies the designer and closes the panel; Cancel only closes it.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCBigScreenProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCBigScreenProperty : UserControl, IUCProperty
    {
        /// <summary>
        /// 是否为分控处理器
        /// </summary>
        public bool IsCenterProcesser
        {
            // Always false, so IsDistributed below is always true for this control.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Fixed layout lengths exposed by this control: zero-pixel for the frame and view-height
        /// rows, one star for the audio-mode row.
        /// </summary>
        public GridLength ScreenFrame
        {
            get
            {
                return new GridLength(0, GridUnitType.Pixel);
            }
        }
        public bool IsSwitchBrand
        {
            get
            {
                return false;
            }
        }
        public GridLength ViewHeight
        {
            get
            {
                return new GridLength(0, GridUnitType.Pixel);
            }
        }
        public GridLength EnableAudioMode
        {
            get
            {
                return new GridLength(1, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Constant feature flags for this control; none depends on the entity being edited.
        /// </summary>
        public bool IsTorvonoCloud { get { return true; } }
        public bool IsTorvonoNet { get { return false; } }
        public bool Enable4K { get { return false; } }
        /// <summary>
        /// 是否为分布式
        /// </summary>
        public bool IsDistributed
        {
            get
            {
                return !IsCenterProcesser;
            }
        }
        /// <summary>
        /// Window that owns the screen; Left and Top are shown relative to it in the boxes and
        /// converted back to absolute values on OK.
        /// </summary>
        EnityWindow win = null;

        /// <summary>
        /// Entity being edited in place; OK writes into this same instance, so the designer sees
        /// the changes even before notification.
        /// </summary>
        EnityBigScreen bigScreen = new EnityBigScreen();

        /// <summary>
        /// Brand code saved on OK when the brand combo box has no items.
        /// </summary>
        private string fixScreenBrand = "";

        /// <summary>
        /// Used when the control is created as an export; this instance only serves the factory
        /// methods and its brand list is emptied.
        /// </summary>
        public UCBigScreenProperty()
        {
            InitializeComponent();

            cbbBrand.Items.Clear();
        }

        EventNotify notify;

        /// <summary>
        /// Loads every field of the entity into the form; Left and Top are shown relative to the
        /// owning window, e.g. screen Left 250 in a window at Left 100 shows 150.
        /// </summary>
        public UCBigScreenProperty(EnityBigScreen enBigScreen, EventNotify eventNotify)
        {
            InitializeComponent();
            bigScreen = enBigScreen;
            notify = eventNotify;

            win = EnityWindow.GetWindowByID(enBigScreen.WindowID);

            textName.Text = enBigScreen.Name;
            textLeft.Value = ((enBigScreen.Left - win.Left));
            textTop.Value = ((enBigScreen.Top - win.Top));
            textHeight.Value = enBigScreen.Height;
            txtWid.Value = enBigScreen.Width;
            textHeight.Value = enBigScreen.Height;
            txtColWid.Value = enBigScreen.DWidht;
            txtRowHeight.Value = enBigScreen.DHeight;
            txtDecMaxCount.Value = enBigScreen.DecMaxWinCount;
            txtRow.Value = enBigScreen.RowNumber;
            txtCol.Value = enBigScreen.ColNumber;
            check_Zoom.IsChecked = enBigScreen.EnableZoom;
            check_IsEqual.IsChecked = enBigScreen.useEqualLayout;

            textIp.Text = enBigScreen.IP == null ? "" : enBigScreen.IP;
            textCode.Text = enBigScreen.Code == null ? "" : enBigScreen.Code;
            txtCastGroup.Text = enBigScreen.CastGroup;
            cbBox_EnableOpenWinAudio.IsChecked = enBigScreen.EnableAudio;
            txtScreenFrame.Value = enBigScreen.Frame;
            // The count handlers are attached only after txtRow and txtCol are filled, so loading
            // the values does not redraw the preview before layout.
            txtCol.ValueChanged += TextColNumber_ValueChanged;
            txtRow.ValueChanged += TextRowNumber_ValueChanged;

            // Drops the third audio-mode item and appends a localized one tagged 2; the selected
            // index is read as the numeric AudioMode value here and in btnOk, so item positions
            // must match the enum's numbering.
            cob_AudioMode.Items.RemoveAt(2);

            cob_AudioMode.Items.Add(new ComboBoxItem() { Content = WPFLocalizeExtension.Extensions.LocExtension.GetLocalizedValue<string>("prop.screen.audiofixwin"), Tag = 2 });
            cob_AudioMode.SelectedIndex = (int)enBigScreen.AudioOutMode;


            txtViewTop.Value = enBigScreen.ViewTop;
            txtViewLeft.Value = enBigScreen.ViewLeft;

            txtViewWidth.Value = enBigScreen.ViewWidth;
            txtViewHeight.Value = enBigScreen.ViewHeight;
            if (!string.IsNullOrEmpty(enBigScreen.Background))
            {
                // Parses a colour string such as "#FF102030", the form that
                // SolidColorBrush.ToString writes on OK, so the colour round-trips.
                bgColor.SelectedColor = ((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(enBigScreen.Background));
            }
            lable_AudioOut.Visibility = cbBox_EnableOpenWinAudio.Visibility = Visibility;

            // Moves the background colour picker and its label to row 6, columns 5 and 4, at
            // runtime.
            Grid.SetRow(bgColor, 6);
            Grid.SetColumn(bgColor, 5);

            Grid.SetRow(label_bg, 6);
            Grid.SetColumn(label_bg, 4);

            txt_OutNodeIP.Visibility = Visibility.Visible;
            txt_OutNodeIP.Text = enBigScreen.FixAudioEncoder;

            // Default brand code; it is the same code that CbbBrand_SelectionChanged tests to show
            // the audio controls.
            fixScreenBrand = "大因分布式V2";

            this.Loaded += UCBigScreenProperty_Loaded;
        }

        private void CbbBrand_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection or an item that is not an EnityBrand falls to the default branch
            // and hides the audio controls.
            switch (cbbBrand.SelectedItem as EnityBrand)
            {
                case EnityBrand match when match.Code == "大因分布式V2":
                    lable_audioMode.Visibility = cob_AudioMode.Visibility = lable_audioMode.Visibility = lable_AudioOut.Visibility = txt_OutNodeIP.Visibility = Visibility.Visible;
                    break;
                default:
                    lable_audioMode.Visibility = cob_AudioMode.Visibility = lable_audioMode.Visibility = lable_AudioOut.Visibility = txt_OutNodeIP.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// 加载窗口后绘制屏体
        /// </summary>
        private void UCBigScreenProperty_Loaded(object sender, RoutedEventArgs e)
        {
            // Drawing waits for Loaded so that gridSreen has an ActualWidth and ActualHeight to
            // divide among the cells. Before layout these are zero and every cell would be
            // zero-sized. The row and column boxes hold the entity's counts, raised to their
            // minimum of 1 for a new screen, whose counts are still 0.
            DrawSreen((int)txtCol.Value, (int)txtRow.Value);
        }

        /// <summary>
        /// 根据解码器序号 产生对应解码器的ip 如1 为第一行第一列，2为第一行第二列 
        /// </summary>
        /// <param name="index">大屏的小格子的编号</param>
        /// <returns></returns>
        private string GetDecoder(int index)
        {
            // Any failure in the lookup yields an empty string instead of an exception.
            try
            {
                if (index < 1)
                {
                    return string.Empty;
                }
                if (index > bigScreen.RowNumber * bigScreen.ColNumber)
                {
                    return string.Empty;
                }

                // Converts a 1-based row-major index to 1-based row and column: with 4 columns,
                // index 6 gives iRow (6+3)/4 = 2 and iCol 6-4*1 = 2. Both checks above run first,
                // so a zero ColNumber returns early instead of dividing.
                int iRow = (index + bigScreen.ColNumber - 1) / bigScreen.ColNumber;
                int iCol = index - bigScreen.ColNumber * (iRow - 1);

                // BindList coordinates are 0-based, hence the +1 on X and Y.
                var bindItem = bigScreen.BindList.FirstOrDefault(d => d.X + 1 == iCol && d.Y + 1 == iRow);
                if (bindItem == null)
                {
                    return string.Empty;
                }
                else
                {
                    var decoder = EnityDevice.All.FirstOrDefault(d => d.ID == bindItem.DeviceID);
                    if (decoder == null)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return decoder.IP;
                    }
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }

        }
        private void TextRowNumber_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double?> e)
        {
            // An emptied box counts as 1, so the preview is always drawn with at least one row and
            // column.
            txtCol.Value = txtCol.Value ?? 1;
            txtRow.Value = txtRow.Value ?? 1;
            DrawSreen((int)txtCol.Value, (int)txtRow.Value);

        }

        private void TextColNumber_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double?> e)
        {
            txtCol.Value = txtCol.Value ?? 1;
            txtRow.Value = txtRow.Value ?? 1;
            DrawSreen((int)txtCol.Value, (int)txtRow.Value);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Any empty required numeric box cancels OK silently, leaving the entity and the panel
            // unchanged.
            if (!textLeft.Value.HasValue || !textTop.Value.HasValue || !txtWid.Value.HasValue
                || !textHeight.Value.HasValue || !txtColWid.Value.HasValue
                || !txtRowHeight.Value.HasValue || !txtViewTop.Value.HasValue
                || !txtViewLeft.Value.HasValue || !txtDecMaxCount.Value.HasValue
                || !txtScreenFrame.Value.HasValue)
            {
                return;
            }
            //音频模式
            bigScreen.AudioOutMode = (AudioMode)cob_AudioMode.SelectedIndex;
            // Open-window audio follows the checkbox, which the audio mode locks to off (mix) or on
            // (open window) and leaves to the user in fixed-window mode.
            bigScreen.EnableAudio = cbBox_EnableOpenWinAudio.IsChecked == true;
            bigScreen.FixAudioEncoder = txt_OutNodeIP.Text.Trim();


            bigScreen.Name = textName.Text;
            // Adds the window offset back: 150 typed with the window at Left 100 saves 250.
            bigScreen.Left = (int)textLeft.Value + win.Left;
            bigScreen.Top = (int)textTop.Value + win.Top;
            bigScreen.Width = (int)txtWid.Value;
            bigScreen.Height = (int)textHeight.Value;
            bigScreen.DWidht = (int)txtColWid.Value;
            bigScreen.DHeight = (int)txtRowHeight.Value;
            bigScreen.RowNumber = (int)txtRow.Value;
            bigScreen.ColNumber = (int)txtCol.Value;
            bigScreen.IP = textIp.Text;
            bigScreen.CastGroup = txtCastGroup.Text;
            bigScreen.Code = textCode.Text;
            bigScreen.ViewTop = (int)txtViewTop.Value.Value;
            bigScreen.ViewLeft = (int)txtViewLeft.Value.Value;
            bigScreen.DecMaxWinCount = (int)txtDecMaxCount.Value.Value;
            bigScreen.EnableZoom = check_Zoom.IsChecked == true;
            bigScreen.useEqualLayout = check_IsEqual.IsChecked == true;
            if (bgColor.SelectedColor.HasValue)
            {
                bigScreen.Background = (new System.Windows.Media.SolidColorBrush(bgColor.SelectedColor.Value)).ToString();
            }
            // The view size is derived from the cell size and counts, e.g. 1920 × 3 columns =
            // 5760, so the ViewWidth and ViewHeight boxes are not saved.
            bigScreen.ViewWidth = bigScreen.DWidht * bigScreen.ColNumber;
            bigScreen.ViewHeight = bigScreen.DHeight * bigScreen.RowNumber;
            bigScreen.Frame = (int)txtScreenFrame.Value;

            // With no brand items the field set in the constructor is used, so Brand is never left
            // unset.
            if (cbbBrand.Items.Count > 0)
            {
                fixScreenBrand = (cbbBrand.SelectedItem as EnityBrand).Code;
            }

            bigScreen.Brand = fixScreenBrand;

            bool enditor = false;
            // Matches by reference: only an entity not already in the global list is added, so
            // re-editing never duplicates a screen.
            foreach (var screen in EnityBigScreen.All)
            {
                if (screen == bigScreen)
                {
                    enditor = true;
                    break;
                }
            }
            if (!enditor)
            {
                EnityBigScreen.All.Add(bigScreen);
            }
            UCBigScreen bignew = new UCBigScreen(bigScreen);
            notify.OnPropertyEidt(bignew, null);

            // Tag identifies this panel to the closing handler; Cancel closes it the same way
            // without saving.
            EventNotify.OnCloseUC(Tag);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            EventNotify.OnCloseUC(Tag);
        }



        /// <summary>
        /// Rebuilds the preview from scratch: cell sizes split the grid's current actual size
        /// evenly, e.g. 400 px over 4 columns gives 100 px each. Non-positive counts only show a
        /// message and leave the old preview.
        /// </summary>
        private void DrawSreen(int colNumber, int rowNumber)
        {
            if (colNumber > 0 && rowNumber > 0)
            {
                gridSreen.Children.Clear();
                gridSreen.ColumnDefinitions.Clear();
                gridSreen.RowDefinitions.Clear();

                double cWid = gridSreen.ActualWidth / colNumber;
                double cHeight = gridSreen.ActualHeight / rowNumber;

                for (int i = 0; i < colNumber; i++)
                {
                    gridSreen.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(cWid) });
                }
                for (int i = 0; i < rowNumber; i++)
                {
                    gridSreen.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(cHeight) });
                }

                // A single border spanning all rows and columns frames the whole screen.
                var border = new System.Windows.Controls.Border() { BorderThickness = new Thickness(2), BorderBrush = System.Windows.Media.Brushes.Black };//外框加粗
                gridSreen.Children.Add(border);
                Grid.SetColumn(border, 0);
                Grid.SetRow(border, 0);
                Grid.SetColumnSpan(border, colNumber);
                Grid.SetRowSpan(border, rowNumber);

                for (int iRow = 0; iRow < rowNumber; iRow++)
                {
                    for (int iCol = 0; iCol < colNumber; iCol++)
                    {
                        // Each cell is a half-transparent drop target holding one TextBlock, which
                        // SetDeviceName fills with the bound device's name.
                        Grid grid = new Grid
                        {
                            Margin = new Thickness(0, 0, 1, 1),
                            AllowDrop = true,
                            ClipToBounds = true,
                            Background = System.Windows.Media.Brushes.Blue
                        };
                        grid.Drop += Grid_Drop;
                        grid.MouseRightButtonDown += Grid_MouseRightButtonDown;

                        grid.Opacity = 0.5;
                        Grid.SetColumn(grid, iCol);
                        Grid.SetRow(grid, iRow);
                        gridSreen.Children.Add(grid);

                        TextBlock text = new TextBlock()
                        {
                            TextWrapping = TextWrapping.WrapWithOverflow,
                            Text = "",
                            VerticalAlignment = VerticalAlignment.Center

                        };
                        text.HorizontalAlignment = HorizontalAlignment.Center;
                        grid.Children.Add(text);

                        bool find = false;

                        foreach (var d in bigScreen.BindList)
                        {
                            if (d.X == iCol && d.Y == iRow)
                            {
                                SetDeviceName(grid, d.DeviceName);
                                find = true;
                                break;
                            }
                        }
                        // Cells without a binding get an empty entry, so after a draw every cell
                        // in range has exactly one BindList item for Grid_Drop and the right-click
                        // handler to find; entries outside the new range are kept.
                        if (!find)
                        {
                            var bindItem = new EnityBigScreenItem()
                            {
                                X = iCol,
                                Y = iRow,
                                DeviceID = string.Empty,
                                DeviceName = "",

                            };
                            bigScreen.BindList.Add(bindItem);
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("行或列不能小于等于0");
                return;
            }
        }

        /// <summary>
        /// Unbinds the clicked cell, then frees the device only if no screen's BindList still
        /// refers to it. This list includes the current one, already cleared above.
        /// </summary>
        private void Grid_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Grid grid = sender as Grid;
                if (grid != null)
                {
                    int col = Grid.GetColumn(grid);
                    int row = Grid.GetRow(grid);
                    string decoderId = string.Empty;
                    // Only the first entry at the cell's position is cleared.
                    foreach (var d in bigScreen.BindList)
                    {
                        if (d.X == col && d.Y == row)
                        {
                            decoderId = d.DeviceID;
                            d.DeviceID = "";
                            d.DeviceName = "";
                            SetDeviceName(grid, "");
                            break;
                        }
                    }
                    if (!string.IsNullOrEmpty(decoderId))
                    {
                        List<string> bigIDList = new List<string>();
                        foreach (var d in EnityBigScreen.All)
                        {
                            if (d.BindList != null)
                            {
                                // IDs of every screen, including unsaved edits in this one, decide
                                // whether the device counts as idle.
                                bigIDList.AddRange(d.BindList.Select(f => { return f.DeviceID; }));
                            }
                        }

                        var decoder = EnityDevice.All.FirstOrDefault(d => d.ID == decoderId);
                        if (decoder != null)
                        {
                            decoder.Idle = !bigIDList.Contains(decoderId);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Accepts only EnityDevice data classified as a decoder; other drops are ignored.
        /// </summary>
        private void Grid_Drop(object sender, System.Windows.DragEventArgs e)
        {
            Grid grid = sender as Grid;
            EnityDevice device = e.Data.GetData(typeof(EnityDevice)) as EnityDevice;
            if (device != null && device.Classify == DeviceClassify.Decoder)
            {
                int iCol = Grid.GetColumn(grid);
                int iRow = Grid.GetRow(grid);
                string id = device.ID;
                string name = device.Name;
                bool find = false;
                // Overwrites the cell's existing entry if one exists, otherwise adds one, so each
                // cell keeps a single binding.
                foreach (var d in bigScreen.BindList)
                {
                    if (d.X == iCol && d.Y == iRow)
                    {
                        d.DeviceID = id;
                        device.Idle = false;
                        d.DeviceName = name;
                        find = true;
                        break;
                    }
                }
                if (!find)
                {
                    var bindItem = new EnityBigScreenItem()
                    {
                        X = iCol,
                        Y = iRow,
                        DeviceID = id,
                        DeviceName = name,
                    };
                    device.Idle = false;
                    bigScreen.BindList.Add(bindItem);
                }

                SetDeviceName(grid, name);
            }
        }

        /// <summary>
        /// Writes to the first TextBlock child only, which is the label DrawSreen puts in each
        /// cell.
        /// </summary>
        private void SetDeviceName(Grid grid, string name)
        {
            foreach (var child in grid.Children)
            {
                var tb = child as TextBlock;
                if (tb != null)
                {
                    tb.Text = name;

                    break;
                }
            }
        }

        /// <summary>
        /// Name key under which this property panel is identified.
        /// </summary>
        public string GetUCName()
        {
            return "BigScreen";
        }

        /// <summary>
        /// Builds a panel for the given entity, or for a new one created at the given position and
        /// window when none is supplied; either way it shares the caller's notifier.
        /// </summary>
        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCBigScreenProperty(ucInfo.EnityObj as EnityBigScreen, ucInfo.Notify);
            }
            else
            {
                return new UCBigScreenProperty(EnityBigScreen.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
            }
        }

        /// <summary>
        /// Wraps the entity in its designer control, the same control type OK sends to the
        /// designer.
        /// </summary>
        public IDesignerUC GetUC(object enityInfo)
        {
            var enityBigScreen = enityInfo as EnityBigScreen;
            return new UCBigScreen(enityBigScreen);

        }

        private void cob_AudioMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected index is taken as the AudioMode value directly.
            AudioMode audioMode = (AudioMode)cob_AudioMode.SelectedIndex;
            switch (audioMode)
            {
                case AudioMode.noAudio:
                    {
                        // No audio forces open-window audio off and locks the checkbox.
                        cbBox_EnableOpenWinAudio.IsChecked = cbBox_EnableOpenWinAudio.IsEnabled = false;
                        break;
                    }
                case AudioMode.withVideo:
                    {
                        // With-video mode forces open-window audio on and locks the checkbox.
                        cbBox_EnableOpenWinAudio.IsChecked = true;
                        cbBox_EnableOpenWinAudio.IsEnabled = false;
                        break;
                    }
                case AudioMode.fixDevice:
                    {
                        // Fixed-device mode unlocks the checkbox but keeps its current state.
                        cbBox_EnableOpenWinAudio.IsEnabled = true;
                        break;
                    }
                default: break;
            }
        }
    }


}

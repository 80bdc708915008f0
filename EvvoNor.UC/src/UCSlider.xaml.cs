/*
 * Two WPF controls serve a slider item in a layout designer. UCSlider is the view on the canvas.
 * It takes an EnitySlider as its DataContext, builds its grid, images and background when loaded,
 * resizes the back strip whenever its size changes, and reports the entity's stored geometry
 * through IDesignerUC. UCSliderProperty is the editor that MEF exports: the exported instance acts
 * as a factory through GetUCProperty and GetUC. Each editing instance fills its inputs from one
 * entity when loaded, writes them back on OK and hands a fresh UCSlider to EventNotify.
 */
using AIO;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using AIO.Common;
using EvvoNor.Enity;
using EvvoNor.Contract;
using System.ComponentModel.Composition;
using Xceed.Wpf.Toolkit;
using System.IO;
using Orientation = EvvoNor.Enity.Orientation;


namespace EvvoNor.UC
{
    /// <summary>
    /// UCSlider.xaml 的交互逻辑
    /// </summary>
    public partial class UCSlider : UserControl, IDesignerUC
    {
        /// <summary>
        /// The entity being shown; it is also the DataContext, so XAML bindings and the code below
        /// read the same object.
        /// </summary>
        EnitySlider info;
        /// <summary>
        /// Sizing and images wait for Loaded and SizeChanged because ActualWidth and ActualHeight
        /// stay zero until the control has been laid out.
        /// </summary>
        public UCSlider(EnitySlider enSlider)
        {
            this.InitializeComponent();
            info = enSlider;
            this.DataContext = info;
            this.Loaded += UCSlider_Loaded;
            this.SizeChanged += UCSlider_SizeChanged;



        }

        /// <summary>
        /// Sets border_back to half the space gdRoot leaves around imgPush, less the border's own
        /// margin on that side, and turns a negative result into zero.
        /// </summary>
        void UCSlider_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (info.Orientation == Orientation.Horizontal)
            {
                // Example: a grid 60 high, a knob 20 high and a top margin of 4 give (60-20)/2-4 =
                // 16. A knob taller than the grid gives a negative value, which the next line
                // turns into 0, since WPF rejects a negative Height.
                double height = (gdRoot.ActualHeight - imgPush.ActualHeight) / 2 - border_back.Margin.Top;
                border_back.Height = height < 0 ? 0 : height;
                border_back.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            }
            else
            {
                // Example: a width of 100, a knob 40 wide and a right margin of 5 give
                // (100-40)/2-5 = 25.
                double width = (gdRoot.ActualWidth - imgPush.ActualWidth) / 2 - border_back.Margin.Right;
                border_back.Width = width < 0 ? 0 : width;
                border_back.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            }
        }

        /// <summary>
        /// Applies the entity's images, background color and orientation; WPF raises Loaded each
        /// time the control enters the visual tree, so this handler can run more than once.
        /// </summary>
        void UCSlider_Loaded(object sender, RoutedEventArgs e)
        {
            imgBg.ImageSource = ResourceHelper.GetImage(info.BackIcon);
            imgPush.Source = ResourceHelper.GetImage(info.SliderIcon);
            // Without these clears, a repeated Loaded would leave four rows or columns instead of
            // two.
            gdRoot.ColumnDefinitions.Clear();
            gdRoot.RowDefinitions.Clear();
            // ConvertFromString throws on an unparsable color string, so BackgroundColor has to
            // be empty (no color picked yet) or hold a valid color here.
            if (!string.IsNullOrEmpty(info.BackgroundColor))
                border_back.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(info.BackgroundColor));
            // Vertical mode uses two rows and horizontal mode two columns. The first is star-sized
            // when ShowVol is set and zero otherwise, while the second keeps the default star
            // size, so hiding the first gives the whole grid to the second.
            if (info.Orientation == Orientation.Vertical)
            {
                gdRoot.RowDefinitions.Add(new RowDefinition());
                gdRoot.RowDefinitions.Add(new RowDefinition());
                if (info.ShowVol)
                {
                    gdRoot.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    gdRoot.RowDefinitions[0].Height = new GridLength(0);
                }

                // In both branches the knob is centered across the track and stretched along it.
                imgPush.HorizontalAlignment = HorizontalAlignment.Center;
                imgPush.VerticalAlignment = VerticalAlignment.Stretch;
            }
            else
            {
                gdRoot.ColumnDefinitions.Add(new ColumnDefinition());
                gdRoot.ColumnDefinitions.Add(new ColumnDefinition());
                if (info.ShowVol)
                {
                    gdRoot.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    gdRoot.ColumnDefinitions[0].Width = new GridLength(0);
                }

                imgPush.HorizontalAlignment = HorizontalAlignment.Stretch;
                imgPush.VerticalAlignment = VerticalAlignment.Center;
            }

            // The image for gdImgVol is chosen by orientation from a pack URI into this assembly's
            // resources, not from the entity's icon paths.
            if (info.Orientation == Orientation.Horizontal)
            {
                gdImgVol.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/EvvoNor.UC;component/Resources/Images/slider_vol.png")));
            }
            else
            {
                gdImgVol.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/EvvoNor.UC;component/Resources/Images/slider_volh.png")));
            }
        }

        #region IDesignerUC 成员

        /// <summary>
        /// These getters return the entity's stored geometry rather than ActualWidth or
        /// ActualHeight, so they reflect what the editor saved even before layout.
        /// </summary>
        public double GetHeight()
        {
            return info.Height;
        }

        public object GetInfo()
        {
            return info;
        }

        public double GetLeft()
        {
            return info.Left;
        }

        public double GetTop()
        {
            return info.Top;
        }

        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return info.Width;
        }
        #endregion
        /// <summary>
        /// Type key for this control; the editor's GetUCName returns the same string.
        /// </summary>
        public string GetItemType()
        {
            return "Slider";
        }
    }


    [Export(typeof(IUCProperty))]
    public partial class UCSliderProperty : UserControl, IUCProperty
    {
        /// <summary>
        /// The entity being edited. Input changes reach it only in btnOk, except image drops, which
        /// write to it immediately.
        /// </summary>
        EnitySlider slider;
        /// <summary>
        /// Icon paths and pixel sizes as they stood when the editor was created; btnCancel writes
        /// them back.
        /// </summary>
        string savedSliderIcon;
        int savedImgSliderWidth;
        int savedImgSliderHeight;
        string savedBackIcon;
        int savedImgBgWidth;
        int savedImgBgHeight;
        /// <summary>
        /// MEF creates the exported instance through this constructor. That instance has no slider
        /// or notify and serves only as a factory through GetUCProperty and GetUC.
        /// </summary>
        public UCSliderProperty()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Owning window, looked up in the Loaded handler. btnOk needs it to turn the
        /// window-relative positions in the boxes back into absolute ones, so OK must not run
        /// before Loaded.
        /// </summary>
        EnityWindow win;
        EventNotify notify;
        public UCSliderProperty(EnitySlider slider, EventNotify eventNotify)
        {

            InitializeComponent();
            notify = eventNotify;
            this.Loaded += SliderPropery_Loaded;
            this.slider = slider;
            savedSliderIcon = slider.SliderIcon;
            savedImgSliderWidth = slider.imgSliderWidth;
            savedImgSliderHeight = slider.imgSliderHeight;
            savedBackIcon = slider.BackIcon;
            savedImgBgWidth = slider.imgBgWidth;
            savedImgBgHeight = slider.imgBgHeight;

        }
        /// <summary>
        /// 控件属性窗口加载
        /// </summary>
        void SliderPropery_Loaded(object sender, RoutedEventArgs e)
        {
            // Position boxes show coordinates relative to the window: a slider at Left 120 in a
            // window at Left 100 shows 20.
            win = EnityWindow.GetWindowByID(slider.WindowID);
            txtLeft.Value = (slider.Left - win.Left);
            txtTop.Value = (slider.Top - win.Top);
            txtName.Text = slider.Name;
            txtInitValue.Value = slider.InitValue;
            txtMaxValue.Value = slider.MaxValue;
            txtMinValue.Value = slider.MinValue;
            txtChn.Text = slider.Channel;
            // Inout "01" selects the second combo item and any other value the first; btnOk writes
            // back the selected item's Tag.
            cbbInout.SelectedIndex = slider.Inout == "01" ? 1 : 0;
            // Empty margins are shown as "0"; btnOk stores the text as typed.
            txtVolMargin.Text = String.IsNullOrEmpty(slider.VolMargin) ? "0" : slider.VolMargin;
            txtSliderMargin.Text = String.IsNullOrEmpty(slider.SliderMargin) ? "0": slider.SliderMargin;
            txtBackgroundMargin.Text = String.IsNullOrEmpty(slider.BackgroundMargin) ? "0" : slider.BackgroundMargin;
            if (!string.IsNullOrEmpty(slider.BackgroundColor))
                pickerGround.SelectedColor = (Color)ColorConverter.ConvertFromString(slider.BackgroundColor);
            cbShowVol.IsChecked = slider.ShowVol;
            // The device label holds the EnityDevice itself as its DataContext, which Dev_Drop
            // replaces and Dev_MouseDoubleClick clears.
            dev.DataContext = EnityDevice.GetDevByCode(slider.DevCode);
            cbIsSyn.IsChecked = slider.isSyn;
            if (slider.Orientation == Orientation.Horizontal)
            {
                cbOri.SelectedIndex = 0;
            }
            else
            {
                cbOri.SelectedIndex = 1;
            }
            imgBackgroup.Visibility = Visibility.Visible;
            imgBackgroup.Source = ResourceHelper.GetImage(slider.BackIcon);
            imgSlider.Visibility = Visibility.Visible;
            imgSlider.Source = ResourceHelper.GetImage(slider.SliderIcon);
            txtWidth.Value = slider.Width;
            txtHeight.Value = slider.Height;
        }

        /// <summary>
        /// Accepts only an EnityIcon payload and ignores other drags. The size boxes only grow:
        /// with a width of 50, an 80-pixel image sets 80, while a 30-pixel one leaves 50.
        /// </summary>
        private void imgSlider_Drop(object sender, DragEventArgs e)
        {
            EnityIcon icon = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            if (icon != null)
            {
                imgSlider.Visibility = Visibility.Visible;
                System.Windows.Media.Imaging.BitmapImage bmp = ResourceHelper.GetImage(icon.Path);
                imgSlider.Source = bmp;
                slider.SliderIcon = icon.Path;
                int width = Convert.ToInt32(bmp.PixelWidth);
                // A box cleared before the drop takes the image size.
                if (txtWidth.Value == null || width > txtWidth.Value.Value)
                {
                    txtWidth.Value = width;
                }
                int height = Convert.ToInt32(bmp.PixelHeight);
                if (txtHeight.Value == null || height > txtHeight.Value.Value)
                {
                    txtHeight.Value = height;
                }
                // The image's own pixel size is stored, whatever the boxes end up holding.
                slider.imgSliderWidth = width;
                slider.imgSliderHeight = height;
            }
        }

        /// <summary>
        /// Same handling as imgSlider_Drop, but for the background image, storing its path and
        /// pixel size in the Bg fields.
        /// </summary>
        private void imgBackgroup_Drop(object sender, DragEventArgs e)
        {
            EnityIcon icon = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            if (icon != null)
            {
                imgBackgroup.Visibility = Visibility.Visible;
                System.Windows.Media.Imaging.BitmapImage bmp = ResourceHelper.GetImage(icon.Path);
                imgBackgroup.Source = bmp;
                slider.BackIcon = icon.Path;
                int width = Convert.ToInt32(bmp.PixelWidth);
                if (txtWidth.Value == null || width > (int)txtWidth.Value)
                {
                    txtWidth.Value = width;
                }
                int height = Convert.ToInt32(bmp.PixelHeight);
                if (txtHeight.Value == null || height > (int)txtHeight.Value)
                {
                    txtHeight.Value = height;
                }
                slider.imgBgWidth = width;
                slider.imgBgHeight = height;


            }
        }

        /// <summary>
        /// 编辑窗口确定按钮
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Validation runs first because the (int) casts below would throw on any empty numeric
            // box.
            string flag = CheckAvailability();
            if (flag != "")
            {
                System.Windows.MessageBox.Show(flag);
                return;
            }
            slider.Name = txtName.Text;
            // The boxes hold window-relative values; adding the window offset stores absolute
            // coordinates, e.g. 20 + 100 = 120.
            slider.Left = (int)txtLeft.Value + win.Left;
            slider.Top = (int)txtTop.Value + win.Top;
            slider.Width = (int)txtWidth.Value;
            slider.Height = (int)txtHeight.Value;
            slider.InitValue = (int)txtInitValue.Value;
            slider.MinValue = (int)txtMinValue.Value;
            slider.MaxValue = (int)txtMaxValue.Value;
            // Without a picked color, the entity keeps its previous BackgroundColor. The brush's
            // string form is a hex color that ColorConverter in UCSlider can parse again.
            if (pickerGround.SelectedColor != null)
            {
                slider.BackgroundColor = new SolidColorBrush(pickerGround.SelectedColor.Value).ToString();
            }
            slider.BackgroundMargin = txtBackgroundMargin.Text;
            slider.Inout = (cbbInout.SelectedItem as ComboBoxItem).Tag.ToString();
            slider.Channel = txtChn.Text;
            slider.VolMargin = txtVolMargin.Text;
            slider.SliderMargin = txtSliderMargin.Text;
            slider.ShowVol = (bool)cbShowVol.IsChecked;
            slider.isSyn = (bool)cbIsSyn.IsChecked;
            // A cleared device label leaves DevCode unchanged rather than emptying it.
            if (dev.DataContext != null)
            {
                EnityDevice device = dev.DataContext as EnityDevice;
                if (device != null)
                {
                    slider.DevCode = device.Code;
                }
            }
            if (cbOri.SelectedIndex == 0)
            {
                slider.Orientation = Orientation.Horizontal;
            }
            else
            {
                slider.Orientation = Orientation.Vertical;
            }

            // Entities created by GetUCProperty are not yet in EnitySlider.All. This ID check adds
            // them on the first OK and keeps an edited entity from being added twice.
            Boolean flag2 = false;
            foreach (EnitySlider i in EnitySlider.All)
            {
                if (i.ID == slider.ID)
                {
                    flag2 = true;
                    break;
                }
            }
            if (!flag2) EnitySlider.All.Add(slider);
            // A new UCSlider built from the updated entity goes to the notifier, and then the
            // panel closes through the static close event with this control's Tag.
            notify.OnPropertyEidt(new UCSlider(slider), null);
            EventNotify.OnCloseUC(Tag);
        }

        /// <summary>
        /// 检查控件参数设置是否正确
        /// </summary>
        /// <returns></returns>
        private string CheckAvailability()
        {
            // Each empty or unparsed field adds one newline-prefixed message; an empty result
            // means every field passed, which btnOk tests for.
            StringBuilder strBuilder = new StringBuilder();
            if (txtName.Text.Trim().Length <= 0)
            {
                strBuilder.Append("\n【名称】不能为空");
            }
            if (!txtLeft.Value.HasValue)
            {
                strBuilder.Append("\n【左】格式不正确");
            }
            if (!txtTop.Value.HasValue)
            {
                strBuilder.Append("\n【上】格式不正确");
            }
            if (!txtWidth.Value.HasValue)
            {
                strBuilder.Append("\n【宽】格式不正确");
            }
            if (!txtHeight.Value.HasValue)
            {
                strBuilder.Append("\n【高】格式不正确");
            }
            if (!txtMinValue.Value.HasValue)
            {
                strBuilder.Append("\n【最小值】格式不正确");
            }
            if (!txtMaxValue.Value.HasValue)
            {
                strBuilder.Append("\n【最大值】格式不正确");
            }
            if (!txtInitValue.Value.HasValue)
            {
                strBuilder.Append("\n【初始值】格式不正确");
            }
            return strBuilder.ToString();
        }

        public string GetUCName()
        {
            return "Slider";
        }

        /// <summary>
        /// An existing entity is edited in place. Otherwise a new horizontal entity is created at
        /// the given position and window, and it joins EnitySlider.All only when OK is pressed.
        /// </summary>
        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCSliderProperty(ucInfo.EnityObj as EnitySlider, ucInfo.Notify);
            }
            else
            {
                EnitySlider slider = EnitySlider.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID);
                slider.Orientation = Orientation.Horizontal;
                return new UCSliderProperty(slider, ucInfo.Notify);
            }
        }

        /// <summary>
        /// Builds the canvas view for a stored entity.
        /// </summary>
        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCSlider(enityInfo as EnitySlider);
        }

        /// <summary>
        /// Sets the drop target's DataContext to the dragged EnityDevice; GetData returns null when
        /// the drag carries none, which clears it.
        /// </summary>
        private void Dev_Drop(object sender, DragEventArgs e)
        {
            (sender as FrameworkElement).DataContext = e.Data.GetData(typeof(EnityDevice));
        }

        /// <summary>
        /// Double-clicking removes the device from the label only; btnOk then leaves DevCode as it
        /// was.
        /// </summary>
        private void Dev_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (sender as Label).DataContext = null;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            slider.SliderIcon = savedSliderIcon;
            slider.imgSliderWidth = savedImgSliderWidth;
            slider.imgSliderHeight = savedImgSliderHeight;
            slider.BackIcon = savedBackIcon;
            slider.imgBgWidth = savedImgBgWidth;
            slider.imgBgHeight = savedImgBgHeight;
            // Cancel closes through the same static event as OK but sends no notification, so the
            // canvas view keeps its previous state.
            EventNotify.OnCloseUC(Tag);
        }
    }
}

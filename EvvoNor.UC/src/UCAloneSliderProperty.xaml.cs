/*
 * Provides the MEF-exported property panel for a standalone slider, and also acts as the factory
 * that builds that panel and the slider's designer control. GetUCProperty either wraps an existing
 * slider entity or creates a new one, then constructs a panel around it. On Loaded the panel
 * copies the entity into its controls, showing Left and Top relative to the owning window. Image
 * drops write the image paths into the entity at once. OK validates the inputs, copies them back,
 * registers the entity in EnityAloneSlider.All, notifies the designer and closes the panel; Cancel
 * restores only the two image paths.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.ComponentModel.Composition;
using EvvoNor.Contract;
using EvvoNor.Enity;
using EvvoNor.UC;

namespace EvvoNor.UC
{
    /// <summary>
    /// 拖动条组件配置UC
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCAloneSliderProperty : UserControl, IUCProperty
    {
        /// <summary>
        /// The entity being edited; the panel writes straight into this object rather than into a
        /// copy.
        /// </summary>
        private EnityAloneSlider slider;
        /// <summary>
        /// Image paths captured at construction so btnCancel_Click can undo drops made while the
        /// panel was open.
        /// </summary>
        private string savedSliderIcon;
        private string savedBgImage;
        /// <summary>
        /// Owning window, looked up in the Loaded handler; btnOk_Click relies on it to turn
        /// relative coordinates back into absolute ones.
        /// </summary>
        private EnityWindow win;
        private EventNotify notify;
        /// <summary>
        /// Parameterless constructor used when MEF creates the exported factory instance; that
        /// instance has no slider and only serves the IUCProperty methods.
        /// </summary>
        public UCAloneSliderProperty()
        {
            this.InitializeComponent();
            
        }
        public UCAloneSliderProperty(EnityAloneSlider slider, EventNotify eventNotify)
            : this()
        {
            this.notify = eventNotify;
            // The controls are filled only once the panel is loaded, so the window lookup and
            // field values are in place before the user can press OK.
            Loaded += new RoutedEventHandler(SliderPropery_Loaded);
            this.slider = slider;
            savedSliderIcon = slider.SliderIcon;
            savedBgImage = slider.BgImage;
        }
        void SliderPropery_Loaded(object sender, RoutedEventArgs e)
        {
            win = EnityWindow.GetWindowByID(slider.WindowID);
            // Shown relative to the window: a slider at Left 150 in a window at Left 100 displays
            // 50, and btnOk_Click adds 100 back on save.
            txtLeft.Value = slider.Left - win.Left;
            txtTop.Value = slider.Top - win.Top;
            txtName.Text = slider.Name;
            txtMaxValue.Value = slider.MaxValue;
            txtMinValue.Value = slider.MinValue;
            txtSliderMargin.Text = slider.SliderMargin;
            txtInitValue.Value = slider.InitValue;
            checkBox_Hexad.IsChecked = slider.IsHexad; 
            cbIsSyn.IsChecked = slider.isSyn;
            txtVar.Text = slider.Variable;
            // An empty stored margin is shown as "0".
            txtBackgroundMargin.Text = string.IsNullOrEmpty(slider.BackgroundMargin) ? "0" : slider.BackgroundMargin;
            // BackgroundColor must hold a string that ColorConverter can parse, such as the
            // "#AARRGGBB" text written by btnOk_Click.
            pickerGround.SelectedColor = (Color)ColorConverter.ConvertFromString(slider.BackgroundColor);
            // Combo index 0 means horizontal and index 1 vertical; btnOk_Click uses the same
            // mapping in reverse.
            if (slider.Orientation == EvvoNor.Enity.Orientation.Horizontal)
            {
                cbOri.SelectedIndex = 0;
            }
            else
            {
                cbOri.SelectedIndex = 1;
            }
            imgBackgroup.Visibility = Visibility.Visible;
            imgBackgroup.Source = AIO.Common.ResourceHelper.GetImage(slider.BgImage);
            imgSlider.Visibility = Visibility.Visible;
            imgSlider.Source = AIO.Common.ResourceHelper.GetImage(slider.SliderIcon);
            txtWidth.Value = slider.Width;
            txtHeight.Value = slider.Height;
        }
        private void imgSlider_Drop(object sender, DragEventArgs e)
        {
            var icon = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            if (icon != null)
            {
                imgSlider.Visibility = Visibility.Visible;

                var image = AIO.Common.ResourceHelper.GetImage(icon.Path);
                imgSlider.Source = image;
                // Written to the entity right away; Cancel puts the earlier path back.
                slider.SliderIcon = icon.Path;

                // Width and height only grow to fit the image, never shrink; a 40px image in a
                // 60px box leaves 60. A box cleared before the drop takes the image size.
                int width = Convert.ToInt32(image.PixelWidth);
                if (txtWidth.Value == null || width > txtWidth.Value.Value)
                {
                    txtWidth.Value = width;
                }

                int height = Convert.ToInt32(image.PixelHeight);
                if (txtHeight.Value == null || height > txtHeight.Value.Value)
                {
                    txtHeight.Value = height;
                }
            }
        }
        private void imgBackgroup_Drop(object sender, DragEventArgs e)
        {
            var icon = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            if (icon != null)
            {
                imgBackgroup.Visibility = Visibility.Visible;

                var image = AIO.Common.ResourceHelper.GetImage(icon.Path);
                imgBackgroup.Source = image;
                // As with the slider icon, the background path goes into the entity at once, and
                // the size boxes only ever grow to fit the image.
                slider.BgImage = icon.Path;

                int width = Convert.ToInt32(image.PixelWidth);
                if (txtWidth.Value == null || width > (int)txtWidth.Value.Value)
                {
                    txtWidth.Value = width;
                }

                int height = Convert.ToInt32(image.PixelHeight);
                if (txtHeight.Value == null || height > (int)txtHeight.Value.Value)
                {
                    txtHeight.Value = height;
                }
            }
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // An empty string means every field passed; otherwise it holds one line per problem,
            // and nothing is written to the entity.
            string isInput = CheckAvailability();
            if (isInput != "")
            {
                MessageBox.Show(isInput);
                return;
            }
            slider.IsHexad = checkBox_Hexad.IsChecked == true;
            slider.Name = txtName.Text;
            // The casts are safe because CheckAvailability has already rejected empty numeric
            // boxes.
            slider.Left = (int)(txtLeft.Value) + win.Left;
            slider.Top = (int)(txtTop.Value) + win.Top;
            slider.Width = (int)txtWidth.Value;
            slider.Height = (int)txtHeight.Value;
            slider.MinValue = (int)txtMinValue.Value;
            slider.MaxValue = (int)txtMaxValue.Value;
            slider.Variable = txtVar.Text;
            slider.isSyn = (bool)cbIsSyn.IsChecked;

            if (pickerGround.SelectedColor != null)
            {
                // SolidColorBrush.ToString yields a "#AARRGGBB" string, which the Loaded handler
                // can parse back.
                slider.BackgroundColor = new SolidColorBrush((Color)pickerGround.SelectedColor).ToString();
            }
            // The background margin is stored as typed, even when empty; the Loaded handler later
            // shows empty as "0".
            slider.BackgroundMargin = txtBackgroundMargin.Text;
         
            slider.SliderMargin = txtSliderMargin.Text;
            // An empty slider margin is stored as "0,0,0,0" instead.
            if (string.IsNullOrEmpty(txtSliderMargin.Text))
            {
                slider.SliderMargin = "0,0,0,0";
            }
            // InitValue is checked in CheckAvailability, so an empty box never reaches this cast.
            slider.InitValue = (int)txtInitValue.Value;

            if (cbOri.SelectedIndex == 0)
            {
                slider.Orientation = EvvoNor.Enity.Orientation.Horizontal;
            }
            else
            {
                slider.Orientation = EvvoNor.Enity.Orientation.Vertical;
            }

            // Adds the slider to the global list only once, matched by reference, so editing an
            // existing slider does not duplicate it and a new slider (no ID yet) is still added.
            bool isAdd = false;
            foreach (var temp in EnityAloneSlider.All)
            {
                if (temp == slider)
                {
                    isAdd = true;
                    break;
                }
            }
            if (!isAdd)
            {
                EnityAloneSlider.All.Add(slider);
            }
            // The designer gets a fresh UCAloneSlider built from the updated entity, and the panel
            // then closes itself through its Tag.
            notify.OnPropertyEidt(new UCAloneSlider(slider), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        /// <summary>
        /// Collects every problem rather than stopping at the first, each prefixed by a newline, so
        /// the message box lists them all.
        /// </summary>
        private string CheckAvailability()//布空检测
        {
            var stb = new System.Text.StringBuilder();
            if (txtName.Text.Trim().Length <= 0)
            {
                stb.Append("\n【名称】不能为空");
            }
            if (txtLeft.Value == null)
            {
                stb.Append("\n【左】格式不正确");
            }
            if (txtTop.Value == null)
            {
                stb.Append("\n【上】格式不正确");
            }
            if (txtWidth.Value == null)
            {
                stb.Append("\n【宽】格式不正确");
            }
            if (txtHeight.Value == null)
            {
                stb.Append("\n【高】格式不正确");
            }
            if (txtMinValue.Value == null)
            {
                stb.Append("\n【最小值】格式不正确");
            }
            if (txtMaxValue.Value == null)
            {
                stb.Append("\n【最大值】格式不正确");
            }
            if (txtInitValue.Value == null)
            {
                stb.Append("\n【初始值】格式不正确");
            }
            return stb.ToString();
        }
        #region implement
        /// <summary>
        /// Key under which this factory is known; it matches no other value shown here.
        /// </summary>
        public string GetUCName()
        {
            return "AloneSlider";
        }

        /// <summary>
        /// Passing an existing entity edits it in place. Otherwise a new horizontal slider is
        /// created at the given position and window, and it joins EnityAloneSlider.All only when OK
        /// is pressed.
        /// </summary>
        public object GetUCProperty(EvvoNor.Contract.UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCAloneSliderProperty(ucInfo.EnityObj as EnityAloneSlider, ucInfo.Notify);
            }
            else
            {
                var info = EnityAloneSlider.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID);
                info.Orientation = EvvoNor.Enity.Orientation.Horizontal;
                return new UCAloneSliderProperty(info, ucInfo.Notify);
            }
        }

        /// <summary>
        /// Wraps the entity in its designer control; a non-slider object becomes null through the
        /// as cast.
        /// </summary>
        public EvvoNor.Contract.IDesignerUC GetUC(object enityInfo)
        {
            return new UCAloneSlider(enityInfo as EnityAloneSlider);
        }
        #endregion

        /// <summary>
        /// Binds the drop target to the dropped EnityDevice; GetData returns null when no device is
        /// in the data, which clears the binding.
        /// </summary>
        private void Dev_Drop(object sender, DragEventArgs e)
        {
            (sender as FrameworkElement).DataContext = e.Data.GetData(typeof(EnityDevice));
        }

        /// <summary>
        /// Double-clicking the label removes the bound device.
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
            slider.BgImage = savedBgImage;
            // Cancel restores only the two image paths; other fields were never written, because
            // they change only in btnOk_Click.
            EventNotify.OnCloseUC(this.Tag);
        }
    }
}

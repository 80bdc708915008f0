/*
 * Two WPF controls for a layout designer that work on an EnityButton entity. UCButton draws the
 * entity on the canvas as an image or a colour fill with optional text, and reports the entity's
 * position and size through IDesignerUC. UCButtonProperty is exported through MEF as an
 * IUCProperty; the exported instance acts as a factory whose GetUCProperty builds an editor panel,
 * either for an existing entity or for a new one created at a canvas position. The panel loads the
 * entity into its editors, showing Left/Top relative to the parent window. Icon drops and clears
 * write to the entity at once; OK validates, copies the editors back, registers the entity in
 * EnityButton.All, notifies the designer with a fresh UCButton and closes the popup.
 */
using AIO.Common;
using EvvoNor.Contract;
using EvvoNor.Enity;
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using System.Windows.Media.Imaging;
using System;
using System.Windows.Media;
using System.Text;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCButton.xaml 的交互逻辑
    /// </summary>
    public partial class UCButton : UserControl, IDesignerUC
    {
        /// <summary>
        /// Entity that drives both the rendering and every IDesignerUC getter; it is assigned once,
        /// in the constructor.
        /// </summary>
        private EnityButton info;//绑定的实体

        public UCButton(EnityButton enBut)
        {
            InitializeComponent();
            info = enBut;
            // Appearance is applied on Loaded, so it reflects the entity as it stands when the
            // control enters the visual tree.
            this.Loaded += UCButton_Loaded;
        }

        /// <summary>
        /// load的时候，设置界面属性
        /// </summary>
        private void UCButton_Loaded(object sender, RoutedEventArgs e)
        {
            // Only a null BackIcon selects the colour-fill branch; the property panel tests with
            // IsNullOrEmpty instead.
            if (info.BackIcon != null)//判断图片是否存在，存在的话，直接显示图片
            {
                //显示的是图片
                img.Source = ResourceHelper.GetImage(info.BackIcon);
                img.Visibility = Visibility.Visible;
                // Hidden keeps the fill rectangle's layout space, unlike Collapsed.
                btnBg.Visibility = Visibility.Hidden;
            }
            else
            {
                //显示的是背景色
                btnBg.Fill = info.Background;
                img.Visibility = Visibility.Hidden;
            }

            if (string.IsNullOrEmpty(info.Text))
            {
                // Collapsed, so a button without text reserves no room for it.
                txt.Visibility = Visibility.Collapsed;
            }
            else
            {
                txt.Visibility = Visibility.Visible;
                // A typed two-character backslash-n sequence becomes a real line break, so
                // "Line1\nLine2" shows on two lines.
                txt.Text = info.Text.Replace("\\n", Environment.NewLine);
                txt.FontSize = info.FontSize;
                txt.Foreground = info.Foreground;
            }

        }

        #region 接口实现方法
        /// <summary>
        /// The getters read straight from the entity, so the designer sees the stored size and
        /// position, not the rendered layout.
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
        #region 获取UC类型
        public string GetItemType()
        {
            // Type key; UCButtonProperty.GetUCName returns the same "Button" value.
            return "Button";
        }
        #endregion

    }
    #region 属性界面
    /// <summary>
    /// UCButtonProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCButtonProperty : UserControl, IUCProperty
    {
        /// <summary>
        /// Wires no handlers and loads no entity; it serves the factory methods GetUCProperty and
        /// GetUC.
        /// </summary>
        public UCButtonProperty()
        {
            InitializeComponent();
        }

        #region 用于定义控件的全局属性
        /// <summary>
        /// Parent window entity; its Left/Top convert between the entity's absolute coordinates and
        /// the window-relative values shown in the editors.
        /// </summary>
        private EnityWindow win;//当前的父窗口

        /// <summary>
        /// 属性修改之后，通知UC重新更新控件的状态
        /// </summary>
        private EventNotify notify;

        /// <summary>
        /// Replaced by the constructor's entity, so edits are written into the caller's object in
        /// place.
        /// </summary>
        private EnityButton button = new EnityButton();//创建一个button
        /// <summary>
        /// Icon snapshots taken when the panel opens; Cancel restores them.
        /// </summary>
        private EnityIcon savedBackIconObj;
        private EnityIcon savedActionIconObj;
        #endregion
        #region 私有方法
        /// <summary>
        /// 具体的属性设置初始文本框
        /// </summary>
        private UCButtonProperty(EnityButton btn, EventNotify eventNotify)
        {
            // Handlers are attached before the editors are filled, so the assignments below fire
            // them whenever a value changes, applying the visibility and enable rules to the
            // initial state.
            InitializeComponent();
            //绑定按钮类型切换的事件
            cbBtnType.SelectionChanged += CbBtnType_SelectionChanged;
            //绑定checkbox选中和不选中事件
            check_Repeat.Checked += Check_Repeat_Checked;
            check_Repeat.Unchecked += Check_Repeat_Unchecked;
            check_IsDelayed.Checked += Check_IsDelayed_Checked;
            check_IsDelayed.Unchecked += Check_IsDelayed_Unchecked;

            #region 初始化控件属性

            //赋值，为了方便后续在这个类里面直接修改对象属性
            notify = eventNotify;
            // Example: a button at Left 150 inside a window at Left 100 shows 50 in textLeft.
            win = EnityWindow.GetWindowByID(btn.WindowID);
            button = btn;
            savedBackIconObj = button.BackIconObj;
            savedActionIconObj = button.ActionIconObj;
            textName.Text = btn.Name;
            textLeft.Value = btn.Left - win.Left;
            textTop.Value = btn.Top - win.Top;
            textWidth.Value = btn.Width;
            textHeight.Value = btn.Height;
            textGroup.Text = btn.GroupNumber;
            cbBtnType.SelectedIndex = btn.ButtonType;
            cbIsPressed.IsChecked = btn.IsPressDown;
            number_Delayed.Value = btn.Delayed;
            number_Interval.Value = btn.Interval;
            // If the entity has both flags set, delay wins: Check_IsDelayed_Checked unchecks
            // repeat, and repeat's Unchecked handler then re-enables the delay box.
            check_Repeat.IsChecked = btn.IsRepeat;
            check_IsDelayed.IsChecked = btn.IsDelayed;

            //判断是否选择了背景图片
            if (!string.IsNullOrEmpty(btn.BackIcon))
            {
                imgBackgroup.Visibility = Visibility.Visible;
                imgBackgroup.Source = ResourceHelper.GetImage(btn.BackIcon);
                gridDelBackgroup.Visibility = Visibility.Visible;
            }
            if (!string.IsNullOrEmpty(btn.ActionIcon))
            {
                imgActivated.Visibility = Visibility.Visible;
                imgActivated.Source = ResourceHelper.GetImage(btn.ActionIcon);
                gridDelActivated.Visibility = Visibility.Visible;
            }
            if (button.Background != null)
            {
                bgColor.SelectedColor = (button.Background as SolidColorBrush).Color;//按钮的背景颜色
            }
            if (button.Foreground != null)
            {
                fgColor.SelectedColor = (button.Foreground as SolidColorBrush).Color;//按钮的底色
            }
            txtFoneSize.Value = button.FontSize;//字体大小
            txtText.Text = button.Text;//按钮的文本
            cbIsSyn.IsChecked = btn.isSyn;//按钮是否选用语音内容与按钮内容同步
            #endregion
        }

        /// <summary>
        /// 延时切换
        /// </summary>
        private void Check_IsDelayed_Unchecked(object sender, RoutedEventArgs e)
        {
            check_Repeat.IsEnabled = true;
        }

        /// <summary>
        /// Repeat and delay are mutually exclusive: checking one unchecks and disables the other,
        /// and unchecking re-enables it.
        /// </summary>
        private void Check_IsDelayed_Checked(object sender, RoutedEventArgs e)
        {
            check_Repeat.IsEnabled = false;
            check_Repeat.IsChecked = false;
        }

        /// <summary>
        /// 连发切换
        /// </summary>
        private void Check_Repeat_Unchecked(object sender, RoutedEventArgs e)
        {
            check_IsDelayed.IsEnabled = true;
        }

        private void Check_Repeat_Checked(object sender, RoutedEventArgs e)
        {
            check_IsDelayed.IsEnabled = false;
            check_IsDelayed.IsChecked = false;
        }

        /// <summary>
        /// 改变按钮类型切换的控件
        /// </summary>
        private void CbBtnType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only type index 0 shows the repeat and delay editors; btnOk_Click also forces both
            // flags false for other types.
            if (cbBtnType.SelectedIndex != 0)
            {
                check_Repeat.Visibility = Visibility.Collapsed;
                number_Delayed.Visibility = Visibility.Collapsed;
                number_Interval.Visibility = Visibility.Collapsed;
                check_IsDelayed.Visibility = Visibility.Collapsed;
            }
            else
            {
                check_Repeat.Visibility = Visibility.Visible;
                number_Delayed.Visibility = Visibility.Visible;
                number_Interval.Visibility = Visibility.Visible;
                check_IsDelayed.Visibility = Visibility.Visible;
            }
        }
        #endregion
        /// <summary>
        /// 点击确定按钮以后，把界面的参数设置到对象中
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // An empty string means every check passed; otherwise each problem occupies its own
            // line.
            string msg = CheckAvailability();
            if (msg != "")
            {
                MessageBox.Show(msg);
                return;
            }
            button.Name = textName.Text;
            // Converts back to absolute coordinates; the cast truncates, e.g. 50.7 becomes 50,
            // plus a window Left of 100 gives 150.
            button.Left = (int)textLeft.Value + win.Left;
            button.Height = (int)textHeight.Value;
            button.Width = (int)textWidth.Value;
            button.Top = (int)textTop.Value + win.Top;
            button.ButtonType = cbBtnType.SelectedIndex;
            button.GroupNumber = textGroup.Text;
            button.Text = txtText.Text;
            // These checkboxes must hold true or false here, because .Value on a null IsChecked
            // throws.
            button.IsPressDown = cbIsPressed.IsChecked.Value;
            button.isSyn = cbIsSyn.IsChecked.Value;
            //只有普通按钮，才有连发，延时切换属性
            button.IsRepeat = check_Repeat.IsChecked == true && cbBtnType.SelectedIndex == 0;
            button.IsDelayed = check_IsDelayed.IsChecked == true && cbBtnType.SelectedIndex == 0;
            button.Interval = (int)number_Interval.Value;
            // The delay is kept only while repeat is off, matching CheckAvailability, which
            // requires the delay value only in that case; the interval is always saved.
            button.Delayed = check_Repeat.IsChecked == false ? (int)number_Delayed.Value : 0;
            // With no colour picked, the existing brush is left unchanged.
            if (bgColor.SelectedColor != null)
            {
                button.Background = new SolidColorBrush((Color)bgColor.SelectedColor);
            }
            if (fgColor.SelectedColor != null)
            {
                button.Foreground = new SolidColorBrush((Color)fgColor.SelectedColor);//前景色
            }
            button.FontSize = (int)txtFoneSize.Value;//字体大小
            bool isexit = false;
            // Adds the entity to EnityButton.All only when no item compares equal under ==, so a
            // new entity is added once and an edited one is not duplicated.
            foreach (EnityButton item in EnityButton.All)
            {
                if (item == button)
                {
                    isexit = true;
                    break;
                }
            }
            if (!isexit)
            {
                EnityButton.All.Add(button);//不存在，则添加到集合中
            }
            // A fresh UCButton is built from the updated entity, so its Loaded handler renders the
            // new values.
            notify.OnPropertyEidt(new UCButton(button), null);//调用通知器让该控件回调通知UC更新界面
            EventNotify.OnCloseUC(this.Tag);//调用关闭弹出窗口通知

        }
        /// <summary>
        /// 点击取消按钮
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            button.BackIconObj = savedBackIconObj;
            button.ActionIconObj = savedActionIconObj;
            EventNotify.OnCloseUC(this.Tag);//调用关闭弹出窗口通知
        }
        /// <summary>
        /// 拖拽背景图片
        /// </summary>
        private void imgBackgroup_Drop(object sender, DragEventArgs e)
        {
            // `as` yields null when the drag data holds no EnityIcon, and then nothing changes.
            EnityIcon icon = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            try
            {

                if (icon != null)
                {
                    imgBackgroup.Visibility = Visibility.Visible;
                    BitmapImage image = ResourceHelper.GetImage(icon.Path);
                    imgBackgroup.Source = image;//设置控件的背景图片
                    button.BackIconObj = icon;//设置控件的背景图片
                    // The size editors take the image's pixel size, e.g. a 64×32 image gives width
                    // 64 and height 32; the entity's size changes only on OK.
                    textWidth.Value = Convert.ToDouble(image.PixelWidth);
                    textHeight.Value = Convert.ToDouble(image.PixelHeight);
                    gridDelBackgroup.Visibility = Visibility.Visible;
                }
            }
            catch (Exception)
            {
                // icon cannot be null here, since the try body does its work only when it is set.
                MessageBox.Show(icon.Path);
            }
        }
        private void imgActivated_Drop(object sender, DragEventArgs e)
        {
            EnityIcon icon = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            try
            {
                if (icon != null)
                {
                    imgActivated.Visibility = Visibility.Visible;
                    imgActivated.Source = ResourceHelper.GetImage(icon.Path);
                    // Unlike the background drop, this leaves the size editors untouched.
                    button.ActionIconObj = icon;
                    gridDelActivated.Visibility = Visibility.Visible;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(icon.Path);
            }
        }
        #region 检查数据是否有效
        //检查数据是否有效
        private string CheckAvailability()
        {
            // Each failure is appended with a leading "\n", so a non-empty result starts with a
            // line break.
            StringBuilder msg = new StringBuilder();
            if (this.textName.Text.Trim().Length <= 0)
            {
                msg.Append("\n【名称】不能为空");
            }
            if (textLeft.Value == null)
            {
                msg.Append("\n【左】格式不正确");
            }
            if (textTop.Value == null)
            {
                msg.Append("\n【上】格式不正确");
            }
            if (textWidth.Value == null)
            {
                msg.Append("\n【宽】格式不正确");
            }
            if (textHeight.Value == null)
            {
                msg.Append("\n【高】格式不正确");
            }
            if (txtFoneSize.Value == null)
            {
                msg.Append("\n【字体大小】格式不正确");
            }
            // The delay is required only while repeat is unchecked, mirroring how btnOk_Click
            // stores Delayed.
            if (check_Repeat.IsChecked == false && number_Delayed.Value == null)
            {
                msg.Append("\n【延时】格式不正确");
            }
            // The interval is required even when type is not 0 and its editor is collapsed.
            if (number_Interval.Value == null)
            {
                msg.Append("\n【连发】格式不正确");
            }
            return msg.ToString();
        }
        #endregion
        #region 实现接口
        public string GetUCName()
        {
            //获取UC的类型，唯一的一个代表值
            return "Button";
        }
        /// <summary>
        /// 获取按钮的属性设置界面
        /// </summary>
        /// <param name="ucInfo"></param>
        /// <returns></returns>
        public object GetUCProperty(UCObject ucInfo)
        {
            // An existing entity opens the panel in edit mode; otherwise a new entity is created
            // at the canvas position.
            if (ucInfo.EnityObj != null)
            {
                return new UCButtonProperty(ucInfo.EnityObj as EnityButton, ucInfo.Notify);
            }
            //左，上，右，下，或者其他参数根据传入的组件的类型自行设置，这里传入的是单控件的画布位置
            return new UCButtonProperty(EnityButton.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
        }

        /// <summary>
        /// Builds the canvas control for a stored entity; callers must pass an EnityButton.
        /// </summary>
        public IDesignerUC GetUC(object enityInfo)
        {
            //这个方法是用来，直接调用获取到设计器所需要的组件对象容器
            return new UCButton(enityInfo as EnityButton);
        }

        #endregion


        /// <summary>
        /// 删除背景
        /// </summary>
        private void GridDelBackgroup_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            imgBackgroup.Visibility = Visibility.Hidden;
            imgBackgroup.Source = null;
            button.BackIconObj = null;
            // The delete grid collapses, so it only reappears after a new drop.
            gridDelBackgroup.Visibility = Visibility.Collapsed;
        }
        //删除激活态背景
        private void GridDelActivated_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            imgActivated.Visibility = Visibility.Hidden;
            imgActivated.Source = null;
            button.ActionIconObj = null;
            // The entity's active-state icon is cleared at once, not on OK.
            gridDelActivated.Visibility = Visibility.Collapsed;
        }
    }
    #endregion
}

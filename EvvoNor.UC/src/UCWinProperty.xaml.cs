/*
 * Provides the property editor for a window entity and, through its MEF export, the factory for
 * that editor and for the UCWin display control. The editing constructor fills the fields at once
 * from the entity. A background image dropped in or deleted is only staged in pendingIcon and
 * iconChanged. OK validates through CheckAvailability, copies the fields onto the entity and
 * applies the staged image and any chosen colour. It then registers a new window in the shared
 * list, notifies the host with a new UCWin and closes.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using EvvoNor.Enity;
using EvvoNor.Contract;

using AIO.Common;





namespace EvvoNor.UC
{
    /// <summary>
    /// UCWinProperty.xaml 的交互逻辑
    /// </summary>
     [Export(typeof(IUCProperty))]
    public partial class UCWinProperty : UserControl, IUCProperty
    {
      

        #region 窗体

        #region 构造函数
        /// <summary>
        /// The MEF export uses this constructor; such an instance has no entity and is only used to
        /// create editors and display controls.
        /// </summary>
        public UCWinProperty()
        {
            InitializeComponent();
        }
        
    
        #region 初始化数据 与构造函数重载
        public UCWinProperty(EnityWindow win, EventNotify eventNotify)
        {
            InitializeComponent();

            notify = eventNotify;
            window = win;
            // A window's position is shown as stored, with no offset, unlike child elements, which
            // are shown relative to their window.
            this.textHeight.Value =(double)win.Height;
            this.textLeft.Value = (double)win.Left;
            this.textTop.Value = (double)win.Top;
            this.txtWid.Value = (double)win.Width;
            if (!string.IsNullOrEmpty(win.BackIcon))
            {
                this.imgBackgroup.Visibility = Visibility.Visible;
                this.imgBackgroup.Source = AIO.Common.ResourceHelper.GetImage(win.BackIcon);
                this.gridDelBackgroup.Visibility = Visibility.Visible;
            }
            // This cast assumes the stored background is a SolidColorBrush. Any other brush type
            // throws here; a window with no background leaves the picker unset.
            if (window.Brackgroup != null)
                this.bgColor.SelectedColor = ((SolidColorBrush)window.Brackgroup).Color;
            this.textName.Text = win.Name;
         
            this.textGroup.Text = win.GroupNumber;


        }

        #endregion
        #endregion

        #endregion

        EnityWindow window;
        EventNotify notify;
        /// <summary>
        /// The icon picked by drag and drop, or null after the delete button. It is only meaningful
        /// while iconChanged is true.
        /// </summary>
        EnityIcon pendingIcon;
        /// <summary>
        /// Needed because a null pendingIcon alone cannot tell "keep the current image" apart from
        /// "remove it".
        /// </summary>
        bool iconChanged;

        #region 保存按了后调用

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // An empty string means every check passed. Otherwise the message lists each failing
            // field on its own line.
            string msg = this.CheckAvailability();
            if (msg != "")
            {
                MessageBox.Show(msg);
                return;
            }

            window.Name= this.textName.Text;
            // Without a drop or delete since opening, the window's existing image is left
            // untouched.
            if (iconChanged)
            {
                window.BackIconObj = pendingIcon;
            }
            // After validation the 0 fallback is not reached. The cast drops fractions, so 12.7
            // becomes 12.
            window.Top = (int)(textTop.Value.HasValue?textTop.Value.Value:0);
            window.Left = (int)(textLeft.Value.HasValue?textLeft.Value.Value:0);
            window.Width = (int)(txtWid.Value.HasValue?txtWid.Value.Value:0);
            window.Height = (int)(textHeight.Value.HasValue?textHeight.Value.Value:0);
            window.GroupNumber = this.textGroup.GetValue(TextBox.TextProperty).ToString();

            
            // If no colour is picked, the existing brush stays as it is.
            if (this.bgColor.SelectedColor.HasValue )
            {
                window.Brackgroup = new SolidColorBrush( this.bgColor.SelectedColor.Value);
            }


            bool isExist = false;
            // Adds the window to the shared list only if == finds no match there, so editing an
            // existing window does not add it twice.
            foreach (var item in EnityWindow.All)
            {
                if (item == window)
                    isExist = true;
            }
            if (!isExist)
                EnityWindow.All.Add(window);

            // Tag identifies this editor for the host's close request.
            notify.OnPropertyEidt(new UCWin(window), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            EventNotify.OnCloseUC(this.Tag);
        }

        #endregion

        #region  背景图片

        private void imgBackgroup_Drop(object sender, DragEventArgs e)
        {
            // A drop carrying anything other than an EnityIcon gives null and is ignored.
            EnityIcon icon = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
           
            if (icon != null)
            {
                System.Windows.Media.Imaging.BitmapImage bi = AIO.Common.ResourceHelper.GetImage(icon.Path);
                this.imgBackgroup.Source = bi;
                this.imgBackgroup.Visibility = Visibility.Visible;

                pendingIcon = icon;
                iconChanged = true;
                // The size fields are set straight away to the image's pixel size, for example
                // 1920×1080. The entity itself only changes when OK is pressed.
                 this.txtWid.Value = bi.PixelWidth;
                 this.textHeight.Value = bi.PixelHeight;
                 this.gridDelBackgroup.Visibility = Visibility.Visible;
            }
            
        }
        #endregion


        #region 私有函数
        private string CheckAvailability()
        {
            StringBuilder sb = new StringBuilder();
            // A name made only of whitespace counts as empty. The group and colour are not
            // checked.
            if (this.textName.Text.Trim().Length <= 0)
            {
                sb.Append("\n【名称】不能为空");
            }
            if (textLeft.Value==null)
            {
                sb.Append("\n【左】格式不正确");
            }
            if (textTop.Value == null)
            {
                sb.Append("\n【上】格式不正确");
            }
            if (txtWid.Value  == null)
            {
                sb.Append("\n【宽】格式不正确");
            }
            if (textHeight.Value == null)
            {
                sb.Append("\n【高】格式不正确");
            }

            // Each message starts with a newline, so for example a blank name plus an empty Left
            // yields two lines after a leading blank one.
            return sb.ToString();
        }

        #endregion


        #region IUCProperty 成员

        public string GetUCName()
        {
            return "Window";
        }

        /// <summary>
        /// An existing entity is edited in place. A new window is created at the given point and
        /// given WindowID from WinID, and it joins the shared list only on OK.
        /// </summary>
        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCWinProperty(ucInfo.EnityObj as EnityWindow, ucInfo.Notify);
            }
            EnityWindow e = EnityWindow.GetNewInstance(new Point(ucInfo.Left, ucInfo.Top));
            e.WindowID = ucInfo.WinID;
            return new UCWinProperty(e, ucInfo.Notify);
        }

        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCWin(enityInfo as EnityWindow);
        }

        #endregion

        /// <summary>
        /// Hides the delete button until another image is dropped.
        /// </summary>
        private void GridDelBackgroup_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The image is cleared on the entity only when OK is pressed. Width and Height stay
            // as they are.
            this.imgBackgroup.Visibility = Visibility.Hidden;
            this.imgBackgroup.Source = null;
            pendingIcon = null;
            iconChanged = true;
            this.gridDelBackgroup.Visibility = Visibility.Collapsed;
        }
    }
}

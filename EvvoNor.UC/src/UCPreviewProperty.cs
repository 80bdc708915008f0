/*
 * Property panel for a video preview item placed on a designer window: it edits an EntityPreview
 * and builds the UCPreview that draws it. GetUCProperty picks or creates the entity, and the
 * constructor stores it. Loaded then fills the controls, showing position relative to the owning
 * window. OK validates the boxes, writes them back, adds a new entity to EntityPreview.All,
 * reports a fresh UCPreview through EventNotify and closes the panel by its Tag. Background image
 * drops and clears write prev.BgImage at once, so Cancel restores the value saved at construction.
 */
using AIO.Common;
using EvvoNor.Contract;
using EvvoNor.Enity;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace EvvoNor.UC
{
    [Export(typeof(IUCProperty))]
    /// <summary>
    /// UCPreviewProperty.xaml 的交互逻辑
    /// </summary>
    public partial class UCPreviewProperty : UserControl, IUCProperty
    {
        /// <summary>
        /// Owning window, looked up in Loaded, whose Left and Top convert between absolute and
        /// window-relative positions.
        /// </summary>
        EnityWindow win;
        EventNotify notify;
        EntityPreview prev;
        /// <summary>
        /// BgImage as it was when the panel opened, put back by Cancel.
        /// </summary>
        string savedBgImage;

        public UCPreviewProperty(EntityPreview prevInfo,EventNotify eventNotify)
        {
            InitializeComponent();
            prev = prevInfo;
            savedBgImage = prev.BgImage;
            notify = eventNotify;
            // The window lookup and control filling wait for Loaded.
            this.Loaded += UCPreviewProperty_Loaded;
            cbShowName.Click += CbShowName_Click;
        }

        private void CbShowName_Click(object sender, RoutedEventArgs e)
        {
            // Unchecking disables the background area and drops any chosen image from both the
            // entity and the preview.
            border_BackImage.IsEnabled = cbShowName.IsChecked == true;
            if (cbShowName.IsChecked == false)
            {
                prev.BgImage = null;
                imgBackgroup.Source = null;
            }
        }

        private void UCPreviewProperty_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded must run before OK, which also reads win.
            win = EnityWindow.GetWindowByID(prev.WindowID);
            // The combo box order matches the PreviewModel values, so the enum and the index
            // convert directly.
            cbbSourceType.SelectedIndex = (int)prev.Model;
            // The image is shown only when the path is set and resolves to a resource.
            if (prev.BgImage != null && ResourceHelper.GetImage(prev.BgImage) != null)
            {
                imgBackgroup.Visibility = Visibility.Visible;
                imgBackgroup.Source = (ImageSource)ResourceHelper.GetImage(prev.BgImage);
                gridDelBackgroup.Visibility = Visibility.Visible;
            }

            numer_FontSize.Value = prev.FontSize;
            textName.Text = prev.Name;
            // Absolute positions are shown relative to the window: a preview at Left 250 in a
            // window at Left 100 shows 150, and OK adds 100 back.
            txtLeft.Value = prev.Left - win.Left;
            txtTop.Value = prev.Top - win.Top;
            txtWidth.Value = prev.Width;
            txtWidth.Value = prev.Width;
            txtHeight.Value = prev.Height;
            // The panel's DataContext becomes the device whose Code matches the entity's
            // SourceCode. With no match, it is left as it was.
            foreach (EnityDevice item in EnityDevice.All)
            {
                if (item.Code == prev.SourceCode)
                {
                    this.DataContext = item;
                    break;
                }
            }

            cbShowName.IsChecked = prev.ShowName;
            txtSourceName.Text = prev.SourceName;
            txtChn.Text = prev.Chn;
            txtRtsp.Text = prev.Rtsp;
            txtMainRtsp.Text = prev.MainUrl;
            // Rows 4 to 7 and column 1 are collapsed to zero size, and the control is made 100
            // units shorter to match.
            gdProp.RowDefinitions[4].Height = new GridLength(0);
            gdProp.RowDefinitions[5].Height = new GridLength(0);
            gdProp.RowDefinitions[6].Height = new GridLength(0);
            gdProp.RowDefinitions[7].Height = new GridLength(0);
            gdRoot.ColumnDefinitions[1].Width = new GridLength(0);
            this.Height = this.Height - 100;
        }

        /// <summary>
        /// MEF creates the exported instance through this constructor; that instance serves as a
        /// factory through GetUCProperty, GetUC and GetUCName.
        /// </summary>
        public UCPreviewProperty()
        {
            InitializeComponent();
        }

        public object GetUCProperty(UCObject ucInfo)
        {
            // A dropped device starts a new preview at the drop point bound to that device. An
            // existing preview is edited in place. No object gives a blank new preview. Any other
            // object type returns null.
            if (ucInfo.EnityObj != null)
            {
                if (ucInfo.EnityObj is EnityDevice)
                {
                    var prev = EntityPreview.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID);
                    var temp = ucInfo.EnityObj as EnityDevice;
                    prev.SourceCode = temp.Code;
                    prev.SourceName = temp.Name;
                    return new UCPreviewProperty(prev, ucInfo.Notify);
                }
                else if (ucInfo.EnityObj is EntityPreview)
                    return new UCPreviewProperty(ucInfo.EnityObj as EntityPreview, ucInfo.Notify);
            }
            else
                return new UCPreviewProperty(EntityPreview.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
            return null;
        }

        public Visibility ShowChn
        {
            get
            {
                // Always collapsed for this item type.
                return Visibility.Collapsed;
            }
        }
        public EvvoNor.Contract.IDesignerUC GetUC(object enityInfo)
        {
            // The as-cast gives UCPreview null when enityInfo is not an EntityPreview.
            return new UCPreview(enityInfo as EntityPreview);
        }

        public string GetUCName()
        {
            return "Preview";
        }

        private void Dev_Drop(object sender, DragEventArgs e)
        {
            // The label's DataContext is replaced even when the drag holds no device, and the
            // source name changes only for a real device.
            EnityDevice enity = e.Data.GetData(typeof(EnityDevice)) as EnityDevice;
            if (enity != null)
            {
                txtSourceName.Text = enity.Name;
            }
            labDev.DataContext = enity;
        }

        private void Dev_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (sender as Label).DataContext = null;
        }


        private string CheckAvailability()
        {
            // Each problem adds one line starting with a newline, so an empty result means every
            // check passed.
            StringBuilder sb = new StringBuilder();
            if (textName.Text.Trim().Length < 1)
            {
                sb.Append("\n【名称】不能为空");
            }

            if (txtLeft.Value == null)
            {
                sb.Append("\n【左】格式不正确");
            }

            if (txtTop.Value == null)
            {
                sb.Append("\n【上】格式不正确");
            }
            if (txtWidth.Value == null)
            {
                sb.Append("\n【宽】格式不正确");
            }
            if (txtHeight.Value == null)
            {
                sb.Append("\n【高】格式不正确");
            }
            if (numer_FontSize.Value == null)
            {
                sb.Append("\n【字体大小】格式不正确");
            }
            return sb.ToString();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            string checkInfo = CheckAvailability();
            // An empty string from the checks means every field is valid.
            if (checkInfo != "")
            {
                MessageBox.Show(checkInfo);
                return;
            }
            // The font size is part of the checks, so an empty font size box never reaches
            // Value.Value here.
            prev.Name = textName.Text;
            prev.Model = (PreviewModel)cbbSourceType.SelectedIndex;
            prev.FontSize = (int)numer_FontSize.Value.Value;
            // Window offsets are added back to store absolute positions.
            prev.Left = (int)(txtLeft.Value.Value) + win.Left;
            prev.Height = (int)txtHeight.Value.Value;
            prev.Width = (int)txtWidth.Value.Value;
            prev.Top = (int)(txtTop.Value.Value) + win.Top;

            prev.ShowName = cbShowName.IsChecked == true;
            // Source code is cleared and set again only when the device label holds a device. The
            // label inherits the panel's DataContext unless a drop has set its own.
            prev.SourceCode = "";
            prev.SourceName = "";
            if (labDev.DataContext is EnityDevice)
            {
                EnityDevice enity = labDev.DataContext as EnityDevice;
                prev.SourceCode = enity.Code;
            }
            prev.SourceName = txtSourceName.Text;
            prev.Chn = txtChn.Text;
            prev.Rtsp = txtRtsp.Text;
            prev.MainUrl = txtMainRtsp.Text.Trim();

            bool isHaveAdd = false;
            // Compares with ==, so an entity already in the list is not added a second time.
            foreach (EntityPreview item in EntityPreview.All)
            {
                if (item == prev)
                {
                    isHaveAdd = true;
                }
            }
            if (!isHaveAdd)
            {
                EntityPreview.All.Add(prev);
            }
            // The designer receives a new UCPreview built from the edited entity, and then the
            // panel closes through its Tag.
            notify.OnPropertyEidt(new UCPreview(prev), null);
            EventNotify.OnCloseUC(this.Tag);
        }



        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            prev.BgImage = savedBgImage;
            EventNotify.OnCloseUC(this.Tag);
        }



        private void SourceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void cbShowName_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void ShowName_Checked(object sender, RoutedEventArgs e)
        {
            // Checking show-name hides both RTSP address areas; unchecking shows them again.
            gdRtsp.Visibility = gdMainRtsp.Visibility = cbShowName.IsChecked == true ? Visibility.Collapsed : Visibility.Visible;
        }


        private void GridBackgroup_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            imgBackgroup.Visibility = Visibility.Collapsed;
            imgBackgroup.Source = null;
            prev.BgImage = null;
            // Hidden keeps the delete area's layout space, while the image itself is collapsed.
            gridDelBackgroup.Visibility = Visibility.Hidden;
        }

        private void ImgBackgroup_Drop(object sender, DragEventArgs e)
        {
            // A dropped icon becomes the background and also sets the size boxes to the image's
            // pixel size, for example 640 by 360.
            EnityIcon enity = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            try
            {
                if (enity != null)
                {

                    imgBackgroup.Visibility = Visibility.Visible;
                    var img = ResourceHelper.GetImage(enity.Path);
                    imgBackgroup.Source = img;
                    prev.BgImage = enity.Path;
                    txtWidth.Value = Convert.ToInt32(img.PixelWidth);
                    txtHeight.Value = Convert.ToInt32(img.PixelHeight);
                    gridDelBackgroup.Visibility = Visibility.Visible;
                }
            }
            catch (Exception)
            {
                // A failed load shows the icon's path.
                MessageBox.Show(enity.Path);
            }
        }
    }
}

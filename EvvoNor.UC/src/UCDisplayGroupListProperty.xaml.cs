/*
 * A MEF-exported property panel for a display group list. The constructor fills the fields
 * directly from an EnityDisplayGroupList. Dropping an icon sets a header image, and dropping a
 * display list sets the binding; both changes are written to the entity at once. OK validates the
 * numeric boxes and writes position, layout and font settings. It also adds the entity to
 * EnityDisplayGroupList.All if it is missing and notifies the designer with a new
 * UCDisplayGroupList. Cancel restores the two image paths and the binding captured at
 * construction.
 */
using AIO.Common;
using EvvoNor.Contract;
using EvvoNor.Enity;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCDisplayGroupListProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCDisplayGroupListProperty : UserControl, IUCProperty
    {
        private EnityDisplayGroupList mInfo;
        /// <summary>
        /// The values held at construction, used by Cancel to undo changes that drops and
        /// double-clicks made directly on the entity.
        /// </summary>
        private string savedHeaderBackgroundImage;
        private string savedHeaderSltBackgroundImage;
        private string savedBanding;
        /// <summary>
        /// The owning window; its Left and Top convert between stored absolute positions and the
        /// relative ones shown.
        /// </summary>
        private EnityWindow mWin;
        private EventNotify mNotify;
        /// <summary>
        /// The SelectionChanged handler is hooked here, and the entity constructor chains through
        /// this(), so setting SelectedIndex below already updates the item-size box's read-only
        /// state.
        /// </summary>
        public UCDisplayGroupListProperty()
        {
            this.InitializeComponent();
            cbShowType.SelectionChanged += cbShowType_SelectionChanged;
        }

        public UCDisplayGroupListProperty(EnityDisplayGroupList enity, EventNotify notify)
            : this()
        {
            mInfo = enity;
            savedHeaderBackgroundImage = mInfo.HeaderBackgroundImage;
            savedHeaderSltBackgroundImage = mInfo.HeaderSltBackgroundImage;
            savedBanding = mInfo.Banding;
            mNotify = notify;
            mWin = EnityWindow.GetWindowByID(mInfo.WindowID);
            //位置
            txtHeight.Value = enity.Height;
            // Shown relative to the window: a list at absolute Top 200 in a window at Top 50 shows
            // 150.
            txtLeft.Value = enity.Left - mWin.Left;
            txtTop.Value = enity.Top - mWin.Top;
            txtWidth.Value = enity.Width;
            //标题
            txtName.Text = enity.Name;
            //头部字体大小
            txt_FonSize.Value = enity.FontSize;
            //头部字体颜色
            this.txt_Foreground.SelectedColor = ((SolidColorBrush)enity.Foreground).Color;
            //ItemWidth
            cbShowType.SelectedIndex = (int)enity.WidthType;
            //Item之间的距离
            txtSpacing.Value = (double)enity.Spacing;
            // An unset ItemSize of 0 is shown as 120, and OK stores whatever the box holds.
            txtItemWith.Value = enity.ItemSize == 0 ? 120 : enity.ItemSize;

            if (!string.IsNullOrEmpty(enity.Banding))
            {
                // Banding holds an EnityDisplayList ID; with no match the slot stays empty but the
                // value is kept.
                EnityDisplayList list = EnityDisplayList.All.FirstOrDefault(d => d.ID == enity.Banding);
                if (list!=null)
                {
                    dev.DataContext = list;
                }
            }

            // Each image preview is made visible only when a path is stored.
            if (!string.IsNullOrEmpty(enity.HeaderBackgroundImage))
            {
                imgBackgroup.Visibility = Visibility.Visible;
                imgBackgroup.Source = ResourceHelper.GetImage(enity.HeaderBackgroundImage);
            }

            if (!string.IsNullOrEmpty(enity.HeaderSltBackgroundImage))
            {
                imgBackgroup_Select.Visibility = Visibility.Visible;
                imgBackgroup_Select.Source = ResourceHelper.GetImage(enity.HeaderSltBackgroundImage);
            }

        }

        private void cbShowType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // At index 1 the item-size box becomes read-only; its value is still written on OK.
            txtItemWith.IsReadOnly = cbShowType.SelectedIndex == 1;
        }

        private void imgBackgroup_Drop(object sender, DragEventArgs e)
        {
             // Only EnityIcon payloads are accepted; the path goes straight onto the entity, and
             // only Cancel reverts it.
             var info = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            if (info != null)
            {
               var image=  ResourceHelper.GetImage(info.Path);
               imgBackgroup.Source = image;
                imgBackgroup.Visibility = Visibility.Visible;
                mInfo.HeaderBackgroundImage = info.Path;
            }
        }
        

        /// <summary>
        /// Same as the header drop, but for the selected-state header image.
        /// </summary>
        private void selebor_Drop(object sender, DragEventArgs e)
        {
            var info = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            if (info != null)
            {
                var image = ResourceHelper.GetImage(info.Path);
                imgBackgroup_Select.Source = image;
                imgBackgroup_Select.Visibility = Visibility.Visible;
                mInfo.HeaderSltBackgroundImage = info.Path;
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // All seven numeric boxes must hold a value, or OK does nothing and the panel stays
            // open.
            if (!txtLeft.Value.HasValue || !txtTop.Value.HasValue || !txtWidth.Value.HasValue
                || !txtHeight.Value.HasValue || !txtSpacing.Value.HasValue
                || !txtItemWith.Value.HasValue || !txt_FonSize.Value.HasValue)
            {
                return;
            }
            //位置属性
            mInfo.Name = txtName.Text;
            // The casts truncate fractions before the window offset is added back.
            mInfo.Left = (int)txtLeft.Value + mWin.Left;
            mInfo.Height = (int)txtHeight.Value;
            mInfo.Width = (int)txtWidth.Value;
            mInfo.Top = (int)txtTop.Value + mWin.Top;
            //Item 样式
            mInfo.WidthType = (EWidthType)cbShowType.SelectedIndex;
            //Item 间距
            mInfo.Spacing = (int)txtSpacing.Value;
            //Item 最大宽度
            mInfo.ItemSize = (int)txtItemWith.Value;
            //头部字体大小
            mInfo.FontSize = (int)txt_FonSize.Value;
            //头部字体颜色
            if (txt_Foreground.SelectedColor != null)
            {
                mInfo.Foreground = new SolidColorBrush(txt_Foreground.SelectedColor.Value);
            }
            bool blCheck = false;
            // Reference comparison, so a newly created list is registered once and an existing one
            // is not added again.
            foreach (EnityDisplayGroupList list in EnityDisplayGroupList.All)
            {
                if (list == mInfo)
                {
                    blCheck = true;
                }
            }
            if (!blCheck)
            {
                EnityDisplayGroupList.All.Add(mInfo);
            }
            // A fresh preview built from the updated entity is sent to the designer.
            mNotify.OnPropertyEidt(new UCDisplayGroupList(mInfo), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCDisplayGroupList(enityInfo as EnityDisplayGroupList);
        }

        public string GetUCName()
        {
            return "DisplayGroupList";
        }

        /// <summary>
        /// An existing entity is edited in place; otherwise a new one is created at the clicked
        /// point with a default size of 500 by 150.
        /// </summary>
        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCDisplayGroupListProperty(ucInfo.EnityObj as EnityDisplayGroupList, ucInfo.Notify);
            }
            else
            {
                var enity = EnityDisplayGroupList.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID);
                enity.Height = 150;
                enity.Width = 500;
                return new UCDisplayGroupListProperty(enity, ucInfo.Notify);
            }
        }

        /// <summary>
        /// Clears the binding immediately; Cancel restores the saved value.
        /// </summary>
        private void Dev_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            dev.DataContext = null;
            mInfo.Banding = string.Empty;
        }

        /// <summary>
        /// Only EnityDisplayList payloads are accepted; the list's ID becomes the binding.
        /// </summary>
        private void Dev_Drop(object sender, DragEventArgs e)
        {
            EnityDisplayList list = e.Data.GetData(typeof(EnityDisplayList)) as EnityDisplayList;
            if (list != null)
            {
                dev.DataContext = list;
                mInfo.Banding = list.ID;
            }
        }

        /// <summary>
        /// 属性 关闭按钮 事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            mInfo.HeaderBackgroundImage = savedHeaderBackgroundImage;
            // Name, position, layout and font settings need no restoring, because they are only
            // written on OK.
            mInfo.HeaderSltBackgroundImage = savedHeaderSltBackgroundImage;
            mInfo.Banding = savedBanding;
            EventNotify.OnCloseUC(this.Tag);
        }
    }
}

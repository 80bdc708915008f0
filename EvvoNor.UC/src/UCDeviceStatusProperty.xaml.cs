/*
 * Edits a device-status element. The constructor loads an EntityDeviceStatus into the form, with
 * Left and Top relative to its window, previews its offline and online images, and selects its
 * StateType in the combo. Dropping an EnityIcon on either preview, or clicking that preview's
 * delete area, changes the entity's image path at once. OK checks the device code and the numbers,
 * writes the other fields, adds the entity to EntityDeviceStatus.All if it is absent, and passes a
 * new UCDeviceStatus to the EventNotify. Cancel restores only the two image paths.
 */
using AIO.Common;
using AIO.Service;
using EvvoNor.Contract;
using EvvoNor.Enity;
using EvvoNor.Enity.Model;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.ComponentModel.Composition;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCDeviceStatusProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCDeviceStatusProperty : UserControl, IUCProperty
    {
        private EntityDeviceStatus entityStatus;
        /// <summary>
        /// This snapshot is taken before any drop or clear, since those set the entity's paths
        /// directly.
        /// </summary>
        private string savedOfflineImage;
        private string savedOnlineImage;
        private EventNotify notify;
        private EnityWindow win;
        /// <summary>
        /// MEF builds the exported part through this constructor, and that instance holds no
        /// entity.
        /// </summary>
        public UCDeviceStatusProperty()
        {
            InitializeComponent();
        }
        public UCDeviceStatusProperty(EntityDeviceStatus info, EventNotify eventNotify)
        {
            InitializeComponent();
            this.entityStatus = info;
            savedOfflineImage = entityStatus.OfflineImage;
            savedOnlineImage = entityStatus.OnlineImage;
            this.notify = eventNotify;
            win = EnityWindow.GetWindowByID(info.WindowID);
            textHeight.Value = info.Height;
            // Example: an entity Top of 180 in a window at Top 30 appears as 150, and OK adds the
            // 30 back.
            textLeft.Value = info.Left - win.Left;
            textTop.Value = info.Top - win.Top;
            textWidht.Value = info.Width;
            textName.Text = info.Name;
            text_DevCode.Text = info.DeviceCode;
            // A stored path makes its preview and delete area visible. Without one, both are left
            // as they are.
            if (!string.IsNullOrEmpty(info.OfflineImage))
            {
                imgBackgroup.Visibility = System.Windows.Visibility.Visible;
                imgBackgroup.Source = ResourceHelper.GetImage(info.OfflineImage);
                gridDelBackgroup.Visibility = System.Windows.Visibility.Visible;
            }
            if (!string.IsNullOrEmpty(info.OnlineImage))
            {
                imgActivated.Visibility = System.Windows.Visibility.Visible;
                imgActivated.Source = ResourceHelper.GetImage(info.OnlineImage);
                gridDelActivated.Visibility = System.Windows.Visibility.Visible;
            }
            // Combo items carry StateType names; the item naming the stored type is selected, as
            // OK parses the selected item's text back.
            foreach (ComboBoxItem item in combox_Type.Items)
            {
                if (item.Content.ToString() == info.Type.ToString())
                {
                    combox_Type.SelectedItem = item;
                }
            }
        }


        private void imgBackgroup_Drop(object sender, DragEventArgs e)
        {
            // Data that isn't an EnityIcon becomes null through as, and the drop then changes
            // nothing.
            EnityIcon enity = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            try
            {
                if (enity != null)
                {
                    imgBackgroup.Visibility = System.Windows.Visibility.Visible;
                    var img = ResourceHelper.GetImage(enity.Path);
                    imgBackgroup.Source = img;
                    entityStatus.OfflineImage = enity.Path;
                    // The size fields take the dropped image's pixel size, so a 64×48 image sets
                    // Width 64 and Height 48. The entity's own size changes only on OK.
                    textWidht.Value = Convert.ToInt32(img.PixelWidth);
                    textHeight.Value = Convert.ToInt32(img.PixelHeight);
                    gridDelBackgroup.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(enity.Path);
            }

        }

        /// <summary>
        /// Unlike the offline drop, this one leaves the size fields untouched.
        /// </summary>
        private void imgActivated_Drop(object sender, DragEventArgs e)
        {
            EnityIcon enity = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            try
            {
                if (enity != null)
                {
                    imgActivated.Visibility = System.Windows.Visibility.Visible;
                    imgActivated.Source = ResourceHelper.GetImage(enity.Path);
                    entityStatus.OnlineImage = enity.Path;
                    gridDelActivated.Visibility = Visibility.Visible;

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(enity.Path);
            }
        }

        /// <summary>
        /// The device code check runs before any field is assigned, so an empty code leaves the
        /// entity unchanged.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.text_DevCode.Text))
            {
                MessageBox.Show("设备号不能为空");
                return;
            }
            // Position and size must all be filled in. This panel has no font size.
            if (!textLeft.Value.HasValue || !textTop.Value.HasValue || !textWidht.Value.HasValue
                || !textHeight.Value.HasValue)
            {
                MessageBox.Show("数值不能为空");
                return;
            }
            entityStatus.Name = textName.Text;
            entityStatus.Left = (int)textLeft.Value.Value + win.Left;
            entityStatus.Height = (int)textHeight.Value.Value;
            entityStatus.Width = (int)textWidht.Value.Value;
            entityStatus.Top = (int)textTop.Value.Value + win.Top;
            // The selected item's text is parsed back into StateType, which mirrors the match the
            // constructor made.
            entityStatus.Type = (StateType)Enum.Parse(typeof(StateType), (combox_Type.SelectedItem as ComboBoxItem).Content.ToString());
            entityStatus.DeviceCode = this.text_DevCode.Text;
            bool isUp = false;
            // The loop stops at the first entry equal to the entity. A new entity from
            // GetUCProperty is added on its first OK, while an edited one is not added again.
            foreach (EntityDeviceStatus item in EntityDeviceStatus.All)
            {
                if (item == this.entityStatus)
                {
                    isUp = true;
                    break;
                }
            }
            if (!isUp)
            {
                EntityDeviceStatus.All.Add(entityStatus);
            }
            // UCDeviceStatus loads OnlineImage and OfflineImage when it loads, and shows those
            // images only for StateType.State.
            notify.OnPropertyEidt(new UCDeviceStatus(entityStatus), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            entityStatus.OfflineImage = savedOfflineImage;
            entityStatus.OnlineImage = savedOnlineImage;
            EventNotify.OnCloseUC(this.Tag);
        }

        public string GetUCName()
        {
            // This is the same string that UCDeviceStatus.GetItemType returns.
            return "DeviceStatus";
        }

        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCDeviceStatusProperty(ucInfo.EnityObj as EntityDeviceStatus, ucInfo.Notify);
            }
            else
            {
                // The new entity sits at the requested point in window WinID, sized 200 by 70, and
                // reaches All only through OK.
                EntityDeviceStatus enity = EntityDeviceStatus.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID);
                enity.Width = 200;
                enity.Height = 70;
                return new UCDeviceStatusProperty(enity, ucInfo.Notify);
            }
        }

        public IDesignerUC GetUC(Object enityInfo)
        {
            // An argument that isn't an EntityDeviceStatus becomes null through as.
            return new UCDeviceStatus(enityInfo as EntityDeviceStatus);
        }

        /// <summary>
        /// Clears the offline image at once: the preview is hidden, the path is set to null and the
        /// delete area collapses. Cancel can still restore the saved path.
        /// </summary>
        private void GridDelBackgroup_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            imgBackgroup.Visibility = System.Windows.Visibility.Hidden;
            imgBackgroup.Source = null;
            entityStatus.OfflineImage = null;
            gridDelBackgroup.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Works like the offline clear, but for the online image.
        /// </summary>
        private void GridDelActivated_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            imgActivated.Visibility = System.Windows.Visibility.Hidden;
            imgActivated.Source = null;
            entityStatus.OnlineImage = null;
            gridDelActivated.Visibility = Visibility.Collapsed;
        }
    }
}

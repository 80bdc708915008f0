/*
 * Edits a preview list of video signals in a property panel and writes the changes back to its
 * entity. The constructor copies the entity's values into the controls and binds the list box
 * straight to the entity's preview collection. List edits (drops, reorders, deletes, clears,
 * background image) change the entity at once, while the position, size, name, flags and colors
 * are copied back only when OK is pressed. The textBlock field holds the row currently being
 * renamed and is shared by the edit command, selection changes and drag start.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.ComponentModel.Composition;
using System.IO;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCVSignalPreviewListProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCVSignalPreviewListProperty : UserControl, IUCProperty
    {
        /// <summary>
        /// The entity being edited; the list box shows its PreviewList directly, so list edits
        /// change the entity even before OK.
        /// </summary>
        public EnitySignalPreviewList signalPreview;
        /// <summary>
        /// Background image path as it was when the panel opened; Cancel writes it back.
        /// </summary>
        private string savedBgImage;
        /// <summary>
        /// Owning window, used to turn absolute positions into window-relative ones and back.
        /// </summary>
        private EnityWindow win;
        private EventNotify notify;

        /// <summary>
        /// Static commands, so every panel instance shares them; each instance binds its own
        /// handlers in the constructor.
        /// </summary>
        public static RoutedCommand Eidt = new RoutedCommand();
        public static RoutedCommand Delete = new RoutedCommand();
        public static RoutedCommand Clear = new RoutedCommand();

        public UCVSignalPreviewListProperty()
        {
            this.InitializeComponent();
        }

        public UCVSignalPreviewListProperty(EnitySignalPreviewList info, EventNotify eventNotify)
        {
            this.InitializeComponent();
            signalPreview = info;
            savedBgImage = signalPreview.BgImage;
            this.notify = eventNotify;
            // Position fields show offsets from the window: an entity at Left 300 in a window at
            // Left 100 shows 200, and btnOk_Click adds the 100 back.
            win = EnityWindow.GetWindowByID(signalPreview.WindowID);
            this.txtHeight.Value = info.Height;
            this.txtLeft.Value = info.Left - win.Left;
            this.txtTop.Value = info.Top - win.Top;
            this.txtWidth.Value = info.Width;
            this.txtName.Text = info.Name;
            this.cbbViewType.SelectedIndex = info.ViewType;
            this.cbIsSearch.IsChecked = info.IsShowSearch;
            this.cbOri.SelectedIndex = (int)info.Orientation;
            this.cbLoad.IsChecked = info.LoadFromServer;
            this.txtFoneSize.Value = info.FontSize;
            this.textbxo_Var.Text = info.BindVar;

            if (!string.IsNullOrEmpty(signalPreview.BgImage))
            {
                this.imgBackgroup.Visibility = Visibility.Visible;
                this.imgBackgroup.Source = AIO.Common.ResourceHelper.GetImage(signalPreview.BgImage);
            }
            if (!string.IsNullOrEmpty(info.Background))
            {
                // The stored background string is parsed with ColorConverter, the same format
                // btnOk_Click writes from a SolidColorBrush.
                this.bgColor.SelectedColor = (Color?)ColorConverter.ConvertFromString(info.Background);
            }
            if (info.Foreground != null)
                this.fgColor.SelectedColor = ((SolidColorBrush)info.Foreground).Color;
            

            this.CommandBindings.Add(new CommandBinding(Delete, Delete_Executed, Delete_Enabled));
            this.CommandBindings.Add(new CommandBinding(Eidt, Eidt_Executed, Eidt_Enabled));
            this.CommandBindings.Add(new CommandBinding(Clear, Clear_Executed, Clear_Enabled));

            // A new list has no preview entries yet; it gets an empty one that Loaded fills.
            signalPreview.PreviewList = signalPreview.PreviewList ?? new System.Collections.ObjectModel.ObservableCollection<PreviewDeviceInfo>();
            this.listBox.ItemsSource = signalPreview.PreviewList;//绑定列表

            this.Loaded += UCVSignalPreviewListProperty_Loaded;
            // Hooked after SelectedIndex was set above, so loading the saved orientation does not
            // reset the size fields.
            cbOri.SelectionChanged += CbOri_SelectionChanged;
        }

        /// <summary>
        /// Picking the saved orientation restores the saved size; picking the other one loads a
        /// default: index 0 gives 150 wide by 500 high, any other gives 500 by 150.
        /// </summary>
        private void CbOri_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbOri.SelectedIndex == (int)signalPreview.Orientation)
            {
                this.txtHeight.Value = signalPreview.Height;
                this.txtWidth.Value = signalPreview.Width;
            }
            else
            {
                if (cbOri.SelectedIndex == 0)
                {
                    this.txtWidth.Value = 150;
                    this.txtHeight.Value = 500;
                }
                else
                {
                    this.txtWidth.Value = 500;
                    this.txtHeight.Value = 150;
                }
            }
            
        }

        /// <summary>
        /// Runs each time the control loads, but fills the list only while it is empty, so a
        /// user-built list is kept.
        /// </summary>
        void UCVSignalPreviewListProperty_Loaded(object sender, RoutedEventArgs e)
        {
            if (signalPreview.PreviewList.Count == 0)
            {
                signalPreview.PreviewList.Clear();

                // Video-source devices come first, sorted by name, followed by saved composite
                // videos sorted by name.
                var devices = from d in EnityDevice.All
                              where d.Classify == DeviceClassify.VideoSource
                              orderby d.Name
                              select d;

                foreach (var item in devices)
                {
                    signalPreview.PreviewList.Add(new PreviewDeviceInfo()
                    {
                        DeviceID = item.ID,
                        DeviceName = item.Name,
                        ShowName = item.Name,
                    });
                }

                var vs = from d in EnityComposeVideo.All
                         where d.IsSave == true
                         orderby d.Name
                         select d;

                foreach (var item in vs)
                {
                    signalPreview.PreviewList.Add(new PreviewDeviceInfo()
                    {
                        DeviceID = item.Code,
                        DeviceName = item.Name,
                        ShowName = item.Name,
                    });
                }

            }
        }

        /// <summary>
        /// Removes every entry from the entity at once; Cancel does not bring them back.
        /// </summary>
        void Clear_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            signalPreview.PreviewList.Clear();
        }

        void Clear_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }


        /// <summary>
        /// Removes the selected entry; Delete_Enabled keeps this command disabled while nothing is
        /// selected.
        /// </summary>
        void Delete_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (listBox.SelectedItem != null)
            {
                signalPreview.PreviewList.Remove(listBox.SelectedItem as PreviewDeviceInfo);
            }
        }

        void Delete_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            if (listBox.SelectedItem != null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Commits any rename in progress before starting one on the newly selected row.
        /// </summary>
        void Eidt_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (listBox.SelectedItem != null)
            {
                if (textBlock != null)
                {
                    textBlock.EditTextSave();
                }

                // The container for the selected item is searched for the UCTextBlock named
                // BusStausTextBox; if none is found, textBlock becomes null and nothing is edited.
                var item =
                    (ListBoxItem)listBox.ItemContainerGenerator.ContainerFromItem(listBox.SelectedItem);
                textBlock = FindFirstVisualChild<UCTextBlock>(item, "BusStausTextBox");
                if (textBlock != null)
                {
                    // While textBlock is set, listBox_PreviewMouseMove starts no drags, so text
                    // selection inside the editor is not taken as a drag.
                    textBlock.EidtBox();
                }
            }
        }

        void Eidt_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            if (listBox.SelectedItem != null)
            {

                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Saves nothing and leaves the panel open if any of the five numeric fields is empty.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (!txtLeft.Value.HasValue || !txtTop.Value.HasValue || !txtWidth.Value.HasValue
                || !txtHeight.Value.HasValue || !txtFoneSize.Value.HasValue)
            {
                return;
            }
            signalPreview.Name = this.txtName.Text;
            // Offsets in the fields are turned back into absolute coordinates by adding the
            // window's Left and Top.
            signalPreview.Left = (int)txtLeft.Value + win.Left;
            signalPreview.Height = (int)this.txtHeight.Value;
            signalPreview.Width = (int)this.txtWidth.Value;
            signalPreview.Top = (int)this.txtTop.Value + win.Top;
            signalPreview.ViewType = cbbViewType.SelectedIndex;
            signalPreview.IsShowSearch = cbIsSearch.IsChecked.Value;
            signalPreview.Orientation = (EvvoNor.Enity.Orientation)cbOri.SelectedIndex;
            signalPreview.LoadFromServer = cbLoad.IsChecked == true;
            signalPreview.FontSize = (int)txtFoneSize.Value;
            signalPreview.BindVar = textbxo_Var.Text;
            if (fgColor.SelectedColor.HasValue)
            {
                // Colors are stored as the brush's string form, which the constructor parses back
                // with ColorConverter.
                signalPreview.ForegroundStr = new SolidColorBrush(fgColor.SelectedColor.Value).ToString();
            }
            if (bgColor.SelectedColor.HasValue)
            {
                signalPreview.Background = new SolidColorBrush(bgColor.SelectedColor.Value).ToString();
            }

            // A new entity is added to the global list only once; an entity already there,
            // compared with ==, is not added again.
            bool isExist = false;
            foreach (var item in EnitySignalPreviewList.All)
            {
                if (item==signalPreview)
                {
                    isExist = true;
                    break;
                }
            }
            if (!isExist)
            {
                EnitySignalPreviewList.All.Add(signalPreview);
            }
            // Sends a fresh designer control built from the updated entity, then asks for this
            // panel to be closed by its Tag.
            notify.OnPropertyEidt(new UCVSignalPreviewList(signalPreview), null);
            EventNotify.OnCloseUC(this.Tag);
        }


        /// <summary>
        /// Only the background image is restored here; other fields were never copied to the
        /// entity, so closing drops them.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            signalPreview.BgImage = savedBgImage;
            EventNotify.OnCloseUC(this.Tag);
        }

        #region IUCProperty 成员

        /// <summary>
        /// Name under which this panel is registered for preview-list controls.
        /// </summary>
        public string GetUCName()
        {
            return "PreviewList";
        }

        /// <summary>
        /// With no entity yet, creates one at the given position and window, with a default size of
        /// 150 by 500 and the orientation currently chosen in this instance's combo box.
        /// </summary>
        public object GetUCProperty(UCObject ucInfo)
        {
            var enity = ucInfo.EnityObj;
            if (enity != null)
            {
                return new UCVSignalPreviewListProperty(ucInfo.EnityObj as EnitySignalPreviewList, ucInfo.Notify);
            }
            else
            {
                EnitySignalPreviewList enityOLEView = EnitySignalPreviewList.CreateEnity(ucInfo.Left, ucInfo.Top,ucInfo.WinID);
                enityOLEView.Orientation = (EvvoNor.Enity.Orientation)cbOri.SelectedIndex;
                enityOLEView.Width = 150;
                enityOLEView.Height = 500;
                return new UCVSignalPreviewListProperty(enityOLEView, ucInfo.Notify);
            }
        }

        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCVSignalPreviewList(enityInfo as EnitySignalPreviewList);
        }

        #endregion

        /// <summary>
        /// Accepts a dragged device only if it is a video source and its ID is not already in the
        /// list; a duplicate shows a message and is not added.
        /// </summary>
        private void ListBox_Drop(object sender, DragEventArgs e)
        {
            EnityDevice device = e.Data.GetData(typeof(EnityDevice)) as EnityDevice;
            if (device == null)
            {
                return;
            }
            if (device.Classify != DeviceClassify.VideoSource)
            {
                return;
            }

            foreach (var item in signalPreview.PreviewList)
            {
                if (item == null)
                {
                    continue;
                }
                if (item.DeviceID == device.ID)
                {
                    MessageBox.Show("该设备已经存在！");
                    return;
                }
            }
            signalPreview.PreviewList.Add(new PreviewDeviceInfo()
            {
                DeviceID = device.ID,
                DeviceName = device.Name,
                ShowName = device.Name,
            });
        }

        /// <summary>
        /// Leaving a row commits its rename and clears textBlock, which lets dragging start again.
        /// </summary>
        private void listBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (textBlock != null)
            {
                textBlock.EditTextSave();
                textBlock = null;
            }
        }

        /// <summary>
        /// Keeps the selection at the same position after a delete: removing index 1 from three
        /// entries leaves two, and index 1 then selects the entry that followed the removed one.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            int index = listBox.SelectedIndex;
            if (index<0)
            {
                return;
            }
            signalPreview.PreviewList.Remove(listBox.SelectedItem as PreviewDeviceInfo);
            if (signalPreview.PreviewList.Count >= index)
            {
                listBox.SelectedIndex = index;
            }
            else if (index == 1)
            {
                listBox.SelectedIndex = 0;
            }

        }

        /// <summary>
        /// Reorders by dropping onto a row: the dragged entry, or a new entry built from a dropped
        /// device, is inserted at the target row's index.
        /// </summary>
        private void Grid_Drop(object sender, DragEventArgs e)
        {
            Grid g = sender as Grid;
            PreviewDeviceInfo sourceItem = e.Data.GetData(typeof(PreviewDeviceInfo)) as PreviewDeviceInfo;
            if (sourceItem==null)
            {
                EnityDevice device = e.Data.GetData(typeof(EnityDevice)) as EnityDevice;
                if (device==null)
                {
                    return;
                }
                sourceItem = new PreviewDeviceInfo();
                sourceItem.DeviceID = device.ID;
                sourceItem.DeviceName = device.Name;
                sourceItem.ShowName = device.Name;
            }
            // Each row's Grid has the row's PreviewDeviceInfo as its DataContext, which gives the
            // drop target.
            PreviewDeviceInfo targetItem = g.DataContext as PreviewDeviceInfo;
            if (sourceItem == targetItem)//要拖放的控件与被拖放的相同
            {
                e.Handled = true;
                return;
            }

            // The index is read before the removal, so dragging an entry downward puts it just
            // after the row it was dropped on.
            int tragetIndex = signalPreview.PreviewList.IndexOf(targetItem);
            signalPreview.PreviewList.Remove(sourceItem);
            signalPreview.PreviewList.Insert(tragetIndex, sourceItem);

            // Reassigning the same collection keeps the binding on the entity's list.
            listBox.ItemsSource = signalPreview.PreviewList;
            e.Handled = true;
        }

        /// <summary>
        /// Starts a drag of the selected entry while the left button is held and no rename is in
        /// progress; Grid_Drop reads it back as PreviewDeviceInfo. Any exception while starting the
        /// drag is discarded.
        /// </summary>
        private void listBox_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (listBox.SelectedItem == null)
                {
                    return;
                }
                if (Mouse.LeftButton != MouseButtonState.Pressed)
                {
                    return;
                }
                if (this.textBlock != null)
                {
                    return;
                }

                DragDropEffects dragDropEffects = DragDropEffects.Move | DragDropEffects.Link;
                DragDrop.DoDragDrop(listBox, listBox.SelectedItem as PreviewDeviceInfo, dragDropEffects);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Time of the last left press on any row, shared across all rows.
        /// </summary>
        private long ticks = DateTime.Now.Ticks;
        /// <summary>
        /// Two presses within 130 * 20000 ticks, which is 260 ms at 100 ns per tick, count as a
        /// double click and show the row's TextBoxes; txtName_LostFocus hides them again.
        /// </summary>
        private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var g = sender as Grid;

            if (DateTime.Now.Ticks - ticks < 130 * 20000)
            {
                foreach (var item in g.Children)
                {
                    var t = item as TextBox;
                    if (t != null)
                    {
                        t.Visibility = Visibility.Visible;
                    }
                }
            }
            ticks = DateTime.Now.Ticks;
        }

        private void txtName_LostFocus(object sender, RoutedEventArgs e)
        {
            var t = sender as TextBox;
            t.Visibility = Visibility.Hidden;
        }

        UCTextBlock textBlock = null;
        /// <summary>
        /// Depth-first search of the visual tree: each child is checked for type T and the given
        /// Name before its own children are searched, and null is returned if nothing matches.
        /// </summary>
        public T FindFirstVisualChild<T>(DependencyObject obj, string childName) where T : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(obj);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is T && child.GetValue(FrameworkElement.NameProperty).ToString() == childName)
                {
                    return child as T;
                }

                T childOfChild = FindFirstVisualChild<T>(child, childName);
                if (childOfChild != null)
                    return childOfChild;
            }
            return null;
        }

        /// <summary>
        /// A dropped icon sets the background at once, both on screen and on the entity; Cancel
        /// restores the path saved at open.
        /// </summary>
        private void imgBackgroup_Drop(object sender, DragEventArgs e)
        {

            EnityIcon icon = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            if (icon != null)
            {
                this.imgBackgroup.Visibility = Visibility.Visible;
                BitmapImage img = AIO.Common.ResourceHelper.GetImage(icon.Path);

                this.imgBackgroup.Source = img;
                signalPreview.BgImage = icon.Path;
            }
        }

        /// <summary>
        /// Moves the selected entry up one place in the entity's collection; the first entry (index
        /// 0) is left as it is.
        /// </summary>
        private void BtnUp_Click(object sender, RoutedEventArgs e)
        {
            if (this.listBox.SelectedItem == null)
            {
                return;
            }
            if (this.listBox.SelectedIndex < 1)
            {
                return;
            }
            this.signalPreview.PreviewList.Move(this.listBox.SelectedIndex, this.listBox.SelectedIndex - 1);
            this.listBox.ScrollIntoView(this.listBox.SelectedItem);
        }

        /// <summary>
        /// With four entries, index 3 is greater than 4 - 2, so the last entry cannot move down.
        /// </summary>
        private void BtnDown_Click(object sender, RoutedEventArgs e)
        {
            if (this.listBox.SelectedItem == null)
            {
                return;
            }
            if (this.listBox.SelectedIndex > this.listBox.Items.Count - 2)
            {
                return;
            }
            this.signalPreview.PreviewList.Move(this.listBox.SelectedIndex, this.listBox.SelectedIndex + 1);
            this.listBox.ScrollIntoView(this.listBox.SelectedItem);
        }

        /// <summary>
        /// The local list is hidden while loading from the server is checked.
        /// </summary>
        private void LoadType_Click(object sender, RoutedEventArgs e)
        {
            gdList.Visibility = cbLoad.IsChecked == true ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Clears the background image on the entity as well as on screen; Cancel restores the path
        /// saved when the panel opened.
        /// </summary>
        private void GridDelBackgroup_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            imgBackgroup.Visibility = Visibility.Hidden;
            imgBackgroup.Source = null;
            signalPreview.BgImage = null;
        }

    }
}

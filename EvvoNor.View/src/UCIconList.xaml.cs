/*
 * Shows the shared icon library in a list box and lets the user add to it, delete from it and drag
 * from it. Adding and deleting act only on EnityIcon.All, which is the list's ItemsSource, so the
 * list follows the collection. Dragging hands the selected icon to Common.DraggingObject and
 * starts a DragDrop. The scroll handler rewrites the offset when the list reaches its top, and
 * detaches itself around each scroll it makes.
 */
namespace EvvoNor.View
{
    using EvvoNor.Enity;
    using EvvoNor.Utils;
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    public partial class UCIconList : UserControl
    {
        /// <summary>
        /// Icon picker: adds image files to the icon library (EnityIcon.All), deletes the selected
        /// ones, starts a drag of the selected EnityIcon, and adjusts the scroll offset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UCIconList()
        {
            InitializeComponent();
            // The list shows EnityIcon.All directly, so add_Click and del_Click change only the
            // collection and never the list's own items.
            this.lbox.ItemsSource = EnityIcon.All;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void add_Click(object sender, RoutedEventArgs e)
        {
            string filter = "PNG files (*.png)|*.png|BMP files (*.bmp)|*.bmp|GIF files (*.gif)|*.gif";
            // The callback receives the chosen paths. If Browse returns false, the same
            // invalid-icon error box is shown as for a bad file.
            if (!Common.Browse(filter, false, delegate (string[] fs) {
                string[] strArray = fs;
                for (int i = 0; i < strArray.Length; i++)
                {
                    string fileName = strArray[i];
                    // Each path is trimmed before it is read, and a null image marks the file as
                    // unusable.
                    BitmapImage image = ImageIconUtils.ReadBitmapIconUseless(fileName.Trim());
                    if (image != null)
                    {
                        // ID is a new GUID in "N" format, which is 32 hex digits with no dashes.
                        // Name is only the file name, so C:\icons\a.png gives a.png, while Path
                        // keeps the full trimmed path.
                        EnityIcon item = new EnityIcon() { ID = Guid.NewGuid().ToString("N"), Name = System.IO.Path.GetFileName(fileName.Trim()), Path = fileName.Trim() };
                        EnityIcon.All.Add(item);
                        this.lbox.ScrollIntoView(item);
                        // Selecting Count - 1 picks the new icon because Add appends it at the
                        // end.
                        this.lbox.SelectedIndex = this.lbox.Items.Count - 1;
                    }
                    else
                    {
                        Common.MsgErrorBox("图标文件无效", "提示", new EventHandler((s, args) => {
                        }));
                        // The first unreadable file ends the loop, and icons already added from
                        // earlier files in the same batch stay in the library.
                        return;
                    }
                }
            }))
            {
                Common.MsgErrorBox("图标文件无效", "提示", new EventHandler((s, args) => {
                }));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void del_Click(object sender, RoutedEventArgs e)
        {
            if ((this.lbox.SelectedItems != null) && (this.lbox.SelectedItems.Count > 0))
            {
                // Removing an item from the bound collection also drops it from SelectedItems,
                // which is what lets this loop advance; index 0 is the next selected icon still
                // left.
                while (this.lbox.SelectedItems.Count > 0)
                {
                    EnityIcon.All.Remove(this.lbox.SelectedItems[0] as EnityIcon);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lbox_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if ((this.lbox.SelectedItems != null) && (this.lbox.SelectedItems.Count > 0))
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    // The icon is stored before DoDragDrop because that call blocks until the drop
                    // finishes, so a drop target can read it while the drag runs.
                    Common.DraggingObject = this.lbox.SelectedItem as EnityIcon;
                    DragDrop.DoDragDrop(this.lbox, this.lbox.SelectedItem, DragDropEffects.Move);
                }
                // The event is marked handled whenever something is selected, even with the button
                // up, so the list's own mouse-move handling is skipped then.
                e.Handled = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lbox_Scroll(object sender, ScrollEventArgs e)
        {
            // Dragging the thumb is left alone; only the other scroll kinds are adjusted.
            if (e.ScrollEventType != ScrollEventType.ThumbTrack)
            {
                // When the list is at the top and the offset is also 0, the target comes from
                // Common.CalculateListScrollOffset using the list's size, the icon template and
                // the item count. A positive result gets 4 added.
                if ((e.NewValue == this.lbox.GetVerticalOffset()) && (e.NewValue == 0.0))
                {
                    // The handler detaches itself while it scrolls so its own scroll does not
                    // re-enter it, then attaches itself again.
                    this.lbox.RemoveHandler(ScrollBar.ScrollEvent, new ScrollEventHandler(this.lbox_Scroll));
                    double actualWidth = this.lbox.ActualWidth;
                    double num2 = this.lbox.ActualHeight;
                    double offset = Common.CalculateListScrollOffset(new Size(actualWidth, num2), this.lbox.FindResource("IconTemplate") as DataTemplate, this.lbox.Items.Count, this.lbox.ActualHeight);
                    if (offset > 0.0)
                    {
                        offset += 4.0;
                    }
                    this.lbox.ScrollToVerticalOffset(offset);
                    this.lbox.AddHandler(ScrollBar.ScrollEvent, new ScrollEventHandler(this.lbox_Scroll));
                    this.lbox.UpdateLayout();
                }
                // This block also runs after the first one, because a new value of 0 passes both
                // tests.
                if (e.NewValue <= 0.0)
                {
                    this.lbox.RemoveHandler(ScrollBar.ScrollEvent, new ScrollEventHandler(this.lbox_Scroll));
                    double actualHeight = this.lbox.ActualHeight;
                    double width = this.lbox.ActualWidth;
                    int count = this.lbox.Items.Count;
                    // Each icon is taken as 110 wide and each row as 70 high. A 330-wide list with
                    // 12 items gives 3 per row and 12 / 3 * 70 = 280 of content.
                    double num6 = Math.Floor((double) (width / 110.0));
                    double num7 = (count / num6) * 70.0;
                    double num8 = 0.0;
                    if (num7 > actualHeight)
                    {
                        double num9 = num7 - actualHeight;
                        if ((e.NewValue < this.lbox.GetVerticalOffset()) && (e.NewValue > -num7))
                        {
                            // With 140 visible, num9 = 140. A new value of -50, which is above
                            // -280 and below the current offset, gives Math.Round(-50 / 140) = 0,
                            // so the list scrolls to 0. Otherwise Ceiling is used.
                            num8 = Math.Round((double) (e.NewValue / num9));
                        }
                        else
                        {
                            num8 = Math.Ceiling((double) (e.NewValue / num9));
                        }
                        this.lbox.ScrollToVerticalOffset(num9 * num8);
                    }
                    else
                    {
                        // When all rows fit, the list is scrolled to double.MinValue, the most
                        // negative double.
                        this.lbox.ScrollToVerticalOffset(-1.7976931348623157E+308);
                    }
                    this.lbox.AddHandler(ScrollBar.ScrollEvent, new ScrollEventHandler(this.lbox_Scroll));
                    this.lbox.UpdateLayout();
                }
            }
        }
    }
}

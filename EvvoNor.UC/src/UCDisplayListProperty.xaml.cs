/*
 * Shows and edits the properties of a display-list designer item. The constructor copies an
 * entity's values into the editors, showing Left and Top relative to the entity's window. OK
 * writes the editor values back into that same entity and adds it to `EnityDisplayList.All` if it
 * is not already there. It then raises a property-edit notice carrying a freshly built preview
 * control, and closes the panel. `GetUCProperty` builds the panel either for an existing entity or
 * for a new 150×500 one.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel.Composition;
namespace EvvoNor.UC
{
    /// <summary>
    /// UCDisplayListProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCDisplayListProperty : UserControl, IUCProperty
    {
        /// <summary>
        /// The entity is edited in place, so anything else holding the same reference sees the
        /// changes made by OK and by drops.
        /// </summary>
        private EnityDisplayList mInfo;
        /// <summary>
        /// Captured in the constructor before any drop can change the entity.
        /// </summary>
        private string savedHeaderBackgroundImage;
        /// <summary>
        /// Looked up by the entity's `WindowID` and used to convert between absolute and
        /// window-relative coordinates; only the two-argument constructor sets it.
        /// </summary>
        private EnityWindow mWin;
        private EventNotify mNotify;
        public UCDisplayListProperty()
        {
          
            InitializeComponent();
            this.cbShowType.SelectionChanged += new SelectionChangedEventHandler(cbShowType_SelectionChanged);
         
        }

        public UCDisplayListProperty(EnityDisplayList enity,EventNotify notify)
        {
            InitializeComponent();
            this.cbShowType.SelectionChanged += new SelectionChangedEventHandler(cbShowType_SelectionChanged);
            this.mInfo = enity;
            savedHeaderBackgroundImage = mInfo.HeaderBackgroundImage;
            this.mNotify = notify;
            this.mWin = EnityWindow.GetWindowByID(mInfo.WindowID);
            this.txtHeight.Value = enity.Height;
            // Example: an entity Left of 350 in a window whose Left is 100 shows as 250.
            this.txtLeft.Value = (enity.Left - this.mWin.Left);
            this.txtTop.Value = (enity.Top - this.mWin.Top);
            this.txtWidth.Value = enity.Width;
            this.txtName.Text = enity.Name;
            this.txtFoneSize.Value = mInfo.FontSize;
            // The combo box items must follow the order of `EShowType`'s values, because the index
            // and the enum are cast into each other here and in OK.
            cbShowType.SelectedIndex = (int)enity.ShowType;
            this.txtSpacing.Value = enity.Spacing;
            this.cbIsSearch.IsChecked = enity.IsSearch;
            // A stored item width of 0 is shown as 120.
            this.txtItemWith.Value = enity.ItemWidth == 0 ? 120 : enity.ItemWidth;
            if(!string.IsNullOrEmpty(enity.HeaderBackgroundImage))
            {
                imgBackgroup.Visibility = Visibility.Visible;
                imgBackgroup.Source = AIO.Common.ResourceHelper.GetImage(enity.HeaderBackgroundImage);
            }
         
            if (!string.IsNullOrEmpty(mInfo.Foreground))
            {
                this.fgColor.SelectedColor = (Color)ColorConverter.ConvertFromString(mInfo.Foreground);
            }
        }

        private void imgBackgroup_Drop(object sender, DragEventArgs e)
        {
            EnityIcon icon = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;

            if (icon != null)
            {
                var img = AIO.Common.ResourceHelper.GetImage(icon.Path);
                imgBackgroup.Source = img;
                imgBackgroup.Visibility = Visibility.Visible;
                // This writes to the entity at once; Cancel puts the earlier header image back.
                mInfo.HeaderBackgroundImage = icon.Path;
            }
        }
        /// <summary>
        /// Example: a Left box of 250 in a window at Left 100 stores 350. An empty box falls back
        /// to the current relative offset, so the position is left unchanged.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.mInfo.Name =txtName.Text;
            // The casts truncate the decimal values; a numeric box left empty keeps the current value.
            this.mInfo.Left =(int)(txtLeft.Value ?? (mInfo.Left - mWin.Left)) +  mWin.Left;
            this.mInfo.Height = (int)(txtHeight.Value ?? mInfo.Height);
            this.mInfo.Width = (int)(txtWidth.Value ?? mInfo.Width);
            this.mInfo.Top =(int)(txtTop.Value ?? (mInfo.Top - mWin.Top)) + mWin.Top;
            mInfo.ShowType =(EShowType) cbShowType.SelectedIndex;
            mInfo.Spacing = (int)(txtSpacing.Value ?? mInfo.Spacing);
            mInfo.ItemWidth =(int)(txtItemWith.Value ?? mInfo.ItemWidth);
            mInfo.FontSize = (int)(txtFoneSize.Value ?? mInfo.FontSize);
            // An indeterminate (null) check state is stored as false.
            mInfo.IsSearch = cbIsSearch.IsChecked == true;
            if(fgColor.SelectedColor != null)
            {
                mInfo.Foreground = fgColor.SelectedColor.ToString();
            }

            // A new entity from `GetUCProperty` is added on its first OK. Reopening and confirming
            // an entity already in the list does not add it twice.
            bool isExit = false;
            foreach(var tempInfo in EnityDisplayList.All)
            {
                if(tempInfo==mInfo)
                {
                    isExit = true;
                }
            }
            if (!isExit)
            {
                EnityDisplayList.All.Add(mInfo);
            }
            // The second argument is null; the preview control is built from the entity after all
            // the writes above.
            this.mNotify.OnPropertyEidt(new UCDisyplayList(mInfo), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        /// <summary>
        /// Only index 2 leaves the item width editable. Every selection change resets the width to
        /// 120, so switching modes discards a custom width.
        /// </summary>
        void cbShowType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.txtItemWith.IsReadOnly = cbShowType.SelectedIndex != 2 ? true : false;
            this.txtItemWith.Value = 120;
        }
        #region IUCProperty Members

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            mInfo.HeaderBackgroundImage = savedHeaderBackgroundImage;
            EventNotify.OnCloseUC(this.Tag);
        }
        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCDisyplayList(enityInfo as EnityDisplayList);
        }

        public string GetUCName()
        {
            return "DisplayList";
        }

        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                // The existing entity is passed on, so the panel's edits apply to it directly.
                return new UCDisplayListProperty(ucInfo.EnityObj as EnityDisplayList,ucInfo.Notify);
            }
            else
            {
                // The new entity is placed at the position given in `ucInfo`. It joins
                // `EnityDisplayList.All` only when OK is pressed.
                EnityDisplayList newInfo = EnityDisplayList.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID);
                newInfo.Width = 150;
                newInfo.Height = 500;
                return new UCDisplayListProperty(newInfo,ucInfo.Notify);
            }
        }
        #endregion
    }
}

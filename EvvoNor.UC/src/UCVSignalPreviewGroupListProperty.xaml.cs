/*
 * Provides the property panel for a preview group list, and is also exported to MEF as its
 * IUCProperty factory. The constructor that takes an entity copies its values into the editors.
 * Image and binding drops write to that entity at once, and the saved copies let Cancel undo them.
 * OK writes the remaining editor values, adds the entity to EnityPreviewGroupList.All if it is
 * missing, and tells the notifier to redraw with a new UCVSignalPreviewGroupList. OK and Cancel
 * both close through EventNotify.OnCloseUC with this control's Tag.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using AIO.Common;
using System.ComponentModel.Composition;
using System.IO;
namespace EvvoNor.UC
{
    /// <summary>
    /// UCVSignalPreviewGroupListProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCVSignalPreviewGroupListProperty : UserControl, IUCProperty
    {
        /// <summary>
        /// The entity being edited in place; every handler reads or writes this same instance.
        /// </summary>
        private EnityPreviewGroupList mInfo;
        /// <summary>
        /// Values taken when the panel opens, so that Cancel can restore the three fields that
        /// drops change immediately.
        /// </summary>
        private string savedItemBackground;
        private string savedItemSltBackground;
        private string savedBanding;
        /// <summary>
        /// The owning window; its Left and Top turn absolute entity coordinates into
        /// window-relative editor values and back.
        /// </summary>
        private EnityWindow mWin;
        private EventNotify mNotify;

        /// <summary>
        /// Leaves mInfo, mWin and mNotify null, so only GetUC, GetUCName and GetUCProperty work on
        /// an instance made this way.
        /// </summary>
        public UCVSignalPreviewGroupListProperty()
        {
            InitializeComponent();
            cbShowType.SelectionChanged += new SelectionChangedEventHandler(cbShowType_SelectionChanged);
        }

        public UCVSignalPreviewGroupListProperty(EnityPreviewGroupList enity, EventNotify notify) 
        {
            InitializeComponent();
            // Subscribed before SelectedIndex is set from WidthType below, so a starting index of
            // 1 already makes the item width read-only.
            cbShowType.SelectionChanged += new SelectionChangedEventHandler(cbShowType_SelectionChanged);
            mInfo = enity;
            savedItemBackground = mInfo.ItemBackground;
            savedItemSltBackground = mInfo.ItemSltBackground;
            savedBanding = mInfo.Banding;
            mNotify = notify;

            mWin = EnityWindow.GetWindowByID(mInfo.WindowID);

            txtHeight.Value = enity.Height;
            // Shown relative to the window: a window at Left 100 and an entity at 250 shows 150,
            // and OK adds the 100 back to give 250.
            txtLeft.Value = enity.Left - mWin.Left;
            txtTop.Value = enity.Top - mWin.Top;
            txtWidth.Value = enity.Width;
            txtName.Text = enity.Name;
            cbShowType.SelectedIndex = (int)enity.WidthType;
            txtSpacing.Value = enity.Spacing;

            txt_FonSize.Value = enity.FontSize;
            txt_Foreground.SelectedColor = (enity.Foreground as SolidColorBrush).Color;
            // An ItemSize of 0 is shown as 120, and pressing OK then saves 120.
            txtItemWith.Value = (enity.ItemSize == 0) ? 120 : enity.ItemSize;

            // An ID with no match in EnitySignalPreviewList.All leaves the device box empty but
            // keeps Banding unchanged.
            if (!string.IsNullOrEmpty(enity.Banding))
            {
                var dev = EnitySignalPreviewList.All.FirstOrDefault(d => d.ID == enity.Banding);
                if (dev != null)
                {
                    this.dev.DataContext = dev;

                }
            }

            // The preview images stay in their markup visibility when no path is stored.
            if(!string.IsNullOrEmpty(enity.ItemBackground))
            {
                imgBackgroup.Visibility = Visibility.Visible;
                imgBackgroup.Source = ResourceHelper.GetImage(enity.ItemBackground);
            }
            if (!string.IsNullOrEmpty(enity.ItemSltBackground))
            {
                imgBackgroup_Select.Visibility = Visibility.Visible;
                imgBackgroup_Select.Source = ResourceHelper.GetImage(enity.ItemSltBackground);
            }
        }

        void cbShowType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 1 locks the item width editor, and any other index unlocks it.
            txtItemWith.IsReadOnly = cbShowType.SelectedIndex == 1;
        }

        private void imgBackgroup_Drop(object sender, DragEventArgs e)
        {
            var mIcon = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            if (mIcon != null)
            {
                var bi = ResourceHelper.GetImage(mIcon.Path);
                imgBackgroup.Source = bi;
                imgBackgroup.Visibility = Visibility.Visible; //显示控件
                // The icon path is written to the entity at once, not on OK. Cancel puts the
                // earlier background back.
                mInfo.ItemBackground = mIcon.Path;
            }
        }

        /// <summary>
        /// Sets the selected-item background in the same way as the normal background drop.
        /// </summary>
        void selebor_Drop(object sender, DragEventArgs e)
        {
            EnityIcon mIcon = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            if (mIcon != null)
            {
                var bi = ResourceHelper.GetImage(mIcon.Path);
                imgBackgroup_Select.Source = bi;
                imgBackgroup_Select.Visibility = Visibility.Visible; //显示控件
                mInfo.ItemSltBackground = mIcon.Path;
            }
        }
      
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // If any numeric editor is empty, the method returns without saving or closing, and
            // gives no message.
            if (!txtLeft.Value.HasValue || !txtTop.Value.HasValue || !txtWidth.Value.HasValue
                || !txtHeight.Value.HasValue || !txtSpacing.Value.HasValue
                || !txtItemWith.Value.HasValue || !txt_FonSize.Value.HasValue)
            {
                return;
            }

            mInfo.Name = txtName.Text;
            // Fractional input is truncated by the int cast.
            mInfo.Left = (int)txtLeft.Value.Value + mWin.Left;
            mInfo.Height = (int)txtHeight.Value.Value;
            mInfo.Width = (int)txtWidth.Value.Value;
            mInfo.Top = (int)txtTop.Value.Value + mWin.Top;
            mInfo.WidthType = (EWidthType)cbShowType.SelectedIndex;
            mInfo.Spacing = (int)txtSpacing.Value.Value;
            mInfo.ItemSize = (int)txtItemWith.Value.Value;
            mInfo.FontSize = (int)txt_FonSize.Value.Value;

            if (txt_Foreground.SelectedColor.HasValue)
            {
                mInfo.Foreground = new SolidColorBrush(txt_Foreground.SelectedColor.Value);
            }

            // Compares by reference, so a distinct entity with equal values is still added.
            bool isHas = false;
            foreach (var item in EnityPreviewGroupList.All)
            {
                if ((object)item == (object)mInfo)
                {
                    isHas = true;
                }
            }
            if (!isHas)
            {
                EnityPreviewGroupList.All.Add(mInfo);
            }

            // The designer is notified first, then the panel closes.
            mNotify.OnPropertyEidt(new UCVSignalPreviewGroupList(mInfo), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        /// <summary>
        /// A double-click removes the binding; Cancel restores the earlier ID.
        /// </summary>
        private void Dev_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            dev.DataContext = null;
            mInfo.Banding = string.Empty;
        }

        private void Dev_Drop(object sender, DragEventArgs e)
        {
            // Ignores drops that do not carry an EnitySignalPreviewList.
            var dev = e.Data.GetData(typeof(EnitySignalPreviewList)) as EnitySignalPreviewList;

            if (dev != null)
            {
                this.dev.DataContext = dev;
                mInfo.Banding = dev.ID;
            }
        }

        /// <summary>
        /// Other fields need no restore because they are written only on OK.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            mInfo.ItemBackground = savedItemBackground;
            mInfo.ItemSltBackground = savedItemSltBackground;
            mInfo.Banding = savedBanding;
            EventNotify.OnCloseUC(this.Tag);
        }

        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCVSignalPreviewGroupList(enityInfo as EnityPreviewGroupList);
        }

        public string GetUCName()
        {
            return "PreviewGroupList";
        }

        /// <summary>
        /// With no entity, a new one is created at the given position and window with a default
        /// size of 500 by 150.
        /// </summary>
        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCVSignalPreviewGroupListProperty(ucInfo.EnityObj as EnityPreviewGroupList, ucInfo.Notify);
            }
            else
            {
                var mEnnity = EnityPreviewGroupList.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID);
                mEnnity.Height = 150;
                mEnnity.Width = 500; 
                return new UCVSignalPreviewGroupListProperty(mEnnity, ucInfo.Notify);
            }
        }
    }
}

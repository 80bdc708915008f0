/*
 * Provides the property panel for editing a level (EnityLevel) in the designer. The MEF-exported
 * instance acts as a factory: GetUCProperty builds a panel over an existing entity, or over a new
 * horizontal one placed at the drop point. On Load, the panel fills its boxes, showing Left and
 * Top as offsets inside the owning window. Image drops write their path to the entity at once and
 * enlarge the size boxes to fit. OK validates the boxes, writes them back, registers the entity in
 * EnityLevel.All if its ID is absent, and hands the designer a new UCLevel. Cancel restores only
 * the two image paths.
 */
using AIO.Common;
using EvvoNor.Contract;
using EvvoNor.Enity;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using MahApps.Metro.Controls;
using System.ComponentModel.Composition;
using Orientation = EvvoNor.Enity.Orientation;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCLevelProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCLevelProperty : UserControl, IUCProperty
    {
        /// <summary>
        /// Entity under edit; only the two-argument constructor sets it, so a panel built without
        /// arguments has nothing to load.
        /// </summary>
        EnityLevel mEnity = null;
        /// <summary>
        /// Image paths as they stood when the panel was built, kept so Cancel can undo drops.
        /// </summary>
        string savedLevelImage;
        string savedBgImage;
        /// <summary>
        /// Owning window, looked up on Load; OK uses it to turn offsets back into absolute
        /// positions, so Load must have run before OK.
        /// </summary>
        EnityWindow mWin;
        /// <summary>
        /// Receives OnPropertyEidt when OK commits the edit.
        /// </summary>
        EventNotify notify;

        public UCLevelProperty()
        {
            InitializeComponent();
            this.Loaded += SliderPropery_Loaded;
        }

        /// <summary>
        /// The chained this() runs first and attaches the Loaded handler, so Load still fills the
        /// boxes for this constructor; the image snapshot is taken here, before any drop.
        /// </summary>
        public UCLevelProperty(EnityLevel level,EventNotify eventNotify)
            : this()
        {
            InitializeComponent();
            notify = eventNotify;
            mEnity = level;
            savedLevelImage = mEnity.LevelImage;
            savedBgImage = mEnity.BgImage;
        }

        private void SliderPropery_Loaded(object sender, RoutedEventArgs e)
        {
            // Positions are shown relative to the window, e.g. entity Left 250 in a window at Left
            // 100 shows 150.
            mWin = EnityWindow.GetWindowByID(mEnity.WindowID);
            txtLeft.Value = mEnity.Left - mWin.Left;
            txtTop.Value = mEnity.Top - mWin.Top;
            txtName.Text = mEnity.Name;
            txtMaxValue.Value = mEnity.MaxValue;
            txtMinValue.Value = mEnity.MinValue;
            txtVar.Text = mEnity.Variable;
            cbIsSyn.IsChecked = mEnity.isSyn;
            // Any orientation other than Horizontal selects index 1, which OK writes back as
            // Vertical.
            if (mEnity.Orientation == Orientation.Horizontal)
            {
                cbOri.SelectedIndex = 0;
            }
            else
            {
                cbOri.SelectedIndex = 1;
            }

            imgBackgroup.Visibility = System.Windows.Visibility.Visible;
            imgBackgroup.Source = ResourceHelper.GetImage(mEnity.BgImage);
            imgLevel.Visibility = System.Windows.Visibility.Visible;
            imgLevel.Source = ResourceHelper.GetImage(mEnity.LevelImage);
            txtWidth.Value = mEnity.Width;
            txtHeight.Value = mEnity.Height;
        }

        /// <summary>
        /// Accepts only an EnityIcon drop; other data is ignored. The icon path is written to the
        /// entity at once, before OK; Cancel puts the earlier one back.
        /// </summary>
        private void imgLevel_Drop(object sender, System.Windows.DragEventArgs e)
        {
            // The as-cast yields null for any other dragged type, so the drop does nothing.
            var enIcon = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            if (enIcon != null)
            {
                imgLevel.Visibility = System.Windows.Visibility.Visible;
                var btimg = ResourceHelper.GetImage(enIcon.Path);
                imgLevel.Source = btimg;
                mEnity.LevelImage = enIcon.Path;
                var imgWidth = Convert.ToInt32(btimg.PixelWidth);
                // Size only grows to fit the image: box width 80 and image 120 gives 120, image 60
                // keeps 80, and an empty box takes the image width.
                if (!txtWidth.Value.HasValue || imgWidth > txtWidth.Value.Value)
                {
                    txtWidth.Value = imgWidth;
                }
                var imgHeight = Convert.ToInt32(btimg.PixelHeight);
                if (!txtHeight.Value.HasValue || imgHeight > txtHeight.Value.Value)
                {
                    txtHeight.Value = imgHeight;
                }
            }
        }

        /// <summary>
        /// Works like the level-image drop but for the background; both drops feed the same size
        /// boxes, so after both the size covers the larger image in each direction.
        /// </summary>
        private void imgBackgroup_Drop(object sender, System.Windows.DragEventArgs e)
        {
            var enIcon = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            if (enIcon != null)
            {
                imgBackgroup.Visibility = System.Windows.Visibility.Visible;
                var btimg = ResourceHelper.GetImage(enIcon.Path);
                imgBackgroup.Source = btimg;
                mEnity.BgImage = enIcon.Path;
                var imgWidth = Convert.ToInt32(btimg.PixelWidth);
                if (!txtWidth.Value.HasValue || imgWidth > (int)txtWidth.Value.Value)
                {
                    txtWidth.Value = imgWidth;
                }
                var imgHeight = Convert.ToInt32(btimg.PixelHeight);
                if (!txtHeight.Value.HasValue || imgHeight > (int)txtHeight.Value.Value)
                {
                    txtHeight.Value = imgHeight;
                }
            }
        }


        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // An empty string means every check passed; otherwise each failing field appears on
            // its own line in one message box and nothing is written.
            string str = CheckAvailability();
            if (str != "")
            {
                MessageBox.Show(str);
                return;
            }

            mEnity.Name = txtName.Text;
            // CheckAvailability has already rejected empty boxes, so these nullable casts have
            // values; the offset is added back, e.g. 150 + window Left 100 = 250.
            mEnity.Left = (int)txtLeft.Value + mWin.Left;
            mEnity.Top = (int)txtTop.Value + mWin.Top;
            mEnity.Width = (int)txtWidth.Value;
            mEnity.Height = (int)txtHeight.Value;
            mEnity.MinValue = (int)txtMinValue.Value;
            mEnity.MaxValue = (int)txtMaxValue.Value;
            mEnity.Variable = txtVar.Text;
            mEnity.isSyn = (bool)cbIsSyn.IsChecked;
            if (cbOri.SelectedIndex == 0)
            {
                mEnity.Orientation = Orientation.Horizontal;
            }
            else
            {
                mEnity.Orientation = Orientation.Vertical;
            }

            // Membership is decided by ID, so an entity whose ID is already listed is not added a
            // second time.
            var isFind = false;
            foreach (var item in EnityLevel.All)
            {
                if (item.ID == mEnity.ID)
                {
                    isFind = true;
                    break;
                }
            }
            if (!isFind)
            {
                EnityLevel.All.Add(mEnity);
            }
            // The designer receives a fresh UCLevel built from the edited entity rather than a
            // reused control.
            notify.OnPropertyEidt(new UCLevel(mEnity), null);
            // The panel's Tag identifies which open panel to close.
            EventNotify.OnCloseUC(this.Tag);
        }

        /// <summary>
        /// Checks only that the name is non-blank and each number box holds a value; returns the
        /// joined messages, or "" when all are present.
        /// </summary>
        private string CheckAvailability()
        {
            StringBuilder sb = new StringBuilder();
            // Trimming makes a name of only spaces count as empty.
            if (txtName.Text.Trim().Length <= 0)
            {
                sb.Append("\n【名称】不能为空");
            }
            if (!txtLeft.Value.HasValue)
            {
                sb.Append("\n【左】格式不正确");
            }
            if (!txtTop.Value.HasValue)
            {
                sb.Append("\n【上】格式不正确");
            }
            if (!txtWidth.Value.HasValue)
            {
                sb.Append("\n【宽】格式不正确");
            }
            if (!txtHeight.Value.HasValue)
            {
                sb.Append("\n【高】格式不正确");
            }
            if (!txtMinValue.Value.HasValue)
            {
                sb.Append("\n【最小值】格式不正确");
            }
            if (!txtMaxValue.Value.HasValue)
            {
                sb.Append("\n【最大值】格式不正确");
            }
            return sb.ToString();
        }

        #region IUCProperty 成员

        public string GetUCName()
        {
            return "Level";
        }

        /// <summary>
        /// A null EnityObj means a new level is being placed: it is created at the given position
        /// and window and set Horizontal before the panel opens.
        /// </summary>
        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCLevelProperty(ucInfo.EnityObj as EnityLevel, ucInfo.Notify);
            }
            else
            {
                var ent= EnityLevel.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID);
                ent.Orientation = Orientation.Horizontal;
                return new UCLevelProperty(ent, ucInfo.Notify);
            }
        }

        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCLevel(enityInfo as EnityLevel);
        }

        #endregion

        /// <summary>
        /// Shows a dropped device on the target element by making it the DataContext; non-device
        /// data sets it to null, and nothing is written to the entity.
        /// </summary>
        private void Dev_Drop(object sender, DragEventArgs e)
        {
            (sender as FrameworkElement).DataContext =
                e.Data.GetData(typeof(EnityDevice));
        }

        /// <summary>
        /// Double-clicking the label clears the shown device.
        /// </summary>
        private void Dev_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (sender as Label).DataContext = null;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            mEnity.LevelImage = savedLevelImage;
            mEnity.BgImage = savedBgImage;
            EventNotify.OnCloseUC(this.Tag);
        }
    }
}

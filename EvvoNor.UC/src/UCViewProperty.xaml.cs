/*
 * Edits a view entity in a property panel. The constructor snapshots the entity's background icon,
 * width and height, then fills the fields from it. Dropping or clearing a background icon writes
 * to the entity at once. OK validates the fields, copies them into the entity, adds it to
 * EnityView.All if absent and raises the edit and close notifications. Cancel restores the
 * snapshot and closes. The MEF-exported instance built by the parameterless constructor acts as a
 * factory through GetUCProperty and GetUC.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCViewProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCViewProperty : System.Windows.Controls.UserControl, IUCProperty
    {
        EnityView info;
        /// <summary>
        /// These three fields are what the drop and clear handlers change directly, and Cancel
        /// restores them. Name, position, colour and group are written only by OK, so they need no
        /// snapshot.
        /// </summary>
        EnityIcon savedBackIconObj;
        int savedWidth;
        int savedHeight;

        /// <summary>
        /// This stays null on the parameterless-constructor instance, which only serves as a
        /// factory.
        /// </summary>
        EventNotify notify;

        public UCViewProperty()
        {
            InitializeComponent();
        }

        public UCViewProperty(EnityView enView, EventNotify eventNotify)
        {
            InitializeComponent();
            notify = eventNotify;
            this.info = enView;
            savedBackIconObj = info.BackIconObj;
            savedWidth = info.Width;
            savedHeight = info.Height;

            textHeight.Value = info.Height;
            textLeft.Value = info.Left;
            textTop.Value = info.Top;
            txtWid.Value = info.Width;
            // Without an icon, the image and delete button keep their XAML defaults.
            if (info.BackIconObj != null)
            {
                imgBackgroup.Visibility = Visibility.Visible;
                imgBackgroup.Source = AIO.Common.ResourceHelper.GetImage(info.BackIcon);
                gridDelBackgroup.Visibility = Visibility.Visible;
            }
            // The picker shows the brush's colour, so the brush is cast to SolidColorBrush.
            if (info.Brackgroup != null)
                bgColor.SelectedColor = ((SolidColorBrush)info.Brackgroup).Color;
            //窗口名称
            textName.Text = info.Name;
            textGroup.Text = info.GroupNumber;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // CheckAvailability returns an empty string only when every check passes. Otherwise it
            // holds one line per failure.
            string checkRst = CheckAvailability();
            if (checkRst != "")
            {
                MessageBox.Show(checkRst);
                return;
            }
            info.Name = textName.Text;
            // The .Value.Value accesses rely on CheckAvailability having confirmed HasValue on
            // each of these fields.
            info.Top = (int)textTop.Value.Value;
            info.Left = (int)textLeft.Value.Value;
            info.Width = (int)txtWid.Value.Value;
            info.Height = (int)textHeight.Value.Value;
            info.GroupNumber = textGroup.Text;
            // With no colour picked, the entity keeps its previous brush.
            if (bgColor.SelectedColor.HasValue)
            {
                info.Brackgroup = new SolidColorBrush(bgColor.SelectedColor.Value);
            }

            bool isHave = false;
            // This scan compares with == so that editing an existing view does not add it to
            // EnityView.All a second time. It keeps looping after a match.
            foreach (var item in EnityView.All)//判断视图是否已经存在
            {
                if (item == info)
                {
                    isHave = true;
                }
            }
            if (isHave == false)
            {
                EnityView.All.Add(info);
            }
            // A new UCView wraps the edited entity and goes to OnPropertyEidt. OnCloseUC then
            // closes the panel identified by Tag.
            var view = new UCView(info);
            notify.OnPropertyEidt(view, null);
            EventNotify.OnCloseUC(Tag);
        }
        /// <summary>
        /// 取消事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            info.BackIconObj = savedBackIconObj;
            info.Width = savedWidth;
            info.Height = savedHeight;
            EventNotify.OnCloseUC(Tag);
        }

        #region IUCProperty 成员

        public string GetUCName()
        {
            return "View";
        }

        /// <summary>
        /// An existing entity is edited in place. Otherwise a new view is created at the UCObject's
        /// Left/Top point and tied to its window ID.
        /// </summary>
        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCViewProperty(ucInfo.EnityObj as EnityView, ucInfo.Notify);
            }
            else
            {
                EnityView info = EnityView.GetNewInstance(new Point(ucInfo.Left, ucInfo.Top));
                info.WindowID = ucInfo.WinID;
                return new UCViewProperty(info, ucInfo.Notify);
            }
        }

        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCView(enityInfo as EnityView);
        }

        #endregion
        /// <summary>
        /// 判断数据的合法性
        /// </summary>
        /// <returns></returns>
        private string CheckAvailability()
        {
            // Failures are appended rather than returned early, so one message box lists every
            // problem.
            StringBuilder sbrMsg = new StringBuilder();
            if (textName.Text.Trim().Length <= 0)
            {
                sbrMsg.Append("\n【名称】不能为空");
            }
            if (!textLeft.Value.HasValue)
            {
                sbrMsg.Append("\n【左】格式不正确");
            }
            if (!textTop.Value.HasValue)
            {
                sbrMsg.Append("\n【上】格式不正确");
            }
            if (!txtWid.Value.HasValue)
            {
                sbrMsg.Append("\n【宽】格式不正确");
            }
            if (!textHeight.Value.HasValue)
            {
                sbrMsg.Append("\n【高】格式不正确");
            }
            return sbrMsg.ToString();
        }

        /// <summary>
        /// Only an EnityIcon payload is accepted, and other drops are ignored. The view is resized
        /// to the image's pixel size, so an 800×600 image makes the view 800 wide and 600 high. The
        /// width and height fields are updated to match.
        /// </summary>
        private void imgBackgroup_Drop(object sender, DragEventArgs e)
        {
            EnityIcon icon = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            if (icon != null)
            {
                var img = AIO.Common.ResourceHelper.GetImage(icon.Path);
                imgBackgroup.Source = img;
                imgBackgroup.Visibility = Visibility.Visible;

                info.BackIconObj = icon;

                info.Width = Convert.ToInt32(img.PixelWidth);
                info.Height = Convert.ToInt32(img.PixelHeight);

                txtWid.Value = info.Width;
                textHeight.Value = info.Height;
                gridDelBackgroup.Visibility = Visibility.Visible;

            }
        }

        /// <summary>
        /// Clearing removes only the icon. Width and height from an earlier drop remain, and UCView
        /// falls back to the background colour.
        /// </summary>
        private void GridDelBackgroup_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            imgBackgroup.Visibility = Visibility.Hidden;
            imgBackgroup.Source = null;
            info.BackIconObj = null;

            gridDelBackgroup.Visibility = Visibility.Collapsed;
        }
    }
}

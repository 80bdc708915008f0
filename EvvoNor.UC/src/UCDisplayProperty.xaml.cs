/*
 * Edits one EnityDisplay. The Loaded handler fills the form from the entity and shows its position
 * relative to its window. The OK handler validates the form, writes the values back as absolute
 * coordinates, adds a new entity to EnityDisplay.All, raises a property-edit notification and
 * closes the panel by its Tag. The parameterless instance exported through MEF acts as a factory
 * for these panels and for UCDisplay views.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCDisplayProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCDisplayProperty : UserControl, IUCProperty
    {
        private EnityDisplay tv;
        private EnityWindow win;
        private EventNotify notify;

        public UCDisplayProperty()
        {
            InitializeComponent();
        }

        public UCDisplayProperty(EnityDisplay tvInfo, EventNotify eventNotify)
        {
            InitializeComponent();
            tv = tvInfo;
            notify = eventNotify;
            this.Loaded += UCDisplayProperty_Loaded;
        }

        void UCDisplayProperty_Loaded(object sender, RoutedEventArgs e)
        {
            // The window is looked up here rather than in the constructor, and btnOk_Click reuses
            // it to turn relative form values back into absolute ones, so OK depends on the panel
            // having loaded first.
            win = EnityWindow.GetWindowByID(tv.WindowID);
            // Background must be a SolidColorBrush or the cast throws; a null one leaves the
            // picker unset.
            if (tv.Background != null)
                bgColor.SelectedColor = ((SolidColorBrush)tv.Background).Color;
            textName.Text = tv.Name;
            txt_encoder.Text = tv.Encoder;

            // Positions are shown relative to the window: an entity at Left 500 in a window at
            // Left 200 shows 300.
            txtLeft.Value = tv.Left - win.Left;
            txtTop.Value = tv.Top - win.Top;
            txtWidth.Value = tv.Width;
            txtHeight.Value = tv.Height;
            txt_Rtsp.Text = tv.Rtsp;
            txt_MainRtsp.Text = tv.MainUrl;
            checK_DefShow.IsChecked = tv.DefaultShow;
            txtDevCode.Text = tv.DevCode;
            txtChn.Text = tv.Chn;

            // Rows 4 to 7 of the grid are collapsed to zero height, and the control is shrunk by
            // 100 to match.
            gdRoot.RowDefinitions[4].Height = new GridLength(0);
            gdRoot.RowDefinitions[5].Height = new GridLength(0);
            gdRoot.RowDefinitions[6].Height = new GridLength(0);
            gdRoot.RowDefinitions[7].Height = new GridLength(0);
            this.Height -= 100;
        }


        /// <summary>
        /// 通道编码显示
        /// </summary>
        public bool ShowChn 
        {
            // This always returns false, so CheckAvailability never requires a channel number.
            get { return false; }
        }

        public bool IsDanaCloud 
        {
            get { return true; }
        }

        #region IUCProperty 成员

        /// <summary>
        /// A non-null EnityObj is edited as it is, and the as cast gives null for any other type.
        /// Otherwise a new entity is created at ucInfo.Left and Top in window WinID.
        /// </summary>
        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
                return new UCDisplayProperty(ucInfo.EnityObj as EnityDisplay, ucInfo.Notify);
            else
                return new UCDisplayProperty(EnityDisplay.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
        }

        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCDisplay(enityInfo as EnityDisplay);
        }

        public string GetUCName()
        {
            return "Screen";
        }

        #endregion


        #region 动作方法

        /// <summary>
        /// 检查数据可用性
        /// </summary>
        /// <returns></returns>
        private string CheckAvailability()
        {
            // Returns an empty string when the form is valid. Each failed check appends its own
            // newline-led line, so an empty name plus a missing width yields two lines.
            StringBuilder message = new StringBuilder();
            if (textName.Text.Trim().Length < 1)
                message.Append("\n【名称】不能为空");

            bool left = txtLeft.Value.HasValue;
            bool top = txtTop.Value.HasValue;
            bool width = txtWidth.Value.HasValue;
            bool height = txtHeight.Value.HasValue;
            if (!left)
                message.Append("\n【左】格式不正确");

            if (!top)
                message.Append("\n【上】格式不正确");

            if (!width)
                message.Append("\n【宽】格式不正确");

            if (!height)
                message.Append("\n【高】格式不正确");
            if (ShowChn && string.IsNullOrEmpty(txtChn.Text))
                message.Append("\n通道号不能为空");
            return message.ToString();
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            string message = CheckAvailability();
            // Any non-empty message blocks saving, and nothing on the entity changes.
            if (!string.Empty.Equals(message))
            {
                MessageBox.Show(message);
                return;
            }

            if (bgColor.SelectedColor.HasValue)
                tv.Background = new SolidColorBrush(bgColor.SelectedColor.Value);

            tv.Name = textName.Text;
            tv.DefaultShow = checK_DefShow.IsChecked == true;
            tv.Encoder = txt_encoder.Text;
            tv.Rtsp = txt_Rtsp.Text.Trim();
            // Adds the window offset back, and the cast to int drops any fraction: 300 in a window
            // at Left 200 stores 500.
            tv.Left = (int)txtLeft.Value.Value + win.Left;
            tv.Height = (int)txtHeight.Value.Value;
            tv.Width = (int)txtWidth.Value.Value;
            tv.Top = (int)txtTop.Value.Value + win.Top;
            tv.MainUrl = txt_MainRtsp.Text.Trim();
            tv.DevCode = txtDevCode.Text.Trim();
            tv.Chn = txtChn.Text;
            bool isAdd = false;
            // An existing entity is already in All, so only a newly created one is added and
            // repeated edits never duplicate it.
            foreach (var item in EnityDisplay.All)
            {
                if (item == tv)
                    isAdd = true;
            }
            if (!isAdd)
                EnityDisplay.All.Add(tv);
            notify.OnPropertyEidt(new UCDisplay(tv), null);

            EventNotify.OnCloseUC(Tag);
        }
        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            EventNotify.OnCloseUC(Tag);
        }
        #endregion
    }
}

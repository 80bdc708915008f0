/*
 * Edits a record-video entity in a property panel and serves as the designer's factory for that
 * item type. The constructor keeps the entity, its notifier and its window, and it saves the
 * entity's binding so Cancel can restore it. Loaded fills the fields, with positions relative to
 * the window, and shows the bound device. Unlike the channel panel, dropping or clearing a device
 * writes the entity's Binding at once. OK first runs CheckAvailability and shows every problem in
 * one message box; if there are none, it writes the fields back, adds the entity to
 * EnityRecordVideo.All when missing, notifies with a fresh view and closes through Tag.
 */
namespace EvvoNor.UC
{
    using EvvoNor.Contract;
    using EvvoNor.Enity;
    using System;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    [Export(typeof(IUCProperty))]
    public partial class UCRecordVideProperty : UserControl,IUCProperty
    {
        private EnityRecordVideo mEnity;
        private string savedBinding;
        private EventNotify mNotify;
        private EnityWindow mWin;

        /// <summary>
        /// Sets no entity and attaches no Loaded handler, so this instance serves only the factory
        /// methods.
        /// </summary>
        public UCRecordVideProperty()
        {
            InitializeComponent();
        }
        public UCRecordVideProperty(EnityRecordVideo data, EventNotify eventNotify)
            : this()
        {
            mEnity = data;
            // Snapshot of the binding as it was when the panel opened; btnCancel_Click writes it
            // back.
            savedBinding = mEnity.Binding;
            mNotify = eventNotify;
            mWin = EnityWindow.GetWindowByID(mEnity.WindowID);

            Loaded += UCRecordVideProperty_Loaded;
        }

        private void UCRecordVideProperty_Loaded(object sender, RoutedEventArgs e)
        {
            //初始化属性
            textName.Text = mEnity.Name;
            // Relative to the window: an entity at Top 250 in a window at Top 50 shows 200.
            textLeft.Value = mEnity.Left - mWin.Left;
            textTop.Value = mEnity.Top - mWin.Top;
            textWidth.Value = mEnity.Width;
            textHeight.Value = mEnity.Height;
            txt_SavePath.Text = mEnity.SavePath;
            if (!string.IsNullOrEmpty(mEnity.Background))
            {
                bgColor.SelectedColor = (Color)ColorConverter.ConvertFromString(mEnity.Background);
            }
            if (!string.IsNullOrEmpty(mEnity.Binding))
            {
                // When no device matches the stored code, the area stays empty and Binding is left
                // as it is.
                EnityDevice device = EnityDevice.All.FirstOrDefault(d => d.Code == mEnity.Binding);
                if (device != null)
                    dev.DataContext = device;
            }

        }

        #region IUCProperty 成员

        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCRecordVideo(enityInfo as EnityRecordVideo);
        }

        public string GetUCName()
        {
            return "RecordVideo";
        }

        public object GetUCProperty(UCObject ucInfo)
        {
            // An existing entity is edited in place; otherwise a new one is placed at the point
            // given for window WinID.
            if (ucInfo.EnityObj != null)
                return new UCRecordVideProperty(ucInfo.EnityObj as EnityRecordVideo, ucInfo.Notify);
            else
                return new UCRecordVideProperty(EnityRecordVideo.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
        }

        #endregion IUCProperty 成员

        #region EVENT

        /// <summary>
        /// 双击清空数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Dev_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            dev.DataContext = null;
            // Writes the entity directly, so the change shows before OK; only Cancel undoes it.
            mEnity.Binding = string.Empty;
        }

        private void Dev_Drop(object sender, DragEventArgs e)
        {
            // Anything other than an EnityDevice becomes null and is ignored.
            EnityDevice device = e.Data.GetData(typeof(EnityDevice)) as EnityDevice;
            if (device != null)
            {
                dev.DataContext = device;
                mEnity.Binding = device.Code;
            }
        }

        #endregion

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // An empty string means every check passed; otherwise each problem is on its own line.
            string error = CheckAvailability();
            if (error != "")
            {
                MessageBox.Show(error);
                return;
            }
            mEnity.Name = textName.Text;
            // The .Value reads rely on CheckAvailability having rejected empty numeric fields. The
            // cast drops fractions and the window offset restores the absolute position.
            mEnity.Left = (int)textLeft.Value.Value + mWin.Left;
            mEnity.Height = (int)textHeight.Value.Value;
            mEnity.Width = (int)textWidth.Value.Value;
            mEnity.Top = (int)textTop.Value.Value + mWin.Top;
            // The path is stored exactly as typed; only null is rejected, so an empty path passes.
            mEnity.SavePath = txt_SavePath.Text;
            if (bgColor.SelectedColor.HasValue)
            {
                // With no colour selected, Background keeps its previous value.
                mEnity.Background = new SolidColorBrush(bgColor.SelectedColor.Value).ToString();
            }

            bool isHaved = false;
            // Checks every entry with == so that an entity is added to the list only once.
            foreach (EnityRecordVideo win in EnityRecordVideo.All)
            {
                if (win == mEnity)
                    isHaved = true;
            }
            if (!isHaved)
            {
                EnityRecordVideo.All.Add(mEnity);
            }
            // The notifier gets a new view wrapping the updated entity, and then the panel closes.
            mNotify.OnPropertyEidt(new UCRecordVideo(mEnity), null);

            EventNotify.OnCloseUC(Tag);
        }
        private string CheckAvailability() 
        {
            System.Text.StringBuilder sb=new System.Text.StringBuilder();
            // Trimming makes a name of only spaces count as empty.
            if (textName.Text.Trim().Length < 1)
            {
                // Each message starts with a newline, so the joined text lists one problem per
                // line.
                sb.Append("\n【名称】不能为空");
            }
            if (textLeft.Value == null)
            {
                sb.Append("\n【左】格式不正确");
            }
            if (textTop.Value == null)
            {
                sb.Append("\n【上】格式不正确");
            }
            if (textWidth.Value == null)
            {
                sb.Append("\n【宽】格式不正确");
            }
            if (textHeight.Value == null)
            {
                sb.Append("\n【高】格式不正确");
            }
            if (txt_SavePath.Text==null)
            {
                sb.Append("\n【路径】格式不正确");
            }
            // Returns "" when nothing was appended, which is the value btnOk_Click tests for.
            return sb.ToString();
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            mEnity.Binding = savedBinding;
            EventNotify.OnCloseUC(Tag);
        }
    }
}

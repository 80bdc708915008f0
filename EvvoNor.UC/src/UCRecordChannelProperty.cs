/*
 * Edits a record-channel entity in a property panel and also acts as the factory the designer uses
 * for this item type. The constructor keeps the entity, its notifier and the window the entity
 * belongs to. Loaded fills the fields, with positions shown relative to that window, and looks up
 * the bound device by its code. Dropping a device or double-clicking the device area changes only
 * the pending code in mBinding. OK writes everything back, adds the entity to
 * EnityRecordChannel.All when it is not already there, notifies with a fresh view and closes the
 * panel through Tag; Cancel only closes it.
 */
namespace EvvoNor.UC
{
    using EvvoNor.Contract;
    using EvvoNor.Enity;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    [Export(typeof(IUCProperty))]
    public partial class UCRecordChannelProperty : UserControl,IUCProperty
    {
        private EnityRecordChannel mEnity;
        private EventNotify mNotify;
        private EnityWindow mWin;
        /// <summary>
        /// Pending device code. It starts as the entity's binding and changes on drop or
        /// double-click, but it reaches the entity only in btnOk_Click, so Cancel discards those
        /// changes.
        /// </summary>
        private string mBinding;

        /// <summary>
        /// Leaves every field null and attaches no Loaded handler, so an instance built this way is
        /// good only for the factory methods below.
        /// </summary>
        public UCRecordChannelProperty()
        {
            InitializeComponent();
        }
        public UCRecordChannelProperty(EnityRecordChannel data, EventNotify eventNotify)
            : this()
        {
            mEnity = data;
            mNotify = eventNotify;
            mBinding = mEnity.Binding;
            // Looked up once here; Loaded subtracts and btnOk_Click adds this window's Left and
            // Top.
            mWin = EnityWindow.GetWindowByID(mEnity.WindowID);

            Loaded += UCRecordChannelProperty_Loaded;
        }

        private void UCRecordChannelProperty_Loaded(object sender, RoutedEventArgs e)
        {
            //初始化属性
            textName.Text = mEnity.Name;
            // Shown relative to the window: an entity at Left 300 in a window at Left 100 shows
            // 200.
            textLeft.Value = mEnity.Left - mWin.Left;
            textTop.Value = mEnity.Top - mWin.Top;
            textWidth.Value = mEnity.Width;
            textHeight.Value = mEnity.Height;
            textFontSize.Value = mEnity.FontSize;
            if (!string.IsNullOrEmpty(mEnity.Background))
            {
                // Reads the colour string that btnOk_Click stores from a SolidColorBrush.
                bgColor.SelectedColor = (Color)ColorConverter.ConvertFromString(mEnity.Background);
            }
            if (!string.IsNullOrEmpty(mEnity.Binding))
            {
                // Takes the first device with a matching code. If none matches, the area stays
                // empty but mBinding keeps the code, so OK writes it back unchanged.
                EnityDevice device = EnityDevice.All.FirstOrDefault(d => d.Code == mEnity.Binding);
                if (device != null)
                    dev.DataContext = device;
            }

        }

        #region IUCProperty 成员

        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCRecordChannel(enityInfo as EnityRecordChannel);
        }

        public string GetUCName()
        {
            return "RecordChannel";
        }

        public object GetUCProperty(UCObject ucInfo)
        {
            // An existing entity is edited in place; otherwise a new one is created at the given
            // point in window WinID.
            if (ucInfo.EnityObj != null)
                return new UCRecordChannelProperty(ucInfo.EnityObj as EnityRecordChannel, ucInfo.Notify);
            else
                return new UCRecordChannelProperty(EnityRecordChannel.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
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
            // Only the pending binding is cleared; the entity keeps its old code until OK.
            dev.DataContext = null;
            mBinding = string.Empty;
        }

        private void Dev_Drop(object sender, DragEventArgs e)
        {
            // Data that is not an EnityDevice gives null here, and the drop is ignored.
            EnityDevice device = e.Data.GetData(typeof(EnityDevice)) as EnityDevice;
            if (device != null)
            {
                dev.DataContext = device;
                mBinding = device.Code;
            }
        }

        #endregion

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Returns without any message when a numeric field is empty, so the panel simply stays
            // open.
            if (!textLeft.Value.HasValue || !textTop.Value.HasValue || !textWidth.Value.HasValue
                || !textHeight.Value.HasValue || !textFontSize.Value.HasValue)
            {
                return;
            }
            mEnity.Name = textName.Text;
            mEnity.Binding = mBinding;
            // The window offset is added back to store an absolute position. Each numeric field
            // holds a value here, and the cast drops any fraction, so 12.7 becomes 12.
            mEnity.Left = (int)textLeft.Value.Value + mWin.Left;
            mEnity.Height = (int)textHeight.Value.Value;
            mEnity.Width = (int)textWidth.Value.Value;
            mEnity.Top = (int)textTop.Value.Value + mWin.Top;
            mEnity.FontSize = (int)textFontSize.Value.Value;
            if (bgColor.SelectedColor.HasValue)
            {
                // The brush's string form is what ColorConverter parses in Loaded. With no colour
                // selected, the old Background is kept.
                mEnity.Background = new SolidColorBrush(bgColor.SelectedColor.Value).ToString();
            }

            // Compares with == against every entry, so a newly created entity is added on its
            // first OK and not again on later ones.
            bool isHaved = false;
            foreach (EnityRecordChannel win in EnityRecordChannel.All)
            {
                if (win == mEnity)
                    isHaved = true;
            }
            if (!isHaved)
            {
                EnityRecordChannel.All.Add(mEnity);
            }
            // A new view is built around the updated entity and handed to the notifier before the
            // panel closes.
            mNotify.OnPropertyEidt(new UCRecordChannel(mEnity), null);

            EventNotify.OnCloseUC(Tag);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            EventNotify.OnCloseUC(Tag);
        }
    }
}

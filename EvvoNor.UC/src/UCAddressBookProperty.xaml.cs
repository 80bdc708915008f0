/*
 * Edits an address-book entity in a designer property panel and, exported through MEF as
 * IUCProperty, also builds the address-book designer control and new panels. Position is shown
 * relative to the owning window but stored as absolute, so the window looked up in the constructor
 * is used when loading and saving. A device binding is set by dropping a device and cleared by
 * double-clicking. OK writes the fields, adds a new entity to the shared list and hands the
 * designer a rebuilt control, while Cancel only restores the binding.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using EvvoNor.Contract;
using EvvoNor.Enity;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCAddressBookProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCAddressBookProperty : UserControl, IUCProperty
    {
        private EnityAddressBook mEnity;
        private string savedBinding;
        private EventNotify mNotify;
        private EnityWindow mWin;
        /// <summary>
        /// MEF creates the exported instance through this constructor; its fields stay null, so
        /// that instance serves only as a factory through GetUC, GetUCName and GetUCProperty.
        /// </summary>
        public UCAddressBookProperty()
        {
            InitializeComponent();
        }
        public UCAddressBookProperty(EnityAddressBook data, EventNotify eventNotify)
        {
            InitializeComponent();
            this.mEnity = data;
            // Taken before any drop or double-click changes the entity, so Cancel can put it back.
            savedBinding = mEnity.Binding;
            this.mNotify = eventNotify;
            this.mWin = EnityWindow.GetWindowByID(this.mEnity.WindowID);
            this.Loaded += UCDialProperty_Loaded;
        }

        private void UCDialProperty_Loaded(object sender, RoutedEventArgs e)
        {

            if (!string.IsNullOrEmpty(mEnity.Background))
            {
                bgColor.SelectedColor = (Color)ColorConverter.ConvertFromString(mEnity.Background);

            }
            this.textName.Text = this.mEnity.Name;
            // Shown relative to the window: an entity at Left 150 in a window at Left 100 shows
            // 50.
            this.textLeft.Value = this.mEnity.Left - this.mWin.Left;
            this.textTop.Value = this.mEnity.Top - this.mWin.Top;
            this.textWidth.Value = this.mEnity.Width;
            this.textHeight.Value = this.mEnity.Height;
            if (!string.IsNullOrEmpty(this.mEnity.Binding))
            {
                // Binding holds a device Code; if no device in EnityDevice.All matches, the device
                // box stays empty but Binding is kept.
                EnityDevice dev = EnityDevice.All.FirstOrDefault(d => d.Code == mEnity.Binding);
                if (dev != null)
                {
                    this.dev.DataContext = dev;
                }
            }
        }

        /// <summary>
        /// Writes back to the entity; nothing is saved while any position or size field is empty.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (!this.textLeft.Value.HasValue || !this.textTop.Value.HasValue
                || !this.textWidth.Value.HasValue || !this.textHeight.Value.HasValue)
            {
                return;
            }
            this.mEnity.Name = this.textName.Text;
            // Turns the relative value back into an absolute one: entering 50 in a window at Left
            // 100 stores 150. The int cast drops any fraction, so 50.7 becomes 50.
            this.mEnity.Left = (int)this.textLeft.Value.Value + this.mWin.Left;
            this.mEnity.Height = (int)this.textHeight.Value.Value;
            this.mEnity.Width = (int)this.textWidth.Value.Value;
            this.mEnity.Top = (int)this.textTop.Value.Value+this.mWin.Top;
            if (bgColor.SelectedColor.HasValue)
            {
                // Stored as the brush's colour text, which ColorConverter reads back on load; with
                // no colour picked, the previous Background is kept.
                this.mEnity.Background = new SolidColorBrush(bgColor.SelectedColor.Value).ToString();
            }
            // A newly created entity is added to the shared list only once, and an edited one that
            // is already there is not added twice.
            bool inWin = false;
            foreach (var info in EnityAddressBook.All)
            {
                if (info == mEnity)
                {
                    inWin = true;
                }
            }
            if (!inWin)
            {
                EnityAddressBook.All.Add(mEnity);
            }
            // A fresh UCAddressBook built from the updated entity is handed to the designer.
            this.mNotify.OnPropertyEidt(new UCAddressBook(this.mEnity), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            mEnity.Binding = savedBinding;
            EventNotify.OnCloseUC(this.Tag);
        }

        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCAddressBook(enityInfo as EnityAddressBook);
        }

        public string GetUCName()
        {
            return "AddressBook";
        }

        /// <summary>
        /// An existing entity is edited in place; otherwise a new one is made at the given position
        /// in the given window, and it joins EnityAddressBook.All only if OK is pressed.
        /// </summary>
        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCAddressBookProperty(ucInfo.EnityObj as EnityAddressBook, ucInfo.Notify);
            }
            else
            {
                return new UCAddressBookProperty(EnityAddressBook.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
            }
        }

        private void Dev_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Clears both the shown device and the binding; Cancel can still restore the binding.
            this.dev.DataContext = null;
            this.mEnity.Binding = string.Empty;
        }

        private void Dev_Drop(object sender, DragEventArgs e)
        {
            // Only EnityDevice drag data is taken; any other dropped data leaves the binding
            // unchanged.
            EnityDevice dev = e.Data.GetData(typeof(EnityDevice)) as EnityDevice;
            if (dev != null)
            {
                this.dev.DataContext = dev;
                this.mEnity.Binding = dev.Code;
            }
        }
    }
}

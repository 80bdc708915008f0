/*
 * A MEF-exported property panel for a dial element. When the panel loads it fills its fields from
 * an EnityDial. The user can bind a device by dragging one onto the panel and clear it by
 * double-clicking. On OK it writes the fields back, adds the entity to EnityDial.All if it is not
 * already there, and sends the designer a fresh UCDial before closing. Positions are shown
 * relative to the owning window and stored as absolute values.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using Microsoft.Win32;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCDialProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCDialProperty : UserControl, IUCProperty
    {
        /// <summary>
        /// The entity being edited; it is shared with the caller, so every write here changes it
        /// directly.
        /// </summary>
        private EnityDial mEnity;
        /// <summary>
        /// The binding captured at construction, so Cancel can undo drops and double-click clears.
        /// </summary>
        private string savedBinding;
        private EventNotify mNotify;
        /// <summary>
        /// The owning window, whose Left and Top turn absolute positions into window-relative ones
        /// and back.
        /// </summary>
        private EnityWindow mWin;
        /// <summary>
        /// Leaves the entity null and hooks no Loaded handler, so an instance built this way only
        /// serves GetUC, GetUCName and GetUCProperty.
        /// </summary>
        public UCDialProperty()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// 创建属性
        /// </summary>
        /// <param name="data"></param>
        public UCDialProperty(EnityDial data, EventNotify eventNotify)
        {
            this.InitializeComponent();
            mEnity = data;
            savedBinding = mEnity.Binding;
            mNotify = eventNotify;
            mWin = EnityWindow.GetWindowByID(mEnity.WindowID);
            // Fields are filled on Loaded, after the named controls exist and the panel is shown.
            this.Loaded += UCDialProperty_Loaded;
        }
        void UCDialProperty_Loaded(object sender, RoutedEventArgs e)
        {
            // Background is stored as a colour string. When it is empty or still the entity's
            // default image path, the picker keeps its own default.
            if (!string.IsNullOrEmpty(mEnity.Background) && mEnity.Background.StartsWith("#"))
            {
                bgColor.SelectedColor = (Color)ColorConverter.ConvertFromString(mEnity.Background);
            }
            textName.Text = mEnity.Name;
            // A dial at absolute Left 350 in a window at Left 100 shows 250.
            textLeft.Value = (mEnity.Left - mWin.Left);
            textTop.Value = (mEnity.Top - mWin.Top);
            textWidth.Value = mEnity.Width;
            textHeight.Value = mEnity.Height;
            if (!string.IsNullOrEmpty(mEnity.Binding))
            {
                // Binding holds a device Code; if no device matches, the slot stays empty but
                // Binding itself is kept.
                EnityDevice device = EnityDevice.All.FirstOrDefault(d => d.Code == mEnity.Binding);
                if (device!=null)
                {
                    dev.DataContext = device;
                }
            }
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Any empty numeric box makes OK do nothing: nothing is written and the panel stays
            // open.
            if (!textLeft.Value.HasValue || !textTop.Value.HasValue || !textWidth.Value.HasValue
                || !textHeight.Value.HasValue)
            {
                return;
            }
            mEnity.Name = textName.Text;
            // The cast truncates: 250.7 typed in a window at Left 100 stores 350.
            mEnity.Left = (int)textLeft.Value + mWin.Left;
            mEnity.Height = (int)textHeight.Value;
            mEnity.Width = (int)textWidth.Value;
            mEnity.Top = (int)textTop.Value + mWin.Top;
            if (bgColor.SelectedColor != null)
            {
                // A SolidColorBrush's ToString gives a "#AARRGGBB" string, which the "#" check in
                // Loaded reads back.
                mEnity.Background = new SolidColorBrush(bgColor.SelectedColor.Value).ToString();
            }
            bool blCheck = false;
            // Reference comparison, so a newly created entity is added once and an edited one is
            // not added again.
            foreach(EnityDial dial in EnityDial.All)
            {
                if (dial==mEnity)
                {
                    blCheck = true;
                }
            }
            if (!blCheck)
            {
                EnityDial.All.Add(mEnity);
            }
            // A new UCDial built from the updated entity replaces the designer's view of it.
            mNotify.OnPropertyEidt(new UCDial(mEnity), null);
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
            return new UCDial(enityInfo as EnityDial);
        }

        public string GetUCName()
        {
            return "Dial";
        }

        /// <summary>
        /// An existing entity is edited in place; otherwise a new dial is created at the clicked
        /// point in the given window.
        /// </summary>
        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCDialProperty(ucInfo.EnityObj as EnityDial, ucInfo.Notify);
            }
            else
            {
                return new UCDialProperty(EnityDial.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
            }
        }

        /// <summary>
        /// Clears the binding on the entity at once; Cancel restores it.
        /// </summary>
        private void Dev_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            dev.DataContext = null;
            mEnity.Binding = string.Empty;
        }

        private void Dev_Drop(object sender, DragEventArgs e)
        {
            // Only an EnityDevice payload is accepted; other dropped data is ignored.
            EnityDevice device = e.Data.GetData(typeof(EnityDevice)) as EnityDevice;
            if (device != null)
            {
                dev.DataContext = device;
                mEnity.Binding = device.Code;
            }
        }
    }
}

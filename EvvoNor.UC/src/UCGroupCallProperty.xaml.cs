/*
 * Editor panel for a group-call entity's name, position, size, background color and device
 * binding. Fields are filled from the entity when the panel loads, and the entity is changed on OK
 * only if all four number fields hold values. On OK a new entity is also registered in
 * EnityGroupCall.All, and the designer gets a fresh UCGroupCall. The device binding is written at
 * once by drop or double-click and restored from savedBinding on Cancel.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCGroupCallProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCGroupCallProperty : UserControl, IUCProperty
    {
        EnityGroupCall mEnity;
        /// <summary>
        /// Binding captured at construction, restored by Cancel.
        /// </summary>
        string savedBinding;
        EventNotify mNotify;
        EnityWindow mWin;

        public UCGroupCallProperty()
        {
            InitializeComponent();
        }

        public UCGroupCallProperty(EnityGroupCall data, EventNotify eventNotify)
        {
            InitializeComponent();
            this.mEnity = data;
            savedBinding = mEnity.Binding;
            this.mNotify = eventNotify;
            this.mWin = EnityWindow.GetWindowByID(mEnity.WindowID);
            Loaded += UCGroupCallProperty_Loaded;
        }

        void UCGroupCallProperty_Loaded(object sender, RoutedEventArgs e)
        {
            textName.Text = mEnity.Name;
            // Position is shown relative to the parent window, so an entity Top of 220 in a window
            // at Top 200 shows as 20.
            textLeft.Value = mEnity.Left - mWin.Left;
            textTop.Value = mEnity.Top - mWin.Top;
            textWidth.Value = mEnity.Width;
            textHeight.Value = mEnity.Height;
            if (!string.IsNullOrEmpty(mEnity.Background))
            {
                // The stored string is parsed back with ColorConverter, so it must be a value the
                // converter accepts.
                this.bgColor.SelectedColor =(Color)ColorConverter.ConvertFromString(mEnity.Background);
            }
            if (!string.IsNullOrEmpty(mEnity.Binding))
            {
                EnityDevice dev1 = EnityDevice.All.FirstOrDefault(d => d.Code == mEnity.Binding);
                if (dev1 != null)
                {
                    dev.DataContext = dev1;
                }
            }
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // If any position or size field is empty, nothing is saved and the panel stays open.
            if (!textLeft.Value.HasValue || !textTop.Value.HasValue || !textWidth.Value.HasValue || !textHeight.Value.HasValue)
            {
                return;
            }
            mEnity.Name = textName.Text;
            // The window offset is added back, so entering 20 in a window at Left 200 saves Left
            // 220.
            mEnity.Left = (int)textLeft.Value.Value + mWin.Left;
            mEnity.Height = (int)textHeight.Value.Value;
            mEnity.Width = (int)textWidth.Value.Value;
            mEnity.Top = (int)textTop.Value.Value + mWin.Top;
            if (this.bgColor.SelectedColor != null)
            {
                // A brush's ToString gives the color as a string such as "#FFFF0000", which
                // UCGroupCall and the Loaded handler parse back.
                mEnity.Background = new SolidColorBrush(this.bgColor.SelectedColor.Value).ToString();
            }

            // A newly created entity joins the shared All list on its first OK; one already in the
            // list is not added again.
            bool bExsit = false;
            foreach (EnityGroupCall item in EnityGroupCall.All)
            {
                if (item == mEnity)
                {
                    bExsit = true;
                }
            }
            if (!bExsit)
            {
                EnityGroupCall.All.Add(mEnity);
            }
            // The designer receives a rebuilt control for the edited entity before the panel
            // closes.
            mNotify.OnPropertyEidt(new UCGroupCall(mEnity), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            mEnity.Binding = savedBinding;
            EventNotify.OnCloseUC(this.Tag);
        }


        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCGroupCall(enityInfo as EnityGroupCall);
        }

        public string GetUCName()
        {
            return "GroupCall";
        }

        /// <summary>
        /// Without an existing entity, one is created at the given position and window; it is
        /// registered only when OK succeeds.
        /// </summary>
        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCGroupCallProperty(ucInfo.EnityObj as EnityGroupCall, ucInfo.Notify);
            }
            else
            {
                return new UCGroupCallProperty(EnityGroupCall.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
            }
        }
        void Dev_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            dev.DataContext = null;
            // Clears the binding on the entity immediately; Cancel undoes it.
            mEnity.Binding = string.Empty;
        }

        /// <summary>
        /// Only a dragged EnityDevice is accepted; other data is ignored and the binding stays as
        /// it was.
        /// </summary>
        void Dev_Drop(object sender, DragEventArgs e)
        {
            EnityDevice dev1 = e.Data.GetData(typeof(EnityDevice)) as EnityDevice;
            if (dev1 != null)
            {
                dev.DataContext = dev1;
                // The binding is saved on the entity at once as the device's Code.
                mEnity.Binding = dev1.Code;
            }
        }
    }
}

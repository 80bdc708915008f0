/*
 * Provides the property panel for a live-broadcast entity. The constructor does all loading at
 * once: it resolves the owning window, shows position as an offset inside it, and fills the
 * colour, size and name. If the entity has a Binding code, it also shows the matching device.
 * Device drop and double-click change Binding on the entity straight away, while OK writes the
 * remaining fields and registers the entity in EnityLiveBroadcast.All if it is missing. Cancel
 * restores only Binding, and the exported instance builds panels through GetUCProperty.
 */
using System;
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
    /// UCLiveBroadcastProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCLiveBroadcastProperty : UserControl, IUCProperty
    {
        EnityLiveBroadcast mEnity = null;
        /// <summary>
        /// Binding as it stood at construction, restored by Cancel.
        /// </summary>
        string savedBinding;
        EventNotify mNotify;
        /// <summary>
        /// Owning window, resolved in the constructor and used for offsets both when loading and on
        /// OK.
        /// </summary>
        EnityWindow mWin;
        public UCLiveBroadcastProperty()
        {
            InitializeComponent();
        }
        public UCLiveBroadcastProperty(EnityLiveBroadcast enity, EventNotify notify)
            : this()
        {
            mEnity = enity;
            savedBinding = mEnity.Binding;
            mNotify = notify;
            // Resolved here rather than on Load, so the offsets below can be computed immediately.
            mWin = EnityWindow.GetWindowByID(mEnity.WindowID);
            if (!String.IsNullOrEmpty(mEnity.Background))
            {
                bgColor.SelectedColor = (Color)ColorConverter.ConvertFromString(mEnity.Background);
            }

            textHeight.Value = mEnity.Height;
            textLeft.Value = mEnity.Left - mWin.Left;
            textTop.Value = mEnity.Top - mWin.Top;
            textWidht.Value = mEnity.Width;
            textName.Text = mEnity.Name;
            if (!String.IsNullOrEmpty(mEnity.Binding))
            {
                // The device is found by matching its Code against Binding; if no device matches,
                // the slot stays empty but Binding itself is kept.
                var enDev =
                    EnityDevice.All.FirstOrDefault(
                        d => d.Code == mEnity.Binding);
                if (enDev != null)
                {
                    dev.DataContext = enDev;
                }

            }
        }

        /// <summary>
        /// An empty number box leaves the entity unchanged. Binding is already written by drop or
        /// double-click.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (!textLeft.Value.HasValue || !textTop.Value.HasValue || !textWidht.Value.HasValue
                || !textHeight.Value.HasValue)
            {
                return;
            }
            mEnity.Name = textName.Text;
            mEnity.Left = (int)textLeft.Value + mWin.Left;
            mEnity.Height = (int)textHeight.Value;
            mEnity.Width = (int)textWidht.Value;
            mEnity.Top = (int)textTop.Value + mWin.Top;
            bool isFind1 = false;
            // The brush's string form is "#AARRGGBB", which ColorConverter parses back both here
            // on reopening and in UCLiveBroadcast.
            if (bgColor.SelectedColor!=null)
            {
                mEnity.Background = new SolidColorBrush(bgColor.SelectedColor.Value).ToString();
            }
            // Membership is checked by reference, not by ID, so only this exact object counts as
            // already listed.
            foreach (var item in EnityLiveBroadcast.All)
            {
                if (item == mEnity)
                {
                    isFind1 = true;
                }
            }
            if (!isFind1)
                EnityLiveBroadcast.All.Add(mEnity);
            mNotify.OnPropertyEidt(new UCLiveBroadcast(mEnity), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            mEnity.Binding = savedBinding;
            EventNotify.OnCloseUC(this.Tag);
        }

        #region IUCProperty 成员

        public string GetUCName()
        {
            return "LiveBroadcast";
        }

        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCLiveBroadcastProperty(ucInfo.EnityObj as EnityLiveBroadcast, ucInfo.Notify);
            }
            else
            {
                // A null EnityObj means a new entity created at the given position and window.
                return new UCLiveBroadcastProperty(EnityLiveBroadcast.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
            }
        }

        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCLiveBroadcast(enityInfo as EnityLiveBroadcast);
        }

        #endregion

        private void Dev_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            dev.DataContext = null;
            // Clearing writes an empty Binding immediately, before OK.
            mEnity.Binding = String.Empty;
        }

        private void Dev_Drop(object sender, DragEventArgs e)
        {
            // This local shadows the dev control, which is why the control is reached through
            // this.dev.
            var dev = e.Data.GetData(typeof(EnityDevice)) as EnityDevice;
            {
                if (dev != null)
                {
                    this.dev.DataContext = dev;
                    mEnity.Binding = dev.Code;
                }
            }
        }
    }
}

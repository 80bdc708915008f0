/*
 * Provides the property editor for a web browser element and, through its MEF export, the factory
 * that creates that editor and the element's display control. The editing constructor resolves the
 * element's window first, because the Loaded handler and OK both need that window's Left and Top.
 * Fields show the element's position relative to its window, and OK converts them back to surface
 * coordinates. On OK the edited entity is registered in the shared list if needed, the host is
 * notified with a new display control, and the editor closes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvvoNor.Contract;

using EvvoNor.Enity;
using System.ComponentModel.Composition;

namespace EvvoNor.UC
{
    [Export(typeof(IUCProperty))]
    /// <summary>
    /// UCWebBrowserProperty.xaml 的交互逻辑
    /// </summary>
    public partial class UCWebBrowserProperty : UserControl, IUCProperty
    {
        /// <summary>
        /// The entity being edited in place; OK writes onto this same object rather than a copy.
        /// </summary>
        EnityWebBrowser mEnity;
        EventNotify mNotify;
        /// <summary>
        /// Window holding the element, found by the entity's WindowID. For example, entity Left 150
        /// and window Left 100 show as 50 in the box.
        /// </summary>
        EnityWindow mWin;

        /// <summary>
        /// The MEF export uses this constructor; such an instance has no entity and serves only as
        /// a factory through the IUCProperty members.
        /// </summary>
        public UCWebBrowserProperty()
        {
            InitializeComponent();
        }

        public UCWebBrowserProperty(EnityWebBrowser data,EventNotify eventNotify)
        {
            InitializeComponent();
            this.mEnity = data;
            mNotify = eventNotify;
            mWin = EnityWindow.GetWindowByID(this.mEnity.WindowID);
            this.Loaded += UCWebBrowserProperty_Loaded;
        }

        void UCWebBrowserProperty_Loaded(object sender, RoutedEventArgs e)
        {
            this.textName.Text = this.mEnity.Name;
            this.textLeft.Value = this.mEnity.Left - this.mWin.Left;
            this.textTop.Value = this.mEnity.Top - this.mWin.Top;
            this.textWidth.Value = this.mEnity.Width;
            this.textHeight.Value = this.mEnity.Height;
            this.txt_Url.Text = this.mEnity.URL;
            this.textRefreshTime.Value = this.mEnity.RefreshTime;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // One empty numeric box is enough to block saving; the name and URL boxes may be
            // empty.
            if (this.textLeft.Value == null || this.textTop.Value == null || this.textWidth.Value == null
                || this.textHeight.Value == null || this.textRefreshTime.Value == null)
            {
                MessageBox.Show("数值不能为空");
                return;
            }
            this.mEnity.Name = this.textName.Text;
            // Converts back to surface coordinates by adding the window offset. Empty boxes are
            // rejected above, so the casts below have a value.
            this.mEnity.Left = (int)this.textLeft.Value + this.mWin.Left;
            this.mEnity.Height = (int)this.textHeight.Value;
            this.mEnity.Width = (int)this.textWidth.Value;
            this.mEnity.Top = (int)this.textTop.Value + this.mWin.Top;
            this.mEnity.URL = this.txt_Url.Text;
            this.mEnity.RefreshTime = (int)this.textRefreshTime.Value;
            
            bool isExist = false;
            // Checks with == whether the entity is already in the shared list, so re-editing an
            // existing element does not add it twice.
            foreach (var item in EnityWebBrowser.All)
            {
                if (item == this.mEnity)
                    isExist = true;
            }
            if (!isExist)
                EnityWebBrowser.All.Add(this.mEnity);

            // The host receives a fresh display control built from the updated entity; Tag
            // identifies this editor for the close request.
            this.mNotify.OnPropertyEidt(new UCWebBrowser(this.mEnity), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            EventNotify.OnCloseUC(this.Tag);
        }

        #region IUCProperty 成员

        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCWebBrowser(enityInfo as EnityWebBrowser);
        }

        public string GetUCName()
        {
            return "WebBrowser";
        }

        /// <summary>
        /// An existing entity is edited directly. Otherwise a new one is created at the given point
        /// in window WinID, and it joins the shared list only if OK is pressed.
        /// </summary>
        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCWebBrowserProperty(ucInfo.EnityObj as EnityWebBrowser, ucInfo.Notify);
            }
            else
            {
                return new UCWebBrowserProperty(EnityWebBrowser.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
            }
        }

        #endregion
    }
}

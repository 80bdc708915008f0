/*
 * MEF-exported property panel for loop-edit elements. GetUCProperty wraps an existing entity or
 * creates a new one at the drop point. The form shows Left and Top relative to the owning window,
 * and OK adds the window offset back before saving. On OK a new entity joins EnityLoopEdit.All,
 * the designer is notified with a rebuilt UCLoopEdit and the panel closes. Cancel only closes the
 * panel and writes nothing.
 */
using MahApps.Metro.Controls;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvvoNor.Enity;
using EvvoNor.Contract;

namespace EvvoNor.UC
{
    /// <summary>
    /// Interaction logic for UCLoopEditProprty.xaml
    /// </summary>
   
    [Export(typeof(IUCProperty))]
    public partial class UCLoopEditProprty : UserControl,IUCProperty
    {
        private EnityLoopEdit mEnity;
        private EventNotify mNotify;
        /// <summary>
        /// Looked up once when the panel opens; its origin converts between absolute and
        /// window-relative coordinates in both directions.
        /// </summary>
        private EnityWindow mWin;

        public UCLoopEditProprty()
        {
            InitializeComponent();
        }
        public UCLoopEditProprty(EnityLoopEdit enity, EventNotify notify)
            : this()
        {
            mEnity = enity;
            mNotify = notify;
            mWin = EnityWindow.GetWindowByID(mEnity.WindowID);
            this.textHeight.Value = mEnity.Height;
            this.textLeft.Value = mEnity.Left - mWin.Left;
            this.textTop.Value = mEnity.Top - mWin.Top;
            this.textWidht.Value = mEnity.Width;
            this.textName.Text = mEnity.Name;
            this.textScreenCode.Text = mEnity.ScreenCode;
        }

        /// <summary>
        /// Nothing is saved while a numeric field is empty.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (!textLeft.Value.HasValue || !textTop.Value.HasValue || !textWidht.Value.HasValue
                || !textHeight.Value.HasValue)
            {
                return;
            }
            mEnity.Name = this.textName.Text;
            mEnity.Left = (int)this.textLeft.Value.Value+mWin.Left;
            mEnity.Height = (int)this.textHeight.Value.Value;
            mEnity.Width = (int)this.textWidht.Value.Value;
            mEnity.Top = (int)this.textTop.Value.Value + mWin.Top;
            mEnity.ScreenCode = this.textScreenCode.Text;

            bool hasItem = false;
            // Checks whether this object is already listed, so OK on an existing element does not
            // add it a second time.
            foreach (var item in EnityLoopEdit.All)
            {
                if (item == mEnity)
                {
                    hasItem = true;
                }
            }
            if (!hasItem)
            {
                EnityLoopEdit.All.Add(this.mEnity);
            }
            mNotify.OnPropertyEidt(new UCLoopEdit(mEnity), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            EventNotify.OnCloseUC(this.Tag);
        }

        public string GetUCName()
        {
            return "LoopEdit";
        }

        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCLoopEditProprty(ucInfo.EnityObj as EnityLoopEdit, ucInfo.Notify);
            }
            // A new entity is not in EnityLoopEdit.All until OK is pressed, so cancelling leaves
            // it out of the list.
            return new UCLoopEditProprty(EnityLoopEdit.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
        }

        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCLoopEdit(enityInfo as EnityLoopEdit);
        }
    }
}

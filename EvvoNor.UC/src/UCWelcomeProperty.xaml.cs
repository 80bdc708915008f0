/*
 * Edits a welcome element, which has a device code plus a position and size within its window. The
 * constructor fills the form from an EntityWelcome, subtracting the window's Left and Top. OK adds
 * them back, writes every field, adds the entity to EntityWelcome.All if it is absent, passes a
 * new UCWelcome to the EventNotify and closes the panel.
 */
using AIO.Common;
using AIO.Service;
using EvvoNor.Contract;
using EvvoNor.Enity;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCWelcomeProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCWelcomeProperty : UserControl, IUCProperty
    {
        private EntityWelcome enityWelcome;
        private EventNotify notify;
        private EnityWindow win;
        public UCWelcomeProperty()
        {
            InitializeComponent();
        }

        public UCWelcomeProperty(EntityWelcome info, EventNotify eventNotify)
        {
            InitializeComponent();
            this.enityWelcome = info;
            this.notify = eventNotify;
            win = EnityWindow.GetWindowByID(info.WindowID);
            textHeight.Value = info.Height;
            // Example: an entity Left of 300 in a window at Left 100 shows as 200.
            textLeft.Value = info.Left - win.Left;
            textTop.Value = info.Top - win.Top;
            textWidht.Value = info.Width;
            textName.Text = info.Name;
            this.textBox_DevCode.Text = info.DevCode;
        }

        /// <summary>
        /// Nothing is written to the entity before OK, so Cancel only closes the panel.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            EventNotify.OnCloseUC(this.Tag);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // If any numeric field is empty, OK returns with no message and the panel stays open.
            // The device code may be empty.
            if (textLeft.Value == null || textHeight.Value == null || textWidht.Value == null || textTop.Value == null) return;
            enityWelcome.Name = textName.Text;
            enityWelcome.Left = (int)textLeft.Value.Value + win.Left;
            enityWelcome.Height = (int)textHeight.Value.Value;
            enityWelcome.Width = (int)textWidht.Value.Value;
            enityWelcome.Top = (int)textTop.Value.Value + win.Top;
            enityWelcome.DevCode = this.textBox_DevCode.Text;
            bool isUp = false;
            // Each entry is compared with the entity, so re-editing an existing element does not
            // add it twice.
            foreach (EntityWelcome item in EntityWelcome.All)
            {
                if (item == this.enityWelcome)
                {
                    isUp = true;
                }
            }
            if (!isUp)
            {
                EntityWelcome.All.Add(enityWelcome);
            }
            notify.OnPropertyEidt(new UCWelcome(enityWelcome), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        public string GetUCName()
        {
            return "Welcome";
        }

        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCWelcomeProperty(ucInfo.EnityObj as EntityWelcome, ucInfo.Notify);
            }
            else
            {
                // The new entity sits at the requested point in window WinID, sized 200 by 70, and
                // stays out of All until OK.
                EntityWelcome enity = EntityWelcome.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID);
                enity.Width = 200;
                enity.Height = 70;
                return new UCWelcomeProperty(enity, ucInfo.Notify);
            }
        }

        public IDesignerUC GetUC(Object enityInfo)
        {
            return new UCWelcome(enityInfo as EntityWelcome);
        }
    }
}

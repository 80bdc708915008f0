/*
 * Hosts one UserControl in a metro window and closes itself when EventNotify raises CloseEvent
 * with the hosted control's Tag as sender; the subscription made at construction is removed when
 * the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvvoNor.Contract;

namespace EvvoNor.View
{
    /// <summary>
    /// UCWinBase.xaml 的交互逻辑
    /// </summary>
    public partial class UCWinBase : MahApps.Metro.Controls.MetroWindow
    {
        private UserControl curUC;

        public UCWinBase()
        {
            InitializeComponent();
            // 面板以自己的 Tag 发出 CloseEvent，只关闭该面板所在的宿主窗口
            EventNotify.CloseEvent += EventNotify_CloseEvent;
            this.Closed += new EventHandler(UCWinBase_Closed);
        }

        void UCWinBase_Closed(object sender, EventArgs e)
        {
            EventNotify.CloseEvent -= EventNotify_CloseEvent;
        }

        private void EventNotify_CloseEvent(object sender, EventArgs e)
        {
            // Before SetControl runs, curUC is null and every CloseEvent is ignored; the sender is
            // compared with the Tag by reference.
            if (curUC == null || sender != curUC.Tag) { return; }
            this.Close();
        }

        /// <summary>
        /// Replaces whatever control was hosted, so the new control's Tag becomes the close key.
        /// </summary>
        public void SetControl(UserControl uc)
        {
            this.curUC = uc;
            gdRoot.Children.Clear();
            gdRoot.Children.Add(uc);
        }

        public void SetTitle(string title)
        {
            this.Title = title;
        }
    }
}

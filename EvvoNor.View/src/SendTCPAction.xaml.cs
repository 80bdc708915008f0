/*
 * Dialog window whose code-behind only loads its XAML layout; there are no fields or handlers
 * here.
 */
using System.Windows;
using System.Windows.Controls;
using EvvoNor.Enity;

namespace EvvoNor.View
{
    /// <summary>
    /// 發送tcp消息對話框
    /// </summary>
    public partial class SendTCPAction : Window
    {
        public SendTCPAction()
        {
            InitializeComponent();
        }
    }
}

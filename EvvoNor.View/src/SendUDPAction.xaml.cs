/*
 * Same shape as the TCP dialog: the constructor only loads the XAML, and there is no code-behind
 * logic.
 */
using System.Windows;
using System.Windows.Controls;
using EvvoNor.Enity;

namespace EvvoNor.View
{
    /// <summary>
    /// 發送UDP消息對話框
    /// </summary>
    public partial class SendUDPAction : Window
    {
        public SendUDPAction()
        {
            InitializeComponent();
        }
      
    }
}

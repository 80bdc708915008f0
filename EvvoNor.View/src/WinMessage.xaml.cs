/*
 * Shows a message dialog with a localized tips title and records in Result whether the user
 * confirmed it. The one-argument constructor always hides Cancel, while the two-argument one hides
 * it only for MessageBoxButton.OK.
 */
using EvvoNor.Language;
using EvvoNor.Controller;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvvoNor.View
{
    /// <summary>
    /// WinMessage.xaml 的交互逻辑
    /// </summary>
    public partial class WinMessage : Window
    {
        /// <summary>
        /// Stays false unless OK is clicked; Cancel and the close image both leave it false.
        /// </summary>
        public bool Result = false;

        public WinMessage(string message)
        {
            InitializeComponent();
            txtMessage.Text = message;
            Title = LanguageConfig.Language.UC_MessageTips;
            btnCancel.Visibility = Visibility.Collapsed;
        }

        public WinMessage(string message, MessageBoxButton btnType)
        {
            InitializeComponent();
            txtMessage.Text = message;
            Title = LanguageConfig.Language.UC_MessageTips;

            // Any other button type keeps Cancel visible, so OKCancel, YesNo and YesNoCancel all
            // show both OK and Cancel.
            if (btnType == MessageBoxButton.OK)
            {
                btnCancel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 标题栏Mousedown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Border_Title_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        /// <summary>
        /// Ok
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Result = true;
            Close();
        }

        /// <summary>
        /// Cancel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Result = false;
            Close();
        }

        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            imgClose.Opacity = 100;
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            imgClose.Opacity = 0.4;
        }

        /// <summary>
        /// Closes without touching Result, so the outcome matches Cancel.
        /// </summary>
        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

    }
}

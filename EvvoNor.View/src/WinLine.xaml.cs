/*
 * Opens a window whose button handler reads IrInfo.DataList into a local variable.
 */
using System.Windows;
using System.Windows.Controls;
using EvvoNor.Enity;


namespace EvvoNor.View
{
    /// <summary>
    /// WinLine.xaml 的交互逻辑
    /// </summary>
    public partial class WinLearnIR : Window
    {
        public WinLearnIR()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var l = IrInfo.DataList;
        }
    }
}

/*
 * Shows an integer as text; the parameterless constructor leaves the text as the markup sets it.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.View.UC
{
    /// <summary>
    /// UCNumber.xaml 的交互逻辑
    /// </summary>
    public partial class UCNumber : UserControl
    {
        public UCNumber()
        {
            InitializeComponent();
        }
        public UCNumber(int number)
        {
            InitializeComponent();
            txtNumber.Text = number.ToString();
        }
    }
}

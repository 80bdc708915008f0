/*
 * Control with no code of its own beyond loading its XAML; it implements no designer interface and
 * holds no state.
 */
using EvvoNor.Contract;
using MahApps.Metro.Controls;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.UC
{
    /// <summary>
    /// Interaction logic for UCPreplan.xaml
    /// </summary>
    public partial class UCPreplan : UserControl
    {
        public UCPreplan()
        {
            InitializeComponent();
        }
    }
}

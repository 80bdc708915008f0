/*
 * Window whose code-behind only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using EvvoNor.Enity;


namespace EvvoNor.View
{
    public partial class ShutdownAction : Window
    {
        public ShutdownAction()
        {
            InitializeComponent();
        }
    }
}

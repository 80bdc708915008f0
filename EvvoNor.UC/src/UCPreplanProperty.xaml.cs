/*
 * Bare property control that only loads its XAML; unlike the other property panels it is not
 * exported and keeps no entity.
 */
using EvvoNor.Enity;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.UC
{
    /// <summary>
    /// Interaction logic for UCPreplanProperty.xaml
    /// </summary>
    public partial class UCPreplanProperty : UserControl
    {
        public UCPreplanProperty()
        {
            InitializeComponent();
        }
    }
}

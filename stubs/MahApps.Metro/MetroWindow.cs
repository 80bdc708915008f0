// Stand-in for MahApps.Metro's MetroWindow: a plain WPF window, as the project's windows derive from it.
using System.Windows;

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}

/*
 * Shows one device parameter as its name followed by a full-width colon, with its value in a
 * second text block. Both are filled on Loaded from the parameter kept by the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.View.UC
{
    /// <summary>
    /// UCVariabler.xaml 的交互逻辑
    /// </summary>
    public partial class UCVariabler : UserControl
    {
         Enity.SystemDeviceParameter _param;
         public UCVariabler(Enity.SystemDeviceParameter info)
        {
            InitializeComponent();
            _param = info;
            // The text is set on Loaded rather than in the constructor, so later changes to the
            // parameter before loading are shown.
            this.Loaded += UCVariabler_Loaded;
        }

         void UCVariabler_Loaded(object sender, RoutedEventArgs e)
         {
           txtlab.Text = _param.Name + "：";
           // A null value shows as empty text; any other value shows through its ToString.
           if (_param.Value == null)
             txtValue.Text = "";
           else
             txtValue.Text = _param.Value.ToString();
         }
    }
}

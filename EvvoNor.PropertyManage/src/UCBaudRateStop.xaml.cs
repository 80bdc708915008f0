/*
 * Offers a fixed list of choices for one device property and saves the chosen one. GetContent on
 * the MEF-exported instance creates the working control and fills its public fields; these fields
 * have to be set before the control loads, since the Loaded handler reads ObjectInof and the
 * selection handler reads the other three.
 */
using EvvoNor.Contract;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.PropertyManage
{
    /// <summary>
    /// UCBaudRateStop.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IPropertyEdit))]
    public partial class UCBaudRateStop : UserControl, IPropertyEdit
    {
        public string ObjectInof;
        public IDeviceProperty DeviceProperty;
        public string PropertyName;
        public bool IsSystem;
        public UCBaudRateStop()
        {
            InitializeComponent();
            this.Loaded += UCBaudRateStop_Loaded;
        }

        void UCBaudRateStop_Loaded(object sender, RoutedEventArgs e)
        {
            this.cbox.Text = ObjectInof;
        }

        private void cbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the content text is kept: the ComboBoxItem type prefix that ToString adds is
            // removed, then spaces are trimmed.
            string value = cbox.SelectedValue.ToString().Replace("System.Windows.Controls.ComboBoxItem:", "").Trim();      
            // A true IsSystem sends the value to SetSystemProperty, false to SetUserProperty,
            // under the same PropertyName.
            if (IsSystem)
            {
                DeviceProperty.SetSystemProperty(this.PropertyName, value);
            }
            else
            {
                DeviceProperty.SetUserProperty(this.PropertyName, value);
            }
        }

        public object GetContent(IDeviceProperty deviceProperty, string propertyName, string propertyValue, bool isSystem)
        {
            return new UCBaudRateStop { DeviceProperty = deviceProperty, ObjectInof = propertyValue, PropertyName = propertyName, IsSystem = isSystem };
        }

        public string GetPropertyType()
        {
            return "UCBaudRateStop";
        }
    }
}

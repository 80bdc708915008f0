/*
 * Drop-down editor for one device property, built the same way as the other list editors here. The
 * MEF-exported instance is only used to call GetContent, which returns a fresh UCBaudRateNumber
 * with all four fields set, and GetPropertyType, whose key is "UCBaudRateNumber". Each change of
 * selection strips the item text and stores it.
 */
using EvvoNor.Contract;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.PropertyManage
{
    /// <summary>
    /// UCBaudRateNumber.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IPropertyEdit))]
    public partial class UCBaudRateNumber : UserControl, IPropertyEdit
    {
        public string ObjectInof;
        public IDeviceProperty DeviceProperty;
        public string PropertyName;
        public bool IsSystem;
        public UCBaudRateNumber()
        {
            InitializeComponent();
            this.Loaded += UCBaudRateNumber_Loaded;
        }

        void UCBaudRateNumber_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler is never removed, so each time the control is loaded again the box goes
            // back to ObjectInof.
            this.cbox.Text = ObjectInof;
        }

        private void cbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string value = cbox.SelectedValue.ToString().Replace("System.Windows.Controls.ComboBoxItem:", "").Trim();      
            // IsSystem picks which of the two stores on DeviceProperty receives the value.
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
            return new UCBaudRateNumber { DeviceProperty = deviceProperty, ObjectInof = propertyValue, PropertyName = propertyName, IsSystem = isSystem };
        }

        public string GetPropertyType()
        {
            return "UCBaudRateNumber";
        }
    }
}

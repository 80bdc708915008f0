/*
 * Drop-down editor for a single device property. The exported instance only makes new editors via
 * GetContent; each one loads ObjectInof into cbox and, when the selection changes, passes the
 * item's content text to DeviceProperty as a system or user property depending on IsSystem.
 */
using EvvoNor.Contract;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.PropertyManage
{
    /// <summary>
    /// UCBaudRateVerify.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IPropertyEdit))]
    public partial class UCBaudRateVerify : UserControl, IPropertyEdit
    {
        public string ObjectInof;
        public IDeviceProperty DeviceProperty;
        public string PropertyName;
        public bool IsSystem;
        public UCBaudRateVerify()
        {
            InitializeComponent();
            this.Loaded += UCBaudRateVerify_Loaded;
        }

        void UCBaudRateVerify_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on every Loaded, since the handler is never removed, so loading the control
            // again shows ObjectInof again.
            this.cbox.Text = ObjectInof;
        }

        private void cbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Example: an item whose content is B has ToString
            // "System.Windows.Controls.ComboBoxItem: B"; the Replace and Trim leave "B".
            string value = cbox.SelectedValue.ToString().Replace("System.Windows.Controls.ComboBoxItem:", "").Trim();      
          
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
            return new UCBaudRateVerify { DeviceProperty = deviceProperty, ObjectInof = propertyValue, PropertyName = propertyName, IsSystem = isSystem };
        }

        public string GetPropertyType()
        {
            return "UCBaudRateVerify";
        }
    }
}

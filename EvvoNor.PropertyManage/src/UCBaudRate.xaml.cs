/*
 * Lets the user pick a device property value from a drop-down list. MEF exports one instance as
 * IPropertyEdit, and that instance serves as a factory: GetContent builds a new control carrying
 * the store, name, starting value and IsSystem flag, and GetPropertyType names this editor. That
 * new control shows the starting value when it loads and writes each pick back to DeviceProperty.
 */
using EvvoNor.Contract;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.PropertyManage
{
    /// <summary>
    /// UCBaudRate.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IPropertyEdit))]
    public partial class UCBaudRate : UserControl, IPropertyEdit
    {
        public string ObjectInof;
        public IDeviceProperty DeviceProperty;
        public string PropertyName;
        public bool IsSystem;
        public UCBaudRate()
        {
            InitializeComponent();
            this.Loaded += UCBaudRate_Loaded;
        }

        void UCBaudRate_Loaded(object sender, RoutedEventArgs e)
        {
            this.cbox.Text = ObjectInof;
        }

        private void cbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // ComboBoxItem.ToString gives "System.Windows.Controls.ComboBoxItem: " plus the
            // content, so the prefix is removed and the rest trimmed; an item with content A turns
            // into "A".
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
            return new UCBaudRate { DeviceProperty = deviceProperty, ObjectInof = propertyValue, PropertyName = propertyName, IsSystem = isSystem };
        }

        public string GetPropertyType()
        {
            return "UCBaudRate";
        }
    }
}

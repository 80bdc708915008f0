/*
 * Lets the user set one device property from a drop-down list. MEF exports an instance used as a
 * factory: GetContent gives back a new control with store, name, starting value and IsSystem set,
 * which shows the value on load and saves each new selection.
 */
using EvvoNor.Contract;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.PropertyManage
{
    /// <summary>
    /// UCContrlType.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IPropertyEdit))]
    public partial class UCContrlType : UserControl, IPropertyEdit
    {
        public string ObjectInof;
        public IDeviceProperty DeviceProperty;
        public string PropertyName;
        public bool IsSystem;

        public UCContrlType()
        {
            InitializeComponent();
            this.Loaded += UCContrlType_Loaded;
        }

        void UCContrlType_Loaded(object sender, RoutedEventArgs e)
        {
            this.cbox.Text = ObjectInof;
        }



        public object GetContent(IDeviceProperty deviceProperty, string propertyName, string propertyValue, bool isSystem)
        {
            return new UCContrlType { DeviceProperty = deviceProperty, ObjectInof = propertyValue, PropertyName = propertyName, IsSystem = isSystem };
        }

        public string GetPropertyType()
        {
            // The key is the literal "UCCtrolType", not built from the class name, so renaming the
            // class does not change it.
            return "UCCtrolType";
        }

        private void cbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps only the item's content: the ComboBoxItem prefix from ToString is cut and
            // spaces trimmed.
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
    }
}

/*
 * Exported as an IPropertyEdit, this control shows a device property stored as "1" or "0" as a
 * check box and writes changes back to the device. GetContent builds a fresh control for each
 * property. The change handler then saves the value with SetSystemProperty or SetUserProperty,
 * depending on IsSystem.
 */
using EvvoNor.Contract;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.PropertyManage
{
    /// <summary>
    /// UCCheckBox.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IPropertyEdit))]
    public partial class UCCheckBox : UserControl, IPropertyEdit
    {
        public object ObjectInof;
        public IDeviceProperty DeviceProperty;
        public string PropertyName;
        public bool IsSystem;

        public UCCheckBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The instance this is called on only acts as a factory, so each call returns a new
        /// control. The initializer assigns the fields before IsChecked, so a handler raised by
        /// that assignment already finds them set. Any value other than exactly "1", including
        /// null, starts unchecked.
        /// </summary>
        public object GetContent(IDeviceProperty deviceProperty, string propertyName, string propertyValue, bool isSystem)
        {
            return new UCCheckBox()
            {
                DeviceProperty = deviceProperty,
                ObjectInof = propertyValue,
                PropertyName = propertyName,
                IsSystem = isSystem,
                cbCheck = { IsChecked = (propertyValue == "1") }
            };
        }

        public string GetPropertyType()
        {
            return "CheckBox";
        }

        /// <summary>
        /// A checked box saves "1" and any other state, including null, saves "0".
        /// </summary>
        private void cbCheck_Checked(object sender, RoutedEventArgs e)
        {
            if(IsSystem)
                DeviceProperty.SetSystemProperty(PropertyName, cbCheck.IsChecked == true ? "1" : "0");
            else
                DeviceProperty.SetUserProperty(PropertyName, cbCheck.IsChecked == true ? "1" : "0");
        }
    }
}

/*
 * Edits a device property as free text. The MEF-exported instance builds working editors via
 * GetContent, which also puts the starting value in the text box; after that every text change,
 * each keystroke included, is saved to DeviceProperty as a system or user property.
 */
using EvvoNor.Contract;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.PropertyManage
{
    /// <summary>
    /// UCTextbox.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IPropertyEdit))]
    public partial class UCTextbox : UserControl, IPropertyEdit
    {
        public object ObjectInof;
        public IDeviceProperty DeviceProperty;
        public string PropertyName;
        public bool IsSystem;

        public UCTextbox()
        {
            InitializeComponent();
            this.ele.TextChanged += Ele_TextChanged;
        }

        private void Ele_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (IsSystem)
            {
                DeviceProperty.SetSystemProperty(this.PropertyName, this.ele.Text);
            }
            else
            {
                DeviceProperty.SetUserProperty(this.PropertyName, this.ele.Text);
            }
        }

        public object GetContent(IDeviceProperty deviceProperty, string propertyName, string propertyValue, bool isSystem)
        {
            // Initializer members run in order, so ele.Text is set last; if that raises
            // TextChanged, the handler already sees DeviceProperty, PropertyName and IsSystem. ele
            // already exists because InitializeComponent ran in the constructor.
            return new UCTextbox { DeviceProperty = deviceProperty, ObjectInof = propertyValue, PropertyName = propertyName, IsSystem = isSystem,ele = {Text = propertyValue} };
        }

        public string GetPropertyType()
        {
            return "Textbox";
        }

        private void ele_LostFocus(object sender, RoutedEventArgs e)
        {
        }
    }
}

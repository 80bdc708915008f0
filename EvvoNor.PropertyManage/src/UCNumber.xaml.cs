/*
 * Edits a numeric device property with a number input. GetContent on the MEF-exported instance
 * creates the working editor; on its first load the editor parses ObjectInof into txtValue, and
 * from then on every value change is written to DeviceProperty as text. GetValue returns the
 * current number.
 */
using EvvoNor.Contract;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.PropertyManage
{ 
    /// <summary>
    /// UCNumber.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IPropertyEdit))]
    public partial class UCNumber : UserControl, IPropertyEdit
    {
        public object ObjectInof;
        public IDeviceProperty DeviceProperty;
        public string PropertyName;
        public bool IsSystem;
        public UCNumber()
        {
            InitializeComponent();
            this.Loaded += UCNumber_Loaded;
            this.txtValue.ValueChanged += TxtValue_ValueChanged;
        }

        void TxtValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double?> e)
        {
                 
            if (IsSystem)
            {
                // NewValue is a double?; when it has no value, ToString gives "" and that empty
                // string is what gets stored.
                DeviceProperty.SetSystemProperty(this.PropertyName, e.NewValue.ToString());
            }
            else
            {
                DeviceProperty.SetUserProperty(this.PropertyName, e.NewValue.ToString());
            }
        }
        /// <summary>
        /// Loads on the first Loaded only, so coming back to the tab keeps the value typed. Whole
        /// and decimal numbers such as "1.5" load; text that is no number, or "", shows 0.
        /// </summary>
        void UCNumber_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= UCNumber_Loaded;
            double value;
            // Convert.ToString turns a null ObjectInof into "", which fails to parse, so null also
            // shows 0.
            if (double.TryParse(Convert.ToString(ObjectInof),out value))
            {
                this.txtValue.Value = value;
            }
            else
            {
                this.txtValue.Value = 0;
            }
            
        }
        public event EventHandler<EventArgs> EditCompleteEvent;

        public object GetContent(IDeviceProperty deviceProperty, string propertyName, string propertyValue, bool isSystem)
        {
            // propertyValue is a string, so an editor built here holds a string or null in
            // ObjectInof.
            return new UCNumber { DeviceProperty = deviceProperty, ObjectInof = propertyValue, PropertyName = propertyName, IsSystem = isSystem };
        }

        public string GetPropertyType()
        {
            return "UCNumber";
        }

        public object GetValue()
        {
            // Returns the box's current double? value, not the text last saved to DeviceProperty.
            return this.txtValue.Value;
        }
    }
}

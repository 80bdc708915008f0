/*
 * Exported as an IPropertyEdit, this control shows a property value as text. It ignores the
 * device, property name and system flag, and never writes a value back.
 */
using EvvoNor.Contract;
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace EvvoNor.PropertyManage
{
    /// <summary>
    /// UCLable.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IPropertyEdit))]
    public partial class UCLable : UserControl, IPropertyEdit
    {
        public UCLable()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call returns a new control with propertyValue placed in the Text of ele.
        /// </summary>
        public object GetContent(IDeviceProperty deviceProperty, string propertyName, string propertyValue, bool isSystem)
        {
            return new UCLable()
            {
                ele =
                {
                    Text = propertyValue
                }
            };
        }

        /// <summary>
        /// This key tells this editor apart from the check box editor, which returns "CheckBox".
        /// </summary>
        public string GetPropertyType()
        {
            return "Lable";
        }
    }
}

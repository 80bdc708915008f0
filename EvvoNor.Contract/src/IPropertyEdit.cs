namespace EvvoNor.Contract
{
    /// <summary>
    /// 属性值修改控件的接口
    /// </summary>
    public interface IPropertyEdit
    {
        /// <summary>
        /// 获取控件类型，在显示控件的label中单击双击用到属性类型时使用
        /// </summary>
        string GetPropertyType();
        /// <summary>
        /// 获取显示的控件或内容
        /// </summary>
        object GetContent(IDeviceProperty deviceProperty, string propertyName, string propertyValue, bool isSystem);
    }
}

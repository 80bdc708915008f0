/*
 * Parses device-model tables stored as XML fragments into parameter, interface and operation
 * lists. Each public method passes its fragment and element name to GetElements, which wraps the
 * fragment in a root element and returns the matching direct children. The method then copies
 * their attributes into new objects in document order. A missing attribute reads as an empty
 * string, since XmlElement.GetAttribute returns an empty string rather than null.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 解析设备型号中的参数表、接口表与操作表。
    /// 各表是XML片段,例如:
    /// 参数 &lt;Parameter Name="IP" DefaultValue="127.0.0.1" DataType="String" ControlType=""/&gt;
    /// 接口 &lt;Interface Name="PIN1" Direction="Left"/&gt;
    /// 操作 &lt;Operate ID="1" Name="开机" Content="POWER ON [通道]"/&gt;
    /// 空串或null得到空列表。
    /// </summary>
    public static class DeviceUtils
    {
        /// <summary>
        /// 解析参数表
        /// </summary>
        /// <param name="content">参数表</param>
        /// <param name="useDefault">为true时参数值取默认值(表中未给Value时)</param>
        /// <param name="controlType">控件类型,给出时只保留适用于该控件类型的参数</param>
        public static List<SystemDeviceParameter> GetParameterValue(string content, bool useDefault, string controlType = null)
        {
            List<SystemDeviceParameter> list = new List<SystemDeviceParameter>();
            foreach (XmlElement element in GetElements(content, "Parameter"))
            {
                SystemDeviceParameter param = new SystemDeviceParameter();
                param.Name = element.GetAttribute("Name");
                param.DefaultValue = element.GetAttribute("DefaultValue");
                param.DataType = element.GetAttribute("DataType");
                param.ControlType = element.GetAttribute("ControlType");
                // HasAttribute separates an explicit Value, even Value="", from a missing one.
                // With no Value and useDefault false, Value keeps whatever SystemDeviceParameter
                // starts with.
                if (element.HasAttribute("Value"))
                {
                    param.Value = element.GetAttribute("Value");
                }
                else if (useDefault)
                {
                    param.Value = param.DefaultValue;
                }
                // An empty ControlType on a parameter means it applies to every control type. For
                // example, with controlType "Slider", ControlType "" and "Slider" are kept and
                // "Button" is dropped; a null or empty controlType keeps all parameters.
                if (!string.IsNullOrEmpty(controlType) && !string.IsNullOrEmpty(param.ControlType) && param.ControlType != controlType)
                {
                    continue;
                }
                list.Add(param);
            }
            return list;
        }

        /// <summary>
        /// 解析接口表
        /// </summary>
        public static List<SystemDeviceInterface> GetDevicePinValue(string content)
        {
            List<SystemDeviceInterface> list = new List<SystemDeviceInterface>();
            foreach (XmlElement element in GetElements(content, "Interface"))
            {
                SystemDeviceInterface pin = new SystemDeviceInterface();
                pin.Name = element.GetAttribute("Name");
                InterfaceDirection direction;
                // Enum.TryParse is case-sensitive here; text that does not parse leaves Direction
                // at its initial value.
                if (Enum.TryParse(element.GetAttribute("Direction"), out direction))
                {
                    pin.Direction = direction;
                }
                list.Add(pin);
            }
            return list;
        }

        /// <summary>
        /// 解析操作表
        /// </summary>
        public static List<SystemDeviceOperate> GetDeviceOperateValue(string content)
        {
            List<SystemDeviceOperate> list = new List<SystemDeviceOperate>();
            foreach (XmlElement element in GetElements(content, "Operate"))
            {
                SystemDeviceOperate op = new SystemDeviceOperate();
                op.ID = element.GetAttribute("ID");
                op.Name = element.GetAttribute("Name");
                op.Content = element.GetAttribute("Content");
                list.Add(op);
            }
            return list;
        }

        private static List<XmlElement> GetElements(string content, string name)
        {
            List<XmlElement> list = new List<XmlElement>();
            // Null, empty or whitespace content returns an empty list without parsing.
            if (string.IsNullOrWhiteSpace(content))
            {
                return list;
            }
            XmlDocument doc = new XmlDocument();
            // With no resolver, references to external resources in the fragment are not fetched.
            doc.XmlResolver = null;
            // Wrapping in <Items> lets a fragment with several top-level elements load as one
            // document; malformed content makes LoadXml throw XmlException.
            doc.LoadXml("<Items>" + content + "</Items>");
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                // Only direct children with exactly this name are taken; nested or differently
                // named elements are ignored.
                if (element != null && element.Name == name)
                {
                    list.Add(element);
                }
            }
            return list;
        }
    }
}

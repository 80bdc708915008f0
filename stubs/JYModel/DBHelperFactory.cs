// Stand-in for JYModel.DallModel.DBHelperFactory (outside library; the real one reads the device-model database
// server, which can't be had): reads models from the XML data file "Data/DeviceModels.xml" beside the program.
// File layout: a root element holding one element per model, named by the model class (e.g. <SystemDeviceModel>),
// with an ID attribute; each child element fills the string property of the same name with its inner XML, e.g.
//   <SystemDeviceModel ID="1"><SystemParameter><Parameter Name="IP" DefaultValue="127.0.0.1"/></SystemParameter></SystemDeviceModel>
using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace JYModel.DallModel
{
    public static class DBHelperFactory
    {
        private static readonly DbHelper dbHelper = new DbHelper();

        public static DbHelper DbHelper
        {
            get { return dbHelper; }
        }
    }

    public class DbHelper
    {
        private string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "DeviceModels.xml");

        /// <summary>
        /// Model data file.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// The model of type typeName (full class name) with this ID, or null when the file or the model is missing.
        /// </summary>
        public object LoadModelByID(string id, string typeName)
        {
            Type type = typeof(DbHelper).Assembly.GetType(typeName);
            if (type == null || string.IsNullOrEmpty(id) || !File.Exists(fileName))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fileName);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null || element.Name != type.Name || element.GetAttribute("ID") != id)
                {
                    continue;
                }
                object model = Activator.CreateInstance(type);
                foreach (XmlAttribute attribute in element.Attributes)
                {
                    SetValue(type, model, attribute.Name, attribute.Value);
                }
                foreach (XmlNode child in element.ChildNodes)
                {
                    if (child is XmlElement)
                    {
                        SetValue(type, model, child.Name, child.InnerXml.Trim());
                    }
                }
                return model;
            }
            return null;
        }

        private static void SetValue(Type type, object model, string name, string value)
        {
            PropertyInfo property = type.GetProperty(name);
            if (property != null && property.CanWrite && property.PropertyType == typeof(string))
            {
                property.SetValue(model, value);
            }
        }
    }
}

/*
 * Describes a function that an action source offers: its name, display text, remark, typed
 * parameters and fixed key/value parameters. Each EMParameter carries a data type and a list of
 * editors. Those editors are themselves EMFunctionInfo objects made by GetFunction with only a
 * name and a description set. Both lists start empty, so a function built without parameters still
 * has non-null Params and Parameterses unless a setter assigns null.
 */
using System;
using System.Collections.Generic;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 动作源提供的可调用函数:Name为函数名(写入动作的Condition),Description为显示文本(写入动作的Action)
    /// </summary>
    [Serializable]
    public class EMFunctionInfo
    {
        private List<EMValueInfo> _params = new List<EMValueInfo>();
        private List<EMParameters> _parameterses = new List<EMParameters>();

        public EMFunctionInfo()
        {
        }

        /// <summary>
        /// 以名称与参数表建立函数,名称同时作显示文本
        /// </summary>
        public EMFunctionInfo(string name, EMParameter[] parameters)
        {
            this.Name = name;
            this.Description = name;
            // A null array leaves Params empty; otherwise the EMParameter items are stored as
            // EMValueInfo entries.
            if (parameters != null)
            {
                this._params.AddRange(parameters);
            }
        }

        /// <summary>
        /// 同上,remark记录函数的处理签名
        /// </summary>
        public EMFunctionInfo(string name, EMParameter[] parameters, string remark)
            : this(name, parameters)
        {
            this.Remark = remark;
        }

        /// <summary>
        /// 参数编辑方式:name为编辑方式(输入框、对象选择...),description为其说明
        /// </summary>
        public static EMFunctionInfo GetFunction(string name, string description)
        {
            // Only Name and Description are set; Remark stays null and both lists stay empty.
            return new EMFunctionInfo() { Name = name, Description = description };
        }

        /// <summary>
        /// 函数名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 显示文本
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 备注(返回值说明等)
        /// </summary>
        public string Remark { get; set; }

        public List<EMValueInfo> Params
        {
            get { return _params; }
            set { _params = value; }
        }

        /// <summary>
        /// 固定键值参数
        /// </summary>
        public List<EMParameters> Parameterses
        {
            get { return _parameterses; }
            set { _parameterses = value; }
        }

        public override string ToString()
        {
            // Falls back to Name only when Description is null; an empty Description is shown as
            // an empty string.
            return Description ?? Name;
        }
    }

    /// <summary>
    /// 函数参数描述
    /// </summary>
    [Serializable]
    public class EMValueInfo
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string DefaultValue { get; set; }
    }

    /// <summary>
    /// 带数据类型与编辑方式的函数参数
    /// </summary>
    [Serializable]
    public class EMParameter : EMValueInfo
    {
        public EMParameter(string name, string description, string dataType)
        {
            this.Name = name;
            this.Description = description;
            this.DataType = dataType;
        }

        public EMParameter(string name, string description, string dataType, List<EMFunctionInfo> editors)
            : this(name, description, dataType)
        {
            // The list is stored as given; with the three-argument constructor, Editors stays
            // null.
            this.Editors = editors;
        }

        /// <summary>
        /// 数据类型
        /// </summary>
        public string DataType { get; set; }
        /// <summary>
        /// 参数的编辑方式
        /// </summary>
        public List<EMFunctionInfo> Editors { get; set; }
    }

    /// <summary>
    /// 键值参数
    /// </summary>
    [Serializable]
    public class EMParameters
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}

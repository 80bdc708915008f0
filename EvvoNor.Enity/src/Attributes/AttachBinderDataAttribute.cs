using System;
using System.Collections.Concurrent;
using System.Linq;

namespace EvvoNor.Enity.Attributes
{
    /// <summary>
    /// Only one instance is allowed per target, and derived members do not inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public class AttachBinderDataAttribute : Attribute
    {

        /// <summary>
        /// 数据说明attribute
        /// </summary>
        /// <param name="name">数据描述（用于操作界面的显示）</param>
        public AttachBinderDataAttribute(string name) { Name = name; }

        /// <summary>
        /// 数据说明attribute
        /// </summary>
        /// <param name="name">数据描述（用于界面的显示）</param>
        /// <param name="value">值 用于数值运算 </param>
        public AttachBinderDataAttribute(string name, string value) { Name = name; Value = value; }

        /// <summary>
        /// 数据说明attribute
        /// </summary>
        /// <param name="name">数据描述（用于界面的显示）</param>
        /// <param name="value">值 用于数值运算 </param>
        /// <param name="order">排序</param>
        public AttachBinderDataAttribute(string name, string value, int order) { Name = name; Value = value; Order = order; }

        /// <summary>
        /// Every constructor sets this, so it holds whatever name was passed, including null.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 值 
        /// </summary>
        public string Value
        {
            // Left null when the single-argument constructor is used.
            get;
            set;
        }

        /// <summary>
        /// Defaults to 0 unless the three-argument constructor is used, so entries without an order
        /// all sort together at 0.
        /// </summary>
        public int Order
        {
            get;
            set;
        }


    }
}

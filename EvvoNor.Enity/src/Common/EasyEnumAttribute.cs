using System;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 枚举成员的显示文本
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class EasyEnumAttribute : Attribute
    {
        /// <summary>
        /// 显示文本
        /// </summary>
        public string Name { get; set; }
    }
}

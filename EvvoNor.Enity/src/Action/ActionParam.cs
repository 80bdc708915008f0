/*
 * Holds one parameter of an action: where it applies, its name, its data type and its value.
 */
using System;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 动作参数:作用位置与参数名、数据类型、取值
    /// </summary>
    [Serializable]
    public class ActionParam
    {
        public string PlaceName { get; set; }//位置名称
        public string PlaceCode { get; set; }//位置编号
        public string ParamName { get; set; }//参数名称
        public ParamType ParamDataType { get; set; }//参数数据类型
        public string ParamDataValue { get; set; }//参数值

        public ActionParam Clone()
        {
            // Shallow copy; EnityAction.Clone uses it so each copied action owns its own parameter
            // objects.
            return (ActionParam)this.MemberwiseClone();
        }
    }
}

/*
 * Defines action operations whose display titles come from EasyEnum, plus ToSBCHTitle, which reads
 * that title from any enum value.
 */
using System;
using System.Reflection;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 图层流水动作
    /// </summary>
    public enum ActionFlowOperation
    {
        [EasyEnum(Name = "启动图层流水")]
        StartLayoutFlow,
        [EasyEnum(Name = "结束图层流水")]
        StopLayoutFlow,
    }

    /// <summary>
    /// 设备动作
    /// </summary>
    public enum ActionDeviceOperation
    {
        [EasyEnum(Name = "数值赋值")]
        ValueAss,
    }

    public static class ActionOperationExtension
    {
        /// <summary>
        /// 枚举成员的显示标题（EasyEnum 的 Name），没有标注时为成员名
        /// </summary>
        public static string ToSBCHTitle(this Enum value)
        {
            // A value with no matching field has no attribute, so its plain ToString text is
            // returned; for example an undefined (ActionFlowOperation)5 returns "5".
            FieldInfo field = value.GetType().GetField(value.ToString());
            EasyEnumAttribute attr = field == null ? null : field.GetCustomAttribute<EasyEnumAttribute>();
            return attr == null ? value.ToString() : attr.Name;
        }
    }
}

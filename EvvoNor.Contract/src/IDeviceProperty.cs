using System;

namespace EvvoNor.Contract
{
    /// <summary>
    /// 设备属性接口，位于业务逻辑层
    /// </summary>
    public interface IDeviceProperty
    {
        /// <summary>
        /// 设置系统属性（不保存到数据库）
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="value">属性值</param>
        void SetSystemProperty(String propertyName, String value);
        /// <summary>
        /// 设置用户属性（修改时直接保存到数据库）
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="value">属性值</param>
        void SetUserProperty(String propertyName, String value);
    }
}

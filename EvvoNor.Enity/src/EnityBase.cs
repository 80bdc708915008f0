/*
 * Abstract root of project entities. EnityType returns the runtime type, so each subclass reports
 * itself, and JsonIgnore keeps the property out of JSON.
 */
using System;
using Newtonsoft.Json;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 所有工程实体的根类型。EnityType为实体的类型，与Utility.EnityType中按类名登记的类型比较，
    /// 用于从工程实体中筛选某一类实体。
    /// </summary>
    [Serializable]
    public abstract class EnityBase
    {
        /// <summary>
        /// 实体类型
        /// </summary>
        [JsonIgnore]
        public Type EnityType
        {
            get { return GetType(); }
        }
    }
}

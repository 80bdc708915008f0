using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvvoNor.Utils.Avsys
{
    public partial class ResultParamsBase
    {
        /// <summary>
        /// "TRUE" 表示成功
        /// </summary>
        public string result { get; set; }

        /// <summary>
        /// 失败时的错误信息
        /// </summary>
        public string error { get; set; }
    }

    /// <summary>
    /// 新增类命令的应答
    /// </summary>
    public class InsertCount : ResultParamsBase
    {
        /// <summary>
        /// 新增的条数
        /// </summary>
        [JsonProperty("InsertCount")]
        public int Count { get; set; }
    }

    /// <summary>
    /// 设置、删除类命令的应答
    /// </summary>
    public class Result : ResultParamsBase
    {
    }

    /// <summary>
    /// 列表查询的应答
    /// </summary>
    public class SelectArrayResult<T> : ResultParamsBase
    {
        public List<T> dlg_data { get; set; }
    }
}

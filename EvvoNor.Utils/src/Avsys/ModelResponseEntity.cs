using Newtonsoft.Json;
using System.Collections.Concurrent;

namespace EvvoNor.Utils.Avsys
{
    //Avsys通讯数据实体最外层---和xml转json对应
    public class RequestEntity
    {
        /// <summary>
        /// 命令码
        /// </summary>
        [JsonProperty(PropertyName = "method")]
        public string Method { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        [JsonProperty(PropertyName = "params", NullValueHandling = NullValueHandling.Ignore)]
        public object Params { get; set; }
    }
    /// <summary>
    /// 参数体父类
    /// </summary> 
    public partial class ResultParamsBase
    {        /// <summary>
             /// 错误代码
             /// </summary>
        [JsonProperty("retCode")]
        public int RetCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        [JsonProperty("retMessage")]
        public string RetMessage { get; set; }
    }
    /// <summary>
    /// 响应结果--最外层-泛型
    /// </summary>
    public class ResponseResult<T> where T : ResultParamsBase
    {
        /// <summary>
        /// 处理结果
        /// </summary>
        [JsonProperty(PropertyName = "result")]
        public ResponseEntity<T> Result { get; set; }
    }
    /// <summary>
    /// 响应结果--最外层-object
    /// </summary> 
    public class ResponseResult
    {
        /// <summary>
        /// 处理结果
        /// </summary>
        [JsonProperty(PropertyName = "result")]
        public ResponseEntity Result { get; set; }
    }
    /// <summary>
    /// 处理结果--泛型
    /// </summary>
    public class ResponseEntity<T> where T : ResultParamsBase
    {

        /// <summary>
        /// 命令码
        /// </summary>
        [JsonProperty("method")]
        public string Method { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        [JsonProperty("params")]
        public T Params { get; set; }
    }
    /// <summary>
    /// 处理结果--object
    /// </summary> 
    public class ResponseEntity
    {
        /// <summary>
        /// 命令码
        /// </summary>
        [JsonProperty("method")]
        public string Method { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        [JsonProperty("params")]
        public object Params { get; set; }
    }
}

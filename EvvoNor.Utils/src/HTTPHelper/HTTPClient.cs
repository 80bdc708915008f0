using System.Collections.Generic;

namespace EvvoNor.Utils.HTTPHelper
{
    /// <summary>
    /// 请求方式
    /// </summary>
    public enum MethodType
    {
        POST
    }

    /// <summary>
    /// 一次HTTP请求：表单参数发往AttachUrl，ContentTime为超时秒数
    /// </summary>
    public class HTTPRequest
    {
        public MethodType MethodType { get; set; }

        public int ContentTime { get; set; }

        public bool HaveRespose { get; set; }

        public string AttachUrl { get; set; }

        /// <summary>
        /// Created with each request and never null; callers add entries rather than replace the
        /// dictionary.
        /// </summary>
        public Dictionary<string, string> ContentParams { get; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// 请求的应答，BodyContent为应答文本（请求失败时为空串）
    /// </summary>
    public class HTTPResponse
    {
        public string BodyContent { get; set; }
    }

    /// <summary>
    /// 以表单POST发送HTTPRequest，交由HttpHelper完成
    /// </summary>
    public class HTTPClient
    {
        public HTTPResponse Send(HTTPRequest request)
        {
            var paramlist = new List<HttpPostParam>();
            foreach (var item in request.ContentParams)
            {
                paramlist.Add(new HttpPostParam { Name = item.Key, Value = item.Value });
            }
            // MethodType is not read; every request goes out as a form POST.
            string body = HttpHelper.HttpPost(request.AttachUrl, paramlist, request.ContentTime);
            // With HaveRespose false the reply is dropped and BodyContent is the empty string,
            // never null.
            return new HTTPResponse { BodyContent = request.HaveRespose ? body : string.Empty };
        }
    }
}

using System;
using System.Collections.Generic;
using System.Text;

namespace EvvoNor.Utils
{
    /// <summary>
    /// 表单参数
    /// </summary>
    public class HttpPostParam
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    partial class HttpHelper
    {
        /// <summary>
        /// 把参数编码为 application/x-www-form-urlencoded 的UTF-8正文
        /// </summary>
        static byte[] GetBodyData(List<HttpPostParam> paramlist)
        {
            var sb = new StringBuilder();
            foreach (HttpPostParam p in paramlist)
            {
                // The separator goes only between pairs, so an empty list gives a zero-length
                // body.
                if (sb.Length > 0)
                    sb.Append('&');
                // Names and values are both escaped, e.g. "a b" becomes a%20b; a null Value is
                // sent as "name=".
                sb.Append(Uri.EscapeDataString(p.Name)).Append('=').Append(Uri.EscapeDataString(p.Value ?? string.Empty));
            }
            return Encoding.UTF8.GetBytes(sb.ToString());
        }
    }
}

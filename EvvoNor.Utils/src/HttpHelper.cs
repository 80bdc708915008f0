/*
 * Sends a form-urlencoded POST and returns the response body as a string. Parameters arrive either
 * as a Hashtable, with each entry turned into an HttpPostParam, or as a List<HttpPostParam>.
 * GetBodyData encodes them into the request bytes. Any exception thrown while writing the request
 * or reading the response is logged when a logger exists, and the method then returns an empty
 * string.
 */
using EvvoNor.Utils.Log;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace EvvoNor.Utils
{
    partial class HttpHelper
    {
        public static string HttpPost(string url, object date, int timeout = 2)
        {
            byte[] data;
            List<HttpPostParam> paramlist = new List<HttpPostParam>();

            // The check is by type name. Any other input is cast to List<HttpPostParam>, so a
            // different type throws InvalidCastException here, outside the try block.
            if (date.GetType().Name == "Hashtable")
            {
                Hashtable table = (Hashtable)date;
                // Keys must be strings or the foreach cast throws. A null value becomes an empty
                // string through Convert.ToString.
                foreach (string key in table.Keys)
                {
                    HttpPostParam me = new HttpPostParam();
                    me.Name = key;
                    me.Value = Convert.ToString(table[key]);
                    paramlist.Add(me);
                }
          
            }
            else
            {
                paramlist = (List<HttpPostParam>)date;
            }
             data = GetBodyData(paramlist);


            string result = "";
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.ProtocolVersion = HttpVersion.Version10;
            req.Method ="POST";
            req.ContentLength = data.Length;
            req.ContentType = "application/x-www-form-urlencoded";
            req.UserAgent = "EvvoNor";
            // timeout is in seconds, so the default of 2 becomes 2000 ms.
            req.Timeout = timeout * 1000;

            Stream reqs = null;
            try
            {
                reqs = req.GetRequestStream();
                reqs.Write(data, 0, data.Length);
                reqs.Close();

                HttpWebResponse rsp = (HttpWebResponse)req.GetResponse();
                // Uses the charset reported by the response, and falls back to UTF-8 when none is
                // given.
                Encoding encoding = string.IsNullOrEmpty(rsp.CharacterSet) ? Encoding.UTF8 : Encoding.GetEncoding(rsp.CharacterSet);
                Stream stream = rsp.GetResponseStream();
                StreamReader sr = new StreamReader(stream, encoding);
                result = sr.ReadToEnd();
                sr.Close();
                rsp.Close();
            }
            catch (Exception ex)
            {
                var log = MyLog.Log;
                if (log != null)
                {
                    log.Error("HTTP请求错误", ex);
                }
            }

            // Still "" when the request or the read failed.
            return result;
        }
    }
}

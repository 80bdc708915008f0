// Stand-in for the Avsys video-wall controller, which can't be had: its CGI endpoint
// /cgi_bin/ws_client_menu.cgi as EvvoNor.Utils.Avsys.AvsysApi calls it. It takes the form POST
// (cmd=POST_DATA, method, data=JSON) for AvsysApi's 11 methods, keeps devices, signals, signal groups
// and splice walls in memory, and answers {"result":"TRUE","error":""} (plus InsertCount for add_*,
// dlg_data for the list calls) or {"result":"FALSE","error":"<text>"}. Loopback only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace Stubs.Avsys
{
    public class AvsysServer
    {
        const string CgiPath = "/cgi_bin/ws_client_menu.cgi";
        static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        readonly object _sync = new object();
        readonly List<JsonObject> _devices = new List<JsonObject>();
        readonly List<JsonObject> _signals = new List<JsonObject>();
        readonly List<JsonObject> _groups = new List<JsonObject>();
        readonly List<JsonObject> _walls = new List<JsonObject>();
        int _lastToken;
        HttpListener _listener;
        Thread _thread;

        /// <summary>
        /// 每个请求处理后调用：方法名和应答文本（可为null）
        /// </summary>
        public Action<string, string> Log { get; set; }

        public void Start(int port)
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true, Name = "AvsysServer" };
            _thread.Start();
        }

        public void Stop()
        {
            _listener.Close();
            _thread.Join();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = _listener.GetContext();
                }
                catch (Exception)
                {
                    return; // Stop() closed the listener
                }
                try
                {
                    Handle(ctx);
                }
                catch (Exception)
                {
                    ctx.Response.Abort(); // the client went away mid-reply
                }
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            var rsp = ctx.Response;
            if (ctx.Request.HttpMethod != "POST" || ctx.Request.Url.AbsolutePath != CgiPath)
            {
                rsp.StatusCode = 404;
                rsp.Close();
                return;
            }
            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            var form = HttpUtility.ParseQueryString(body, Encoding.UTF8);
            string reply = Answer(form["cmd"], form["method"], form["data"]).ToJsonString(JsonOptions);
            Log?.Invoke(form["method"], reply);
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            rsp.ContentType = "application/json; charset=utf-8";
            rsp.ContentLength64 = bytes.Length;
            rsp.OutputStream.Write(bytes, 0, bytes.Length);
            rsp.Close();
        }

        JsonObject Answer(string cmd, string method, string data)
        {
            if (cmd != "POST_DATA")
                return Fail("unknown cmd: " + cmd);
            JsonNode arg;
            try
            {
                arg = JsonNode.Parse(data ?? "");
            }
            catch (Exception)
            {
                return Fail("bad JSON in data: " + data);
            }
            lock (_sync)
            {
                try
                {
                    switch (method)
                    {
                        case "add_devices_data":
                            return Inserted(arg.AsArray().Sum(d => Add(_devices, Copy(d), "dev")));
                        case "add_splice_wall_data":
                            return Inserted(Add(_walls, Copy(arg), "wall"));
                        case "set_splice_wall_data":
                            return SetWall(Copy(arg));
                        case "clear_device_data":
                            // 设备以及挂在设备上的信号、拼接墙一并清除；分组保留
                            _devices.Clear();
                            _signals.Clear();
                            _walls.Clear();
                            return Ok();
                        case "add_signal":
                            var signal = Copy(arg);
                            signal["token"] = null; // the controller hands out signal tokens
                            signal["parentToken"] = null;
                            return Inserted(Add(_signals, signal, "sig"));
                        case "get_signals_info":
                            return List(_signals);
                        case "get_signal_groups_info":
                            return List(_groups.Select(g =>
                            {
                                var group = Copy(g);
                                group["signals"] = new JsonArray(_signals.Where(s => Text(s, "parentToken") == Text(g, "token"))
                                    .Select(s => (JsonNode)Text(s, "token")).ToArray());
                                return group;
                            }));
                        case "set_signal_groups_signals":
                            return SetGroupSignals(Text(arg, "group_token"), arg["signal_token"].AsArray().Select(t => (string)t).ToList());
                        case "add_signal_group":
                            return Inserted(Add(_groups, new JsonObject
                            {
                                ["description"] = Text(arg, "group_description"),
                                ["parentToken"] = Text(arg, "parent_token"),
                                ["groupSeqNo"] = _groups.Count + 1,
                            }, "grp"));
                        case "del_signal":
                            string token = Text(arg, "signal_token");
                            return _signals.RemoveAll(s => Text(s, "token") == token) > 0 ? Ok() : Fail("no signal with token " + token);
                        case "select_ws_data":
                            return List(_walls);
                        default:
                            return Fail("unknown method: " + method);
                    }
                }
                catch (AvsysError ex)
                {
                    return Fail(ex.Message);
                }
                catch (Exception ex)
                {
                    // data of the wrong shape (null, array for object, number for string, ...)
                    return Fail(method + ": bad data: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// 保存一项；没有token时生成一个，token已存在则报错
        /// </summary>
        int Add(List<JsonObject> store, JsonObject item, string kind)
        {
            string token = Text(item, "token");
            if (string.IsNullOrEmpty(token))
                item["token"] = kind + "-" + (++_lastToken);
            else if (store.Any(x => Text(x, "token") == token))
                throw new AvsysError(kind + " token already exists: " + token);
            store.Add(item);
            return 1;
        }

        JsonObject SetWall(JsonObject wall)
        {
            string token = Text(wall, "token");
            int index = _walls.FindIndex(w => Text(w, "token") == token);
            if (index < 0)
                return Fail("no splice wall with token " + token);
            _walls[index] = wall;
            return Ok();
        }

        JsonObject SetGroupSignals(string groupToken, List<string> signalTokens)
        {
            if (!_groups.Any(g => Text(g, "token") == groupToken))
                return Fail("no signal group with token " + groupToken);
            var signals = new List<JsonObject>();
            foreach (string token in signalTokens)
            {
                var signal = _signals.FirstOrDefault(s => Text(s, "token") == token);
                if (signal == null)
                    return Fail("no signal with token " + token);
                signals.Add(signal);
            }
            foreach (var signal in signals)
                signal["parentToken"] = groupToken;
            return Ok();
        }

        static string Text(JsonNode node, string name)
        {
            return (string)node[name];
        }

        static JsonObject Copy(JsonNode node)
        {
            return node.DeepClone().AsObject();
        }

        static JsonObject Ok()
        {
            return new JsonObject { ["result"] = "TRUE", ["error"] = "" };
        }

        static JsonObject Fail(string error)
        {
            return new JsonObject { ["result"] = "FALSE", ["error"] = error };
        }

        static JsonObject Inserted(int count)
        {
            var reply = Ok();
            reply["InsertCount"] = count;
            return reply;
        }

        static JsonObject List(IEnumerable<JsonObject> items)
        {
            var reply = Ok();
            reply["dlg_data"] = new JsonArray(items.Select(i => (JsonNode)Copy(i)).ToArray());
            return reply;
        }

        class AvsysError : Exception
        {
            public AvsysError(string message) : base(message)
            {
            }
        }
    }
}

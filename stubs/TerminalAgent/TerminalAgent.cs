// Stand-in for a display terminal, which can't be had: the terminal's publishing service as
// EvvoNor.Controller.RuntimeControllers (EvvoNor.View, RuntimeControllers.Terminal.cs) talks to it.
// Plain TCP, one request per connection: a UTF-8 JSON line
//   {"cmd":"describe"}                          -> {"code":342,"name":..,"position":..,"version":..,"type":"wclient"}
//   {"cmd":"upload","path":"./x","length":N}    + N bytes -> the file is kept under the agent's folder
//   {"cmd":"devices","length":N}                + N bytes -> the device list is kept as devices.json there
//   {"cmd":"upgrade"}                           -> the terminal takes the files it received
// and one JSON line back with "code": 342 done, 400 a request it can't take (with "error").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace Stubs.Terminal
{
    public class TerminalAgent
    {
        public const int Done = 342;
        public const int Refused = 400;
        public const string DeviceListFile = "devices.json";

        readonly object _sync = new object();
        readonly List<string> _received = new List<string>();
        TcpListener _listener;
        Thread _thread;

        public string Folder { get; private set; }
        public string Name { get; set; } = "Terminal";
        public string Position { get; set; } = "";
        public string Version { get; set; } = "1.0.0";

        /// <summary>
        /// 升级请求之后已取用的文件（相对文件夹的路径）
        /// </summary>
        public List<string> Taken { get; } = new List<string>();

        /// <summary>
        /// 每个请求处理后调用：请求行和应答行
        /// </summary>
        public Action<string, string> Log { get; set; }

        public void Start(int port, string folder)
        {
            Start(IPAddress.Loopback, port, folder);
        }

        public void Start(IPAddress address, int port, string folder)
        {
            Folder = Path.GetFullPath(folder);
            Directory.CreateDirectory(Folder);
            _listener = new TcpListener(address, port);
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true, Name = "TerminalAgent" };
            _thread.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            _thread.Join();
        }

        void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // Stop() closed the listener
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(client));
            }
        }

        void Handle(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    string line = ReadLine(stream);
                    JsonObject reply = Answer(line, stream);
                    string text = reply.ToJsonString();
                    Log?.Invoke(line, text);
                    byte[] bytes = Encoding.UTF8.GetBytes(text + "\n");
                    stream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception)
                {
                    // the client went away mid-request
                }
            }
        }

        JsonObject Answer(string line, Stream stream)
        {
            JsonObject request;
            try
            {
                request = JsonNode.Parse(line).AsObject();
            }
            catch (Exception)
            {
                return Fail("bad request line: " + line);
            }
            string cmd = (string)request["cmd"];
            switch (cmd)
            {
                case "describe":
                    return new JsonObject
                    {
                        ["code"] = Done,
                        ["name"] = Name,
                        ["position"] = Position,
                        ["version"] = Version,
                        ["type"] = "wclient",
                    };
                case "upload":
                    return Receive((string)request["path"], (long)request["length"], stream);
                case "devices":
                    return Receive(DeviceListFile, (long)request["length"], stream);
                case "upgrade":
                    lock (_sync)
                    {
                        Taken.AddRange(_received);
                        _received.Clear();
                    }
                    return new JsonObject { ["code"] = Done };
                default:
                    return Fail("unknown command: " + cmd);
            }
        }

        /// <summary>
        /// 收下 length 字节存到文件夹里的 path；path 不能指到文件夹外
        /// </summary>
        JsonObject Receive(string path, long length, Stream stream)
        {
            string full = Path.GetFullPath(Path.Combine(Folder, path ?? ""));
            if (!full.StartsWith(Folder + Path.DirectorySeparatorChar))
                return Fail("path outside the terminal folder: " + path);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            byte[] buffer = new byte[64 * 1024];
            using (FileStream file = File.Create(full))
            {
                long left = length;
                while (left > 0)
                {
                    int read = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, left));
                    if (read == 0)
                        throw new EndOfStreamException(); // no answer: the sender sees the transfer fail
                    file.Write(buffer, 0, read);
                    left -= read;
                }
            }
            lock (_sync)
            {
                string relative = Path.GetRelativePath(Folder, full);
                _received.Remove(relative);
                _received.Add(relative);
            }
            return new JsonObject { ["code"] = Done, ["length"] = length };
        }

        static JsonObject Fail(string error)
        {
            return new JsonObject { ["code"] = Refused, ["error"] = error };
        }

        static string ReadLine(Stream stream)
        {
            var bytes = new List<byte>();
            while (true)
            {
                int b = stream.ReadByte();
                if (b < 0 || b == '\n')
                    break;
                bytes.Add((byte)b);
            }
            return Encoding.UTF8.GetString(bytes.ToArray()).TrimEnd('\r');
        }
    }
}

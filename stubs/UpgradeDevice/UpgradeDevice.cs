// Stand-in for a device that takes firmware upgrades, which can't be had: the device side of the UDP
// protocol of EvvoNor.View's UCServerSeting. It answers the search request 52 47 46 43 0B .. with an "RGFC" reply
// (byte 4 = 12, byte 14 its authorisation level, always 0: it holds no licence, byte 15 its kind, 16/17 upgrade progress value/total,
// GBK text from 18 on: the path of the package it last took), and takes the upgrade command
// ("RGFC" 09 .., byte 14 authorisation, 15-22 package size, high byte first, GBK package path from 23):
// it reads the package from that path, checks the size and keeps a copy in its folder.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.Upgrade
{
    public class UpgradeDevice
    {
        const byte Search = 0x0B;
        const byte SearchReply = 12;
        const byte Upgrade = 9;
        const int ProgressTotal = 100;

        static readonly Encoding Gbk;
        readonly object _sync = new object();
        UdpClient _udp;
        Thread _thread;
        int _progress;

        static UpgradeDevice()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Gbk = Encoding.GetEncoding("GBK");
        }

        /// <summary>
        /// 设备类型（应答第 15 字节）：1 一体机、7 M1 主控、9 中继、10 cloudlink
        /// </summary>
        public byte Kind { get; set; } = 1;

        /// <summary>
        /// 授权等级（应答第 14 字节）：授权是许可检查，替身不持有授权，始终应答 0（未授权），
        /// 所以程序的授权检查照常生效，不会向它发升级指令
        /// </summary>
        public byte AuthLevel { get { return 0; } }

        public string Folder { get; private set; }

        /// <summary>
        /// 最近取用的升级包（保存在文件夹里的路径）
        /// </summary>
        public string StoredPath { get; private set; } = "";

        public Action<string> Log { get; set; }

        public void Start(int port, string folder)
        {
            Start(IPAddress.Any, port, folder);
        }

        public void Start(IPAddress address, int port, string folder)
        {
            Folder = Path.GetFullPath(folder);
            Directory.CreateDirectory(Folder);
            _udp = new UdpClient(new IPEndPoint(address, port)) { EnableBroadcast = true };
            _thread = new Thread(Serve) { IsBackground = true, Name = "UpgradeDevice" };
            _thread.Start();
        }

        public void Stop()
        {
            _udp.Close();
            _thread.Join();
        }

        void Serve()
        {
            while (true)
            {
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try
                {
                    data = _udp.Receive(ref remote);
                }
                catch (SocketException)
                {
                    continue; // e.g. the last reply's receiver was gone (connection reset)
                }
                catch (ObjectDisposedException)
                {
                    return; // Stop() closed the socket
                }
                if (data.Length < 5 || data[0] != 0x52 || data[1] != 0x47 || data[2] != 0x46 || data[3] != 0x43)
                    continue;
                if (data[4] == Search && data.Length >= 10)
                {
                    byte[] reply = Reply();
                    _udp.Send(reply, reply.Length, remote);
                    Log?.Invoke("search from " + remote + " -> kind " + Kind + ", auth " + AuthLevel + ", progress " + _progress + "/" + ProgressTotal);
                }
                else if (data[4] == Upgrade && data.Length >= 23)
                {
                    TakeUpgrade(data, remote);
                }
            }
        }

        byte[] Reply()
        {
            byte[] path;
            int progress;
            lock (_sync)
            {
                path = Gbk.GetBytes(StoredPath);
                progress = _progress;
            }
            byte[] reply = new byte[18 + path.Length];
            reply[0] = 0x52;
            reply[1] = 0x47;
            reply[2] = 0x46;
            reply[3] = 0x43;
            reply[4] = SearchReply;
            reply[14] = AuthLevel;
            reply[15] = Kind;
            reply[16] = (byte)progress;
            reply[17] = ProgressTotal;
            Array.Copy(path, 0, reply, 18, path.Length);
            return reply;
        }

        void TakeUpgrade(byte[] data, IPEndPoint remote)
        {
            ulong size = 0;
            for (int i = 15; i < 23; i++)
                size = (size << 8) | data[i];
            string package = Gbk.GetString(data, 23, data.Length - 23);
            if (!File.Exists(package) || (ulong)new FileInfo(package).Length != size)
            {
                Log?.Invoke("upgrade from " + remote + " refused: no package of " + size + " bytes at " + package);
                return;
            }
            string target = Path.Combine(Folder, Path.GetFileName(package));
            lock (_sync)
                _progress = 0;
            using (FileStream input = File.OpenRead(package))
            using (FileStream output = File.Create(target))
            {
                byte[] buffer = new byte[64 * 1024];
                long copied = 0;
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                    copied += read;
                    lock (_sync)
                        _progress = (int)(copied * ProgressTotal / (long)size);
                }
            }
            lock (_sync)
            {
                _progress = ProgressTotal;
                StoredPath = target;
            }
            Log?.Invoke("upgrade from " + remote + ": took " + package + " (" + size + " bytes) as " + target);
        }
    }
}

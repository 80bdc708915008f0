/*
 * Drives RuntimeControllers' terminal calls (discovery, file upload, device-list hand-over and
 * upgrade) over loopback against a TerminalAgent. The constructor points the static
 * RuntimeControllers.TerminalPort at a free port before starting the agent there, so every client
 * call reaches it. The agent keeps received files in a per-instance temp folder that Dispose
 * deletes. The "EnityDevice.All" collection keeps xUnit from running these tests in parallel with
 * others in that collection that touch the shared device list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using EvvoNor.Controller;
using EnityDevice = EvvoNor.Enity.EnityDevice;
using EvvoNor.Utils;
using Newtonsoft.Json.Linq;
using Stubs.Terminal;
using Xunit;

namespace EvvoNor.Tests
{
    /// <summary>
    /// RuntimeControllers' terminal client against the TerminalAgent stand-in on loopback
    /// (TerminalPort pointed at a free port; the agent answers at 127.0.0.1).
    /// </summary>
    [Collection("EnityDevice.All")]
    public class TerminalTests : IDisposable
    {
        /// <summary>
        /// The "N" GUID format gives a unique folder name without dashes, so concurrent instances
        /// never share files.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "terminal-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Name, Position and Version are what FindClients reports back as MachineCode, PosName and
        /// Version.
        /// </summary>
        readonly TerminalAgent agent = new TerminalAgent { Name = "大厅屏", Position = "一楼", Version = "2.1.0" };

        public TerminalTests()
        {
            // TerminalPort is static and is set before the agent starts, so agent and client agree
            // on the port.
            RuntimeControllers.TerminalPort = FreePort();
            agent.Start(RuntimeControllers.TerminalPort, folder);
        }

        public void Dispose()
        {
            agent.Stop();
            Directory.Delete(folder, true);
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Turns the callback-based UploadFileClient2 into a task: progress pairs (sent, total) are
        /// collected under a lock, and the completion callback supplies the result. WaitAsync
        /// throws after 30 seconds if completion never comes.
        /// </summary>
        static async Task<(bool, List<(long, long)>)> Upload(string local, string remote)
        {
            var done = new TaskCompletionSource<bool>();
            var progress = new List<(long, long)>();
            RuntimeControllers.UploadFileClient2("127.0.0.1", local, remote, (value, tot) => { lock (progress) progress.Add((value, tot)); }, r => done.SetResult(r));
            bool result = await done.Task.WaitAsync(TimeSpan.FromSeconds(30));
            return (result, progress);
        }

        [Fact]
        public async Task FindClientsReportsTheTerminalsInTheRange()
        {
            var second = new TerminalAgent { Name = "会议室", Version = "1.0.0" };
            second.Start(IPAddress.Parse("127.0.0.3"), RuntimeControllers.TerminalPort, folder + "-2");
            try
            {
                var clients = await RuntimeControllers.FindClients("127.0.0.1", "127.0.0.4", "127.0.0.1");

                // Clients are reported in address order.
                Assert.Equal(new[] { "127.0.0.1", "127.0.0.3" }, clients.Select(c => c.Ip));
                Assert.Equal(new[] { "大厅屏", "会议室" }, clients.Select(c => c.MachineCode));
                Assert.Equal("一楼", clients[0].PosName);
                Assert.Equal("2.1.0", clients[0].Version);
            }
            finally
            {
                second.Stop();
                Directory.Delete(folder + "-2", true);
            }
        }

        [Fact]
        public async Task WithoutARangeTheServerSegmentIsSearched()
        {
            // With empty start and end addresses, the search still finds the agent at the server
            // address 127.0.0.1.
            var clients = await RuntimeControllers.FindClients("", "", "127.0.0.1");

            Assert.Equal("127.0.0.1", Assert.Single(clients).Ip);
        }

        [Fact]
        public async Task AnUploadedFileLandsInTheTerminalFolder()
        {
            // The ".." places the source file in the temp directory beside the agent folder, not
            // inside it.
            string local = Path.Combine(folder, "..", Guid.NewGuid().ToString("N") + ".exe");
            // Byte values cycle through 0 to 255, so bytes written out of order would fail the
            // comparison.
            byte[] content = Enumerable.Range(0, 200000).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(local, content);
            try
            {
                var (result, progress) = await Upload(local, "./bin/IASDesigner.exe");

                Assert.True(result);
                // The remote path "./bin/IASDesigner.exe" resolves inside the agent folder.
                Assert.Equal(content, File.ReadAllBytes(Path.Combine(folder, "bin", "IASDesigner.exe")));
                // The last progress report is (200000, 200000): every byte was sent.
                Assert.Equal((200000L, 200000L), progress.Last());
            }
            finally
            {
                File.Delete(local);
            }
        }

        [Fact]
        public async Task ARefusedUploadEndsFalseWithoutFullProgress()
        {
            string local = Path.GetTempFileName();
            File.WriteAllText(local, "工程");
            try
            {
                // A remote path leading out of the agent folder is refused.
                var (result, progress) = await Upload(local, "../outside.ias");

                Assert.False(result);
                // No progress entry reached its total, so the refused file was never fully
                // reported as sent.
                Assert.DoesNotContain(progress, p => p.Item1 == p.Item2);
            }
            finally
            {
                File.Delete(local);
            }
        }

        [Fact]
        public void TheDeviceListIsHandedToTheTerminal()
        {
            var device = new EnityDevice { Name = "投影机" };
            EnityDevice.All.Add(device);
            try
            {
                // the same content as UCUploadFile.UploadDevice hands over
                int code = RuntimeControllers.UpdateClientDeviceVersion("127.0.0.1", (c, arg) => arg.Children.SerializeJson(Encoding.UTF8, _JsonTpname.ListDevicek), 4000);

                // 342 is also what UpgradeClient returns when the terminal takes the upgrade.
                Assert.Equal(342, code);
                // The agent stores what it receives in DeviceListFile, a JSON object whose
                // "ListDevicek" array holds the devices.
                var list = JObject.Parse(File.ReadAllText(Path.Combine(folder, TerminalAgent.DeviceListFile)))["ListDevicek"];
                Assert.Equal("投影机", (string)Assert.Single(list)["Name"]);
            }
            finally
            {
                EnityDevice.All.Remove(device);
            }
        }

        [Fact]
        public void UpgradeIsTakenAndAnAddressWithoutServiceAnswers597()
        {
            Assert.Equal(342, RuntimeControllers.UpgradeClient("127.0.0.1", 4000));
            Assert.Equal(597, RuntimeControllers.UpgradeClient("127.0.0.2", 4000));
        }
    }
}

namespace EvvoNor.Tests
{
    /// <summary>
    /// WinCategoryManage's store calls: a new category (CategoryId 0) goes through DataManager.Add.
    /// </summary>
    public class CategoryTests
    {
        [Fact]
        public void ANewCategoryGetsAnIdAndShowsInTheLoadedList()
        {
            var category = new EvvoNor.Enity.SystemDeviceInfo { Name = "灯光" };

            // CategoryId is 0 before this call; Add must assign an ID and load the category.
            RuntimeControllers.DataManager.Add(category, true);

            Assert.NotEqual(0, category.CategoryId);
            Assert.Contains(category, windowsManager.DeviceManager.LoadedDevices);
            // Unloading afterwards keeps the category out of LoadedDevices for other tests.
            windowsManager.DeviceManager.UnLoadDevice(category);
        }
    }
}

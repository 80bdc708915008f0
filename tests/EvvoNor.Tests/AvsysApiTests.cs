/*
 * Runs AvsysApi over TCP loopback against an AvsysServer, checking add, read-back, change and
 * delete for signals, signal groups, splice walls and devices. xUnit builds a new instance for
 * each test, so the constructor starts a fresh server on its own port and Dispose stops it.
 * Nothing added in one test is seen by the next. The last test checks that a command the server
 * refuses becomes an Exception whose message names the offending token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using EvvoNor.Utils.Avsys;
using Stubs.Avsys;
using Xunit;

namespace EvvoNor.Tests
{
    /// <summary>
    /// AvsysApi against the AvsysServer stand-in on a free loopback port; every test gets an empty server.
    /// </summary>
    public class AvsysApiTests : IDisposable
    {
        /// <summary>
        /// Created with the instance but only listens once the constructor has chosen a port.
        /// </summary>
        readonly AvsysServer server = new AvsysServer();
        /// <summary>
        /// Built on the same port as server, so every call in a test reaches that test's server.
        /// </summary>
        readonly AvsysApi api;

        public AvsysApiTests()
        {
            // Binding to port 0 makes the OS assign an unused loopback port; the number is read
            // back and the listener is released so the server can take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The server must be listening before the first api call, which is why this precedes
            // building api.
            server.Start(port);
            // The address is passed as one "host:port" string.
            api = new AvsysApi("127.0.0.1:" + port);
        }

        public void Dispose()
        {
            // Stopping the server here frees the port and discards everything the test stored.
            server.Stop();
        }

        /// <summary>
        /// Only address and description vary between calls; deviceToken "dev-a" is the same token
        /// the device in ClearRemovesDevicesWithTheirSignalsAndWalls carries.
        /// </summary>
        static SignalAvsys Signal(string address, string description)
        {
            return new SignalAvsys { address = address, description = description, deviceIp = "127.0.0.1", deviceToken = "dev-a", protocol = "rtsp", slaveAddress = "1", system = "大屏" };
        }

        [Fact]
        public void SignalsAreAddedReadBackAndDeleted()
        {
            Assert.True(api.AddSignal(Signal("rtsp://127.0.0.1/1", "摄像头1")));
            Assert.True(api.AddSignal(Signal("rtsp://127.0.0.1/2", "摄像头2")));

            var signals = api.GetSignalsInfo();
            // Signals come back in the order they were added.
            Assert.Equal(new[] { "摄像头1", "摄像头2" }, signals.Select(s => s.description));
            Assert.Equal("rtsp://127.0.0.1/2", signals[1].address);
            Assert.Equal("大屏", signals[1].system);
            // The server assigns each signal its own token, which the delete and group calls below
            // need.
            Assert.NotEqual(signals[0].token, signals[1].token);

            Assert.True(api.DeleteSignal(signals[0].token));
            // After deleting the first signal only the second token is left.
            Assert.Equal(new[] { signals[1].token }, api.GetSignalsInfo().Select(s => s.token));
        }

        [Fact]
        public void GroupsAreAddedAndTakeTheirSignals()
        {
            Assert.True(api.AddSignalGroup("一楼"));
            Assert.True(api.AddSignalGroup("二楼", "root"));
            api.AddSignal(Signal("rtsp://127.0.0.1/1", "摄像头1"));

            var groups = api.GetSignalGroups();
            Assert.Equal(new[] { "一楼", "二楼" }, groups.Select(g => g.description));
            // A group added without a parent reads back with parent token "aaaaa", while one given
            // "root" keeps it.
            Assert.Equal(new[] { "aaaaa", "root" }, groups.Select(g => g.parentToken));
            // Sequence numbers start at 1 and follow the order of adding.
            Assert.Equal(new[] { 1, 2 }, groups.Select(g => g.groupSeqNo));

            string signalToken = api.GetSignalsInfo()[0].token;
            Assert.True(api.SetGroupSignals(signalToken, groups[1].token));
            // parentToken is read through ?. and ToString, so it may be null or not a string.
            Assert.Equal(groups[1].token, api.GetSignalsInfo()[0].parentToken?.ToString());
        }

        [Fact]
        public void SpliceWallsAreAddedChangedAndReadBack()
        {
            var wall = new SpliceWallAvsys
            {
                spliceWallName = "主墙", rows = 2, cols = 3, width = 1920, height = 1080, onWallAudio = false,
                decoders = new List<SpliceDecoder> { new SpliceDecoder { locationIndex = 1, deviceToken = "dec-1", width = 1920, height = 1080, frame = 30 } },
                audioParameter = new AudioDes { outputLocationIndex = 1, outputType = "HDMI" },
                visibleArea = new VisibleArea { useVisibleArea = false, width = 100, height = 50, x = 5, y = 6 },
            };
            Assert.True(api.AddSpliceWallData(wall));

            // Assert.Single checks there is exactly one wall and returns it for the checks below.
            var read = Assert.Single(api.GetAllSpliceWalls());
            // The wall was sent without a token, so the server must have filled one in.
            Assert.False(string.IsNullOrEmpty(read.token));
            Assert.Equal("主墙", read.spliceWallName);
            Assert.False(read.onWallAudio);
            Assert.Equal("dec-1", Assert.Single(read.decoders).deviceToken);
            Assert.Equal("HDMI", read.audioParameter.outputType);
            Assert.False(read.visibleArea.useVisibleArea);
            Assert.Equal(6, read.visibleArea.y);

            read.spliceWallName = "副墙";
            read.rows = 4;
            // The read object is sent back with its token, which selects the wall to change.
            Assert.True(api.SetSpliceWallData(read));
            var changed = Assert.Single(api.GetAllSpliceWalls());
            // One tuple compare checks that the token is kept and that both edits were stored.
            Assert.Equal((read.token, "副墙", 4), (changed.token, changed.spliceWallName, changed.rows));
        }

        [Fact]
        public void ClearRemovesDevicesWithTheirSignalsAndWalls()
        {
            var device = new DeviceDataAvsys
            {
                token = "dev-a", ip = "127.0.0.1", type = "encoder", profileDescription = "编码器",
                protocolSetting = new Protocolsetting { frameRate = 25, bitRate = 4096 },
                netSourceProfiles = new List<Netsourceprofile> { new Netsourceprofile { address = "rtsp://127.0.0.1/1", token = "src-1" } },
            };
            Assert.True(api.AddDevicesData(new List<DeviceDataAvsys> { device }));
            api.AddSignal(Signal("rtsp://127.0.0.1/1", "摄像头1"));
            api.AddSpliceWallData(new SpliceWallAvsys { spliceWallName = "主墙" });

            // Clearing devices also empties the signals and walls added after the device.
            Assert.True(api.ClearDeviceData());
            Assert.Empty(api.GetSignalsInfo());
            Assert.Empty(api.GetAllSpliceWalls());
            // the device token is free again once the devices are gone
            Assert.True(api.AddDevicesData(new List<DeviceDataAvsys> { device }));
        }

        [Fact]
        public void ARefusedCommandThrowsWithTheControllersErrorText()
        {
            // Deleting a token the server does not know throws, and the message includes that
            // token.
            var ex = Assert.Throws<Exception>(() => api.DeleteSignal("sig-missing"));
            Assert.Contains("sig-missing", ex.Message);

            api.AddSignal(Signal("rtsp://127.0.0.1/1", "摄像头1"));
            // The signal exists but the group does not, so the error text must name the group
            // token.
            ex = Assert.Throws<Exception>(() => api.SetGroupSignals(api.GetSignalsInfo()[0].token, "grp-missing"));
            Assert.Contains("grp-missing", ex.Message);

            ex = Assert.Throws<Exception>(() => api.SetSpliceWallData(new SpliceWallAvsys { token = "wall-missing" }));
            Assert.Contains("wall-missing", ex.Message);
        }
    }
}

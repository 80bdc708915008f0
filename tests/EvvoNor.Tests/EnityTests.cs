/*
 * Checks the EvvoNor.Enity entity model on paths that create no WPF object, covering window
 * commands, entity factories, action lists, function lists, XML loaders and device parameters.
 * Several tests change static state, namely Util.TemplateConfig, DBHelperFactory.DbHelper.FileName
 * and EnityDevice.All. Each test restores that state in a finally block so other tests see the
 * defaults. The xUnit collection attribute keeps these tests from running in parallel with other
 * classes in the same collection.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using EvvoNor.Enity;
using JYModel.DallModel;
using Xunit;

namespace EvvoNor.Tests
{
    /// <summary>
    /// Entity model (EvvoNor.Enity) through the code paths that create no WPF object.
    /// </summary>
    [Collection("EnityDevice.All")]
    public class EnityTests
    {
        [Fact]
        public void WindowShowSelectsHideClearsAndActionsAreTheLiveLists()
        {
            // Sending show twice checks that a repeated show keeps the window selected rather than
            // toggling it.
            var win = new EnityWindow();
            win.Execute("0,显示,1");
            win.Execute("0,显示,1");
            Assert.True(win.IsSelected);
            // A hide command whose third field is empty is expected to leave the selection
            // unchanged; only "0,隐藏,1" clears it.
            win.Execute("0,隐藏,");
            Assert.True(win.IsSelected);
            win.Execute("0,隐藏,1");
            Assert.False(win.IsSelected);
            // Assert.Same requires the dictionary to hand out the window's own lists, so actions
            // added through it reach ShowActionList and HideActionList.
            var actions = win.GetActions();
            Assert.Same(win.ShowActionList, actions["显示"]);
            Assert.Same(win.HideActionList, actions["隐藏"]);
        }

        [Fact]
        public void EveryCreateEnityKeepsTheWindowId()
        {
            // Every factory has the same (left, top, windowId) signature, so one loop can check
            // that each keeps the window ID.
            Func<double, double, string, EnityControl>[] creators =
            {
                EnityAddressBook.CreateEnity, EnityAloneSlider.CreateEnity, EnityBigScreen.CreateEnity, EnityDial.CreateEnity,
                EnityDisplayList.CreateEnity, EnityLable.CreateEnity, EnityLevel.CreateEnity, EnityLogin.CreateEnity,
                EnityLoopEdit.CreateEnity, EnityLiveBroadcast.CreateEnity, EnityRecordChannel.CreateEnity,
                EnityRecordVideo.CreateEnity, EnityScreenGroup.CreateEnity, EnityScreenPlanList.CreateEnity,
                EntityTerminalList.CreateEnity, EnitySignalPreviewList.CreateEnity, EnitySlider.CreateEnity,
                EntityDateTime.CreateEnity, EntityDeviceStatus.CreateEnity, EntityWelcome.CreateEnity,
                EntityPreview.CreateEnity, EntityProgramList.CreateEnity,
            };
            foreach (var create in creators)
            {
                EnityControl enity = create(30.7, 40, "W1");
                Assert.Equal("W1", enity.WindowID);
            }
            // For EnityLoopEdit the test also expects the fractional left 30.7 to become 30, while
            // top 40 is kept.
            var loop = EnityLoopEdit.CreateEnity(30.7, 40, "W1");
            Assert.Equal(30, loop.Left);
            Assert.Equal(40, loop.Top);
        }

        [Fact]
        public void EveryEventOfANewLoginPreviewAndProgramListTakesActions()
        {
            IEventTrigger[] triggers = { EnityLogin.CreateEnity(0, 0, "W1"), EntityPreview.CreateEnity(0, 0, "W1"), EntityProgramList.CreateEnity(0, 0, "W1") };
            // Assert.Single after one Add proves each event's list started empty and is not
            // shared; two events sharing one list would reach a count of 2.
            foreach (var list in triggers.SelectMany(t => t.GetActions().Values))
            {
                list.Add(new EnityAction());
                Assert.Single(list);
            }
        }

        [Fact]
        public void SourcesGiveNormalActionAFunctionList()
        {
            IActionSource[] sources =
            {
                new EnityWindow(), new EnityDial(), new EnityDisplayList(), new EnityMarked(), new EnityScreenPlanList(),
                new EntityTerminalList(), new EntityDateTime(), new EntityDeviceStatus(), new EntityWelcome(), new EnityDevice(),
            };
            foreach (var source in sources)
            {
                Assert.NotNull(source.GetFunctions());
            }
            // NormalAction writes Description as the action text and Name as the condition.
            var list = EntityProgramList.CreateEnity(0, 0, "W1");
            // The first function of a new programme list is expected to be its "open" function.
            var open = list.GetFunctions()[0];
            Assert.Equal("媒体播放列表：打开", open.Description);
            // The function's Name is expected to start with the source's Code but add more, so
            // each function code is unique per source.
            Assert.StartsWith(list.Code, open.Name);
            Assert.NotEqual(list.Code, open.Name);
            // A clone gets a name of its own, so its function codes are not the original's.
            Assert.NotEqual(open.Name, ((EntityProgramList)list.Clone()).GetFunctions()[0].Name);
            var preview = EntityPreview.CreateEnity(0, 0, "W1");
            Assert.NotEqual(preview.GetFunctions()[0].Name, ((EntityPreview)preview.Clone()).GetFunctions()[0].Name);
        }

        [Fact]
        public void XmlLoadersReadTheDataFiles()
        {
            TemplateConfig saved = Util.TemplateConfig;
            // The trailing separator is needed because file paths below are built by string
            // concatenation, not Path.Combine.
            string dir = Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName + System.IO.Path.DirectorySeparatorChar;
            try
            {
                Util.TemplateConfig = new TemplateConfig { DataDirectoryPath = dir };
                var memories = new ObservableCollection<EnityMemory>();
                // No memory file exists yet, so Init is expected to add nothing.
                EnityMemory.Init(memories);
                Assert.Empty(memories);

                File.WriteAllText(dir + EvvoNor.Enity.Path.MemoryPath,
                    "<Memorys><Memory ID='0123456789ABCDEF' Name='音量' Value='5' Syn='True' System='false' Mark='m'/></Memorys>");
                File.WriteAllText(dir + EvvoNor.Enity.Path.MonitorPath,
                    "<Monitors><EnityMonitor ID='A' Name='主机' MonitorType='TCP' IP='127.0.0.1' Port='9000' LocalPort='9001' DeviceID='D1'" +
                    " CodeType='UTF8' Millisecond='500' IsQuery='true' IsServer='false' QueryCommand='Q' DeviceProperty='P'/></Monitors>");
                File.WriteAllText(dir + EvvoNor.Enity.Path.ContainerPath,
                    "<Container><WindowList ID='W1'><EnityPreplanList ID='P1' Top='20' Left='10' Height='300' Width='200' BusinessType='3'/></WindowList></Container>");

                EnityMemory.Init(memories);
                var memory = memories.Single();
                // From ID "0123456789ABCDEF" the expected code is "M" followed by the ID without
                // its first three characters, giving "M3456789ABCDEF".
                Assert.Equal("M3456789ABCDEF", memory.Code);
                Assert.True(memory.IsSyn);
                Assert.False(memory.IsSystem);
                Assert.Equal("5", memory.Value);

                var monitors = new ObservableCollection<EnityMonitor>();
                EnityMonitor.Init(monitors);
                var monitor = monitors.Single();
                Assert.Equal(9000, monitor.Port);
                Assert.Equal("D1", monitor.MonitorDeviceID);
                Assert.True(monitor.IsQuery);
                // A monitor is expected to expose exactly one event, and its action list is the
                // monitor's own ActionList.
                Assert.Same(monitor.ActionList, monitor.GetActions().Values.Single());

                var plans = new ObservableCollection<EnityPreplanList>();
                EnityPreplanList.Init(plans);
                var plan = plans.Single();
                // Attribute order in the XML is Top, Left, Height, Width, BusinessType, but the
                // array compares Left, Top, Width, Height, BusinessType, giving 10, 20, 200, 300,
                // 3.
                Assert.Equal(new[] { 10, 20, 200, 300, 3 }, new[] { plan.Left, plan.Top, plan.Width, plan.Height, plan.BusinessType });
            }
            finally
            {
                Util.TemplateConfig = saved;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void DeviceParameterSettersFollowTheModelLists()
        {
            string saved = DBHelperFactory.DbHelper.FileName;
            string file = System.IO.Path.GetTempFileName();
            try
            {
                // DbHelper.LoadModelByID matches the SystemDeviceModel element by its ID attribute
                // and copies each child's inner XML into the string property of the same name.
                File.WriteAllText(file, "<Models><SystemDeviceModel ID='7'>" +
                    "<SystemParameter><Parameter Name='IP' DefaultValue='127.0.0.1'/><Parameter Name='亮度' DefaultValue='1'/></SystemParameter>" +
                    "<UserParameter><Parameter Name='亮度' DefaultValue='2'/><Parameter Name='通道' DefaultValue='3'/></UserParameter>" +
                    "</SystemDeviceModel></Models>");
                DBHelperFactory.DbHelper.FileName = file;
                var device = new EnityDevice { ID = "7" };
                device.ControlType = "";

                device.SetSystemProperty("亮度", "9");
                device.SetSystemProperty("通道", "5");
                device.SetSystemProperty("无此参数", "0");
                device.SetUserProperty("IP", "10.0.0.1");
                Assert.Equal("9", device.GetSystemProperty("亮度"));
                Assert.Equal("2", device.UserParameters.Single(p => p.Name == "亮度").Value);
                Assert.Equal("5", device.GetSystemProperty("通道"));
                Assert.Equal("127.0.0.1", device.GetSystemProperty("IP"));
                Assert.False(device.SystemPropertyExist("无此参数"));
            }
            finally
            {
                DBHelperFactory.DbHelper.FileName = saved;
                File.Delete(file);
            }
        }

        [Fact]
        public void ADecoderModelGivesADecoderThatIsListedForTheLayout()
        {
            // as MainWindow.btnAddDevice_Click adds devices from the shipped model file
            var decoder = new EnityDevice { ID = "3", Code = "D1" };
            decoder.ControlType = "";
            var projector = new EnityDevice { ID = "1", Code = "P1" };
            projector.ControlType = "";
            EnityDevice.All.Add(decoder);
            EnityDevice.All.Add(projector);
            try
            {
                Assert.Equal(DeviceClassify.Decoder, decoder.Classify);
                // Model 1 is added alongside the decoder, so the single result shows that
                // LoadFullDevice lists the decoder and leaves the model-1 device out.
                Assert.Equal("D1", Assert.Single(VideoDeviceList.LoadFullDevice()).Code);
            }
            finally
            {
                // Both devices are removed so that later tests start from the shared static list
                // as it was before.
                EnityDevice.All.Remove(decoder);
                EnityDevice.All.Remove(projector);
            }
        }
    }
}

/*
 * Runs a device search and upgrade dialog over UDP. Search_Click creates the shared UdpClient,
 * broadcasts a fixed request and lets RecvThread collect replies for a fixed window; searchSatet
 * and udp end that thread's loop, and matching devices go into fileNameDic keyed by address.
 * Btn_Save_Click uploads only if a package is chosen and that dictionary is not empty, then stores
 * the key code, server address and authorisation level and reloads serial timing settings.
 * Authorisation levels pass from replies (authIPC) to the user's level (authClient) through
 * ApplyAuthorization. UI changes go through the Dispatcher because the receive and command threads
 * are not the UI thread.
 */
namespace EvvoNor.View
{
    using EvvoNor.Common;
    using EvvoNor.Contract;
    using MahApps.Metro.Controls;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using UserInfo = EvvoNor.Enity.UserInfo;

    public partial class UCServerSeting : MetroWindow
    {
        /// <summary>
        /// True only during Search_Click's collection window; RecvThread's loop runs while it is
        /// set.
        /// </summary>
        private bool searchSatet;
        /// <summary>
        /// Authorisation level from byte 14 of the latest matching reply. SendUpgradeCommand builds
        /// nothing while it is 0.
        /// </summary>
        private int authIPC;
        /// <summary>
        /// The user's authorisation level. It is restored from the saved UserInfo and raised to
        /// authIPC by ApplyAuthorization.
        /// </summary>
        private int authClient;
        /// <summary>
        /// Set to true by ChangeElements, which RecvThread calls on each accepted reply and on
        /// socket errors. Search_Click reports an empty search only when this is set.
        /// </summary>
        private bool IsCondition;
        /// <summary>
        /// Maps a replying device's address to the path text from its reply, or to "CloudLink". It
        /// holds one entry per address and is written on the UI thread under a lock.
        /// </summary>
        private Dictionary<string, string> fileNameDic;
        /// <summary>
        /// Kept so SendUpgradeCommand can reuse it, or create one, to open the chosen package by
        /// name.
        /// </summary>
        private OpenFileDialog openFile;
        /// <summary>
        /// Byte length of the package, which is sent in the upgrade command.
        /// </summary>
        private ulong totalSize;
        /// <summary>
        /// Address or host name taken from the saved user info; SendUpgradeCommand connects to it.
        /// </summary>
        private string serverIP;
        /// <summary>
        /// Shared by the search, the receive thread and the upgrade command; setting it to null
        /// ends the receive loop.
        /// </summary>
        private UdpClient udp;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UCServerSeting()
        {
            this.fileNameDic = new Dictionary<string, string>();
            this.udp = null;
            // Registering the code-page provider makes Encoding.GetEncoding("GBK") available on
            // .NET Core and later, and both reply decoding and the upgrade command need it.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(this.UCServerSeting_Loaded);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UCServerSeting_Loaded(object sender, RoutedEventArgs e)
        {
            UserInfo info = Utils.ReadFromFile<UserInfo>(Utils.UserInfPath);
            // A saved level of 0 restores nothing. The address and level are restored together,
            // and only when an IP was saved.
            if ((info != null) && (info.authState != 0))
            {
                this.text_Auth.Text = info.keyCode;
                if (info.IP != null)
                {
                    this.txtIP.Text = info.IP;
                    this.serverIP = info.IP;
                    this.authClient = info.authState;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectFile_Click(object sender, RoutedEventArgs e)
        {
            this.openFile = new OpenFileDialog();
            this.openFile.Filter = "(*.bin)|*.bin";
            if (this.openFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.fileName.Text = this.openFile.FileName;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Btn_Save_Click(object sender, RoutedEventArgs e)
        {
            // Order matters here. The upload runs on the current search results, then the user
            // info is written with authClient as it stands before this call, and a true result
            // from WriteToFile copies authIPC into authClient.
            this.StartUpload();
            this.ApplyAuthorization(Utils.WriteToFile<UserInfo>(new UserInfo { authState = this.authClient, IP = this.serverIP, keyCode = this.text_Auth.Text }, Utils.UserInfPath));
            this.LoadUartConfig();
            this.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChangeElements(bool b, string msg)
        {
            base.Dispatcher.Invoke(() => {
                this.ShowMsg(msg);
                // The progress bar is reset to 0 with every message sent through here.
                this.pbUpload.Value = 0.0;
                this.IsCondition = b;
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowMsg(string msg)
        {
            base.Dispatcher.Invoke(() => {
                PlatformStatus platform = Common.GetPlatform();
                // On Un_16_30 all dashes are removed, so the search-count banner loses its dash
                // frame.
                if (platform == PlatformStatus.Un_16_30)
                {
                    msg = msg.Replace("-", string.Empty);
                }
                this.textMsg.Text = msg;
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Btn_Close_Click(object sender, RoutedEventArgs e)
        {
            // Clearing udp stops the receive loop at its next check.
            this.udp = null;
            this.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void Search_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A new client is made for each search. Broadcast stays off until the request is
                // sent, and ReuseAddress with ExclusiveAddressUse false lets the socket share its
                // address.
                this.udp = new UdpClient();
                this.udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                this.udp.ExclusiveAddressUse = false;
                this.udp.EnableBroadcast = false;
                this.text_Version.Text = "0.0.0";
                this.text_Auth.Text = string.Empty;
                // Nothing is sent unless the chosen package file exists.
                if (!File.Exists(this.fileName.Text.Trim()))
                {
                    this.ShowMsg("升级包不存在，请重新选择");
                }
                else
                {
                    UIElement btnSearch = (UIElement) sender;
                    // Earlier results are dropped so the count reflects this search only.
                    this.fileNameDic.Clear();
                    this.ShowMsg("同时正在升级的设备不能过12个,请耐心等待");
                    // Ten-byte search request. Its fifth byte is 11, while the replies RecvThread
                    // accepts carry 12 there.
                    byte[] dgram = new byte[] { 0x52, 0x47, 70, 0x43, 11, 0, 0, 1, 1, 0 };
                    this.searchSatet = true;
                    btnSearch.IsEnabled = false;
                    // Waits 3000 ms with the button disabled before broadcasting.
                    await Task.Delay(0xbb8);
                    this.udp.EnableBroadcast = true;
                    // Sending binds the client to a local port, so RecvThread, which starts right
                    // after, receives the replies on that same socket.
                    this.udp.Send(dgram, dgram.Length, new IPEndPoint(IPAddress.Broadcast, Constants.serverBroadCastPort));
                    this.RecvThread();
                    // Replies are collected for 4000 ms. Clearing searchSatet then ends the
                    // receive loop once its current Receive returns.
                    await Task.Delay(0xfa0);
                    this.searchSatet = false;
                    this.udp.EnableBroadcast = false;
                    // The empty-search message appears only when IsCondition is set; otherwise the
                    // count is shown, even when it is 0.
                    if ((this.fileNameDic.Count == 0) && this.IsCondition)
                    {
                        this.ShowMsg("当前没有搜索到需要升级的驱动器");
                    }
                    else
                    {
                        this.ShowMsg(string.Format("------共搜索到{0}台设备------", this.fileNameDic.Count));
                    }
                    btnSearch.IsEnabled = true;
                }
            }
            catch (Exception exception)
            {
                this.ChangeElements(true, exception.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RecvThread()
        {
            new Thread(delegate ()
            {
                // The loop ends when udp is cleared by Close or when the search window ends.
                while ((this.udp != null) && this.searchSatet)
                {
                    try
                    {
                        IPEndPoint remoteEP = new IPEndPoint(IPAddress.Any, 0);
                        byte[] sourceArray = this.udp.Receive(ref remoteEP);
                        // A reply is accepted only if it has at least 18 bytes, does not come from
                        // Constants.serverIP, starts with the same four bytes as the request and
                        // has 12 as its fifth byte.
                        if ((((sourceArray != null) && (sourceArray.Length >= 0x12)) && ((remoteEP.Address.ToString() != Constants.serverIP) && ((sourceArray[0] == 0x52) && (sourceArray[1] == 0x47)))) && ((sourceArray[2] == 70) && ((sourceArray[3] == 0x43) && (sourceArray[4] == 12))))
                        {
                            // Byte 14 is the device's authorisation level, kept in authIPC. A higher
                            // level than the current nonzero one prompts the user, and Yes copies
                            // authIPC into authClient.
                            this.authIPC = sourceArray[14];
                            // The user is prompted only for a level higher than a nonzero current
                            // one; when authClient is 0 the level is just recorded.
                            if ((sourceArray[14] > this.authClient) && (this.authClient != 0))
                            {
                                MessageBoxResult result1 = System.Windows.MessageBox.Show("当前发现新版本授权码，是否采用此新版本授权码", "提示", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                                this.ApplyAuthorization(result1 == MessageBoxResult.Yes);
                            }
                            // Byte 15 is compared below with 1, 7, 9 and 10 to match the device to
                            // the chosen package. Bytes 16 and 17 feed ReportProgress, and
                            // everything from byte 18 on is read as GBK text.
                            int num2 = sourceArray[15];
                            int index = sourceArray[16];
                            int num4 = sourceArray[17];
                            int num5 = sourceArray.Length - 0x12;
                            byte[] dst = new byte[num5];
                            Array.Copy(sourceArray, 0x12, dst, 0, num5);
                            string path = Encoding.GetEncoding("GBK").GetString(dst);
                            // For example, bytes 16 and 17 of 3 and 6 set the bar to 0.5.
                            this.ReportProgress(index, num4);
                            this.ChangeElements(true, "指令下发完后，请等待几分钟后重启电源...");
                            base.Dispatcher.Invoke(delegate {
                                lock (this.fileNameDic)
                                {
                                    // A second reply from the same address is ignored, so each
                                    // device is counted once.
                                    if (!this.fileNameDic.ContainsKey(remoteEP.Address.ToString()))
                                    {
                                        // A package named HuanQPU_M1_Main.bin matches code 7, a
                                        // path containing 中继_ matches 9, and any other package
                                        // matches 1.
                                        if (!(Path.GetFileName(this.fileName.Text) == "HuanQPU_M1_Main.bin"))
                                        {
                                            if (this.fileName.Text.IndexOf("中继_") >= 0)
                                            {
                                                if (num2 == 9)
                                                {
                                                    this.fileNameDic.Add(remoteEP.Address.ToString(), path);
                                                }
                                            }
                                            else if (num2 == 1)
                                            {
                                                this.fileNameDic.Add(remoteEP.Address.ToString(), path);
                                            }
                                        }
                                        else if (num2 == 7)
                                        {
                                            this.fileNameDic.Add(remoteEP.Address.ToString(), path);
                                        }
                                        // Separately, code 10 matches when the package's
                                        // lowercased file name is exactly cloudlink or
                                        // cloudlink_debug, with no extension. That entry is stored
                                        // as CloudLink instead of the reply's text.
                                        if ((!this.fileNameDic.ContainsKey(remoteEP.Address.ToString()) && (num2 == 10)) && ((Path.GetFileName(this.fileName.Text.ToLower()) == "cloudlink") || (Path.GetFileName(this.fileName.Text.ToLower()) == "cloudlink_debug")))
                                        {
                                            this.fileNameDic.Add(remoteEP.Address.ToString(), "CloudLink");
                                        }
                                    }
                                }
                            });
                        }
                    }
                    catch (SocketException exception)
                    {
                        // One socket error code is ignored and other errors are shown. The loop
                        // carries on with the next Receive in either case.
                        if (exception.ErrorCode != 0x2738)
                        {
                            this.ChangeElements(true, exception.Message);
                        }
                    }
                    catch (Exception exception2)
                    {
                        this.ShowMsg(exception2.Message);
                    }
                }
            }) { 
                IsBackground = true
            }.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartUpload()
        {
            // Nothing happens before the window has initialised.
            if (base.IsInitialized)
            {
                if (this.fileName.Text.Trim() == string.Empty)
                {
                    this.ShowMsg("请选择升级包");
                }
                else if (this.fileNameDic.Count == 0)
                {
                    this.ShowMsg("没有可更新的设备");
                }
                else
                {
                    this.textMsg.Text = string.Empty;
                    this.pbUpload.Value = 0.0;
                    PlatformStatus platform = Common.GetPlatform();
                    // X_ALL uses UploadM1Bin, and every other platform uses UploadAIO.
                    if (platform != PlatformStatus.X_ALL)
                    {
                        this.UploadAIO();
                    }
                    else
                    {
                        this.UploadM1Bin();
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendUpgradeCommand()
        {
            try
            {
                // Without an authorisation level from a reply, no command is built.
                if (this.authIPC != 0)
                {
                    IPAddress address;
                    if (this.openFile == null)
                    {
                        this.openFile = new OpenFileDialog();
                        this.openFile.Filter = "(*.bin)|*.bin";
                    }
                    this.openFile.FileName = this.fileName.Text;
                    // OpenFile is used only to read the length; the stream is closed right after.
                    using (Stream stream = this.openFile.OpenFile()) { this.totalSize = (ulong) stream.Length; }
                    // Layout: five marker bytes ending in 9, fixed bytes at 5 to 13, the level at
                    // 14, the 8-byte size at 15 to 22 and the GBK path from 23. A path of 10 GBK
                    // bytes gives a 33-byte command.
                    byte[] sourceArray = new byte[0x17 + Encoding.GetEncoding("GBK").GetByteCount(this.openFile.FileName)];
                    Array.Copy(new byte[] { 0x52, 0x47, 70, 0x43, 9 }, 0, sourceArray, 0, 5);
                    sourceArray[5] = 11;
                    sourceArray[6] = 9;
                    sourceArray[7] = 6;
                    sourceArray[8] = 0x15;
                    sourceArray[9] = 11;
                    sourceArray[10] = 0x35;
                    sourceArray[11] = 0x15;
                    sourceArray[12] = 0x2b;
                    sourceArray[13] = 9;
                    // authIPC is only ever set from a single reply byte or left at 0, so it fits
                    // the 0 to 255 range that byte.Parse accepts.
                    sourceArray[14] = byte.Parse(this.authIPC.ToString());
                    Array.Copy(Utils.LongToBytes(this.totalSize), 0, sourceArray, 15, 8);
                    Array.Copy(Encoding.GetEncoding("GBK").GetBytes(this.openFile.FileName), 0, sourceArray, 0x17, Encoding.GetEncoding("GBK").GetByteCount(this.openFile.FileName));
                    if (this.serverIP == null)
                    {
                        this.ShowMsg("连接设备失败");
                    }
                    else
                    {
                        // A literal address is used directly; otherwise the first DNS result is
                        // taken. Connecting fixes the default peer, which the Send below needs
                        // because it passes no endpoint.
                        if (IPAddress.TryParse(this.serverIP, out address))
                        {
                            // This reuses the client that Search_Click created, so a search must
                            // have run first.
                            this.udp.Client.Connect(address, Constants.serverBroadCastPort);
                        }
                        else
                        {
                            this.udp.Client.Connect(Dns.GetHostEntry(this.serverIP).AddressList[0], Constants.serverBroadCastPort);
                        }
                        this.udp.Send(sourceArray, sourceArray.Length);
                    }
                }
            }
            catch (Exception exception)
            {
                this.ShowMsg(exception.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartUpgradeCommandThread()
        {
            // Runs SendUpgradeCommand off the UI thread; its messages go back through the
            // Dispatcher in ShowMsg.
            new Thread(new ThreadStart(this.SendUpgradeCommand))
            {
                IsBackground = true
            }.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReportProgress(long value, long tot)
        {
            base.Dispatcher.Invoke(delegate {
                // The bar's range is 0 to 1 in XAML, so the value is the plain fraction value /
                // tot; a total of 0 shows no progress.
                this.pbUpload.Value = tot == 0 ? 0 : (double) value / tot;
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyAuthorization(bool result)
        {
            if (result)
            {
                // A false result leaves authClient unchanged.
                this.authClient = this.authIPC;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadUartConfig()
        {
            UartConfig uartConfig = WcfHelper.GetUartConfig();
            // When no configuration comes back, the serial timing values stay as they were.
            if (uartConfig != null)
            {
                SerialPortManager.Uart_RestSteps = uartConfig.A_IntervalTime;
                SerialPortManager.Uart_RestTime = uartConfig.S_IntervalTime;
            }
        }
    }
}

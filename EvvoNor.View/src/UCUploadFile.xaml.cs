/*
 * Lets the user find clients on the network by IP range, then push a file to them: a device file
 * or a .ias project to every checked client, or the designer executable to the selected row
 * followed by an upgrade request. Btn_Search_Click fills mClients, the grid's item source, from
 * RuntimeControllers.FindClients, and the device and project uploads pick their targets by each
 * row's Selected flag in that collection. Each upload goes through
 * RuntimeControllers.UploadFileClient2 with two callbacks: a progress callback that sends the
 * follow-up request once the transfer is whole, and a completion callback that ends that client's
 * wait. A ManualResetEvent or CountdownEvent lets a background task wait for the clients before it
 * re-enables the grid and title bar that ChangeElements disabled.
 */
using EvvoNor.Language;
using EvvoNor.Enity;
using EvvoNor.Controller;
using EvvoNor.Utils;
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections;
using Common;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using EvvoNor.Utils.Avsys;
using System.Text.RegularExpressions;
using System.Threading;

namespace EvvoNor.View
{
    /// <summary>
    /// UCUploadFile.xaml 的交互逻辑
    /// </summary>
    public partial class UCUploadFile : Window
    {
         
        /// <summary>
        /// Full path of the file to upload; its ending picks device or project upload in
        /// Btn_upload_Click, and it is the local source passed to UploadFileClient2.
        /// </summary>
        private string Path;
        /// <summary>
        /// Only checked for being empty before a device or project upload starts.
        /// </summary>
        private string[] FileNames;
        /// <summary>
        /// Server address handed to FindClients; empty when no filter is typed or after an active
        /// range filter is dropped.
        /// </summary>
        private string serverIP;
        /// <summary>
        /// True while a range filter is in force, so the next search click clears the filter
        /// instead of searching.
        /// </summary>
        private bool IsCondition;
        /// <summary>
        /// Rows of the client grid, set as its ItemsSource on each search; device and project
        /// uploads choose targets by each row's Selected flag.
        /// </summary>
        private ObservableCollection<MClientDescribe> mClients;
        /// <summary>
        /// Keeps the path and file names for later uploads; the grid stays empty until the first
        /// search.
        /// </summary>
        public UCUploadFile(string _path, string[] fileNames)
        {
            InitializeComponent();

            Path = _path;
            FileNames = fileNames;

            mClients = new ObservableCollection<MClientDescribe>();
        }

        private async void Btn_UploadClient_Click(Object sender, RoutedEventArgs e)
        {
            // Nothing can be upgraded without a selected row, and the progress bar is shown only
            // while UploadClient is awaited.
            if (dataGrid_Client.SelectedIndex == -1)
                return;

            pbUpload.Visibility = Visibility.Visible;

            await UploadClient();

            pbUpload.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Toggles between running a search and dropping an active range filter; with an empty text
        /// box it searches with empty start, end and server values.
        /// </summary>
        private async void Btn_Search_Click(Object sender, RoutedEventArgs e)
        {
            if (IsCondition)
            {
                serverIP = "";
                IsCondition = false;
                Btn_Search.Content = LanguageConfig.Language.UC_DeviceQuery; ;
            }
            else
            {
                string startIP = "";
                string endIP = "";
                if (!txtIP.Text.Trim().Equals(""))
                {
                    //查询过滤条件，ip地址段查询
                    string ip = txtIP.Text.Trim();
                    // mc counts matches of the two-address form a.b.c.d-a.b.c.d, which tells a
                    // multi-segment range apart from the one-segment form tested next.
                    MatchCollection mc = Regex.Matches(ip, @"(([01]?[0-9]{1,2}|2([0-4][0-9]|5[0-5]))\.)(([01]?[0-9]{1,2}|2([0-4][0-9]|5[0-5]))\.)(([01]?[0-9]{1,2}|2([0-4][0-9]|5[0-5]))\.)([0-9]{0,3})(\b-\b)(([01]?[0-9]{1,2}|2([0-4][0-9]|5[0-5]))\.)(([01]?[0-9]{1,2}|2([0-4][0-9]|5[0-5]))\.)(([01]?[0-9]{1,2}|2([0-4][0-9]|5[0-5]))\.)([0-9]{0,3})");

                    //同网段查询:192.168.1.5-147
                    if (Regex.Matches(ip, @"(^(?:(?:25[0-5]|2[0-4]\d|[01]?\d?\d)\.){3}(?:25[0-5]|2[0-4]\d|[01]?\d?\d))(-(?<value>25[0-5]|2[0-4]\d|[01]?\d?\d)){0,1}$").Count == 1)
                    {
                        string[] newValues = ip.Split('-');
                        serverIP = newValues[0];

                        LanScreenService.IpInterval(newValues[0], int.Parse(newValues.Length > 1 ? newValues[1] : newValues[0].Split('.').Last()), out startIP, out endIP);

                        //用于本地服务器ip刷新条件
                        if (mc.Count == 1)
                            IsCondition = true;

                        Btn_Search.Content = LanguageConfig.Language.UC_DeviceQueryStop;
                    }
                    //以多断网查询:192.168.1.5-192.168.3.107  
                    else if (mc.Count == 1)
                    {
                        string[] newValues = ip.Split('-');
                        // Both ends must be unicast addresses, otherwise the condition error is
                        // shown and no search runs.
                        if (NetWorkApi.IsUnicastAddress(newValues[0]) && NetWorkApi.IsUnicastAddress(newValues[1]))
                        {
                            startIP = newValues[0];
                            endIP = newValues[1];
                            // The server address is the last entry of the local IP address list.
                            serverIP = LanScreenService.GetLocalIPAddress()[LanScreenService.GetLocalIPAddress().Count - 1].ToString();

                            IsCondition = true;

                            Btn_Search.Content = LanguageConfig.Language.UC_DeviceQueryStop;
                        }
                        else
                        {
                            new Action(delegate() { WinMessage win = new WinMessage(LanguageConfig.Language.UC_DeviceConditionError); win.ShowDialog(); win.Focus(); })();
                            return;
                        }
                    }
                    else
                    {
                        // Text in neither form shows the same error and leaves the filter and the
                        // grid untouched.
                        new Action(delegate() { WinMessage win = new WinMessage(LanguageConfig.Language.UC_DeviceConditionError); win.ShowDialog(); win.Focus(); })();
                        return;
                    }
                }

                //搜索并刷新显示
                List<MClientDescribe> values = await RuntimeControllers.FindClients(startIP, endIP, serverIP);

                // Clearing and re-binding drops the rows of the previous search before the new
                // results are added.
                mClients.Clear();
                dataGrid_Client.ItemsSource = mClients;

                foreach (var value in values)
                {
                    if (dataGrid_Client.Items.Count != 0)
                    {
                        IList<MClientDescribe> newValue = dataGrid_Client.ItemsSource as IList<MClientDescribe>;
                        if (newValue != null)
                        {
                            MClientDescribe item = newValue.FirstOrDefault(c => { return c.Ip.Equals(value.Ip); });
                            if (item != null)
                            {
                                newValue.Remove(item);
                            }
                        }
                    }
                    mClients.Add(value);
                }
            }
        }
       
        private void Btn_upload_Click(object sender, RoutedEventArgs e)
        {
            // An empty path or an empty name list ends the click before any UI change.
            if (Path.Equals("") || FileNames.Count() == 0)
                return;

            ChangeElements(false, LanguageConfig.Language.UC_Ing_FileUploaded);

            // Files ending in the device file name go out as device data and .ias files as a
            // project; any other ending starts no upload.
            if (Path.EndsWith(ProinfoNames.DeviceFileName))
            {
                UploadDevice();
            }
            else
            {
                if (Path.EndsWith(".ias"))
                    UploadProj();
            }
        }

        /// <summary>
        /// Sends IASDesigner.exe from the app folder to ./bin/IASDesigner.exe on the selected row's
        /// client and then asks that client to upgrade.
        /// </summary>
        private async Task UploadClient()
        {
            #region

            ChangeElements(false, LanguageConfig.Language.UC_Ing_Upgrade);

            MClientDescribe item = dataGrid_Client.SelectedItem as MClientDescribe;

            await Task.Run(new Action(delegate()
              {
                  // Stays a failure unless the upgrade request after a whole upload answers 342.
                  int ret = RuntimeControllers.ResultFailed;
                  if (item != null)
                  {
                      // Set by the progress callback once the upgrade request has answered; the
                      // completion callback waits on it before it writes the final result.
                      ManualResetEvent handler = new ManualResetEvent(false);
                      string localPath = FileHelper.GetAppPath();

                      //控制一次只能升级一台
                      string lockstr = "Upload";

                      bool isSucess = false;

                      RuntimeControllers.UploadFileClient2(item.Ip, localPath + ProinfoNames.AppFolderName + @"\IASDesigner.exe", @"./bin/IASDesigner.exe", (value, tot) =>
                      {
                          if (value == tot)
                          {
                              // ret and isSucess are written here on the callback's thread and
                              // read later by the completion callback.
                              ret = RuntimeControllers.UpgradeClient(item.Ip, 4000);
                              isSucess = ret == 342;

                              lock (lockstr)
                              {
                                  if (isSucess)
                                      item.Result = LanguageConfig.Language.UC_Upgrade_ing;

                                  handler.Set();
                              }
                          }
                      }, (result) =>
                      {
                          if (result)
                          {
                              // After a successful transfer the completion waits 3 s and then
                              // until the upgrade answer is recorded; a failed transfer skips the
                              // wait and reports with ret unchanged.
                              Thread.Sleep(3000);
                              handler.WaitOne();
                          }
                          //结果显示
                          Application.Current.Dispatcher.Invoke(new Action(delegate
                          {
                              // The row's Result is set on the UI thread, replacing the upgrading
                              // text set earlier; 597 gets its own no-services text, separate from
                              // a general failure.
                              if (ret == 342)
                              {
                                  item.Result = LanguageConfig.Language.UC_Handling_Success;
                              }
                              else if (ret == 597)
                              {
                                  item.Result = LanguageConfig.Language.UC_Handling_NoServices;
                              }
                              else
                              {
                                  item.Result = LanguageConfig.Language.UC_Handling_Failed;
                              }

                              pbUpload.Visibility = Visibility.Hidden;
                          }));
                      });
                  };
              }));
            #endregion 
        }

        /// <summary>
        /// Pushes the device file to every checked client in parallel and, after each whole
        /// transfer, sends the device list through UpdateClientDeviceVersion.
        /// </summary>
        private void UploadDevice()
        {
            #region
            ChangeElements(false, LanguageConfig.Language.UC_Ing_DeviceUploaded);

            //硬件同步控制器
            int pending = mClients.Count(c => c.Selected);
            // Starts signalled when nothing is checked, so the waiting task re-enables the UI at
            // once; with 3 checked clients, the third completion takes pending from 1 to 0 and
            // sets it.
            ManualResetEvent handler = new ManualResetEvent(pending == 0);

            bool isSucess = true;

            mClients.Where(c => c.Selected).AsParallel().ForAll(value => { RuntimeControllers.UploadFileClient2(value.Ip, Path, @"./" + ProinfoNames.DeviceFileName, (s, tot) =>
            {
                if (tot == s)
                {
                    if (!RuntimeControllers.UpdateClientDeviceVersion(value.Ip, (MClientDescribe c, EnityDevice arg) =>
                    {
                        // The payload is the device tree's children, serialized as JSON with the
                        // device manager's text coding.
                        return arg.Children.SerializeJson(windowsManager.DeviceManager.TextFileCoding,_JsonTpname.ListDevicek);

                    }, 4000).Equals(342))
                    {
                        // Any answer other than 342 turns the shared flag false for the whole run,
                        // and the final message then reports failure.
                        isSucess = false;
                    }

                    Application.Current.Dispatcher.Invoke(new Action(delegate
                    {
                        if (isSucess)
                        {
                            value.Result = LanguageConfig.Language.UC_Handling_Success;
                        }
                        else
                        {
                            value.Result = LanguageConfig.Language.UC_Handling_Failed;
                        }
                    }));
                }

            }
            , r => { isSucess = isSucess && r; if (Interlocked.Decrement(ref pending) == 0) handler.Set(); }); });

            // Waits off the UI thread so the window stays responsive, then shows one overall
            // message and re-enables the controls.
            Task.Run(new Action(delegate()
            {
                handler.WaitOne();

                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    ChangeElements(true, isSucess ? LanguageConfig.Language.UC_DeviceHandling_Success : LanguageConfig.Language.UC_DeviceHandling_Failed);
                }));
            }));
            #endregion
        }

        /// <summary>
        /// Pushes the project file to every checked client and asks each one to upgrade.
        /// </summary>
        private void UploadProj()
        {
            #region 
            #region

            ChangeElements(false, LanguageConfig.Language.UC_Ing_ProUploaded);
            // The checked rows are taken once, so the event's count matches the number of
            // completion callbacks that signal it.
            List<MClientDescribe> clients = mClients.Where(c => c.Selected).ToList();
            // A count of zero leaves the event already set, so the Wait below returns at once when
            // nothing is checked.
            CountdownEvent uploads = new CountdownEvent(clients.Count);
            clients.AsParallel().ForAll(client =>
            {
                RuntimeControllers.UploadFileClient2(client.Ip, Path, @"./" + ProinfoNames.ProinfoFileName, (value, tot) =>
                 {
                     if (value == tot)
                     {
                         // Each client's upgrade answer goes only to its own row, with 342 marking
                         // success.
                         int ret = RuntimeControllers.UpgradeClient(client.Ip, 4000);
                         Application.Current.Dispatcher.Invoke(new Action(delegate
                         {
                             if (ret == 342)
                             {
                                 client.Result = LanguageConfig.Language.UC_Handling_Success;
                             }
                             else
                             {
                                 client.Result = LanguageConfig.Language.UC_Handling_Failed;
                             }
                         }));
                     }

                 }, result =>
                  {
                      uploads.Signal();
                  });
            });

            // A copy of the uploaded file is kept in the app's backup folder under the same name,
            // replacing any earlier copy.
            FileInfo fileInfo = new FileInfo(Path);
            string name = fileInfo.Name;
            ////获取文件名之前的路径
            string backLocation = FileHelper.GetAppPath() + ProinfoNames.BackFolderName;
            //如果目录不存在，建立目录
            if (!Directory.Exists(backLocation))
                Directory.CreateDirectory(backLocation);
            //备份上传文件
            System.IO.File.Copy(fileInfo.FullName, backLocation + "/" + name, true);
            // The end message is shown once every upload has ended; the per-client results update
            // the rows on their own.
            Task.Run(new Action(delegate()
            {
                uploads.Wait();
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    pbUpload.Visibility = Visibility.Hidden;

                    // The file-success text is shown whatever answers the individual clients gave.
                    textMsg.Text = LanguageConfig.Language.UC_Handling_FileSuccess;
                    dataGrid_Client.IsEnabled = true;
                    Border_Title.IsEnabled = true;

                    panel_Client.Visibility = Visibility.Visible;
                }));
            }));
            #endregion
            #endregion
        }

        /// <summary>
        /// b true shows the client panel and enables the grid and title bar, false hides and
        /// disables them, and msg replaces the status text either way.
        /// </summary>
        private void ChangeElements(bool b, string msg)
        {
            // Task.Run hands the UI update off to another thread, so it may land after the
            // caller goes on.
            Task.Run(new Action(delegate()
            {
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    panel_Client.Visibility = b ? Visibility.Visible : Visibility.Hidden;
                    ShowMsg(msg);
                    dataGrid_Client.IsEnabled = b;
                    Border_Title.IsEnabled = b;

                }));
            }));
        }

        /// <summary>
        /// Sets the status text directly on the UI thread and through the dispatcher otherwise;
        /// ChangeElements calls it from the dispatcher, so it takes the direct path there.
        /// </summary>
        private void ShowMsg(string msg)
        {
            //显示提示消息
            if (textMsg.Dispatcher.CheckAccess())
            {
                textMsg.Text = msg;
            }
            else
            {
                textMsg.Dispatcher.Invoke(
                        new Action(delegate()
                        {
                            textMsg.Text = msg;
                        }), null);
            }
        }

        private void Btn_Close_Click(object sender, RoutedEventArgs e)
        {
            // The close runs on a pool thread, where CheckAccess is false, so the window is closed
            // through Dispatcher.Invoke.
            Task.Run(new Action(delegate()
            {
                if (this.Dispatcher.CheckAccess())
                {
                    this.Close();
                }
                else
                {
                    this.Dispatcher.Invoke(
                      new Action(delegate()
                      {
                          this.Close();
                      }), null);
                }
            }));
        }
    }
}

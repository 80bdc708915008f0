using System;
using System.Windows;
using System.Windows.Controls;
using EvvoNor.Enity;
using EvvoNor.Plugin;
using EvvoNor.Utils;

namespace EvvoNor.View
{
    /// <summary>
    /// MonitorProperty.xaml 的交互逻辑
    /// </summary>
    public partial class MonitorProperty : UserControl
    {
        /// <summary>
        /// True once built from an existing monitor; it switches OK between updating and adding.
        /// </summary>
        bool isEidt = false;
        public MonitorProperty()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the default constructor so the components exist before fields are filled;
        /// query settings load only when checkSType is True.
        /// </summary>
        public MonitorProperty(EvvoNor.Enity.EnityMonitor info)
            : this()
        {

            this.textName.Text = info.Name;
            if (info.checkSType == CheckDeviceType.True)
            {
                this.ckQuery.IsChecked = true;
                this.cbCodeType.IsEnabled = true;
                this.cbDevice.IsEnabled = true;
                this.textCommand.IsEnabled = true;
                this.cbProperty.IsEnabled = true;
                this.textIP.IsEnabled = true;
                this.textMsec.IsEnabled = true;

                this.cbDevice.SelectedValuePath = "DevId";
                this.cbDevice.DisplayMemberPath = "DevName";
                this.cbDevice.ItemsSource = Global.Current.Project.Devices;
                this.cbProperty.DisplayMemberPath = "NAME";
                this.cbProperty.SelectedValuePath = "NAME";
                // The property list depends on the device, so it is bound only when a device is
                // present.
                if (info.device != null)
                {
                    this.cbDevice.SelectedValue = info.device.DevId;
                    this.cbProperty.ItemsSource = info.device.DriverProperty.Parameters;
                }

                this.textPort.Value = info.port;
                this.textIP.Text = info.ip;
                this.textCommand.Text = info.queryCommand;
                this.textMsec.Value = info.queryMSec;
            }
            else
            {
                this.ckQuery.IsChecked = false;
                this.cbCodeType.IsEnabled = false;
                this.cbDevice.IsEnabled = false;
                this.textCommand.IsEnabled = false;
                this.cbProperty.IsEnabled = false;
                this.textIP.IsEnabled = false;
                this.textMsec.IsEnabled = false;
            }
            // ConnectType is stored as the index into the monitor type list: 0 TCP, 1 TCP query, 2
            // UDP, 3 UDP multicast.
            this.cbMonitorType.SelectedValue = info.ConnectType;
            this.cbIsServer.IsChecked = info.isServer;
            this.numer_localPort.Value = info.localPort;
            
            this.textName.IsEnabled = false;
            
            this.isEidt = true;
        }

        /// <summary>
        /// Checking query picks the first code type and rebinds the device list; unchecking picks
        /// the second code type and disables the query fields.
        /// </summary>
        private void CkQuery_Click(object sender, RoutedEventArgs e)
        {
            if (this.ckQuery.IsChecked.Value)
            {
                this.cbCodeType.SelectedIndex = 0;

                this.cbDevice.IsEnabled = true;

                this.textCommand.IsEnabled = true;
                this.cbProperty.IsEnabled = true;
                this.textIP.IsEnabled = true;
                this.textMsec.IsEnabled = true;
                this.cbDevice.SelectedValuePath = "DevId";
                this.cbDevice.DisplayMemberPath = "DevName";
                this.cbDevice.ItemsSource = Global.Current.Project.Devices;
                this.cbProperty.DisplayMemberPath = "NAME";
                this.cbProperty.SelectedValuePath = "NAME";


            }
            else
            {
                this.cbCodeType.SelectedIndex = 1;
                this.cbDevice.IsEnabled = false;
                this.textCommand.IsEnabled = false;
                this.cbProperty.IsEnabled = false;
                this.textIP.IsEnabled = false;
                this.textMsec.IsEnabled = false;
            }
        }

        /// <summary>
        /// Refreshes the property list whenever a device is chosen; a null selection leaves the old
        /// list.
        /// </summary>
        private void CbDevice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EnityDevice device = this.cbDevice.SelectedItem as EnityDevice;
            if (device != null)
                this.cbProperty.ItemsSource = device.DriverProperty.Parameters;
        }

        /// <summary>
        /// Any visibility change of the device box hides the device grid and resets the type to the
        /// first entry.
        /// </summary>
        private void CbDevice_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.gridDev.Visibility = System.Windows.Visibility.Collapsed;
            this.gridNet.Visibility = System.Windows.Visibility.Visible;
            this.gridQuery.Visibility = System.Windows.Visibility.Visible;
            this.cbMonitorType.SelectedIndex = 0;
        }

        private void MonitorProperty_Loaded(object sender, RoutedEventArgs e)
        {
            Utils.DeviceUtility.GetAllNetWorkAdapters(this.textIP);
        }

        /// <summary>
        /// Names must be unique among monitors; in edit mode a match is allowed only when it is the
        /// monitor being edited.
        /// </summary>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.isEidt)
            {
                foreach (EnityMonitor mon in Global.Current.Project.Monitors)
                {
                    if (mon.Name == this.textName.Text)
                    {
                        if (mon.Id == (Global.Current.Property as EnityMonitor).Id)
                        { break; }
                        else
                        {
                            this.textName.Focus();
                            this.textName.SelectAll();
                            this.cbMonitorType.SelectedIndex = 0;

                            System.Windows.MessageBox.Show("名称已存在，请输入别的名称！");
                            return;
                        }
                    }

                }

                // Assumes Global.Current.Property is the monitor being edited; the cast yields
                // null otherwise.
                EnityMonitor info = Global.Current.Property as EnityMonitor;
                info.ConnectType = this.cbMonitorType.SelectedIndex;
                info.port = Convert.ToInt32(this.textPort.Value);
                info.ip = this.textIP.Text;
                info.isServer = this.cbIsServer.IsChecked.Value;
               
                info.localPort = Convert.ToInt32(this.numer_localPort.Value);
                info.checkSType = (bool)this.ckQuery.IsChecked ? CheckDeviceType.True : CheckDeviceType.False;
                // Device and query fields are saved only for type index 1, even though checkSType
                // is saved from the check box.
                if (this.cbMonitorType.SelectedIndex == 1)
                {
                    info.device = this.cbDevice.SelectedItem as EnityDevice;
                    info.queryCommand = this.textCommand.Text;

                    info.queryMSec = Convert.ToInt32(this.textMsec.Value);



                }
                // Changed settings clear the existing receive clients.
                info.RecvClients.Clear();
            }
            else
            {
                // A new monitor is rejected if any existing one has the same name.
                foreach (EnityMonitor mon in Global.Current.Project.Monitors)
                {

                    if (mon.Name == this.textName.Text)
                    {
                        this.textName.Focus();
                        this.textName.SelectAll();
                        this.cbMonitorType.SelectedIndex = 0;

                        System.Windows.MessageBox.Show("名称已存在，请输入别的名称！");
                        return;
                    }
                }
                EnityMonitor monitor = new EnityMonitor()
                {
                    Name = this.textName.Text,
                    ConnectType = this.cbMonitorType.SelectedIndex,
                    port = Convert.ToInt32(this.textPort.Value),
                    ip = this.textIP.Text,
                    isServer = (bool)this.cbIsServer.IsChecked,
                    
                    localPort = Convert.ToInt32(this.numer_localPort.Value),
                    checkSType = (bool)this.ckQuery.IsChecked ? CheckDeviceType.True : CheckDeviceType.False,
                };
                // A new monitor gets query fields whenever query is checked, whatever its type.
                if (monitor.checkSType == CheckDeviceType.True)
                {
                    monitor.queryCommand = this.textCommand.Text;
                    monitor.queryMSec = Convert.ToInt32(this.textMsec.Value);
                    monitor.device = this.cbDevice.SelectedItem as EnityDevice;

                }

                Global.Current.Project.Monitors.Add(monitor);
            }

            Window.GetWindow(this).DialogResult = true;


        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).DialogResult = false;
        }

        /// <summary>
        /// Every type shows the network grid and hides the device grid; only TCP query shows the
        /// query grid. Choosing TCP also clears the query option.
        /// </summary>
        private void CbMonitorType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            switch (this.cbMonitorType.SelectedIndex)
            {
                case 0:
                    {
                        this.gridNet.Visibility = System.Windows.Visibility.Visible;
                        this.gridDev.Visibility = System.Windows.Visibility.Collapsed;
                        this.gridQuery.Visibility = System.Windows.Visibility.Collapsed;

                        this.cbCodeType.SelectedIndex = 0;
                        this.ckQuery.IsChecked = false;

                        break;
                    }
                case 1:
                    {
                        this.gridNet.Visibility = System.Windows.Visibility.Visible;
                        this.gridDev.Visibility = System.Windows.Visibility.Collapsed;
                        this.gridQuery.Visibility = System.Windows.Visibility.Visible;

                        break;
                    }
                case 2:
                    {
                        this.gridNet.Visibility = System.Windows.Visibility.Visible;
                        this.gridDev.Visibility = System.Windows.Visibility.Collapsed;
                        this.gridQuery.Visibility = System.Windows.Visibility.Collapsed;
                        break;
                    }
                case 3:
                    {
                        this.gridNet.Visibility = System.Windows.Visibility.Visible;
                        this.gridDev.Visibility = System.Windows.Visibility.Collapsed;
                        this.gridQuery.Visibility = System.Windows.Visibility.Collapsed;
                        break;
                    }
                default: break;
            }
        }
    }
}

/*
 * User control for creating or editing a network monitor of the project. The edit constructor
 * loads an EnityMonitor into the fields and stores it in Global.Current.Property; BtnOk_Click
 * later writes the fields back into that object. In create mode BtnOk_Click instead builds a new
 * EnityMonitor and appends it to Global.Current.Project.Monitors. The monitor type combo box
 * decides which panels are visible, and the query check box enables the device, command, property,
 * IP and interval fields. Names must be unique among the project's monitors.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvvoNor.Enity;
using EvvoNor.Utils;

namespace EvvoNor.View
{
    /// <summary>
    /// MonitorProperty.xaml 的交互逻辑
    /// </summary>
    public partial class MonitorProperty : UserControl
    {
        /// <summary>
        /// True only after the edit constructor; BtnOk_Click then updates Global.Current.Property
        /// instead of adding a monitor.
        /// </summary>
        bool isEidt = false;
        public MonitorProperty()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the default constructor so the components exist before fields are filled;
        /// query settings load only when IsQuery is set.
        /// </summary>
        public MonitorProperty(EvvoNor.Enity.EnityMonitor info)
            : this()
        {

            this.textName.Text = info.Name;
            // OK 修改的是 Global.Current.Property 里的监测
            Global.Current.Property = info;
            // The query fields are filled before the monitor type is applied below; when applying
            // index 0 changes the selection, CbMonitorType_SelectionChanged runs and unchecks
            // ckQuery even if IsQuery is true.
            if (info.IsQuery)
            {
                this.ckQuery.IsChecked = true;
                this.cbCodeType.IsEnabled = true;
                this.cbDevice.IsEnabled = true;
                this.textCommand.IsEnabled = true;
                this.cbProperty.IsEnabled = true;
                this.textIP.IsEnabled = true;
                this.textMsec.IsEnabled = true;

                // Devices are matched by ID and shown by Name; properties are both shown and
                // selected by Name.
                this.cbDevice.SelectedValuePath = "ID";
                this.cbDevice.DisplayMemberPath = "Name";
                this.cbDevice.ItemsSource = Global.Current.Project.Devices;
                this.cbProperty.DisplayMemberPath = "Name";
                this.cbProperty.SelectedValuePath = "Name";
                // If no device has the stored ID, the device box stays unselected and the property
                // list gets no items from here.
                EnityDevice device = Global.Current.Project.Devices.FirstOrDefault(p => p.ID == info.MonitorDeviceID);
                if (device != null)
                {
                    this.cbDevice.SelectedValue = device.ID;
                    this.cbProperty.ItemsSource = device.SystemParameters;
                }

                this.textCommand.Text = info.QueryCommand;
                this.textMsec.Value = info.Millisecond;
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
            // MonitorType is stored as the index into the monitor type list: 0 TCP, 1 TCP query, 2
            // UDP, 3 UDP multicast.
            this.cbMonitorType.SelectedIndex = Convert.ToInt32(info.MonitorType);
            // Port and IP are saved for every monitor, so they load for every monitor.
            this.textPort.Value = info.Port;
            this.textIP.Text = info.IP;
            this.cbIsServer.IsChecked = info.IsServer;
            this.numer_localPort.Value = info.LocalPort;
            
            // The name is read-only in edit mode, so the duplicate check in BtnOk_Click meets this
            // monitor's own name.
            this.textName.IsEnabled = false;
            
            this.isEidt = true;
        }

        /// <summary>
        /// Click fires only on user interaction, not when code sets IsChecked, so programmatic
        /// changes elsewhere do not run this.
        /// </summary>
        private void CkQuery_Click(object sender, RoutedEventArgs e)
        {
            if (this.ckQuery.IsChecked.Value)
            {
                // The device list is bound here as well as in the constructor, so a new monitor
                // gets its device choices only once query is checked.
                this.cbCodeType.SelectedIndex = 0;

                this.cbDevice.IsEnabled = true;

                this.textCommand.IsEnabled = true;
                this.cbProperty.IsEnabled = true;
                this.textIP.IsEnabled = true;
                this.textMsec.IsEnabled = true;
                this.cbDevice.SelectedValuePath = "ID";
                this.cbDevice.DisplayMemberPath = "Name";
                this.cbDevice.ItemsSource = Global.Current.Project.Devices;
                this.cbProperty.DisplayMemberPath = "Name";
                this.cbProperty.SelectedValuePath = "Name";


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
        /// Switching device reloads the property list from that device's SystemParameters; a null
        /// selection keeps the previous list.
        /// </summary>
        private void CbDevice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EnityDevice device = this.cbDevice.SelectedItem as EnityDevice;
            if (device != null)
                this.cbProperty.ItemsSource = device.SystemParameters;
        }

        /// <summary>
        /// Runs on every change of cbDevice's IsVisible, in either direction; it resets the panels
        /// and selects monitor type 0, which in turn runs CbMonitorType_SelectionChanged when the
        /// index changes.
        /// </summary>
        private void CbDevice_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.gridDev.Visibility = System.Windows.Visibility.Collapsed;
            this.gridNet.Visibility = System.Windows.Visibility.Visible;
            this.gridQuery.Visibility = System.Windows.Visibility.Visible;
            this.cbMonitorType.SelectedIndex = 0;
        }

        /// <summary>
        /// Loaded runs after the constructor has already set textIP.Text from the monitor.
        /// </summary>
        private void MonitorProperty_Loaded(object sender, RoutedEventArgs e)
        {
            Utils.DeviceUtility.GetAllNetWorkAdapters(this.textIP);
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.isEidt)
            {
                // The loop stops at the first monitor with the typed name: if it is the edited
                // monitor (same ID) saving goes on, otherwise the dialog stays open with a
                // message.
                foreach (EnityMonitor mon in Global.Current.Project.Monitors)
                {
                    if (mon.Name == this.textName.Text)
                    {
                        if (mon.ID == (Global.Current.Property as EnityMonitor).ID)
                        { break; }
                        else
                        {
                            this.textName.Focus();
                            this.textName.SelectAll();
                            // Resetting the type to 0 also runs CbMonitorType_SelectionChanged
                            // when the index changes, which unchecks the query box.
                            this.cbMonitorType.SelectedIndex = 0;

                            System.Windows.MessageBox.Show("名称已存在，请输入别的名称！");
                            return;
                        }
                    }

                }

                EnityMonitor info = Global.Current.Property as EnityMonitor;
                // Stored as the index text; for example, UDP at index 2 becomes "2", and the
                // constructor reads it back with Convert.ToInt32.
                info.MonitorType = this.cbMonitorType.SelectedIndex.ToString();
                info.Port = Convert.ToInt32(this.textPort.Value);
                info.IP = this.textIP.Text;
                info.IsServer = this.cbIsServer.IsChecked.Value;
               
                info.LocalPort = Convert.ToInt32(this.numer_localPort.Value);
                info.IsQuery = (bool)this.ckQuery.IsChecked;
                // Device and query fields are saved only for type index 1, even though IsQuery
                // is saved from the check box.
                if (this.cbMonitorType.SelectedIndex == 1)
                {
                    // SelectedValue is the device ID string; with no device selected this stores
                    // null.
                    info.MonitorDeviceID = this.cbDevice.SelectedValue as string;
                    info.QueryCommand = this.textCommand.Text;

                    info.Millisecond = Convert.ToInt32(this.textMsec.Value);



                }
                info.RecvClients.Clear();
            }
            else
            {
                // Create mode rejects any existing monitor with the same name, compared with exact
                // string equality.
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
                    MonitorType = this.cbMonitorType.SelectedIndex.ToString(),
                    Port = Convert.ToInt32(this.textPort.Value),
                    IP = this.textIP.Text,
                    IsServer = (bool)this.cbIsServer.IsChecked,
                    
                    LocalPort = Convert.ToInt32(this.numer_localPort.Value),
                    IsQuery = (bool)this.ckQuery.IsChecked,
                };
                // Here the query fields follow the check box alone, whatever the monitor type; the
                // edit path instead ties them to type index 1.
                if (monitor.IsQuery)
                {
                    monitor.QueryCommand = this.textCommand.Text;
                    monitor.Millisecond = Convert.ToInt32(this.textMsec.Value);
                    monitor.MonitorDeviceID = this.cbDevice.SelectedValue as string;

                }

                Global.Current.Project.Monitors.Add(monitor);
            }

            // Both paths end here; the host window must have been opened with ShowDialog for
            // DialogResult to be set.
            Window.GetWindow(this).DialogResult = true;


        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).DialogResult = false;
        }

        /// <summary>
        /// Every type shows the network panel and hides the device panel; only index 1 shows the
        /// query panel. Index 0 also resets the code type and unchecks ckQuery, and since that does
        /// not raise Click, the query fields keep their enabled state.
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

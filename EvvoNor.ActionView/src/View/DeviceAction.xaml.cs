/*
 * A dialog that creates or edits an action which sends a command to a device. The three-argument
 * constructor starts a new action that OK appends to the shared list. The single-argument
 * constructor edits an existing action in place and takes its device from the action's source. On
 * load the device and command boxes are filled, and in edit mode the saved command and variable
 * are restored. Choosing a command finds bracketed names in its content and shows the matching
 * device parameters for editing, and OK writes them back as name:value; pairs.
 */
using EvvoNor.Enity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvvoNor.View
{
    [Export(typeof(IAcitonView))]
    public partial class DeviceAction : MahApps.Metro.Controls.MetroWindow, IAcitonView
    {
        /// <summary>
        /// The list a new action is appended to on OK; it stays null in edit mode.
        /// </summary>
        private ObservableCollection<EnityAction> mouseActionList;
        /// <summary>
        /// The currently chosen device, replaced whenever the device box selection changes.
        /// </summary>
        private EnityDevice dragDevice;
        /// <summary>
        /// The action being built or edited; OK writes its fields directly.
        /// </summary>
        private EnityAction desingerAction;
        /// <summary>
        /// True only through the single-argument constructor; it decides whether OK appends to the
        /// list or changes the action in place.
        /// </summary>
        private bool isEdit;

        /// <summary>
        /// Leaves every field unset and hooks no Loaded handler, so only AcitionView and ActionType
        /// are meaningful on an instance built this way.
        /// </summary>
        public DeviceAction()
        {
            this.InitializeComponent();

        }

        public DeviceAction(ObservableCollection<EnityAction> mouseActionList, EnityDevice dragDevice, EnityAction action)
        {
            this.InitializeComponent();
            this.mouseActionList = mouseActionList;
            this.dragDevice = dragDevice;
            this.desingerAction = action;
            this.cboxDevice.ItemsSource = EnityDevice.All;
            this.Loaded += DeviceAction_Loaded;
        }

        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so other buttons are ignored.
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            DragMove();
        }


        public DeviceAction(EnityAction action)
        {
            this.InitializeComponent();
            desingerAction = action;
            dragDevice = action.SourceObje as EnityDevice;
            this.cboxDevice.ItemsSource = EnityDevice.All;
            isEdit = true;
            this.Loaded += DeviceAction_Loaded;
        }

        private void DeviceAction_Loaded(object sender, RoutedEventArgs e)
        {
            // The device selection handler is attached at the end of this method, so this initial
            // selection does not clear the command list.
            this.cboxDevice.SelectedItem = dragDevice;
            if (dragDevice != null)
            {
                this.cboxCommand.ItemsSource = dragDevice.DeviceOperates;
            }
            if (isEdit)
            {
                // The text is set first, so it stays visible even if no operation of the device
                // has a matching name.
                this.cboxCommand.Text = desingerAction.Action;
                foreach (var item in this.cboxCommand.ItemsSource)
                {
                    SystemDeviceOperate op = item as SystemDeviceOperate;
                    if (op != null && op.Name == desingerAction.Action)
                    {
                        this.cboxCommand.SelectedItem = item;
                        break;
                    }
                }
                // The checkbox is checked only when the action already has a source variable.
                this.cbVar.IsChecked = !string.IsNullOrEmpty(desingerAction.SourceVar);
                this.txtVar.Text = desingerAction.SourceVar;
            }
            cboxDevice.SelectionChanged += cboxDevice_SelectionChanged;
        }

        private void Cmd_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SystemDeviceOperate op = cboxCommand.SelectedItem as SystemDeviceOperate;
            if (op == null) return;

            BindVaiabler(op);
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cboxCommand.SelectedIndex < 0)
                {
                    return;
                }
                // Written after the command check, so OK with no command chosen leaves the action
                // on its device.
                desingerAction.SourceObje = cboxDevice.SelectedItem as IActionSource;

                //参数
                if (this.gdVars.Visibility == System.Windows.Visibility.Visible)
                {
                    // This is the list BindVaiabler built, so for Speed=5 and Mode=A the stored
                    // string is "Speed:5;Mode:A;".
                    List<SystemDeviceParameter> items = lstVars.ItemsSource as List<SystemDeviceParameter>;
                    StringBuilder pas = new StringBuilder();
                    foreach (var item in items)
                    {
                        pas.Append(item.Name);
                        pas.Append(":");
                        pas.Append(item.Value);
                        pas.Append(";");
                    }
                    desingerAction.Parameter = pas.ToString();
                }
                else
                {
                    desingerAction.Parameter = "";
                }
                SystemDeviceOperate opitem = cboxCommand.SelectedItem as SystemDeviceOperate;
                if (opitem == null)
                {
                    return;
                }

                desingerAction.Action = opitem.Name;
                desingerAction.CmdID = opitem.ID;
                // Every action made by this dialog gets the condition "Send".
                desingerAction.Condition = "Send";

                if (!isEdit)
                {
                    // An edited action is already in its list and is changed in place, so only new
                    // actions are added.
                    mouseActionList.Add(desingerAction);
                }
                // Unchecking the box clears any earlier variable.
                desingerAction.SourceVar = this.cbVar.IsChecked == true ? txtVar.Text : string.Empty;
                this.Close();
            }
            catch (Exception exc)
            {
                // Errors are only written to the console, and the window stays open.
                Console.WriteLine(exc);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void cboxDevice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Switching devices clears the commands and parameters of the old device and hides the
            // parameter grid until a command is picked.
            dragDevice = cboxDevice.SelectedItem as EnityDevice;
            cboxCommand.ItemsSource = null;
            lstVars.ItemsSource = null;
            this.gdVars.Visibility = System.Windows.Visibility.Collapsed;

            if (dragDevice != null)
            {
                cboxCommand.ItemsSource = dragDevice.DeviceOperates;
            }
        }

        private void BindVaiabler(SystemDeviceOperate op)
        {
            if (op == null) return;

            // The non-greedy pattern makes "SET [Speed] [Mode]" yield "[Speed]" and "[Mode]" as
            // two matches instead of one match spanning both.
            Regex reg = new Regex(@"\[.*?\]");
            if (reg.IsMatch(op.Content))
            {
                List<SystemDeviceParameter> temp = new List<SystemDeviceParameter>();
                foreach (var item in reg.Matches(op.Content))
                {
                    foreach (var varObj in dragDevice.UserParameters)
                    {
                        // The Contains check keeps a parameter from being listed twice when its
                        // placeholder repeats; each matched parameter starts from its default
                        // value.
                        if (!temp.Contains(varObj) && ("[" + varObj.Name + "]") == item.ToString())
                        {
                            varObj.Value = varObj.DefaultValue;
                            temp.Add(varObj);
                        }
                    }
                }

                if (temp.Count > 0)
                {
                    if (this.desingerAction != null && !string.IsNullOrEmpty(desingerAction.Parameter))
                    {
                        // Saved values override the defaults. Each entry is split only at its
                        // first colon, so "Time:12:30" gives the name "Time" and the value
                        // "12:30". Entries without a colon, such as the empty one after the
                        // trailing semicolon, are skipped.
                        string[] pas = desingerAction.Parameter.Split(new char[] { ';' });
                        foreach (string item in pas)
                        {
                            string[] kv = item.Split(new char[] { ':' }, 2);
                            if (kv.Length > 1)
                            {
                                foreach (var sit in temp)
                                {
                                    if (sit.Name == kv[0])
                                    {
                                        sit.Value = kv[1];
                                    }
                                }
                            }
                        }
                    }
                    this.gdVars.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    this.gdVars.Visibility = System.Windows.Visibility.Collapsed;
                }
                // Assigned even when empty, so no parameters from an earlier command remain
                // listed.
                lstVars.ItemsSource = temp;
            }
            else
            {
                this.gdVars.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        public Window AcitionView(ObservableCollection<EnityAction> mouseActionList, object dragInfo, EnityAction action)
        {
            // A dragInfo that is not an EnityDevice arrives as null, leaving the device box
            // unselected.
            return new DeviceAction(mouseActionList, dragInfo as EnityDevice, action);
        }

        public Window AcitionView(EnityAction action)
        {
            // Opens the dialog in edit mode for an existing action.
            return new DeviceAction(action);
        }

        /// <summary>
        /// Identifies this view as the one for Device actions.
        /// </summary>
        public ActionSourceType ActionType
        {
            get
            {
                return ActionSourceType.Device;
            }
        }
    }
}

/*
 * Lets the user add or edit a value-assignment action bound to a device channel. Loaded fills the
 * device combo box from a filtered copy of the service's device list and, when an action is being
 * edited, restores its device, value, mode and channel from ValueParams. Choosing a device fills
 * the channel combo box and points mouseActionList at Instance.Service.ActionList. On OK the value
 * text is checked, then either a new EnityAction is appended to mouseActionList or the edited
 * action is rewritten in place, a log entry is written through St.LogWriting and the window
 * closes. Loaded and both radio-button handlers share isEdit, so restoring an action keeps its
 * loaded value.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EvvoNor.Enity;

namespace EvvoNor.View
{
    /// <summary>
    /// SliderForDragAction.xaml 的交互逻辑
    /// </summary>
    public partial class SliderForDragAction : Window
    {
        /// <summary>
        /// Target list that new actions are appended to; the device selection handler replaces it
        /// with the service's ActionList.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<EvvoNor.Enity.EnityAction> mouseActionList;
        /// <summary>
        /// Null when adding a new action; otherwise the action being edited, which is changed in
        /// place on OK.
        /// </summary>
        private EnityAction desingerAction;
        /// <summary>
        /// Set only by Loaded for an edited action and cleared only by radioBtnMemory_Checked;
        /// radioBtnHandwork_Checked reads it without clearing it, so after an action loaded in
        /// manual mode the first switch to memory also keeps the text.
        /// </summary>
        private bool isEdit = false;
        /// <summary>
        /// dragDevice is not kept; the device that gets stored is the one chosen in the device list.
        /// </summary>
        public SliderForDragAction(System.Collections.ObjectModel.ObservableCollection<EvvoNor.Enity.EnityAction> mouseActionList, EvvoNor.Enity.EnityDevice dragDevice, EvvoNor.Enity.EnityAction action)
        {
            InitializeComponent();
            this.mouseActionList = mouseActionList;
            // After this line the service and the dialog hold the same collection, which is why
            // cboxDevice_SelectionChanged can read Instance.Service.ActionList back into
            // mouseActionList without changing the target.
            Instance.Service.ActionList = mouseActionList;
            this.Loaded += SliderForDragAction_Loaded;
            // Loaded cannot fire before the constructor returns, so the action is already stored
            // when the handler checks it.
            desingerAction = action;
        }

        /// <summary>
        /// Edit-only constructor: mouseActionList stays null until a device is selected, so the add
        /// path relies on cboxDevice_SelectionChanged having run.
        /// </summary>
        public SliderForDragAction(EvvoNor.Enity.EnityAction action)
        {
            InitializeComponent();
            desingerAction = action;
            // This constructor leaves Instance.Service.ActionList as it is, so the list that a
            // later device selection copies into mouseActionList is whatever the service last
            // held.
            this.Loaded += SliderForDragAction_Loaded;
        }
        //载入界面
        private void SliderForDragAction_Loaded(object sender, RoutedEventArgs e)
        {
            // A fresh filtered collection is built on every load, so devices added to the service
            // list only appear when the dialog is opened again.
            this.cboxDevice.ItemsSource = DeviceList();
            if (desingerAction != null)//修改时给属性赋值
            {
                // 先标记修改，选中单选按钮时不清掉载入的值
                this.isEdit = true;
                // When the device is in the filtered list, this selection raises
                // cboxDevice_SelectionChanged at once, which loads that device's channels into
                // cboxValue before a channel is selected below; a source that is not an
                // EnityDevice, or is filtered out, leaves both combo boxes without a selection.
                this.cboxDevice.SelectedItem = desingerAction.SourceObje as EnityDevice;
                // ValueParams layout is [value, mode, channel], where mode "1" is manual input and
                // "2" is memory, as written by btnOk_Click.
                this.textValue.Text = desingerAction.ValueParams.ElementAt(0).ToString();
                // The mode flag is stored as a string such as "1" and converted here; a value
                // other than 1 or 2 checks neither radio button, and a non-numeric one makes
                // Convert.ToInt16 throw FormatException.
                if (Convert.ToInt16(desingerAction.ValueParams.ElementAt(1)) == 1)
                {
                    // Because isEdit is already true, radioBtnHandwork_Checked, if it runs for
                    // this change, keeps the value text just loaded and makes it editable.
                    radioBtnHandwork.IsChecked = true;
                    // The stored channel string, e.g. "%X.2", is matched against the channel
                    // items, so a channel is only selected when the list holds an item equal to
                    // that string.
                    cboxValue.SelectedItem = desingerAction.ValueParams.ElementAt(2).ToString();
                }
                else if (Convert.ToInt16(desingerAction.ValueParams.ElementAt(1)) == 2)
                {
                    radioBtnMemory.IsChecked = true;
                    // isEdit makes the next Checked event keep the loaded text instead of clearing
                    // it, and radioBtnMemory_Checked resets it after one use.
                    radioBtnMemory.Checked += radioBtnMemory_Checked;
                    // IsChecked was already set true above, so setting it again raises no Checked
                    // event; whether the handler attached here fires depends on any earlier
                    // handler.
                    radioBtnMemory.IsChecked = true;
                    // Selects the stored channel the same way as the manual branch.
                    cboxValue.SelectedItem = desingerAction.ValueParams.ElementAt(2).ToString();
                }
            }
        }
        //获取界面设备信息
        private System.Collections.ObjectModel.ObservableCollection<EnityDevice> DeviceList()
        {

            System.Collections.ObjectModel.ObservableCollection<EnityDevice> device = new System.Collections.ObjectModel.ObservableCollection<EnityDevice>();
            // Devices are checked in the service's order, and the combo box keeps that order.
            foreach (EnityDevice preDevice in Instance.Service.DeviceList)
            {
                // Only these five device types, and only when they have at least one channel, can
                // be bound to a value assignment.
                if ((preDevice.DeviceType == "InGear" || preDevice.DeviceType == "InNormalGear" || preDevice.DeviceType == "Potentiometer" || preDevice.DeviceType == "SlideA" || preDevice.DeviceType == "AdjustmentA") && (preDevice.DeviceInterfaces != null) && (preDevice.DeviceInterfaces.Count > 0))
                {
                    device.Add(preDevice);
                }
            }
            // An empty collection is returned when no device qualifies, leaving nothing to bind;
            // OK then stops at the empty-device check.
            return device;
        }

        /// <summary>
        /// Manual input means the user types the value, so the box is unlocked; in add mode any
        /// earlier text is cleared first.
        /// </summary>
        private void radioBtnHandwork_Checked(object sender, RoutedEventArgs e)
        {
            if (this.isEdit == false)
            {
                this.textValue.Clear();
            }
            this.textValue.IsReadOnly = false;
            this.textValue.Background = System.Windows.Media.Brushes.WhiteSmoke;
        }

        /// <summary>
        /// Memory mode locks the value box and greys it; in add mode the box is emptied, while in
        /// edit mode the loaded value is kept once.
        /// </summary>
        private void radioBtnMemory_Checked(object sender, RoutedEventArgs e)
        {
            if (this.isEdit)
            {
                // Consuming the flag here means every later switch, in either direction, clears
                // the box.
                this.isEdit = false;
            }
            else
            {
                this.textValue.Clear();
            }
            this.textValue.IsReadOnly = true;
            this.textValue.Background = System.Windows.Media.Brushes.LightGray;
        }

        private void cboxDevice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Casting a null selection gives null without throwing, so the cast can come before
            // the check; a selected item that is not an EnityDevice would throw
            // InvalidCastException.
            EnityDevice cbSelItem = (EnityDevice)this.cboxDevice.SelectedItem;
            // With no device selected the old channel list and target list are left as they were.
            if (this.cboxDevice.SelectedItem == null)
            {
                return;
            }
            else
            {
                // The order of this list fixes the suffix written on OK: the item at index i is
                // stored as channel i + 1.
                this.cboxValue.ItemsSource = cbSelItem.DeviceInterfaces;
            }
            // Runs for every non-null selection, so with the add constructor this re-reads the
            // same collection the constructor published.
            this.mouseActionList = Instance.Service.ActionList;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {

            // The trimmed text is written back so the format check, the stored value and the log
            // all use the same string.
            this.textValue.Text = this.textValue.Text.Trim();
            int number;
            // TryParse fails for a decimal such as "12.5" and leaves number at 0, so the negative
            // check below only guards whole numbers.
            var result = int.TryParse(textValue.Text, out number);
            // Accepts 1–3 integer digits with an optional 1–2 digit fraction, e.g. "255" or
            // "12.50"; "1000", "-1" and ".5" are rejected.
            if (!Regex.IsMatch(this.textValue.Text, "^(\\d{1,3}(\\.\\d{1,2})?)$"))//输入值只能是数字包含小数点后两位数
            {
                MessageBox.Show("输入值不符合规范！");
                return;
            }
            if (number < 0)
            {
                MessageBox.Show("输入值不能小于0");
                return;
            }
            if (this.cboxDevice.SelectedItem == null)//绑定设备为空判断
            {
                MessageBox.Show("绑定设备不能为空");
                return;
            }
            else
            {
                // desingerAction decides the path: null appends a new action, otherwise the loaded
                // one is changed.
                if (desingerAction == null)//添加新事件动作
                {
                    // In add mode as in edit mode, a click with neither radio button checked falls
                    // through every branch and the dialog stays open.
                    if (this.radioBtnHandwork.IsChecked == true)
                    {
                        if (this.cboxValue.SelectedItem != null)//当单选按钮选择手动输入和通道值为空判断
                        {


                            EnityDevice deviceItem = (EnityDevice)this.cboxDevice.SelectedItem;
                            // Channel suffixes count from 1, so the third entry in the list (index
                            // 2) gives "%<channel>.3".
                            var index = cboxValue.SelectedIndex + 1;
                            // The device's PinPrefix is used as it stands; a prefix of "X" with
                            // the first channel selected gives "%X.1".
                            var chn = "%" + deviceItem.PinPrefix + "." + index;
                            // position -1 and count (the number of actions already in the tree,
                            // children included) are set here; the mode flag "1" marks manual
                            // input.
                            mouseActionList.Add(new EnityAction() { SourceID = deviceItem.ID, position = -1, SourceObje = deviceItem, ActionType = ActionSourceType.Device, ActionName = ActionDeviceOperation.ValueAss.ToSBCHTitle(), ValueParams = { this.textValue.Text, "1", chn }, count = UCDesignerActionView.CalcCount(mouseActionList) });
                            #region 添加日志信息
                            // These four strings only feed the log message below and have no
                            // effect on the stored action.
                            string matkerbType = string.Empty; string markedLogradioBtn = string.Empty; string markedLogcboxValue = string.Empty; string markedLogtextValue = string.Empty;
                            // Logs the Content of whichever radio button is checked, using the
                            // memory button's label when manual is not checked.
                            markedLogradioBtn = this.radioBtnHandwork.IsChecked == true ? radioBtnHandwork.Content.ToString() : radioBtnMemory.Content.ToString();
                            // The channel is logged as the item's ToString text, not as the chn
                            // string stored in ValueParams.
                            markedLogcboxValue = this.cboxValue.SelectedItem.ToString();
                            markedLogtextValue = this.textValue.Text.Trim();

                            // Device type label used only for the log entry; any other type is
                            // logged with an empty label.
                            if (deviceItem.DeviceType == "InGear")
                            {
                                matkerbType = "怠速手柄";

                            }
                            else if (deviceItem.DeviceType == "InNormalGear")
                            {
                                matkerbType = "油门手柄";
                            }
                            else if (deviceItem.DeviceType == "Potentiometer")
                            {
                                matkerbType = "旋钮";
                            }
                            else if (deviceItem.DeviceType == "SlideA")
                            {
                                matkerbType = "主光字滑动按键";
                            }
                            else if (deviceItem.DeviceType == "AdjustmentA")
                            {
                                matkerbType = "主光字调节按键";
                            }
                            // The value text appears twice in the message, after 通道 and again at
                            // the end, while the channel item follows 通道变量 and the device combo
                            // box's display text follows 操作设备.
                            string strMess = "按下操作,操作设备:" + this.cboxDevice.Text + ",通道:" + this.textValue.Text.ToString() + ",模式选择:" + markedLogradioBtn + ",通道变量:" + markedLogcboxValue + ",上层调节值:" + markedLogtextValue;
                            // The third argument records the kind of change, "新增" here and "编辑" in
                            // the edit branches; "信号" is the last argument in all four branches.
                            St.LogWriting("事件动作", matkerbType, "新增", strMess, "信号");
                            #endregion
                            // Closes without setting DialogResult; the new action is already in
                            // mouseActionList, so the caller sees the result through that
                            // collection.
                            this.Close();

                        }
                        else
                        {
                            // Reached when a mode is chosen but no channel is picked; the dialog
                            // stays open for another try.
                            MessageBox.Show("通道值不能为空");
                            return;
                        }

                    }
                    else if (this.radioBtnMemory.IsChecked == true)
                    {
                        // Memory mode still needs a channel, because the stored channel string is
                        // built from its index.
                        if (this.cboxValue.SelectedItem != null)//当单选按钮选择内存和通道值为空判断
                        {

                            EnityDevice deviceItem = (EnityDevice)this.cboxDevice.SelectedItem;
                            var index = cboxValue.SelectedIndex + 1;
                            // Built exactly as in the manual branch, so the same channel gives the
                            // same string in either mode.
                            var chn = "%" + deviceItem.PinPrefix + "." + index;
                            // Same as the manual branch except that mode flag "2" records memory
                            // mode.
                            mouseActionList.Add(new EnityAction() { SourceID = deviceItem.ID, position = -1, SourceObje = deviceItem, ActionType = ActionSourceType.Device, ActionName = ActionDeviceOperation.ValueAss.ToSBCHTitle(), ValueParams = { this.textValue.Text, "2", chn }, count = UCDesignerActionView.CalcCount(mouseActionList) });
                            #region 添加日志信息
                            string matkerbType = string.Empty; string markedLogradioBtn = string.Empty; string markedLogcboxValue = string.Empty; string markedLogtextValue = string.Empty;
                            markedLogradioBtn = this.radioBtnHandwork.IsChecked == true ? radioBtnHandwork.Content.ToString() : radioBtnMemory.Content.ToString();
                            markedLogcboxValue = this.cboxValue.SelectedItem.ToString();
                            markedLogtextValue = this.textValue.Text.Trim();

                            if (deviceItem.DeviceType == "InGear")
                            {
                                matkerbType = "怠速手柄";

                            }
                            else if (deviceItem.DeviceType == "InNormalGear")
                            {
                                matkerbType = "油门手柄";
                            }
                            else if (deviceItem.DeviceType == "Potentiometer")
                            {
                                matkerbType = "旋钮";
                            }
                            else if (deviceItem.DeviceType == "SlideA")
                            {
                                matkerbType = "主光字滑动按键";
                            }
                            else if (deviceItem.DeviceType == "AdjustmentA")
                            {
                                matkerbType = "主光字调节按键";
                            }
                            string strMess = "按下操作,操作设备:" + this.cboxDevice.Text + ",通道:" + this.textValue.Text.ToString() + ",模式选择:" + markedLogradioBtn + ",通道变量:" + markedLogcboxValue + ",上层调节值:" + markedLogtextValue;
                            St.LogWriting("事件动作", matkerbType, "新增", strMess, "信号");
                            #endregion
                            this.Close();

                        }
                        else
                        {
                            MessageBox.Show("通道值不能为空");
                            return;
                        }
                    }
                }

                else//编辑界面事件值赋值
                {
                    // Neither radio button checked means the OK click does nothing and the dialog
                    // stays open.
                    if (this.radioBtnHandwork.IsChecked == true)
                    {
                        // Editing needs a channel too; without one the action keeps all its old
                        // values.
                        if (this.cboxValue.SelectedItem != null)
                        {

                            EnityDevice deviceItem = (EnityDevice)this.cboxDevice.SelectedItem;
                            var index = cboxValue.SelectedIndex + 1;
                            var chn = "%" + deviceItem.PinPrefix + "." + index;
                            // Pointing the action at the selected device lets an edit move it to
                            // another device, with SourceID kept in step with SourceObje.
                            desingerAction.SourceObje = deviceItem;
                            desingerAction.SourceID = deviceItem.ID;
                            // Uses the literal title instead of ToSBCHTitle(); it has to match
                            // what ActionDeviceOperation.ValueAss produces, or edited actions get
                            // a different type id.
                            desingerAction.ActionName = "数值赋值";
                            // ValueParams is replaced with a new collection rather than changed
                            // item by item, so handlers attached to the old collection are not
                            // called.
                            desingerAction.ValueParams = new System.Collections.ObjectModel.ObservableCollection<object> { this.textValue.Text, "1", chn };

                            #region 添加日志信息
                            string matkerbType = string.Empty; string markedLogradioBtn = string.Empty; string markedLogcboxValue = string.Empty; string markedLogtextValue = string.Empty;
                            markedLogradioBtn = this.radioBtnHandwork.IsChecked == true ? radioBtnHandwork.Content.ToString() : radioBtnMemory.Content.ToString();
                            markedLogcboxValue = this.cboxValue.SelectedItem.ToString();
                            markedLogtextValue = this.textValue.Text.Trim();
                            // ed is the same device as deviceItem; the type label is derived as in
                            // the add branches.
                            EnityDevice ed = deviceItem;
                            if (ed.DeviceType == "InGear")
                            {
                                matkerbType = "怠速手柄";

                            }
                            else if (ed.DeviceType == "InNormalGear")
                            {
                                matkerbType = "油门手柄";
                            }
                            else if (ed.DeviceType == "Potentiometer")
                            {
                                matkerbType = "旋钮";
                            }
                            else if (ed.DeviceType == "SlideA")
                            {
                                matkerbType = "主光字滑动按键";
                            }
                            else if (ed.DeviceType == "AdjustmentA")
                            {
                                matkerbType = "主光字调节按键";
                            }
                            string strMess = "按下操作,操作设备:" + this.cboxDevice.Text + ",通道:" + this.textValue.Text.ToString() + ",模式选择:" + markedLogradioBtn + ",通道变量:" + markedLogcboxValue + ",上层调节值:" + markedLogtextValue;
                            St.LogWriting("事件动作", matkerbType, "编辑", strMess, "信号");
                            #endregion


                            // The action was changed in place, so nothing is added to any list
                            // before the window closes.
                            Close();
                        }
                        else
                        {
                            MessageBox.Show("通道值不能为空");
                            return;
                        }
                    }
                    else if (this.radioBtnMemory.IsChecked == true)
                    {
                        // Same as the manual edit branch except for the mode flag stored in
                        // ValueParams.
                        if (this.cboxValue.SelectedItem != null)
                        {
                            EnityDevice deviceItem = (EnityDevice)this.cboxDevice.SelectedItem;
                            var index = cboxValue.SelectedIndex + 1;
                            var chn = "%" + deviceItem.PinPrefix + "." + index;
                            desingerAction.SourceObje = deviceItem;
                            desingerAction.SourceID = deviceItem.ID;
                            desingerAction.ActionName = "数值赋值";
                            // Mode flag "2" written here is what Loaded reads back to check the
                            // memory radio button the next time this action is edited.
                            desingerAction.ValueParams = new System.Collections.ObjectModel.ObservableCollection<object> { this.textValue.Text, "2", chn };

                            #region 添加日志信息
                            string matkerbType = string.Empty; string markedLogradioBtn = string.Empty; string markedLogcboxValue = string.Empty; string markedLogtextValue = string.Empty;
                            markedLogradioBtn = this.radioBtnHandwork.IsChecked == true ? radioBtnHandwork.Content.ToString() : radioBtnMemory.Content.ToString();
                            markedLogcboxValue = this.cboxValue.SelectedItem.ToString();
                            markedLogtextValue = this.textValue.Text.Trim();
                            EnityDevice ed = deviceItem;
                            if (ed.DeviceType == "InGear")
                            {
                                matkerbType = "怠速手柄";

                            }
                            else if (ed.DeviceType == "InNormalGear")
                            {
                                matkerbType = "油门手柄";
                            }
                            else if (ed.DeviceType == "Potentiometer")
                            {
                                matkerbType = "旋钮";
                            }
                            else if (ed.DeviceType == "SlideA")
                            {
                                matkerbType = "主光字滑动按键";
                            }
                            else if (ed.DeviceType == "AdjustmentA")
                            {
                                matkerbType = "主光字调节按键";
                            }
                            string strMess = "按下操作,操作设备:" + this.cboxDevice.Text + ",通道:" + this.textValue.Text.ToString() + ",模式选择:" + markedLogradioBtn + ",通道变量:" + markedLogcboxValue + ",上层调节值:" + markedLogtextValue;
                            St.LogWriting("事件动作", matkerbType, "编辑", strMess, "信号");
                            #endregion


                            Close();
                        }
                        else
                        {
                            MessageBox.Show("通道值不能为空");
                            return;
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Nothing is written before OK, so cancelling leaves both the target list and the edited
        /// action untouched.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #region 基本标题功能实现
        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover swaps the close image for its highlighted version from the assembly's
            // resources.
            imgClose.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/EvvoNor.View;component/Resources/close_win_mouseover.png", UriKind.Relative));
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the normal close image when the pointer leaves.
            imgClose.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/EvvoNor.View;component/Resources/close_win.png", UriKind.Relative));
        }

        /// <summary>
        /// Pressing the close image closes the window the same way Cancel does.
        /// </summary>
        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
        #endregion


    }
}

/*
 * Lets the user build or edit one label action: pick a label, then one of seven operations
 * (ShowLable, HideLable, SetLable, AddLable, BackLable, ClearLable, SaveLable), and write the
 * choice into an EnityAction. The IAcitonView factory methods open the window in one of two modes.
 * In new mode it has a list to append the action to; in edit mode it takes an existing action and
 * restores its settings. On load the radio buttons and inputs are set from the action's Condition
 * string, and each radio handler shows only the inputs its operation needs. btnOk writes
 * Condition, Action and Parameter back using the same Condition strings that Loaded reads.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using EvvoNor.Enity;
using System.ComponentModel.Composition;
using System;
using System.Windows.Controls;

namespace EvvoNor.View
{
    /// <summary>
    /// LableAction.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IAcitonView))]
    public partial class LableAction : Window,IAcitonView
    {
        /// <summary>
        /// The list btnOk appends a new action to. Only the new-action constructor sets it, so it
        /// stays null in edit mode.
        /// </summary>
        private ObservableCollection<EnityAction> mouseActionList = null;
        /// <summary>
        /// The label the action targets. It starts as the dragged or stored label, then follows
        /// cboxLable's selection.
        /// </summary>
        private EnityLable dragLable = null;
        /// <summary>
        /// The action being built or edited. btnOk writes into this same object.
        /// </summary>
        private EnityAction desingerAction = null;
        /// <summary>
        /// True only when built from an existing action. It decides whether Loaded restores
        /// settings and whether btnOk appends.
        /// </summary>
        private bool isEdit = false;
        /// <summary>
        /// Sets no fields and subscribes no handlers. MEF can create the exported part through this
        /// constructor, and the AcitionView methods then build the working windows.
        /// </summary>
        public LableAction()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设备操作
        /// </summary>
        /// <param name="mouseActionList">事件列表</param>
        /// <param name="dragLable">拖动到设计区的设备</param>
        /// <param name="action">设置好的动作参数传递过来</param>
        public LableAction(ObservableCollection<EnityAction> mouseActionList,EnityLable dragLable,EnityAction action)
        {
            InitializeComponent();
            this.mouseActionList = mouseActionList;
            this.dragLable = dragLable;
            this.desingerAction = action;
            // Both combo boxes select by ID and display Name, so SelectedValue yields an ID while
            // SelectedItem yields the entity.
            this.cboxLable.ItemsSource = EnityLable.All;
            this.cboxLable.SelectedValuePath = "ID";
            this.cboxLable.DisplayMemberPath = "Name";

            this.cobMemory.ItemsSource = EnityMemory.All;
            this.cobMemory.SelectedValuePath = "ID";
            this.cobMemory.DisplayMemberPath = "Name";
            this.WinTitle.MouseDown += WinTitle_MouseDown;
            this.Loaded += LableAction_Loaded;
        }

        public LableAction(EnityAction action)
        {
            InitializeComponent();
            this.desingerAction = action;
            // The target label is recovered from the stored action. A SourceObje that is not an
            // EnityLable gives null.
            this.dragLable = action.SourceObje as EnityLable;
            this.cboxLable.ItemsSource = EnityLable.All;
            this.cboxLable.SelectedValuePath = "ID";
            this.cboxLable.DisplayMemberPath = "Name";
            this.isEdit = true;
            this.cobMemory.ItemsSource = EnityMemory.All;
            this.cobMemory.SelectedValuePath = "ID";
            this.cobMemory.DisplayMemberPath = "Name";
            this.Loaded += LableAction_Loaded;
            this.WinTitle.MouseDown += WinTitle_MouseDown;
        }

        /// <summary>
        /// Moves the window by its title area. DragMove is called only while the left button is
        /// down, because it throws otherwise.
        /// </summary>
        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            DragMove();
        }

        /// <summary>
        /// 如果是新建，默认都是设置值
        /// 如果是编辑。则根据配置进行恢复
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LableAction_Loaded(object sender, RoutedEventArgs e)
        {
            // The combo is set to match the target before the operation inputs are filled in.
            this.cboxLable.SelectedItem = this.dragLable;
            if (!isEdit)
            {
                // A new action defaults to setting text, prefilled with the label's current Text,
                // so dragLable must not be null here.
                this.radioSet.IsChecked = true;
                this.textValue.Text = this.dragLable.Text;
            }
            else
            {
                // Each stored Condition maps back to one radio button. For example, an action
                // saved with Condition "SetLable" and Action "12" reopens with radioSet checked
                // and "12" in textValue. A Condition matching none of the seven checks no radio
                // here.
                if (this.desingerAction.Condition == "ShowLable")
                {
                    this.radioShow.IsChecked = true;
                }
                if (this.desingerAction.Condition == "HideLable")
                {
                    this.radioHide.IsChecked = true;
                }
                if (this.desingerAction.Condition == "SetLable")
                {
                    this.radioSet.IsChecked = true;
                    this.textValue.Text = this.desingerAction.Action;
                }
                if (this.desingerAction.Condition == "AddLable")
                {
                    this.radioAdd.IsChecked = true;
                    this.textValue.Text = this.desingerAction.Action;
                }
                if (this.desingerAction.Condition == "BackLable")
                {
                    this.radioBack.IsChecked = true;
                }
                if (this.desingerAction.Condition == "ClearLable")
                {
                    this.radioClear.IsChecked = true;
                }
                if(this.desingerAction.Condition== "SaveLable")
                {
                    this.radioSave.IsChecked = true;
                    // Parameter holds a memory ID, which is matched against cobMemory's items
                    // through SelectedValuePath ID.
                    this.cobMemory.SelectedValue = this.desingerAction.Parameter;
                }
            }
        }

        /// <summary>
        /// Show needs neither a value nor a memory, so all four extra controls are collapsed. The
        /// Hide, Back and Clear handlers do the same.
        /// </summary>
        private void radioShow_Checked(object sender, RoutedEventArgs e)
        {
            this.labValue.Visibility = Visibility.Collapsed;
            this.textValue.Visibility = Visibility.Collapsed;
            this.labMemory.Visibility = Visibility.Collapsed;
            this.cobMemory.Visibility = Visibility.Collapsed;
        }

        private void radioHide_Checked(object sender, RoutedEventArgs e)
        {
            this.labValue.Visibility = Visibility.Collapsed;
            this.textValue.Visibility = Visibility.Collapsed;
            this.labMemory.Visibility = Visibility.Collapsed;
            this.cobMemory.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Set, like Add below, takes text, so only the value label and box are shown.
        /// </summary>
        private void radioSet_Checked(object sender, RoutedEventArgs e)
        {
            this.labValue.Visibility = Visibility.Visible;
            this.textValue.Visibility = Visibility.Visible;
            this.labMemory.Visibility = Visibility.Collapsed;
            this.cobMemory.Visibility = Visibility.Collapsed;
        }

        private void radioAdd_Checked(object sender, RoutedEventArgs e)
        {
            this.labValue.Visibility = Visibility.Visible;
            this.textValue.Visibility = Visibility.Visible;
            this.labMemory.Visibility = Visibility.Collapsed;
            this.cobMemory.Visibility = Visibility.Collapsed;
        }

        private void radioBack_Checked(object sender, RoutedEventArgs e)
        {
            this.labValue.Visibility = Visibility.Collapsed;
            this.textValue.Visibility = Visibility.Collapsed;
            this.labMemory.Visibility = Visibility.Collapsed;
            this.cobMemory.Visibility = Visibility.Collapsed;
        }

        private void radioClear_Checked(object sender, RoutedEventArgs e)
        {
            this.labValue.Visibility = Visibility.Collapsed;
            this.textValue.Visibility = Visibility.Collapsed;
            this.labMemory.Visibility = Visibility.Collapsed;
            this.cobMemory.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Save takes a target memory instead of text, so only the memory picker is shown.
        /// </summary>
        private void radioSave_Checked(object sender, RoutedEventArgs e)
        {
            this.labValue.Visibility = Visibility.Collapsed;
            this.textValue.Visibility = Visibility.Collapsed;
            this.labMemory.Visibility = Visibility.Visible;
            this.cobMemory.Visibility =Visibility.Visible;
        }

        /// <summary>
        /// 确定按钮事件，设置属性，添加到列表中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The target is taken from dragLable, which the combo may have changed since the
            // window opened.
            this.desingerAction.SourceObje = dragLable;
            // Show, Hide, Back and Clear store a fixed display word in Action, while Set and Add
            // store the typed text. Save stores the chosen memory ID in Parameter, or an empty
            // string when none is selected. Condition always gets the string Loaded matches on.
            if (this.radioShow.IsChecked == true)
            {
                this.desingerAction.Action = "显示";
                this.desingerAction.Condition = "ShowLable";
            }
            else if (this.radioHide.IsChecked == true)
            {
                this.desingerAction.Action = "隐藏";
                this.desingerAction.Condition = "HideLable";
            }
            else if (this.radioSet.IsChecked == true)
            {
                this.desingerAction.Action = this.textValue.Text;
                this.desingerAction.Condition = "SetLable";
            }
            else if (this.radioAdd.IsChecked == true)
            {
                this.desingerAction.Action = this.textValue.Text;
                this.desingerAction.Condition = "AddLable";
            }
            else if (this.radioBack.IsChecked == true)
            {
                this.desingerAction.Action = "回退";
                this.desingerAction.Condition = "BackLable";
            }
            else if (this.radioClear.IsChecked == true)
            {
                this.desingerAction.Action = "清空";
                this.desingerAction.Condition = "ClearLable";
            }
            else if(this.radioSave.IsChecked == true)
            {
                if(cobMemory.SelectedValue!=null)
                {
                    desingerAction.Parameter = this.cobMemory.SelectedValue.ToString();
                }
                else
                {
                    desingerAction.Parameter = "";
                }
                this.desingerAction.Condition = "SaveLable";
            }
            // Edit mode changes the existing action in place and has no list, so only new actions
            // are appended.
            if (!isEdit)
            {
                this.mouseActionList.Add(desingerAction);
            }
            this.Close();
        }

        /// <summary>
        /// Closes without writing anything into the action or the list.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Keeps dragLable in step with the combo. A cleared selection keeps the previous label
        /// rather than setting it to null.
        /// </summary>
        private void cboxLable_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(this.cboxLable.SelectedItem!=null)
            {
                dragLable = this.cboxLable.SelectedItem as EnityLable;
            }
        }

        /// <summary>
        /// Swaps the close image on hover, using a relative path under Resources.
        /// </summary>
        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Controls.Image).Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources" + @"\" + "CloseOver.png", UriKind.Relative));
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Controls.Image).Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources" + @"\" + "Close.png", UriKind.Relative));
        }

        /// <summary>
        /// Pressing the close image behaves like Cancel.
        /// </summary>
        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Factory for a new action. dragInfo is cast with as, so it must be an EnityLable, because
        /// Loaded reads its Text.
        /// </summary>
        public Window AcitionView(ObservableCollection<EnityAction> mouseActionList, object dragInfo, EnityAction action)
        {
            return new LableAction(mouseActionList, dragInfo as EnityLable, action);
        }

        /// <summary>
        /// Factory for editing a stored action. The label comes from the action's SourceObje.
        /// </summary>
        public Window AcitionView(EnityAction action)
        {
            return new LableAction(action);
        }

        /// <summary>
        /// Tells callers that this view handles label-sourced actions.
        /// </summary>
        public ActionSourceType ActionType
        {
            get
            {
                return ActionSourceType.Lable;
            }
        }
    }
}

/*
 * Lets the user build or edit an action on a memory, either changing its value or testing it as a
 * condition, and writes the result into an EnityAction. The IAcitonView factory methods open the
 * window either for a new action, which is appended to the given list, or to edit an existing
 * action in place. Loaded restores the mode and inputs from the action's Condition and Action
 * strings, and btnOk writes them back in a form Loaded can read. System memories can only be
 * tested, because the change option is disabled for them.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using EvvoNor.Enity;
using System.ComponentModel.Composition;
using System;
using System.Windows.Controls;

namespace EvvoNor.View
{
    /// <summary>
    /// MemoryAction.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IAcitonView))]
    public partial class MemoryAction : Window , IAcitonView
    {
        /// <summary>
        /// Receives the new action on OK. It is null in edit mode.
        /// </summary>
        private ObservableCollection<EnityAction> mouseActionList = null;
        /// <summary>
        /// The memory chosen when the window opened. Only Loaded reads it; btnOk uses the combo's
        /// current item instead.
        /// </summary>
        private EnityMemory dragMemory = null;
        private EnityAction desingerAction = null;
        /// <summary>
        /// True when editing an existing action. In that case Loaded restores settings and btnOk
        /// does not append.
        /// </summary>
        private bool isEidt = false;

        /// <summary>
        /// Leaves all fields null. It serves as the exported instance whose factory methods build
        /// the working windows.
        /// </summary>
        public MemoryAction()
        {
            InitializeComponent();
        }

        public MemoryAction(ObservableCollection<EnityAction> mouseActionList, EnityMemory dragMemory, EnityAction action)
        {
            InitializeComponent();
            this.mouseActionList = mouseActionList;
            this.dragMemory = dragMemory;
            this.desingerAction = action;
            // The combo selects by ID and displays Name.
            this.cboxMemory.ItemsSource = EnityMemory.All;
            this.cboxMemory.SelectedValuePath = "ID";
            this.cboxMemory.DisplayMemberPath = "Name";
            this.WinTitle.MouseDown += WinTitle_MouseDown;
            this.Loaded += MemoryAction_Loaded;
        }

        public MemoryAction(EnityAction action)
        {
            InitializeComponent();
            this.desingerAction = action;
            // A SourceObje that is not an EnityMemory gives null.
            this.dragMemory = action.SourceObje as EnityMemory;
            this.cboxMemory.ItemsSource = EnityMemory.All;
            this.cboxMemory.SelectedValuePath = "ID";
            this.cboxMemory.DisplayMemberPath = "Name";
            this.isEidt = true;
            this.WinTitle.MouseDown += WinTitle_MouseDown;
            this.Loaded += MemoryAction_Loaded;
        }

        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            DragMove();
        }

        /// <summary>
        /// 如果是新建。则根据不同的数据类型进行默认设置。
        /// 如果是编辑，则根据设置好的属性进行恢复设置。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MemoryAction_Loaded(object sender, RoutedEventArgs e)
        {
            this.cboxMemory.SelectedItem = dragMemory;
            // New actions default to change mode. On a system memory, change is disabled and test
            // is forced instead, so dragMemory must not be null here.
            if (!isEidt)
            {
                this.radioChange.IsChecked = true;
                if (dragMemory.IsSystem)
                {
                    this.radioChange.IsEnabled = false;
                    this.radioTest.IsChecked = true;
                }
            }
            else
            {
                // A Condition containing Set on a non-system memory means change mode. If Action
                // holds comma-separated parts, the second one is shown, so "a,5" shows 5, and "5"
                // also shows 5.
                if(desingerAction.Condition.Contains("Set")&&!dragMemory.IsSystem)
                {
                    this.radioChange.IsChecked = true;
                    string[] m = desingerAction.Action.Split(',');
                    if (m.Length > 1)
                    {
                        this.txtValue.Text = m[1];
                    }
                    else
                    {
                        this.txtValue.Text = desingerAction.Action;
                    }
                    // The digit after Set is the cboxSet index btnOk saved, so "Set2" selects
                    // index 2. Any other suffix leaves the selection as it was.
                    if (this.desingerAction.Condition=="Set0")
                    {
                        this.cboxSet.SelectedIndex = 0;
                    }
                    if (this.desingerAction.Condition == "Set1")
                    {
                        this.cboxSet.SelectedIndex = 1;
                    }
                    if (this.desingerAction.Condition == "Set2")
                    {
                        this.cboxSet.SelectedIndex = 2;
                    }
                    if (this.desingerAction.Condition == "Set3")
                    {
                        this.cboxSet.SelectedIndex = 3;
                    }
                    if (this.desingerAction.Condition == "Set4")
                    {
                        this.cboxSet.SelectedIndex = 4;
                    }
                }
                else
                {
                    // Otherwise the Condition text itself goes into cboxCondition, and Action goes
                    // into the value box.
                    this.radioTest.IsChecked = true;
                    this.cboxCondition.Text = this.desingerAction.Condition;
                    this.txtValue.Text = this.desingerAction.Action;
                }
                // Repeated after restoring, so a system memory always ends in test mode whatever
                // its stored action says.
                if (dragMemory.IsSystem)
                {
                    this.radioChange.IsEnabled = false;
                    this.radioTest.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Change mode uses cboxSet, while test mode below uses cboxCondition, so each hides the
        /// other.
        /// </summary>
        private void radioChange_Checked(object sender, RoutedEventArgs e)
        {
            this.cboxCondition.Visibility = Visibility.Collapsed;
            this.cboxSet.Visibility = Visibility.Visible;
        }

        private void radioTest_Checked(object sender, RoutedEventArgs e)
        {
            this.cboxCondition.Visibility = Visibility.Visible;
            this.cboxSet.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 确定按钮，属性设置后，添加到列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The target comes from the combo's current selection, which may differ from
            // dragMemory.
            this.desingerAction.SourceObje = (this.cboxMemory.SelectedItem as EnityMemory);
            this.desingerAction.Action = this.txtValue.Text;
            // Test mode stores cboxCondition's text as Condition with IsCondition true. Change
            // mode stores Set plus cboxSet's index, such as Set3 for index 3, or Set-1 when
            // nothing is chosen; Loaded still reads Set-1 as change mode.
            if (this.radioTest.IsChecked == true)
            {
                this.desingerAction.IsCondition = true;
                this.desingerAction.Condition = this.cboxCondition.Text;
            }
            else
            {
                this.desingerAction.IsCondition = false;
                this.desingerAction.Condition = "Set" + this.cboxSet.SelectedIndex.ToString();
                this.desingerAction.Action = this.txtValue.Text;
            }
            // An edited action has already been changed in place and edit mode has no list, so
            // only new actions are appended.
            if(!isEidt)
            {
                this.mouseActionList.Add(desingerAction);
            }
            this.Close();
        }

        /// <summary>
        /// Closes without touching the action or the list.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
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
        /// dragInfo is cast with as, so it must be an EnityMemory, because Loaded reads its
        /// IsSystem.
        /// </summary>
        public Window AcitionView(ObservableCollection<EnityAction> mouseActionList, object dragInfo, EnityAction action)
        {
            return new MemoryAction(mouseActionList, dragInfo as EnityMemory, action);
        }

        public Window AcitionView(EnityAction action)
        {
            return new MemoryAction(action);
        }

        /// <summary>
        /// Tells callers that this view handles memory-sourced actions.
        /// </summary>
        public ActionSourceType ActionType
        {
            get
            {
                return ActionSourceType.Memory;
            }
        }
    }
}

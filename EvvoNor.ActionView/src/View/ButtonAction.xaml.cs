/*
 * A WPF dialog that creates or edits an EnityAction bound to an EnityButton, exported through MEF
 * as IAcitonView. The two AcitonView methods act as factories: one opens a dialog for a new action
 * that is added to the given collection, and the other reopens an existing action for editing. On
 * load, the action's stored Condition and ActionType decide which radio button is checked, and
 * each radio's Checked handler shows or hides the state and condition combo boxes. OK writes the
 * chosen button, state, condition and type back into the same action object and then closes the
 * dialog.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using EvvoNor.Enity;

namespace EvvoNor.View
{
    /// <summary>
    /// ButtonAction.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IAcitonView))]
    public partial class ButtonAction : Window,IAcitonView
    {
        /// <summary>
        /// List that receives new actions. It stays null in edit mode, where OK never adds to it.
        /// </summary>
        ObservableCollection<EnityAction> mouseActionList;
        EnityButton dragButton;
        /// <summary>
        /// The action being built or edited. OK changes this instance in place, so an edited action
        /// is updated without being added again.
        /// </summary>
        EnityAction desingerAction;
        /// <summary>
        /// True only after the single-argument constructor runs. It sets the starting radio on load
        /// and stops OK from adding the action to the list.
        /// </summary>
        bool isEdit;
        /// <summary>
        /// MEF creates the exported instance through this constructor, so all fields stay unset.
        /// </summary>
        public ButtonAction()
        {
            InitializeComponent();
        }

        public ButtonAction(ObservableCollection<EnityAction> mouseActionList, EnityButton dragButton, EnityAction action)
        {
            InitializeComponent();
            this.mouseActionList = mouseActionList;
            this.dragButton = dragButton;
            this.desingerAction = action;
            LoadComobData();
            this.Loaded += ButtonAction_Loaded;
        }

        public ButtonAction(EnityAction action)
        {
            InitializeComponent();
            this.desingerAction = action;
            // The edited action's source becomes the preselected button. A source that is not an
            // EnityButton gives null.
            dragButton = action.SourceObje as EnityButton;
            LoadComobData();
            isEdit = true;
            this.Loaded += ButtonAction_Loaded;
        }

        private void LoadComobData()
        {
            cboxBtn.ItemsSource = EnityButton.All;
            cboxBtn.SelectedValuePath = "ID";
            cboxBtn.DisplayMemberPath = "Name";
        }

        private void ButtonAction_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting the selection raises cboxBtn_SelectionChanged, which copies the selected
            // item back into dragButton.
            cboxBtn.SelectedItem = dragButton;
            if (!isEdit)
            {
                radioChange.IsChecked = true;
            }
            else
            {
                // Order matters here. Goto is matched on Condition before ActionType is checked,
                // and any condition other than Goto, Hide or Show is treated as a conditional test
                // that restores both combos.
                if (desingerAction.Condition == "Goto")//跳转动作
                {
                    radioChange.IsChecked = true;
                    cboxState.Text = desingerAction.Action;
                }
                else if (desingerAction.ActionType == ActionSourceType.RollingButton)//Call动作
                {
                    radioCall.IsChecked = true;
                    cboxState.Text = desingerAction.Action;
                }
                else if (desingerAction.Condition == "Hide")//隐藏动作
                {
                    radioHide.IsChecked = true;
                }
                else if (desingerAction.Condition == "Show")//显示动作
                {
                    radioShow.IsChecked = true;
                }
                else
                {
                    radioTest.IsChecked = true;
                    cboxState.Text = desingerAction.Action;
                    cboxCondition.Text = desingerAction.Condition;
                }
            }
        }

        private void radioChange_Checked(object sender, RoutedEventArgs e)
        {
            // Goto and Call set the condition combo to Hidden, so it keeps its space in the
            // layout. Show and Hide use Collapsed, so both combos take no space.
            cboxCondition.Visibility = Visibility.Hidden;
            cboxState.Visibility = Visibility.Visible;
        }

        private void radioTest_Checked(object sender, RoutedEventArgs e)
        {
            cboxCondition.Visibility = Visibility.Visible;
            cboxState.Visibility = Visibility.Visible;
        }

        private void radioCall_Checked(object sender, RoutedEventArgs e)
        {
            cboxCondition.Visibility = Visibility.Hidden;
            cboxState.Visibility = Visibility.Visible;
        }

        private void radioShow_Checked(object sender, RoutedEventArgs e)
        {
            cboxCondition.Visibility = Visibility.Collapsed;
            cboxState.Visibility = Visibility.Collapsed;
        }

        private void radioHide_Checked(object sender, RoutedEventArgs e)
        {
            cboxCondition.Visibility = Visibility.Collapsed;
            cboxState.Visibility = Visibility.Collapsed;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            desingerAction.SourceObje = (EnityButton)cboxBtn.SelectedItem;
            // The state text is stored first. The Hide and Show branches below replace it with
            // fixed labels.
            desingerAction.Action = cboxState.Text;
            // 只有调用动作带 RollingButton 标记，改成其他动作时恢复为本对话框的类型
            if (desingerAction.ActionType == ActionSourceType.RollingButton)
            {
                // ActionType is virtual, so a derived dialog's own type is restored here.
                desingerAction.ActionType = ActionType;
            }
            if (radioTest.IsChecked == true)
            {
                desingerAction.IsCondition = true;
                desingerAction.Condition = cboxCondition.Text;

            }
            else if (radioCall.IsChecked == true)
            {
                desingerAction.IsCondition = false;
                desingerAction.ActionType = ActionSourceType.RollingButton;
                // Only the exact text "按下" maps to DownButton. Any other state text, including
                // empty, becomes UpButton.
                if (cboxState.Text == "按下")
                {
                    desingerAction.Condition = "DownButton";
                }
                else
                {
                    desingerAction.Condition = "UpButton";
                }

            }
            else if (radioHide.IsChecked == true)
            {
                desingerAction.IsCondition = false;
                desingerAction.Condition = "Hide";
                desingerAction.Action = "隐藏";
            }
            else if (radioShow.IsChecked == true)
            {
                desingerAction.IsCondition = false;
                desingerAction.Condition = "Show";
                desingerAction.Action = "显示";
            }
            else
            {
                // With no other radio checked, the action is saved as Goto, which is the radio a
                // new action starts with.
                desingerAction.IsCondition = false;
                desingerAction.Condition = "Goto";
            }
            if (!isEdit)
            {
                mouseActionList.Add(desingerAction);
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void cboxBtn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboxBtn.SelectedItem != null)
            {
                // Null selections are ignored, so dragButton keeps the last chosen button.
                dragButton = cboxBtn.SelectedItem as EnityButton;
            }
        }
        #region IActionView
        public Window AcitionView(ObservableCollection<EnityAction> mouseActionList, object dragInfo, EnityAction action)
        {
            // dragInfo that is not an EnityButton leaves the new dialog with no button
            // preselected.
            EnityButton button = dragInfo as EnityButton;
            return new ButtonAction(mouseActionList, button, action);
        }

        public Window AcitionView(EnityAction action)
        {
            return new ButtonAction(action);
        }

        /// <summary>
        /// Derived dialogs can override this to report another source type.
        /// </summary>
        public virtual ActionSourceType ActionType
        {
            get { return ActionSourceType.Button; }
        }
        #endregion
    }
}

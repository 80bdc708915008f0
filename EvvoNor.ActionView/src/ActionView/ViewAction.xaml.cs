/*
 * Edits a designer action that targets a view entity. The user picks the view from EnityView.All
 * and chooses show, hide or a conditional state. Edit and add modes are built by two constructors,
 * which differ in whether a target list is held and whether the source comes from the action.
 * Loaded restores the radio choice from the stored Action text, and the radio handlers show the
 * condition and state boxes only for the conditional choice. OK writes IsCondition, Condition and
 * Action as a fixed pair for show or hide, or takes them from the two boxes for the conditional
 * choice, and appends the action only in add mode.
 */
using EvvoNor.Enity;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace EvvoNor.ActionView
{
    /// <summary>
    /// ViewAction.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IAcitonView))]
    public partial class ViewAction : Window,IAcitonView
    {
        ObservableCollection<EnityAction> mouseActionList;
        /// <summary>
        /// The first value comes from the dragged view or the action's source.
        /// cboxWin_SelectionChanged then tracks each non-null selection in this field.
        /// </summary>
        EnityView dragView;
        EnityAction desingerAction;

        /// <summary>
        /// This stays false for the add constructor, which also means radioShow is checked when the
        /// window loads.
        /// </summary>
        bool isEidt;
        /// <summary>
        /// This constructor is used by MEF to create the exported instance; that instance is only a
        /// factory for AcitionView.
        /// </summary>
        public ViewAction()
        {
            InitializeComponent();
        }

        public ViewAction(ObservableCollection<EnityAction> mouseActionList, EnityView dragWindow, EnityAction action)
        {
            InitializeComponent();
            this.mouseActionList = mouseActionList;
            this.dragView = dragWindow;
            desingerAction = action;
            cboxWin.ItemsSource = EnityView.All;
            cboxWin.SelectedValuePath = "ID";
            cboxWin.DisplayMemberPath = "Name";
            this.WinTitle.MouseDown += WinTitle_MouseDown;
            this.Loaded += WindowAction_Loaded;
        }
        public ViewAction(EnityAction action)
        {
            InitializeComponent();
            desingerAction = action;
            dragView = action.SourceObje as EnityView;
            cboxWin.ItemsSource = EnityView.All;
            cboxWin.SelectedValuePath = "ID";
            cboxWin.DisplayMemberPath = "Name";
            isEidt = true;
            this.Loaded += WindowAction_Loaded;
            WinTitle.MouseDown += WinTitle_MouseDown;
        }

        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // This guard prevents DragMove from throwing when a button other than the left one
            // starts the event.
            if (Mouse.LeftButton != MouseButtonState.Pressed)
                return;
            DragMove();
        }

        private void WindowAction_Loaded(object sender, RoutedEventArgs e)
        {
            cboxWin.SelectedItem = dragView;
            // A new action starts as Show, and both condition boxes are hidden.
            if (!isEidt)
            {
                cboxCondition.Visibility = System.Windows.Visibility.Hidden;
                cboxState.Visibility = System.Windows.Visibility.Hidden;
                radioShow.IsChecked = true;
            }
            else
            {
                // The choice is rebuilt from Action alone. A show action stored by OK reopens with
                // radioShow, and a hide action reopens with radioHide. Any other text is treated
                // as a conditional state, and Condition and Action are put back into the two
                // boxes.
                if (desingerAction.Action == "显示")
                {
                    radioShow.IsChecked = true;
                }
                else if (desingerAction.Action == "隐藏")
                {
                    radioHide.IsChecked = true;
                }
                else
                {
                    radioTest.IsChecked = true;
                    cboxCondition.Text = desingerAction.Condition;
                    cboxState.Text = desingerAction.Action;
                }
            }
        }

        /// <summary>
        /// Show and Hide store fixed values, so the condition and state boxes are not needed and
        /// are hidden.
        /// </summary>
        private void radioShow_Checked(object sender, RoutedEventArgs e)
        {
            cboxState.Visibility = System.Windows.Visibility.Hidden;
            cboxCondition.Visibility = System.Windows.Visibility.Hidden;
        }

        private void radioHide_Checked(object sender, RoutedEventArgs e)
        {
            cboxState.Visibility = System.Windows.Visibility.Hidden;
            cboxCondition.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Only the conditional choice uses the two boxes, so they become visible here.
        /// </summary>
        private void radioTest_Checked(object sender, RoutedEventArgs e)
        {
            cboxState.Visibility = System.Windows.Visibility.Visible;
            cboxCondition.Visibility = System.Windows.Visibility.Visible;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            desingerAction.SourceObje = cboxWin.SelectedItem as EnityView;
            // Example: if radioTest is checked with condition text A and state text B, the action
            // gets IsCondition true, Condition A and Action B. If no radio is checked, only
            // SourceObje changes.
            if (radioTest.IsChecked == true)
            {
                desingerAction.IsCondition = true;
                desingerAction.Condition = cboxCondition.Text;
                desingerAction.Action = cboxState.Text;
             }
            else if (radioHide.IsChecked == true)
            {
                desingerAction.IsCondition = false;
                // The Action strings written for Hide and Show are the exact values Loaded
                // compares against, so a saved choice reopens with the same radio.
                desingerAction.Condition = "Hide";
                desingerAction.Action = "隐藏";
            }
            else if (radioShow.IsChecked == true)
            {
                desingerAction.IsCondition = false;
                desingerAction.Condition = "Show";
                desingerAction.Action = "显示";
            }
            // In edit mode the action is already listed, and mouseActionList is null.
            if (!isEidt)
            {
                mouseActionList.Add(desingerAction);
            }
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void cboxWin_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection keeps the previous view instead of setting the field to null.
            if (cboxWin.SelectedItem != null)
            {

                dragView = (cboxWin.SelectedItem) as EnityView;
            }
        }
        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Controls.Image).Source = new BitmapImage(new System.Uri(@"Resources\CloseOver.png", System.UriKind.Relative));
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Controls.Image).Source = new BitmapImage(new System.Uri(@"Resources\Close.png", System.UriKind.Relative));
        }

        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// All exported views share this signature; dragInfo is cast, so a non-view object becomes
        /// a null source.
        /// </summary>
        public Window AcitionView(ObservableCollection<EnityAction> mouseActionList, object dragInfo, EnityAction action)
        {
            return new ViewAction(mouseActionList,dragInfo as EnityView, action);

        }

        public Window AcitionView(EnityAction action)
        {
            return new ViewAction(action);
        }

        /// <summary>
        /// This value is the key that tells this exported view apart from the previewer and program
        /// list dialogs.
        /// </summary>
        public ActionSourceType ActionType
        {
            get { return ActionSourceType.View; }
        }

      
    }
}

/*
 * Edits a show-or-hide action for a window object in a dialog that is exported through MEF as an
 * IAcitonView for the Window source type. The exported instance serves its AcitionView overloads,
 * which open either an add window tied to a shared action list or an edit window for an existing
 * action. The Loaded handler picks the radio button from the stored Condition, the radio Checked
 * handlers show or hide the state and condition combo boxes, and OK writes the chosen window plus
 * a Condition code and a display Action into the action object.
 */
using EvvoNor.Enity;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace EvvoNor.View
{
    /// <summary>
    /// Interaction logic for WindowAction.xaml
    /// </summary>
    [Export(typeof(IAcitonView))]
    public partial class WindowAction : Window, IAcitonView
    {
        ObservableCollection<EnityAction> mouseActionList;
        EnityWindow dragWindow;
        EnityAction desingerAction;
        /// <summary>
        /// Set only by the single-action constructor; in btnOk_Click it decides whether the action
        /// is appended to mouseActionList, which is null in edit mode.
        /// </summary>
        bool isEidt;
        public WindowAction()
        {
            InitializeComponent();
        }

        public WindowAction(ObservableCollection<EnityAction> mouseActionList, EnityWindow dragWindow, EnityAction action)
        {
            InitializeComponent();
            this.mouseActionList = mouseActionList;
            this.dragWindow = dragWindow;
            this.desingerAction = action;
            cboxWin.ItemsSource = EnityWindow.All;
            cboxWin.SelectedValuePath = "ID";
            cboxWin.DisplayMemberPath = "Name";
            this.WinTitle.MouseDown += new System.Windows.Input.MouseButtonEventHandler(WinTitle_MouseDown);
            Loaded += new RoutedEventHandler(WindowAction_Loaded);
        }


        public WindowAction(EnityAction action)
        {
            InitializeComponent();
            this.desingerAction = action;
            // A source object that is not an EnityWindow gives null here, which leaves the combo
            // box without a selection on load.
            dragWindow = (action.SourceObje as EnityWindow);
            cboxWin.ItemsSource = EnityWindow.All;
            cboxWin.SelectedValuePath = "ID";
            cboxWin.DisplayMemberPath = "Name";
            isEidt = true;
            Loaded += new RoutedEventHandler(WindowAction_Loaded);
            this.WinTitle.MouseDown += new System.Windows.Input.MouseButtonEventHandler(WinTitle_MouseDown);
        }

        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            DragMove();
        }


        private void WindowAction_Loaded(object sender, RoutedEventArgs e)
        {
            cboxWin.SelectedItem = dragWindow;
            // New actions start on Show with the state and condition combo boxes hidden; checking
            // radioShow also raises radioShow_Checked, which hides them again.
            if (!isEidt)
            {
                this.cboxCondition.Visibility = Visibility.Hidden;
                this.cboxState.Visibility = Visibility.Hidden;
                radioShow.IsChecked = true;
                return;
            }

            // Condition holds the code written by btnOk_Click; any value other than Show or Hide
            // leaves the radio buttons unchanged by this code.
            if (desingerAction.Condition == "Show")
            {
                radioShow.IsChecked = true;
            }
            else
            {
                if (desingerAction.Condition == "Hide")
                {
                    radioHide.IsChecked = true;
                }
            }
        }

        private void radioShow_Checked(object sender, RoutedEventArgs e)
        {
            this.cboxState.Visibility = Visibility.Hidden;
            this.cboxCondition.Visibility = Visibility.Hidden;
        }

        private void radioHide_Checked(object sender, RoutedEventArgs e)
        {
            this.cboxState.Visibility = Visibility.Hidden;
            this.cboxCondition.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Only this third radio button reveals the state and condition combo boxes; Show and Hide
        /// hide them.
        /// </summary>
        private void radioTest_Checked(object sender, RoutedEventArgs e)
        {
            this.cboxState.Visibility = Visibility.Visible;
            this.cboxCondition.Visibility = Visibility.Visible;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            desingerAction.SourceObje = (EnityWindow)cboxWin.SelectedItem;
            // Condition is the code that Loaded compares against, while Action is the label text;
            // if neither Hide nor Show is checked, only SourceObje changes and the other fields
            // keep their old values.
            if (radioHide.IsChecked == true)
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
            if (cboxWin.SelectedItem != null)
            {
                // Keeps dragWindow in step with the combo box; null selections are skipped, so the
                // last chosen window stays.
                dragWindow = (cboxWin.SelectedItem as EnityWindow);
            }
        }

        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Controls.Image).Source = new BitmapImage(new Uri("Resources\\CloseOver.png", UriKind.Relative));
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Controls.Image).Source = new BitmapImage(new Uri("Resources\\Close.png", UriKind.Relative));
        }

        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }


        #region IAcitonView 成员

        public Window AcitionView(System.Collections.ObjectModel.ObservableCollection<Enity.EnityAction> mouseActionList, object dragInfo, EnityAction action)
        {
            return new WindowAction(mouseActionList, dragInfo as EnityWindow, action);
        }
        public Window AcitionView(EnityAction action)
        {
            return new WindowAction(action);
        }

        public EvvoNor.Enity.ActionSourceType ActionType
        {
            get { return ActionSourceType.Window; }
        }

        #endregion
    }
}

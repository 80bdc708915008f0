/*
 * Dialog that sets an action to run a screen by code. OK stores the text ScreenExec("code") in
 * RightVal and the marked control in SourceObje. In edit mode it changes the action in place;
 * otherwise it appends the action to the shared list if it is not already there.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using EvvoNor.Enity;

namespace EvvoNor.View
{
    /// <summary>
    ///SavePlanAction.xaml 的交互逻辑
    /// </summary>
    public partial class SavePlanAction : Window
    {
        ObservableCollection<EnityAction> mouseActionList;
        EnityMarked dragMarked;

        EnityAction desingerAction;
        /// <summary>
        /// True when the action is already in the list or when the single-argument constructor is
        /// used.
        /// </summary>
        bool isEdit = false;

        /// <summary>
        /// An action already in the list puts the dialog in edit mode; a new one is added on OK.
        /// </summary>
        public SavePlanAction(ObservableCollection<EnityAction> mouseActionList, EnityMarked dragMarked, EnityAction action)
        {
            InitializeComponent();

            this.mouseActionList = mouseActionList;

            this.dragMarked = dragMarked;

            this.desingerAction = action;

            if (desingerAction != null && mouseActionList.Contains(desingerAction))
                this.isEdit = true;
        }


        /// <summary>
        /// Edit-only entry; the marker is the action's own source.
        /// </summary>
        public SavePlanAction(EnityAction action)
        {
            InitializeComponent();

            this.desingerAction = action;
            // Unlike FeedBackAction, the marker is read here at construction rather than on load.
            this.dragMarked = action.SourceObje as EnityMarked;
            this.isEdit = true;
        }

        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (isEdit)
            {
                desingerAction.SourceObje = dragMarked;

                // 修改的是动作本身，不需要动作列表
                var action = desingerAction;

                // The screen code is inserted as typed: 12 gives ScreenExec("12"), and an empty
                // box gives ScreenExec("") since nothing checks for empty.
                action.RightVal = "ScreenExec(\"" + this.txtScreenCode.Text + "\")";
            }
            else
            {
                // An action already in the list is neither rewritten nor added again, yet the
                // dialog closes with true.
                if (mouseActionList.Contains(desingerAction) == false)
                {
                    desingerAction.SourceObje = dragMarked;
                    desingerAction.RightVal = "ScreenExec(\"" + this.txtScreenCode.Text + "\")";
                    mouseActionList.Add(desingerAction);
                }
            }

            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            this.imgClose.Source = new BitmapImage(new Uri("Resources/Images/lb1.png", UriKind.Relative));
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            this.imgClose.Source = new BitmapImage(new Uri("Resources/Images/lb.png", UriKind.Relative));
        }

        /// <summary>
        /// Closing without a DialogResult makes ShowDialog return false, as the cancel button does
        /// explicitly.
        /// </summary>
        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

    }
}

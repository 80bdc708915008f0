/*
 * Edits the IP address of a wake-up action in a small dialog. The three-argument constructor opens
 * it for a new action, which OK adds through eventNotify.AddItemActionList with the given list and
 * mark. The one-argument constructor opens an existing action, which OK saves through
 * RuntimeControllers.DataManager. Cancel and the close image close the window without touching the
 * action.
 */
using System.Windows.Controls;
using System.Windows.Input;
using EvvoNor.Language;
using System.Windows;
using EvvoNor.Enity;
using System.Collections.ObjectModel;
using EvvoNor.Controller;


namespace EvvoNor.View
{
    /// <summary>
    /// UserControlWakeUpAction.xaml 的交互逻辑
    /// </summary>
    public partial class WakeUpAction : Window
    {
        private ObservableCollection<EnityAction> mouseActionList;
        private EnityMarked dragMarked;
        private EnityAction desingerAction;
        /// <summary>
        /// False for a new action and true for an existing one; btnOk_Click uses it to choose
        /// between adding and updating.
        /// </summary>
        private bool isEdit = false;

        public WakeUpAction(ObservableCollection<EnityAction> mouseActionList, EnityMarked dragMarked, EnityAction action)
        {
            this.mouseActionList = mouseActionList;
            this.dragMarked = dragMarked;
            this.desingerAction = action;
            this.isEdit = false;

            InitializeComponent();
            this.txtAddress.Text = action.IPAddress;
        }

        /// <summary>
        /// Leaves the list and mark fields null, which the edit path never reads.
        /// </summary>
        public WakeUpAction(EnityAction action)
        {
            this.desingerAction = action;
            this.isEdit = true;

            InitializeComponent();
            this.txtAddress.Text = action.IPAddress;
        }

        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                base.DragMove();
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            desingerAction.IPAddress = txtAddress.Text.Trim().Equals("") ? "255.255.255.255" : txtAddress.Text.Trim();
            // In add mode the action returned by AddItemActionList replaces the field; in edit
            // mode the changed action is written back through DataManager.Update.
            if (!isEdit)
            {
                //向动作List中添加Item
                desingerAction = eventNotify.AddItemActionList(mouseActionList, dragMarked, desingerAction);

            }
            else
            {
                //更新数据库
                RuntimeControllers.DataManager.Update(desingerAction, false);
            }

            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            imgClose.Opacity = 100;
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            // Dims the close image again once the pointer leaves it.
            imgClose.Opacity = 0.4;
        }

        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

    }
}

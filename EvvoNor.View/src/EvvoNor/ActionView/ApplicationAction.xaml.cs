/*
 * A dialog that links a marked editor item to an application picked from the main window's
 * application list. The constructor used decides the mode. The three-argument one clears isEdit
 * and supplies the shared action list and the mark, so OK adds a new action. The one-argument one
 * leaves isEdit true, so OK rewrites the given action in place. Setting DialogResult closes a
 * window opened with ShowDialog: OK sets it true, while cancel and the close image set it false.
 */
using EvvoNor.Enity;
using EvvoNor.View;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvvoNor.Common;

namespace EvvoNor.ActionView
{
    /// <summary>
    /// ApplicationAction.xaml 的交互逻辑
    /// 调用应用窗口
    /// </summary>
    public partial class ApplicationAction : Window
    {
        /// <summary>
        /// 编辑器鼠标行为列表
        /// </summary>
        ObservableCollection<EnityAction> mouseActionList;
        /// <summary>
        /// 编辑器自定义鼠标行为
        /// </summary>
        EnityMarked dragMarked;
        /// <summary>
        /// 编辑器鼠标行为
        /// </summary>
        EnityAction desingerAction;
        /// <summary>
        /// 是否编辑编辑器鼠标行为
        /// </summary>
        bool isEdit = true;

        #region 构造方法

        /// <summary>
        /// Opens the dialog to add a new application action for dragMarked to mouseActionList; the
        /// passed action is kept but the add path does not use it.
        /// </summary>
        public ApplicationAction(ObservableCollection<EnityAction> mouseActionList, EnityMarked dragMarked, EnityAction action)
        {
            InitializeComponent();
            this.dragMarked = dragMarked;
            this.mouseActionList = mouseActionList;
            desingerAction = action;
            // Clearing isEdit sends btnOk down the add path.
            isEdit = false;
            //获取调用应用下拉列表
            comBox_action.ItemsSource = MainWindow.mainWindow.ApplicationList;
        }
        /// <summary>
        /// 修改调用应用窗口配置
        /// </summary>
        /// <param name="action"></param>
        public ApplicationAction(EnityAction action)
        {
            InitializeComponent();
            //获取调用应用下拉列表
            comBox_action.ItemsSource =MainWindow.mainWindow.ApplicationList;
            // isEdit keeps its field default of true, so btnOk overwrites this action;
            // mouseActionList and dragMarked stay null in this mode.
            desingerAction = action;
        }
        #endregion

        #region 保存调用应用操作
        /// <summary>
        /// Takes the Content of the selected item as the operation name and its Uid as the
        /// operation ID.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected OK does nothing, and the dialog stays open.
            if (comBox_action.SelectedItem == null)
            {
                return;
            }
            if (isEdit)
            {
                // SelectedItem must be a ComboBoxItem, or the cast throws.
                desingerAction.Operation = ((ComboBoxItem)comBox_action.SelectedItem).Content.ToString();
                // Only the two operation fields change; the action's ID, type and source stay as
                // they were.
                desingerAction.OperationID = ((ComboBoxItem)comBox_action.SelectedItem).Uid;
                this.DialogResult = true;
            }
            else
            {
                EnityAction action = new EnityAction();
                // The new ID is one more than the largest in the list: IDs 1, 4 and 2 give 5, and
                // an empty list gives 1.
                action.ID = (mouseActionList.Count == 0 ? 0 : mouseActionList.Max(item => item.ID)) + 1;
                action.Operation = ((ComboBoxItem)comBox_action.SelectedItem).Content.ToString();
                action.OperationID = ((ComboBoxItem)comBox_action.SelectedItem).Uid;
                // ActionID "2" is the kind of action IsApplicationExist looks for when it checks
                // whether an application is already taken.
                action.ActionID = "2";
                // 标注的动作：修改时按源类型和标注找回本窗口
                action.ActionType = ActionSourceType.Marked;
                action.SourceObje = dragMarked;
                action.ActionName = MainWindow.GetResource().GetString("lcSubPageControl_LargeGridContent2_21");
                // The list is an ObservableCollection, so adding raises its change notification
                // for anything bound to it.
                mouseActionList.Add(action);
                this.DialogResult = true;
            }

        }

        /// <summary>
        /// Cancel leaves both the list and the action unchanged.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        #endregion


        #region 窗体关闭
        /// <summary>
        /// Lets the title area move the window; DragMove only runs while the left button is down.
        /// </summary>
        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        /// <summary>
        /// The close image fades while the pointer is over it and returns to full opacity on leave.
        /// </summary>
        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as UIElement).Opacity = 0.3;
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as UIElement).Opacity = 1;
        }

        /// <summary>
        /// Closing through the image counts as a cancel.
        /// </summary>
        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        #endregion


        /// <summary>
        /// Returns false when the item's Uid equals the mark's AttributeValue, or when an action
        /// with ActionID "2" in the list already uses that Uid; otherwise it returns true. It reads
        /// dragMarked, which only the three-argument constructor sets.
        /// </summary>
        private bool IsApplicationExist(ComboBoxItem x)
        {
            if (x.Uid == dragMarked.AttributeValue.ToString())
            {
                return false;
            }

            // In edit mode the list is null, so only the check against the mark applies.
            if (mouseActionList!=null)
            foreach (EnityAction action in mouseActionList)
            {
                if (action.ActionID == "2" && action.OperationID == x.Uid)
                {
                    return false;
                }
            }
            return true;
        }
    }
}

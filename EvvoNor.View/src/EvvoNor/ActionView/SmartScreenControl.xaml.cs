/*
 * Dialog that stores the text typed in its code box as the Operation of a touch-screen action. It
 * either builds a new action and appends it to a caller-owned list, or edits an existing action in
 * place. The add constructor supplies the list and marked item and clears isEdit; the edit
 * constructor supplies only the action, so OK updates that action and touches nothing else. Cancel
 * and the close image both report a false DialogResult.
 */
using EvvoNor.Enity;
using EvvoNor.View;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvvoNor.ActionView
{
    /// <summary>
    /// SmartScreenControl.xaml 的交互逻辑
    /// 触摸屏控制窗口
    /// </summary>
    public partial class SmartScreenControl : Window
    {
        /// <summary>
        /// 鼠标行为列表
        /// </summary>
        ObservableCollection<EnityAction> mouseActionList;
        /// <summary>
        /// 自定义标记
        /// </summary>
        EnityMarked dragMarked;
        /// <summary>
        /// 设计行为
        /// </summary>
        EnityAction desingerAction;
        /// <summary>
        /// 是否编辑
        /// </summary>
        bool isEdit = true;
        #region 构造函数

        /// <summary>
        /// Add mode: a new touch-screen action is appended to the given list on OK.
        /// </summary>
        public SmartScreenControl(ObservableCollection<EnityAction> mouseActionList, EnityMarked dragMarked, EnityAction action)
        {
            InitializeComponent();
            this.dragMarked = dragMarked;
            this.mouseActionList = mouseActionList;
            desingerAction = action;
            // With isEdit cleared, OK builds a new action; the action passed here is kept, but
            // that branch does not use it.
            isEdit = false;
        }
        /// <summary>
        /// 修改触摸屏页面配置
        /// </summary>
        /// <param name="action"></param>
        public SmartScreenControl(EnityAction action)
        {
            InitializeComponent();
            // mouseActionList and dragMarked stay null in edit mode, and the edit branch of OK
            // never reads them.
            desingerAction = action;
        }
        #endregion
        #region 保存触摸屏操作
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (isEdit)
            {
                // The code text is taken as typed; an empty box stores an empty Operation.
                desingerAction.Operation = this.textBox_Code.Text;
                this.DialogResult = true;
            }
            else
            {
                EnityAction action = new EnityAction();
                // New IDs are one above the current maximum, so 1 for an empty list.
                action.ID = (mouseActionList.Count == 0 ? 0 : mouseActionList.Max(item => item.ID)) + 1;
                action.Operation = this.textBox_Code.Text;
                // Action type 4 marks a touch-screen code action.
                action.ActionID = "4";
                // 标注的动作：修改时按源类型和标注找回本窗口
                action.ActionType = ActionSourceType.Marked;
                action.SourceObje = dragMarked;
                // ActionName is the localized display name from the main window's resources, not
                // the typed code.
                action.ActionName = MainWindow.GetResource().GetString("lcSubPageControl_LargeGridContent2_20");
                mouseActionList.Add(action);
                // A true DialogResult tells the caller that the list gained an action.
                this.DialogResult = true;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        #endregion

        #region 拖动窗体
        /// <summary>
        /// 在title上按下鼠标移动窗体
        /// </summary>
        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                // DragMove is called only for the left button, the one it accepts.
                this.DragMove();
            }
        }
        #endregion

        #region 关闭窗体
        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as UIElement).Opacity = 0.3;
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as UIElement).Opacity = 1;
        }

        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The close image ends the dialog with the same false result as Cancel.
            this.DialogResult = false;
            this.Close();
        }

        #endregion

    }
}

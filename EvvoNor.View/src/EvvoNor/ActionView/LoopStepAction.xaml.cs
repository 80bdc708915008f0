/*
 * Dialog that either appends a new loop step action to a caller-owned list or rewrites the name
 * and step type of an existing action. The constructor chosen decides the mode: the add
 * constructor stores the list and marked item and clears isEdit, while the edit constructor stores
 * only the action and leaves isEdit true. In both modes OK takes Operation from the loop name text
 * box and StepType from the Next radio button, and DialogResult reports the outcome to the caller.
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
    /// LoopStepAction.xaml 的交互逻辑
    /// 滚动桌面窗口
    /// </summary>
    public partial class LoopStepAction : Window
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
        /// Add mode: a loop step action is appended to the list on OK.
        /// </summary>
        public LoopStepAction(ObservableCollection<EnityAction> mouseActionList, EnityMarked dragMarked, EnityAction action)
        {
            InitializeComponent();
            this.dragMarked = dragMarked;
            this.mouseActionList = mouseActionList;
            desingerAction = action;
            // Clearing isEdit sends OK down the add branch; the action passed here is stored, but
            // that branch builds a new one instead.
            isEdit = false;
        }
        /// <summary>
        /// 修改滚动桌面相关配置
        /// </summary>
        /// <param name="action"></param>
        public LoopStepAction(EnityAction action)
        {
            InitializeComponent();
            // Edit mode leaves the list and marked item null; only the edit branch of OK runs, and
            // it reads neither.
            desingerAction = action;
        }
        #endregion

        #region 滚动桌面保存功能
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (isEdit)
            {
                desingerAction.Operation = text_LoopName.Text;
                // StepType 1 means step to the next item, 0 any other choice.
                desingerAction.StepType = radBtn_Next.IsChecked == true ? 1 : 0;
                this.DialogResult = true;
            }
            else
            {
                EnityAction action = new EnityAction();
                // With existing IDs 3 and 7 the new action gets 8; gaps left by removed actions
                // are not reused.
                action.ID = (mouseActionList.Count == 0 ? 0 : mouseActionList.Max(item => item.ID)) + 1;
                action.StepType = radBtn_Next.IsChecked == true ? 1 : 0;
                action.Operation = text_LoopName.Text;
                // Action type 62 marks a loop step action.
                action.ActionID = "62";
                // 标注的动作：修改时按源类型和标注找回本窗口
                action.ActionType = ActionSourceType.Marked;
                action.SourceObje = dragMarked;
                action.ActionName = MainWindow.GetResource().GetString("lcSubPageControl_LargeGridContent2_22");
                mouseActionList.Add(action);
                this.DialogResult = true;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        #endregion

        #region 窗体关闭
        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                // DragMove needs the left button to be down, which the ChangedButton check
                // ensures.
                this.DragMove();
            }
        }

        /// <summary>
        /// The close image dims on hover and returns to full opacity on leave.
        /// </summary>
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
            // Clicking the close image cancels in the same way as the Cancel button.
            this.DialogResult = false;
            this.Close();
        }

        #endregion
    }
}

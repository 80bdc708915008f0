/*
 * Lets the user add or edit an action that stops a layer flow for a marker, taking only a
 * big-screen ID. It follows the same pattern as the start dialog: the three-argument constructor
 * prepares an add, and the one-argument constructor pre-fills the box from the edited action. OK
 * either appends a new action to the target list or replaces the edited action's ValueParams. Both
 * paths write a log entry labelled with the marker type and close the window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using EvvoNor.Enity;

namespace EvvoNor.View
{
    /// <summary>
    /// StopLayoutFlowAction.xaml 的交互逻辑
    /// </summary>
    public partial class StopLayoutFlowAction : Window
    {
        /// <summary>
        /// Target list for new actions; null when the edit constructor is used.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<EvvoNor.Enity.EnityAction> mouseActionList;
        /// <summary>
        /// Marker the new action is attached to; read only on the add path.
        /// </summary>
        private EvvoNor.Enity.EnityMarked dragMarked;
        /// <summary>
        /// Null for add; otherwise the action whose ValueParams OK replaces.
        /// </summary>
        private EnityAction desingerAction;

        /// <summary>
        /// Stop action ValueParams has the single element [screen id], unlike the start action's
        /// [address, screen id].
        /// </summary>
        private bool isEdit = false;
        public StopLayoutFlowAction(System.Collections.ObjectModel.ObservableCollection<EvvoNor.Enity.EnityAction> mouseActionList, EvvoNor.Enity.EnityMarked dragMarked, EvvoNor.Enity.EnityAction action)
        {
            InitializeComponent();
            this.mouseActionList = mouseActionList;
            this.dragMarked = dragMarked;
            // A non-null action here makes OK edit it instead of adding, with the box starting
            // empty.
            desingerAction = action;
        }

        /// <summary>
        /// Edit constructor: only the screen id is filled in; the add-only fields stay null.
        /// </summary>
        public StopLayoutFlowAction(EvvoNor.Enity.EnityAction action)
        {
            InitializeComponent();
            desingerAction = action;
            if (desingerAction != null)
            {

                // Reads the single stored parameter; an action with no parameters makes ElementAt
                // throw ArgumentOutOfRangeException.
                this.txtBigScreen.Text = desingerAction.ValueParams.ElementAt(0).ToString();
            }
        }
        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held, so other buttons are ignored.
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (desingerAction == null)
            {
                // The screen id is stored unvalidated as the only parameter.
                EnityAction current = new EnityAction() { ActionName = ActionFlowOperation.StopLayoutFlow.ToSBCHTitle(), SourceObje = dragMarked, ActionType = ActionSourceType.Marked, SourceID = dragMarked.ID, position = -1, ValueParams = {  txtBigScreen.Text }, count = UCDesignerActionView.CalcCount(mouseActionList) };
                // count was taken before this Add, so it equals the number of actions already in
                // the tree, children included.
                mouseActionList.Add(current);
                #region 添加日志信息
                // em is dragMarked itself; a null marker would already have thrown at
                // dragMarked.ID above.
                EnityMarked em = dragMarked as EnityMarked;
                string matkerbType = string.Empty;
                // The type label is only for the log; LiftingA and any type not listed give an
                // empty label.
                if (em.MarkerType.TypeValue == "Knob")//旋钮
                {
                    matkerbType = "旋钮";
                }
                else if (em.MarkerType.TypeValue == "SelectBtn")//选择按钮
                {
                    matkerbType = "可选择按钮";
                }
                else if (em.MarkerType.TypeValue == "SelBtnGroup")//选择按钮组
                {
                    matkerbType = "选择按钮组";
                }
                else if (em.MarkerType.TypeValue == "LiftingPress")//平放式按压（弹起）
                {
                    matkerbType = "按压按键（弹起）";
                }
                else if (em.MarkerType.TypeValue == "HoldingDn")//平放式按压（常亮）
                {
                    matkerbType = "按压按键（常亮）";
                }
                else if (em.MarkerType.TypeValue == "MainLetter")//主光字
                {
                    matkerbType = "主光字";
                }
                else if (em.MarkerType.TypeValue == "LiftingA")//扳动（初始为上）
                {

                }
                else if (em.MarkerType.TypeValue == "ShiftDn")//平放式按压（按下变换图片）
                {
                    matkerbType = "按压按键（按下变换图片）";
                }
                else if (em.MarkerType.TypeValue == "WarnLight")//复位式告警灯
                {
                    matkerbType = "复位式告警灯";
                }
                else if (em.MarkerType.TypeValue == "TeachingLight")//状态指示灯
                {
                    matkerbType = "状态指示灯";
                }
                else if (em.MarkerType.TypeValue == "even")//功能标注
                {
                    matkerbType = "功能标注";
                }
                else if (em.MarkerType.TypeValue == "ClearKeyL")//清除键未激活
                {
                    matkerbType = "清除键未激活";
                }
                else if (em.MarkerType.TypeValue == "ClearKeyU")//清除键激活
                {
                    matkerbType = "清除键激活";
                }
                // The message carries the marker type label and the screen ID; a stop action has
                // no address.
                string strMess = "结束图层流水,标注类型：" + matkerbType + ",大屏ID:" + txtBigScreen.Text.ToString();
                // "新增" marks the add; the edit branch passes "编辑" with the same message layout.
                St.LogWriting("事件动作", matkerbType, "新增", strMess, "流程");
                #endregion

            }
            else
            {
                // Swaps in a new one-element collection; the action's source object, ID and type
                // are not touched.
                desingerAction.ValueParams = new System.Collections.ObjectModel.ObservableCollection<object> { txtBigScreen.Text };
                #region 添加日志信息
                string matkerbType = string.Empty;
                // The edit log describes the service's selected marker rather than the edited
                // action's SourceObje; a null selection makes the comparison below throw.
                EnityMarked em = Instance.Service.SelectionMark;
                if (em.MarkerType.TypeValue == "Knob")//旋钮
                {
                    matkerbType = "旋钮";
                }
                else if (em.MarkerType.TypeValue == "SelectBtn")//选择按钮
                {
                    matkerbType = "可选择按钮";
                }
                else if (em.MarkerType.TypeValue == "SelBtnGroup")//选择按钮组
                {
                    matkerbType = "选择按钮组";
                }
                else if (em.MarkerType.TypeValue == "LiftingPress")//平放式按压（弹起）
                {
                    matkerbType = "按压按键（弹起）";
                }
                else if (em.MarkerType.TypeValue == "HoldingDn")//平放式按压（常亮）
                {
                    matkerbType = "按压按键（常亮）";
                }
                else if (em.MarkerType.TypeValue == "MainLetter")//主光字
                {
                    matkerbType = "主光字";
                }
                else if (em.MarkerType.TypeValue == "LiftingA")//扳动（初始为上）
                {

                }
                else if (em.MarkerType.TypeValue == "ShiftDn")//平放式按压（按下变换图片）
                {
                    matkerbType = "按压按键（按下变换图片）";
                }
                else if (em.MarkerType.TypeValue == "WarnLight")//复位式告警灯
                {
                    matkerbType = "复位式告警灯";
                }
                else if (em.MarkerType.TypeValue == "TeachingLight")//状态指示灯
                {
                    matkerbType = "状态指示灯";
                }
                else if (em.MarkerType.TypeValue == "even")//功能标注
                {
                    matkerbType = "功能标注";
                }
                else if (em.MarkerType.TypeValue == "ClearKeyL")//清除键未激活
                {
                    matkerbType = "清除键未激活";
                }
                else if (em.MarkerType.TypeValue == "ClearKeyU")//清除键激活
                {
                    matkerbType = "清除键激活";
                }
                string strMess = "结束图层流水,标注类型：" + matkerbType + ",大屏ID:" + txtBigScreen.Text.ToString();
                St.LogWriting("事件动作", matkerbType, "编辑", strMess, "流程");
                #endregion
            }
            // Both paths close here without setting DialogResult.
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel writes nothing, so the list and the edited action stay as they were.
            Close();
        }
        #region 基本标题功能实现
        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover swaps in the highlighted close image.
            imgClose.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/EvvoNor.View;component/Resources/close_win_mouseover.png", UriKind.Relative));
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the normal close image when the pointer leaves.
            imgClose.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/EvvoNor.View;component/Resources/close_win.png", UriKind.Relative));
        }

        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Pressing the close image closes the window like Cancel.
            this.Close();
        }
        #endregion
    }
}

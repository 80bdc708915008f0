/*
 * Chooses the editing window for an action whose source is a marked item, and is exported through
 * MEF as an IAcitonView that reports ActionSourceType.Marked. The first AcitionView overload
 * builds the window for a newly dropped marked item from its UI type and ID. The second rebuilds
 * the window for an existing action from the action's source, its description or its SourceID.
 * Both overloads map the same ID constants to the same window classes and use MarkedAction for any
 * other ID, so a new ID needs a case in both switches.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using EvvoNor.ActionView;
using EvvoNor.Enity;

namespace EvvoNor.View
{
    /// <summary>
    /// 标注（EnityMarked）的动作编辑视图：滑条类（SliderA、SliderL）标注打开数值赋值窗口，
    /// 其余按标注的 ID（EnityMarked 的固定数据）打开对应的动作窗口，其他标注用通用的 MarkedAction
    /// </summary>
    [Export(typeof(IAcitonView))]
    public class MarkedActionView : IAcitonView
    {
        public ActionSourceType ActionType
        {
            get { return ActionSourceType.Marked; }
        }

        /// <summary>
        /// 新增：流程的启动、停止窗口把传入的动作当作要修改的，新增时传 null（由它们自建动作）
        /// </summary>
        public Window AcitionView(ObservableCollection<EnityAction> mouseActionList, object dragInfo, EnityAction action)
        {
            EnityMarked marked = dragInfo as EnityMarked;
            // Slider types are checked before the ID, so a SliderA or SliderL item opens the
            // slider value window whatever its ID, and that window gets neither the marked item
            // nor the passed action.
            if (marked.MarkerType == UIType.SliderA || marked.MarkerType == UIType.SliderL)
            {
                return new SliderForDragAction(mouseActionList, null, null);
            }
            // An ID that matches none of these constants opens the general MarkedAction window
            // with the marked item and the passed action.
            switch (marked.ID)
            {
                case EnityMarked.StartFlow: return new StartLayoutFlowAction(mouseActionList, marked, null);
                case EnityMarked.StopFlow: return new StopLayoutFlowAction(mouseActionList, marked, null);
                case EnityMarked.WakeUp: return new WakeUpAction(mouseActionList, marked, action);
                case EnityMarked.ExecProcess: return new ExecProcessAction(mouseActionList, marked, action);
                case EnityMarked.SavePlan: return new SavePlanAction(mouseActionList, marked, action);
                case EnityMarked.FeedBackSave: return new FeedBackAction(mouseActionList, marked, action);
                case EnityMarked.LoopStep: return new LoopStepAction(mouseActionList, marked, action);
                case EnityMarked.ApplicationAction: return new ApplicationAction(mouseActionList, marked, action);
                case EnityMarked.SmartScreenControl: return new SmartScreenControl(mouseActionList, marked, action);
                default: return new MarkedAction(mouseActionList, marked, action);
            }
        }

        /// <summary>
        /// 编辑：标注取自动作的源；执行业务的动作不带源，按它的描述认出
        /// </summary>
        public Window AcitionView(EnityAction action)
        {
            EnityMarked marked = action.SourceObje as EnityMarked;
            // The ID comes from the source marked item when there is one. Without one, an action
            // whose description equals ActionProcessName counts as ExecProcess, and any other
            // action falls back to its SourceID. There is no slider check here, so an edited
            // action is matched by ID alone.
            string id = marked != null ? marked.ID : action.ActionDescription == EnityMarked.ActionProcessName ? EnityMarked.ExecProcess : action.SourceID;
            switch (id)
            {
                case EnityMarked.StartFlow: return new StartLayoutFlowAction(action);
                case EnityMarked.StopFlow: return new StopLayoutFlowAction(action);
                case EnityMarked.WakeUp: return new WakeUpAction(action);
                case EnityMarked.ExecProcess: return new ExecProcessAction(action);
                case EnityMarked.SavePlan: return new SavePlanAction(action);
                case EnityMarked.FeedBackSave: return new FeedBackAction(action);
                case EnityMarked.LoopStep: return new LoopStepAction(action);
                case EnityMarked.ApplicationAction: return new ApplicationAction(action);
                case EnityMarked.SmartScreenControl: return new SmartScreenControl(action);
                default: return new MarkedAction(action);
            }
        }
    }
}

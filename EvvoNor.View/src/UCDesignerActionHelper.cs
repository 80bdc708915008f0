using EvvoNor.Enity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;

namespace EvvoNor.View
{
    /// <summary>
    /// Routes drag and edit requests to plug-in views, chosen by the action source type in
    /// actionViewList.
    /// </summary>
    public class UCDesignerActionHelper
    {
        [ImportMany]
        public IEnumerable<IAcitonView> Service { get { return services; } set { services = value; } }
        private IEnumerable<IAcitonView> services;
        private static UCDesignerActionHelper _Instance;
        /// <summary>
        /// Source type to view map that every dispatch method reads; a type with no view of its own
        /// gets the generic NormalAction view.
        /// </summary>
        public static Dictionary<ActionSourceType, IAcitonView> actionViewList= new Dictionary<ActionSourceType, IAcitonView>();
        private static bool IsInit = false;

        #region 方法

        /// <summary>
        /// Loads the plug-in views through MEF (the program's one composition, Instance.PluginCatalog)
        /// and keys them by ActionType; later calls return at once.
        /// </summary>
        public static void Init()
        {
            if (IsInit)
            { return; }
            CompositionContainer container = null;
            var catalog = Instance.PluginCatalog(out container);
            if (_Instance == null)
            {
                _Instance = new UCDesignerActionHelper();
            }
            // Replaces Service with the exported views and files each one under its ActionType.
            _Instance.Service = (from x in container.GetExportedValues<IAcitonView>() select x) as IEnumerable<IAcitonView>;
            foreach (IAcitonView view in _Instance.Service)
            {
                actionViewList[view.ActionType] = view;
            }
            IAcitonView normal;
            if (actionViewList.TryGetValue(ActionSourceType.NormalAction, out normal))
            {
                foreach (ActionSourceType type in Enum.GetValues(typeof(ActionSourceType)))
                {
                    if (!actionViewList.ContainsKey(type)) { actionViewList[type] = normal; }
                }
            }
            IsInit = true;
        }

        /// <summary>
        /// 以主窗口为 Owner 模态打开动作编辑窗口；编辑器没有给窗口时什么也不做
        /// </summary>
        private static void ShowView(System.Windows.Window view)
        {
            if (view == null) { return; }
            view.Owner = Instance.MainWindow;
            view.ShowDialog();
        }

        /// <summary>
        /// 添加信号拖动
        /// </summary>
        /// <param name="enInfo">源信号</param>
        /// <param name="mouseActionList">目标集合</param>
        /// <param name="sourceAction">源Action</param>
        public static void DragEnityForListbox(IActionSource enInfo, ObservableCollection<EnityAction> mouseActionList, EnityAction sourceAction = null)
        {
            if (actionViewList.Keys.Contains(enInfo.ActionType) && actionViewList[enInfo.ActionType] != null)
            {
                ShowView(actionViewList[enInfo.ActionType].AcitionView(mouseActionList, enInfo, new EnityAction() { ActionType = enInfo.ActionType }));
            }
        }

        /// <summary>
        /// 添加标注拖动
        /// </summary>
        /// <param name="dragMarked"></param>
        /// <param name="mouseActionList"></param>
        /// <param name="sourceAction"></param>
        public static void DragMarkedForListbox(EnityMarked dragMarked, ObservableCollection<EnityAction> mouseActionList, EnityAction sourceAction = null)
        {
            if (dragMarked == null) { return; }
            if (actionViewList.Keys.Contains(dragMarked.ActionType) && actionViewList[dragMarked.ActionType] != null)
            {
                ShowView(actionViewList[dragMarked.ActionType].AcitionView(mouseActionList, dragMarked, new EnityAction() { ActionType = dragMarked.ActionType }));
            }
        }

        /// <summary>
        /// 添加反馈拖动
        /// </summary>
        /// <param name="dragFeedBack">源反馈</param>
        /// <param name="mouseActionList">目标集合</param>
        /// <param name="sourceAction">源Action</param>
        public static void DragFeedBackForListbox(EnityFeedBack dragFeedBack, ObservableCollection<EnityAction> mouseActionList, EnityAction sourceAction = null)
        {
            if (actionViewList.Keys.Contains(dragFeedBack.ActionType) && actionViewList[dragFeedBack.ActionType] != null)
            {
                ShowView(actionViewList[dragFeedBack.ActionType].AcitionView(mouseActionList, dragFeedBack, new EnityAction() { ActionType = dragFeedBack.ActionType }));
            }
        }

        /// <summary>
        ///添加源控件拖动
        /// </summary>
        /// <param name="sourceList">源反馈</param>
        /// <param name="mouseActionList">目标集合</param>
        /// <param name="sourceAction">源Action</param>
        public static void DragSourceForeListBox(EnitySignalPreviewList sourceList, ObservableCollection<EnityAction> mouseActionList, EnityAction sourceAction = null)
        {
            if (actionViewList.Keys.Contains(sourceList.ActionType) && actionViewList[sourceList.ActionType] != null)
            {
                ShowView(actionViewList[sourceList.ActionType].AcitionView(mouseActionList, sourceList, new EnityAction() { ActionType = sourceList.ActionType }));
            }
        }

        /// <summary>
        ///添加定时器拖动
        /// </summary>
        /// <param name="dragTimer">源定时器</param>
        /// <param name="mouseActionList">目标集合</param>
        /// <param name="sourceAction">源Action</param>
        public static void DragTimerForListbox(EnityTimer dragTimer, ObservableCollection<EnityAction> mouseActionList, EnityAction sourceAction = null)
        {
            if (actionViewList.Keys.Contains(dragTimer.ActionType) && actionViewList[dragTimer.ActionType] != null)
            {
                ShowView(actionViewList[dragTimer.ActionType].AcitionView(mouseActionList, dragTimer, new EnityAction() { ActionType = dragTimer.ActionType }));
            }
        }

        /// <summary>
        ///添加事件动作拖动
        /// </summary>
        /// <param name="dragAction">源事件动作</param>
        /// <param name="mouseActionList">目标集合</param>
        /// <param name="sourceAction">源Action</param>
        public static void DragActionForListbox(EnityAction dragAction, ObservableCollection<EnityAction> mouseActionList, EnityAction sourceAction = null)
        {
            if (actionViewList.Keys.Contains(dragAction.ActionType) && actionViewList[dragAction.ActionType] != null)
            {
                ShowView(actionViewList[dragAction.ActionType].AcitionView(mouseActionList, dragAction.SourceObje, new EnityAction() { ActionType = dragAction.ActionType }));
            }
        }
        

        /// <summary>
        /// 编辑源Action
        /// </summary>
        /// <param name="designerAcion">源Action</param>
        public static void ActionEdit(EnityAction designerAcion)
        {
            // The action keeps its source type (set when it was added), which picks the view;
            // a type with no view of its own gets NormalAction. 按钮的调用动作标为 RollingButton，仍由按钮的窗口修改
            ActionSourceType type = designerAcion.ActionType == ActionSourceType.RollingButton ? ActionSourceType.Button : designerAcion.ActionType;
            // 滑条标注加的数值赋值（设备动作）由它的窗口修改
            if (designerAcion.ActionName == ActionDeviceOperation.ValueAss.ToSBCHTitle())
            {
                ShowView(new SliderForDragAction(designerAcion));
                return;
            }
            if (actionViewList.Keys.Contains(type) && actionViewList[type] != null)
            {
                ShowView(actionViewList[type].AcitionView(designerAcion));
            }
        }

        #endregion
    }
}

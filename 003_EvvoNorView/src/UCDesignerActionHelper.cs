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
        /// Source type to view map that every dispatch method reads; a type with no entry is
        /// silently ignored.
        /// </summary>
        public static Dictionary<ActionSourceType, IAcitonView> actionViewList= new Dictionary<ActionSourceType, IAcitonView>();
        private static bool IsInit = false;

        #region 方法

        /// <summary>
        /// Loads the plug-in views through MEF. IsInit is never set to true here, so each call
        /// composes again.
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
            // Replaces Service with the exported views; nothing shown here fills actionViewList
            // from them.
            _Instance.Service = (from x in container.GetExportedValues<IAcitonView>() select x) as IEnumerable<IAcitonView>;
        }

        /// <summary>
        /// 添加信号拖动
        /// </summary>
        /// <param name="enInfo">源信号</param>
        /// <param name="mouseActionList">目标集合</param>
        /// <param name="sourceAction">源Action</param>
        public static void DragEnityForListbox(IActionSource enInfo, ObservableCollection<EnityAction> mouseActionList, EnityAction sourceAction = null)
        {
            if (actionViewList.Keys.Contains(enInfo.SoureceType) && actionViewList[enInfo.SoureceType] != null)
            {
                actionViewList[enInfo.SoureceType].RunMouseAction(enInfo, mouseActionList);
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
            // Any marker other than SliderA/SliderL is sent with the category "Maeked"; the
            // plug-in has to match this exact spelling.
            var sort = "Maeked";
            if (dragMarked.MarkerType == UIType.SliderA || dragMarked.MarkerType == UIType.SliderL)
            {
                sort = "Slider";
            }
            // Marker drops only run when the registered view also implements IMarkedActionView.
            if (actionViewList.Keys.Contains(dragMarked.SoureceType) && actionViewList[dragMarked.SoureceType] is IMarkedActionView)
            {
                (actionViewList[dragMarked.SoureceType] as IMarkedActionView).RunMouseAction(dragMarked, mouseActionList, sort);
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
            if (actionViewList.Keys.Contains(dragFeedBack.SoureceType) && actionViewList[dragFeedBack.SoureceType] != null)
            {
                actionViewList[dragFeedBack.SoureceType].RunMouseAction(dragFeedBack, mouseActionList);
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
            if (actionViewList.Keys.Contains(sourceList.SoureceType) && actionViewList[sourceList.SoureceType] is ISourceActionView)
            {
                (actionViewList[sourceList.SoureceType] as ISourceActionView).RunMouseAction(sourceList, mouseActionList);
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
            if (actionViewList.Keys.Contains(dragTimer.SoureceType) && actionViewList[dragTimer.SoureceType] != null)
            {
                actionViewList[dragTimer.SoureceType].RunMouseAction(dragTimer, mouseActionList);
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
            if (actionViewList.Keys.Contains(dragAction.SourceType) && actionViewList[dragAction.SourceType] is IEvenActionView)
            {
                (actionViewList[dragAction.SourceType] as IEvenActionView).RunMouseAction(dragAction, mouseActionList);
            }
        }
        

        /// <summary>
        /// 编辑源Action
        /// </summary>
        /// <param name="designerAcion">源Action</param>
        public static void ActionEdit(EnityAction designerAcion)
        {
            // Editing works only when the view for the action's source type implements
            // IActionItemView; otherwise nothing happens.
            if (actionViewList.Keys.Contains(designerAcion.SourceType) && actionViewList[designerAcion.SourceType] is IActionItemView)
            {
                (actionViewList[designerAcion.SourceType] as IActionItemView).EditAction(designerAcion);
            }
        }

        #endregion
    }
}

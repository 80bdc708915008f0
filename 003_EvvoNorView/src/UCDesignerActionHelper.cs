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

        /// <summary>
        /// 本类的单例
        /// </summary>
        private static UCDesignerActionHelper Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new UCDesignerActionHelper();
                }
                return _Instance;
            }
        }

        /// <summary>
        /// 程序目录下的插件目录：EvvoNor*.dll（本程序的代码也在 EvvoNor.View.dll 里）
        /// </summary>
        public AggregateCatalog PluginCatalog(out CompositionContainer container)
        {
            AggregateCatalog catalog = new AggregateCatalog();
            catalog.Catalogs.Add(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory, "EvvoNor*.dll"));
            container = new CompositionContainer(catalog);
            return catalog;
        }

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
            if (actionViewList.Keys.Contains(enInfo.ActionType) && actionViewList[enInfo.ActionType] != null)
            {
                actionViewList[enInfo.ActionType].AcitionView(mouseActionList, enInfo, new EnityAction())?.ShowDialog();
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
            if (actionViewList.Keys.Contains(dragMarked.ActionType) && actionViewList[dragMarked.ActionType] is IMarkedActionView)
            {
                (actionViewList[dragMarked.ActionType] as IMarkedActionView).RunMouseAction(dragMarked, mouseActionList, sort);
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
                actionViewList[dragFeedBack.ActionType].AcitionView(mouseActionList, dragFeedBack, new EnityAction())?.ShowDialog();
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
            if (actionViewList.Keys.Contains(sourceList.ActionType) && actionViewList[sourceList.ActionType] is ISourceActionView)
            {
                (actionViewList[sourceList.ActionType] as ISourceActionView).RunMouseAction(sourceList, mouseActionList);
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
                actionViewList[dragTimer.ActionType].AcitionView(mouseActionList, dragTimer, new EnityAction())?.ShowDialog();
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
            if (actionViewList.Keys.Contains(dragAction.ActionType) && actionViewList[dragAction.ActionType] is IEvenActionView)
            {
                (actionViewList[dragAction.ActionType] as IEvenActionView).RunMouseAction(dragAction, mouseActionList);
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
            if (actionViewList.Keys.Contains(designerAcion.ActionType) && actionViewList[designerAcion.ActionType] is IActionItemView)
            {
                (actionViewList[designerAcion.ActionType] as IActionItemView).EditAction(designerAcion);
            }
        }

        #endregion
    }
}

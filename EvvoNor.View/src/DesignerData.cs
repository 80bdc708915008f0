/*
 * Carries an action source through drag and drop onto the event panel. DataFormat names the data
 * slot, and DesignerDragItem wraps the source and, on drop, picks the UCDesignerActionHelper
 * routine that matches the source's type.
 */
using System.Collections.ObjectModel;
using EvvoNor.Enity;

namespace EvvoNor.View
{
    /// <summary>
    /// 设计器拖放数据
    /// </summary>
    public static class DesignerData
    {
        /// <summary>
        /// 拖放项（IDragItem）在 DataObject 里的格式名
        /// </summary>
        public const string DataFormat = "EvvoNor.DesignerData";
    }

    /// <summary>
    /// 从画布或资源列表拖到事件面板上的动作源（控件、页面、存储器、设备、定时器……）：
    /// 落下时按源的种类交给 UCDesignerActionHelper，打开该源的动作编辑窗口
    /// </summary>
    public class DesignerDragItem : IDragItem
    {
        private readonly IActionSource source;

        public DesignerDragItem(IActionSource source)
        {
            this.source = source;
        }

        /// <summary>
        /// 接受拖放的事件面板
        /// </summary>
        public object UCAction { get; set; }

        /// <summary>
        /// Type tests run in order: marked, signal preview list, then timer. Any other source falls
        /// through to DragEnityForListbox as a plain IActionSource, and each routine receives the
        /// panel's action list and the action it was dropped on.
        /// </summary>
        public void RunMouseAction(EnityAction sourceAction, ObservableCollection<EnityAction> mouseActionList)
        {
            if (source is EnityMarked)
            {
                UCDesignerActionHelper.DragMarkedForListbox((EnityMarked)source, mouseActionList, sourceAction);
            }
            else if (source is EnitySignalPreviewList)
            {
                UCDesignerActionHelper.DragSourceForeListBox((EnitySignalPreviewList)source, mouseActionList, sourceAction);
            }
            else if (source is EnityTimer)
            {
                UCDesignerActionHelper.DragTimerForListbox((EnityTimer)source, mouseActionList, sourceAction);
            }
            else
            {
                UCDesignerActionHelper.DragEnityForListbox(source, mouseActionList, sourceAction);
            }
        }
    }
}

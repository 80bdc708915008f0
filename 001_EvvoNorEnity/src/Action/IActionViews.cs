using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 可修改已有动作的动作编辑视图
    /// </summary>
    public interface IActionItemView
    {
        void EditAction(EnityAction action);
    }

    /// <summary>
    /// 接受标注拖放的动作编辑视图；sort 为 "Slider"（滑条标注）或 "Maeked"（其他标注）
    /// </summary>
    public interface IMarkedActionView
    {
        void RunMouseAction(EnityMarked dragMarked, ObservableCollection<EnityAction> mouseActionList, string sort);
    }

    /// <summary>
    /// 接受信号源列表拖放的动作编辑视图
    /// </summary>
    public interface ISourceActionView
    {
        void RunMouseAction(EnitySignalPreviewList sourceList, ObservableCollection<EnityAction> mouseActionList);
    }

    /// <summary>
    /// 接受事件动作拖放的动作编辑视图
    /// </summary>
    public interface IEvenActionView
    {
        void RunMouseAction(EnityAction dragAction, ObservableCollection<EnityAction> mouseActionList);
    }

    /// <summary>
    /// 拖到事件面板上的项：落下时由它把动作加进目标列表
    /// </summary>
    public interface IDragItem
    {
        /// <summary>
        /// 接受拖放的事件面板
        /// </summary>
        object UCAction { get; set; }

        void RunMouseAction(EnityAction sourceAction, ObservableCollection<EnityAction> mouseActionList);
    }
}

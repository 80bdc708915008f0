/*
 * Contract for an item dropped onto an event panel, which then adds its action to the target
 * action list.
 */
using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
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

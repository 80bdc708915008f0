/*
 * Exports a button action view whose action type is CallEvent, inheriting everything else from
 * ButtonAction.
 */
using EvvoNor.Enity;
using System.ComponentModel.Composition;

namespace EvvoNor.View
{
    [Export(typeof(IAcitonView))]
    public class ButtonCallEventAction : ButtonAction
    {
        public override ActionSourceType ActionType { get { return ActionSourceType.CallEvent; } }
    }
}

/*
 * Declares contracts for action handling: a view provider builds a WPF window for editing an
 * action of one source type, an action source exposes its code, name and function list, and an
 * event trigger returns its action lists keyed by string.
 */
using System.Collections.Generic;

namespace EvvoNor.Enity
{
    public interface IAcitonView
    {
        System.Windows.Window AcitionView(System.Collections.ObjectModel.ObservableCollection<EnityAction> mouseActionList, object dragInfo, EnityAction action);

        System.Windows.Window AcitionView(EnityAction action);

        ActionSourceType ActionType { get; }
    }

    public interface IActionSource
    {
        string Code { get; }
        string Name { get; }
        ActionSourceType ActionType { get; }

        List<EMFunctionInfo> GetFunctions();
    }

    public interface IEventTrigger
    {
        Dictionary<string, System.Collections.ObjectModel.ObservableCollection<EnityAction>> GetActions();
    }
}

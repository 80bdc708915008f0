/*
 * Defines a terminal-list element that is an EnityControl and also an action source and event
 * trigger, with its action source type fixed to TerminalList. It is marked Serializable. A static
 * factory places a new 200 by 300 element at the drop point in the given window. Each instance
 * carries a device code and a bound variable as settable strings, plus a settable collection of
 * the selected event's actions.
 */
using NativeModel;
using System;
using System.Collections.Generic;

namespace EvvoNor.Enity
{
    [Serializable]
    public class EntityTerminalList : EnityControl, IActionSource, IEventTrigger
    {
        #region  继承方法
        public override void EnityAdd(EnityControl enobj) { }
        public override void EnityRemove(EnityControl enobj) { }
        static public System.Collections.ObjectModel.ObservableCollection<EntityTerminalList> All = new System.Collections.ObjectModel.ObservableCollection<EntityTerminalList>();
        static public void Init(System.Collections.ObjectModel.ObservableCollection<EntityTerminalList> list) { }
        #endregion

        #region  继承实体
        public override bool IsPanel
        {
            get { return true; }
        }
        public override string EnityName
        {
            get { return null; }
        }
        #endregion

        #region  对象属性
        public string Code { get; }
        /// <summary>
        /// Set once by the initializer and get-only, so every instance reports TerminalList as its
        /// action source type.
        /// </summary>
        public ActionSourceType ActionType { get; } = ActionSourceType.TerminalList;
        public override EnityControl Clone()
        {
            return null;
        }

        public override List<EnityControl> EnityAll()
        {
            return null;
        }

        public override int EnityCount()
        {
            return 0;
        }

        public Dictionary<string, System.Collections.ObjectModel.ObservableCollection<EnityAction>> GetActions()
        {
            return null;
        }
        public System.Collections.ObjectModel.ObservableCollection<EnityAction> SelectedEvent { get; set; }
        /// <summary>
        /// The int casts drop the fraction rather than rounding: a drop at 10.9, 20.4 gives Left 10
        /// and Top 20.
        /// </summary>
        static public EntityTerminalList CreateEnity(double left, double top, string WinID) { return new EntityTerminalList { Left = (int)left, Top = (int)top, Width = 200, Height = 300, WindowID = WinID }; }
        #endregion

        #region  终端触摸屏
        public string DevCode { get; set; }
        public string BindVar { get; set; }
        /// <summary>
        /// Returns a new empty list: the terminal list offers no functions.
        /// </summary>
        public List<EMFunctionInfo> GetFunctions()
        {
            return new List<EMFunctionInfo>();
        }
        #endregion
    }
}

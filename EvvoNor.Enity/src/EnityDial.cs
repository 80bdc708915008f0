/*
 * Defines a dial control that sits in a window, holds a background image path and a binding label,
 * and owns a DialingEvent list of actions. The static All collection is refilled by Init from a
 * loaded list. CreateEnity and Clone build new instances and draw a code from Utility.CurrentApp.
 * GetActions walks every dial in EnityModel.EnityAll, not only the instance it is called on, and
 * keys each dial's DialingEvent list by that dial's name and code.
 */
using EvvoNor.DataProviders;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;

namespace EvvoNor.Enity
{
    public class EnityDial : EnityControl, IEventTrigger, IActionSource
    {
        /// <summary>
        /// The dial holds no child controls, so adding, removing, counting and listing children do
        /// nothing. The count is 0 and the list is null, so callers must check for null.
        /// </summary>
        public override void EnityAdd(EnityControl enobj)
        {
        }
        public override void EnityRemove(EnityControl enobj)
        {
        }
        public static ObservableCollection<EnityDial> All = new ObservableCollection<EnityDial>();
        /// <summary>
        /// Clears All before refilling it, so repeated calls replace the contents rather than
        /// append. All stays the same collection instance, so anything bound to it stays attached.
        /// </summary>
        public static void Init(ObservableCollection<EnityDial> list)
        {
            All.Clear();
            foreach (EnityBase enbase in list)
            {
                EnityDial.All.Add(enbase as EnityDial);
            }
        }
        public override int EnityCount()
        {
            return 0;

        }
        public override List<EnityControl> EnityAll()
        {
            return null;
        }

        /// <summary>
        /// The dial is placed at left, top in window WinID. A code is assigned only when a
        /// current app exists; otherwise the new dial keeps whatever code the base class gives it.
        /// </summary>
        public static EnityDial CreateEnity(double left, double top, string WinID)
        {
            // The casts truncate toward zero: left 12.7 gives Left 12, and -3.9 gives -3.
            EnityDial de = new EnityDial() { Left = (int)left, Top = (int)top, WindowID = WinID };
            if (Utility.CurrentApp != null)
            {
                ((EnityControl)de).Code = Utility.CurrentApp.CreateCode("EnityDial");

            }
            return de;
        }
        private string _background = "Linkage/Dial/dial.png";
        public string Binding { get; set; } = "校内电话设备";
        public override bool IsPanel
        {
            get { return true; }
        }

        private string _enityName = "示例单位";
        public override string EnityName
        {
            get { return _enityName; }
        }

        public string Background
        {
            get { return _background; }
            set
            {
                _background = value;

            }
        }
        private ObservableCollection<EnityAction> _dialingEvent = new ObservableCollection<EnityAction>();
        public ObservableCollection<EnityAction> DialingEvent
        {
            get { return _dialingEvent; }
            set { _dialingEvent = value; }
        }
        /// <summary>
        /// This get-only member hides the base Code and returns it. Code that sets the code casts
        /// to EnityControl to reach the base property instead.
        /// </summary>
        public string Code
        {
            get
            {
                return base.Code;
            }
        }
        public ActionSourceType ActionType
        {
            get
            {
                return ActionSourceType.Dial;
            }
        }

        /// <summary>
        /// Copies placement, size, background, binding, window and the dialing actions, then draws
        /// a new code, so the copy does not reuse the source's code. Utility.CurrentApp must be set
        /// when this runs.
        /// </summary>
        public override EnityControl Clone()
        {
            EnityDial d = new EnityDial();
            d.Left = Left;
            d.Top = Top;
            d.Width = Width;
            d.Height = Height;
            d.ZIndex = ZIndex;
            d.Background = Background;
            d.Binding = Binding;
            d.WindowID = WindowID;
            d.DialingEvent = Utility.Clone(_dialingEvent);

            //设置
            ((EnityControl)d).Code = Utility.CurrentApp.CreateCode("EnityDial");
            return d;
        }
        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            Dictionary<string, ObservableCollection<EnityAction>> diclist = new Dictionary<string, ObservableCollection<EnityAction>>();

            // Matching is by EnityType, so every dial in the model is listed, whichever instance
            // this is called on.
            var dial = EnityModel.EnityAll.Where(X => X.EnityType == Utility.EnityType["EnityDial"]);
            foreach (EnityBase dl in dial)
            {
                var ed = (dl as EnityDial);
                // The key joins the dial's name and code between two fixed phrases. Dictionary.Add
                // throws if two dials yield the same key, for example the same name and the same
                // code.
                diclist.Add("当" + ed.EnityName + "" + ed.Code + "发生时", ed.DialingEvent);

            }


            return diclist;
        }


        /// <summary>
        /// Dials expose no callable functions; callers get a new empty list.
        /// </summary>
        public List<EMFunctionInfo> GetFunctions()
        {
            return new List<EMFunctionInfo>();
        }
    }
}

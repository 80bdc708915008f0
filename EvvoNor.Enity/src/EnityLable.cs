/*
 * Defines a text label element for the designer: each instance keeps text, alignment, font, font
 * size, visibility and a foreground brush, and raises change notifications so bound views refresh.
 * Instances live in the static All collection, which CreateEnity appends to one by one and Init
 * replaces wholesale after loading. Init also registers each label with the form stored under
 * "FrmMessageBox". The brush is persisted through its string twin, and the label offers one
 * callable function for setting its text.
 */
using EvvoNor.Contract;
using EvvoNor.Runtime;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace EvvoNor.Enity
{
    public class EnityLable : EnityControl, IActionSource
    {
        /// <summary>
        /// Shared registry of labels; Init replaces it, so labels added here before Init are not
        /// kept.
        /// </summary>
        public static ObservableCollection<EnityLable> All = new ObservableCollection<EnityLable>();

        /// <summary>
        /// A label holds no child elements: adding and removing do nothing, the count is always 0
        /// and EnityAll returns null rather than an empty list.
        /// </summary>
        public override void EnityAdd(EnityControl enobj) { }
        public override void EnityRemove(EnityControl enobj) { }
        public override int EnityCount() { return 0; }
        public override List<EnityControl> EnityAll() { return null; }

        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            // Labels expose no event-action lists; callers get null, not an empty dictionary.
            return null;
        }

        public static void Init(ObservableCollection<EnityLable> list)
        {
            var note = EnitySetting.Forms["FrmMessageBox"];
            // The passed list becomes All itself; a null list fails at the Count check below.
            All = list;
            if (All.Count > 0)
            {
                foreach (var item in All)
                {
                    // Re-announces Foreground for each loaded label so views bound to the brush
                    // refresh.
                    item.OnPropertyChanged("Foreground");
                    note.EnityActions.Add(item);
                }
            }
        }


        /// <summary>
        /// Derived from ID, never stored: ID "12" gives "LABEL00000012".
        /// </summary>
        public string Code { get { return "LABEL000000" + ID; } }

        public ActionSourceType ActionType { get; } = ActionSourceType.Lable;
        public List<EMFunctionInfo> GetFunctions()
        {
            return new List<EMFunctionInfo>() { EnityApp.EMFunctionManager.GetFunctionInfo("SetLableText", null) };

        }

        private string _text;
        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnPropertyChanged();
            }
        }

        private string _alignment;
        public string Alignment
        {
            get { return _alignment; }
            set
            {
                _alignment = value;
                OnPropertyChanged();
            }
        }

        private string _font;
        public string Font
        {
            get { return _font; }
            set
            {
                _font = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Kept out of JSON; the brush is saved and restored through ForegroundStr instead.
        /// </summary>
        [JsonIgnore]
        public Brush Foreground
        {
            get { return _foreground; }
            set
            {
                _foreground = value;
                OnPropertyChanged("ForegroundStr");
                OnPropertyChanged();
            }
        }
        private Brush _foreground;

        public string ForegroundStr
        {
            get { return JAppToolKit.Runtimes.ApplicationFactory.JSerializeObject(Foreground); }
            // Deserializes the string and assigns through the Foreground setter, so both change
            // notifications fire.
            set { Foreground = (Brush)JAppToolKit.Runtimes.ApplicationFactory.JDeserializeObject(value, typeof(Brush)); }
        }
        private int _fontSize;
        public int FontSize
        {
            get { return _fontSize; }
            set
            {
                _fontSize = value;
                OnPropertyChanged();
            }
        }


        private bool _isShow = true;

        public bool IsShow
        {
            get { return _isShow; }
            set
            {
                _isShow = value;
                OnPropertyChanged();
            }
        }
        public override bool IsPanel
        {
            get
            {
                return true;
            }
        }
       


        public override string EnityName => "LabelBoard";

        public override EnityControl Clone()
        {
            EnityLable obj = new EnityLable();
            obj.CloneOwn(this);
            return obj;
        }
        public static EnityLable CreateEnity(double left, double top, string WinID)
        {
            EnityLable obj = new EnityLable();
            All.Add(obj);
            ((EnityControl)obj).Code = obj.CreateName();
            obj.WindowID = WinID;
            obj.EnityInitByCreate(left, top);
            return obj;
        }
    }
}

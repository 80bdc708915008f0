/*
 * Defines a login panel element carrying border, text, button-text and background brushes, two
 * icon references, a font size and a user type. Brushes are persisted as strings and icons as IDs.
 * The IDs are resolved against EnityIcon.All when set, so icons must be loaded before logins are
 * deserialized. Instances live in the static All collection, appended to by CreateEnity and
 * replaced by Init, which registers each with the form stored under "FrmMessageBox". As an event
 * trigger it exposes one event, VerifyPass, whose action list is edited in place.
 */
using JAppToolKit.Runtimes;
using EvvoNor.Contract;
using EvvoNor.Runtime;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;

namespace EvvoNor.Enity
{
    public class EnityLogin : EnityControl,IEventTrigger
    {
        /// <summary>
        /// Replaced by Init; entries added before Init are not kept.
        /// </summary>
        public static ObservableCollection<EnityLogin> All = new ObservableCollection<EnityLogin>();


        bool _isBorder = true;
        public bool IsBorder
        {
            get { return _isBorder; }
            set
            {
                _isBorder = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Kept out of JSON; BorderStr carries the brush when saving and loading.
        /// </summary>
        [JsonIgnore]
        public Brush Border
        {
            get { return _borderBrush; }
            set
            {
                _borderBrush = value;
                // Announces the string twin too, so bindings to either form stay in step.
                OnPropertyChanged("BorderStr");
                OnPropertyChanged();
            }
        }
        private Brush _borderBrush;

        public string BorderStr
        {
            get { return ApplicationFactory.JSerializeObject(Border); }
            // Assigning through Border raises both notifications.
            set { Border = (Brush)ApplicationFactory.JDeserializeObject(value, typeof(Brush)); }
        }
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
            get { return ApplicationFactory.JSerializeObject(Foreground); }
            set { Foreground = (Brush)ApplicationFactory.JDeserializeObject(value, typeof(Brush)); }
        }
        [JsonIgnore]
        public Brush BTNForeground
        {
            get { return _btnForegroup; }
            set
            {
                _btnForegroup = value;
                OnPropertyChanged("BTNForegroundStr");
                OnPropertyChanged();
            }
        }
        [JsonIgnore]
        private Brush _btnForegroup;

        public string BTNForegroundStr
        {
            get { return ApplicationFactory.JSerializeObject(BTNForeground); }
            set { BTNForeground = (Brush)ApplicationFactory.JDeserializeObject(value, typeof(Brush)); }
        }
        [JsonIgnore]
        public Brush Background
        {
            get { return _brackgroup; }
            set
            {
                _brackgroup = value;
                OnPropertyChanged("BrackgroupStr");
                OnPropertyChanged();
            }
        }
        [JsonIgnore]
        private Brush _brackgroup;

        public string BrackgroupStr
        {
            get { return ApplicationFactory.JSerializeObject(Background); }
            set { Background = (Brush)ApplicationFactory.JDeserializeObject(value, typeof(Brush)); }
        }

        EnityIcon _backIconObj;
        [JsonIgnore]
        public EnityIcon BackIconObj
        {
            get { return _backIconObj; }
            // Setting the icon announces nothing, so views bound to BackIcon are not told of the
            // change.
            set { _backIconObj = value; }
        }
        public string BackIconObjID
        {
            get { return BackIconObj == null ? null : BackIconObj.ID; }
            // Resolves the saved ID to the first icon in EnityIcon.All with that ID; an unknown ID
            // or an empty icon list leaves the reference null.
            set { BackIconObj = EnityIcon.All.FirstOrDefault(a => a.ID == value); }
        }
        public string BackIcon
        {
            // Builds a resource path from the icon name, e.g. "back.png" gives
            // "/EnityImages/images/back.png"; empty string when no icon is set.
            get { return BackIconObj == null ? "" : "/EnityImages/images/" + BackIconObj.Name; }
        }
        EnityIcon _actionIconObj;
        [JsonIgnore]
        public EnityIcon ActionIconObj
        {
            get { return _actionIconObj; }
            set { _actionIconObj = value; }
        }
        public string ActionIconObjID
        {
            get { return ActionIconObj == null ? null : ActionIconObj.ID; }
            // Same lookup as BackIconObjID: first match by ID, null when none matches.
            set { ActionIconObj = EnityIcon.All.FirstOrDefault(a => a.ID == value); }
        }
        public string ActionIcon
        {
            get { return ActionIconObj == null ? "" : "/EnityImages/images/" + ActionIconObj.Name; }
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
        /// <summary>
        /// 是否板卡
        /// </summary>
        public override bool IsPanel
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Stored as given; no notification is raised when it changes.
        /// </summary>
        UserType _userType;

        public UserType UserType
        {
            get { return _userType; }
            set { _userType = value; }
        }

        public override string EnityName => "LoginBoard";

        public static void Init(ObservableCollection<EnityLogin> list)
        {
            var note = EnitySetting.Forms["FrmMessageBox"];
            // The given list becomes All; unlike labels and sliders, no property is re-announced
            // for the loaded logins.
            All = list;
            if (All.Count > 0)
            {
                foreach (var item in All)
                {
                    note.EnityActions.Add(item);
                }
            }
        }
        public static EnityLogin CreateEnity(double left, double top, string WinID)
        {
            EnityLogin obj = new EnityLogin();
            All.Add(obj);
            obj.Code = obj.CreateName();
            obj.WindowID = WinID;
            obj.EnityInitByCreate(left, top);
            return obj;
        }

        /// <summary>
        /// Actions run when the login passes verification.
        /// </summary>
        ObservableCollection<EnityAction> _verifyPassActionList = new ObservableCollection<EnityAction>();
        public ObservableCollection<EnityAction> VerifyPassActionList
        {
            get { return _verifyPassActionList; }
            set
            {
                // Replacing the list announces the property, but a dictionary taken earlier from
                // GetActions still points at the old list.
                _verifyPassActionList = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Holds the single "VerifyPass" entry.
        /// </summary>
        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            var actionList=new Dictionary<string, ObservableCollection<EnityAction>>();
            // A new dictionary is built on each call, but it holds the same VerifyPassActionList
            // instance, so actions added through it land on this control.
            actionList.Add("VerifyPass", VerifyPassActionList);
            return actionList;
        }
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override EnityControl Clone()
        {
            EnityLogin obj = new EnityLogin();
            // State is copied by CloneOwn; the clone is not put in All.
            obj.CloneOwn(this);
            return obj;
        }
        public override void EnityAdd(EnityControl enobj) { }
        public override void EnityRemove(EnityControl enobj) { }
        public override int EnityCount() { return 0; }
        /// <summary>
        /// No children: add and remove do nothing, the count is 0 and EnityAll returns null.
        /// </summary>
        public override List<EnityControl> EnityAll() { return null; }
    }
}

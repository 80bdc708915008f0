/*
 * Models a button control on a designed window and keeps every button in the static All
 * collection, which EnityAdd, EnityRemove, EnityCount and EnityAll read and Init replaces. Each
 * button holds two lazily created action lists, one for press and one for release, and GetActions
 * hands them out by label. Icons are set either directly or by an ID looked up in EnityIcon.All,
 * and each assignment mirrors the icon path into the IconHelper entry for this button. Brushes are
 * held as objects but exposed to JSON as XAML strings, and the action source members report a
 * fixed type, a code taken from Name and no functions.
 */
using EvvoNor.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 按钮
    /// </summary>
    public class EnityButton : EnityControl,IEventTrigger,IActionSource
    {
        /// <summary>
        /// Shared by all buttons, so the registry members below act on the same collection
        /// whichever instance they are called on.
        /// </summary>
        public static ObservableCollection<EnityButton> All = new ObservableCollection<EnityButton>();
        private ObservableCollection<EnityAction> _mouseDownActionList;
        private ObservableCollection<EnityAction> _mouseUpActionList;
        private EnityIcon _backIconObj;
        private int _buttonType = 0;
        private string _text;
        private EnityIcon _actionIconObj;
        [JsonIgnore]
        private Brush _brackgroup = Brushes.Black;
        private Brush _foreground = Brushes.White;
        /// <summary>
        /// A new button starts in the Up state.
        /// </summary>
        private ButtonState _state = ButtonState.Up;
        private int _interval = 2;
        private int _delayed = 0;
        private bool _isDelayed = false;
        private bool _isRepeat = false;
        private string _audioPath;
        private bool _pressDown = false;
        private bool stateLocke = false;
        private bool _isShow = true;

        /// <summary>
        /// enobj must be an EnityButton; the explicit cast throws InvalidCastException for any
        /// other control type.
        /// </summary>
        public override void EnityAdd(EnityControl enobj)
        {
            All.Add((EnityButton)enobj);
        }

        /// <summary>
        /// Removing a button that is not in All changes nothing, because
        /// ObservableCollection.Remove just returns false.
        /// </summary>
        public override void EnityRemove(EnityControl enobj)
        {
            All.Remove((EnityButton)enobj);
        }

        /// <summary>
        /// Counts the shared registry, not anything held by this instance.
        /// </summary>
        public override int EnityCount()
        {
            return All.Count;
        }

        public override List<EnityControl> EnityAll()
        {
            // Builds a new list, so callers can add to or remove from it without changing All; the
            // buttons in it are the same objects.
            List<EnityControl> list = new List<EnityControl>();
            foreach (var item in All)
            {
                list.Add(item);
            }
            return list;
        }
        /// <summary>
        /// 获取按钮中动作
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            // Going through the properties rather than the fields makes sure both lists exist. The
            // dictionary holds the live collections, so adding an action through it changes this
            // button.
            var dic = new Dictionary<string, ObservableCollection<EnityAction>>();
            dic.Add("按下事件", MouseDownActionList);
            dic.Add("释放事件", MouserUpActionList);
            return dic;
        }

        /// <summary>
        /// 鼠标按下动作
        /// </summary>
        public ObservableCollection<EnityAction> MouseDownActionList
        {
            get
            {
                // Setting MouseDownActionList to null is allowed: the next read creates a fresh
                // empty list instead of returning null.
                if (this._mouseDownActionList == null)
                {
                    this._mouseDownActionList = new ObservableCollection<EnityAction>();
                }

                return this._mouseDownActionList;
            }
            set { _mouseDownActionList = value; }
        }
        /// <summary>
        /// 鼠标抬起动作
        /// </summary>
        public ObservableCollection<EnityAction> MouserUpActionList
        {
            get
            {
                // Same lazy creation as the press list, so GetActions never yields a null release
                // list.
                if (this._mouseUpActionList == null)
                {
                    this._mouseUpActionList = new ObservableCollection<EnityAction>();
                }

                return this._mouseUpActionList;
            }
            set { _mouseUpActionList = value; }
        }

        /// <summary>
        /// Swaps the reference instead of copying items, so anything bound to the previous
        /// collection no longer sees buttons added through All.
        /// </summary>
        public static void Init(ObservableCollection<EnityButton> list)
        {
            All = list;
        }

        /// <summary>
        /// 背景图标
        /// </summary>
        [JsonIgnore]
        public EnityIcon BackIconObj
        {
            get { return _backIconObj; }
            set
            {
                // Clears only the background slot of the button's helper entry, so the command
                // icon kept there stays; one entry per button remains.
                if (_backIconObj != null)
                {
                    // The entry is looked up again before clearing, since it may already be gone;
                    // a null result leaves nothing to clear.
                    if (Common.IconHelper.Get(this) != null)
                    {
                        Common.IconHelper.Get(this).BackIcon = null;
                    }
                }
                // Assigning null clears the icon.
                _backIconObj = value;

                if (_backIconObj != null)
                {
                    // Reassigning the same icon runs both steps in turn: the background slot is
                    // cleared first, then the entry is added and the path is set again.
                    Common.IconHelper.Add(this);
                    Common.IconHelper.Get(this).BackIcon = _backIconObj.Path;
                }

            }
        }

        /// <summary>
        /// 获取按钮背景启动时
        /// </summary>
        public string BackIcon
        { get { if (BackIconObj != null) { return BackIconObj.Path; } else { return null; } } }

        /// <summary>
        /// 按钮类型
        /// </summary>
        public int ButtonType
        {
            get { return _buttonType; }
            set { _buttonType = value; }
        }
        /// <summary>
        /// 按钮文本
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// 背景图标ID
        /// </summary>
        public string BackIconObjID
        {
            get
            {
                // With no background icon the ID is null, which is what gets saved.
                if (BackIconObj == null)
                {
                    return null;
                }
                return BackIconObj.ID;

            }
            set
            {
                // BackIconObj itself is JsonIgnore, so this setter restores the icon on load.
                // EnityIcon.All must already be filled by then, otherwise the lookup finds
                // nothing. A null or unmatched ID yields null and clears the icon through the
                // BackIconObj setter, and if several icons share an ID the first one wins.
                BackIconObj = EnityIcon.All.FirstOrDefault(p => p.ID == value);
            }
        }

        /// <summary>
        /// 命令图标
        /// </summary>
        [JsonIgnore]
        public EnityIcon ActionIconObj
        {
            get { return _actionIconObj; }
            set
            {
                // Shares the helper entry with BackIconObj, so only the command slot is cleared
                // and the background icon kept there stays.
                if (_actionIconObj != null)
                {
                    if (Common.IconHelper.Get(this) != null)
                    {
                        Common.IconHelper.Get(this).ActionIcon = null;
                    }
                }
                // Null clears the command icon; the helper slot was already emptied above.
                _actionIconObj = value;

                if (_actionIconObj != null)
                {
                    Common.IconHelper.Add(this);
                    // Sets only the command slot, leaving any background path already in the
                    // shared entry.
                    Common.IconHelper.Get(this).ActionIcon = _actionIconObj.Path;
                }

            }
        }

        /// <summary>
        /// 命令图标ID
        /// </summary>
        public string ActionIconObjID
        {
            get
            {
                if (ActionIconObj == null)
                {
                    return null;
                }
                return ActionIconObj.ID;

            }
            set
            {
                // Same ID lookup as BackIconObjID: an unmatched ID clears the command icon, and
                // the result depends on EnityIcon.All being loaded first.
                ActionIconObj = EnityIcon.All.FirstOrDefault(p => p.ID == value);
            }
        }

        /// <summary>
        /// 获取按钮命令启动时
        /// </summary>
        public string ActionIcon
        { get { if (ActionIconObj != null) { return ActionIconObj.Path; } else { return null; } } }


        /// <summary>
        /// 正常背景色
        /// </summary>
        [JsonIgnore]
        public Brush Background
        {
            get { return _brackgroup; }
            set { _brackgroup = value; }
        }

        /// <summary>
        /// 背景
        /// </summary>
        public string BrackgroupStr
        {
            // Background is JsonIgnore, so the colour is saved and restored only through this XAML
            // string.
            get { return _brackgroup.ToXAML(); }
            set
            {
                // A null, empty or whitespace value keeps the current brush, which is black by
                // default, instead of trying to parse it.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _brackgroup = ImageHelper.StringToBrush(value);
                }

            }
        }


        /// <summary>
        /// 文本颜色
        /// </summary>
        [JsonIgnore]
        public Brush Foreground
        {
            get { return _foreground; }
            set { _foreground = value; }
        }

        /// <summary>
        /// 前景色
        /// </summary>
        public string ForegroundStr
        {
            // The serialized form of Foreground, which is also JsonIgnore.
            get { return _foreground.ToXAML(); }
            set
            {
                // Blank input keeps the current foreground, which is white by default.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _foreground = ImageHelper.StringToBrush(value);
                }

            }
        }

        /// <summary>
        /// 按钮状态
        /// </summary>
        public ButtonState State
        {

            get { return _state; }
            set { _state = value; }

        }
        /// <summary>
        /// 是否是容器
        /// </summary>
        public override bool IsPanel
        {
            get
            {

                // Every button reports itself as a container.
                return true;

            }
        }

        /// <summary>
        /// 实例名称
        /// </summary>
        public override string EnityName
        {
            get
            {
                // Uses the runtime type, so this returns "EnityButton" here and the subclass name
                // for any derived type.
                return GetType().Name;

            }
        }

        /// <summary>
        /// 按钮的状态间隔
        /// </summary>
        public int Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }
        /// <summary>
        /// 按钮状态的延时
        /// </summary>
        public int Delayed
        {
            get { return _delayed; }
            set { _delayed = value; }
        }
        /// <summary>
        /// 是否需要延时
        /// </summary>
        public bool IsDelayed
        {
            get { return _isDelayed; }
            set { _isDelayed = value; }
        }
        public bool IsRepeat
        {
            get { return _isRepeat; }
            set { _isRepeat = value; }
        }
        public string AudioPath
        {
            get { return _audioPath; }
            set { _audioPath = value; }
        }

        /// <summary>
        /// 是否需要鼠标按下触发动作
        /// </summary>
        public bool IsPressDown
        {
            get { return _pressDown; }
            set { _pressDown = value; }
        }

        /// <summary>
        /// 是否需要锁定按钮状态
        /// </summary>
        public bool StateLocke
        {
            get { return stateLocke; }
            set { stateLocke = value; }
        }

        /// <summary>
        /// 运行时是否显示当前按下按钮
        /// </summary>
        public bool IsShow
        {
            get { return _isShow; }
            set { _isShow = value; }
        }

        /// <summary>
        /// 复制此控件
        /// </summary>
        /// <returns></returns>
        public override EnityControl Clone()
        {
            // Makes a fresh button (new ID) with only the parent panel carried over; text, colours,
            // icons and actions are not copied.
            var item = new EnityButton();
            
            // The "N" format gives 32 hex digits with no hyphens.
            item.ID = Guid.NewGuid().ToString("N");
            item.PanelID = PanelID;
            return item;

        }

        /// <summary>
        /// Every new button starts at 120 by 40 at the given position in window WinID.
        /// </summary>
        public static EnityButton CreateEnity(double left, double top, string WinID)
        {
            // Top and Left are cut to whole numbers by the int cast, so 10.7 becomes 10. The new
            // button is not added to All here.
            return new EnityButton() { Width = 120, Height = 40 , Top = (int)top , Left = (int)left, WindowID = WinID };
           
        }
        public ActionSourceType ActionType
        {
            // Every button reports the Button source type.
            get { return ActionSourceType.Button; }
        }
        /// <summary>
        /// Does nothing, whatever cmd is passed.
        /// </summary>
        public void Execute(string cmd)
        {
        }
        public bool CanContinue(string cmd)
        {
            // Returns true for every cmd.
            return true;
        }

        #region Implementation of IActionSource

        public string Code
        {
            // Code mirrors Name, so renaming the button changes Code as well.
            get { return this.Name; }
        }

        #endregion

        /// <summary>
        /// A button offers no callable functions; the list is new and empty.
        /// </summary>
        public List<EMFunctionInfo> GetFunctions()
        {
            return new List<EMFunctionInfo>();
        }
    }
}

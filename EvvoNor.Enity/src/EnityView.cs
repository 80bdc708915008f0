/*
 * Models a whole screen that holds other controls: children are kept in LayoutElementObs, a nested
 * EnityView is refused, and the static All collection receives the screens that Init loads.
 * GetActions walks the children, drops Continue actions from the targets of ChangeControl actions
 * that sit beside a CloseWindow, then merges the children's 42 action lists into one dictionary
 * for the screen. The background is saved as brush text through BrackgroupStr and the icon as
 * BackIconObjID, while the Brush and EnityIcon objects are skipped by JSON. As an action source,
 * Execute passes each command to ActionSourceOperator and also marks the screen shown for
 * ContentShow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Collections.ObjectModel;
using EvvoNor.Contract;
using Newtonsoft.Json;

namespace EvvoNor.Enity
{
    public class EnityView : EnityControl, IActionSource, IEventTrigger
    {
        /// <summary>
        /// Shared list of loaded screens; Init appends to it and GetViewById searches it, and
        /// nothing in this class clears it.
        /// </summary>
        public static ObservableCollection<EnityView> All = new ObservableCollection<EnityView>();
        //字段
        private EnityIcon _backIconObj;
        /// <summary>
        /// JsonIgnore on this field, together with the one on the Brackgroup property, keeps the
        /// Brush object out of JSON; BrackgroupStr carries the colour as text instead.
        /// </summary>
        [JsonIgnore]
        private Brush _brackgroup;
        private bool _isMain;
        private bool _IsShow = false;

        #region 绑定相关
        //方法
        public override void EnityAdd(EnityControl enobj)
        {
            // A view cannot contain another view: an EnityView argument is dropped silently. Any
            // other control is appended with no duplicate check, so adding the same control twice
            // puts it in the list twice.
            if (enobj is EnityView)
            {
                return;
            }
            this.LayoutElementObs.Add(enobj);
        }

        public override void EnityRemove(EnityControl enobj)
        {
            // Mirrors EnityAdd: a view argument is ignored, and removing a control that is not a
            // child leaves the list as it is.
            if (enobj is EnityView)
            {
                return;
            }
            this.LayoutElementObs.Remove(enobj);
        }

        public override List<EnityControl> EnityAll()
        {
            // Copies the children into a new List, so callers can add to or remove from the result
            // without changing LayoutElementObs; the control objects themselves are shared, not
            // copied.
            List<EnityControl> lst = new List<EnityControl>();
            foreach (var item in this.LayoutElementObs)
            {
                lst.Add(item);
            }
            return lst;
        }

        public override int EnityCount()
        {
            // Counts the entries of LayoutElementObs only, not controls held inside those
            // children.
            return this.LayoutElementObs.Count;
        }

        /// <summary>
        /// Builds 42 action lists, keyed Model_* and Align_*, by gathering the lists of every child
        /// that is an IEventTrigger. Children that raise no events add nothing. With no such
        /// children, every key maps to an empty collection.
        /// </summary>
        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            Dictionary<string, ObservableCollection<EnityAction>> dic = new Dictionary<string, ObservableCollection<EnityAction>>();
            ObservableCollection<EnityAction> Model_Left = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Model_Left_middle = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Model_middle = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Model_right = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Model_Right_middle = new ObservableCollection<EnityAction>();

            ObservableCollection<EnityAction> Align_Left = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_Left_middle = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_middle = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_right = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_Right_middle = new ObservableCollection<EnityAction>();

            ObservableCollection<EnityAction> Align_Top = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_Top_middle = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_buttom = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_buttom_middle = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_middle_control = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_Center_middle = new ObservableCollection<EnityAction>();

            ObservableCollection<EnityAction> Align_HorizonEqual = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_HorizonEqual_middle = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_vertEqual = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_vertEqual_middle = new ObservableCollection<EnityAction>();

            ObservableCollection<EnityAction> Align_sameWidth = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_sameWidth_middle = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_sameHeight = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_sameHeight_middle = new ObservableCollection<EnityAction>();

            ObservableCollection<EnityAction> Align_samesize = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_samesize_middle = new ObservableCollection<EnityAction>();

            ObservableCollection<EnityAction> Align_sampspacing = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_sampspacing_middle = new ObservableCollection<EnityAction>();

            ObservableCollection<EnityAction> Align_ToGrid = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_ToGrid_middle = new ObservableCollection<EnityAction>();

            ObservableCollection<EnityAction> Align_HorzSpacingDecrease = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_HorzSpacingDecrease_middle = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_HorzSpacingIncrease = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_HorzSpacingIncrease_middle = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_VertSpacingDecrease = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_VertSpacingDecrease_middle = new ObservableCollection<EnityAction>();

            ObservableCollection<EnityAction> Align_VertSpacingIncrease = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_VertSpacingIncrease_middle = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_VertSpacingRemove = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_VertSpacingRemove_middle = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_HorzSpacingRemove = new ObservableCollection<EnityAction>();
            ObservableCollection<EnityAction> Align_HorzSpacingRemove_middle = new ObservableCollection<EnityAction>();

            // Loops over a ToList snapshot of the children in list order; a return inside this
            // lambda skips only the current child, like continue.
            this.LayoutElementObs.ToList().ForEach(enbase =>
            {
                // A child that is marked maximised is skipped, so its actions are not gathered.
                bool isMax = false;
                // Every entry of dicWindowMax is checked, and the loop does not stop at a match.
                // The value's text goes through bool.Parse, which ignores case and surrounding
                // spaces; any text other than True or False throws FormatException and ends the
                // whole method.
                foreach (var item in dicWindowMax)
                {
                    if (item.Key.ID == enbase.ID && bool.Parse(item.Value.ToString()) == true)
                    {
                        isMax = true;
                    }
                }
                if (isMax)
                {
                    return;
                }
                // Only children that implement IEventTrigger contribute; other controls are passed
                // over and leave the result unchanged.
                if (enbase is IEventTrigger)
                {
                    (enbase as IEventTrigger).GetActions().ToList().ForEach(act =>
                    {
                        // First pass over the child's own action lists. When a key's list holds a
                        // CloseWindow action, each ChangeControl action in that list reaches into
                        // its target source (ActionSourceObj) and drops the first Continue action
                        // stored there under the same key. For example, if the child's Model_Left
                        // list is [ChangeControl targeting source S, CloseWindow] and S's
                        // Model_Left list is [Continue, X], S ends with [X].
                        if (act.Value.ToList().Where(item => item.Type == Enity.ActionType.CloseWindow).Count() > 0)
                        {
                            foreach (var it in act.Value)
                            {
                                if (it.Type == Enity.ActionType.ChangeControl)
                                {
                                    //删除界面关闭这个事件。
                                    List<EnityAction> lstaction = it.ActionSourceObj.ActionDictionary[act.Key].ToList();
                                    // Works on a ToList copy of the target's list; the break right
                                    // after Remove stops the foreach before it would move over the
                                    // changed list again and throw InvalidOperationException. Only
                                    // the first Continue goes, so [Continue, Continue] becomes
                                    // [Continue].
                                    foreach (var itthis in lstaction)
                                    {
                                        if (itthis.Type == Enity.ActionType.Continue)
                                        {
                                            lstaction.Remove(itthis);
                                            break;
                                        }
                                    }
                                    // The shortened copy replaces the target's list under that
                                    // key, so the target source itself is changed, not just this
                                    // method's result. A repeated call removes one more Continue
                                    // whenever the same actions are found again.
                                    it.ActionSourceObj.ActionDictionary[act.Key] = lstaction.ConvertToObservable();


                                }
                            }

                        }
                        else
                        {
                            foreach (var it in act.Value)
                            {
                                if (it.Type == Enity.ActionType.CloseWindow)
                                {
                                    //删除界面关闭这个事件。

                                    act.Value.Remove(it);
                                    break;
                                }
                            }
                        }
                    });

                    // The child is asked for its actions a second time, so the edits made above
                    // reach the merge only if it hands back the same collections both times. Each
                    // Concat below puts this child's list in front of what was gathered so far, so
                    // later children come first: child A giving [a1] and then child B giving [b1]
                    // yields [b1, a1].
                    Dictionary<string, ObservableCollection<EnityAction>> dicAct = (enbase as IEventTrigger).GetActions();
                    // Every IEventTrigger child must supply all 42 keys. A missing key throws
                    // KeyNotFoundException and stops the whole merge.
                    Model_Left = dicAct["Model_Left"].Concat(Model_Left).ToList().ConvertToObservable();
                    Model_Left_middle = dicAct["Model_Left_middle"].Concat(Model_Left_middle).ToList().ConvertToObservable();
                    Model_middle = dicAct["Model_middle"].Concat(Model_middle).ToList().ConvertToObservable();
                    Model_right = dicAct["Model_right"].Concat(Model_right).ToList().ConvertToObservable();
                    Model_Right_middle = dicAct["Model_Right_middle"].Concat(Model_Right_middle).ToList().ConvertToObservable();

                    // The Align_* merges follow the same rule. Each line reads one fixed key, so
                    // the key strings, spellings such as Align_buttom and Align_sampspacing
                    // included, must match exactly what children put in their own dictionaries.
                    Align_Left = dicAct["Align_Left"].Concat(Align_Left).ToList().ConvertToObservable();
                    Align_Left_middle = dicAct["Align_Left_middle"].Concat(Align_Left_middle).ToList().ConvertToObservable();
                    Align_middle = dicAct["Align_middle"].Concat(Align_middle).ToList().ConvertToObservable();
                    Align_right = dicAct["Align_right"].Concat(Align_right).ToList().ConvertToObservable();
                    Align_Right_middle = dicAct["Align_Right_middle"].Concat(Align_Right_middle).ToList().ConvertToObservable();

                    Align_Top = dicAct["Align_Top"].Concat(Align_Top).ToList().ConvertToObservable();
                    Align_Top_middle = dicAct["Align_Top_middle"].Concat(Align_Top_middle).ToList().ConvertToObservable();
                    Align_buttom = dicAct["Align_buttom"].Concat(Align_buttom).ToList().ConvertToObservable();
                    Align_buttom_middle = dicAct["Align_buttom_middle"].Concat(Align_buttom_middle).ToList().ConvertToObservable();
                    Align_middle_control = dicAct["Align_middle_control"].Concat(Align_middle_control).ToList().ConvertToObservable();
                    Align_Center_middle = dicAct["Align_Center_middle"].Concat(Align_Center_middle).ToList().ConvertToObservable();

                    Align_HorizonEqual = dicAct["Align_HorizonEqual"].Concat(Align_HorizonEqual).ToList().ConvertToObservable();
                    Align_HorizonEqual_middle = dicAct["Align_HorizonEqual_middle"].Concat(Align_HorizonEqual_middle).ToList().ConvertToObservable();
                    Align_vertEqual = dicAct["Align_vertEqual"].Concat(Align_vertEqual).ToList().ConvertToObservable();
                    Align_vertEqual_middle = dicAct["Align_vertEqual_middle"].Concat(Align_vertEqual_middle).ToList().ConvertToObservable();

                    Align_sameWidth = dicAct["Align_sameWidth"].Concat(Align_sameWidth).ToList().ConvertToObservable();
                    Align_sameWidth_middle = dicAct["Align_sameWidth_middle"].Concat(Align_sameWidth_middle).ToList().ConvertToObservable();
                    Align_sameHeight = dicAct["Align_sameHeight"].Concat(Align_sameHeight).ToList().ConvertToObservable();
                    Align_sameHeight_middle = dicAct["Align_sameHeight_middle"].Concat(Align_sameHeight_middle).ToList().ConvertToObservable();

                    Align_samesize = dicAct["Align_samesize"].Concat(Align_samesize).ToList().ConvertToObservable();
                    Align_samesize_middle = dicAct["Align_samesize_middle"].Concat(Align_samesize_middle).ToList().ConvertToObservable();

                    Align_sampspacing = dicAct["Align_sampspacing"].Concat(Align_sampspacing).ToList().ConvertToObservable();
                    Align_sampspacing_middle = dicAct["Align_sampspacing_middle"].Concat(Align_sampspacing_middle).ToList().ConvertToObservable();

                    Align_ToGrid = dicAct["Align_ToGrid"].Concat(Align_ToGrid).ToList().ConvertToObservable();
                    Align_ToGrid_middle = dicAct["Align_ToGrid_middle"].Concat(Align_ToGrid_middle).ToList().ConvertToObservable();

                    Align_HorzSpacingDecrease = dicAct["Align_HorzSpacingDecrease"].Concat(Align_HorzSpacingDecrease).ToList().ConvertToObservable();
                    Align_HorzSpacingDecrease_middle = dicAct["Align_HorzSpacingDecrease_middle"].Concat(Align_HorzSpacingDecrease_middle).ToList().ConvertToObservable();
                    Align_HorzSpacingIncrease = dicAct["Align_HorzSpacingIncrease"].Concat(Align_HorzSpacingIncrease).ToList().ConvertToObservable();
                    Align_HorzSpacingIncrease_middle = dicAct["Align_HorzSpacingIncrease_middle"].Concat(Align_HorzSpacingIncrease_middle).ToList().ConvertToObservable();
                    Align_VertSpacingDecrease = dicAct["Align_VertSpacingDecrease"].Concat(Align_VertSpacingDecrease).ToList().ConvertToObservable();
                    Align_VertSpacingDecrease_middle = dicAct["Align_VertSpacingDecrease_middle"].Concat(Align_VertSpacingDecrease_middle).ToList().ConvertToObservable();

                    Align_VertSpacingIncrease = dicAct["Align_VertSpacingIncrease"].Concat(Align_VertSpacingIncrease).ToList().ConvertToObservable();
                    Align_VertSpacingIncrease_middle = dicAct["Align_VertSpacingIncrease_middle"].Concat(Align_VertSpacingIncrease_middle).ToList().ConvertToObservable();
                    Align_VertSpacingRemove = dicAct["Align_VertSpacingRemove"].Concat(Align_VertSpacingRemove).ToList().ConvertToObservable();
                    Align_VertSpacingRemove_middle = dicAct["Align_VertSpacingRemove_middle"].Concat(Align_VertSpacingRemove_middle).ToList().ConvertToObservable();
                    Align_HorzSpacingRemove = dicAct["Align_HorzSpacingRemove"].Concat(Align_HorzSpacingRemove).ToList().ConvertToObservable();
                    Align_HorzSpacingRemove_middle = dicAct["Align_HorzSpacingRemove_middle"].Concat(Align_HorzSpacingRemove_middle).ToList().ConvertToObservable();

                }
            });
            // The keys are written after the loop with the indexer. A container that merges this
            // result, such as an EnityWebBrowser holding this view, reads exactly these 42 names,
            // so both key sets must stay in step.
            dic["Model_Left"] = Model_Left;
            dic["Model_Left_middle"] = Model_Left_middle;
            dic["Model_middle"] = Model_middle;
            dic["Model_right"] = Model_right;
            dic["Model_Right_middle"] = Model_Right_middle;

            dic["Align_Left"] = Align_Left;
            dic["Align_Left_middle"] = Align_Left_middle;
            dic["Align_middle"] = Align_middle;
            dic["Align_right"] = Align_right;
            dic["Align_Right_middle"] = Align_Right_middle;

            dic["Align_Top"] = Align_Top;
            dic["Align_Top_middle"] = Align_Top_middle;
            dic["Align_buttom"] = Align_buttom;
            dic["Align_buttom_middle"] = Align_buttom_middle;
            dic["Align_middle_control"] = Align_middle_control;
            dic["Align_Center_middle"] = Align_Center_middle;

            dic["Align_HorizonEqual"] = Align_HorizonEqual;
            dic["Align_HorizonEqual_middle"] = Align_HorizonEqual_middle;
            dic["Align_vertEqual"] = Align_vertEqual;
            dic["Align_vertEqual_middle"] = Align_vertEqual_middle;

            dic["Align_sameWidth"] = Align_sameWidth;
            dic["Align_sameWidth_middle"] = Align_sameWidth_middle;
            dic["Align_sameHeight"] = Align_sameHeight;
            dic["Align_sameHeight_middle"] = Align_sameHeight_middle;

            dic["Align_samesize"] = Align_samesize;
            dic["Align_samesize_middle"] = Align_samesize_middle;

            dic["Align_sampspacing"] = Align_sampspacing;
            dic["Align_sampspacing_middle"] = Align_sampspacing_middle;

            dic["Align_ToGrid"] = Align_ToGrid;
            dic["Align_ToGrid_middle"] = Align_ToGrid_middle;

            dic["Align_HorzSpacingDecrease"] = Align_HorzSpacingDecrease;
            dic["Align_HorzSpacingDecrease_middle"] = Align_HorzSpacingDecrease_middle;

            dic["Align_HorzSpacingIncrease"] = Align_HorzSpacingIncrease;
            dic["Align_HorzSpacingIncrease_middle"] = Align_HorzSpacingIncrease_middle;
            dic["Align_VertSpacingDecrease"] = Align_VertSpacingDecrease;
            dic["Align_VertSpacingDecrease_middle"] = Align_VertSpacingDecrease_middle;

            dic["Align_VertSpacingIncrease"] = Align_VertSpacingIncrease;
            dic["Align_VertSpacingIncrease_middle"] = Align_VertSpacingIncrease_middle;
            dic["Align_VertSpacingRemove"] = Align_VertSpacingRemove;
            dic["Align_VertSpacingRemove_middle"] = Align_VertSpacingRemove_middle;
            dic["Align_HorzSpacingRemove"] = Align_HorzSpacingRemove;
            dic["Align_HorzSpacingRemove_middle"] = Align_HorzSpacingRemove_middle;

            return dic;
        }
        #endregion
        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init(ObservableCollection<EnityView> list)
        {
            //循环向窗体区域添加元素
            list.ToList().ForEach(enview =>
            {
                //验证是否含有资源uri连接，如果有替换为根据新环境获得
                if (enview.BackIconObj != null)
                {
                    if (enview.BackIconObj.Path.Contains(@"pack://application:"))
                    {
                        // Keeps the third ';'-separated part and appends it to CurrentPath. For
                        // example, "x;y;\img\a.png" becomes CurrentPath + "\img\a.png". A URI with
                        // fewer than two ';' throws IndexOutOfRangeException, and a null Path
                        // throws NullReferenceException.
                        enview.BackIconObj.Path = GlobalControl.CurrentPath + enview.BackIconObj.Path.Split(';')[2];
                    }
                }
                // Every view in the list is appended to All, with an icon or without one. All is
                // not cleared first, so running Init twice with the same list stores each view
                // twice.
                EnityView.All.Add(enview);
            });
        }

        public static EnityView GetViewById(string id)
        {
            EnityView view = new EnityView();
            // Returns the first screen in All whose ID equals id, or null when none does,
            // including when Init has not filled All yet.
            view = EnityView.All.ToList().Where(action => action.ID == id).FirstOrDefault();
            return view;
        }

        [JsonIgnore]
        public EnityIcon BackIconObj
        {
            get { return _backIconObj; }
            // Setting the icon also sets BackIconObjID to its ID, and setting null clears the ID.
            // Setting BackIconObjID on its own does not change BackIconObj, so the two can drift
            // apart.
            set { _backIconObj = value; BackIconObjID = value == null ? null : value.ID; }
        }

       
        /// <summary>
        /// Has a public setter, so JSON writes and restores it. After loading, BackIconObj stays
        /// null until an icon object is assigned, and BackIcon meanwhile falls back to the default
        /// icon.
        /// </summary>
        public string BackIconObjID { get; set; }

        /// <summary>
        /// The picked background icon's file; without one, the default flow icon.
        /// </summary>
        public string BackIcon
        {
            get
            {
                if (BackIconObj != null)
                {
                    return BackIconObj.Path;
                }
                return GlobalControl.CurrentPath + "\\img\\utopia\\flow.ico";
            }
        }

        /// <summary>
        /// This is not saved directly; it is the object that BrackgroupStr reads from and writes
        /// to.
        /// </summary>
        [JsonIgnore]
        public Brush Brackgroup
        {
            get { return _brackgroup; }
            set { _brackgroup = value; }
        }

        /// <summary>
        /// The text form of the background brush, used for saving. A null brush reads back as an
        /// empty string, and setting null or an empty string leaves the current brush unchanged.
        /// </summary>
        public string BrackgroupStr
        {
            get
            {
                if (Brackgroup == null)
                {
                    return "";
                }
                // BrushConverter writes a solid colour brush as its hex colour text, for example
                // red as #FFFF0000, which the setter can parse back.
                BrushConverter converter = new BrushConverter();//画刷转换器

                return converter.ConvertToString(Brackgroup);
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                // Text that BrushConverter cannot parse makes ConvertFromString throw before the
                // assignment, so Brackgroup keeps its old value.
                BrushConverter converter = new BrushConverter();//画刷转换器

                Brackgroup = (Brush)converter.ConvertFromString(value);  //根据字符串生成画刷
            }
        }

        public override string EnityName
        {
            get 
            {
                return "EnityView";
            }
        }
        /// <summary>
        /// Starts false; Execute sets it to true on the ContentShow command, and nothing in this
        /// class sets it back.
        /// </summary>
        public bool IsShow { get; set; }

        public static EnityView GetNewInstance(Point position)
        {

            // Builds a blank screen covering the whole virtual desktop, which is the span of all
            // monitors cut to whole numbers. Two 1920 by 1080 monitors side by side give 3840 by
            // 1080.
            EnityView enView = new EnityView();
            // A new GUID gives each new screen its own ID.
            enView.ID = Guid.NewGuid().ToString();
            // The BrackgroupStr setter ignores an empty string, so a new screen starts with no
            // background brush and BrackgroupStr reads back as "".
            enView.BrackgroupStr = "";
            enView.Width = (int)System.Windows.SystemParameters.VirtualScreenWidth;
            enView.Height = (int)System.Windows.SystemParameters.VirtualScreenHeight;
            enView.Name = "自定义画面";
            enView.Left = 0;
            enView.Top = 0;
            enView.Grid_Row = 1;
            enView.Grid_Col = 1;
            // ZIndex 999 and grid cell (1,1) are the same starting values that
            // EnityWebBrowser.CreateEnity uses.
            enView.ZIndex = 999;
            return enView;
        }

        public override bool IsPanel
        {
            get
            {
                // Reports this control as a panel that holds other controls.
                return true;
            }
        }

        public override EnityControl Clone()
        {
            // Makes a new screen with the same background text, size, name, position, grid cell,
            // layer, actions and children. ID and BackIconObj are not copied, so the clone keeps
            // whatever values a newly constructed EnityView has for them.
            EnityView enView = new EnityView();
            // The background is copied as text, so a null brush stays null, because the setter
            // ignores the empty string it reads as.
            enView.BrackgroupStr = this.BrackgroupStr;
            enView.Width = this.Width;
            enView.Height = this.Height;
            enView.Name = this.Name;
            enView.Left = this.Left;
            enView.Top = this.Top;
            enView.Grid_Row = this.Grid_Row;
            enView.Grid_Col = this.Grid_Col;
            enView.ZIndex = this.ZIndex;
            // Actions and children are copied through their own Clone methods, so how deep the
            // copy goes depends on those methods.
            enView.ActionDictionary = this.ActionDictionary.Clone();
            enView.LayoutElementObs = this.LayoutElementObs.Clone();
            return enView;
        }

        #region IActionSource 成员

        public ActionSourceType ActionType
        {
            // Identifies this source as a view to code that branches on ActionSourceType.
            get { return ActionSourceType.View; }
        }

        public void Execute(string cmd)
        {
            // Every command first goes to ActionSourceOperator. Only ContentShow does anything
            // more here, and any other text falls through the switch with no further effect.
            ActionSourceOperator(cmd);
            switch (cmd)
            {
                case "ContentShow": this.IsShow = true; break;
            }
        }

        public bool CanContinue(string cmd)
        {
            // Never blocks: any command may continue, whatever its text.
            return true;
        }

        public List<EMFunctionInfo> GetFunctions()
        {
            // A view offers no functions, so each call returns a new empty list.
            List<EMFunctionInfo> lst = new List<EMFunctionInfo>();
            
             return lst;
        }

        #endregion
        public string Code
        {
            get
            {
                // Code is the view's Name, so two views with the same Name share a Code.
                return this.Name;
            }
        }
    }
}

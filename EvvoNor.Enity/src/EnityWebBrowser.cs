/*
 * Models a web-page panel that stores a URL, user name, password and refresh time. It can also
 * hold other controls in LayoutElementObs, refusing only another EnityWebBrowser. Init loads saved
 * panels into the shared All collection after rewriting resource-URI icon paths, and CreateEnity
 * makes a new default panel. GetActions walks the children, drops Continue actions from the
 * targets of ChangeControl actions that sit beside a CloseWindow, then merges the 42 action lists
 * of IEventTrigger children into one dictionary. As with EnityView, the brush and icon objects are
 * kept out of JSON and saved as BrackgroupStr and BackIconObjID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using EvvoNor.Contract;
using Newtonsoft.Json;

namespace EvvoNor.Enity
{
    public class EnityWebBrowser : EnityControl, IActionSource, IEventTrigger
    {
        /// <summary>
        /// Static, so panels loaded by Init land in one list for the whole program; nothing in this
        /// class removes entries.
        /// </summary>
        public static ObservableCollection<EnityWebBrowser> All = new ObservableCollection<EnityWebBrowser>();
        //字段
        private string _userName = "";
        /// <summary>
        /// The text fields start as empty strings and RefreshTime as 0, so a new panel reads ""
        /// rather than null until values are set.
        /// </summary>
        private string _passWord = "";
        private string _URL = "";
        private int _refreshTime = 0;

        /// <summary>
        /// Accepts any other control, an EnityView included, so a panel can hold a whole screen.
        /// Only a nested web-browser panel is refused, and it is refused silently.
        /// </summary>
        public override void EnityAdd(EnityControl enobj)
        {
            if (enobj is EnityWebBrowser)
            {
                return;
            }
            this.LayoutElementObs.Add(enobj);
        }

        /// <summary>
        /// Ignores a web-browser argument, just as EnityAdd refuses one; any other control is
        /// removed if present, and an absent one changes nothing.
        /// </summary>
        public override void EnityRemove(EnityControl enobj)
        {
            if (enobj is EnityWebBrowser)
            {
                return;
            }
            this.LayoutElementObs.Remove(enobj);
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init(ObservableCollection<EnityWebBrowser> list)
        {
            //循环向窗体区域添加元素
            list.ToList().ForEach(enview =>
            {
                //验证是否含有资源uri连接，如果有替换为根据新环境获得
                if (enview.BackIconObj != null)
                {
                    if (enview.BackIconObj.Path.Contains(@"pack://application:"))
                    {
                        enview.BackIconObj.Path = GlobalControl.CurrentPath + enview.BackIconObj.Path.Split(';')[2];
                    }
                }
                // Each panel is appended whether or not it has an icon, and All is not cleared
                // first, so repeated calls add duplicates.
                EnityWebBrowser.All.Add(enview);
            });
        }

        /// <summary>
        /// 获取元素的个数
        /// </summary>
        /// <returns></returns>
        public override int EnityCount()
        {
            // Counts only the entries of LayoutElementObs, not controls held inside those
            // children.
            return this.LayoutElementObs.Count;
        }
        /// <summary>
        /// 获取容器集合
        /// </summary>
        /// <returns></returns>
        public override List<EnityControl> EnityAll()
        {
            // Returns a new List holding the same child objects, so changing the list leaves
            // LayoutElementObs alone, but changing a child changes it everywhere.
            List<EnityControl> lst = new List<EnityControl>();
            foreach (var item in this.LayoutElementObs)
            {
                lst.Add(item);
            }
            return lst;
        }

        /// <summary>
        /// Gathers the 42 Model_* and Align_* action lists from every child that is an
        /// IEventTrigger, using the same rules as the screen. Each key is always present in the
        /// result, even when its list is empty.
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

            // Walks a ToList snapshot of the children in order; a return inside this lambda skips
            // only the current child.
            this.LayoutElementObs.ToList().ForEach(enbase =>
            {
                bool isMax = false;
                // A child that is marked maximised is skipped, so its actions are not gathered.
                foreach (var item in dicWindowMax)
                {
                    // bool.Parse reads the stored value's text without regard to case, so "True"
                    // and "true" both mark the child as maximised. Any other text throws
                    // FormatException and aborts the whole call, and the loop keeps checking after
                    // a match.
                    if (item.Key.ID == enbase.ID && bool.Parse(item.Value.ToString()) == true)
                    {
                        isMax = true;
                    }
                }
                if (isMax)
                {
                    return;
                }
                // Children that are not IEventTrigger are passed over.
                if (enbase is IEventTrigger)
                {
                    (enbase as IEventTrigger).GetActions().ToList().ForEach(act =>
                    {
                        // First pass: for each of the child's keys whose list holds a CloseWindow
                        // action, every ChangeControl action in that list edits its
                        // ActionSourceObj. It deletes the first Continue action filed under the
                        // same key in that source. For example, if key Model_middle holds
                        // [ChangeControl targeting source S, CloseWindow] and S's Model_middle is
                        // [Continue, Continue, X], S ends with [Continue, X].
                        if (act.Value.ToList().Where(item => item.Type == Enity.ActionType.CloseWindow).Count() > 0)
                        {
                            foreach (var it in act.Value)
                            {
                                if (it.Type == Enity.ActionType.ChangeControl)
                                {
                                    //删除界面关闭这个事件。
                                    List<EnityAction> lstaction = it.ActionSourceObj.ActionDictionary[act.Key].ToList();
                                    // The Continue is looked for in a ToList copy of the target's
                                    // list. The break right after Remove stops the foreach before
                                    // it would move over the changed list again and throw
                                    // InvalidOperationException.
                                    foreach (var itthis in lstaction)
                                    {
                                        if (itthis.Type == Enity.ActionType.Continue)
                                        {
                                            lstaction.Remove(itthis);
                                            break;
                                        }
                                    }
                                    // Writing the shortened copy back changes the target source
                                    // itself, so this method has an effect beyond its returned
                                    // dictionary, and each call can remove one more Continue.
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

                    // The child is asked for its actions again after the edits; those edits show
                    // up in the merge only if the child returns the same collections both times.
                    Dictionary<string, ObservableCollection<EnityAction>> dicAct = (enbase as IEventTrigger).GetActions();
                    // Each merge puts the child's list in front of what was gathered so far: child
                    // P giving [p1, p2] and then child Q giving [q1] yield [q1, p1, p2]. A child
                    // that lacks any of the 42 keys makes the indexer throw KeyNotFoundException
                    // and stops the whole method.
                    Model_Left = dicAct["Model_Left"].Concat(Model_Left).ToList().ConvertToObservable();
                    Model_Left_middle = dicAct["Model_Left_middle"].Concat(Model_Left_middle).ToList().ConvertToObservable();
                    Model_middle = dicAct["Model_middle"].Concat(Model_middle).ToList().ConvertToObservable();
                    Model_right = dicAct["Model_right"].Concat(Model_right).ToList().ConvertToObservable();
                    Model_Right_middle = dicAct["Model_Right_middle"].Concat(Model_Right_middle).ToList().ConvertToObservable();

                    // The Align_* merges follow the same rule. Their key strings, spellings such
                    // as Align_buttom and Align_sampspacing included, must match exactly what
                    // children put in their own dictionaries.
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
            // All 42 keys are written after the loop, so the result has the full key set unless an
            // exception stopped the call. EnityView.GetActions reads and writes the same names, so
            // adding or renaming a key means changing every GetActions that uses the set.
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

        //属性
        /// <summary>
        /// 背景图标，不保存；只保存BackIconObjID
        /// </summary>
        [JsonIgnore]
        public EnityIcon BackIconObj
        {
            get { return _backIconObj; }
            // Setting null also sets BackIconObjID to null; setting BackIconObjID directly does
            // not change BackIconObj, so the two can drift apart.
            set { _backIconObj = value; BackIconObjID = value == null ? null : value.ID; }
        }
        private EnityIcon _backIconObj;
        /// <summary>
        /// After loading, this ID may be set while BackIconObj is still null, and Init then skips
        /// the path rewrite for that panel.
        /// </summary>
        public string BackIconObjID { get; set; }

        /// <summary>
        /// 背景画刷，不保存；通过BrackgroupStr保存
        /// </summary>
        [JsonIgnore]
        public Brush Brackgroup { get; set; }

        /// <summary>
        /// 背景画刷的文本形式；空画刷为空字符串，设置null或空字符串时保持原画刷
        /// </summary>
        public string BrackgroupStr
        {
            // Goes through BrushConverter in both directions, so a solid brush round-trips as
            // colour text; the Transparent brush that CreateEnity assigns is written as #00FFFFFF.
            get { return Brackgroup == null ? "" : new BrushConverter().ConvertToString(Brackgroup); }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                // Text that BrushConverter cannot parse throws and leaves Brackgroup as it was.
                Brackgroup = (Brush)new BrushConverter().ConvertFromString(value);
            }
        }

        /// <summary>
        /// UserName, PassWord, URL and RefreshTime are plain stored values with no checks; within
        /// this class only Clone reads them.
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string PassWord
        {
            get { return _passWord; }
            set { _passWord = value; }
        }

        public string URL
        {
            get { return _URL; }
            set { _URL = value; }
        }

        /// <summary>
        /// Accepts any int, zero and negative values included.
        /// </summary>
        public int RefreshTime
        {
            get { return _refreshTime; }
            set { _refreshTime = value; }
        }
        /// <summary>
        /// Marks the browser as a panel, which fits with it holding children in LayoutElementObs.
        /// </summary>
        public override bool IsPanel
        {
            get
            {
                return true;
            }
        }

        public override string EnityName
        {
            get
            {
                // A fixed type name that does not depend on the Name property, although
                // CreateEnity sets Name to the same text.
                return "EnityWebBrowser";
            }
        }

        public override EnityControl Clone()
        {
            // Copies the web settings, background text, layout, actions and children into a new
            // panel. ID, WindowID and BackIconObj are not copied, so the clone has a new
            // EnityWebBrowser's values for those.
            EnityWebBrowser enView = new EnityWebBrowser();
            enView.UserName = this.UserName;
            enView.PassWord = this.PassWord;
            enView.URL = this.URL;
            enView.RefreshTime = this.RefreshTime;
            // A null brush gives "", which the setter ignores, so the clone's brush also stays
            // null.
            enView.BrackgroupStr = this.BrackgroupStr;
            enView.Width = this.Width;
            enView.Height = this.Height;
            enView.Name = this.Name;
            enView.Left = this.Left;
            enView.Top = this.Top;
            enView.Grid_Row = this.Grid_Row;
            enView.Grid_Col = this.Grid_Col;
            enView.ZIndex = this.ZIndex;
            enView.ActionDictionary = this.ActionDictionary.Clone();
            enView.LayoutElementObs = this.LayoutElementObs.Clone();
            return enView;
        }

        /// <summary>
        /// Builds a new 100 by 30 transparent panel with a fresh GUID id in window WinID.
        /// </summary>
        public static EnityWebBrowser CreateEnity(double left, double top, string WinID)
        {
            EnityWebBrowser enityWebBrowser = new EnityWebBrowser();
            enityWebBrowser.ID = Guid.NewGuid().ToString();
            // Math.Max clamps a negative drop point to 0, and the cast then drops the fraction:
            // left -12.7 gives 0, and left 35.9 gives 35.
            enityWebBrowser.Left = (int)Math.Max(0, left);
            enityWebBrowser.Top = (int)Math.Max(0, top);
            enityWebBrowser.WindowID = WinID;
            // The brush is assigned directly rather than through BrackgroupStr, but BrackgroupStr
            // still reads it back as text.
            enityWebBrowser.Brackgroup = System.Windows.Media.Brushes.Transparent;
            enityWebBrowser.Name = "EnityWebBrowser";
            enityWebBrowser.Width = 100;
            enityWebBrowser.Height = 30;
            enityWebBrowser.Grid_Row = 1;
            enityWebBrowser.Grid_Col = 1;
            // ZIndex 999 and grid cell (1,1) are the same starting values that
            // EnityView.GetNewInstance uses for a new screen.
            enityWebBrowser.ZIndex = 999;
            return enityWebBrowser;
        }
        public string Code
        {
            get
            {
                // Code returns Name, so it changes whenever Name changes and is not unique on its
                // own.
                return this.Name ;
            }
        }

        #region IActionSource 成员

        public ActionSourceType ActionType
        {
            // Lets action handling tell this source apart from a screen, which reports
            // ActionSourceType.View.
            get { return ActionSourceType.WebBrowser; }
        }
        public List<EMFunctionInfo> GetFunctions()
        {
            // Returns a new empty list on every call, so this panel exposes no functions.
            List<EMFunctionInfo> lst = new List<EMFunctionInfo>();

            return lst;
        }

        #endregion
    }
}

/*
 * Models a designer window as an EnityControl. A static All collection holds the registered
 * windows, and CurrentSelectedWinID marks one of them. Init fills All from a loaded list and
 * selects its first item. GetNewInstance builds a new window whose name is not yet taken in All,
 * but it does not add that window to All, so the caller must. Appearance is saved as strings:
 * BrackgroupStr round-trips the JsonIgnore'd Brush, and BackIcon looks up BackIconObjID in
 * EnityIcon.All. Execute turns comma-separated commands into changes of IsSelected, and GetActions
 * exposes the show and hide action lists under the same labels Execute matches.
 */
using GalleLix.Common.DevolopClass;
using GalleLix.Common.Extended;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 窗口
    /// </summary>
    public class EnityWindow : EnityControl, IEventTrigger, IActionSource
    {
        /// <summary>
        /// 所有窗口实体
        /// </summary>
        public static ObservableCollection<EnityWindow> All = new ObservableCollection<EnityWindow>();
        /// <summary>
        /// 当前选择的窗口id
        /// </summary>
        public static string CurrentSelectedWinID;

        #region 方法
        #region override
        /// <summary>
        ///     添加控件
        /// </summary>
        /// <param name="enobj"></param>
        public override void EnityAdd(EnityControl enobj)
        {
        }

        /// <summary>
        ///     移除控件
        /// </summary>
        /// <param name="enobj"></param>
        public override void EnityRemove(EnityControl enobj)
        {
        }

        /// <summary>
        /// 返回所有控件，当控件属性绑定时需要重写该方法
        /// </summary>
        /// <returns></returns>
        public override List<EnityControl> EnityAll()
        {
            // Returns null rather than an empty list, so any caller that iterates EnityAll on a
            // window must check for null first.
            return null;
        }

        /// <summary>
        ///     窗口中控件数量
        /// </summary>
        /// <returns></returns>
        public override int EnityCount()
        {
            // Reports zero children whatever the window holds, consistent with the empty EnityAdd
            // and EnityRemove above.
            return 0;
        }

        /// <summary>
        ///     菜单动作，各控件自己管理菜单
        /// </summary>
        private ObservableCollection<EnityAction> _showActionList = new ObservableCollection<EnityAction>();
        /// <summary>
        /// The setter swaps the collection reference and raises no change notification, so anything
        /// still holding the previous collection keeps using it.
        /// </summary>
        public ObservableCollection<EnityAction> ShowActionList
        {
            set { _showActionList = value; }
            get { return _showActionList; }
        }
        private ObservableCollection<EnityAction> _hideActionList = new ObservableCollection<EnityAction>();
        /// <summary>
        /// Same pattern as ShowActionList; this list backs the hide entry in GetActions.
        /// </summary>
        public ObservableCollection<EnityAction> HideActionList
        {
            set { _hideActionList = value; }
            get { return _hideActionList; }
        }
        #endregion
        #region 公共方法

        /// <summary>
        /// Builds a new dictionary on each call but hands out the live collections, so edits made
        /// through the returned values change this window's own lists; the two keys are the same
        /// labels that Execute matches in its second field.
        /// </summary>
        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            Dictionary<string, ObservableCollection<EnityAction>> dic = new Dictionary<string, ObservableCollection<EnityAction>>();
            dic.Add("显示", this.ShowActionList);
            dic.Add("隐藏", this.HideActionList);
            return dic;
        }

        #endregion

        #endregion

        #region 属性
        /// <summary>
        /// 窗口背景
        /// </summary>
        [JsonIgnore]
        public EnityIcon BackIconObj
        {
            get { return _backIconObj; }
            // The saved BackIconObjID follows the icon the panel picks, so BackIcon resolves it.
            set { _backIconObj = value; BackIconObjID = value == null ? null : value.ID; }
        }
        /// <summary>
        /// Only BackIconObjID is saved because the property is JsonIgnore'd, so after loading this
        /// field stays null until the property is set again, while BackIcon still works from the
        /// ID.
        /// </summary>
        private EnityIcon _backIconObj;
        /// <summary>
        /// 窗口背景图片
        /// </summary>
        public string BackIconObjID { get; set; }
        /// <summary>
        /// 窗口图标
        /// </summary>
        public string BackIcon
        {
            get
            {
                // A null, empty or whitespace ID returns null at once without searching the icon
                // library.
                if (string.IsNullOrWhiteSpace(BackIconObjID))
                {
                    return null;
                }
                // The chosen icon's file, found in the icon library by the saved ID.
                return EnityIcon.All.FirstOrDefault(p => p.ID == BackIconObjID)?.Path;
            }
        }
        /// <summary>
        /// The Brush itself is never written to JSON; BrackgroupStr carries the color as text
        /// instead.
        /// </summary>
        [JsonIgnore]
        private Brush _brackgroup;
        /// <summary>
        /// 窗口背景颜色
        /// </summary>
        [JsonIgnore]
        public Brush Brackgroup
        {
            get { return _brackgroup; }
            set
            {
                // Assigning raises no change notification, unlike IsSelected.
                _brackgroup = value;
            }
        }
        /// <summary>
        /// 窗口背景颜色
        /// </summary>
        public string BrackgroupStr
        {
            get
            {
                // A missing brush serializes as null, which the setter below maps back to no
                // brush.
                if (Brackgroup == null)
                {
                    return null;
                }
                // For a SolidColorBrush this yields the color as #AARRGGBB text, for example
                // #FFFF0000 for opaque red, which BrushConverter can parse back in the setter.
                return this.Brackgroup.ToString();
            }
            set
            {
                // Null, empty or whitespace text clears the brush and returns before the converter
                // is reached.
                if (string.IsNullOrWhiteSpace(value))
                {
                    Brackgroup = null;
                    return;
                }
                // BrushConverter accepts color names and hex forms such as #RRGGBB or #AARRGGBB;
                // text it cannot parse throws from this setter.
                Brackgroup = (SolidColorBrush)new BrushConverter().ConvertFromString(value);
            }
        }
        private WindowType _winType;
        /// <summary>
        /// 窗口类型
        /// </summary>
        public WindowType WinType
        {
            get { return _winType; }
            set { _winType = value; }
        }
        private string _clientId;
        /// <summary>
        /// 客户端ID
        /// </summary>
        public string ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }
        /// <summary>
        /// Windows start as main and visible (see also _isShow), and a deserialized window keeps
        /// these defaults when its JSON omits the field.
        /// </summary>
        private bool _isMain = true;
        ///<summary>
        /// 是否主窗口
        ///</summary>
        public bool IsMain
        {
            get { return _isMain; }
            set { _isMain = value; }
        }
        [JsonIgnore]
        private bool _isSelected = false;
        /// <summary>
        /// 是否选中
        /// </summary>
        [JsonIgnore]
        public bool IsSelected
        {
            set
            {
                // PropertyChanged fires on every assignment, even when the value does not change;
                // Execute sets this property for show and hide commands.
                _isSelected = value; OnPropertyChanged(nameof(IsSelected));
            }
            get { return _isSelected; }
        }
        /// <summary>
        /// 窗口边框宽度
        /// </summary>
        public int BorderThickness { get; set; }
        /// <summary>
        /// 窗口边框颜色
        /// </summary>
        public string BorderColor { get; set; }
        private bool _isShow = true;
        /// <summary>
        /// 是否显示窗口
        /// </summary>
        public bool IsShow
        {
            get { return _isShow; }
            set { _isShow = value; }
        }
        /// <summary>
        /// 自动生成窗口ID
        /// </summary>
        public string Code
        {
            // Recomputed from ID on every read, so it follows any later change to ID; a window
            // with ID 窗口3 gives sys_window_窗口3.
            get { return $"sys_window_{ID}"; }
        }
        #endregion

        #region 实现方法
        /// <summary>
        /// 是否是容器，与 EnityPanelControl 类不同
        /// </summary>
        public override bool IsPanel
        {
            get
            {
                // Reported as a container even though EnityAdd and EnityRemove do nothing and
                // EnityCount stays zero.
                return true;
            }
        }
        #endregion



        #region 属性


        
        /// <summary>
        /// 实体名称
        /// </summary>
        public override string EnityName
        {
            get
            {
                // A fixed label for the entity type, separate from the instance's Name.
                return "窗口";
            }
        }
        #endregion

        #region 方法
        #region 静态方法
        /// <summary>
        /// 初始化窗口集合
        /// </summary>
        /// <param name="list"></param>
        public static void Init(ObservableCollection<EnityWindow> list)
        {
            // Appends with no duplicate-ID check, unlike the Init methods of the other entity
            // types shown, so calling Init twice with the same list adds each window twice.
            foreach (var item in list)
            {
                EnityWindow.All.Add(item);
            }

            // An empty list leaves CurrentSelectedWinID at whatever value it already had.
            if (list.Count > 0)
            {
                // The first loaded window becomes current even if All already held other windows.
                CurrentSelectedWinID = list[0].ID;
            }
        }
        /// <summary>
        /// 获取窗口实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static EnityWindow GetWindowByID(string id)
        {
            // A linear search that returns null when no registered window has this ID.
            return All.Where(p => p.ID == id).FirstOrDefault();
        }
        /// <summary>
        /// 创建一个窗口
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public static EnityWindow GetNewInstance(Point position)
        {
            var item = new EnityWindow();
            // The name number starts at the registry count plus one, so "窗口1" when All is empty,
            // and moves up past any name or ID already in use.
            int number = All.Count + 1;
            // Example: All holds two windows named 窗口1 and 窗口3, so number starts at 3, collides
            // with 窗口3, and settles on 4.
            while (All.Any(p => p.ID == $"窗口{number}" || p.Name == $"窗口{number}"))
            {
                number++;
            }
            item.Name = $"窗口{number}";
            // ID is set equal to the name, so the check above also keeps IDs distinct among
            // windows made here; Clone uses a GUID instead.
            item.ID = $"{item.Name}";
            // The int cast truncates toward zero, so an X of 12.7 becomes a Left of 12.
            item.Top = (int)position.Y;
            item.Left = (int)position.X;
            item.BorderThickness = 1;
            item.BorderColor = "#42505f";

            // Every new window starts 728 wide and 1024 tall.
            item.Height = 1024;
            item.Width = 728;
            // The same fixed ClientId and the Normal type are given to every new window.
            item.ClientId = "JYHH2019";
            item.WinType = WindowType.Normal;

            // The window is returned without being added to All, so the name check on a later call
            // cannot see it until the caller registers it.
            return item;
        }
        #endregion
        /// <summary>
        /// 克隆实体
        /// </summary>
        /// <returns></returns>
        public override EnityControl Clone()
        {
            // Makes a deep copy first and then overrides the identity fields, so the clone never
            // keeps its source's Name or ID; a window named 窗口2 yields a copy named 窗口21.
            var item = AppEntityBLL.Instance.ClassDeepCopy2(this);
            item.Name = this.Name + "1";
            // The N format gives 32 hex digits with no hyphens.
            item.ID = Guid.NewGuid().ToString("N");
            // The copy starts detached from any parent panel.
            item.PanelID = null;
            // Like GetNewInstance, Clone does not add the copy to All.
            return item;
        }
        #region 公共方法
        #endregion
        #endregion

        #region 操作
        #region 实现接口
        #region IActionSource
        /// <summary>
        /// 获取动作类型
        /// </summary>
        public ActionSourceType ActionType
        {
            get
            {
                return ActionSourceType.Window;
            }
        }
        /// <summary>
        /// 引动动作集
        /// 执行类别时为 类别名称
        /// </summary>
        /// <param name="cmd">动作类型.类型ID.动作ID     如果类型ID.动作ID缺失时，说明该引动没动作集</param>
        public void Execute(string cmd)
        {
            //目标对象是窗口时
            if (cmd.StartsWith("0,", StringComparison.OrdinalIgnoreCase))
            {
                // A command such as 0,显示,x splits into three fields; the second field selects the
                // case below.
                String[] arr = cmd.Split(',');
                // With fewer than three fields, as in 0,显示, nothing changes; a trailing comma, as
                // in 0,显示, followed by nothing, gives an empty third field, which the cases below
                // reject.
                if (arr.Length < 3)
                {
                    return;
                }
                // Any other label matches no case and has no effect.
                switch (arr[1])
                {
                    case "显示":
                        if (string.IsNullOrEmpty(arr[2]))
                        {
                            break;
                        }
                        // Show always selects the window, as hide always clears it.
                        this.IsSelected = true;
                        break;
                    case "隐藏":
                        if (string.IsNullOrEmpty(arr[2]))
                        {
                            break;
                        }
                        // Hide always clears the selection.
                        this.IsSelected = false;
                        break;
                }
            }
        }
        /// <summary>
        /// 判断是否可以继续执行，是否满足条件动作，当前任务是否继续执行
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public bool CanContinue(string cmd)
        {
            // Windows never stop a following action.
            return true;
        }
        #endregion
        #region IActionSource
        /// <summary>
        /// 获取当前实体的方法
        /// 不是动作
        /// </summary>
        /// <returns>key为类别，value为同类型方法集、对应动作编号、动作参数个数、动作参数类型</returns>
        public List<EMFunctionInfo> GetFunctions()
        {
            // A window offers no functions; each call returns a new empty list.
            return new List<EMFunctionInfo>();
        }
        #endregion
        #endregion
        #endregion
    }
}

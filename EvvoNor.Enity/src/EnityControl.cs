/*
 * Abstract base for entities placed on an editing canvas. It holds layout, visibility, grouping
 * and locking state, and most setters raise PropertyChanged so bound views follow edits. Every
 * control shares one static list, which ParentID, GetWin and GetWinName scan to resolve
 * containment by matching each PanelID to another entry's ID. A lookup only succeeds for entries
 * that have been added to that list. New entities get a fresh ID and drop position from
 * EnityInitByCreate, and copies get their fields from CloneOwn and then a new ID. Subclasses
 * supply cloning, counting and action-source functions through CreateFunc, CreateFunparms and
 * ActionSourceOperator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 所有工程实体对象的基类
    /// </summary>
    [Serializable]
    public abstract class EnityControl : EnityBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Set without raising PropertyChanged, as are _name, _windowID and _panelID, so bindings
        /// on ID, Name, WindowID or PanelID do not refresh when these change.
        /// </summary>
        private string _id;//画布中控件ID
        private string _name;//名称
        private string _controlDescribe;//控件描述
        private int _left;
        private int _fontSize;
        private int _top;
        private int _width;
        private int _height;
        private int _zIndex;//层叠深度
        private string _groupNumber;//成组编号
        private bool visibility;//是否显示
        private bool _IsSyn;//远端图控件是否跟随主页面显示

        private string _windowID;//所属窗体ID--以后可能会被去掉
        private string _panelID;//所属Panel的ID

        private bool _isLock;//是否锁定
        private string _code;//实体编码

        #region 工程实体控件集合管理

        /// <summary>
        /// One list shared by every instance and subclass in the process; ParentID, GetWin and
        /// GetWinName resolve PanelID links only against entries present here.
        /// </summary>
        private static List<EnityControl> _list;//集合管理

        /// <summary>
        /// 静态构造函数,初始化集合
        /// </summary>
        static EnityControl()
        {
            // Runs once before any static or instance member is used, so list and the containment
            // lookups never see a null list.
            init();

        }
        /// <summary>
        /// 初始化设备集合与全局变量集合
        /// </summary>
        private static void init()
        {
            _list = new List<EnityControl>();
        }
        /// <summary>
        /// 静态属性，工程实体对象集合。
        /// </summary>
        public static List<EnityControl> list
        {
            // Returns the shared instance itself, so callers add and remove entries directly and
            // every later lookup sees those changes.
            get { return _list; }
        }
        #endregion

        /// <summary>
        /// Excluded from Newtonsoft JSON output, so a deserialized control always starts with
        /// IsPaste false.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsPaste = false;

        public abstract EnityControl Clone();

        public abstract bool IsPanel { get; }
        /// <summary>
        /// 获取控件对应的工程实体名称
        /// </summary>
        public abstract string EnityName { get; }

        /// <summary>
        /// 添加工程实体对象
        /// </summary>
        /// <param name="enobj"></param>
        public abstract void EnityAdd(EnityControl enobj);
        /// <summary>
        /// 移除工程实体对象
        /// </summary>
        /// <param name="enobj"></param>
        public abstract void EnityRemove(EnityControl enobj);

        /// <summary>
        /// 获取当前工程下对象的数量
        /// </summary>
        /// <returns></returns>
        public abstract int EnityCount();
        /// <summary>
        /// 获取工程下所有的控件实体
        /// </summary>
        /// <returns></returns>
        public abstract List<EnityControl> EnityAll();
        /// <summary>
        /// 用于绘制时使用，为页面中控件的唯一标识
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// 工程实体的名称属性
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 工程实体控件描述属性
        /// </summary>
        public string ControlDescribe
        {
            get { return _controlDescribe; }
            set { _controlDescribe = value; OnPropertyChanged("ControlDescribe"); }
        }
        /// <summary>
        /// 左侧到画布的距离
        /// </summary>
        public int Left
        {
            get { return _left; }
            set { _left = value; OnPropertyChanged("Left"); }
        }
        /// <summary>
        /// 字体大小
        /// </summary>
        public int FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; OnPropertyChanged("FontSize"); }
        }
        /// <summary>
        /// 顶端到画布的距离
        /// </summary>
        public int Top
        {
            get { return _top; }
            set { _top = value; OnPropertyChanged("Top"); }
        }
        /// <summary>
        /// 宽度
        /// </summary>
        public int Width
        {
            get { return _width; }
            set { _width = value; OnPropertyChanged("Width"); }
        }
        /// <summary>
        /// 高度
        /// </summary>
        public int Height
        {
            get { return _height; }
            set { _height = value; OnPropertyChanged("Height"); }
        }
        /// <summary>
        /// 层叠深度
        /// </summary>
        public int ZIndex
        {
            get { return _zIndex; }
            set { _zIndex = value; OnPropertyChanged("ZIndex"); }
        }
        /// <summary>
        /// 成组编号
        /// </summary>
        public string GroupNumber
        {
            get { return _groupNumber; }
            set { _groupNumber = value; OnPropertyChanged("GroupNumber"); }
        }
        /// <summary>
        /// 控件是否在界面上显示
        /// </summary>
        public bool IsVisibility
        {
            get { return this.visibility; }
            set
            {
                this.visibility = value;
                OnPropertyChanged("IsVisibility");
            }
        }
        /// <summary>
        /// 远端图是否跟随主页面显示
        /// </summary>
        public bool isSyn
        {
            get { return _IsSyn; }
            set { _IsSyn = value; OnPropertyChanged("isSyn"); }
        }
        /// <summary>
        /// 所属窗体ID--以后可能会被去掉，用于兼容以前的旧数据
        /// </summary>
        public string WindowID
        {
            get { return _windowID; }
            set { _windowID = value; }
        }

        /// <summary>
        /// 控件所属ID（当前控件作用区域是哪个编辑器Panel）
        /// </summary>
        public string PanelID
        {
            get { return _panelID; }
            set { _panelID = value; }
        }

        /// <summary>
        /// 控件所属编辑器ID（编辑器的ParentD就是画面本体了。由于以前设计的失误，编辑器的ParentID属性只能是画面，因此现在要根据PanelID来获取PanelID所对应的对象来反查编辑器）
        /// </summary>
        public string ParentID
        {
            get
            {
                // An empty or null PanelID means the control sits directly on the page, so there
                // is no editor above it.
                if (this.PanelID!=null&&this.PanelID!="")
                {
                    // Looks for the panel this control sits in. If that panel has a PanelID whose
                    // entry is also registered, that entry's ID is the result. For example, a
                    // control with PanelID "p1", where p1 has PanelID "e1" and e1 is in the list,
                    // returns "e1".
                    foreach (EnityControl item in _list)
                    {
                        if (item.ID != null && item.ID == this.PanelID)
                        {
                            if (item.PanelID != null && item.PanelID != "")
                            {
                                foreach (EnityControl item1 in _list)
                                {
                                    if (item1.ID != null && item1.ID == item.PanelID)
                                    {
                                        return item1.ID;
                                    }
                                }
                            }
                            else
                                return null;
                        }
                    }
                    // Reached when PanelID matches no entry, or when the panel's own PanelID names
                    // an entry that is not registered.
                    return null;
                }
                else
                    return null;
            }
        }
        /// <summary>
        /// 控件是否被锁定
        /// </summary>
        public bool IsLock
        {
            get { return _isLock; }
            set { _isLock = value; OnPropertyChanged("IsLock"); }
        }

        /// <summary>
        /// 实体编码（子类作为动作源时可用只读的Code另行给出）
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; OnPropertyChanged("Code"); }
        }
        /// <summary>
        /// 字体名称
        /// </summary>
        public string FontFamily { get; set; }
        /// <summary>
        /// 最小宽度
        /// </summary>
        public int MinWidth { get; set; }
        /// <summary>
        /// 最大宽度
        /// </summary>
        public int MaxWidth { get; set; }
        /// <summary>
        /// 最小高度
        /// </summary>
        public int MinHeight { get; set; }
        /// <summary>
        /// 最大高度
        /// </summary>
        public int MaxHeight { get; set; }
        /// <summary>
        /// 所在布局网格的行
        /// </summary>
        public int Grid_Row { get; set; }
        /// <summary>
        /// 所在布局网格的列
        /// </summary>
        public int Grid_Col { get; set; }
        /// <summary>
        /// 容器中的布局元素（画面、网页等容器类控件的子控件）
        /// </summary>
        public ObservableCollection<EnityControl> LayoutElementObs { get; set; } = new ObservableCollection<EnityControl>();
        /// <summary>
        /// 控件的动作集，key为事件名称
        /// </summary>
        public Dictionary<string, ObservableCollection<EnityAction>> ActionDictionary { get; set; } = new Dictionary<string, ObservableCollection<EnityAction>>();
        /// <summary>
        /// 运行时各窗口是否最大化（key为窗口控件），不保存
        /// </summary>
        protected static Dictionary<EnityControl, bool> dicWindowMax = new Dictionary<EnityControl, bool>();

        /// <summary>
        /// 为新建实体分配工程内唯一的编码（类名加序号，如"EnityLable1"）
        /// </summary>
        public string CreateName()
        {
            // GetType() gives the runtime subclass name, so each concrete entity type gets its own
            // numbering sequence.
            return EvvoNor.DataProviders.Utility.CurrentApp.CreateCode(GetType().Name);
        }

        /// <summary>
        /// 拖入创建时初始化：新的ID，放在拖放位置
        /// </summary>
        public void EnityInitByCreate(double left, double top)
        {
            // The "N" format gives 32 hex digits with no hyphens.
            this.ID = Guid.NewGuid().ToString("N");
            // The casts truncate toward zero, so a drop at 12.7, 40.2 stores Left 12 and Top 40.
            // The assignment goes through the properties, so PropertyChanged fires for both.
            this.Left = (int)left;
            this.Top = (int)top;
        }

        /// <summary>
        /// 复制源实体的全部字段到当前实体（集合按引用共享），然后给当前实体新的ID。
        /// 源实体须与当前实体同类型。
        /// </summary>
        public void CloneOwn(EnityControl source)
        {
            // Walks from the source's runtime type up through every base class. DeclaredOnly makes
            // each level return only its own fields, so each field is copied once, including
            // private ones. FieldInfo.SetValue throws if this is not of the source's type or a
            // derived type. Static fields such as the shared list are not touched.
            for (Type type = source.GetType(); type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // 事件订阅不复制
                    if (!typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        // This is a shallow copy: LayoutElementObs, ActionDictionary and the other
                        // reference fields end up pointing at the same objects as in the source.
                        field.SetValue(this, field.GetValue(source));
                    }
                }
            }
            // Must come after the loop, because the loop also copied the source's _id. Without
            // this the copy would share its ID with the source, and the ID-based lookups would
            // confuse the two.
            this.ID = Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// 建立动作源函数：description为显示文本，name为函数编码
        /// </summary>
        protected EMFunctionInfo CreateFunc(string description, string name, EMParameter[] parameters = null)
        {
            // The name is the function code passed to the constructor, and the description is only
            // display text. A null parameters argument is passed on unchanged.
            return new EMFunctionInfo(name, parameters) { Description = description };
        }

        /// <summary>
        /// 建立函数参数：参数名与数据类型
        /// </summary>
        protected EMParameter CreateFunparms(string name, string dataType)
        {
            // The same string is passed as both of the first two constructor arguments.
            return new EMParameter(name, name, dataType);
        }

        /// <summary>
        /// 动作源的公共指令处理，格式与窗口指令相同："0,显示,x" 显示控件，"0,隐藏,x" 隐藏控件；
        /// 其它指令不处理。
        /// </summary>
        protected void ActionSourceOperator(string cmd)
        {
            // For "0,显示,x" the split gives ["0","显示","x"]: the length is 3, the first field is "0"
            // and the third is non-empty, so the control becomes visible. The third field's value
            // is not used beyond that check, and fields after the third are ignored. A null cmd
            // throws on Split.
            string[] arr = cmd.Split(',');
            if (arr.Length < 3 || arr[0] != "0" || string.IsNullOrEmpty(arr[2]))
            {
                return;
            }
            // Any verb other than 显示 or 隐藏 leaves visibility unchanged.
            switch (arr[1])
            {
                case "显示":
                    this.IsVisibility = true;
                    break;
                case "隐藏":
                    this.IsVisibility = false;
                    break;
            }
        }

        /// <summary>
        /// 获取控件作用区域的父级窗口名
        /// </summary>
        /// <returns></returns>
        public string GetWinName()
        {
            if (this is EnityWindow)
            {
                return (this as EnityWindow).Name;
            }
            EnityWindow win = null;
            string parentID = this.PanelID;
            // Walks up PanelID links until an EnityWindow is found. Each pass climbs at least one
            // level, so after as many passes as there are entries the chain has no window (missing
            // ID, null PanelID, or a cycle) and the result is null.
            for (int pass = 0; win == null && pass <= _list.Count; pass++)
            {
                // parentID can change partway through this scan, so a later entry in the same pass
                // may match the new value. One pass can therefore climb several levels when
                // parents come after their children in the list. In the worst case this costs
                // about (n+1)·n comparisons.
                foreach (EnityControl item in _list)
                {
                    if (item.ID != null && item.ID == parentID)
                    {
                        if (item is EnityWindow)
                        {
                            win = item as EnityWindow;
                        }
                        else
                        {
                            parentID = item.PanelID;
                        }
                    }
                }
            }

            // win is null here when no window was reached.
            return win == null ? null : win.Name;

        }
        /// <summary>
        /// 获取控件作用区域的父级窗口
        /// </summary>
        /// <returns></returns>
        public EnityWindow GetWin()
        {
            if (this is EnityWindow)
            {
                return (this as EnityWindow);
            }
            EnityWindow win = null;
            string parentID = this.PanelID;
            // Same walk as GetWinName; null when no window is reachable.
            for (int pass = 0; win == null && pass <= _list.Count; pass++)
            {
                // Each pass climbs one or more PanelID links, the same way as in GetWinName.
                foreach (EnityControl item in _list)
                {
                    if (item.ID != null && item.ID == parentID)
                    {
                        if (item is EnityWindow)
                        {
                            win = item as EnityWindow;
                        }
                        else
                        {
                            parentID = item.PanelID;
                        }
                    }
                }
            }
            return win;
        }
        #region 相关事件

        public bool IsWindow
        {
            get
            {
                // True for EnityWindow and any class derived from it.
                return (this is EnityWindow);
            }
        }

        /// <summary>
        /// INotifyPropertyChanged成员
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 响应属性修改，并修改控件属性值。
        /// </summary>
        /// <param name="propertyName">属性名</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName fills in the name only when it is omitted. The setters pass literal
            // names, which must match the property names exactly, including the lowercase "isSyn".
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}

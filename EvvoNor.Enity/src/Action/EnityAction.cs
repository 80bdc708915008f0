/*
 * Holds one event action as a bindable object. Every property setter stores its field and raises
 * PropertyChanged with the property's name, even when the value is unchanged. Actions form a tree
 * through Childrens and the back-reference ParentAction, and they carry the source both as a live
 * object (SourceObje) and as its code (SourceID). Json.NET skips SourceObje, ActionSourceObj and
 * ParentAction, so a deserialized action keeps its children but has no source object and no parent
 * links. Clone produces an independent tree for copying, and DataInit fills the process fields
 * from a window's data object.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Newtonsoft.Json;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 事件动作:控件事件触发时执行的一条动作。
    /// 由动作编辑窗口(EvvoNor.ActionView/EvvoNor.View)填写,由控件的GetActions按事件分组保存。
    /// </summary>
    [Serializable]
    public class EnityAction : INotifyPropertyChanged
    {
        private int _id;
        private object _sourceObje;//动作作用的源对象(控件、设备、标注...)
        private string _sourceID;//源对象编号
        private string _sourceVar;//取值变量
        private string _action;//动作(显示文本)
        private string _condition;//条件/函数名
        private string _parameter;//参数
        private bool _isCondition;//是否条件动作
        private ActionSourceType _actionType;//源类型
        private string _cmdID;//设备指令ID
        private string _actionID;//动作类别ID
        private string _actionName;//动作类别名称
        private string _operation;//操作
        private string _operationID;//操作ID
        private int _stepType;//循环步进方式
        private string _rightVal;//右值
        private string _ipAddress;//目标地址
        /// <summary>
        /// Both parameter collections start empty, so callers can add to them without null checks
        /// unless a setter or the constructor replaces them.
        /// </summary>
        private ObservableCollection<object> _valueParams = new ObservableCollection<object>();
        private ObservableCollection<ActionParam> _actionParams = new ObservableCollection<ActionParam>();
        private int _position;
        private int _count;
        private string _actionOrder;//顺序号
        /// <summary>
        /// Back-reference to the owning action; Clone re-points it in copied children.
        /// </summary>
        private EnityAction _parentAction;
        private ObservableCollection<EnityAction> _childrens = new ObservableCollection<EnityAction>();
        private ActionType _type;
        private string _actionKey;
        private string _actionDisplayName;
        private string _actionText;
        private string _actionDisplayFormattedNotation;
        private string _actionDisplayDefaultValue;
        private ActionDisplayType _actionDisplayValueType;
        private string _actionDescription;
        private string _actionKind;
        private string _actionProcessName;
        private string _actionArguments;
        private string _actionMarkName;

        public EnityAction()
        {
        }

        /// <summary>
        /// 控件提供的动作描述:源编号、条件、动作文本与参数表
        /// </summary>
        public EnityAction(string sourceID, string condition, string action, ObservableCollection<ActionParam> actionParams)
        {
            // Fields are set directly, so this constructor raises no PropertyChanged.
            this._sourceID = sourceID;
            this._condition = condition;
            this._action = action;
            if (actionParams != null)
            {
                // The caller's collection is kept by reference, not copied; a null argument keeps
                // the empty default.
                this._actionParams = actionParams;
            }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; OnPropertyChanged("ID"); }
        }

        /// <summary>
        /// 动作作用的源对象
        /// </summary>
        [JsonIgnore]
        public object SourceObje
        {
            get { return _sourceObje; }
            // Not serialized; after loading from JSON this is null and only SourceID remains to
            // identify the source.
            set { _sourceObje = value; OnPropertyChanged("SourceObje"); }
        }

        /// <summary>
        /// 源对象作为控件
        /// </summary>
        [JsonIgnore]
        public EnityControl ActionSourceObj
        {
            // Null when the source is not an EnityControl, such as a device or a marker, or when
            // no source is set.
            get { return _sourceObje as EnityControl; }
        }

        public string SourceID
        {
            get { return _sourceID; }
            set { _sourceID = value; OnPropertyChanged("SourceID"); }
        }

        public string SourceVar
        {
            get { return _sourceVar; }
            set { _sourceVar = value; OnPropertyChanged("SourceVar"); }
        }

        public string Action
        {
            get { return _action; }
            set { _action = value; OnPropertyChanged("Action"); }
        }

        public string Condition
        {
            get { return _condition; }
            set { _condition = value; OnPropertyChanged("Condition"); }
        }

        public string Parameter
        {
            get { return _parameter; }
            set { _parameter = value; OnPropertyChanged("Parameter"); }
        }

        public bool IsCondition
        {
            get { return _isCondition; }
            set { _isCondition = value; OnPropertyChanged("IsCondition"); }
        }

        public ActionSourceType ActionType
        {
            get { return _actionType; }
            set { _actionType = value; OnPropertyChanged("ActionType"); }
        }

        public string CmdID
        {
            get { return _cmdID; }
            set { _cmdID = value; OnPropertyChanged("CmdID"); }
        }

        public string ActionID
        {
            get { return _actionID; }
            set { _actionID = value; OnPropertyChanged("ActionID"); }
        }

        public string ActionName
        {
            get { return _actionName; }
            set { _actionName = value; OnPropertyChanged("ActionName"); }
        }

        public string Operation
        {
            get { return _operation; }
            set { _operation = value; OnPropertyChanged("Operation"); }
        }

        public string OperationID
        {
            get { return _operationID; }
            set { _operationID = value; OnPropertyChanged("OperationID"); }
        }

        public int StepType
        {
            get { return _stepType; }
            set { _stepType = value; OnPropertyChanged("StepType"); }
        }

        public string RightVal
        {
            get { return _rightVal; }
            set { _rightVal = value; OnPropertyChanged("RightVal"); }
        }

        public string IPAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; OnPropertyChanged("IPAddress"); }
        }

        public ObservableCollection<object> ValueParams
        {
            get { return _valueParams; }
            set { _valueParams = value; OnPropertyChanged("ValueParams"); }
        }

        public ObservableCollection<ActionParam> ActionParams
        {
            get { return _actionParams; }
            set { _actionParams = value; OnPropertyChanged("ActionParams"); }
        }

        /// <summary>
        /// The lower-case name is used both for the property and in the notification string, so
        /// bindings must use it exactly as written.
        /// </summary>
        public int position
        {
            get { return _position; }
            set { _position = value; OnPropertyChanged("position"); }
        }

        public int count
        {
            get { return _count; }
            set { _count = value; OnPropertyChanged("count"); }
        }

        public string ActionOrder
        {
            get { return _actionOrder; }
            set { _actionOrder = value; OnPropertyChanged("ActionOrder"); }
        }

        /// <summary>
        /// Ignored because Childrens is serialized and each child would point back to its parent,
        /// which Json.NET treats as a self-referencing loop under default settings.
        /// </summary>
        [JsonIgnore]
        public EnityAction ParentAction
        {
            get { return _parentAction; }
            set { _parentAction = value; OnPropertyChanged("ParentAction"); }
        }

        /// <summary>
        /// Clone sets each copied child's ParentAction to the copy; deserialization leaves it null.
        /// </summary>
        public ObservableCollection<EnityAction> Childrens
        {
            get { return _childrens; }
            set { _childrens = value; OnPropertyChanged("Childrens"); }
        }

        public ActionType Type
        {
            get { return _type; }
            set { _type = value; OnPropertyChanged("Type"); }
        }

        public string ActionKey
        {
            get { return _actionKey; }
            set { _actionKey = value; OnPropertyChanged("ActionKey"); }
        }

        public string ActionDisplayName
        {
            get { return _actionDisplayName; }
            set { _actionDisplayName = value; OnPropertyChanged("ActionDisplayName"); }
        }

        public string ActionText
        {
            get { return _actionText; }
            set { _actionText = value; OnPropertyChanged("ActionText"); }
        }

        public string ActionDisplayFormattedNotation
        {
            get { return _actionDisplayFormattedNotation; }
            set { _actionDisplayFormattedNotation = value; OnPropertyChanged("ActionDisplayFormattedNotation"); }
        }

        public string ActionDisplayDefaultValue
        {
            get { return _actionDisplayDefaultValue; }
            set { _actionDisplayDefaultValue = value; OnPropertyChanged("ActionDisplayDefaultValue"); }
        }

        public ActionDisplayType ActionDisplayValueType
        {
            get { return _actionDisplayValueType; }
            set { _actionDisplayValueType = value; OnPropertyChanged("ActionDisplayValueType"); }
        }

        public string ActionDescription
        {
            get { return _actionDescription; }
            set { _actionDescription = value; OnPropertyChanged("ActionDescription"); }
        }

        public string ActionKind
        {
            get { return _actionKind; }
            set { _actionKind = value; OnPropertyChanged("ActionKind"); }
        }

        public string ActionProcessName
        {
            get { return _actionProcessName; }
            set { _actionProcessName = value; OnPropertyChanged("ActionProcessName"); }
        }

        public string ActionArguments
        {
            get { return _actionArguments; }
            set { _actionArguments = value; OnPropertyChanged("ActionArguments"); }
        }

        public string ActionMarkName
        {
            get { return _actionMarkName; }
            set { _actionMarkName = value; OnPropertyChanged("ActionMarkName"); }
        }

        /// <summary>
        /// 由执行程序窗口的数据{GoName, Arguments, ProcessName}填写动作。
        /// 数据多为调用方程序集内的匿名类型,按属性名反射读取(dynamic绑定访问不到其他程序集的匿名类型)。
        /// </summary>
        public void DataInit(dynamic args)
        {
            // Cast to object so the property reads below go through reflection instead of dynamic
            // binding; args must not be null, since GetType is called on it.
            object data = args;
            // For example, new { GoName = "a", Arguments = 3, ProcessName = (string)null } gives
            // ActionProcessName "a", ActionArguments "3" and ActionMarkName null; each assignment
            // raises PropertyChanged.
            this.ActionProcessName = GetArgument(data, "GoName");
            this.ActionArguments = GetArgument(data, "Arguments");
            this.ActionMarkName = GetArgument(data, "ProcessName");
        }

        private static string GetArgument(object data, string name)
        {
            // Looks up a public instance property by exact name on the runtime type. A missing
            // property or a null value yields null; any other value goes through ToString.
            System.Reflection.PropertyInfo property = data.GetType().GetProperty(name);
            object value = property == null ? null : property.GetValue(data);
            return value == null ? null : value.ToString();
        }

        /// <summary>
        /// 复制动作,子动作一并复制,源对象引用保持不变
        /// </summary>
        public EnityAction Clone()
        {
            // MemberwiseClone copies every field, including event delegates and references, so the
            // steps below detach handlers and rebuild the collections that must not be shared.
            EnityAction action = (EnityAction)this.MemberwiseClone();
            // Clearing the events keeps subscribers of the original from being notified of changes
            // made to the copy.
            action.PropertyChanged = null;
            action.OrderChanged = null;
            action.MsgChanged = null;
            // A new collection holding the same item references; the objects in ValueParams stay
            // shared with the original.
            action._valueParams = new ObservableCollection<object>(this._valueParams);
            action._actionParams = new ObservableCollection<ActionParam>();
            // Parameters are copied one by one through ActionParam.Clone, so editing a copied
            // parameter leaves the original untouched.
            foreach (ActionParam p in this._actionParams)
            {
                action._actionParams.Add(p.Clone());
            }
            action._childrens = new ObservableCollection<EnityAction>();
            // Children are cloned recursively and re-parented to the copy, while the copy itself
            // keeps the original's ParentAction and SourceObje references. For example, cloning A
            // with child B yields A', whose child B' has ParentAction A'.
            foreach (EnityAction child in this._childrens)
            {
                EnityAction c = child.Clone();
                c._parentAction = action;
                action._childrens.Add(c);
            }
            return action;
        }

        #region 相关事件

        /// <summary>
        /// 顺序号修改事件
        /// </summary>
        public event EventHandler OrderChanged;
        /// <summary>
        /// 动作信息修改事件
        /// </summary>
        public event EventHandler MsgChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name string must match the property name exactly for WPF bindings to refresh.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}

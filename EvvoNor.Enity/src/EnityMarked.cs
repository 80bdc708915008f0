using EvvoNor.Contract;
using EvvoNor.Runtime;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvvoNor.Enity
{

    /// <summary>
    /// 全局节点管理
    /// </summary>
    public class EnityMarked : IActionSource
    {
        #region 固定数据 
        /// <summary>
        /// 启动流程
        /// </summary>
        public const string StartFlow = "StartLayoutFlow";
        /// <summary>
        /// 停止流程
        /// </summary>
        public const string StopFlow = "StopLayoutFlow";
        /// <summary>
        /// 唤醒
        /// </summary>
        public const string WakeUp = "WakeUp";
        /// <summary>
        /// 执行业务
        /// </summary>
        public const string ExecProcess = "ExecProcess";
        /// <summary>
        /// 保存状态
        /// </summary>
        public const string SavePlan = "SavePlan";
        /// <summary>
        /// 反馈接力
        /// </summary>
        public const string FeedBackSave = "FeedBackSave";
        /// <summary>
        /// 循环
        /// </summary>
        public const string LoopStep = "LoopStep";
        /// <summary>
        /// 其他程序动作
        /// </summary>
        public const string ApplicationAction = "ApplicationAction";
        /// <summary>
        /// 控制SmartScreen窗口
        /// </summary>
        public const string SmartScreenControl = "SmartScreenControl";
        #endregion  

        private static System.Collections.ObjectModel.ObservableCollection<EnityMarked> _all = new System.Collections.ObjectModel.ObservableCollection<EnityMarked>();
        public static System.Collections.ObjectModel.ObservableCollection<EnityMarked> All
        {
            get { return _all; }
        }
        private string _id;
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public EnityMarked()
        {

        }
        /// <summary>
        /// 节点默认代码
        /// </summary>
        private string _code;
        /// <summary>
        /// Read-only and never assigned here, so it is null for every instance.
        /// </summary>
        public string Code
        {
            get { return _code; }
        }

        public string Name { get; set; }
        /// <summary>
        /// 简称；为空串时显示 Name
        /// </summary>
        public string ShortName { get; set; }
        /// <summary>
        /// 标注的界面类型
        /// </summary>
        public UIType MarkerType { get; set; }
        /// <summary>
        /// 标注的属性值（如所调用的应用）
        /// </summary>
        public object AttributeValue { get; set; }
        /// <summary>
        /// 标注关联的控件及其属性名
        /// </summary>
        [JsonIgnore]
        public object Control { get; set; }
        public string Property { get; set; }
        /// <summary>
        /// 执行业务动作的源类型与名称
        /// </summary>
        public static readonly ActionSourceType ActionProcess = ActionSourceType.Marked;
        public static readonly string ActionProcessName = "执行业务";
        public ActionSourceType ActionType { get; } = ActionSourceType.Marked;
        /// <summary>
        /// Offers no callable functions: this returns a new empty list.
        /// </summary>
        public List<EMFunctionInfo> GetFunctions() { return new List<EMFunctionInfo>(); }
    }
}

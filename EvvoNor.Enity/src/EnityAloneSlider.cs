/*
 * Describes a grid-style slider control. Each instance holds its orientation, value range and
 * start value, images, margins, colour and a variable name, and a static All collection registers
 * every instance of the type. The EnityControl overrides work on that shared collection, and Init
 * swaps it. CreateEnity fills in the defaults an instance needs, including its action list.
 * GetActions exposes the slide-event list, and GetFunctions lists the one value-setting function
 * the control accepts.
 */
using System.Windows;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 控件配置--滑块控件_格子
    /// </summary>
    public class EnityAloneSlider : EnityControl, IActionSource, IEventTrigger
    {
        /// <summary>
        /// Shared registry for this type: EnityAdd casts and appends, EnityRemove drops the first
        /// match, and Init replaces the reference itself.
        /// </summary>
        public static ObservableCollection<EnityAloneSlider> All = new ObservableCollection<EnityAloneSlider>();
        /// <summary>
        /// 滑块方向
        /// </summary>
        private Orientation orientation;
        /// <summary>
        /// 初始值
        /// </summary>
        private int initValue;
        /// <summary>
        /// 最大值
        /// </summary>
        private int maxValue;
        /// <summary>
        /// 最小值
        /// </summary>
        private int minValue;
        /// <summary>
        /// 滑块背景
        /// </summary>
        private string bgImage;
        /// <summary>
        /// 是否绑定音量
        /// </summary>
        private bool isHexad;
        /// <summary>
        /// 变量
        /// </summary>
        private string variable;
        /// <summary>
        /// 滑块Margin
        /// </summary>
        private string sliderMargin;
        /// <summary>
        /// 背景Margin
        /// </summary>
        private string backgroundMargin;
        /// <summary>
        /// 背景色
        /// </summary>
        private string backgroundColor;
        /// <summary>
        /// 滑块图片
        /// </summary>
        private string sliderIcon; 
        /// <summary>
        /// 事件触发频率
        /// </summary>
        private double frequency;

        /// <summary>
        /// Only CreateEnity initializes this. An instance made with new directly keeps null here
        /// until the setter runs, and GetActions then maps the slide event to null.
        /// </summary>
        private ObservableCollection<EnityAction> moveActionList;
        #region 实体对象管理
        public override void EnityAdd(EnityControl enobj)
        {
            // Throws InvalidCastException if enobj is not an EnityAloneSlider; the same instance
            // can be added more than once.
            All.Add((EnityAloneSlider)enobj);
        }

        public override void EnityRemove(EnityControl enobj)
        {
            All.Remove((EnityAloneSlider)enobj);
        }

        /// <summary>
        /// 事件初始化
        /// </summary>
        public static void Init(ObservableCollection<EnityAloneSlider> list)
        {
            // Installs the caller's collection itself, not a copy, so both sides see later
            // changes.
            All = list;
        }

        public override int EnityCount()
        {
            return All.Count;
        }

        public override List<EnityControl> EnityAll()
        {
            // New list on each call: a snapshot of All upcast to EnityControl.
            List<EnityControl> items = new List<EnityControl>();
            foreach (EnityAloneSlider item in All)
            {
                items.Add(item);
            }
            return items;
        }
        #endregion

        /// <summary>
        /// 创建控件对象
        /// </summary>
        /// <returns></returns>
        public static EnityAloneSlider CreateEnity(double left, double top, string WinID)
        {
            // Left and Top are truncated toward zero by the casts, e.g. 50.9 gives 50; the control
            // starts at 100 by 130.
            EnityAloneSlider eneity = new EnityAloneSlider
            {
                Left = (int)left,
                Top = (int)top,
                Width = 100,
                Height = 130,
                WindowID = WinID
            };
            eneity.FontSize = Projects.AresDefaultFontSize;
            // The defaults form the range 0 to 100 starting at 0. Nothing in this class keeps
            // MinValue ≤ InitValue ≤ MaxValue afterwards, so any later change must keep that order
            // itself.
            eneity.InitValue = 0;
            eneity.MaxValue = 100;
            eneity.MinValue = 0;
            eneity.Orientation = Orientation.Horizontal;
            // Relative image paths; the escaped backslash puts a single backslash separator in
            // each string.
            eneity.SliderIcon = "Widget\\滑块控件格子_滑块图标.png";
            eneity.BgImage = "Widget\\滑块控件格子_背景图标.png";
            eneity.IsHexad = true;
            // Each hole holds the int literal 0, so the interpolated string is 0,0,0,0 for both
            // margins.
            eneity.SliderMargin = $"{0},{0},{0},{0}";
            eneity.BackgroundMargin = $"{0},{0},{0},{0}";
            // A #AARRGGBB colour string with alpha 00, so the background starts fully transparent.
            eneity.BackgroundColor = "#00000000";
            // A fresh empty list for each instance, so sliders never share their action lists.
            eneity.MoveActionList = new ObservableCollection<EnityAction>();
            return eneity;
        }

        public Orientation Orientation
        {
            get { return orientation; }
            set { orientation = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The InitValue, MaxValue and MinValue setters raise no change notification, so views
        /// bound to them are not updated when a value changes after binding.
        /// </summary>
        public int InitValue
        {
            get { return initValue; }
            set { initValue = value; }
        }

        public int MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        public int MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        /// <summary>
        /// 滑块背景
        /// </summary>
        public string BgImage
        {
            get { return bgImage; }
            set { bgImage = value; OnPropertyChanged(); }
        }

        public bool IsHexad
        {
            get { return isHexad; }
            set { isHexad = value; OnPropertyChanged(); }
        }

        public string SliderMargin
        {
            get { return sliderMargin; }
            set { sliderMargin = value; OnPropertyChanged(); }
        }

        public string BackgroundMargin
        {
            get { return backgroundMargin; }
            set { backgroundMargin = value; OnPropertyChanged(); }
        }

        public string BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; OnPropertyChanged(); }
        }

        public string SliderIcon
        {
            get { return sliderIcon; }
            set { sliderIcon = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 是否面板控件
        /// </summary>
        public override bool IsPanel
        {
            get { return true; }
        }

        /// <summary>
        /// 变量
        /// </summary>
        public string Variable
        {
            get { return variable; }
            set { variable = value; OnPropertyChanged(); }
        }

        public override string EnityName
        {
            get { return typeof(EnityAloneSlider).Name; }
        }

        /// <summary>
        /// Stored without a change notification, unlike most properties here.
        /// </summary>
        public double Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }

        public string Code
        {
            // Fixed per type, with no setter.
            get { return DdType.一体机话筒音量; }
        }

        public ActionSourceType ActionType
        {
            get { return ActionSourceType.AloneSlider; }
        }

        public ObservableCollection<EnityAction> MoveActionList
        {
            get { return moveActionList; }
            set { moveActionList = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// 获取支持的动作列表
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            // A new dictionary on each call that wraps the same MoveActionList instance, so edits
            // made through it reach this control.
            return new Dictionary<string, ObservableCollection<EnityAction>>() {
                { "滑动事件", MoveActionList }
            };
        }
        /// <summary>
        /// 克隆对象
        /// </summary>
        /// <returns></returns>
        public override EnityControl Clone()
        {
            return null;
        }
        public List<EMFunctionInfo> GetFunctions()
        {
            List<EMFunctionInfo> functions = new List<EMFunctionInfo>();
            // The single callable function takes one parameter, value; the descriptor states no
            // type or range for it.
            functions.Add(new EMFunctionInfo
            {
                Name = "SetControlValue100",
                Description = "设置滑块控件格子控件的值",
                Params = new List<EMValueInfo> { 
                    new EMValueInfo() {
                        Name = "value",
                        Description = "需要设置的值"
                    }
                }
            });
            return functions;
        }
    }
}

/*
 * Describes a video channel control placed in a window. It holds a device code, a cast group,
 * preview and playback addresses, a decoder field, a comma-separated channel list, and three
 * action lists for echo, drop and click. All is a static collection refilled by Init. Several
 * setters raise OnPropertyChanged for UI binding, while DevCode, Encoder, BackgroundStr and Chn
 * change without notification. CreateEnity builds a channel that is shown by default and has a
 * generated code and name; Clone copies its settings but not those two.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows.Media;
using EvvoNor.DataProviders;
using Newtonsoft.Json;

namespace EvvoNor.Enity
{
    [Serializable]
    public class EnityDisplay : EnityControl,IEventTrigger
    {
        public static ObservableCollection<EnityDisplay> All = new ObservableCollection<EnityDisplay>();
        /// <summary>
        /// Clears and refills the shared All collection in place, so anything bound to All sees the
        /// new items.
        /// </summary>
        public static void Init(ObservableCollection<EnityDisplay> list)
        {
            All.Clear();
            foreach (EnityBase enbase in list)
            {
                EnityDisplay.All.Add(enbase as EnityDisplay);
            }
        }
        private string _devCode = "1";
        public string DevCode
        {
            get { return _devCode; }
            set
            {
                _devCode = value;
            }
        }
        private string _castGroup = "";
        public string CastGroup
        {
            get { return _castGroup; }
            set
            {
                _castGroup = value;
                OnPropertyChanged("CastGroup");
            }
        }

        /// <summary>
        /// Newtonsoft skips this brush, so it is not stored with the channel and each new instance
        /// starts from the white default set here.
        /// </summary>
        [JsonIgnore]
        Brush _background = new SolidColorBrush(Brushes.White.Color);
        [JsonIgnore]
        public Brush Background
        {
            get { return _background; }
            set
            {
                _background = value;
                OnPropertyChanged("Background");
            }
        }
        private bool _defaultShow = false;

        public bool DefaultShow
        {
            get { return _defaultShow; }
            set
            {
                _defaultShow = value;
                OnPropertyChanged("DefaultShow");
            }
        }

        private string _rtsp = "";
        /// <summary>
        /// 预览地址
        /// </summary>
        public string Rtsp
        {
            get { return _rtsp; }
            set { _rtsp = value; OnPropertyChanged("Rtsp"); }
        }

        /// <summary>
        /// 新建视频通道的默认播放地址；程序启动时可由配置改写（例如指向本机）
        /// </summary>
        public static string DefaultMainUrl { get; set; } = "ws://192.168.18.5:10026";
        /// <summary>
        /// Read from DefaultMainUrl when each instance is created, so changing DefaultMainUrl later
        /// affects only channels created afterwards. Clone then overwrites it with the source's
        /// value.
        /// </summary>
        private string _mainUrl = DefaultMainUrl;
        /// <summary>
        /// 播放地址
        /// </summary>
        public string MainUrl
        {
            get { return _mainUrl; }
            set { _mainUrl = value; OnPropertyChanged("MainUrl"); }
        }
        private string _encoder = "";
        /// <summary>
        /// 解码器
        /// </summary>
        public string Encoder
        {
            get { return _encoder; }
            set { _encoder = value; }
        }
        private string _backgroundStr = "";
        public string BackgroundStr
        {
            get { return _backgroundStr; }
            set { _backgroundStr = value; }
        }
        public override bool IsPanel
        {
            get { return true; }
        }
        public override string EnityName
        {
            get { return "视频通道"; }
        }
        /// <summary>
        /// 通道，多个用,分割
        /// </summary>
        public string Chn { get; set; }
        /// <summary>
        /// Copies position, size, addresses, group, decoder, background string, visibility, window
        /// and channels. Code, Name, the Background brush and the three action lists are not set,
        /// so the copy gets fresh empty action lists, a white brush and whatever code the base
        /// class gives it.
        /// </summary>
        public override EnityControl Clone()
        {
            EnityDisplay ed = new EnityDisplay();
            ed.Left = Left;
            ed.Top = Top;
            ed.Width = Width;
            ed.Height = Height;
            ed.ZIndex = ZIndex;
            ed.DevCode = DevCode;
            ed.Rtsp = Rtsp;
            ed.MainUrl = MainUrl;
            ed.CastGroup = CastGroup;
            ed.Encoder = Encoder;
            ed.BackgroundStr = BackgroundStr;
            ed.DefaultShow = DefaultShow;
            ed.WindowID = WindowID;
            ed.Chn = Chn;
            return ed;
        }
        public override void EnityAdd(EnityControl enobj)
        {
        }
        /// <summary>
        /// No children: the count is 0, the list is null, and add and remove are ignored.
        /// </summary>
        public override List<EnityControl> EnityAll()
        {
            return null;

        }
        public override int EnityCount()
        {
            return 0;
        }
        public override void EnityRemove(EnityControl enobj)
        {
        }

        //声明事件
        private ObservableCollection<EnityAction> _echoAction = new ObservableCollection<EnityAction>();
        /// <summary>
        /// 回显
        /// </summary>
        public ObservableCollection<EnityAction> EchoAction
        {
            get { return _echoAction; }
            set { _echoAction = value; }
        }

        private ObservableCollection<EnityAction> _dropedAction = new ObservableCollection<EnityAction>();
        /// <summary>
        /// 拖入
        /// </summary>
        public ObservableCollection<EnityAction> DropedAction
        {
            get { return _dropedAction; }
            set { _dropedAction = value; }
        }
        private ObservableCollection<EnityAction> _clickAction = new ObservableCollection<EnityAction>();
        /// <summary>
        /// 点击时
        /// </summary>
        public ObservableCollection<EnityAction> ClickAction
        {
            get { return _clickAction; }
            set { _clickAction = value; }
        }
        /// <summary>
        /// Returns a new, empty dictionary on each call, so the channel's own action lists are not
        /// offered through it.
        /// </summary>
        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            Dictionary<string, ObservableCollection<EnityAction>> diclist = new Dictionary<string, ObservableCollection<EnityAction>>();

            return diclist;
        }
        /// <summary>
        /// 通过选择板块配置
        /// </summary>
        public static EnityDisplay CreateEnity(double left, double top, string WinID)
        {
            // As in the other factories, the coordinates are truncated toward zero.
            EnityDisplay ed = new EnityDisplay() { Left = (int)left, Top = (int)top, WindowID = WinID };
            // Only this factory turns DefaultShow on. A bare new EnityDisplay starts with false,
            // and Clone copies whatever the source has.
            ed.DefaultShow = true;
            //设置
            ed.Code = Utility.CurrentApp.CreateCode("EnityDisplay");
            ed.Name = Utility.CurrentApp.CreateName("视频预览");
            return ed;
        }
    }
}

/*
 * Describes the multi-screen video-wall control. Each instance stores output resolution, grid
 * size, audio output settings, viewport, layout options, bound devices and a settable Code, and a
 * static All collection registers every instance. The EnityControl overrides and Init manage that
 * shared collection. CreateEnity builds an instance at a 192 by 108 default size, and GetActions
 * reports no events. GetFunctions returns the catalogue of wall operations, covering cropping,
 * merging, splitting, per-window audio, zoom, nesting, stacking order and main-window selection,
 * each with parameter descriptions that set their text formats.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 控件配置--多屏控件
    /// </summary>
    [Serializable]
    public class EnityBigScreen : EnityControl, IActionSource
    {
        /// <summary>
        /// Each constant's value equals its identifier, so callers can compare against the constant
        /// instead of repeating the literal.
        /// </summary>
        public const string StartPrevLoad = "StartPrevLoad";
        public const string ApplyPrevLoad = "ApplyPrevLoad";
        public const string CancelPrevLoad = "CancelPrevLoad";
        /// <summary>
        /// Static, so serializing an instance leaves it out. It is shared by all instances and
        /// replaced by Init.
        /// </summary>
        public static ObservableCollection<EnityBigScreen> All = new ObservableCollection<EnityBigScreen>();

        /// <summary>
        /// 视频音频模式
        /// </summary>
        private AudioMode audioOutMode;

        /// <summary>
        /// 音频输出节点 0无 分组id
        /// </summary>
        private int audioOutNodeIndex;

        /// <summary>
        /// 分辨率宽
        /// </summary>
        private int dWidth;

        /// <summary>
        /// 分辨率高
        /// </summary>
        private int dHeight;

        /// <summary>
        /// 列数
        /// </summary>
        private int colNumber;

        /// <summary>
        /// 行数
        /// </summary>
        private int rowNumber;

        /// <summary>
        ///  是否使用音频
        /// </summary>
        private bool enableAudio;

        /// <summary>
        /// 外放音频协议
        /// </summary>
        private string fixAudioEncoder;

        /// <summary>
        /// 拼接墙绑定组
        /// </summary>
        private string castGroup;

        /// <summary>
        /// Backing field for Code. The address book and slider return a fixed Code, but this one is
        /// set per instance.
        /// </summary>
        private string code;

        /// <summary>
        /// 使用大图层动态布局
        /// </summary>
        private bool useLayerLayout;

        /// <summary>
        /// 所属品牌
        /// </summary>
        private string brand;

        /// <summary>
        /// 最大窗口数量
        /// </summary>
        private int maxWindowCount;

        /// <summary>
        /// IP绑定地址
        /// </summary>
        private string ip;

        /// <summary>
        /// 启用电子放大
        /// </summary>
        private bool enableZoom;

        /// <summary>
        /// 显存帧数
        /// </summary>
        private int frame = 3;

        /// <summary>
        /// 拼接墙功能启用
        /// </summary>
        private int uhdWall = 0;

        /// <summary>
        /// 视窗左边
        /// </summary>
        private int viewLeft = 0;

        /// <summary>
        /// 视窗顶部
        /// </summary>
        private int viewTop = 0;

        /// <summary>
        /// 背景色
        /// </summary>
        private string background;

        /// <summary>
        /// 使用均等布局
        /// </summary>
        private bool equalLayout;

        /// <summary>
        /// 限制最大开窗数
        /// </summary>
        private int decMaxWinCount;

        /// <summary>
        /// A public field rather than a property, so assigning a new list raises no change
        /// notification. It starts as an empty list on construction.
        /// </summary>
        public List<EnityBigScreenItem> BindList = new List<EnityBigScreenItem>() { };

        /// <summary>
        /// 自定义布局
        /// </summary>
        private CustomLayout customLayout;

        /// <summary>
        /// 布局中各格子绑定的视频设备
        /// </summary>
        private List<VideoDevice> vDeviceList = new List<VideoDevice>();

        #region 实体对象管理
        public override void EnityAdd(EnityControl enobj)
        {
            // Throws InvalidCastException for any other control type; duplicates are not checked.
            All.Add((EnityBigScreen)enobj);
        }

        public override void EnityRemove(EnityControl enobj)
        {
            // Silent when the instance is not registered; with duplicates only the first
            // occurrence is removed.
            All.Remove((EnityBigScreen)enobj);
        }

        public override int EnityCount()
        {
            // Counts whichever collection Init last installed.
            return All.Count;
        }

        public override List<EnityControl> EnityAll()
        {
            // Snapshot copy: later changes to All don't show in the returned list.
            List<EnityControl> items = new List<EnityControl>();
            foreach (EnityBigScreen item in All)
            {
                items.Add(item);
            }
            return items;
        }
        #endregion

        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            // A new empty dictionary on each call, so this control offers no event keys even
            // though it implements IActionSource.
            return new Dictionary<string, ObservableCollection<EnityAction>>();
        }

        /// <summary>
        /// 事件初始化
        /// </summary>
        /// <param name="list"></param>
        public static void Init(ObservableCollection<EnityBigScreen> list)
        {
            // Takes over the caller's collection by reference; a null here makes the instance-side
            // overrides throw.
            All = list;
        }

        public AudioMode AudioOutMode
        {
            get { return audioOutMode; }
            set { audioOutMode = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Per the field note, 0 means no audio output and any other value is a group id.
        /// </summary>
        public int AudioOutNodeIndex
        {
            get { return audioOutNodeIndex; }
            set { audioOutNodeIndex = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// DWidht and DHeight hold the resolution in dWidth and dHeight; neither setter checks for
        /// zero or negative values.
        /// </summary>
        public int DWidht
        {
            get { return dWidth; }
            set { dWidth = value; OnPropertyChanged(); }
        }

        public int DHeight
        {
            get { return dHeight; }
            set { dHeight = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// ColNumber and RowNumber set the grid; nothing here checks them against each other or
        /// against zero.
        /// </summary>
        public int ColNumber
        {
            get { return colNumber; }
            set { colNumber = value; OnPropertyChanged(); }
        }

        public int RowNumber
        {
            get { return rowNumber; }
            set { rowNumber = value; OnPropertyChanged(); }
        }

        public bool EnableAudio
        {
            get { return enableAudio; }
            set { enableAudio = value; OnPropertyChanged(); }
        }

        public string FixAudioEncoder
        {
            get { return fixAudioEncoder; }
            set { fixAudioEncoder = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 所属品牌
        /// </summary>
        public string Brand
        {
            get { return brand; }
            set { brand = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 多屏编码，由属性面板设置
        /// </summary>
        public string Code
        {
            // Set from the property panel per its summary, and it raises a change notification
            // like most setters here.
            get { return code; }
            set { code = value; OnPropertyChanged(); }
        }

        public ActionSourceType ActionType
        {
            get { return ActionSourceType.BigScreen; }
        }

        /// <summary>
        /// 启用电子放大
        /// </summary>
        public bool EnableZoom
        {
            get { return enableZoom; }
            set { enableZoom = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// IP绑定地址
        /// </summary>
        public string IP
        {
            get { return ip; }
            set { ip = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 是否面板控件
        /// </summary>
        public override bool IsPanel
        {
            get { return true; }
        }

        public override string EnityName
        {
            get { return typeof(EnityBigScreen).Name; }
        }

        /// <summary>
        /// 显存帧数
        /// </summary>
        public int Frame
        {
            // This setter raises no change notification; the field starts at 3.
            get { return frame; }
            set { frame = value; }
        }

        /// <summary>
        /// 拼接墙绑定组
        /// </summary>
        public string CastGroup
        {
            get { return castGroup; }
            set { castGroup = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 拼接墙功能启用
        /// </summary>
        public bool UHDWall
        {
            // The field stores 1 or 0. The getter treats only 1 as true, so any other stored
            // value, e.g. 2, reads as false, and the setter always writes back 1 or 0.
            get { return uhdWall == 1; }
            set { uhdWall = value ? 1 : 0; OnPropertyChanged(); }
        }

        /// <summary>
        /// 视窗左边
        /// </summary>
        public int ViewLeft
        {
            get { return viewLeft; }
            set { viewLeft = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 视窗顶部
        /// </summary>
        public int ViewTop
        {
            get { return viewTop; }
            set { viewTop = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 视窗宽度
        /// </summary>
        public int ViewWidth { get; set; }

        /// <summary>
        /// 视窗高度
        /// </summary>
        public int ViewHeight { get; set; }

        /// <summary>
        /// 背景色
        /// </summary>
        public string Background
        {
            get { return background; }
            set { background = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 使用均等布局
        /// </summary>
        public bool useEqualLayout
        {
            // Lower-case name; it reads and writes equalLayout.
            get { return equalLayout; }
            set { equalLayout = value; OnPropertyChanged(); }
        }

        public int DecMaxWinCount
        {
            // Stored as given; nothing here relates it to the grid size or to the max window count
            // field.
            get { return decMaxWinCount; }
            set { decMaxWinCount = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 自定义布局，由布局编辑器保存
        /// </summary>
        public CustomLayout CustomLayout
        {
            get { return customLayout; }
            set { customLayout = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 布局中各格子绑定的视频设备
        /// </summary>
        public List<VideoDevice> VDeviceList
        {
            // Returns the stored list itself, so changes made through it are not announced; only
            // replacing the whole list raises OnPropertyChanged.
            get { return vDeviceList; }
            set { vDeviceList = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 创建控件对象
        /// </summary>
        /// <returns></returns>
        public static EnityBigScreen CreateEnity(double left, double top, string WinID)
        {
            // The casts truncate Left and Top toward zero; the default size is 192 by 108.
            EnityBigScreen eneity = new EnityBigScreen
            {
                Left = (int)left,
                Top = (int)top,
                Width = 192,
                Height = 108,
                WindowID = WinID
            };
            // EnityInitByCreate receives the original double coordinates, not the truncated Left
            // and Top. FontSize is set after it, so that value stands even if the call sets a font
            // size.
            eneity.EnityInitByCreate(left, top);
            eneity.FontSize = Projects.AresDefaultFontSize;
            return eneity;
        }

        public override EnityControl Clone()
        {
            return null;
        }

        public List<EMFunctionInfo> GetFunctions()
        {
            // New list on each call, so callers can change it without affecting later results.
            List<EMFunctionInfo> functions = new List<EMFunctionInfo>();
            functions.Add(new EMFunctionInfo
            {
                Name = "SetCropping",
                Description = "裁剪",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        // Cells are row,col pairs separated by semicolons; per the description,
                        // the sample 0,3;0,4 names row 0 columns 3 and 4.
                        Name = "Clip",
                        Description = "(ST) 行列号以“,”隔开示例:0,3;0,4"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "SetMerge",
                Description = "合并",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        Name = "ScreenArry",
                        Description = "(ST) 合并屏幕，行列号以“,”隔开示例:0,3;0,4"
                    }
                }
            });
            // SetMergeAll and SetSplitAll take no parameters and act on the whole wall, per their
            // descriptions.
            functions.Add(new EMFunctionInfo
            {
                Name = "SetMergeAll",
                Description = "合并全部",
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "SetSplit",
                Description = "拆分",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        Name = "ScreenArry",
                        Description = "(ST) 行列号以“,”隔开示例:0,3;0,4"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "SetSplitAll",
                Description = "拆分全部",
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "SetWindowLayout",
                Description = "窗口布局",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        // A window marker 0, 1, 2 and so on, or a window id, per the description.
                        Name = "windowIndex",
                        Description = "(ST) 窗口标记：0、1、2、3、... <windowId>"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "SetWindowMute",
                Description = "窗口音频静音",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        // Several ids may be given separated by semicolons, with -1 meaning all
                        // channels; SetWindowUnMute and both volume entries use the same format.
                        Name = "WindowID",
                        Description = "多屏窗口id，多个以;隔开，全通道关闭为-1"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "SetWindowUnMute",
                Description = "窗口音频打开",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        Name = "WindowID",
                        Description = "多屏窗口id，多个以;隔开，全通道关闭为-1"
                    }
                }
            });
            // SetInputVolume and SetOutputVolume take the same three parameters. Aptitude false
            // means the passed Volume is used, and true means the resource's own volume.
            functions.Add(new EMFunctionInfo
            {
                Name = "SetInputVolume",
                Description = "窗口音量增大",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        Name = "WindowID",
                        Description = "多屏窗口id，多个以;隔开，全通道关闭为-1"
                    },
                    new EMValueInfo(){
                        Name = "Volume",
                        Description = "音量最大值"
                    },
                    new EMValueInfo(){
                        Name = "Aptitude",
                        Description = "是否使用该资源自身的音量，默认为false使用传入值"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "SetOutputVolume",
                Description = "窗口音量增大",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        Name = "WindowID",
                        Description = "多屏窗口id，多个以;隔开，全通道关闭为-1"
                    },
                    new EMValueInfo(){
                        Name = "Volume",
                        Description = "音量最大值"
                    },
                    new EMValueInfo(){
                        Name = "Aptitude",
                        Description = "是否使用该资源自身的音量，默认为false使用传入值"
                    }
                }
            });
            // ZoomWindow takes a rectangle by its edges, while ShapeWindow below takes origin and
            // size. For example, left 10 and right 110 cover the same span as x 10 with width 100.
            functions.Add(new EMFunctionInfo
            {
                Name = "ZoomWindow",
                Description = "窗口电子放大",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        Name = "WindowID",
                        Description = "多屏窗口id"
                    },
                    new EMValueInfo(){
                        Name = "left",
                        Description = "窗口左边"
                    },
                    new EMValueInfo(){
                        Name = "top",
                        Description = "窗口上边"
                    },
                    new EMValueInfo(){
                        Name = "right",
                        Description = "窗口右边"
                    },
                    new EMValueInfo(){
                        Name = "bottom",
                        Description = "窗口下边"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "ShapeWindow",
                Description = "窗口一键嵌套布局",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        Name = "WindowID",
                        Description = "多屏窗口id"
                    },
                    new EMValueInfo(){
                        Name = "x",
                        Description = "x坐标"
                    },
                    new EMValueInfo(){
                        Name = "y",
                        Description = "y坐标"
                    },
                    new EMValueInfo(){
                        Name = "width",
                        Description = "宽度"
                    },
                    new EMValueInfo(){
                        Name = "height",
                        Description = "高度"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "TopWindow",
                Description = "顶层显示",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        // Several window ids are separated by semicolons; BottomWindow uses the
                        // same format.
                        Name = "arry",
                        Description = "多屏窗口id,多个以;隔开"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "BottomWindow",
                Description = "底层显示",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        Name = "arry",
                        Description = "多屏窗口id,多个以;隔开"
                    }
                }
            });
            // The ByIndex variants mirror the id-based entries but take window markers, which
            // GetWindowIndex gives from a WindowID per its description.
            functions.Add(new EMFunctionInfo
            {
                Name = "ZoomWindowByIndex",
                Description = "窗口电子缩放（使用索引）",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        Name = "WindowIndex",
                        Description = "窗口标记"
                    },
                    new EMValueInfo(){
                        Name = "left",
                        Description = "窗口左边"
                    },
                    new EMValueInfo(){
                        Name = "top",
                        Description = "窗口上边"
                    },
                    new EMValueInfo(){
                        Name = "right",
                        Description = "窗口右边"
                    },
                    new EMValueInfo(){
                        Name = "bottom",
                        Description = "窗口下边"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "ShapeWindowByIndex",
                Description = "窗口一键嵌套布局（使用索引）",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        Name = "WindowIndex",
                        Description = "窗口标记"
                    },
                    new EMValueInfo(){
                        Name = "x",
                        Description = "x坐标"
                    },
                    new EMValueInfo(){
                        Name = "y",
                        Description = "y坐标"
                    },
                    new EMValueInfo(){
                        Name = "width",
                        Description = "宽度"
                    },
                    new EMValueInfo(){
                        Name = "height",
                        Description = "高度"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "TopWindowByIndex",
                Description = "顶层显示（使用索引）",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        Name = "arry",
                        Description = "窗口标记,多个以;隔开"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "BottomWindowByIndex",
                Description = "底层显示（使用索引）",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        Name = "arry",
                        Description = "窗口标记,多个以;隔开"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetWindowIndex",
                Description = "通过WindowID获取窗口标记"
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "SetWindowAVControl",
                Description = "窗口音频通道绑定",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        // Per the description, 0 means no binding and -1 binds all audio channels.
                        Name = "AudioChannelWindows",
                        Description = "支持多白天和所有通道说明（“0”：不做绑定关闭，“-1”：绑定所有音频通道）"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "SetWindowMain",
                Description = "主屏选中多屏窗口",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        // IsMainWindow has an empty description and a DefaultValue held as the
                        // string FALSE, not as a bool.
                        Name = "WindowID",
                        Description = "窗口ID,标识位int类型"
                    },
                    new EMValueInfo(){
                        Name = "IsMainWindow",
                        Description = "",
                        DefaultValue = "FALSE"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "GetWindowMain",
                Description = "获取多屏主屏窗口ID"
            });
            // UnmergeScreen, UnSplitScreen and CancelCropping take a comma-separated row,col list,
            // or -1 to undo across the whole wall.
            functions.Add(new EMFunctionInfo
            {
                Name = "UnmergeScreen",
                Description = "取消合并多屏指定拼接屏行列号",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        Name = "Matrix",
                        Description = "拼接屏行列号（row，col...），以“，”隔开,取消全部屏合并为-1"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "UnSplitScreen",
                Description = "取消拆分指定拼接屏行列号",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        Name = "Matrix",
                        Description = "拼接屏行列号（row，col...），以“，”隔开,取消全部屏拆分为-1"
                    }
                }
            });
            functions.Add(new EMFunctionInfo
            {
                Name = "CancelCropping",
                Description = "取消裁切指定拼接屏行列号",
                Params = new List<EMValueInfo>{
                    new EMValueInfo(){
                        Name = "dMatrix",
                        Description = "拼接屏行列号（row，col...），以“，”隔开,取消全部屏裁切为-1"
                    }
                }
            });
            // Descriptors come back in the order they were added.
            return functions;
        }
    }
}

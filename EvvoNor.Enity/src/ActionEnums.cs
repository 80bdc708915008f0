/*
 * Declares the enumerations that describe UI actions: layout orientations, action and parameter
 * kinds, what an action item refers to, button states, action source kinds, show and width modes,
 * preview, version and audio modes. Members without an explicit value take the previous value plus
 * one, so their position fixes the number they stand for.
 */
using System;

namespace EvvoNor.Enity
{
    public enum Orientation
    {
        Vertical = 0,
        Horizontal,
    }

    /// <summary>
    /// Kind of step an action performs, numbered by position from Property 0 to Continue 5.
    /// </summary>
    public enum ActionType
    {
        Property, //属性
        Function, //函数
        Script,   //脚本
        CloseWindow,   //关闭界面
        ChangeControl, //切换控件
        Continue,      //继续执行
    }

    public enum ParamType
    {
        String = 0,
        Int,
        HexString,
        Double,
        Bool,
        Enum,
    }

    public enum ActionItemType
    {
        Const = 0,
        Var,
        Control,
        Device,
        System,
    }

    public enum ButtonState
    {
        Up = 0,
        Down,
    }

    /// <summary>
    /// Numbered by position: Wait is 0, Send 1, and RollingButton last at 35; inserting a member
    /// before the end shifts every later value by one.
    /// </summary>
    public enum ActionSourceType
    {
        Wait = 0,
        Send,               //发送
        Button,             //按钮
        Window,             //窗口
        Memory,             //缓存
        Lable,              //文本
        Sys,                //系统
        FeedBack,           //反馈
        CallEvent,          //呼叫事件
        BigScreen,          //大屏
        Set,                //设置
        Source,             //信号源
        /// <summary>
        /// A separate member from Sys: Sys is 6, System is 12.
        /// </summary>
        System,             //系统
        SignalPreview,      //信号预览
        View,               //预案管理
        ScreenPlan,         //预案列表
        DisplayList,        //分配组列表
        DisplayGroupList,   //分配组列表(大屏专用)
        Monitor,            //语音监控
        WebBrowser,         //浏览器
        Previewer,          //预览控件
        AddressBook,        //通讯录
        GroupCall,          //组呼
        RecordChannel,      //录制通道
        AloneSlider,        //单独滑条控件
        TerminalList,       //终端列表
        ProgramList,        //节目源列表
        NormalAction,       //通用动作
        DateTime,           //时间显示
        DeviceStatus,       //画面设备状态
        Welcome,            //欢迎语显示
        Device,             //设备
        Dial,               //拨号盘
        Marked,             //全局节点
        Timer,              //定时器
        RollingButton,      //调用按钮(按下/弹起)
    }

    public enum EShowType
    {
        Vertical = 0,
        Horizontal,
        AutoWrap,
    }

    public enum EWidthType
    {
        HorizontalFixed = 0,
        HorizontalAuto,
        VerticalFixed,
    }

    public enum InterfaceDirection
    {
        Left = 0,
        Right,
    }

    public enum PreviewModel
    {
        Device = 0,
        RTSP = 1,
    }

    public enum VersionType
    {
        Standard = 0,
        NoServer = 1,
    }

    /// <summary>
    /// How audio is chosen: none, following the video, or from a set source, numbered 0 to 2.
    /// </summary>
    public enum AudioMode
    {
        noAudio=0,//没有音频
        withVideo,//音频跟随视频
        fixDevice,//设置音频源
    }
}

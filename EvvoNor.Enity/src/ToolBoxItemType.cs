/*
 * Lists item kinds numbered by position, Window 0 to Welcome 36; DateTime and Welcome also exist
 * in ActionSourceType as 28 and 30, so a numeric cast between the two enums changes the name.
 */
namespace EvvoNor.Enity
{
    public enum ToolBoxItemType
    {
        Window = 0,
        Button,
        Image,
        Lable,
        Slider,
        Camera,
        RTPSVideo,
        MonitorIP,
        BigScreen,
        PreviewList,
        Screen,
        View,
        Preview,
        Login,
        ScreenPlanList,
        ScreenGroup,
        DisplayList,
        DisplayGroupList,
        PreviewGroupList,
        AVSYS_PreviewSourceList,
        AVSYS_,
        WebBrowser,
        Dial,
        AddressBook,
        DynamicPreSourceList,
        GroupCall,
        RecordChannel,
        Level,
        RecordVideo ,
        AloneSlider,
        LoopEdit,
        LiveBroadcast,
        TerminalList,
        ProgramList,
        DateTime,
        DeviceStatus,
        Welcome,
    }
}

/*
 * Lists simplified action categories, each tagged with a display name through the EasyEnum
 * attribute.
 */
namespace EvvoNor.Enity
{
    public enum EasyActionType
    {
        [EasyEnum(Name = "界面控制")]
        UI,
        [EasyEnum(Name = "设备控制")]
        ControlDevice,
        [EasyEnum(Name = "系统控制")]
        SystemContrl,
        [EasyEnum(Name = "变量控制")]
        VarControl,
    }
}

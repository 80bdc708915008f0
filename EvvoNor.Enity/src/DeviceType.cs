/*
 * Lists the device connection types, numbered RS232 0 through UDP 4.
 */
namespace EvvoNor.Enity
{
    /// <summary>
    /// 设备类型
    /// </summary>
    public enum DeviceType
    {
        RS232,
        IR,
        Audio,
        TCP,
        UDP,
    }
}

/*
 * Fixed codes for action source types; each constant's value equals its own name.
 */
namespace EvvoNor.Enity
{
    /// <summary>
    /// 固定编码的动作源类型编码
    /// </summary>
    public static class DdType
    {
        public const string 地址簿 = "地址簿";
        public const string 一体机话筒音量 = "一体机话筒音量";
        public const string 多屏 = "多屏";
    }
}

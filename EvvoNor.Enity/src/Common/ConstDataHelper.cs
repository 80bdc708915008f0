/*
 * Holds the offset applied to a pasted copy relative to its original control.
 */
namespace EvvoNor.Enity
{
    public static class ConstDataHelper
    {
        /// <summary>
        /// 粘贴的副本相对原控件的偏移
        /// </summary>
        public const int PasteDiffValue = 10;
    }
}

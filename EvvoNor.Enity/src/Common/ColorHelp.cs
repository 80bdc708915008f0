/*
 * Turns colour text, such as a hex code or a named colour, into a WPF Brush through
 * BrushConverter.
 */
using System.Windows.Media;

namespace EvvoNor.Enity
{
    public static class ColorHelp
    {
        /// <summary>
        /// 颜色文本(如"#FFFF0000"、"Red")转画刷
        /// </summary>
        public static Brush BrushConvert(string color)
        {
            return (Brush)new BrushConverter().ConvertFromString(color);
        }
    }
}

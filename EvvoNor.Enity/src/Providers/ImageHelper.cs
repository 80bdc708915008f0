/*
 * Converts brushes to XAML text and back.
 */
using System.Windows.Markup;
using System.Windows.Media;

namespace EvvoNor.Common
{
    /// <summary>
    /// 画刷与文本互转:ToXAML写出画刷的XAML,StringToBrush读回;也接受颜色文本如"#FF000000"
    /// </summary>
    public static class ImageHelper
    {
        public static Brush StringToBrush(string value)
        {
            // Text that starts with '<' after leading blanks is parsed as XAML; a null value
            // throws NullReferenceException here.
            if (value.TrimStart().StartsWith("<"))
            {
                return (Brush)XamlReader.Parse(value);
            }
            // All other text goes to BrushConverter, which throws on text it cannot read.
            return (Brush)new BrushConverter().ConvertFromString(value);
        }

        public static string ToXAML(this Brush brush)
        {
            return XamlWriter.Save(brush);
        }
    }
}

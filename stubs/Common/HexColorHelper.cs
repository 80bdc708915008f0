// Stand-in for Common.Helper.HexColorHelper (outside library, not served on NuGet): colour text to "#RRGGBB".
using System;
using System.Globalization;

namespace Common.Helper
{
    public static class HexColorHelper
    {
        /// <summary>
        /// "r,g,b" (e.g. "255,0,0") or "#RRGGBB" / "#AARRGGBB" (e.g. "#FFFF0000") to "#RRGGBB" (e.g. "#FF0000").
        /// </summary>
        public static string RGBToHex(string rgb)
        {
            string text = rgb.Trim();
            byte r, g, b;
            if (text.StartsWith("#"))
            {
                string hex = text.Substring(1);
                if (hex.Length == 8)
                {
                    hex = hex.Substring(2);
                }
                if (hex.Length != 6)
                {
                    throw new FormatException("不是颜色值: " + rgb);
                }
                r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
                g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
                b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
            }
            else
            {
                string[] parts = text.Split(',');
                if (parts.Length != 3)
                {
                    throw new FormatException("不是颜色值: " + rgb);
                }
                r = byte.Parse(parts[0].Trim());
                g = byte.Parse(parts[1].Trim());
                b = byte.Parse(parts[2].Trim());
            }
            return string.Format("#{0:X2}{1:X2}{2:X2}", r, g, b);
        }
    }
}

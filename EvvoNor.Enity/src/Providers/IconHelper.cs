/*
 * Keeps one ButtonIcon record per button in a shared dictionary, locking on that dictionary. Get
 * returns a record only after Add has run for that button.
 */
using System.Collections.Generic;
using EvvoNor.Enity;

namespace EvvoNor.Common
{
    /// <summary>
    /// 按钮图标登记:每个按钮一条,记录背景图标与命令图标的文件
    /// </summary>
    public static class IconHelper
    {
        private static readonly Dictionary<EnityButton, ButtonIcon> icons = new Dictionary<EnityButton, ButtonIcon>();

        /// <summary>
        /// 为按钮登记一条空记录(已有则保留)
        /// </summary>
        public static void Add(EnityButton button)
        {
            // Locking makes the check and the insert one step, so two threads cannot both add the
            // same button.
            lock (icons)
            {
                if (!icons.ContainsKey(button))
                {
                    icons.Add(button, new ButtonIcon());
                }
            }
        }

        /// <summary>
        /// 取按钮的记录,没有时为null
        /// </summary>
        public static ButtonIcon Get(EnityButton button)
        {
            lock (icons)
            {
                ButtonIcon icon;
                // TryGetValue leaves icon null when the button was never added.
                icons.TryGetValue(button, out icon);
                return icon;
            }
        }
    }

    /// <summary>
    /// 按钮的图标文件
    /// </summary>
    public class ButtonIcon
    {
        /// <summary>
        /// 背景图标文件
        /// </summary>
        public string BackIcon { get; set; }
        /// <summary>
        /// 命令图标文件
        /// </summary>
        public string ActionIcon { get; set; }
    }
}

/*
 * Converts the origin of an element into the coordinates of the window that hosts it, using
 * TranslatePoint from (0,0).
 */
using System.Windows;

namespace EvvoNor.View.LayoutEdit
{
    /// <summary>
    /// 布局设计的公共计算
    /// </summary>
    public class ProcDesignerCommon
    {
        /// <summary>
        /// 元素左上角在所在窗口中的位置
        /// </summary>
        public static Point GetAbsolutPoint(FrameworkElement element)
        {
            return element.TranslatePoint(new Point(0, 0), Window.GetWindow(element));
        }
    }
}

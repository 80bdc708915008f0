/*
 * Extension methods reach the ScrollViewer inside a ListBox by taking the box's first visual child
 * as a Border and that Border's child as the viewer. If the template is not applied yet, or has a
 * different shape, the lookup yields null. Reading the offset then gives 0 and scrolling does
 * nothing.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace EvvoNor.View
{
    /// <summary>
    /// 列表框的纵向滚动：取和设置其内部 ScrollViewer 的纵向位置
    /// </summary>
    public static class ListBoxScroll
    {
        /// <summary>
        /// 当前纵向滚动位置（滚动条事件处理时还是滚动前的位置）
        /// </summary>
        public static double GetVerticalOffset(this ListBox box)
        {
            ScrollViewer viewer = GetScrollViewer(box);
            return viewer == null ? 0.0 : viewer.VerticalOffset;
        }

        /// <summary>
        /// 滚到指定的纵向位置
        /// </summary>
        public static void ScrollToVerticalOffset(this ListBox box, double offset)
        {
            ScrollViewer viewer = GetScrollViewer(box);
            if (viewer != null)
            {
                viewer.ScrollToVerticalOffset(offset);
            }
        }

        private static ScrollViewer GetScrollViewer(ListBox box)
        {
            // A box whose template has not been applied yet has no visual children.
            if (VisualTreeHelper.GetChildrenCount(box) == 0)
            {
                return null;
            }
            Border border = VisualTreeHelper.GetChild(box, 0) as Border;
            return border == null ? null : border.Child as ScrollViewer;
        }
    }
}

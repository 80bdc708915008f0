using System;
using System.Windows;

namespace EvvoNor.Common
{
    /// <summary>
    /// 主窗口移动时，登记的对话框跟着移动同样的距离；对话框关闭后不再跟随
    /// </summary>
    public static class MouseMoveHelper
    {
        public static void AddMoveEvent(Window main, Window dialog)
        {
            // With no main window the dialog is simply not attached.
            if (main == null)
            {
                return;
            }
            // Each move applies only the change since the previous event, so the dialog keeps its
            // offset.
            double left = main.Left;
            double top = main.Top;
            EventHandler moved = (s, e) =>
            {
                dialog.Left += main.Left - left;
                dialog.Top += main.Top - top;
                left = main.Left;
                top = main.Top;
            };
            main.LocationChanged += moved;
            // Unsubscribing on close stops main's event from holding the closed dialog.
            dialog.Closed += (s, e) => main.LocationChanged -= moved;
        }
    }
}

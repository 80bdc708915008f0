using System;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.View
{
    /// <summary>
    /// 设计器的常用功能：选文件、错误提示、拖动中的对象、列表滚动位置
    /// </summary>
    public static partial class Common
    {
        /// <summary>
        /// 正在拖动的对象
        /// </summary>
        public static object DraggingObject { get; set; }

        /// <summary>
        /// 选文件后把选中的文件交给 onFiles；取消不算失败。选中的文件处理出错时返回 false
        /// </summary>
        public static bool Browse(string filter, bool multiselect, Action<string[]> onFiles)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = filter;
            dialog.Multiselect = multiselect;
            // ShowDialog returns bool?; cancel gives false and closing may give null, both treated
            // as success without calling onFiles.
            if (dialog.ShowDialog() != true)
            {
                return true;
            }
            try
            {
                onFiles(dialog.FileNames);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 错误提示，关闭后调用 closed
        /// </summary>
        public static void MsgErrorBox(string message, string title, EventHandler closed)
        {
            WinMessage win = new WinMessage(message);
            win.Title = title;
            // Subscribed before ShowDialog because ShowDialog blocks until the window closes.
            win.Closed += closed;
            win.ShowDialog();
        }

        /// <summary>
        /// 按模板的项大小和项数算出滚到最后一行时的纵向位置，内容放得下时为 0
        /// </summary>
        public static double CalculateListScrollOffset(Size viewport, DataTemplate template, int count, double height)
        {
            FrameworkElement item = template.LoadContent() as FrameworkElement;
            // The template root needs explicit Width and Height; Auto sizes are NaN and give 0.
            if (item == null || count == 0 || double.IsNaN(item.Width) || double.IsNaN(item.Height))
            {
                return 0.0;
            }
            // Example: viewport 500 wide, items 120×80, 10 items: 4 columns, 3 rows, 240 - height
            // 200 = 40. Max keeps a narrow viewport at one column.
            double columns = Math.Max(1.0, Math.Floor(viewport.Width / item.Width));
            double rows = Math.Ceiling(count / columns);
            return Math.Max(0.0, rows * item.Height - height);
        }
    }
}

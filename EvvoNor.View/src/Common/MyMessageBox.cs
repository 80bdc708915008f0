using System.Windows;
using EvvoNor.View;

namespace EvvoNor.Common
{
    /// <summary>
    /// 设计器的提示框
    /// </summary>
    public static class MyMessageBox
    {
        /// <summary>
        /// 在 owner 上弹出只有确定按钮的提示
        /// </summary>
        public static void NMessageBoxShow(Window owner, string message)
        {
            WinMessage win = new WinMessage(message);
            win.Owner = owner;
            win.ShowDialog();
        }
    }
}

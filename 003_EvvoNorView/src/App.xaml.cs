using System.Windows;

namespace EvvoNor.View
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// 程序入口：打开主窗口；MEF 导出的动作编辑窗口只作工厂用，不显示，
    /// 所以程序在主窗口关闭时退出（ShutdownMode OnMainWindowClose）
    /// </summary>
    public partial class App : Application
    {
    }
}

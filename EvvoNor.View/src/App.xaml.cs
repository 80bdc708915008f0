/*
 * Reads an optional override for the display control's default main stream address from
 * application settings when the WPF application starts.
 */
using System.Configuration;
using System.Windows;
using EvvoNor.Enity;

namespace EvvoNor.View
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// 程序入口：打开主窗口；MEF 导出的动作编辑窗口只作工厂用，不显示，
    /// 所以程序在主窗口关闭时退出（ShutdownMode OnMainWindowClose）
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // 显示控件默认的主码流地址取自程序配置（App.config 的 DisplayMainUrl），没有时用实体里的缺省值
            EnityDisplay.DefaultMainUrl = ConfigurationManager.AppSettings["DisplayMainUrl"] ?? EnityDisplay.DefaultMainUrl;
            // The default is set before base.OnStartup, so handlers of the Startup event it raises
            // already see the configured value.
            base.OnStartup(e);
        }
    }
}

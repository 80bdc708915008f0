using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using EvvoNor.Enity;

namespace EvvoNor.View
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// 程序主窗口，持有各窗口要用的主窗口成员
    /// </summary>
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// 正在运行的主窗口
        /// </summary>
        public static MainWindow mainWindow;

        private static ResourceManager resource;

        /// <summary>
        /// 可调用的应用（程序目录下的其他 exe）：Content 为名称，Uid 为文件名
        /// </summary>
        public ObservableCollection<ComboBoxItem> ApplicationList { get; private set; }

        /// <summary>
        /// 工程里的大屏
        /// </summary>
        public ObservableCollection<EnityBigScreen> BigScreenList
        {
            get { return EnityBigScreen.All; }
        }

        /// <summary>
        /// 当前大屏
        /// </summary>
        public EnityBigScreen _curBigScreen;

        /// <summary>
        /// 当前编辑布局的大屏
        /// </summary>
        public EnityBigScreen currScreen;

        /// <summary>
        /// 当前要绑定到大屏的分割线
        /// </summary>
        public UIElement CurSplitter;

        /// <summary>
        /// 绑定到当前大屏的分割线
        /// </summary>
        public List<UIElement> SplitterList = new List<UIElement>();
        private EnityBigScreen splitterScreen;

        /// <summary>
        /// 当前大屏的布局格子有变化
        /// </summary>
        public event EventHandler ScreenGridChanged;

        public MainWindow()
        {
            InitializeComponent();
            mainWindow = this;
            ApplicationList = new ObservableCollection<ComboBoxItem>();
            string self = System.IO.Path.GetFileName(Environment.ProcessPath ?? string.Empty);
            foreach (string file in System.IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.exe"))
            {
                if (!string.Equals(System.IO.Path.GetFileName(file), self, StringComparison.OrdinalIgnoreCase))
                {
                    ApplicationList.Add(new ComboBoxItem() { Content = System.IO.Path.GetFileNameWithoutExtension(file), Uid = System.IO.Path.GetFileName(file) });
                }
            }
        }

        /// <summary>
        /// 程序的字符串表（Properties/Resources.resx）
        /// </summary>
        public static ResourceManager GetResource()
        {
            if (resource == null)
            {
                resource = new ResourceManager("EvvoNor.View.Properties.Resources", typeof(MainWindow).Assembly);
            }
            return resource;
        }

        /// <summary>
        /// 提示框（只有确定按钮）
        /// </summary>
        public static void MessageBoxShow(string message)
        {
            WinMessage win = new WinMessage(message);
            if (mainWindow != null && mainWindow.IsLoaded)
            {
                win.Owner = mainWindow;
            }
            win.ShowDialog();
        }

        /// <summary>
        /// 把当前分割线绑定到当前大屏；换了大屏时先清掉旧大屏的分割线
        /// </summary>
        public void bandSplitter()
        {
            if (splitterScreen != currScreen)
            {
                SplitterList.Clear();
                splitterScreen = currScreen;
            }
            if (CurSplitter != null && !SplitterList.Contains(CurSplitter))
            {
                SplitterList.Add(CurSplitter);
            }
        }

        /// <summary>
        /// 当前大屏的格子按已绑定的分割线重新划分
        /// </summary>
        public void bandGrid()
        {
            EventHandler handler = ScreenGridChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}

using EvvoNor.Enity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCDisplayItem.xaml 的交互逻辑
    /// </summary>
    public partial class UCDisplayItem : UserControl
    {
        /// <summary>
        /// 所在列表的排列方式（竖向、横向或自动换行）
        /// </summary>
        public EShowType ShowType { get; set; }

        public UCDisplayItem()
        {
            this.InitializeComponent();
            this.Loaded += UCDisplayItem_Loaded;
        }

        void UCDisplayItem_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ReSetHeight();
                // Subscribing after the first pass keeps the 16:9 shape on every later resize.
                // Setting the same size again settles the loop.
                this.SizeChanged += Border_Content_SizeChanged;
            }
            catch (Exception ex)
            {
                // Layout errors are only written to the console, so the tile keeps its current
                // size.
                Console.WriteLine(ex);
            }
        }

        private void ReSetHeight()
        {
            // In a vertical stack or a wrap panel, width drives height at 9/16: a width of 320 gives
            // 180, and 40 is added for the name row and margin.
            if (this.ShowType == EShowType.Vertical || this.ShowType == EShowType.AutoWrap)
            {
                border_Content.Height = border_Content.ActualWidth * 0.5625;

                this.Height = border_Content.Height + 40;
            }
            else
            {
                // In other modes, height drives width at 16/9: a height of 180 gives 320, and 20
                // is added for the side margins.
                border_Content.Width = border_Content.ActualHeight * (16 / 9d);
                this.Width = border_Content.Width + 20;
            }
        }
        private void Border_Content_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.ReSetHeight();
        }
    }
}

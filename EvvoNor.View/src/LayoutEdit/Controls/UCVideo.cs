/*
 * Shows a grid-cell tile: a white-bordered, partly transparent blue box with white text, centred
 * and wrapping, that always displays the current MachineCode. The other properties only store
 * values for callers and do not change what is drawn.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvvoNor.View.LayoutEdit.Controls
{
    /// <summary>
    /// 布局格子里的视频窗口：显示所放设备的编码
    /// </summary>
    public class UCVideo : UserControl
    {
        /// <summary>
        /// The one text element is created with the control and reused. The MachineCode setter
        /// writes into it, so a tile shows no text until MachineCode is assigned.
        /// </summary>
        private readonly TextBlock text = new TextBlock();
        private string machineCode;

        public UCVideo()
        {
            text.Foreground = Brushes.White;
            text.TextWrapping = TextWrapping.Wrap;
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            // The Border supplies the background and the white 1-pixel frame, and holds the text
            // as its only child.
            Content = new Border()
            {
                Background = new SolidColorBrush(Color.FromArgb(0xCC, 0x1E, 0x5A, 0x96)),
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(1),
                Child = text
            };
        }

        /// <summary>
        /// 大屏布局的网格行数
        /// </summary>
        public int LargeRow { get; set; }

        /// <summary>
        /// 大屏布局的网格列数
        /// </summary>
        public int LargeColum { get; set; }

        /// <summary>
        /// 是否放在大屏布局上
        /// </summary>
        public bool BigScreen { get; set; }

        /// <summary>
        /// 设备ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// 设备编码
        /// </summary>
        public string MachineCode
        {
            get { return machineCode; }
            set
            {
                machineCode = value;
                // The field and the displayed text are updated together. A null value gives an
                // empty text block.
                text.Text = value;
            }
        }

        /// <summary>
        /// 大屏像素宽
        /// </summary>
        public int ScreenWidth { get; set; }

        /// <summary>
        /// 大屏像素高
        /// </summary>
        public int ScreenHeight { get; set; }
    }
}

/*
 * Draws a monitoring big screen as a grid of ColNumber by RowNumber equal cells. It builds the
 * cells on Loaded, framed by a 2px black outer border with 2px black dividers between cells.
 * Position, size and type are read straight from the wrapped entity for the designer.
 */
using System.Windows.Controls;
using EvvoNor.Contract;
using EvvoNor.Enity;
using System.Windows;
using System.Windows.Media;


namespace EvvoNor.UC
{
    /// <summary>
    /// 监视大屏组件
    /// </summary>
    public partial class UCBigScreen : UserControl, IDesignerUC
    {
        private EnityBigScreen info = null;

        public UCBigScreen(EnityBigScreen enBigScreen)
        {
            InitializeComponent();
            info = enBigScreen;
            Loaded += new RoutedEventHandler(UCBigScreen_Loaded);
        }

        void UCBigScreen_Loaded(object sender, RoutedEventArgs e)
        {
            // Clearing first keeps the definition counts equal to ColNumber and RowNumber if
            // Loaded runs again.
            grid.ColumnDefinitions.Clear();
            grid.RowDefinitions.Clear();

            for (int i = 0; i < info.ColNumber; i++)
            {
                // Default star-sized definitions split the available space evenly among the cells.
                grid.ColumnDefinitions.Add(new ColumnDefinition());
            }

            for (int i = 0; i < info.RowNumber; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
            }

            // An empty Background (a new screen) keeps the default; otherwise it must be a valid
            // colour string.
            if (!string.IsNullOrEmpty(info.Background))
                grid.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(info.Background));
            // One border spans every cell to frame the whole screen, so the dividers need not
            // cover the outer edges.
            var bd = new Border();
            bd.BorderThickness = new Thickness(2);
            bd.BorderBrush = Brushes.Black;
            grid.Children.Add(bd);
            Grid.SetColumn(bd, 0);
            Grid.SetRow(bd, 0);
            Grid.SetColumnSpan(bd, info.ColNumber);
            Grid.SetRowSpan(bd, info.RowNumber);
            // Only ColNumber - 1 dividers are added: with 3 columns, lines sit on the right edge
            // of columns 0 and 1, and the border covers the last edge.
            for (int i = 0; i < info.ColNumber - 1; i++)
            {
                var grd = new Grid();
                grd.Background = Brushes.Black;
                grd.Width = 2;
                grd.Height = double.NaN;
                grd.HorizontalAlignment = HorizontalAlignment.Right;
                Grid.SetColumn(grd, i);
                Grid.SetRow(grd, 0);
                Grid.SetRowSpan(grd, info.RowNumber);
                grid.Children.Add(grd);
            }

            // Same scheme for rows, with each line on the bottom edge of rows 0 to RowNumber - 2.
            for (int i = 0; i < info.RowNumber - 1; i++)
            {
                var grd = new Grid();
                grd.Background = Brushes.Black;
                grd.Height = 2;
                grd.Width = double.NaN;
                grd.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(grd, i);
                Grid.SetColumn(grd, 0);
                Grid.SetColumnSpan(grd, info.ColNumber);
                grid.Children.Add(grd);
            }
        }

        /// <summary>
        /// The geometry getters return the entity's stored values, not the control's rendered size.
        /// </summary>
        public double GetHeight()
        {
            return info.Height;
        }

        public object GetInfo()
        {
            return info;
        }

        public double GetLeft()
        {
            return info.Left;
        }

        public double GetTop()
        {
            return info.Top;
        }

        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return info.Width;
        }

        /// <summary>
        /// Type key the designer uses for this control.
        /// </summary>
        public string GetItemType()
        {
            return "BigScreen";
        }
    }
}

/*
 * Shows a slider entity on the designer surface, with the entity as DataContext for the markup's
 * bindings. On load, the colour and images are applied and the grid is rebuilt as two columns or
 * two rows by orientation, with the first one at zero size. The size handler then sizes the
 * background border to the space the push image leaves, and it runs both on every size change and
 * once at the end of loading.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvvoNor.Contract;
using EvvoNor.Enity;
using AIO.Common;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCAloneSlider.xaml 的交互逻辑
    /// </summary>
    public partial class UCAloneSlider : UserControl, IDesignerUC
    {
        public EnityAloneSlider info;

        public UCAloneSlider(EnityAloneSlider enity)
        {
            this.info = enity;
            InitializeComponent();
            this.Loaded += UCAloneSlider_Loaded;
            this.DataContext = info;
            this.SizeChanged += UCAloneSlider_SizeChanged;
        }

        private void UCAloneSlider_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Horizontal example: a grid 40 high with a push image 20 high gives (40-20)/2 = 10,
            // less a top margin of 2, so the border is 8 high and sits at the bottom. A negative
            // result clamps to 0.
            if (info.Orientation == EvvoNor.Enity.Orientation.Horizontal)
            {
                double height = (gdRoot.ActualHeight - imgPush.ActualHeight) / 2;
                height -= this.border_back.Margin.Top;
                this.border_back.Height = height < 0 ? 0 : height;
                border_back.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            }
            else
            {
                // The vertical case is the same along the width, less the right margin, with the
                // border aligned left.
                double width = (gdRoot.ActualWidth - imgPush.ActualWidth) / 2;
                width -= this.border_back.Margin.Right;
                this.border_back.Width = width < 0 ? 0 : width;
                border_back.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            }
        }

        private void UCAloneSlider_Loaded(object sender, RoutedEventArgs e)
        {
            // No empty check is made here, so BackgroundColor must hold a colour string that
            // ColorConverter can read.
            border_back.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(info.BackgroundColor));
            imgBg.ImageSource = ResourceHelper.GetImage(info.BgImage);
            imgPush.Source = ResourceHelper.GetImage(info.SliderIcon);
            // Clearing first means a repeat Loaded, such as after the control is re-added to the
            // tree, rebuilds the grid rather than adding more definitions.
            this.gdRoot.ColumnDefinitions.Clear();
            this.gdRoot.RowDefinitions.Clear();
            if (info.Orientation == EvvoNor.Enity.Orientation.Horizontal)
            {//横向为列
                this.gdRoot.ColumnDefinitions.Add(new ColumnDefinition());
                this.gdRoot.ColumnDefinitions.Add(new ColumnDefinition());
                this.gdRoot.ColumnDefinitions[0].Width = new GridLength(0);
                this.imgPush.HorizontalAlignment = HorizontalAlignment.Stretch;
                this.imgPush.VerticalAlignment = VerticalAlignment.Center;
            }
            else
            {
                this.gdRoot.RowDefinitions.Add(new RowDefinition());
                this.gdRoot.RowDefinitions.Add(new RowDefinition());
                this.gdRoot.RowDefinitions[0].Height = new GridLength(0);
                this.imgPush.HorizontalAlignment = HorizontalAlignment.Center;
                this.imgPush.VerticalAlignment = VerticalAlignment.Stretch;
            }
            // Applies the border sizing once the orientation and images are set, since a size
            // change may have come before them; the handler ignores its arguments, so passing
            // nulls is fine.
            UCAloneSlider_SizeChanged(null, null);
        }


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

        public string GetItemType()
        {
            return "AloneSlider";
        }
    }
}

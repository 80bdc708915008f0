/*
 * WPF designer control that shows an image entity, loading its BackIcon as the background when the
 * control loads. The label font is resized with the control and never goes below 20. Position,
 * size and the entity are read from the entity each time they are requested.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCImage.xaml 的交互逻辑
    /// </summary>
    public partial class UCImage : UserControl,IDesignerUC
    {
        /// <summary>
        /// Image entity shown; all getters read from it.
        /// </summary>
        EnityImage info;
        public UCImage(EnityImage enImg)
        {
            InitializeComponent();
            this.info = enImg;
            this.Loaded += UCImage_Loaded;
            this.SizeChanged += UCImage_SizeChanged;
        }

        void UCImage_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (ActualWidth != Double.NaN)
            {
                // The font is a third of the smaller side minus 20, with a floor of 20: a 300 by
                // 150 control gives 150 / 3 - 20 = 30, while a 90-pixel side gives 10, which is
                // raised to 20.
                var size = Math.Min(ActualWidth, ActualHeight) / 3 - 20;
                txtType.FontSize = size < 20 ? 20 : size;
            }
        }

        void UCImage_Loaded(object sender, RoutedEventArgs e)
        {
            // With no BackIcon the background image keeps its initial visibility from the markup.
            if (info.BackIcon != null)
            {
                imgBg.Source = AIO.Common.ResourceHelper.GetImage(info.BackIcon);
                imgBg.Visibility = System.Windows.Visibility.Visible;
            }
        }



        public double GetHeight()
        {
            return this.info.Height;
        }

        public object GetInfo()
        {
            return info;
        }

        public double GetLeft()
        {
            return this.info.Left;
        }

        public double GetTop()
        {
            return this.info.Top;
        }

        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return this.info.Width;
        }

        /// <summary>
        /// Type key for this control, matching the name under which image entities are handled.
        /// </summary>
        public string GetItemType()
        {
            return "Image";
        }
    }
}

/*
 * Designer control that renders a preview entity on the design surface and reports its geometry
 * through IDesignerUC. The constructor binds the entity as DataContext, picks the background from
 * its ShowName flag and image setting, and applies the entity's font size to the name text. Every
 * getter reads the stored entity, so later changes to its fields are reported without rebuilding
 * the control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EvvoNor.Contract;
using EvvoNor.Enity;
using AIO.Common;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCPreview.xaml 的交互逻辑
    /// </summary>
    public partial class UCPreview : UserControl, IDesignerUC
    {
        private EntityPreview prev;
        public UCPreview(EntityPreview prevInfo)
        {
            this.InitializeComponent();
            this.DataContext = prevInfo;
            if (prevInfo.ShowName)
            {
                // A named image that ResourceHelper resolves is used; a null name or an unresolved
                // image falls back to a fixed grid color plus the image packaged in this
                // assembly's resources.
                if (prevInfo.BgImage != null && ResourceHelper.GetImage(prevInfo.BgImage) != null)
                    this.backImage.Source = ResourceHelper.GetImage(prevInfo.BgImage);
                else
                {
                    this.gdRoot.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3877BB"));
                    this.backImage.Source = new BitmapImage(new Uri("pack://application:,,,/EvvoNor.UC;component/Resources/Images/image.png"));
                }

            }
            else
                this.gdRoot.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#333"));
            prev = prevInfo;
            this.txtBlock_Name.FontSize = prev.FontSize;
        }

        public double GetHeight()
        {
            return prev.Height;
        }

        public object GetInfo()
        {
            return prev;
        }

        public double GetLeft()
        {
            return prev.Left;
        }

        public double GetTop()
        {
            return prev.Top;
        }

        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return prev.Width;
        }

        public string GetItemType()
        {
            return "Preview";
        }
    }
}

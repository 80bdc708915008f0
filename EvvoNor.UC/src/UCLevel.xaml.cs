/*
 * Shows a level entity in the designer, painting its BgImage as the grid background, and reports
 * that entity's geometry through IDesignerUC.
 */
using EvvoNor.Contract;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCLevel.xaml 的交互逻辑
    /// </summary>
    public partial class UCLevel : UserControl, IDesignerUC
    {
        EvvoNor.Enity.EnityLevel info = null;
        public UCLevel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() runs InitializeComponent first, so grid_Bg exists before its
        /// background is set.
        /// </summary>
        public UCLevel(EvvoNor.Enity.EnityLevel enity)
            : this()
        {
            info = enity;
            // The background is read from BgImage only when the control is constructed.
            this.grid_Bg.Background = new ImageBrush(AIO.Common.ResourceHelper.GetImage(info.BgImage));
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
            return "Level";
        }
    }
}

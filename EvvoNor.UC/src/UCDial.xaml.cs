using EvvoNor.Contract;
using EvvoNor.Enity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCDial.xaml 的交互逻辑
    /// </summary>
    public partial class UCDial : UserControl, IDesignerUC
    {
        /// <summary>
        /// Canvas view of a dial element; layout values come from this entity.
        /// </summary>
        EnityDial mEnity;
        public UCDial()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Background is a "#AARRGGBB" colour string once set in the property panel; the entity's
        /// default is an image path, not a colour, and keeps the default look.
        /// </summary>
        public UCDial(EnityDial info)
        {
            InitializeComponent();
            mEnity = info;
            if (mEnity.Background != null && mEnity.Background.StartsWith("#"))
                grid_Root.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(mEnity.Background));
        }

        public double GetHeight()
        {
            return mEnity.Height;
        }


        public object GetInfo()
        {
            return mEnity;
        }


        public double GetLeft()
        {
            return mEnity.Left;
        }

        public double GetTop()
        {
            return mEnity.Top;
        }

        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return mEnity.Width;
        }

        public string GetItemType()
        {
            return "Dial";
        }
    }
}

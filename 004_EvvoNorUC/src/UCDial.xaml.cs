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
        /// Background must be a string ColorConverter can parse; null or an invalid value throws
        /// here.
        /// </summary>
        public UCDial(EnityDial info)
        {
            InitializeComponent();
            mEnity = info;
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

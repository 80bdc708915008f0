/*
 * Shows a live-broadcast entity (EnityLiveBroadcast) on the designer surface. On Load it displays
 * the entity's name and, when one is set, its background colour. The IDesignerUC members report
 * the entity's stored position and size, the "LiveBroadcast" type key and the entity itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvvoNor.Contract;
using EvvoNor.Enity;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCLiveBroadcast.xaml 的交互逻辑
    /// </summary>
    public partial class UCLiveBroadcast : UserControl,IDesignerUC
    {
        /// <summary>
        /// Entity shown by this control; position and size are read from it on every call rather
        /// than cached.
        /// </summary>
        EnityLiveBroadcast mEnity = null;
        public UCLiveBroadcast(EnityLiveBroadcast enity)
        {
            InitializeComponent();
            mEnity = enity;
            this.Loaded += UCLiveBroadcast_Loaded;
        }
        /// <summary>
        /// The background string must be empty or parseable by ColorConverter; the parse runs on
        /// every Load.
        /// </summary>
        void UCLiveBroadcast_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Text = mEnity.Name;
            // An empty string keeps the background from the XAML; a value such as "#FF00FF00"
            // becomes a solid brush.
            if (!String.IsNullOrEmpty(mEnity.Background))
                this.Background =
                    new SolidColorBrush((Color)
                        ColorConverter.ConvertFromString(mEnity.Background));
        }

        #region IDesignerUC 成员

        public double GetHeight()
        {
            return mEnity.Height;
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

        public String GetItemType()
        {
            return "LiveBroadcast";
        }


        public Object GetInfo()
        {
            return mEnity;
        }

        #endregion
    }
}

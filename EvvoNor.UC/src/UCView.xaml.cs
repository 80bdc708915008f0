using EvvoNor.Contract;
using EvvoNor.Enity;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using AIO.Common;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCView.xaml 的交互逻辑
    /// </summary>
    public partial class UCView : UserControl, IDesignerUC
    {
        /// <summary>
        /// Holds the view's own record rather than a copy, so edits made in the property panel show
        /// here once this control is built again.
        /// </summary>
        EnityView info;
        public UCView(EnityView enView)
        {
            InitializeComponent();

            this.info = enView;

            this.Loaded += UCView_Loaded;
        }

        void UCView_Loaded(object sender, RoutedEventArgs e)
        {
            // A view shows its background image only when an icon was picked for it (BackIcon
            // otherwise falls back to a default icon path); without one the colour is used.
            if (info.BackIconObj != null)
            {
                imgBg.Source = AIO.Common.ResourceHelper.GetImage(info.BackIcon);
                imgBg.Visibility = Visibility.Visible;
            }
            else
            {
                // The Grid gets the colour only when there is no image. A view that has an image
                // keeps the default Grid background behind it.
                gird.Background = info.Brackgroup;
                imgBg.Visibility = Visibility.Hidden;
            }
        }

        public double GetHeight()
        {
            return info.Height;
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

        #region IDesignerUC 成员


        public object GetInfo()
        {
            return info;
        }

        public string GetItemType()
        {
            return "View";
        }

        #endregion
    }
}

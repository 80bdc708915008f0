/*
 * Shows a window entity on the design surface and reports its bounds, the entity and the item type
 * through IDesignerUC. When loaded, it shows the BackIcon image if one is set; otherwise it paints
 * the grid with the Brackgroup brush and hides the image.
 */
using System.Windows;
using System.Windows.Controls;
using EvvoNor.Enity;
using EvvoNor.Contract;
using System.ComponentModel.Composition;
using AIO.Common;


namespace EvvoNor.UC
{
    /// <summary>
    /// UCWin.xaml 的交互逻辑
    /// </summary>
    public partial class UCWin : UserControl,IDesignerUC
    {
        public UCWin(EnityWindow enWin)
        {
            InitializeComponent();
 
            info = enWin;
            this.Loaded += UCWin_Loaded;
        }

        void UCWin_Loaded(object sender, RoutedEventArgs e)
        {
            if( this.info.BackIcon!=null)
            {
                this.imgBg.Source = AIO.Common.ResourceHelper.GetImage(info.BackIcon);
                this.imgBg.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
              
                gird.Background = info.Brackgroup;
                this.imgBg.Visibility = System.Windows.Visibility.Hidden;
            
            }

        }



        #region IDesignerUC 成员
        /// <summary>
        /// The entity passed to the constructor. The getters read it on each call, so later edits
        /// to it show up in their results.
        /// </summary>
        EnityWindow info;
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

        public object GetInfo()
        {
            return info;
        }

        /// <summary>
        /// Matches the name that UCWinProperty.GetUCName reports for this kind of item.
        /// </summary>
        public string GetItemType()
        {
            return "Window";
        }
        #endregion
    }
}

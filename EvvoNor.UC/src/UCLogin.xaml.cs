/*
 * Previews a login form (EnityLogin) on the designer surface. On Load it applies the border,
 * button image and colours, and input font sizes from the entity. It also hides the user row when
 * the user type is NoUser. On every resize the two input boxes are rescaled to the control's
 * width, and the IDesignerUC members report the entity's stored geometry and the "Login" type key.
 */
using AIO.Common;
using EvvoNor.Contract;
using EvvoNor.Enity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Brushes = System.Windows.Media.Brushes;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCLogin.xaml 的交互逻辑
    /// </summary>
    public partial class UCLogin : UserControl,IDesignerUC
    {
        /// <summary>
        /// Entity supplying both the preview styling and the values returned by the IDesignerUC
        /// getters.
        /// </summary>
        EnityLogin info;

        private void UCLogin_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.ActualWidth != double.NaN)
            {
                // Inputs take 160/300 of the width minus 20: width 300 gives 140, width 600 gives
                // 300.
                this.txtUser.Width = this.ActualWidth*160/300-20;
                this.txtPassword.Width = this.ActualWidth * 160 / 300 - 20;
            }
        }

        public UCLogin(EnityLogin enLogin)
        {
            InitializeComponent();

            info = enLogin;
            this.Loaded += UCLogin_Loaded;
            this.SizeChanged += UCLogin_SizeChanged;
        }

        private void UCLogin_Loaded(object sender, RoutedEventArgs e)
        {
            // With a null entity, the XAML defaults stay in place.
            if (info != null)
            {
                if (info.IsBorder)
                {
                    this.recBorder.Visibility = Visibility.Visible;
                    this.recBorder.Stroke = info.Border;
                }
                else
                {
                    // Hidden keeps the border's layout space, unlike Collapsed.
                    this.recBorder.Visibility = Visibility.Hidden;
                }
                var icoPath = info.BackIcon;
                this.btnOKimg.Source = ResourceHelper.GetImage(icoPath);
                this.btnOK_Bg.Fill = info.Background;
                this.btnOK_Text.Foreground = info.BTNForeground;
                // Box height follows the font at twice its size, e.g. font 14 gives height 28.
                this.txtUser.Height = info.FontSize*2;
                this.txtPassword.Height = info.FontSize*2;
                this.txtUser.FontSize = info.FontSize;
                this.txtPassword.FontSize= info.FontSize;
                if (info.UserType == UserType.NoUser)
                {
                    // Setting the first input row to zero height hides it while the rows below
                    // keep their place in the grid.
                    this.gdInput.RowDefinitions[0].Height = new GridLength(0);
                }
            }
            
        }

        #region IDesignerUC 成员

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
            return "Login";
        }

        #endregion
    }
}

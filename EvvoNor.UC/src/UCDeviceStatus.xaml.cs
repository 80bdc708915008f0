using EvvoNor.Contract;
using EvvoNor.Enity;
using EvvoNor.Enity.Model;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCDeviceStatus.xaml 的交互逻辑
    /// </summary>
    public partial class UCDeviceStatus : UserControl, IDesignerUC
    {
        /// <summary>
        /// Canvas view of a device-status element; images are loaded on Loaded rather than in the
        /// constructor.
        /// </summary>
        private EntityDeviceStatus info;
        public UCDeviceStatus(EntityDeviceStatus status)
        {
            InitializeComponent();
            info = status;
            this.Loaded += UCDeviceStatus_Loaded;
        }

        /// <summary>
        /// Shows the offline image for 800 ms, then the online image.
        /// </summary>
        async void Animation()
        {
            image_Online.Visibility = Visibility.Hidden;
            image_Offline.Visibility = Visibility.Visible;
            await System.Threading.Tasks.Task.Delay(800);
            if (info.Type != StateType.State) return;
            image_Online.Visibility = Visibility.Visible;
            image_Offline.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Visibility is set here right after Animation starts; the later switch after the delay
        /// applies only to State, the one type that shows the images.
        /// </summary>
        private void UCDeviceStatus_Loaded(object sender, RoutedEventArgs e)
        {
            image_Online.Source = AIO.Common.ResourceHelper.GetImage(info.OnlineImage);
            image_Offline.Source = AIO.Common.ResourceHelper.GetImage(info.OfflineImage);
            this.Animation();
            // The describe overlay shows only for types other than State (online status), and the
            // images only for State.
            proccess.Visibility = info.Type == StateType.State ? Visibility.Collapsed : Visibility.Visible;
            image_Online.Visibility = image_Offline.Visibility = info.Type == StateType.State ? Visibility.Visible : Visibility.Collapsed;
            text_Describe.Text = info.Type.ToString();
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
            return "DeviceStatus";
        }
    }
}

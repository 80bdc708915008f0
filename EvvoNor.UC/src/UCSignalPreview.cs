using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCSignalPreview.xaml 的交互逻辑
    /// </summary>
    public partial class UCSignalPreview : UserControl
    {
        public UCSignalPreview()
        {
            InitializeComponent();
            this.Loaded += UCSignalPreview_Loaded;
        }

        /// <summary>
        /// The bindings read PreviewColor and BgImage when the DataContext is set; these are plain
        /// properties set after construction, so it is set here once they hold their values.
        /// </summary>
        private void UCSignalPreview_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = this;
        }

        public Brush PreviewColor { get; set; } = Brushes.Green;

        private ImageSource _bgImage;
        public ImageSource BgImage
        {
            get
            {
                // Falls back to the DefImage resource whenever no image is set, including after
                // BgImage is set to null.
                _bgImage = _bgImage ?? (BitmapImage)this.Resources["DefImage"];
                return _bgImage;
            }
            set
            {
                _bgImage = value;
            }
        }




        public UCSignalPreview(string name):this()
        {
            InitializeComponent();
            txtName.Text = name;
        }

        /// <summary>
        /// The bottom 30 units are the name row, and the area above it stays 16:9. For example,
        /// height 120 gives width 160. Heights of 30 or less are ignored.
        /// </summary>
        public void SetHeight(double height)
        {
            if(height>30)
            {
                this.Height = height;
                this.Width = (height - 30) * 16 / 9;
            }
        }

        /// <summary>
        /// This is the reverse of SetHeight: width 160 gives height 90 + 30 = 120.
        /// </summary>
        public void SetWidth(double width)
        {
            this.Width = width;
            this.Height = width * 9 / 16 + 30;


        }

       
    }
}

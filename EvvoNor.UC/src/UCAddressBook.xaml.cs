using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvvoNor.Contract;
using EvvoNor.Enity;
using EvvoNor.UC;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCAddressBook.xaml 的交互逻辑
    /// </summary>
    public partial class UCAddressBook : UserControl, IDesignerUC
    {
        private EnityAddressBook mEnity;

        /// <summary>
        /// An empty Background keeps the default look, as the property page does; any other value
        /// must be a colour string ColorConverter can read.
        /// </summary>
        public UCAddressBook(EnityAddressBook enity)
        {
            InitializeComponent();
            this.mEnity = enity;
            if (!string.IsNullOrEmpty(mEnity.Background))
                this.grid_Root.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(mEnity.Background));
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

        /// <summary>
        /// Same type name the property page returns from GetUCName.
        /// </summary>
        public string GetItemType()
        {
            return "AddressBook";
        }
    }
}

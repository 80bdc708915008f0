/*
 * Designer view of an EnityRecordChannel. The constructor applies the entity's background colour
 * and font size, and the IDesignerUC members report the entity's position, size and the
 * RecordChannel type tag.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCRecordChannel.xaml 的交互逻辑
    /// </summary>
    public partial class UCRecordChannel : UserControl,IDesignerUC
    {
        EnityRecordChannel mEnity;
        public UCRecordChannel()
        {
            InitializeComponent();
        }
        public UCRecordChannel(EnityRecordChannel enity)
        {
            InitializeComponent();
            this.mEnity = enity;
            
            // Background must be empty (the default look) or a colour string ColorConverter can
            // parse; an invalid value throws here.
            if (!string.IsNullOrEmpty(mEnity.Background))
                this.grid_Root.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(mEnity.Background));
            // The entity's font size is applied to the channel list box only.
            this.listBox_Chan.FontSize = enity.FontSize;
        }

        #region IDesignerUC 成员

        /// <summary>
        /// Every getter reads the entity set by the second constructor; the parameterless one
        /// leaves it unset.
        /// </summary>
        public double GetHeight()
        {
            return this.mEnity.Height;
        }

        public object GetInfo()
        {
            return this.mEnity;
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
            return this.mEnity.Width;
        }

        public string GetItemType()
        {
            return "RecordChannel";
        }

        #endregion
    }
}

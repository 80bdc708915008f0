/*
 * WPF designer control that shows a group-call entity, coloring its root grid with the entity's
 * Background. The position, size and entity it reports are read from the entity each time, so they
 * follow later edits.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace EvvoNor.UC
{
    /// <summary>
    /// UCGroupCall.xaml 的交互逻辑
    /// </summary>
    public partial class UCGroupCall : UserControl, IDesignerUC
    {
        /// <summary>
        /// Entity shown by this control; every getter below reads from it.
        /// </summary>
        EvvoNor.Enity.EnityGroupCall mEnity;
        public UCGroupCall(EnityGroupCall enity)
        {
            InitializeComponent();
            this.mEnity = enity;
            // Background must be empty or a string ColorConverter can parse, such as "#FFFF0000".
            if (!string.IsNullOrEmpty(this.mEnity.Background))
                grid_Root.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(this.mEnity.Background));
        }

        public double GetHeight()
        {
            return this.mEnity.Height;
        }

        public object GetInfo()
        {
            return mEnity;
        }

        public double GetLeft()
        {
            return this.mEnity.Left;
        }

        public double GetTop()
        {
            return this.mEnity.Top;
        }

        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return this.mEnity.Width;
        }

        /// <summary>
        /// Type key used for this control; it matches the name returned by
        /// UCGroupCallProperty.GetUCName.
        /// </summary>
        public string GetItemType()
        {
            return "GroupCall";
        }
    }
}

/*
 * Designer control for a display entity. It binds the entity as its DataContext, paints the root
 * grid with the entity's background, and answers every position, size and info query from that
 * entity, tagging itself as "Screen".
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using EvvoNor.Enity;
using EvvoNor.Contract;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCDisplay.xaml 的交互逻辑
    /// </summary>
    public partial class UCDisplay : UserControl,IDesignerUC
    {
        /// <summary>
        /// The entity every getter reads from; it is assigned only in the constructor.
        /// </summary>
        private EnityDisplay tv;

        public UCDisplay(EnityDisplay tvInfo)
        {
            this.InitializeComponent();
            this.tv = tvInfo;
            this.DataContext = tv;
            // The background brush is set on the root grid once, when the control is built, rather
            // than through a binding.
            this.gdRoot.Background = tv.Background;
        }


        public double GetHeight()
        {
            return tv.Height;
        }

        public object GetInfo()
        {
            return tv;
        }

        public double GetLeft()
        {
            return tv.Left;
        }

        public double GetTop()
        {
            return tv.Top;
        }

        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return tv.Width;
        }

        public string GetItemType()
        {
            return "Screen";
        }
    }
}

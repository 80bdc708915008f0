using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.View.LayoutEdit
{
    /// <summary>
    /// Canvas cell whose Real values are measured in grid units of the owning canvas, not pixels.
    /// </summary>
    public class SurfaceItem : Controls.ResizableControl
    {
        private double realWidth = 0;
        private double realHeight = 0;
        private double realY = 0;
        private double realX = 0;
        /// <summary>
        /// Width in grid columns; the pixel Width is kept separately and must be updated with it.
        /// </summary>
        public double RealWidth
        {
            get
            {
                return this.realWidth;
            }
            set
            {
                this.realWidth = value;
            }
        }

        public double RealHeight
        {
            get
            {
                return this.realHeight;
            }
            set
            {
                this.realHeight = value;
            }
        }
        public double RealY
        {
            get
            {
                return this.realY;
            }
            set
            {
                this.realY = value;
            }
        }
        public double RealX
        {
            get
            {
                return this.realX;
            }
            set
            {
                this.realX = value;
            }
        }
    }
}

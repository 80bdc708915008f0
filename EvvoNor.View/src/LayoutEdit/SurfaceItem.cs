/*
 * A layout cell that keeps its place and size in grid units beside its pixel placement, and that
 * the layout editor drags as a whole. The Real values are plain fields with no notification:
 * changing them moves nothing, so every caller that changes them also sets Canvas.Left,
 * Canvas.Top, Width and Height. SetItemPosition is the one path that derives the units from
 * pixels, and it does so only when the parent is a LayoutDesignerCanvas.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.View.LayoutEdit
{
    public class SurfaceItem : Controls.ResizableControl, ILayOutEditItem
    {
        /// <summary>
        /// All four are grid units, not pixels; the canvas's UnitWidth and UnitHeight convert
        /// between the two.
        /// </summary>
        private double realWidth = 0;
        private double realHeight = 0;
        private double realY = 0;
        private double realX = 0;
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

        public bool IsTemp { get; set; }

        /// <summary>
        /// Returns null when the parent is not a UIElement or when there is no parent.
        /// </summary>
        public UIElement GetParentItem()
        {
            return Parent as UIElement;
        }

        /// <summary>
        /// Cells are only ever moved by dragging.
        /// </summary>
        public DragMode GetDragMode()
        {
            return DragMode.Drag;
        }

        /// <summary>
        /// Places the cell between the two pixel points (start in the parent's space, end in the
        /// cell's own); on a LayoutDesignerCanvas its Real values are the same rectangle in whole
        /// grid units.
        /// </summary>
        public void SetItemPosition(UIElement parent, Point start, Point end)
        {
            // Rect orders the two corners itself, so a drag up and to the left still gives a
            // positive width and height.
            Rect rect = new Rect(start, TranslatePoint(end, parent));
            SetValue(Canvas.LeftProperty, rect.X);
            SetValue(Canvas.TopProperty, rect.Y);
            Width = rect.Width;
            Height = rect.Height;
            LayoutDesignerCanvas canvas = parent as LayoutDesignerCanvas;
            if (canvas != null)
            {
                // Rounds to the nearest unit: with UnitWidth 100, a left of 240 gives 2.
                // Math.Round rounds halves to even by default, so 250 also gives 2.
                RealX = Math.Round(rect.X / canvas.UnitWidth);
                RealY = Math.Round(rect.Y / canvas.UnitHeight);
                RealWidth = Math.Round(rect.Width / canvas.UnitWidth);
                RealHeight = Math.Round(rect.Height / canvas.UnitHeight);
            }
        }

        /// <summary>
        /// The bound is the cell's render size placed at its top-left corner in the parent's
        /// coordinates.
        /// </summary>
        public Rect GetSelectedBound(UIElement parent)
        {
            return new Rect(TranslatePoint(new Point(), parent), RenderSize);
        }

        /// <summary>
        /// A cell holds no sub-items and no scroll area (its drag mode is never Scroll).
        /// </summary>
        void ILayOutEditItem.NewItem(string name, Point point)
        {
            throw new NotSupportedException();
        }

        void ILayOutEditItem.SetScrollLocation(int x, int y, int width, int height)
        {
            throw new NotSupportedException();
        }
    }
}

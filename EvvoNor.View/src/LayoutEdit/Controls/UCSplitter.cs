/*
 * Draws a draggable grid line on a LayoutDesignerCanvas and keeps its row or column number in step
 * with its canvas position. Any change of Canvas.Top or Canvas.Left, whether from outside or from
 * a drag, recomputes the number. It then raises Destory for the old interior line and Create for
 * the new one. Mouse dragging snaps to grid units and writes the position back, which then passes
 * through the same property handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace EvvoNor.View.LayoutEdit.Controls
{
    /// <summary>
    /// 布局分割线：横线按 Canvas.Top、竖线按 Canvas.Left 落在画布的网格线上，Rc 为所在的行号或列号。
    /// 位置改变时先对原来的线发 Destory，再对新的线发 Create；落在画布边上（0 或最后一行/列）不算分割线。
    /// 鼠标可沿垂直于线的方向拖动，按网格对齐；MaxRaise 为到后面一条线的格数，拖动停在那条线之前（不大于 0 时不限）。
    /// </summary>
    public class UCSplitter : UserControl
    {
        /// <summary>
        /// 分割线方向
        /// </summary>
        public enum Dir
        {
            Horizontal,
            Vertical
        }

        private const double LineThickness = 3d;
        private readonly Dir direction;
        private readonly LayoutDesignerCanvas canvas;
        private int rc;

        /// <summary>
        /// 新的分割线
        /// </summary>
        public event EventHandler Create;

        /// <summary>
        /// 分割线被移走
        /// </summary>
        public event EventHandler Destory;

        public UCSplitter(Dir dir, LayoutDesignerCanvas canvas)
        {
            this.direction = dir;
            this.canvas = canvas;
            Background = Brushes.OrangeRed;
            if (dir == Dir.Horizontal)
            {
                Height = LineThickness;
                // Binding to the canvas's actual width keeps a horizontal line spanning the canvas
                // as it resizes.
                SetBinding(WidthProperty, new Binding("ActualWidth") { Source = canvas });
                Cursor = Cursors.SizeNS;
            }
            else
            {
                Width = LineThickness;
                SetBinding(HeightProperty, new Binding("ActualHeight") { Source = canvas });
                Cursor = Cursors.SizeWE;
            }
        }

        /// <summary>
        /// 方向
        /// </summary>
        public Dir Direction
        {
            get { return direction; }
        }

        /// <summary>
        /// 所在的行号（横线）或列号（竖线）
        /// </summary>
        public int Rc
        {
            get { return rc; }
        }

        /// <summary>
        /// 到后面一条线的格数
        /// </summary>
        public int MaxRaise { get; set; }

        private double Unit
        {
            get { return direction == Dir.Horizontal ? canvas.UnitHeight : canvas.UnitWidth; }
        }

        private int Count
        {
            get { return direction == Dir.Horizontal ? canvas.Row : canvas.Col; }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if ((direction == Dir.Horizontal && e.Property == Canvas.TopProperty) || (direction == Dir.Vertical && e.Property == Canvas.LeftProperty))
            {
                double pos = (double)e.NewValue;
                // The number is the position divided by the unit, rounded: with UnitHeight 20, a
                // Top of 61 gives 3. A NaN position or an infinite or non-positive unit gives 0.
                int newRc = double.IsNaN(pos) || double.IsInfinity(Unit) || Unit <= 0 ? 0 : (int)Math.Round(pos / Unit);
                if (newRc == rc)
                {
                    return;
                }
                if (rc > 0 && rc < Count && Destory != null)
                {
                    Destory(this, EventArgs.Empty);
                }
                rc = newRc;
                if (rc > 0 && rc < Count && Create != null)
                {
                    Create(this, EventArgs.Empty);
                }
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            CaptureMouse();
            // Marking the press handled keeps it from reaching the canvas underneath.
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!IsMouseCaptured || double.IsInfinity(Unit) || Unit <= 0)
            {
                return;
            }
            Point p = e.GetPosition(canvas);
            int newRc = (int)Math.Round((direction == Dir.Horizontal ? p.Y : p.X) / Unit);
            // The number is clamped to the range 0 through Count, the two edges.
            newRc = Math.Max(0, Math.Min(Count, newRc));
            if (MaxRaise > 0)
            {
                // The limit keeps the line one unit short of the next line: with rc 2 and MaxRaise
                // 3, it stops at 4.
                newRc = Math.Min(newRc, rc + MaxRaise - 1);
            }
            if (newRc == rc)
            {
                return;
            }
            //下一条线的位置不变，可移动的格数随之变化
            if (MaxRaise > 0)
            {
                // MaxRaise is updated before SetValue, because SetValue changes rc through
                // OnPropertyChanged. In the example MaxRaise drops to 1, and moving back to 2
                // would raise it to 3.
                MaxRaise -= newRc - rc;
            }
            SetValue(direction == Dir.Horizontal ? Canvas.TopProperty : Canvas.LeftProperty, Unit * newRc);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            ReleaseMouseCapture();
        }
    }
}

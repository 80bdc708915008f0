/*
 * A canvas for editing a big-screen layout as a grid of Row by Col units laid over its pixel Width
 * and Height. UnitWidth and UnitHeight turn units into pixels. RowLines and ColLines hold splitter
 * positions in units, and each SurfaceItem keeps its place in units in its Real properties.
 * InitLayout clears the canvas and rebuilds splitters, then adds one cell holding a UCVideo for
 * each camera or device. A left press and drag on empty canvas starts a rubber band that draws a
 * new cell; AdjustItem snaps that cell to the lines and trims or removes the neighbours it
 * overlaps. OnRender draws the unit grid while ButtonView is on.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using EvvoNor.Enity;

namespace EvvoNor.View.LayoutEdit
{
    /// <summary>
    /// The canvas Width and Height must be set before InitLayout or AdjustItem, because every
    /// unit-to-pixel step divides them by Col or Row.
    /// </summary>
    public class LayoutDesignerCanvas : Canvas, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// A public delegate field rather than an event; nothing in this class invokes it.
        /// </summary>
        public DragEventHandler SurfaceDrop;

        private int row;
        /// <summary>
        /// AllowDrop follows this value only once the EnableSurfaceDrop setter has run.
        /// </summary>
        private bool enableSurfaceDrop = true;
        /// <summary>
        /// Backs ButtonView: it turns on grid drawing in OnRender and splitter creation in
        /// InitLayout(CustomLayout).
        /// </summary>
        private bool btn = false;
        private int col;
        private bool custMode = false;
        /// <summary>
        /// InitLayout(CustomLayout) replaces both lists with the layout's own list objects, so
        /// anything changed through RowLines or ColLines afterwards changes that layout.
        /// </summary>
        private List<int> rowLines = new List<int>();
        private List<int> colLines = new List<int>();
        private int screenWidth;
        private int screenHeight;
        /// <summary>
        /// Null when no press on empty canvas is waiting to start a drag.
        /// </summary>
        private Point? rubberbandSelectionStartPoint = null;

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Setting Row or Col neither redraws the canvas nor moves any child; cells keep their
        /// pixel sizes until InitLayout runs again.
        /// </summary>
        public int Row
        {
            get { return row; }
            set { row = value; }
        }

        /// <summary>
        /// Mirrors the flag into AllowDrop so that drag-and-drop onto the canvas turns on and off
        /// with it.
        /// </summary>
        public bool EnableSurfaceDrop
        {
            get { return enableSurfaceDrop; }
            set
            {
                enableSurfaceDrop = value;
                AllowDrop = enableSurfaceDrop;
            }
        }
        public bool ButtonView
        {
            get { return btn; }
            set
            {
                btn = value;
            }
        }

        public int Col
        {
            get { return col; }
            set { col = value; }
        }
        public bool CustMode
        {
            get { return custMode; }
            set { custMode = value; }
        }

        /// <summary>
        /// Returns the live list, not a copy; callers such as the layout window clear it directly.
        /// </summary>
        public List<int> RowLines
        {
            get { return rowLines; }
        }
        public List<int> ColLines
        {
            get { return colLines; }
        }
        /// <summary>
        /// Pixels per column: a Width of 1600 and a Col of 16 give 100. The division is done in
        /// double, so a Col of 0 gives infinity rather than an exception.
        /// </summary>
        public double UnitWidth
        {
            get { return Width / col; }
        }
        public int ScreenWidth
        {
            get { return screenWidth; }
            set { screenWidth = value; }
        }
        public int ScreenHeight
        {
            get { return screenHeight; }
            set { screenHeight = value; }
        }
        public double UnitHeight
        {
            get { return Height / row; }
        }

        /// <summary>
        /// Left empty, so a preview left press adds nothing here; the press is handled in
        /// OnMouseLeftButtonDown.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
        }

        /// <summary>
        /// A left press on the canvas itself, not on a splitter or a cell, records where a new cell
        /// may be drawn from.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            rubberbandSelectionStartPoint = e.Source == this ? e.GetPosition(this) : (Point?)null;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            rubberbandSelectionStartPoint = null;
        }

        /// <summary>
        /// Dragging from a recorded press hands the drag to a rubber band in create mode, with a
        /// new cell on the canvas as its item; the band draws the cell and reports it to AdjustItem.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // A drag only starts from a recorded press on empty canvas while the left button is
            // still held.
            if (rubberbandSelectionStartPoint == null || e.LeftButton != MouseButtonState.Pressed)
                return;
            // The new cell joins Children before the band begins, so it is already on the canvas
            // when the band sizes it.
            SurfaceItem item = new SurfaceItem();
            Children.Add(item);
            LayoutRubberbandAdorner adorner = new LayoutRubberbandAdorner(this);
            adorner.OnCreated += AdjustItem;
            // The LayOutEdit state is pointed at this canvas and the new cell before the band
            // starts.
            LayOutEdit.IsPreviewChecked = true;
            LayOutEdit.Instance.GridItem = this;
            LayOutEdit.Instance.ItemInstance = item;
            LayOutEdit.Instance.ItemInstanceParent = this;
            AdornerLayer.GetAdornerLayer(this).Add(adorner);
            adorner.BeginCreateItem(rubberbandSelectionStartPoint.Value);
            // Clearing the start point means one press creates at most one cell, whatever the
            // mouse does next.
            rubberbandSelectionStartPoint = null;
        }

        /// <summary>
        /// Rebuilds the whole canvas from a layout. The order matters: grid values come first,
        /// because the splitter and cell positions below are computed from UnitWidth and
        /// UnitHeight.
        /// </summary>
        public void InitLayout(CustomLayout layout)
        {
            this.Children.Clear();
            this.row = layout.Row;
            this.col = layout.Col;
            this.ScreenWidth = layout.Width;
            this.ScreenHeight = layout.Height;
            this.custMode = layout.CustMode;
            // From here on, the canvas and the layout share the same line lists.
            this.rowLines = layout.RowLines;
            this.colLines = layout.ColLines;

            // Splitters are created only in button view; otherwise the lines are stored but not
            // shown.
            if (ButtonView)
            {
                for (int i = 0; i < rowLines.Count; i++)
                {
                    var rcItem = rowLines[i];
                    UIElement ui = null;
                    ui = new Controls.UCSplitter(Controls.UCSplitter.Dir.Horizontal, this);

                    ui.SetValue(Canvas.LeftProperty, 0d);
                    // A row line at unit 3 on a 900-pixel canvas of 9 rows is placed at a top of
                    // 300.
                    ui.SetValue(Canvas.TopProperty, UnitHeight * rcItem);
                    Children.Add(ui);
                }

                for (int i = 0; i < colLines.Count; i++)
                {
                    var rcItem = colLines[i];
                    UIElement ui = null;
                    ui = new Controls.UCSplitter(Controls.UCSplitter.Dir.Vertical, this);

                    ui.SetValue(Canvas.LeftProperty, UnitWidth * rcItem);
                    ui.SetValue(Canvas.TopProperty, 0d);
                    Children.Add(ui);

                }
            }


            // Each camera becomes a cell Cols by Rows units in size at ClolIndex and RowIndex.
            // With UnitWidth 100, a camera 3 columns wide at column 6 becomes 300 pixels wide at a
            // left of 600.
            foreach (var item in layout.Cameras)
            {
                var wi = new SurfaceItem() { Width = UnitWidth * item.Cols, Height = UnitHeight * item.Rows, RealWidth = item.Cols, RealHeight = item.Rows, RealX = item.ClolIndex, RealY = item.RowIndex };
                wi.SetValue(Canvas.LeftProperty, UnitWidth * item.ClolIndex);
                wi.SetValue(Canvas.TopProperty, UnitHeight * item.RowIndex);
                // A right click on a cell makes it the only cell whose render is visible.
                wi.MouseRightButtonUp += new MouseButtonEventHandler(Item_MouseRightButtonUp);

                var module = new Controls.UCVideo();
                module.BigScreen = true;
                module.ID = item.ID;
                module.MachineCode = item.Code;
                wi.Content = module;
                module.ScreenWidth = this.ScreenWidth;
                module.ScreenHeight = this.ScreenHeight;
                module.BigScreen = true;
                Children.Add(wi);
            }

            // These two extra splitters get no Left or Top of their own and are added after the
            // cells, so they sit above them.
            if (ButtonView)
            {
                Children.Add(new Controls.UCSplitter(Controls.UCSplitter.Dir.Horizontal, this));
                Children.Add(new Controls.UCSplitter(Controls.UCSplitter.Dir.Vertical, this));
            }
        }
        /// <summary>
        /// Places cells from a device list using the Row, Col, line lists and screen size already
        /// on the canvas; this overload never reads a layout. It always shows splitters, whatever
        /// ButtonView is.
        /// </summary>
        public void InitLayout(List<VideoDevice> layout)
        {
            this.Children.Clear();

            // The splitters come from whatever lines an earlier InitLayout(CustomLayout) left on
            // the canvas.
            for (int i = 0; i < rowLines.Count; i++)
            {
                var rcItem = rowLines[i];
                UIElement ui = null;
                ui = new Controls.UCSplitter(Controls.UCSplitter.Dir.Horizontal, this);

                ui.SetValue(Canvas.LeftProperty, 0d);
                ui.SetValue(Canvas.TopProperty, UnitHeight * rcItem);
                Children.Add(ui);
            }

            for (int i = 0; i < colLines.Count; i++)
            {
                var rcItem = colLines[i];
                UIElement ui = null;
                ui = new Controls.UCSplitter(Controls.UCSplitter.Dir.Vertical, this);

                ui.SetValue(Canvas.LeftProperty, UnitWidth * rcItem);
                ui.SetValue(Canvas.TopProperty, 0d);
                Children.Add(ui);

            }

            // The device list is placed exactly as cameras are above: one cell per entry, sized
            // and positioned in units.
            foreach (var item in layout)
            {
                var wi = new SurfaceItem() { Width = UnitWidth * item.Cols, Height = UnitHeight * item.Rows, RealWidth = item.Cols, RealHeight = item.Rows, RealX = item.ClolIndex, RealY = item.RowIndex };
                wi.SetValue(Canvas.LeftProperty, UnitWidth * item.ClolIndex);
                wi.SetValue(Canvas.TopProperty, UnitHeight * item.RowIndex);
                wi.MouseRightButtonUp += new MouseButtonEventHandler(Item_MouseRightButtonUp);

                var module = new Controls.UCVideo();
                module.BigScreen = true;
                module.ID = item.ID;
                module.MachineCode = item.Code;
                wi.Content = module;
                module.ScreenWidth = this.ScreenWidth;
                module.ScreenHeight = this.ScreenHeight;
                module.BigScreen = true;
                Children.Add(wi);
            }


            // As in the other overload, two unpositioned splitters go on top of the cells.
            Children.Add(new Controls.UCSplitter(Controls.UCSplitter.Dir.Horizontal, this));
            Children.Add(new Controls.UCSplitter(Controls.UCSplitter.Dir.Vertical, this));
        }

        /// <summary>
        /// Hides the render of every ResizableControl child, then shows only the one right-clicked
        /// (cells are SurfaceItems, which are ResizableControls).
        /// </summary>
        void Item_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            foreach (UIElement item in Children)
            {
                if (item is Controls.ResizableControl)
                {
                    ((Controls.ResizableControl)item).RenderVisibility = Visibility.Hidden;
                }
            }
            ((Controls.ResizableControl)sender).RenderVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Snaps a drawn cell's height and width to the nearest line position, measured from the
        /// canvas edge rather than from the cell's own top or left. With UnitHeight 100, RowLines 3
        /// and 6, and a drawn height of 420, the distances are 120 and 180, so the height becomes
        /// 300 and RealHeight becomes 3.
        /// </summary>
        void Adorner_OnCreated(SurfaceItem item)
        {
            // Starts larger than any realistic distance, so the first line always wins the first
            // comparison.
            double minDistance = 99999;
            double actual = 0;
            foreach (var t in RowLines)
            {
                if (Math.Abs((UnitHeight * t) - item.ActualHeight) < minDistance)
                {
                    minDistance = Math.Abs((UnitHeight * t) - item.ActualHeight);
                    actual = UnitHeight * t;
                }
            }
            // With no lines at all, actual stays 0 and the cell collapses to a height or width of
            // 0.
            item.RealHeight = Convert.ToInt32(actual / UnitHeight);
            item.Height = actual;

            minDistance = 99999;
            actual = 0;
            foreach (var t in ColLines)
            {
                if (Math.Abs((UnitWidth * t) - item.ActualWidth) < minDistance)
                {
                    minDistance = Math.Abs((UnitWidth * t) - item.ActualWidth);
                    actual = UnitWidth * t;
                }
            }
            item.RealWidth = Convert.ToInt32(actual / UnitWidth);
            item.Width = actual;

            item.MouseRightButtonUp += new MouseButtonEventHandler(Item_MouseRightButtonUp);
        }

        /// <summary>
        /// Runs when the rubber band reports a finished cell. It first snaps the cell, then pushes
        /// each overlapping cell so that it starts at the new cell's right or bottom edge.
        /// </summary>
        private void AdjustItem(SurfaceItem item)
        {
            Adorner_OnCreated(item);

            // Each other cell is tested first along its row span and then along its column span;
            // the column test sees any change the row test just made.
            foreach (UIElement item1 in Children)
            {
                if (item1 is SurfaceItem && !item1.Equals(item))
                {
                    SurfaceItem val = item1 as SurfaceItem;

                    // The horizontal trim only applies when the new cell's top row lies within the
                    // neighbour's rows.
                    if (item.RealY >= val.RealY && item.RealY < val.RealY + val.RealHeight)
                    {
                        if (item.RealX < val.RealX && item.RealX + item.RealWidth >= val.RealX
                            || item.RealX > val.RealX && item.RealX + item.RealWidth <= val.RealX + val.RealWidth
                            || item.RealX < val.RealX && item.RealX + item.RealWidth >= val.RealX + val.RealWidth

                            || item.RealX + item.RealWidth >= val.RealX && item.RealX + item.RealWidth <= val.RealX + val.RealWidth
                            || item.RealX < val.RealX + val.RealWidth && item.RealX >= val.RealX && item.RealX + item.RealWidth >= val.RealX + val.RealWidth
                            || item.RealX == val.RealX && item.RealWidth == val.RealWidth)
                        {
                            // The gap from the new cell's left edge to the neighbour's left edge;
                            // it is negative when the neighbour starts further left.
                            double length = val.RealX - item.RealX;

                            if (item.RealWidth - length <= val.RealWidth)
                            {
                                // The neighbour starts at the item's right edge; with item at 2
                                // width 4 and neighbour at 4 width 5, length is 2, neighbour moves
                                // to 6 and keeps width 3. A neighbour starting to the left gives a
                                // negative length, so it too keeps its right edge.
                                val.RealX = item.RealX + item.RealWidth;
                                val.RealWidth = val.RealWidth - (item.RealWidth - length);

                                // A neighbour the new cell covers to its right edge shrinks to
                                // zero or less and is removed. The return ends the whole pass, so
                                // cells later in Children are left as they were.
                                if (val.RealWidth <= 0)
                                {
                                    Children.Remove(val);
                                    return;
                                }

                                val.SetValue(Canvas.LeftProperty, UnitWidth * val.RealX);
                                val.Width = UnitWidth * val.RealWidth;
                            }
                            else
                            {
                                val.RealX = item.RealX + item.RealWidth;
                                val.RealWidth = val.RealWidth - (item.RealWidth - length);

                                if (val.RealWidth <= 0)
                                {
                                    Children.Remove(val);

                                    return;
                                }

                                val.SetValue(Canvas.LeftProperty, UnitWidth * val.RealX);
                                val.Width = UnitWidth * val.RealWidth;
                            }
                        }
                    }

                    // The vertical trim mirrors the horizontal one, keyed on the new cell's left
                    // column lying within the neighbour's columns.
                    if (item.RealX >= val.RealX && item.RealX < val.RealX + val.RealWidth)
                    {
                        if (item.RealY < val.RealY && item.RealY + item.RealHeight >= val.RealY
                            || item.RealY > val.RealY && item.RealY + item.RealHeight <= val.RealY + val.RealHeight
                            || item.RealY < val.RealY && item.RealY + item.RealHeight >= val.RealY + val.RealHeight

                            || item.RealY + item.RealHeight >= val.RealY && item.RealY + item.RealHeight <= val.RealY + val.RealHeight
                            || item.RealY < val.RealY + val.RealHeight && item.RealY >= val.RealY && item.RealY + item.RealHeight >= val.RealY + val.RealHeight
                            || item.RealY == val.RealY && item.RealHeight == val.RealHeight)
                        {
                            // With the new cell at row 1 and 3 high, and the neighbour at row 2
                            // and 4 high, length is 1. The neighbour moves to row 4 and keeps a
                            // height of 4 − (3 − 1) = 2, which keeps its bottom at row 6.
                            double length = val.RealY - item.RealY;

                            if (item.RealHeight - length <= val.RealHeight)
                            {
                                val.RealY = item.RealY + item.RealHeight;
                                val.RealHeight = val.RealHeight - (item.RealHeight - length);

                                if (val.RealHeight <= 0)
                                {
                                    Children.Remove(val);

                                    return;
                                }

                                val.SetValue(Canvas.TopProperty, UnitHeight * val.RealY);
                                val.Height = UnitHeight * val.RealHeight;
                            }
                            else
                            {
                                val.RealY = item.RealY + item.RealHeight;
                                val.RealHeight = val.RealHeight - (item.RealHeight - length);

                                if (val.RealHeight <= 0)
                                {
                                    Children.Remove(val);

                                    return;
                                }

                                val.SetValue(Canvas.TopProperty, UnitHeight * val.RealY);
                                val.Height = UnitHeight * val.RealHeight;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes every cell that wholly contains another cell, so the inner cells survive: a
        /// 4-by-4 cell at 0,0 and a 2-by-2 cell at 1,1 leave only the 2-by-2 one. Splitters and
        /// other children are untouched. Of two cells with the same rectangle, one is removed and
        /// one stays.
        /// </summary>
        public void Clear()
        {
            for (int i = Children.Count - 1; i >= 0; i--)
            {
                if (Children[i] is SurfaceItem)
                {
                    SurfaceItem si = Children[i] as SurfaceItem;

                    for (int j = Children.Count - 1; j >= 0; j--)
                    {
                        if (Children[j] is SurfaceItem)
                        {
                            SurfaceItem s = Children[j] as SurfaceItem;
                            // Here s is the container and si the contained cell, so the outer cell
                            // is the one removed.
                            if (si.RealX >= s.RealX && si.RealX + si.RealWidth <= s.RealX + s.RealWidth
                                && si.RealY >= s.RealY && si.RealY + si.RealHeight <= s.RealY + s.RealHeight
                                && !object.ReferenceEquals(si, s))
                            {
                                Children.Remove(s);

                                // Only a removal below i moves si down one place.
                                if (j < i)
                                    i--;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In button view, draws a Col by Row grid of 1-pixel white rectangles with a fully
        /// transparent fill under the children.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            if (btn == true)
            {
                for (int c = 0; c < Col; c++)
                {
                    for (int r = 0; r < Row; r++)
                    {
                        System.Windows.Shapes.Rectangle rc = new System.Windows.Shapes.Rectangle() { Fill = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255)), Stroke = Brushes.White };
                        // Each rectangle is one unit: on a 1600 by 900 canvas of 16 by 9, the cell
                        // at column 2 and row 1 is drawn at 200,100 with a size of 100 by 100.
                        dc.DrawRectangle(rc.Fill, new Pen(rc.Stroke, 1d), new Rect(c * Width / Col, r * Height / Row, Width / Col, Height / Row));
                    }
                }
            }
        }
    }
}

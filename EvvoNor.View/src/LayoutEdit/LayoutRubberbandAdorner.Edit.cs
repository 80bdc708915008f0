/*
 * Handles each step of one press, drag and release on the rubberband adorner, reading and writing
 * shared state on the LayOutEdit singleton: the pressed flag, start point, drag mode, current item
 * and its parent, and the selection lists. The press handlers record CreateStart and choose what
 * follows: creating the current item, dragging in that item's mode, redrawing a double-clicked
 * frmLayOutEditRF, or selecting. The drag steps resize, zoom, redraw or auto-scroll from
 * CreateStart to the current point, and CreateItem places the current item and marks it temporary
 * until release. MouseUpComplateSelect ends the gesture. In create mode it also drops an item that
 * was never completed, leaves create mode, releases the mouse and takes the adorner off its layer.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using EvvoNor.Utils.CommandBuilder;

namespace EvvoNor.View.LayoutEdit
{
    /// <summary>
    /// 橡皮筋的按下、拖动、松开各步
    /// </summary>
    public partial class LayoutRubberbandAdorner
    {
        /// <summary>
        /// 拖动时视图靠边自动滚动的距离
        /// </summary>
        private const double ScrollStep = 20;

        ////这次按下是否已创建完成一项
        private bool created;

        ////当前鼠标位置（当前项的坐标）
        private Point GetEnd(MouseEventArgs e)
        {
            Point end = e.GetPosition(this);
            FrameworkElement currentItem = LayOutEdit.Instance.ItemInstance as FrameworkElement;
            return currentItem == null ? end : GetCanUsePoint(end, currentItem);
        }

        ////创建模式按下：记下起点，拖过起拖距离后才创建
        private void BeginCreateItem(MouseButtonEventArgs e)
        {
            // The flag follows the real left-button state, so a press with only another button
            // leaves it false.
            LayOutEdit.Instance.IsMiddleLeftButtonDown = e.LeftButton == MouseButtonState.Pressed;
            LayOutEdit.Instance.IsDragable = false;
            LayOutEdit.Instance.CreateStart = GetEnd(e);
        }

        ////画布上按下后才放上的橡皮筋：从按下点开始创建当前项，按住期间取得鼠标
        public void BeginCreateItem(Point pressed)
        {
            LayOutEdit.Instance.IsMiddleLeftButtonDown = true;
            LayOutEdit.Instance.IsDragable = false;
            LayOutEdit.Instance.CreateStart = GetCanUsePoint(pressed, LayOutEdit.Instance.ItemInstance as FrameworkElement);
            // Capture keeps move and release events coming to the adorner after the pointer leaves
            // it. MouseUpComplateSelect releases it in create mode.
            CaptureMouse();
        }

        ////单击：开始拖动，拖动方式取当前项的
        private void BeginScroll(MouseButtonEventArgs e)
        {
            LayOutEdit.Instance.IsMiddleLeftButtonDown = true;
            LayOutEdit.Instance.CreateStart = GetEnd(e);
            // With no current item the gesture falls back to a plain Drag.
            LayOutEdit.Instance.DragMode = LayOutEdit.Instance.ItemInstance == null ? DragMode.Drag : LayOutEdit.Instance.ItemInstance.GetDragMode();
        }

        ////双击编辑框：之后的拖动重画它的范围
        private void BeginEdit(MouseButtonEventArgs e)
        {
            if (LayOutEdit.Instance.GridItem == null)
            {
                return;
            }
            Point point = e.GetPosition(LayOutEdit.Instance.GridItem);
            // Only an frmLayOutEditRF under the pointer starts an edit; any other hit, or none,
            // leaves the press with no effect. The start point here is in GridItem coordinates,
            // not adorner coordinates.
            this.deItem = LayOutEdit.Instance.HitItem(point) as frmLayOutEditRF;
            if (this.deItem != null)
            {
                LayOutEdit.Instance.IsMiddleLeftButtonDown = true;
                LayOutEdit.Instance.CreateStart = point;
                LayOutEdit.Instance.DragMode = DragMode.Edit;
            }
        }

        ////按下选择：记下原来选中的项和鼠标下的项
        private void MouseDownSelect(MouseButtonEventArgs e)
        {
            Panel grid = LayOutEdit.Instance.GridItem as Panel;
            if (grid == null)
            {
                return;
            }
            // Every item visible at the moment of the press is queued so that mouseUpSelect can
            // hide it. The lists are appended to here and are not cleared in this method.
            LayOutEdit.Instance.SelectedDeletList.AddRange(grid.Children.OfType<SurfaceItem>().Where(item => item.RenderVisibility == Visibility.Visible));
            SurfaceItem hit = LayOutEdit.Instance.HitItem(e.GetPosition(grid));
            if (hit != null)
            {
                LayOutEdit.Instance.SelectedList.Add(hit);
            }
        }

        private void CreateItem(MouseEventArgs e, Point start, Point end)
        {
            this.CreateItem(e, start, end, ItemCreatedEnum.MouseMoveCreated);
        }

        ////按起点终点放下当前项；拖动中的为临时项，松开后才算创建完成
        private void CreateItem(MouseEventArgs e, Point start, Point end, ItemCreatedEnum createdType)
        {
            // Assumes a current item has been set; both calls go through it without a null check.
            ILayOutEditItem item = LayOutEdit.Instance.ItemInstance;
            item.SetItemPosition(LayOutEdit.Instance.ItemInstanceParent, start, end);
            // The move-time call leaves the item temporary, and only the mouse-up call makes it
            // permanent.
            item.IsTemp = createdType != ItemCreatedEnum.MouseUpAfterCreated;

            SurfaceItem surface = item as SurfaceItem;
            // The flag is set on each call, so it ends true only if the last call was the mouse-up
            // one. MouseUpComplateSelect reads it to decide whether the item stays.
            created = createdType == ItemCreatedEnum.MouseUpAfterCreated;
            if (created && surface != null && OnCreated != null)
            {
                OnCreated(surface);
            }
        }

        ////拖出大小：左上角不动
        private void SizeItem(Point end)
        {
            FrameworkElement item = LayOutEdit.Instance.ItemInstance as FrameworkElement;
            if (LayOutEdit.Instance.DragMode != DragMode.Size || item == null)
            {
                return;
            }
            // Size is the absolute distance and Left/Top are not changed, so dragging up or left
            // still yields a positive size. Example: start (100,50), end (60,80) gives 40 × 30.
            item.Width = Math.Abs(end.X - LayOutEdit.Instance.CreateStart.X);
            item.Height = Math.Abs(end.Y - LayOutEdit.Instance.CreateStart.Y);
        }

        ////拖到视图边上时滚动视图
        private void ScrollItem(Point end)
        {
            ScrollViewer viewer = VisualTreeHelperExtension.FindParent<ScrollViewer>(AdornedElement);
            if (viewer == null)
            {
                return;
            }
            // The point is converted to viewer coordinates. Each axis is checked separately, and
            // for every call the pointer is beyond an edge the view moves 20 units, so scrolling
            // goes on as long as moves keep arriving.
            Point p = AdornedElement.TranslatePoint(end, viewer);
            if (p.X > viewer.ViewportWidth)
            {
                viewer.ScrollToHorizontalOffset(viewer.HorizontalOffset + ScrollStep);
            }
            else if (p.X < 0)
            {
                viewer.ScrollToHorizontalOffset(viewer.HorizontalOffset - ScrollStep);
            }
            if (p.Y > viewer.ViewportHeight)
            {
                viewer.ScrollToVerticalOffset(viewer.VerticalOffset + ScrollStep);
            }
            else if (p.Y < 0)
            {
                viewer.ScrollToVerticalOffset(viewer.VerticalOffset - ScrollStep);
            }
        }

        ////按比例缩放：宽高比不变，按拖动的宽度
        private void ZoomItem(Point end)
        {
            FrameworkElement item = LayOutEdit.Instance.ItemInstance as FrameworkElement;
            // The ActualWidth check keeps the ratio below from dividing by zero before the item is
            // laid out.
            if (LayOutEdit.Instance.DragMode != DragMode.Zoom || item == null || item.ActualWidth <= 0)
            {
                return;
            }
            // Example: a 200 × 100 item has ratio 0.5. Dragging 300 units wide sets it to 300 ×
            // 150.
            double ratio = item.ActualHeight / item.ActualWidth;
            item.Width = Math.Abs(end.X - LayOutEdit.Instance.CreateStart.X);
            item.Height = item.Width * ratio;
        }

        ////重画编辑框：起点到当前点
        private void EditItem(Point end)
        {
            if (LayOutEdit.Instance.DragMode != DragMode.Edit || this.deItem == null)
            {
                return;
            }
            // Rect(Point, Point) normalises its corners, so dragging in any direction gives a
            // top-left corner and a positive size. Example: start (100,100), end (40,160) gives
            // left 40, top 100, 60 × 60.
            Rect rect = new Rect(LayOutEdit.Instance.CreateStart, end);
            Canvas.SetLeft(this.deItem, rect.X);
            Canvas.SetTop(this.deItem, rect.Y);
            this.deItem.Width = rect.Width;
            this.deItem.Height = rect.Height;
        }

        ////一次按下松开结束
        private void MouseUpComplateSelect()
        {
            // Clearing the edited box makes EditItem do nothing until the next double-click picks
            // one again.
            this.deItem = null;
            LayOutEdit.Instance.IsMiddleLeftButtonDown = false;
            InvalidateVisual();

            ////创建模式到此结束：没拖出的项不留下，放开鼠标并离开装饰层，下次按下重新开始
            if (LayOutEdit.IsPreviewChecked)
            {
                Panel parent = LayOutEdit.Instance.ItemInstanceParent as Panel;
                if (!created && parent != null)
                {
                    // An item that only reached the temporary stage, or was never placed, is taken
                    // off its parent panel.
                    parent.Children.Remove(LayOutEdit.Instance.ItemInstance as UIElement);
                }
                LayOutEdit.IsPreviewChecked = false;
                LayOutEdit.Instance.ItemInstance = null;
                ReleaseMouseCapture();
                // The adorner removes itself, so each create-mode session makes at most one item.
                AdornerLayer.GetAdornerLayer(AdornedElement).Remove(this);
            }
        }
    }
}

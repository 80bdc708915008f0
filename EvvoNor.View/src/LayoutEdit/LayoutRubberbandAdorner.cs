/*
 * Turns mouse input over an adorned layout surface into creating, scrolling, sizing, zooming and
 * editing layout items, reading and writing shared state on LayOutEdit.Instance (ItemInstance,
 * CreateStart, DragMode, IsMiddleLeftButtonDown, IsDragable and the selection lists). A press
 * starts creation in preview mode, or scroll or edit otherwise. Moves update the item while the
 * button flag is set. Release finishes creation or applies scroll bounds, then clears the
 * selection. The adorner draws itself only when IsButtonView is true.
 */
using System;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using EvvoNor.Utils;

namespace EvvoNor.View.LayoutEdit
{
    /// <summary>
    /// Rubber band adorner, used for creating and editing items in the layout editor.
    /// </summary>
    public partial class LayoutRubberbandAdorner : Adorner
    {
        /// <summary>
        /// Occurs when item created.
        /// </summary>
        public event ItemCreatedHandler OnCreated;

        /// <summary>
        /// create adorner deitem
        /// </summary>
        private frmLayOutEditRF deItem;

        //鼠标移动最后的位置
        private Point endMouseMovePoint = new Point();
        //私有变量
        private bool _isButtonView = false;

        public LayoutRubberbandAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
        }

        /// <summary>        
        /// 是否为按钮视图
        /// </summary>       
        public bool IsButtonView
        {
            get
            {
                return this._isButtonView;
            }
            set
            {
                this._isButtonView = value;
            }
        }

        /// <summary>
        /// Maps an adorner point into the current item's space. It translates the grid item's
        /// absolute point from currentItem to the item's parent, subtracts the absolute value of
        /// each offset component, then clamps negatives to zero. Example: tmpEnd (100,50) with
        /// offset (-30,70) gives (70,-20), clamped to (70,0).
        /// </summary>
        public Point GetCanUsePoint(Point tmpEnd, FrameworkElement currentItem)
        {
            ////考虑到当前面板可能滚动，所以转换到全局坐标(去除父节点对齐和坐标位置的影响)
            Point offset = currentItem.TranslatePoint(ProcDesignerCommon.GetAbsolutPoint(LayOutEdit.Instance.GridItem), LayOutEdit.Instance.ItemInstance.GetParentItem());

            ////减去之前的位置，求出椭圆控件的位置
            tmpEnd = new Point(tmpEnd.X - Math.Abs(offset.X), tmpEnd.Y - Math.Abs(offset.Y));
            // Clamping keeps the point at or beyond the item's origin, so a drag past the left or
            // top edge stops at that edge.
            if (tmpEnd.X < 0)
            {
                tmpEnd.X = 0;
            }

            if (tmpEnd.Y < 0)
            {
                tmpEnd.Y = 0;
            }

            return tmpEnd;
        }

        ////鼠标按下
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            // In preview mode a press begins creating an item; otherwise a single left click
            // begins scrolling and a double left click begins editing.
            if (LayOutEdit.IsPreviewChecked)
            {
                this.BeginCreateItem(e);
            }
            else
            {
                ////A1.若判断当前事件是由其中LButton按钮触发的且被触发按钮的数量为1时
                ////B1.若是放置 则把当前鼠标当前位置输出并置相关变量
                ////B3.若是RecSelect 则看appwin里是否自己控件选择
                if (e.LeftButton == MouseButtonState.Pressed && e.ClickCount == 1)
                {
                    this.BeginScroll(e);
                }
                else if (e.LeftButton == MouseButtonState.Pressed && e.ClickCount == 2)
                {
                    this.BeginEdit(e);
                }

                // With no deItem, the press also starts a selection, and OnMouseUp uses the same
                // check to finish it.
                if (this.deItem == null)
                {
                    MouseDownSelect(e);
                }
            }
        }

        //// MouseMove
        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);

            Point tmpEnd = new Point();
            tmpEnd = e.GetPosition(this);

            Debug.PrintLog("OnPreviewMouseMove tmpEnd.x:" + tmpEnd.X.ToString() + "tmpEnd.y" + tmpEnd.Y.ToString() + "IsPreviewChecked=" + LayOutEdit.IsPreviewChecked.ToString());

            // Outside preview mode a move only resets endMouseMovePoint to the origin while the
            // left button is held, and returns without creating anything.
            if (!LayOutEdit.IsPreviewChecked)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    this.endMouseMovePoint = new Point(0, 0);
                }

                return;
            }

            if (LayOutEdit.Instance.IsMiddleLeftButtonDown && LayOutEdit.Instance.ItemInstance.GetDragMode() != DragMode.Scroll)
            {
                Point mapEnd = new Point();
                FrameworkElement currentItem = LayOutEdit.Instance.ItemInstance as FrameworkElement;

                mapEnd = GetCanUsePoint(tmpEnd, currentItem);

                this.endMouseMovePoint = mapEnd;

                // Creation starts once the mapped point is more than 12 units from CreateStart on
                // either axis; for example, CreateStart (10,10) and point (25,12) qualify through
                // X. IsDragable then stays true, so CreateItem runs once per drag until OnMouseUp
                // resets it.
                if ((Math.Abs(mapEnd.X - LayOutEdit.Instance.CreateStart.X) > 12 || Math.Abs(mapEnd.Y - LayOutEdit.Instance.CreateStart.Y) > 12) && !LayOutEdit.Instance.IsDragable)
                {
                    LayOutEdit.Instance.IsDragable = true;
                    this.CreateItem(e, LayOutEdit.Instance.CreateStart, mapEnd);
                }

                InvalidateVisual();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            Point tmpEnd = new Point();
            tmpEnd = GetEnd(e);

            Debug.PrintLog("OnMouseMove tmpEnd.x:" + tmpEnd.X.ToString() + "tmpEnd.y" + tmpEnd.Y.ToString());

            // This runs only while the button flag is set and the item is not in Scroll mode, and
            // the size, scroll, zoom and edit steps all receive the same end point.
            if (LayOutEdit.Instance.IsMiddleLeftButtonDown && LayOutEdit.Instance.ItemInstance != null && LayOutEdit.Instance.ItemInstance.GetDragMode() != DragMode.Scroll)
            {
                this.SizeItem(tmpEnd);

                this.ScrollItem(tmpEnd);

                this.ZoomItem(tmpEnd);

                this.EditItem(tmpEnd);

                ////此处判断很关键 比如当前选择的是一个Scroll控件，选择后鼠标选择范围是滚动范围控件 如果不判断，那么后来释放鼠标时，就会触发scroll滚动程序
                LayOutEdit.Instance.DragMode = LayOutEdit.Instance.ItemInstance.GetDragMode();

                this.endMouseMovePoint = tmpEnd;
                // Places the item between CreateStart and this point inside ItemInstanceParent; it
                // does nothing when ItemInstance is null.
                this.SetItemPosition(tmpEnd);

                InvalidateVisual();
            }
        }

        ////设置位置
        private void SetItemPosition(Point tmpEnd)
        {
            if (LayOutEdit.Instance.ItemInstance != null)
            {
                LayOutEdit.Instance.ItemInstance.SetItemPosition(LayOutEdit.Instance.ItemInstanceParent, LayOutEdit.Instance.CreateStart, tmpEnd);
            }
        }

        private void NewItem_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement superiorArea = LayOutEdit.Instance.ItemInstance as FrameworkElement;
            string strName = ((MenuItem)e.Source).Name;
            // The clicked menu item's Name is passed to NewItem, and the new item is placed at the
            // center of the current item, so a 200 by 100 area gives (100,50).
            LayOutEdit.Instance.ItemInstance.NewItem(strName, new Point(superiorArea.ActualWidth / 2, superiorArea.ActualHeight / 2));
            LayOutEdit.Instance.DragMode = DragMode.Drag;
        }

        ////画的物体
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            // In Scroll mode, release applies the selected bounds, truncated to integers, as the
            // scroll location. It then returns before any selection handling or list clearing.
            if (LayOutEdit.Instance.ItemInstance != null && LayOutEdit.Instance.ItemInstance.GetDragMode() == DragMode.Scroll)
            {
                Rect rect = LayOutEdit.Instance.ItemInstance.GetSelectedBound(LayOutEdit.Instance.ItemInstanceParent);
                LayOutEdit.Instance.ItemInstance.SetScrollLocation((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
                return;
            }

            ////获取当前鼠标抬起位置
            Point tmpEnd = new Point();
            tmpEnd = GetEnd(e);

            if (LayOutEdit.Instance.ItemInstance != null)
            {
                if (LayOutEdit.Instance.ItemInstance.GetDragMode() != DragMode.Scroll)
                {
                    LayOutEdit.Instance.ItemInstance.IsTemp = false;
                    LayOutEdit.Instance.IsMiddleLeftButtonDown = false;
                    LayOutEdit.Instance.DragMode = DragMode.Drag;
                }

                // If a drag crossed the 12-unit threshold during the move, it gets a final
                // CreateItem call with the release point, tagged MouseUpAfterCreated, and the drag
                // flags are reset for the next press.
                if (LayOutEdit.Instance.IsDragable)
                {
                    LayOutEdit.Instance.ItemInstance.IsTemp = false;
                    this.CreateItem(e, LayOutEdit.Instance.CreateStart, tmpEnd, ItemCreatedEnum.MouseUpAfterCreated);
                    LayOutEdit.Instance.IsDragable = false;
                    LayOutEdit.Instance.IsMiddleLeftButtonDown = false;
                    LayOutEdit.Instance.DragMode = DragMode.Drag;
                }
            }

            if (this.deItem == null)
            {
                LayOutEdit.Instance.mouseUpSelect(e.GetPosition(this));
            }

            // Both selection lists are emptied on every non-scroll release, before
            // MouseUpComplateSelect runs.
            LayOutEdit.Instance.SelectedList.Clear();
            LayOutEdit.Instance.SelectedDeletList.Clear();
            this.MouseUpComplateSelect();
        }

        //// 绘制事件
        protected override void OnRender(DrawingContext dc)
        {
            // The base adorner renders only in button view; otherwise nothing is drawn.
            if (IsButtonView)
            {
                base.OnRender(dc);
            }
        }
    }

}

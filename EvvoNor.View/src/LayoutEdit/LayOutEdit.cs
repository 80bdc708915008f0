using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.View.LayoutEdit
{
    /// <summary>
    /// 拖动方式
    /// </summary>
    public enum DragMode
    {
        /// <summary>
        /// 拖动（移动）
        /// </summary>
        Drag,
        /// <summary>
        /// 滚动区内框选
        /// </summary>
        Scroll,
        /// <summary>
        /// 拖出大小
        /// </summary>
        Size,
        /// <summary>
        /// 按比例缩放
        /// </summary>
        Zoom,
        /// <summary>
        /// 重画编辑框
        /// </summary>
        Edit
    }

    /// <summary>
    /// 项的创建时机
    /// </summary>
    public enum ItemCreatedEnum
    {
        /// <summary>
        /// 拖动过了起拖距离时创建（临时）
        /// </summary>
        MouseMoveCreated,
        /// <summary>
        /// 松开鼠标后创建完成
        /// </summary>
        MouseUpAfterCreated
    }

    /// <summary>
    /// 项创建完成
    /// </summary>
    public delegate void ItemCreatedHandler(SurfaceItem item);

    /// <summary>
    /// 布局编辑中正在创建或拖动的项
    /// </summary>
    public interface ILayOutEditItem
    {
        /// <summary>
        /// 是否为还在拖出中的临时项
        /// </summary>
        bool IsTemp { get; set; }

        UIElement GetParentItem();

        DragMode GetDragMode();

        /// <summary>
        /// 按起点和终点放到父项中
        /// </summary>
        void SetItemPosition(UIElement parent, Point start, Point end);

        /// <summary>
        /// 在本项中新建一个子项
        /// </summary>
        void NewItem(string name, Point point);

        Rect GetSelectedBound(UIElement parent);

        void SetScrollLocation(int x, int y, int width, int height);
    }

    /// <summary>
    /// 布局编辑的当前状态（按下、起点、当前项、选中项）
    /// </summary>
    public class LayOutEdit
    {
        private static readonly LayOutEdit instance = new LayOutEdit();
        private readonly List<SurfaceItem> selectedList = new List<SurfaceItem>();
        private readonly List<SurfaceItem> selectedDeletList = new List<SurfaceItem>();

        private LayOutEdit()
        {
            DragMode = DragMode.Drag;
        }

        public static LayOutEdit Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 是否为创建模式（否则为选择、拖动）
        /// </summary>
        public static bool IsPreviewChecked { get; set; }

        /// <summary>
        /// 放布局项的面板
        /// </summary>
        public FrameworkElement GridItem { get; set; }

        /// <summary>
        /// 当前项
        /// </summary>
        public ILayOutEditItem ItemInstance { get; set; }

        /// <summary>
        /// 当前项所在的父项
        /// </summary>
        public UIElement ItemInstanceParent { get; set; }

        /// <summary>
        /// 左键是否按下
        /// </summary>
        public bool IsMiddleLeftButtonDown { get; set; }

        /// <summary>
        /// 是否已过起拖距离
        /// </summary>
        public bool IsDragable { get; set; }

        /// <summary>
        /// 按下时的起点
        /// </summary>
        public Point CreateStart { get; set; }

        public DragMode DragMode { get; set; }

        /// <summary>
        /// 按下时鼠标下的项
        /// </summary>
        public List<SurfaceItem> SelectedList
        {
            get { return selectedList; }
        }

        /// <summary>
        /// 按下前已选中、要取消选中的项
        /// </summary>
        public List<SurfaceItem> SelectedDeletList
        {
            get { return selectedDeletList; }
        }

        /// <summary>
        /// 按下处的布局项（最上面的一个），point 为 GridItem 中的坐标
        /// </summary>
        public SurfaceItem HitItem(Point point)
        {
            Panel grid = GridItem as Panel;
            if (grid == null)
            {
                return null;
            }
            return grid.Children.OfType<SurfaceItem>().LastOrDefault(item => new Rect(item.TranslatePoint(new Point(), grid), item.RenderSize).Contains(point));
        }

        /// <summary>
        /// 松开鼠标：原来选中的取消，按下时选的项若松开时仍在鼠标下则选中
        /// </summary>
        public void mouseUpSelect(Point point)
        {
            foreach (SurfaceItem item in SelectedDeletList)
            {
                item.RenderVisibility = Visibility.Hidden;
            }
            SurfaceItem hit = HitItem(point);
            foreach (SurfaceItem item in SelectedList)
            {
                item.RenderVisibility = object.ReferenceEquals(item, hit) ? Visibility.Visible : Visibility.Hidden;
            }
        }
    }
}

/*
 * Shows the action lists of one event trigger as a strip of tabs, one per entry of the dictionary
 * passed in, above a list box for the selected tab. The constructor builds the title from the
 * trigger's concrete type. On Loaded the tabs are built, the first entry is shown, and each list
 * is watched so that added actions are hooked and removed ones unhooked. Action changes, double
 * clicks and the Edit menu open the plug-in edit dialog through UCDesignerActionHelper. Drops are
 * handed to the dragged item's RunMouseAction, and Delete removes an action or a device's slider.
 */
using EvvoNor.Enity;
using EvvoNor.Utils.CommandBuilder;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace EvvoNor.View
{
    /// <summary>
    /// UCDesignerActionView.xaml 的交互逻辑
    /// </summary>
    public partial class UCDesignerActionView : UserControl
    {
        /// <summary>
        /// List of the selected tab. Drops on empty space land in it, and top-level deletes remove
        /// from it.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<EnityAction> ucCurrentActionList;
        /// <summary>
        /// Maps each tab name to its action list, as given by the caller. A value may be null; that
        /// tab is shown but never selects a list.
        /// </summary>
        private Dictionary<string, System.Collections.ObjectModel.ObservableCollection<EnityAction>> actionDic;
        /// <summary>
        /// Tab grids in creation order; a tab click walks them all to hide every highlight border.
        /// </summary>
        private List<Grid> TabItems;
        private int actionNumber;
        private System.Windows.Media.BrushConverter brushConverter;
        /// <summary>
        /// Set by a press on the list box or a drag entering it, and cleared on mouse up. A drop is
        /// only handled while it is true.
        /// </summary>
        private bool isDrag = false;
        public UCDesignerActionView(IEventTrigger enInfo, Dictionary<string, ObservableCollection<EnityAction>> list)
        {
            InitializeComponent();
            this.brushConverter = new System.Windows.Media.BrushConverter();
            this.actionNumber = 0;
            this.TabItems = new List<Grid>();
            // Stays <None> unless one of the type checks below matches. The checks run in order,
            // and a later match overwrites an earlier one.
            string title = "<None>";
            this.actionDic = list;
            EnitySignal en = enInfo as EnitySignal;
            EnityMarked marked = enInfo as EnityMarked;

            if (en != null)//如果是信号
            {
                // Signals are titled by the signal table's G and N joined with no prefix, unlike
                // the other kinds.
                title = en.SigTable.G + en.SigTable.N;
            }
            if (marked != null)
            {
                // An empty ShortName falls back to the full Name.
                title = ": " + (marked.ShortName == "" ? marked.Name : marked.ShortName);
            }
            //为设备传值
            EnityDevice dev = enInfo as EnityDevice;
            if (dev != null)
            {
                // Only the device types listed here get the device name as title; any other type
                // keeps the title set so far.
                switch (dev.DeviceType)
                {
                    case "Jumper":
                        title = ": " + dev.Name;
                        break;
                    case "Triangle":
                        title = ": " + dev.Name;
                        break;
                    case "InGear":
                        title = ": " + dev.Name;
                        break;
                    case "InNormalGear":
                        title = ": " + dev.Name;
                        break;
                    case "Hall":
                        title = ": " + dev.Name;
                        break;
                    case "Linear":
                        title = ": " + dev.Name;
                        break;
                    case "Potentiometer":
                        title = ": " + dev.Name;
                        break;
                    case "AdjustmentF":
                        title = ": " + dev.Name;
                        break;
                    case "AdjustmentA":
                        title = ": " + dev.Name;
                        break;
                    case "SlideF":
                        title = ": " + dev.Name;
                        break;
                    case "SlideA":
                        title = ": " + dev.Name;
                        break;
                    case "inSys":
                        title = ": " + dev.Name;
                        break;
                    case "outSys":
                        title = ": " + dev.Name;
                        break;
                }
            }
            EnityRoutingPreview signalPreview = enInfo as EnityRoutingPreview;
            //为信号预监传值
            if (signalPreview != null)
            {
                title = ":" + signalPreview.G + signalPreview.N;
            }

            this.Loaded += UCDesignerAction_Loaded;
            this.txtTitel.Text = "事件——" + title;
        }

        private void UCDesignerAction_Loaded(object sender, RoutedEventArgs e)
        {
            // The first dictionary entry becomes the shown list. Its tab gets automatic width and
            // no MouseLeave handler, while the other tabs stay 60 wide.
            bool isInit = true;
            foreach (var item in this.actionDic)
            {
                Grid tabitem = new Grid();
                tabitem.Width = 60;
                // Names run Table0, Table1 and so on, because TabItems.Count grows with each tab
                // added below.
                tabitem.Name = "Table" + this.TabItems.Count;
                this.InitTabItem(tabitem);
                SetTabItemTitle(tabitem, item.Key);
                tabitem.MouseLeave += Grid_PreviewMouseLeave;
                tabitem.PreviewMouseDown += Tab_PreviewMouseLeftButtonDown;
                this.TabItems.Add(tabitem);
                if (isInit)
                {
                    this.lstActions.ItemsSource = item.Value;
                    this.ucCurrentActionList = item.Value;
                    this.DataBind(item.Value);
                    isInit = false;
                    tabitem.MouseLeave -= Grid_PreviewMouseLeave;
                    tabitem.Width = double.NaN;
                }
                this.panel_Event.Children.Add(tabitem);
                // 事件表可以为 null（实体还没有建这个事件的动作列表），只显示标签
                if (item.Value == null) { continue; }
                // Keeps the change events in step with the collection: the first added item is
                // hooked to Uc_ChangeEvent and the first removed item is unhooked.
                item.Value.CollectionChanged += (t, e1) =>
                 {
                     if (e1.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove && e1.OldItems != null && e1.OldItems.Count > 0)
                     {
                         EnityAction ea = e1.OldItems[0] as EnityAction;
                         ea.OrderChanged -= Uc_ChangeEvent;
                         ea.MsgChanged -= Uc_ChangeEvent;
                     }
                     if (e1.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add && e1.NewItems != null && e1.NewItems.Count > 0)
                     {
                         EnityAction ea = e1.NewItems[0] as EnityAction;
                         ea.OrderChanged += Uc_ChangeEvent;
                         ea.MsgChanged += Uc_ChangeEvent;
                     }
                 };
            }

            // A press or a drag entering the list arms isDrag, and mouse up disarms it. DragEnter
            // also reports Copy as the drop effect.
            this.lstActions.PreviewMouseLeftButtonDown += (t, e1) => { this.isDrag = true; };
            this.lstActions.MouseUp += (t, e1) => { this.isDrag = false; };
            this.lstActions.DragEnter += (t, e1) => { this.isDrag = true; e1.Effects = DragDropEffects.Copy; };
            this.lstActions.Drop += Panel_Drop;

        }

        private void ScrollTable_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // One wheel notch usually has Delta 120, which shifts the tab strip by 40 pixels:
            // wheel down (−120) raises the offset by 40, wheel up lowers it by 40. Handled stops
            // the event from going on to other handlers.
            scrollTable.ScrollToHorizontalOffset(scrollTable.HorizontalOffset - e.Delta / 3.0);
            e.Handled = true;
        }

        /// <summary>
        /// 绑定数据源
        /// </summary>
        /// <param name="actionList">事件数据集合</param>
        private void DataBind(ObservableCollection<EnityAction> actionList)
        {
            // Each handler is taken off before it is attached, so choosing the same tab again
            // leaves one per action and a change opens the edit dialog once.
            if (actionList != null && actionList.Count > 0)
            {
                actionList.ToList().ForEach((t) =>
                {
                    t.OrderChanged -= Uc_ChangeEvent;
                    t.OrderChanged += Uc_ChangeEvent;
                    t.MsgChanged -= Uc_ChangeEvent;
                    t.MsgChanged += Uc_ChangeEvent;
                });
            }
        }

        private void Uc_ChangeEvent(object sender, EventArgs e)
        {
            // Any order or message change on a hooked action opens its modal edit dialog, so this
            // handler returns only after that dialog closes.
            EnityAction ea = sender as EnityAction;
            UCDesignerActionHelper.ActionEdit(ea);
        }


        /// <summary>
        /// 拖动
        /// </summary>
        private void Panel_Drop(object sender, DragEventArgs e)
        {
            if (!isDrag) { return; }
            ListBox drag = sender as ListBox;
            ListBoxItem dropItem = VisualTreeHelperExtension.FindParent<ListBoxItem>(e.OriginalSource as DependencyObject);
            EnityAction targetAction;
            ObservableCollection<EnityAction> targetActionList;
            // A drop on empty space goes to the current tab's list (shown again if deleting its last
            // action cleared the view); a drop on a child item goes to its parent's child list.
            if (dropItem == null) { targetAction = null; targetActionList = this.ucCurrentActionList; drag.ItemsSource = targetActionList; }
            else { targetAction = dropItem.DataContext as EnityAction; targetActionList = (targetAction == null || targetAction.ParentAction == null) ? drag.ItemsSource as ObservableCollection<EnityAction> : targetAction.ParentAction.Childrens; }
            DoDrop(targetAction, targetActionList, e);
        }
        private void DoDrop(EnityAction targetAction, ObservableCollection<EnityAction> targetActionList, DragEventArgs e)
        {
            IDragItem drag = null;
            EnityAction sourceAction = null;
            // Only DesignerData payloads give a drag item; any other payload (a row of this list
            // dragged onto it, a "DesingerAction" payload) has none and is ignored, as is a drop on
            // an event with no action list.
            if (e.Data.GetDataPresent(DesignerData.DataFormat, false))
                drag = e.Data.GetData(DesignerData.DataFormat) as IDragItem;
            else if (e.Data.GetDataPresent("DesingerAction", false))
            {
                sourceAction = e.Data.GetData("DesingerAction") as EnityAction;
            }
            if (drag == null || targetActionList == null) { return; }
            // Hands this view to the drag item, then lets the item act on the chosen target list.
            drag.UCAction = this;
            drag.RunMouseAction(sourceAction, targetActionList);
        }

        private void SetActionOrder(ObservableCollection<EnityAction> list, EnityAction parent = null)
        {
            // Numbers every level from 1 as text and sets each action's parent link, recursing
            // into children. For A and B, with B holding C and D, the result is A 1, B 2, C 1 and
            // D 2, with C and D pointing to B; top-level actions get their parent cleared.
            if (parent == null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].ActionOrder = (i + 1).ToString();
                    list[i].ParentAction = null;
                    if (list[i].Childrens != null && list[i].Childrens.Count > 0)
                    {
                        SetActionOrder(list[i].Childrens, list[i]);
                    }

                }
            }
            else
            {

                // In a recursive call, list is parent.Childrens, so indexing either one reaches
                // the same items.
                for (int i = 0; i < parent.Childrens.Count; i++)
                {
                    parent.Childrens[i].ActionOrder = (i + 1).ToString();
                    list[i].ParentAction = parent;
                    if (list[i].Childrens != null && list[i].Childrens.Count > 0)
                    {
                        SetActionOrder(list[i].Childrens, list[i]);
                    }

                }

            }
        }

        /// <summary>
        /// Counts actions at every depth. For A and B, with B holding C and D, it returns 4; an
        /// empty list gives 0.
        /// </summary>
        internal static int CalcCount(ObservableCollection<EnityAction> list)
        {
            int number = 0;

            foreach (var item in list)
            {
                number += 1;
                if (item.Childrens != null && item.Childrens.Count > 0)
                {
                    number += CalcCount(item.Childrens);
                }
            }



            return number;
        }


        private void ScrollViewer_PreviewMouseWhee(object sender, MouseWheelEventArgs e)
        {
            // Marking the wheel event handled keeps it from scrolling this viewer or reaching
            // outer ones.
            e.Handled = true;
        }
        /// <summary>
        /// tab页面点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Tab_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Child positions follow the order InitTabItem adds them in: index 2 is the inner
            // grid, whose child 0 holds the title text and child 1 is the highlight border.
            foreach (var item in this.TabItems)
            {
                (((item).Children[2] as Grid).Children[1] as Border).Visibility = Visibility.Hidden;
            }
            (((sender as Grid).Children[2] as Grid).Children[1] as Border).Visibility = Visibility.Visible;
            string key = ((((sender as Grid).Children[2] as Grid).Children[0] as StackPanel).Children[0] as TextBlock).Text;
            // The highlight moves even when the key has no list, and the shown list then stays as
            // it was. A switch re-hooks the list's actions and renumbers them.
            if (this.actionDic != null && this.actionDic.Keys.Contains(key) && this.actionDic[key] != null)
            {
                this.lstActions.ItemsSource = actionDic[key];
                this.ucCurrentActionList = actionDic[key];
                this.DataBind(this.ucCurrentActionList);
                SetActionOrder(this.ucCurrentActionList);
            }
            e.Handled = true;
        }
        /// <summary>
        /// 初始化tab页面
        /// </summary>
        /// <param name="tabitem"></param>
        private void InitTabItem(Grid tabitem)
        {
            // Builds each tab in a fixed child order that the click handler and SetTabItemTitle
            // index into. Index 0 is the outline border, 1 a transparent black overlay, 2 the grid
            // with the title stack and the hidden highlight border, and 3 an empty grid at 65%
            // opacity. The overlay is added before the inner grid, which puts the inner grid at
            // index 2.
            tabitem.Background = Brushes.Transparent;
            tabitem.Cursor = System.Windows.Input.Cursors.Hand;
            {
                Grid item2 = new Grid();
                item2.Opacity = 0.65;
                {
                    Border item3 = new Border();
                    item3.CornerRadius = new CornerRadius(20);
                    item3.Background = Brushes.Transparent;
                    item3.BorderBrush = this.brushConverter.ConvertFromString("#FFB8DBE6") as Brush;
                    item3.BorderThickness = new Thickness(1);
                    tabitem.Children.Add(item3);
                }
                {
                    Grid item3 = new Grid();
                    item3.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    {
                        StackPanel item4 = new StackPanel();
                        item4.Orientation = System.Windows.Controls.Orientation.Horizontal;
                        item4.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        item4.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        {
                            TextBlock item5 = new TextBlock();
                            item5.TextWrapping = System.Windows.TextWrapping.WrapWithOverflow;
                            item5.TextAlignment = System.Windows.TextAlignment.Center;
                            item5.Margin = new Thickness(5, 0, 5, 0);
                            item5.Width = 50;
                            item5.Height = 20;
                            item5.FontSize = 12;
                            {
                                Border bb = new Border();
                                bb.Background = Brushes.Black;
                                bb.Opacity = 0;
                                bb.CornerRadius = new CornerRadius(20);
                                tabitem.Children.Add(bb);
                            }
                            item4.Children.Add(item5);
                        }
                        item3.Children.Add(item4);
                    }
                    {
                        Border item4 = new Border();
                        item4.Visibility = Visibility.Hidden;
                        item4.CornerRadius = new CornerRadius(20);
                        item4.BorderBrush = this.brushConverter.ConvertFromString("#FF0096FF") as Brush;
                        item4.BorderThickness = new Thickness(1);
                        item4.ToolTip = "双击修改名称";
                        item3.Children.Add(item4);
                    }
                    tabitem.Children.Add(item3);
                }
                tabitem.Children.Add(item2);
            }

        }

        /// <summary>
        /// Writes the title into the same text block a tab click reads as its dictionary key, so
        /// the title and the key are the same string.
        /// </summary>
        private void SetTabItemTitle(Grid tabitem, string name)
        {
            (((tabitem.Children[2] as Grid).Children[0] as StackPanel).Children[0] as TextBlock).Text = name;
        }
        /// <summary>
        /// 删除Action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Del_Click(object sender, RoutedEventArgs e)
        {
            EnityAction designerAcion = ((sender as System.Windows.Controls.MenuItem).DataContext) as EnityAction;
            // 行的数据不是动作时是设备：删除与该设备绑定的控制器
            if (designerAcion == null)
            {
                if (Instance.Service.DisplayBox("删除控制器", "删除", "保留", "您确定要删除此事件对应的控制器吗？"))
                {
                    EnityDevice devInfo = ((sender as System.Windows.Controls.MenuItem).DataContext) as EnityDevice;
                    // The controller to remove is identified only by a new EnitySlider whose
                    // DevCode is the device's ID.
                    Instance.Service.RemoveConsole(new EnitySlider() { DevCode = devInfo.ID });
                    StatisticsSingleton.Instance().PropaGanda("slider", 0);
                    this.lstActions.ItemsSource = null;
                }
            }
            else
            {
                // Removes the action from its parent's children, or from the current tab when it
                // is top level; a tab left with no action clears the list view.
                ObservableCollection<EnityAction> list = designerAcion.ParentAction == null ? this.ucCurrentActionList : designerAcion.ParentAction.Childrens;
                // Removing from a tab's list fires the CollectionChanged handler set up on Loaded,
                // which unhooks the action's change events.
                list.Remove(designerAcion);
                if (this.ucCurrentActionList.Count == 0)
                {
                    this.lstActions.ItemsSource = null;
                }
            }
        }
        /// <summary>
        /// 编辑Action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            EnityAction designerAcion = ((sender as System.Windows.Controls.MenuItem).DataContext) as EnityAction;
            if (designerAcion == null)
            {
                return;
            }
            UCDesignerActionHelper.ActionEdit(designerAcion);
        }

        private void Grid_PreviewMouseLeave(object sender, MouseEventArgs e)
        {
            if (Instance.Service.ClosePropertyBox() != null)
            {
                Instance.Service.ClosePropertyBox();
            }
        }

        private void Grid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            // While the left button is held, starts a copy drag that carries the row's data
            // context, with the main window as source. DoDragDrop returns only when the drag ends.
            Grid g = sender as Grid;
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragDrop.DoDragDrop((DependencyObject)Instance.MainWindow, g.DataContext, DragDropEffects.Copy);
            }
        }

        private void Item_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Opens the plug-in edit dialog for the selected action, as the Edit menu does.
            if (sender is ListBoxItem && this.lstActions.SelectedItem is EnityAction)
            {
                UCDesignerActionHelper.ActionEdit(lstActions.SelectedItem as EnityAction);
            }
        }
    }
}

/*
 * Dialog that configures what a signal-preview list source does on a mouse action: filter by
 * group, turn the page, or show or hide a text overlay. The exported AcitionView methods open it
 * either to create an action, given a target list and a drag source, or to edit an existing
 * action, whose source comes from the action itself. When the window loads, the radio handlers are
 * hooked and SetUI shows the panel matching the action's Condition. The radio handlers rewrite
 * Condition as the user clicks, and OK_Click turns the chosen panel's input into Action.
 */
using EvvoNor.Enity;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace EvvoNor.View
{
    /// <summary>
    /// 预览资源中动作操作
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(EvvoNor.Enity.IAcitonView))] 
    public partial class PreviewSourceListAction : Window, EvvoNor.Enity.IAcitonView
    {
        #region 属性

        /// <summary>
        /// Receives the action on OK; stays null on the edit path, so nothing is appended there.
        /// </summary>
        private ObservableCollection<EnityAction> mouseActionList;
        /// <summary>
        /// 拖拽对象
        /// </summary>
        private EnitySignalPreviewList dragSource;
        /// <summary>
        /// The action being built or edited; every handler mutates this same instance in place, so
        /// Cancel after a radio click still leaves a changed Condition.
        /// </summary>
        private EnityAction desingerAction = null;

        #endregion

        #region 构造函数

        /// <summary>
        /// 初始化
        /// </summary>
        public PreviewSourceListAction()
        {
            InitializeComponent();
            this.Loaded += PreviewSourceListAction_Loaded;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="mouseActionList"></param>
        /// <param name="dragObj"></param>
        public PreviewSourceListAction(ObservableCollection<EnityAction> mouseActionList, EnitySignalPreviewList dragObj, EnityAction action)
        {
            InitializeComponent();
            this.WinTitle.MouseDown += WinTitle_MouseDown;
            this.dragSource = dragObj;
            this.mouseActionList = mouseActionList;
            desingerAction = action;
            this.Loaded += PreviewSourceListAction_Loaded;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public PreviewSourceListAction(EnityAction action)
        {
            InitializeComponent();
            this.WinTitle.MouseDown += WinTitle_MouseDown;
            desingerAction = action;           
            dragSource = action.SourceObje as EnitySignalPreviewList;
            this.Loaded += PreviewSourceListAction_Loaded;
        }

        #endregion

        #region 事件

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreviewSourceListAction_Loaded(object sender, RoutedEventArgs e)
        {
            // Hooking handlers here means Condition is read after the constructor has set
            // desingerAction.
            filter.Checked += radioChange_Checked;
            // Index 1 is the default, and OK maps any index other than 0 to "HideTextOverlay", so
            // a saved overlay action is not reselected on load.
            cbTextOverlay.SelectedIndex = 1;
            page.Checked += radioChange_Checked;
            textoverlay.Checked += radioChange_Checked;
            previous.Checked += PageType_Checked;
            next.Checked += PageType_Checked;
            // A new action with no condition starts as Filter, so the grouping panel is shown
            // first.
            if (string.IsNullOrEmpty(desingerAction.Condition))
            {
                desingerAction.Condition = "Filter";
            }
            SetUI(desingerAction.Condition);
            if (desingerAction.Condition == "Filter")
            {
                // Only a Filter action has free text worth restoring; other conditions derive
                // Action from controls.
                txtGroup.Text = desingerAction.Action;
            }
        }

        void radioChange_Checked(object sender, RoutedEventArgs e)
        {
            // The Tag strings on the three radios must equal the SetUI case labels, or the click
            // changes nothing.
            string tag = (sender as RadioButton).Tag as string;
            SetUI(tag);
        }

        /// <summary>
        /// Sets Condition and shows one panel; Hidden keeps the panel's layout space while
        /// Collapsed removes it. Any other value, such as "PreviousPage", leaves both condition and
        /// panels untouched.
        /// </summary>
        void SetUI(string actType)
        {
            switch (actType)
            {
                case "Filter":
                    desingerAction.Condition = "Filter"; ;
                    grouping.Visibility = Visibility.Visible;
                    pageTurning.Visibility = Visibility.Hidden;
                    grid_textOverlay.Visibility = Visibility.Collapsed;
                    break;
                case "PageTurning":
                    desingerAction.Condition = "PageTurning";
                    grouping.Visibility = Visibility.Hidden;
                    pageTurning.Visibility = Visibility.Visible;
                    grid_textOverlay.Visibility = Visibility.Collapsed;
                    break;
                case "TextOverlay":
                    desingerAction.Condition = "TextOverlay";
                    grouping.Visibility = Visibility.Hidden;
                    pageTurning.Visibility = Visibility.Collapsed;
                    grid_textOverlay.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so other buttons are ignored.
            if (Mouse.LeftButton != MouseButtonState.Pressed)
                return;
            DragMove();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // Reattaching the source on OK keeps the edit path's source, which was read from the
            // action, on the action.
            desingerAction.SourceObje = dragSource;
            switch (desingerAction.Condition)
            {
                case "Filter":
                    // For example, "  G1 " is stored as "G1".
                    desingerAction.Action = txtGroup.Text.Trim();
                    break;
                case "TextOverlay":
                    desingerAction.Action = cbTextOverlay.SelectedIndex == 0 ? "ShowTextOverlay" : "HideTextOverlay";
                    break;
                // PageTurning, PreviousPage and NextPage keep whatever Action already held; the
                // direction lives in Condition.
                default:
                    break;
            }
            // Only the create path appends; an edited action is already in its owner's list.
            if (mouseActionList != null)
            {
                mouseActionList.Add(desingerAction);
            }
            this.Close();
        }

        /// <summary>
        /// Runs after SetUI("PageTurning") and replaces that generic condition with the direction,
        /// e.g. the "next" radio gives "NextPage"; if neither radio is clicked, "PageTurning"
        /// remains.
        /// </summary>
        private void PageType_Checked(object sender, RoutedEventArgs e)
        {            
            string tag = (sender as RadioButton).Tag as string;
            switch (tag)
            {
                case "previous":
                    desingerAction.Condition = "PreviousPage";
                    break;
                case "next":
                    desingerAction.Condition = "NextPage";
                    break;
                case "TextOverlay":
                    desingerAction.Condition = "TextOverlay";
                    break;
                default:
                    break;
            }
        }

        

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #region 点击关闭按钮
        //点击关闭按钮  
        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as Image).Source = new BitmapImage(new Uri(@"Resources\CloseOver.png", UriKind.Relative));
        }

        //点击关闭按钮  
        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as Image).Source = new BitmapImage(new Uri(@"Resources\Close.png", UriKind.Relative));
        }
        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
        #endregion

        #endregion

        #region ICanvasAction 成员

        /// <summary>
        /// 获取动作界面
        /// </summary>
        /// <param name="mouseActionList"></param>
        /// <param name="dragInfo"></param>
        /// <returns></returns>
        public System.Windows.Window AcitionView(System.Collections.ObjectModel.ObservableCollection<EnityAction> mouseActionList, object dragInfo, EnityAction action)
        {
            // A dragInfo of another type becomes a null source through the as cast.
            return new PreviewSourceListAction(mouseActionList, dragInfo as EnitySignalPreviewList, action);
        }

        /// <summary>
        /// This is the edit entry point: there is no list, and the source comes from the action.
        /// </summary>
        public System.Windows.Window AcitionView(EnityAction action)
        {
            return new PreviewSourceListAction(action);
        }

        /// <summary>
        /// Fixed value that pairs this exported view with signal-preview sources.
        /// </summary>
        public ActionSourceType ActionType
        {
            get
            {
                return ActionSourceType.SignalPreview;
            }
        }

        #endregion
    }
}

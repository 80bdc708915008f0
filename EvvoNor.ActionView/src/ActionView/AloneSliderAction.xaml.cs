/*
 * Edits one slider action in a dialog that is exported through MEF as an IAcitonView for the
 * AloneSlider source type. The exported instance serves its AcitionView overloads, which build new
 * windows either to add a fresh action to a shared list or to edit an existing action in place,
 * with the isEidt flag recording which. The constructors fill the combo box, the Loaded handler
 * shows the current slider and parameter, and OK writes the chosen slider and typed value back
 * into the same EnityAction object before closing.
 */
using EvvoNor.Enity;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace EvvoNor.ActionView
{
    /// <summary>
    /// AloneSliderAction.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IAcitonView))]
    public partial class AloneSliderAction : Window, IAcitonView
    {
        /// <summary>
        /// Target list for new actions; it stays null in edit mode and is only read when isEidt is
        /// false.
        /// </summary>
        ObservableCollection<EnityAction> mouseActionList;
        EnityAloneSlider dragSlider;
        EnityAction desingerAction;
        /// <summary>
        /// True only when the window is built from an existing action; OK then changes that action
        /// in place instead of adding it to the list.
        /// </summary>
        bool isEidt;
        public AloneSliderAction()
        {
            InitializeComponent();
        }

        public AloneSliderAction(EnityAction action)
        {
            InitializeComponent();
            this.desingerAction = action;
            // This is an as cast, so a source object that is not a slider leaves dragSlider null
            // and the combo box starts with no selection.
            dragSlider = (action.SourceObje as EnityAloneSlider);
            // The items are filled here so the Loaded handler can select dragSlider; the selection
            // only appears if dragSlider is one of the EnityAloneSlider.All items.
            cboxSlider.ItemsSource = EnityAloneSlider.All;
            cboxSlider.SelectedValuePath = "ID";
            cboxSlider.DisplayMemberPath = "Name";
            isEidt = true;
            Loaded += new RoutedEventHandler(AloneSliderAction_Loaded);
            this.WinTitle.MouseDown += new System.Windows.Input.MouseButtonEventHandler(WinTitle_MouseDown);
        }

        public AloneSliderAction(ObservableCollection<EnityAction> mouseActionList, EnityAloneSlider dragSlider, EnityAction action)
        {
            InitializeComponent();
            this.mouseActionList = mouseActionList;
            this.dragSlider = dragSlider;
            this.desingerAction = action;
            cboxSlider.ItemsSource = EnityAloneSlider.All;
            cboxSlider.SelectedValuePath = "ID";
            cboxSlider.DisplayMemberPath = "Name";
            Loaded += new RoutedEventHandler(AloneSliderAction_Loaded);
            this.WinTitle.MouseDown += new System.Windows.Input.MouseButtonEventHandler(WinTitle_MouseDown);
        }




        private void AloneSliderAction_Loaded(object sender, RoutedEventArgs e)
        {
            cboxSlider.SelectedItem = dragSlider;
            txtValue.Text = desingerAction.Parameter;
        }
        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so presses of other buttons return
            // early.
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            DragMove();
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            desingerAction.SourceObje = (EnityAloneSlider)cboxSlider.SelectedItem;
            desingerAction.Action = txtValue.Text.Trim();
            // Action keeps the trimmed text while Parameter keeps it as typed; Parameter is what
            // the Loaded handler shows again when the action is edited.
            desingerAction.Parameter = txtValue.Text;
            desingerAction.Condition = "SetValue";
            if (!isEidt)
            {
                mouseActionList.Add(desingerAction);
            }
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #region IAcitonView 成员

        public ActionSourceType ActionType
        {
            get
            {
                return ActionSourceType.AloneSlider;
            }
        }

        public Window AcitionView(ObservableCollection<EnityAction> mouseActionList, object dragInfo, EnityAction action)
        {
            return new AloneSliderAction(mouseActionList, dragInfo as EnityAloneSlider, action);
        }
        public Window AcitionView(EnityAction action)
        {
            return new AloneSliderAction(action);
        }

        #endregion

        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Controls.Image).Source = new BitmapImage(new Uri("Resources\\CloseOver.png", UriKind.Relative));
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Controls.Image).Source = new BitmapImage(new Uri("Resources\\Close.png", UriKind.Relative));
        }

        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }
    }
}

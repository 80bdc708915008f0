/*
 * A WPF dialog, exported through MEF as the IAcitonView for the WebBrowser source type, that edits
 * an EnityAction tied to a web browser. The two AcitionView methods each build a fresh window: one
 * adds a new action to a list, the other edits an existing action. Both of those constructors fill
 * the combo box from EnityWebBrowser.All, and Loaded then selects the browser and shows the action
 * text. OK writes the selected browser, the trimmed text and the "Load" condition back into the
 * action, and appends the action to the list only when adding.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using EvvoNor.Enity;

namespace EvvoNor.ActionView
{
    [Export(typeof(IAcitonView))]
    public partial class WebBrowerAction : Window, IAcitonView
    {
        private ObservableCollection<EnityAction> mouseActionList;
        private EnityWebBrowser dragWebBrowser;

        private EnityAction desingerAction;
        /// <summary>
        /// Set only by the editing constructor, so that OK does not add an already-listed action
        /// again.
        /// </summary>
        private bool isEidt=false;
        public WebBrowerAction()
        {
            InitializeComponent();
        }


        public WebBrowerAction(EnityAction action)
        {
            InitializeComponent();
            this.desingerAction = action;
            // Becomes null when the source is not an EnityWebBrowser, which leaves the combo box
            // with no selection.
            dragWebBrowser = action.SourceObje as EnityWebBrowser;

            cboxWeb.ItemsSource = EnityWebBrowser.All;
            cboxWeb.SelectedValuePath = "ID";
            cboxWeb.DisplayMemberPath = "Name";
            isEidt = true;
            this.Loaded+=WebBrowerAction_Loaded;
            WinTitle.MouseDown+=WinTitle_MouseDown;
        }

        public WebBrowerAction(ObservableCollection<EnityAction> mouseActionList, EnityWebBrowser dragWebBrowser, EnityAction action)
        {
            InitializeComponent();
            this.mouseActionList = mouseActionList;
            this.dragWebBrowser = dragWebBrowser;
            this.desingerAction = action;

            cboxWeb.ItemsSource = EnityWebBrowser.All;
            cboxWeb.SelectedValuePath = "ID";
            cboxWeb.DisplayMemberPath = "Name";
            this.Loaded += WebBrowerAction_Loaded;
            WinTitle.MouseDown+=WinTitle_MouseDown;
        }

        private void WebBrowerAction_Loaded(object sender, RoutedEventArgs e)
        {
            // Done on Loaded, after the constructor has set ItemsSource and the fields.
            cboxWeb.SelectedItem = dragWebBrowser;
            txtValue.Text = desingerAction.Action;
        }

        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held, so other buttons are ignored.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }


        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // With no selection the source becomes null.
            desingerAction.SourceObje = (EnityWebBrowser)cboxWeb.SelectedItem;
            desingerAction.Action = txtValue.Text.Trim();
            desingerAction.Condition = "Load";
            if (!isEidt)
            {
                // mouseActionList is only set by the three-argument constructor, which is the
                // adding path.
                mouseActionList.Add(desingerAction);
            }  
            this.Close();
        }


        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public ActionSourceType ActionType => ActionSourceType.WebBrowser;

        public Window AcitionView(ObservableCollection<EnityAction> mouseActionList, object dragInfo,
             EnityAction action)
        {
            // dragInfo that is not an EnityWebBrowser is passed as null.
            return new WebBrowerAction(mouseActionList, dragInfo as EnityWebBrowser, action);
        }

        public Window AcitionView(EnityAction action)
        {
            return new WebBrowerAction(action);
        }

        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as Image).Source = new BitmapImage(new Uri(@"Resources\CloseOver.png", UriKind.Relative));
        }


        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as Image).Source = new BitmapImage(new Uri(@"Resources\Close.png", UriKind.Relative));
        }

        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}

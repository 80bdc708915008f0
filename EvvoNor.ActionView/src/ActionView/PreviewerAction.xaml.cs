/*
 * Edits a designer action whose source is a preview entity, in a borderless dialog that can be
 * dragged by its title bar. There are two modes. In edit mode the existing action and its
 * SourceObje are used. In add mode a target list, a dragged EntityPreview and a new action are
 * passed in. When the window loads, it fills the combo box with EntityPreview.All and restores the
 * selection, the radio choice and the text from the action. OK writes the choices back into that
 * same action object and appends the action to the list only in add mode.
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
    /// PreviewerAction.xaml 的交互逻辑
    /// </summary>
    /// 
    [Export(typeof(IAcitonView))]
    public partial class PreviewerAction : Window, IAcitonView
    {
        /// <summary>
        /// Changes made on OK are written directly into this object, so the caller sees them
        /// without receiving anything back.
        /// </summary>
        EnityAction desingerAction;
        EntityPreview mEntity;
        /// <summary>
        /// Set only by the edit constructor; it keeps btnOk_Click from adding an action that
        /// already belongs to a list.
        /// </summary>
        bool mIsEidt;
        ObservableCollection<EnityAction> mouseActionList;
        /// <summary>
        /// MEF builds exported parts through this constructor; that instance only acts as a factory
        /// through AcitionView and never hooks Loaded.
        /// </summary>
        public PreviewerAction()
        {
            InitializeComponent();
          
        }

        public PreviewerAction(EnityAction action)
        {
            InitializeComponent();
            this.desingerAction = action;
            mEntity = action.SourceObje as EntityPreview;
            mIsEidt = true;
            this.Loaded += PreviewerAction_Loaded;
           
        }
        private void PreviewerAction_Loaded(object sender, RoutedEventArgs e)
        {
            WinTitle.MouseDown += WinTitle_MouseDown;
            comBox_Prelist.ItemsSource = EntityPreview.All;
            comBox_Prelist.SelectedValuePath = "ID";
            comBox_Prelist.DisplayMemberPath = "Name";
            // Condition "ChangeSourceName" checks rbName and "SetDevCode" checks setDevCode; any
            // other value leaves the radios as the XAML sets them.
            if (desingerAction.Condition == "ChangeSourceName")
            {
                rbName.IsChecked = true;
            }
            if (desingerAction.Condition == "SetDevCode")
            {
                setDevCode.IsChecked = true;
            }
            // The selection is set after ItemsSource so it can match an item in EntityPreview.All;
            // an entity not in that list leaves nothing selected.
            comBox_Prelist.SelectedItem = mEntity;
            txtValue.Text = desingerAction.Action;
        }
        public PreviewerAction(ObservableCollection<EnityAction> mouseActionList, EntityPreview dragWebBrowser, EnityAction action)
        {
            InitializeComponent();
            this.mouseActionList = mouseActionList;
            this.mEntity = dragWebBrowser;
            this.desingerAction = action;
            this.Loaded += PreviewerAction_Loaded;

        }
        public ActionSourceType ActionType
        {
      
            get { return ActionSourceType.Previewer; }
        }
        public Window AcitionView(ObservableCollection<EnityAction> mouseActionList, object dragInfo, EnityAction action)
        {
            return new PreviewerAction(mouseActionList, dragInfo as EntityPreview, action);
        }

        public Window AcitionView(EnityAction action)
        {
            return new PreviewerAction(action);
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
         
            // This is null when no preview is selected.
            desingerAction.SourceObje = comBox_Prelist.SelectedItem as EntityPreview;
            desingerAction.Action = txtValue.Text.Trim();
            // Condition holds the Tag of the checked radio, and setDevCode is the fallback when
            // neither of the other two is checked. Loaded can restore the radio only if those Tags
            // match the strings it compares against.
            if (rbUrl.IsChecked == true)
            {
                desingerAction.Condition = rbUrl.Tag.ToString();
            }
            else if (rbName.IsChecked == true)
            {
                desingerAction.Condition = rbName.Tag.ToString();
            }
            else
            {
                desingerAction.Condition = setDevCode.Tag.ToString();
            }
            if (!mIsEidt)
            {
                mouseActionList.Add(desingerAction);
            }
            
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so other buttons are ignored here.
            if (Mouse.LeftButton != MouseButtonState.Pressed)
                return;
            DragMove();
        }

        /// <summary>
        /// This swaps the close icon to its hover image, and MouseLeave puts the normal one back.
        /// </summary>
        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Controls.Image).Source = new BitmapImage(new Uri(@"Resources\CloseOver.png", UriKind.Relative));
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Controls.Image).Source = new BitmapImage(new Uri(@"Resources\Close.png", UriKind.Relative));
        }

        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }
        
    }
}

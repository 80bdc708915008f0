/*
 * Dialog that binds a feedback action to a marked control. On load it lists the client memories
 * from the monitor and shows the expression for the marked control's property; on OK it writes the
 * marked source and a value into the action. The constructor fixes through isEdit whether the
 * action is changed in place or added. In add mode the action is appended to the shared action
 * list only if it is not already there.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using EvvoNor.Contract;
using EvvoNor.Enity;

namespace EvvoNor.View
{
    /// <summary>
    /// FeedbackAction.xaml 的交互逻辑
    /// </summary>
    public partial class FeedBackAction : Window
    {
     
        /// <summary>
        /// Caller-owned list; only add mode reads it, and the edit-only constructor leaves it null.
        /// </summary>
        ObservableCollection<EnityAction> mouseActionList;
        /// <summary>
        /// Marked control whose expression is shown; in edit mode it is replaced on load by the
        /// action's own source.
        /// </summary>
        EnityMarked dragMarked;
        
        EnityAction desingerAction;
        bool isEdit = false;
       
        public FeedBackAction()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An action already in the list means the dialog edits that entry; a new one is added on OK.
        /// </summary>
        public FeedBackAction(ObservableCollection<EnityAction> mouseActionList, EnityMarked dragMarked, EnityAction action)
        {
            InitializeComponent();

            this.mouseActionList = mouseActionList;

            this.dragMarked = dragMarked;

            this.desingerAction = action;

            if(desingerAction != null && mouseActionList.Contains(desingerAction))
                this.isEdit = true;


        }

        /// <summary>
        /// Edit-only entry point: the marked source is read from the action itself when the window
        /// loads.
        /// </summary>
        public FeedBackAction(EnityAction action)
        {
            InitializeComponent();

            this.desingerAction = action;
            this.isEdit = true;

        }

        private void FeedBackAction_Loaded(object sender, RoutedEventArgs e)
        {
            // 新增和编辑都从客户端存储器填存储器列表
            var mem = Global.Current.Monitor.GetAllClientMemory();
            if (mem != null)
            {
                // Each entry shows the memory's name and keeps its ID in Tag, so the box order
                // follows the order the monitor returns.
                foreach (var v in mem)
                {
                    var item = new ComboBoxItem();
                    item.Content = v.Value.Name;
                    item.Tag = v.Value.ID;
                    this.cboxMemory.Items.Add(item);
                }
            }
           
            // Index 0 is the only choice btnOk_Click acts on; with at least one memory it is the
            // first memory listed.
            this.cboxMemory.SelectedIndex = 0;
            if (isEdit)
            {
                dragMarked = desingerAction.SourceObje as EnityMarked;

            }
            // Needs dragMarked set: from the three-argument constructor in add mode, or from the
            // action's SourceObje in edit mode.
            this.txtExpress.Text = Global.Current.GetActionValue(dragMarked.Control, dragMarked.Property);
            
           
            
        }

       
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if(isEdit)
            {
                desingerAction.SourceObje=dragMarked;
            
                // 修改的是动作本身，不需要动作列表
                var action = desingerAction;


                // Only index 0 writes RightVal, and only when the expression box is non-empty; an
                // empty box takes focus and returns with the dialog still open, and other indexes
                // leave RightVal as it was.
                switch(this.cboxMemory.SelectedIndex)
                {
                    case 0: if (this.txtExpress.Text == "")
                    {
                        this.txtExpress.Focus();
                        return;
                    }
                        else action.RightVal = this.cboxMemory.Text; break;
                    default:break;

                }
            }
            else
            {
                // An action already in the list is left untouched, yet the dialog still closes
                // with true.
                if(mouseActionList.Contains(desingerAction) == false)
                {
                    desingerAction.SourceObje=dragMarked;
                    switch(this.cboxMemory.SelectedIndex)
                    {
                        case 0:if (this.txtExpress.Text == "")
                        {
                            this.txtExpress.Focus();

                            return;
                        }
                        else desingerAction.RightVal = this.cboxMemory.Text; break;
                            
                        default: break;

                    }
                    
                    mouseActionList.Add(desingerAction);

                }
            }


            // Setting DialogResult closes the window and is valid only when it was opened with
            // ShowDialog.
            this.DialogResult=true;

        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult=false;
        }

         /// <summary>
         /// Hovering swaps the close image between two relative resource paths; clicking it closes
         /// without a DialogResult, so ShowDialog returns false.
         /// </summary>
         private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            this.imgClose.Source = new BitmapImage(new Uri("Resources/Images/lb1.png", UriKind.Relative));
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            this.imgClose.Source = new BitmapImage(new Uri("Resources/Images/lb.png", UriKind.Relative));
        }

        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

    }
}

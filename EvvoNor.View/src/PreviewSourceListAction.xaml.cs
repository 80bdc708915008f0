/*
 * Dialog that configures an action on a signal preview list. The chosen radio button decides the
 * text stored in the action's RightVal: page, group filter, previous page or next page. The
 * dragged preview list only feeds the title binding. On OK the action gets a fresh
 * EnitySignalPreviewList as Source and goes through the shared action list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using EvvoNor.Contract;
using EvvoNor.Enity;

namespace EvvoNor.View
{
    /// <summary>
    ///PreviewSourceListAction.xaml 的交互逻辑
    /// </summary>
    public partial class PreviewSourceListAction : Window
    {
     
        ObservableCollection<EnityAction> mouseActionList;
        /// <summary>
        /// Only used as the DataContext of the title bar on load.
        /// </summary>
        EnitySignalPreviewList dragSource;
        
        EnityAction desingerAction;

        public PreviewSourceListAction(ObservableCollection<EnityAction> mouseActionList, EnitySignalPreviewList dragObj, EnityAction action)
        {
            InitializeComponent();

           
            


            this.mouseActionList = mouseActionList;

            this.dragSource = dragObj;

            this.desingerAction = action;


        }

        /// <summary>
        /// radioChange shows and enables the group box; PageType_Checked hides it with Hidden,
        /// which keeps its layout space, and leaves IsEnabled as it was.
        /// </summary>
        private void radioChange_Checked(object sender, RoutedEventArgs e)
        {
            this.txtGroup.IsEnabled = true;
            this.txtGroup.Visibility = Visibility.Visible;
        }

    
        private void PreviewSourceListAction_Loaded(object sender, RoutedEventArgs e)
        {
            this.WinTitle.DataContext = this.dragSource;
        }

        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // With no action the dialog still closes with true and nothing is changed.
            if (desingerAction != null)
            {
                // A new, empty preview list becomes the Source in every branch, not the dragged
                // one.
                EnitySignalPreviewList previewSource = new EnitySignalPreviewList();
                if (this.page.IsChecked==true)
                {
                     desingerAction.Source=previewSource;
                     desingerAction.RightVal = "page";
                     mouseActionList.Add(desingerAction);
                     mouseActionList.Remove(desingerAction as EnityAction);

                }
                else if (this.filter.IsChecked==true)
                {
                    int i=0;
                    // int.TryParse accepts surrounding spaces and a sign, and the raw text is
                    // stored, so " 3" yields RightVal "group, 3".
                    if(int.TryParse(this.txtGroup.Text, out i))
                    {
                     desingerAction.Source=previewSource;
                     desingerAction.RightVal = "group,"+this.txtGroup.Text;
                     mouseActionList.Add(desingerAction);
                     mouseActionList.Remove(desingerAction as EnityAction);
                    }
                    else
                    {
                        // A non-integer group keeps the dialog open after the message.
                        MessageBox.Show("分组号只能是整数！");
                        return ;
                    }
                }
                else
                {
                    
                    // With neither page nor filter checked, previous selects pagePrevious and
                    // anything else selects pageNext.
                    if(this.previous.IsChecked==true)
                    {
                        this.desingerAction.RightVal="pagePrevious";
                    }
                    else
                    {
                        this.desingerAction.RightVal="pageNext";
                    }
                    desingerAction.Source=previewSource;
                    mouseActionList.Add(desingerAction);
                    mouseActionList.Remove(desingerAction as EnityAction);
                }

            }
           

            this.DialogResult = true;
        }

        /// <summary>
        /// Cancel and the close image both close without a DialogResult, so ShowDialog returns
        /// false.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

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

        private void PageType_Checked(object sender, RoutedEventArgs e)
        {
            this.txtGroup.Visibility = Visibility.Hidden;
        }

     

    }
}

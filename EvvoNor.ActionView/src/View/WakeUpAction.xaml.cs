/*
 * Dialog that binds a 12-character MAC address to a marked object as an action. One constructor
 * serves a new action and keeps the list to append to; the other edits an existing action, taking
 * its source from SourceObje and pre-filling the address. btnOk_Click checks the text, then writes
 * source, address and the marked object's ID into the action, appending it only for a new one.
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
    /// APP唤醒
    /// </summary>
    public partial class WakeUpAction : Window
    {
        #region 属性

        private ObservableCollection<EnityAction> mouseActionList;
        private EnityMarked dragMarked;
        private EnityAction desingerAction = null;
        /// <summary>
        /// Set only by the edit constructor; it decides whether OK appends to mouseActionList,
        /// which stays null when editing.
        /// </summary>
        private bool isEdit;

        #endregion

        #region 构造函数

        /// <summary>
        /// 新增查询
        /// </summary>
        /// <param name="mouseActionList"></param>
        /// <param name="dragMarked"></param>
        /// <param name="action"></param>
        public WakeUpAction(ObservableCollection<EnityAction> mouseActionList, EnityMarked dragMarked, EnityAction action)
        {
            InitializeComponent();
            this.mouseActionList = mouseActionList;
            this.dragMarked = dragMarked;
            desingerAction = action;
        }

        /// <summary>
        /// 修改查询
        /// </summary>
        /// <param name="action"></param>
        public WakeUpAction(EnityAction action)
        {
            InitializeComponent();
            desingerAction = action;
            dragMarked = action.SourceObje as EnityMarked;
            // Action holds the address, so editing shows the previously saved value.
            this.txtAddress.Text = action.Action;
            isEdit = true;
        }

        #endregion

        #region 事件

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtAddress.Text))
            {
                MessageBox.Show("MAC地址不能为空！");
                return;
            }
            // Only the length is checked: "001122334455" passes, while "00:11:22:33:44:55" (17
            // characters) is rejected, and non-hex letters are not caught.
            if (txtAddress.Text.Length != 12)
            {
                MessageBox.Show("MAC地址格式不正确！");
                return;
            }
            // The source is written back so both paths end with the marked object attached to the
            // action.
            desingerAction.SourceObje = dragMarked;
            desingerAction.Action = txtAddress.Text;
            // Condition stores the marked object's ID rather than a mode name.
            desingerAction.Condition = dragMarked.ID;
            if (!isEdit)
                mouseActionList.Add(desingerAction);
            this.Close();

        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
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
    }
}

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvvoNor.UC
{
    /// <summary>
    /// 可编辑文本：平时以文本块显示 Text，EidtBox 切换为输入框，EditTextSave 保存输入并切回文本块
    /// </summary>
    public class UCTextBlock : UserControl
    {
        /// <summary>
        /// BindsTwoWayByDefault makes a binding to Text receive edits without Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(UCTextBlock),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextChanged));

        private readonly TextBlock txtBlock = new TextBlock { VerticalAlignment = VerticalAlignment.Center, TextTrimming = TextTrimming.CharacterEllipsis };
        private readonly TextBox txtBox = new TextBox { VerticalAlignment = VerticalAlignment.Center, Visibility = Visibility.Collapsed };

        public UCTextBlock()
        {
            var grid = new Grid();
            grid.Children.Add(txtBlock);
            // Both children sit in the same grid cell; only one is visible at a time.
            grid.Children.Add(txtBox);
            this.Content = grid;
            // 回车保存，Esc 放弃修改
            txtBox.KeyDown += TxtBox_KeyDown;
            // Clicking elsewhere commits the edit, just as Enter does.
            txtBox.LostFocus += (s, e) => EditTextSave();
        }

        /// <summary>
        /// 显示的文本
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// 是否处于编辑状态
        /// </summary>
        private bool IsEditing
        {
            get { return txtBox.Visibility == Visibility.Visible; }
        }

        /// <summary>
        /// 进入编辑：输入框显示当前文本并获得焦点
        /// </summary>
        public void EidtBox()
        {
            // The box is refreshed from Text only here, so each edit starts from the current
            // value.
            txtBox.Text = Text;
            txtBox.Visibility = Visibility.Visible;
            txtBlock.Visibility = Visibility.Collapsed;
            txtBox.Focus();
            txtBox.SelectAll();
        }

        /// <summary>
        /// 保存编辑：输入框的内容写回 Text，切回文本块；不在编辑状态时不做任何事
        /// </summary>
        public void EditTextSave()
        {
            // Enter and LostFocus can both call this; the guard keeps a second call from saving
            // again.
            if (!IsEditing)
            {
                return;
            }
            // Text is written before the box is hidden, so the text block already shows the new
            // value when it reappears.
            Text = txtBox.Text;
            EndEdit();
        }

        private void EndEdit()
        {
            txtBox.Visibility = Visibility.Collapsed;
            txtBlock.Visibility = Visibility.Visible;
        }

        private void TxtBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                EditTextSave();
                // Marked handled so Enter does not reach parent handlers, such as a default
                // button.
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                // The box is hidden without writing Text. If LostFocus fires afterwards, IsEditing
                // is already false and the discarded text is not saved.
                EndEdit();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only the text block follows Text; the input box is refreshed when editing begins.
        /// </summary>
        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((UCTextBlock)d).txtBlock.Text = (string)e.NewValue;
        }
    }
}

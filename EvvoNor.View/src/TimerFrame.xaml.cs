/*
 * Dialog for adding or editing a named timer whose interval is entered as hours, minutes, seconds
 * and milliseconds. The parameterless constructor proposes a name from the count of existing
 * timers, and the other keeps the timer to edit and fills the fields from its span. OK validates
 * the fields and the name against the presentation's timers. It then writes the name and span into
 * the edited timer, or into a new one that goes to the service's AddTimer.
 */
using System;
using System.Windows;
using System.Windows.Input;
using EvvoNor.Enity;
using System.Windows.Controls;

namespace EvvoNor.View
{
    /// <summary>
    /// TimerProperty.xaml 的交互逻辑
    /// </summary>
    public partial class TimerProperty : Window
    {
        /// <summary>
        /// 正在修改的定时器；新增时为 null
        /// </summary>
        private EnityTimer editTimer;

        public TimerProperty()
        {
            InitializeComponent();
            // With three timers already present the proposed name is 4号定时器; uniqueness is only
            // checked on OK.
            this.textName.Text = Instance.Presentation.TimerCollection.Count + 1 + "号定时器";
        }

        /// <summary>
        /// Also used with null, which leaves all fields blank; a non-null timer pre-fills them and
        /// OK changes that timer.
        /// </summary>
        public TimerProperty(EnityTimer t)
        {
            InitializeComponent();
            this.editTimer = t;
            if (t != null)
            {
                this.textName.Text = t.Name;
                // Hours come from TotalHours cut to an integer, so a span of 1 day 2 hours shows
                // 26 and whole days are kept. The other fields show the components below an hour.
                this.textH.Text = (int)t.span.TotalHours + "";
                this.textM.Text = t.span.Minutes + "";
                this.textS.Text = t.span.Seconds + "";
                this.textMS.Text = t.span.Milliseconds + "";
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            int k;
            string msgResult = "";
            // An unreadable hour field is replaced by 0 instead of being rejected, unlike the
            // other fields.
            if (!Int32.TryParse(textH.Text, out k))
            {
                textH.Text = "0";
            }
            // Minutes and seconds must parse and be at most 59, and milliseconds at most 999. Any
            // failure shows one message and leaves the dialog open.
            if (!Int32.TryParse(textM.Text, out k) || Convert.ToInt32(textM.Text) > 59)
            {
                if (Instance.Service.DisplayBox("请输入正确的定时器参数", "确定", "")){}
                return;
            }
            if (!Int32.TryParse(textS.Text, out k) || Convert.ToInt32(textS.Text) > 59)
            {
                if (Instance.Service.DisplayBox("请输入正确的定时器参数", "确定", "")){}
                return;
            }
            if (!Int32.TryParse(textMS.Text, out k) || Convert.ToInt32(textMS.Text) > 999)
            {
                if (Instance.Service.DisplayBox("请输入正确的定时器参数", "确定", "")){}
                return;
            }

            //验证定时器是否存在
            EnityEvent ev = Instance.Presentation as EnityEvent;
            foreach (var timer in ev.TimerCollection)
            {
                // Comparing against editTimer by reference lets an edited timer keep its own name
                // without counting as a duplicate.
                if (timer != editTimer && timer.Name == textName.Text)
                {
                    if (Instance.Service.DisplayBox("定时器名称已存在，请重新输入！", "确定", "")){}
                    return;
                }
            }

            foreach (var expected in Instance.Presentation.TimerCollection)
            {
                if (expected != editTimer && expected.Name == this.textName.Text)
                {
                    msgResult = "定时器名称重复，请重新输入！";
                    break;
                }
            }

            if (msgResult != "")
            {
                if (Instance.Service.DisplayBox(msgResult, "确定", "")){}
                return;
            }

            // Runs after the name checks and refuses a span of all zeros, so 0 h 0 m 0 s 1 ms is
            // the smallest accepted interval.
            if (Convert.ToInt32(textH.Text) == 0 && Convert.ToInt32(textM.Text) == 0 && Convert.ToInt32(textS.Text) == 0 && Convert.ToInt32(textMS.Text) == 0)
            {
                if (Instance.Service.DisplayBox("定时器参数不能全部为0", "确定", "")){}
                return;
            }

            EnityTimer t = editTimer ?? new EnityTimer();
            t.Name = this.textName.Text;
            // Days are passed as 0 and hours go in without an upper limit, so 26 hours becomes 1
            // day 2 hours. TotalHours reads that back as 26 on the next edit.
            t.span = new TimeSpan(0, Convert.ToInt32(textH.Text), Convert.ToInt32(textM.Text), Convert.ToInt32(textS.Text), Convert.ToInt32(textMS.Text));
            // Adding goes through the service instead of changing TimerCollection here; an edited
            // timer is changed in place.
            if (editTimer == null)
                Instance.Service.AddTimer(t);
            this.DialogResult = true;
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #region 基本标题功能实现
        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            imgClose.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/EvvoNor.View;component/Resources/close_win_mouseover.png", UriKind.Relative));
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            imgClose.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/EvvoNor.View;component/Resources/close_win.png", UriKind.Relative));
        }

        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
        #endregion

    }
}

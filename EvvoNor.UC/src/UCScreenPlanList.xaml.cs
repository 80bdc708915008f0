/*
 * Designer control for a screen plan list entity: it keeps the entity, shows its screen code once
 * the control has loaded, and answers the IDesignerUC geometry queries straight from the entity's
 * fields.
 */
using System.Windows;
using System.Windows.Controls;
using EvvoNor.Contract;
using EvvoNor.Enity;
using System.ComponentModel.Composition;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCScreenPlanList.xaml 的交互逻辑
    /// </summary>
    public partial class UCScreenPlanList : UserControl, IDesignerUC
    {
        EnityScreenPlanList info;
        public UCScreenPlanList(EnityScreenPlanList _info)
        {
            InitializeComponent();
            info = _info;
            this.Loaded += new RoutedEventHandler(UCScreenPlanList_Loaded);
        }

        /// <summary>
        /// The screen code is copied only once, at load time, so a later change to ScreenCode does
        /// not show on this instance; the property editor builds a new control after each edit.
        /// </summary>
        void UCScreenPlanList_Loaded(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.Invoke(() =>
            {
                screenCode.Text = info.ScreenCode;
            });
        }

        public double GetHeight()
        {
            return info.Height;
            
        }

        public object GetInfo()
        {
            return info;
        }

        public double GetLeft()
        {
            return info.Left;
        }

        public double GetTop()
        {
            return info.Top;
        }

        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return info.Width;
        }

        public string GetItemType()
        {
            return "ScreenPlanList";
        }
    }
}

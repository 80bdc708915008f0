/*
 * MEF-exported property editor for screen plan list entities. The parameterless instance acts as a
 * factory: GetUCProperty opens an editor on an existing or new entity, and GetUC wraps an entity
 * in its designer control. An editor shows the entity's position relative to its owning window. On
 * OK it writes the fields back, adds the entity to the shared list if absent, notifies the
 * designer and closes itself.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvvoNor.Contract;
using EvvoNor.Enity;
using System.ComponentModel.Composition;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCScreenPlanListProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCScreenPlanListProperty : UserControl, IUCProperty
    {
        private EnityScreenPlanList ScreenPlan;
        EventNotify notify;
        EnityWindow win;
        public UCScreenPlanListProperty()
        {
            InitializeComponent();
        }


        public UCScreenPlanListProperty(EnityScreenPlanList info, EventNotify eventNotify)
        {
            InitializeComponent();
            ScreenPlan = info;
            notify = eventNotify;
            // The owning window's origin converts between stored and shown positions: with entity
            // Left 300 and window Left 100 the field shows 200, and OK stores 200 + 100 = 300
            // again.
            win = EnityWindow.GetWindowByID(ScreenPlan.WindowID);
            textHeight.Value = info.Height;
            textLeft.Value = info.Left - win.Left;
            textTop.Value = info.Top-win.Top;
            textWidht.Value = info.Width;
            textName.Text = info.Name;
            textScreenCode.Text = ScreenPlan.ScreenCode;
            this.cbOri.SelectedIndex = (int)info.Orientation;
            // Empty color strings leave a picker unset; OK only overwrites a color whose picker
            // has a value, so an unset picker keeps the stored string.
            if (!string.IsNullOrEmpty(info.BorderBrush))
                this.bgColor.SelectedColor = (Color)ColorConverter.ConvertFromString(info.BorderBrush);
            if (!string.IsNullOrEmpty(info.ScreenColor))
                this.color_Screen.SelectedColor = (Color)ColorConverter.ConvertFromString(info.ScreenColor);
            if (!string.IsNullOrEmpty(info.WindowsColor))
                this.color_Win.SelectedColor = (Color)ColorConverter.ConvertFromString(info.WindowsColor);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // If any position or size field is empty, OK does nothing: the entity is unchanged and
            // the editor stays open.
            if (!textLeft.Value.HasValue || !textTop.Value.HasValue || !textWidht.Value.HasValue
                || !textHeight.Value.HasValue)
            {
                return;
            }
            ScreenPlan.Name = textName.Text;
            ScreenPlan.Left = (int)textLeft.Value + win.Left;
            ScreenPlan.Height = (int)textHeight.Value;
            ScreenPlan.Width = (int)textWidht.Value;
            ScreenPlan.Top = (int)textTop.Value + win.Top;
            ScreenPlan.ScreenCode = textScreenCode.Text;
            ScreenPlan.Orientation = (EvvoNor.Enity.Orientation)this.cbOri.SelectedIndex;
           
            // SolidColorBrush.ToString yields a hex color string, the form ColorConverter parses
            // when the editor is reopened.
            if (this.bgColor.SelectedColor.HasValue)
                ScreenPlan.BorderBrush = new SolidColorBrush(this.bgColor.SelectedColor.Value).ToString();
            if(this.color_Screen.SelectedColor.HasValue)
                ScreenPlan.ScreenColor = new SolidColorBrush(this.color_Screen.SelectedColor.Value).ToString();
            if (this.color_Win.SelectedColor.HasValue)
                ScreenPlan.WindowsColor = new SolidColorBrush(this.color_Win.SelectedColor.Value).ToString();
            // Membership is checked by reference, so an entity already in the shared list, whether
            // edited or newly created, is not added again.
            bool exits = false;
            foreach (var a in EnityScreenPlanList.All)
            {
                if ((object)a == (object)ScreenPlan)
                    exits = true;
            }
            if (!exits)
                EnityScreenPlanList.All.Add(ScreenPlan);
            notify.OnPropertyEidt(new UCScreenPlanList(ScreenPlan), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            EventNotify.OnCloseUC(this.Tag);
        }


        public string GetUCName()
        {
            return "ScreenPlanList";
        }

        public object GetUCProperty(UCObject ucInfo)
        {

            if (ucInfo.EnityObj != null)
            {
                return new UCScreenPlanListProperty(ucInfo.EnityObj as EnityScreenPlanList, ucInfo.Notify);
            }
            else
            {
                // With no entity supplied, a new one is made at the designer-given position inside
                // window WinID, sized 150 wide by 500 tall.
                var p = EnityScreenPlanList.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID);              
                p.Width = 150;
                p.Height = 500;
                return new UCScreenPlanListProperty(p,ucInfo.Notify);
            }
        }


        public IDesignerUC GetUC(object enityInfo)
        {
           return new UCScreenPlanList(enityInfo as EnityScreenPlanList);
        }
    }


}

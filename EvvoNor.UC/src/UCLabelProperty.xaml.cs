/*
 * Edits a label entity in a property panel exported through MEF as IUCProperty, where the
 * parameterless instance serves only as a factory for GetUCProperty and GetUC. The entity is
 * loaded into the fields on Loaded, which also looks up the owning window, so OK depends on Loaded
 * having run. OK validates the fields, writes every field back with positions converted from
 * window-relative to absolute, adds the entity to EnityLable.All when absent, and raises the edit
 * and close notifications. Cancel only closes, because nothing is written to the entity before OK.
 */
using AIO.Common;
using EvvoNor.Contract;
using EvvoNor.Enity;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvvoNor.UC
{
    /// <summary>
    /// lablePeoperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCLabelProperty : UserControl, IUCProperty
    {
        EvvoNor.Enity.EnityLable label = null;
        EvvoNor.Enity.EnityWindow win = null;
        EventNotify  notify = null;
        public UCLabelProperty()
        {
            InitializeComponent();

        }
        public UCLabelProperty(EvvoNor.Enity.EnityLable label, EventNotify eventNotify)
        {
            InitializeComponent();

            this.notify = eventNotify;
            this.label = label;
            this.Loaded += new RoutedEventHandler(LableProperty_Loaded);


        }

        void LableProperty_Loaded(object sender, RoutedEventArgs e)
        {
            win = EvvoNor.Enity.EnityWindow.GetWindowByID(this.label.WindowID);
            // Foreground must be a SolidColorBrush here. The explicit cast throws for any other
            // brush type; a new label with no foreground leaves the picker unset.
            if (this.label.Foreground != null)
                fgColor.SelectedColor = ((SolidColorBrush)this.label.Foreground).Color;
            this.textName.Text = this.label.Name;
            // Shown positions are relative to the window: a label at Top 250 in a window at Top
            // 200 shows 50.
            this.textLeft.Value = this.label.Left - win.Left;
            this.textTop.Value = this.label.Top - win.Top;
            this.textWidth.Value = this.label.Width;
            this.textHeight.Value = this.label.Height;
            this.cbIsSyn.IsChecked = this.label.isSyn;
            // Combo items are matched by their Tag string; if no Tag equals the stored value,
            // nothing is selected.
            foreach (ComboBoxItem item in this.cboxAlignment.Items)
            {
                if (item.Tag.ToString() == label.Alignment)
                {
                    this.cboxAlignment.SelectedValue = item;
                    break;
                }
            }
            foreach (ComboBoxItem item in this.cboxFont.Items)
            {
                if (item.Tag.ToString() == label.Font)
                {
                    this.cboxFont.SelectedValue = item;
                    break;
                }
            }
            this.textText.Text = label.Text;

            this.txtFontSize.Value = this.label.FontSize;
           

        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            string msg = CheckAvailability();
            if (msg != "")
            {
                MessageBox.Show(msg);
                return;
            }
            this.label.Name = this.textName.Text;
            // CheckAvailability has confirmed that each spin box holds a value before Value.Value
            // is read.
            this.label.Left = (int)textLeft.Value.Value + this.win.Left;
            this.label.Height = (int)textHeight.Value.Value;
            this.label.Width = (int)textWidth.Value.Value;
            this.label.Top = (int)textTop.Value.Value + this.win.Top;
            this.label.Text = this.textText.Text;
            // The int cast drops any fraction, so a font size of 12.7 becomes 12.
            this.label.FontSize = (int)txtFontSize.Value.Value;
            this.label.isSyn = cbIsSyn.IsChecked.Value;

            // With no selection, the stored Font and Alignment keep their previous values, and an
            // empty colour picker keeps the old Foreground.
            if (this.cboxFont.SelectedIndex >= 0)
            {
                this.label.Font = (this.cboxFont.Items[this.cboxFont.SelectedIndex] as ComboBoxItem).Tag.ToString();
            }
            if (this.cboxAlignment.SelectedIndex >= 0)
            {
                this.label.Alignment = (this.cboxAlignment.Items[this.cboxAlignment.SelectedIndex] as ComboBoxItem).Tag.ToString();
            }
            if (fgColor.SelectedColor.HasValue)
            {
                this.label.Foreground = new SolidColorBrush(fgColor.SelectedColor.Value);
            }
            
            // The entity is added to the shared All list only when no item compares equal with ==,
            // so editing an existing label does not list it twice.
            bool isExist = false;
            foreach (EnityLable item in EnityLable.All)
            {
                if (item == label)
                {
                    isExist = true;
                }
            }
            if (!isExist)
            {
                EnityLable.All.Add(this.label);
            }

            
            // Listeners receive a new UCLabel built from the updated entity, and the panel is then
            // closed through its Tag.
            notify.OnPropertyEidt(new UCLabel(this.label), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            EventNotify.OnCloseUC(this.Tag);
        }
        /// <summary>
        /// Returns an empty string when valid; otherwise it returns one newline-prefixed message
        /// for an empty name and one for each spin box without a value, font size included.
        /// </summary>
        string CheckAvailability()
        {
            var msg = new StringBuilder();

            if (this.textName.Text.Trim().Length <= 0)
                msg.Append("\n【名称】不能为空");
            if (!textLeft.Value.HasValue)
                msg.Append("\n【左】格式不正确");
            if (!textTop.Value.HasValue)
                msg.Append("\n【上】格式不正确");
            if (!textWidth.Value.HasValue)
                msg.Append("\n【宽】格式不正确");
            if (!textHeight.Value.HasValue)
                msg.Append("\n【高】格式不正确");
            if (!this.txtFontSize.Value.HasValue)
                msg.Append("\n【文字大小】格式不正确");
        
            return msg.ToString();
        }


        public string GetUCName()
        {
            return "Lable";
        }

        public  object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
                return new UCLabelProperty(ucInfo.EnityObj as EnityLable, ucInfo.Notify);
            else
            {
                // A missing entity is replaced by a new EnityLable at the position and window ID
                // carried by ucInfo.
                return new UCLabelProperty(EnityLable.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
            }
        }

        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCLabel(enityInfo as EnityLable);
        }

        private void CboxAlignment_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void CboxFont_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}

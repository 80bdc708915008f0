/*
 * Edits a date-time element in a property panel. The constructor fills the form from an
 * EntityDateTime, showing Left and Top relative to the element's window. OK writes the form back,
 * adds the entity to EntityDateTime.All if it is absent, and passes a new UCDateTime to the
 * EventNotify. Cancel only closes the panel, because nothing reaches the entity before OK.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel.Composition;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCDateTimeProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCDateTimeProperty : UserControl, IUCProperty
    {
        private EntityDateTime  entityTime;
        private EventNotify notify;
        private EnityWindow win;
        public UCDateTimeProperty()
        {
            InitializeComponent();
        }

        public UCDateTimeProperty(EntityDateTime info, EventNotify eventNotify)
        {
            InitializeComponent();
            this.entityTime = info;
            this.notify = eventNotify;
            win = EnityWindow.GetWindowByID(info.WindowID);
            textHeight.Value = info.Height;
            // Positions are window-relative: an entity Left of 350 in a window at Left 100 shows
            // as 250, and OK adds the 100 back.
            textLeft.Value = info.Left - win.Left;
            textTop.Value = info.Top - win.Top;
            textWidht.Value = info.Width;
            textName.Text = info.Name;
            textFontSize.Value = info.FontSize;
            textFormat.Text = info.Format;
            if(!string.IsNullOrEmpty(info.Foreground))
            {
                // ColorConverter turns the stored colour string, such as the "#AARRGGBB" text OK
                // writes, back into the picker's colour.
                this.bgColor.SelectedColor = (Color)ColorConverter.ConvertFromString(info.Foreground);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            EventNotify.OnCloseUC(this.Tag);
        }

        /// <summary>
        /// The format check runs before any field is assigned, so an empty format leaves the
        /// entity unchanged.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(textFormat.Text))
            {
                MessageBox.Show("时间格式不能为空");
                return;
            }
            // Each of the five numeric fields is read through .Value below, so every one of them
            // must hold a value.
            if (!textLeft.Value.HasValue || !textTop.Value.HasValue || !textWidht.Value.HasValue
                || !textHeight.Value.HasValue || !textFontSize.Value.HasValue)
            {
                MessageBox.Show("数值不能为空");
                return;
            }
            entityTime.Name = textName.Text;
            entityTime.Left = (int)textLeft.Value.Value + win.Left;
            entityTime.Height = (int)textHeight.Value.Value;
            entityTime.Width = (int)textWidht.Value.Value;
            entityTime.Top = (int)textTop.Value.Value + win.Top;
            entityTime.Format = textFormat.Text;
            entityTime.FontSize = (int)textFontSize.Value.Value;
            if(this.bgColor.SelectedColor != null)
            {
                // A SolidColorBrush prints as "#AARRGGBB". With no colour picked, the old
                // Foreground is kept.
                entityTime.Foreground = new SolidColorBrush(this.bgColor.SelectedColor.Value).ToString();
            }
            bool isUp = false;
            // The entity joins All only if no item equals it. Re-editing an existing element
            // therefore adds no duplicate, and a new one from GetUCProperty is added on its first
            // OK.
            foreach (EntityDateTime item in EntityDateTime.All)
            {
                if (item == this.entityTime)
                {
                    isUp = true;
                }
            }
            if (!isUp)
            {
                EntityDateTime.All.Add(entityTime);
            }
            // The designer receives a fresh UCDateTime built on the updated entity, and the panel
            // is then closed through its Tag.
            notify.OnPropertyEidt(new UCDateTime(entityTime), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        public string GetUCName()
        {
            return "DateTime";
        }

        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCDateTimeProperty(ucInfo.EnityObj as EntityDateTime, ucInfo.Notify);
            }
            else
            {
                // With no entity yet, one is created at the requested point in window WinID and
                // sized 200 by 70. It reaches All only once OK is clicked.
                EntityDateTime enity = EntityDateTime.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID);
                enity.Width = 200;
                enity.Height = 70;
                return new UCDateTimeProperty(enity, ucInfo.Notify);
            }
        }

        public IDesignerUC GetUC(Object enityInfo)
        {
            return new UCDateTime(enityInfo as EntityDateTime);
        }
    }
}

/*
 * Edits an image entity in a property panel exported through MEF as IUCProperty, where the
 * parameterless instance acts only as a factory for GetUCProperty and GetUC. A panel's constructor
 * snapshots the entity's icon, resource and size, and shows its position relative to the owning
 * window. Dropping an icon replaces the picture and size at once. OK validates the fields, writes
 * name and geometry back, adds the entity to EnityImage.All when absent, and raises the edit and
 * close notifications. Cancel restores the snapshot and closes.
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
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace EvvoNor.UC
{
    /// <summary>
    /// ucImageProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCImageProperty : UserControl, IUCProperty
    {
        EvvoNor.Enity.EnityImage enImg = null;
        /// <summary>
        /// These values are captured on open so Cancel can undo a drop, which writes into the
        /// entity immediately.
        /// </summary>
        string savedBackIcon;
        string savedResourceID;
        int savedWidth;
        int savedHeight;
        EvvoNor.Enity.EnityWindow win = null;
        EventNotify notify = null;
        public UCImageProperty()
        {
            InitializeComponent();
        }
        public UCImageProperty(EvvoNor.Enity.EnityImage info, EventNotify eventNotify)
        {
            InitializeComponent();
            this.notify = eventNotify;
            this.enImg = info;
            savedBackIcon = enImg.BackIcon;
            savedResourceID = enImg.ResourceID;
            savedWidth = enImg.Width;
            savedHeight = enImg.Height;
            win = EvvoNor.Enity.EnityWindow.GetWindowByID(this.enImg.WindowID);
            this.txtHeight.Value = this.enImg.Height;
            // Entity positions are absolute, but the panel shows them relative to the window: a
            // window at Left 100 and an image at Left 130 show 30.
            this.txtLeft.Value = this.enImg.Left - win.Left;
            this.txtTop.Value = this.enImg.Top - win.Top;
            this.txtWidth.Value = this.enImg.Width;
            if (!string.IsNullOrEmpty(enImg.BackIcon))
            {
                this.imgBackgroup.Visibility = System.Windows.Visibility.Visible;
                this.imgBackgroup.Source = ResourceHelper.GetImage(enImg.BackIcon);
            }
            this.textName.Text = this.enImg.Name;
          
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            string msg = CheckAvailability();
            if (msg != "")
            {
                MessageBox.Show(msg);
                return;
            }
            this.enImg.Name = this.textName.Text;
            // CheckAvailability has confirmed that every spin box holds a value before Value.Value
            // is read. Adding the window offset back turns the relative 30 into the absolute 130.
            this.enImg.Left = (int)txtLeft.Value.Value + this.win.Left;
            this.enImg.Height = (int)txtHeight.Value.Value;
            this.enImg.Width = (int)txtWidth.Value.Value;
            this.enImg.Top = (int)txtTop.Value.Value + this.win.Top;

            // The entity is added to the shared All list only when no item compares equal with ==,
            // so editing an existing image does not list it twice.
            bool isExist = false;
            foreach (EnityImage item in EnityImage.All)
            {
                if (item == enImg)
                {
                    isExist = true;
                }
            }
            if (!isExist)
            {
                EnityImage.All.Add(this.enImg);
            }
            // The edit notification gets a fresh UCImage built from the updated entity before the
            // panel asks to be closed by its Tag.
            notify.OnPropertyEidt(new UCImage(this.enImg), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            enImg.BackIcon = savedBackIcon;
            enImg.ResourceID = savedResourceID;
            enImg.Width = savedWidth;
            enImg.Height = savedHeight;
            EventNotify.OnCloseUC(this.Tag);
        }

        private void imgBackgroup_Drop(object sender, DragEventArgs e)
        {

            // Only drag data carrying an EnityIcon is handled; anything else leaves the entity and
            // the picture as they were.
            EnityIcon icon = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;

            if (icon != null)
            {
                BitmapImage img = ResourceHelper.GetImage(icon.Path);
                 this.imgBackgroup.Source = img;
                 this.imgBackgroup.Visibility = System.Windows.Visibility.Visible;
                 this.enImg.BackIcon = icon.Path;
                this.enImg.ResourceID = icon.ID;
                // The image size follows the bitmap's pixel size and is copied into the spin
                // boxes, so OK writes that size back unless the user edits it.
                this.enImg.Width = Convert.ToInt32(img.PixelWidth);
                this.enImg.Height = Convert.ToInt32(img.PixelHeight);
                this.txtWidth.Value = this.enImg.Width;
                this.txtHeight.Value = this.enImg.Height;
             }
        }
         
         /// <summary>
         /// Returns an empty string when every field is valid; otherwise it returns one
         /// newline-prefixed message for an empty name and one for each spin box without a value.
         /// </summary>
         string CheckAvailability()
        {
            var msg = new StringBuilder();

            if (this.textName.Text.Trim().Length <= 0)
                msg.Append("\n【名称】不能为空");
            if (!txtLeft.Value.HasValue)
                msg.Append("\n【左】格式不正确");
            if (!txtTop.Value.HasValue)
                msg.Append("\n【上】格式不正确");
            if (!txtWidth.Value.HasValue)
                msg.Append("\n【宽】格式不正确"); 
             if (!txtHeight.Value.HasValue)
                msg.Append("\n【高】格式不正确"); 
             
               return msg.ToString();
        }


        public string GetUCName()
        {
            return "Image";
        } 
        /// <summary>
        /// Without an entity, a new EnityImage is created at the position and window ID carried by
        /// ucInfo.
        /// </summary>
        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
                return new UCImageProperty(ucInfo.EnityObj as EnityImage, ucInfo.Notify);
            else
            {
                return new UCImageProperty(EnityImage.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
            }
        }

        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCImage(enityInfo as EnityImage);
        }
    }
}

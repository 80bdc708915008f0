/*
 * Property panel for a login element, exported through MEF as an IUCProperty. The designer calls
 * GetUCProperty, which builds a panel around the existing login entity or around a new one made at
 * the drop position. The private constructor copies the entity into the form and turns its
 * absolute coordinates into ones relative to the owning window. OK validates the form and writes
 * the values back, adding the window offset again. It then registers a new entity in
 * EnityLogin.All, hands the designer a fresh UCLogin and closes the panel. Icon drops change the
 * entity at once.
 */
using MahApps.Metro.Controls;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using EvvoNor.Enity;
using EvvoNor.Contract;
using AIO.Common;


namespace EvvoNor.UC
{
    /// <summary>
    /// Interaction logic for UCLoginProperty.xaml
    /// </summary>
     [Export(typeof(IUCProperty))]
    public partial class UCLoginProperty : UserControl, IUCProperty
    {
        /// <summary>
        /// Owning window, looked up by the entity's WindowID; its Left and Top are the origin for
        /// the relative coordinates shown in the form.
        /// </summary>
        EnityWindow win;
        EventNotify notify;
        /// <summary>
        /// Starts as a blank entity so the parameterless instance used for export has one; the
        /// private constructor replaces it.
        /// </summary>
        EnityLogin enLogin = new EnityLogin();
        /// <summary>
        /// Icons the entity held when the panel opened, kept so Cancel can put them back.
        /// </summary>
        EnityIcon savedBackIconObj;
        EnityIcon savedActionIconObj;
        public UCLoginProperty()
        {
            this.InitializeComponent();
            // The system-user option is made visible only for standard-version projects; otherwise
            // it keeps the visibility set in the XAML.
            if (DesignerCache.ProjectInfo != null)
            {
                if (DesignerCache.ProjectInfo.VerType == VersionType.Standard)
                {
                    rbSys.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        private UCLoginProperty(EnityLogin enInfo, EventNotify eventNotify)
            : this()
        {
            this.notify = eventNotify;
            win = EnityWindow.GetWindowByID(enInfo.WindowID);
            enLogin = enInfo;
            savedBackIconObj = enLogin.BackIconObj;
            savedActionIconObj = enLogin.ActionIconObj;

            this.textName.Text = enInfo.Name;

            // Example: an entity at Left 250 in a window at Left 200 shows 50 here, and OK adds
            // the 200 back.
            this.txtLeft.Value = enInfo.Left - win.Left;
            this.txtTop.Value = enInfo.Top - win.Top;


            this.txtWidth.Value = enInfo.Width;
            this.txtHeight.Value = enInfo.Height;
            this.ckIsBorder.IsChecked = this.enLogin.IsBorder;

            // The casts expect each stored brush to be a SolidColorBrush, which is the kind OK
            // writes.
            if (enInfo.Background != null)
                this.bgColor.SelectedColor = ((SolidColorBrush)enInfo.Background).Color;
            if (enInfo.BTNForeground != null)
                this.btnFgColor.SelectedColor = ((SolidColorBrush)enInfo.BTNForeground).Color;
            if (enInfo.Border != null)
                this.borderColor.SelectedColor = ((SolidColorBrush)enInfo.Border).Color;

            if (enInfo.Foreground != null)
                this.fgColor.SelectedColor = ((SolidColorBrush)enInfo.Foreground).Color;

            this.txtFoneSize.Value = enInfo.FontSize;


            switch (enLogin.UserType)
            {
                case UserType.NoUser:
                    rbNoUser.IsChecked = true;
                    break;
                case UserType.LocalUser:
                    rbLocal.IsChecked = true;
                    break;
                case UserType.SystemUser:
                    rbSys.IsChecked = true;
                    break;
            }

        }


        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // An empty string means every check passed; otherwise the message has one line per
            // failing field.
            String error = CheckAvailability();
            if (error != "")
            {
                MessageBox.Show(error);
                return;
            }

            enLogin.Name = textName.Text;

            // Value.Value can be read without failing because CheckAvailability rejected empty
            // fields; the int cast drops any fraction.
            enLogin.Left = (int)txtLeft.Value.Value + win.Left;
            enLogin.Height = (int)txtHeight.Value.Value;
            enLogin.Width = (int)txtWidth.Value.Value;
            enLogin.Top = (int)txtTop.Value.Value + win.Top;

            // A color left unset keeps the entity's current brush instead of clearing it.
            if (bgColor.SelectedColor.HasValue)
                enLogin.Background = new SolidColorBrush(bgColor.SelectedColor.Value);
            if (btnFgColor.SelectedColor.HasValue)
                enLogin.BTNForeground = new SolidColorBrush(btnFgColor.SelectedColor.Value);

            enLogin.IsBorder = (bool)ckIsBorder.IsChecked;
            if (borderColor.SelectedColor.HasValue)
                enLogin.Border = new SolidColorBrush(borderColor.SelectedColor.Value);

            if (fgColor.SelectedColor.HasValue)
                enLogin.Foreground = new SolidColorBrush(fgColor.SelectedColor.Value);

            enLogin.FontSize = (int)txtFoneSize.Value.Value;

            // The entity is added to the shared list only if it is not already there, so pressing
            // OK on an existing element does not list it twice.
            bool IsHave = false;
            foreach (var item in EnityLogin.All)
            {
                if (item == enLogin)
                {
                    IsHave = true;
                    break;
                }
            }
            if (!IsHave)
            {
                EnityLogin.All.Add(enLogin);
            }
            // The designer receives a new control built from the updated entity rather than the
            // one it already shows.
            notify.OnPropertyEidt(new UCLogin(enLogin), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            enLogin.BackIconObj = savedBackIconObj;
            enLogin.ActionIconObj = savedActionIconObj;
            EventNotify.OnCloseUC(this.Tag);
        }

        private void imgBackgroup_Drop(object sender, DragEventArgs e)
        {
            // The as-cast yields null when the drag carries no EnityIcon, and then nothing
            // changes.
            EnityIcon enitem = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;
            try
            {
                if (enitem != null)
                {
                    this.imgBackgroup.Visibility = System.Windows.Visibility.Visible;

                    BitmapImage bi = ResourceHelper.GetImage(  enitem.Path);
                    imgBackgroup.Source = bi;

                    // Assigned only after the image loaded, so a path that fails to load leaves
                    // the previous icon on the entity.
                    enLogin.BackIconObj = enitem;
                }
            }
            catch (Exception)
            {
                // On a load failure the icon's path is shown so the user can see which file could
                // not be opened.
                MessageBox.Show(enitem.Path);
            }
        }

        private void imgActivated_Drop(object sender, DragEventArgs e)
        {
            EnityIcon enitem = e.Data.GetData(typeof(EnityIcon)) as EnityIcon;

            try
            {

                if (enitem != null)
                {
                    this.imgActivated.Visibility = System.Windows.Visibility.Visible;

                    BitmapImage bi = ResourceHelper.GetImage(  enitem.Path);
                    imgActivated.Source = bi;
                    enLogin.ActionIconObj = enitem;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(enitem.Path);
            }

        }

        private string CheckAvailability()
        {
            StringBuilder res = new StringBuilder();
            // A name made only of whitespace counts as empty.
            if (textName.Text.Trim().Length <= 0)
                res.Append("\n【名称】不能为空");
            if (!txtLeft.Value.HasValue)
                res.Append("\n【左】格式不正确");
            if (!txtTop.Value.HasValue)
                res.Append("\n【上】格式不正确");
            if (!txtWidth.Value.HasValue)
                res.Append("\n【宽】格式不正确");
            if (!txtHeight.Value.HasValue)
                res.Append("\n【高】格式不正确");
            if (!txtFoneSize.Value.HasValue)
                res.Append("\n【字号】格式不正确");

            return res.ToString();
        }


        public IDesignerUC GetUC(object enityInfo)
        {
            // Builds the canvas control for an entity the designer already holds, without opening
            // a panel.
            return new UCLogin(enityInfo as EnityLogin);
        }

        public string GetUCName()
        {
            return "Login";
        }

        public object GetUCProperty(UCObject ucInfo)
        {
            // With no entity attached, the panel edits a new one created at the given position and
            // window; it joins EnityLogin.All only when OK is pressed.
            if (ucInfo.EnityObj != null)
            {
                return new UCLoginProperty(ucInfo.EnityObj as EnityLogin, ucInfo.Notify);
            }
            return new UCLoginProperty(EnityLogin.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
        }

        private void UserType_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // Each radio button's Tag holds a UserType member name; Enum.Parse throws if the tag
            // matches none.
            enLogin.UserType = (UserType)Enum.Parse(typeof(UserType), rb.Tag.ToString());
        }
    }
}

/*
 * Dialog for naming a category stored as a SystemDeviceInfo. The constructor shows the passed
 * object's name, and the Loaded handler puts focus in the text box. OK writes the trimmed text
 * back into that object, then adds or updates it through RuntimeControllers.DataManager before
 * closing. Cancel and the close image close without touching the object.
 */
using EvvoNor.Enity;
using EvvoNor.Controller;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvvoNor.View
{
    /// <summary>
    /// WinCategoryManage.xaml 的交互逻辑
    /// </summary>
    public partial class WinCategoryManage : Window
    {

        /// <summary>
        /// The object passed in by the caller; btnOk_Click sets its Name and saves it.
        /// </summary>
        private SystemDeviceInfo _info;
        public WinCategoryManage(SystemDeviceInfo deviceInfo)
        {
            InitializeComponent();

            _info = deviceInfo;

            txtName.Text = deviceInfo.Name;
        }

        private void WinCategoryManage_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }

        private void Border_Title_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // WPF's DragMove needs the left button held down, so other buttons are ignored.
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {

            // Spaces at either end are dropped, e.g. "  Lights " is saved as "Lights".
            _info.Name = txtName.Text.Trim();
            // CategoryId 0 means a new category, which is added; any other id is updated.
            if (_info.CategoryId == 0)
            {
                RuntimeControllers.DataManager.Add(_info, true);
            }
            else
            {
                RuntimeControllers.DataManager.Update(_info, true);
                // The device is unloaded and loaded again so the renamed category takes effect.
                windowsManager.DeviceManager.UnLoadDevice(_info);
                windowsManager.DeviceManager.LoadDevice(_info);
            }
            // Set after every save, whether add or update.
            eventNotify.EventBsolre = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            // Opacity runs from 0 to 1, so 100 shows the image fully opaque.
            imgClose.Opacity = 100;
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            imgClose.Opacity = 0.4;
        }

        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}

/*
 * Edits the device binding of one slider in a modal dialog. The constructor only stores the
 * slider. On Loaded, the device list is filled from the shared service and the key list from the
 * binding's own objects, and the current choices are preselected. OK writes the selections, the
 * channel and the variable name back into the caller's EnitySlider; Cancel and the close image
 * write nothing.
 */
using EvvoNor.Enity;
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvvoNor.View
{
    /// <summary>
    /// SliderForBindDeviceAction.xaml 的交互逻辑
    /// </summary>
    public partial class SliderForBindDeviceAction : MetroWindow
    {
        /// <summary>
        /// The slider being edited. Every change on OK is written straight into it, so the caller
        /// sees the result without a return value.
        /// </summary>
        private EnitySlider enSlider;
        public SliderForBindDeviceAction(EnitySlider slider)
        {
            InitializeComponent();
            enSlider = slider;
            Loaded += SliderForBindDeviceAction_Loaded;
        }

        private void SliderForBindDeviceAction_Loaded(object sender, RoutedEventArgs e)
        {
            //载入界面
            cbDevs.ItemsSource = DeviceList(); //获取设备
            // Keeps objects whose type's base type is itself derived from EnityInteractor, and
            // drops those whose base type is named EnityFocus. The test looks one level up, so a
            // type that derives directly from EnityInteractor is not listed.
            cbOri.ItemsSource = (from o in enSlider.SliderBindDevice.DeviceOos where o.GetType().BaseType.IsSubclassOf(typeof(EnityInteractor)) && o.GetType().BaseType.Name != "EnityFocus" select o).ToList();

            if (enSlider.SliderBindDevice.Device != null)
            {
                cbDevs.SelectedValue = enSlider.SliderBindDevice.Device;
            }
            if (enSlider.SliderBindDevice.OperationMode)//为true时选中的是操作技师的按键
            {
                cbOri.SelectedValue = enSlider.SliderBindDevice.OperationKey;
            }

        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // A cleared selection stores null as the device.
            enSlider.SliderBindDevice.Device = cbDevs.SelectedItem as EnityDevice;
            EnityDevice devSel = cbDevs.SelectedItem as EnityDevice;
            // DevType is only refreshed for a device that has a DeviceInterfaces list; otherwise the
            // previous DevType is kept.
            if (devSel != null && devSel.DeviceInterfaces != null)
            {
                enSlider.SliderBindDevice.DevType = devSel.DeviceType;
            }
            // Only a marked object counts as a key choice. With none selected, the other-object
            // link is cleared and operation mode is switched off, while OperationKey keeps its old
            // value.
            EnityMarked oriSel = cbOri.SelectedItem as EnityMarked;
            if (oriSel != null)
            {
                enSlider.SliderBindDevice.OperationKey = oriSel;
                enSlider.SliderBindDevice.OtherObject = oriSel;
                enSlider.SliderBindDevice.OtherObjectType = "Marked";
                enSlider.SliderBindDevice.OperationMode = true;
            }
            else
            {
                enSlider.SliderBindDevice.OtherObject = null;
                enSlider.SliderBindDevice.OtherObjectType = string.Empty;
                enSlider.SliderBindDevice.OperationMode = false;
            }
            enSlider.Channel = Convert.ToInt32(this.txtChn.Value).ToString();
            enSlider.BindVar = this.txtVar.Text;
            // Setting DialogResult makes the caller's ShowDialog return true; Cancel leaves it
            // unset, so ShowDialog returns false.
            this.DialogResult = true;
            Close();


        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private List<EnityDevice> DeviceList()
        {

            return Instance.Service.DeviceList;
        }

        #region 基本标题功能实现
        /// <summary>
        /// Swaps the close image for its hover picture; MouseLeave restores the normal one.
        /// </summary>
        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Controls.Image).Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/EvvoNor.View;component/Resources/close_win_mouseover.png", UriKind.Relative));
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Controls.Image).Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/EvvoNor.View;component/Resources/close_win.png", UriKind.Relative));
        }

        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
        #endregion

        private void Devs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}

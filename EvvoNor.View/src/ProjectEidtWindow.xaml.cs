/*
 * Edits the name and canvas size of the project passed in by the caller, writing straight into its
 * ZppData so the caller sees the changes. Loaded copies the stored values into the fields. OK
 * works out the size in one of two ways: in auto mode from the minimum sizes of the supplied
 * controls, otherwise from the orientation value. Nothing is written until OK runs, so Cancel or
 * the close image leaves the project unchanged.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Collections.Generic;

namespace EvvoNor.View
{
    /// <summary>
    /// ProjectEidtWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ProjectEidtWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// The caller's project, held by reference; only the OK handler writes to it.
        /// </summary>
        private EvvoNor.Enity.EnityProject project;

        /// <summary>
        /// Used only in auto mode, to choose the resolution from control minimum sizes.
        /// </summary>
        private List<EvvoNor.Enity.EnityControl> mControls;
        /// <summary>
        /// The controls list may be null; auto mode then falls back to 1280x720.
        /// </summary>
        public ProjectEidtWindow(EvvoNor.Enity.EnityProject pro, List<EvvoNor.Enity.EnityControl> controls)
        {
            InitializeComponent();

            this.project = pro;

            mControls = controls;
        }

        private void Border_Title_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
            {
                this.DragMove();
            }
        }

        private void ProjectEidtWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.textName.Text = this.project.ZppData.Name;
            // The size boxes only display the stored size; OK takes the size from the chosen mode,
            // not from these boxes.
            this.txtWidth.Text = this.project.ZppData.CanvasWidget.ToString();
            this.txtHeight.Text = this.project.ZppData.CanvasHeight.ToString();

            // In auto mode orientation does not apply, so its picker is hidden.
            if (this.project.ZppData.IsAutoSelectScreen == true)
            {
                this.checkBox.IsChecked= true;
                this.cbVerType.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                this.checkBox.IsChecked =false;
                // If no item's value matches the stored type, nothing is selected, and OK in
                // manual mode then gives 1024x768.
                this.cbVerType.SelectedValue = this.project.ZppData.CanvasVerType;
                this.cbVerType.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Auto mode picks 1920 width if any control wider than 960 is one of the four named types,
        /// else 1280 if any control exceeds 960, else 1280. Height works the same with 720 and
        /// 1080.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // These are thresholds for which controls count, not size limits; a control counts
            // only when its minimum is strictly greater.
            double maxWidth = 960d;
            double maxHeight = 720d;
            // Zero means no control passed its threshold, which the ternaries below turn into 1280
            // or 720.
            int modWigth = 0;
            int modHeght = 0;
            if (this.checkBox.IsChecked == true)
            {
                if (mControls != null)
                {
                    // Once a named type is found the loop stops, so 1920 is kept rather than being
                    // overwritten by 1280.
                    var names = from p in mControls where p.MinWidth > maxWidth select p.Name;
                    // With widths [1000 "Button", 1200 "OLPath"], the first sets 1280 and the
                    // second sets 1920 and stops; in the reverse order the loop stops at once on
                    // 1920.
                    foreach (var item in names)
                    {
                        if (item == "OLContainer" || item == "OLPolygon" || item == "OLPath" || item == "OLPolyline")
                        {
                            modWigth = 1920;
                            break;
                        }
                        else
                        {
                            modWigth = 1280;
                        }
                    }

                    // Example: a single control named "OLPolyline" with MinHeight 800 gives 1080;
                    // if no control is taller than 720, the value stays 0 and becomes 720.
                    var Heights = from p in mControls where p.MinHeight > maxHeight select p.Name;
                    foreach (var item in Heights)
                    {
                        if (item == "OLContainer" || item == "OLPolygon" || item == "OLPath" || item == "OLPolyline")
                        {
                            modHeght = 1080;
                            break;
                        }
                        else
                        {
                            modHeght = 720;
                        }
                    }
                }

                this.project.ZppData.IsAutoSelectScreen = true;
                // Anything short of 1920 / 1080 gives 1280 / 720, so the canvas is always 1280 or
                // 1920 wide and 720 or 1080 high.
                this.project.ZppData.CanvasWidget = modWigth < 1920 ? 1280 : 1920;
                this.project.ZppData.CanvasHeight = modHeght < 1080 ? 720 : 1080;
            }
            else
            {
                // Manual mode: "H" gives 1280x720; anything else, including no selection, gives
                // 1024x768.
                if (this.cbVerType.SelectedValue as string == "H")
                {
                    this.project.ZppData.CanvasWidget = 1280;
                    this.project.ZppData.CanvasHeight = 720;
                }
                else
                {
                    this.project.ZppData.CanvasWidget = 1024;
                    this.project.ZppData.CanvasHeight = 768;
                }

                this.project.ZppData.IsAutoSelectScreen = false;
                // Stores null when nothing is selected, so a later load selects nothing.
                this.project.ZppData.CanvasVerType = this.cbVerType.SelectedValue as string;
            }


            // The name is saved in both modes as typed, with no check for empty or duplicate
            // names.
            this.project.ZppData.Name = this.textName.Text;


            // Setting DialogResult closes the window and makes ShowDialog return true; this works
            // only when the window was opened with ShowDialog.
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// The cast assumes the handler is attached to an Image; any other sender makes the cast
        /// yield null.
        /// </summary>
        private void imgClose_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (sender as Image).Source = new BitmapImage(new Uri("Resources/Images/lb1.png", UriKind.Relative));
        }

        private void imgClose_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (sender as Image).Source = new BitmapImage(new Uri("Resources/Images/lb.png", UriKind.Relative));
        }

        private void imgClose_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}

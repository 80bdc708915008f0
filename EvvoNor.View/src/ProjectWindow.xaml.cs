/*
 * A simpler project dialog that shows the stored name, width, height and orientation and writes
 * them back on OK. The caller's project object is changed in place.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.View
{
    /// <summary>
    /// ProjectWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ProjectWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Edits the project's name, size and orientation directly, with no preset sizes.
        /// </summary>
        public ProjectWindow(EvvoNor.Enity.EnityProject pro)
        {
            InitializeComponent();

            this.project = pro;

            
        }
        private void ProjectWindow_Loaded(object sender, RoutedEventArgs e)
        {




            this.textName.Text =this.project.ZppData.Name;
            this.txtWidth.Value =this.project.ZppData.CanvasWidget;
            this.txtHeight.Value =this.project.ZppData.CanvasHeight;
            // If no item matches the stored value, nothing is selected, and OK then stores null.
            this.cbVerType.SelectedValue = this.project.ZppData.CanvasVerType;
        }
       
        private void Border_Title_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
            {
                this.DragMove();
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.project.ZppData.Name = this.textName.Text;
            // Truncates the numeric values to int; an empty box keeps the current size.
            this.project.ZppData.CanvasHeight = (int)(this.txtHeight.Value ?? this.project.ZppData.CanvasHeight);
            this.project.ZppData.CanvasWidget = (int)(this.txtWidth.Value ?? this.project.ZppData.CanvasWidget);
            // The orientation is stored as typed into the settings only; unlike the other project
            // dialog, it does not change the width or height here.
            this.project.ZppData.CanvasVerType = this.cbVerType.SelectedValue as string;
            this.DialogResult = true;
            
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false and leaves the
            // project untouched.
            this.Close();
        }

        private EvvoNor.Enity.EnityProject project;
    }
}

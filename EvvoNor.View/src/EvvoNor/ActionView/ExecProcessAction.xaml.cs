/*
 * A WPF dialog that collects an executable path, optional arguments and a process name for a
 * process-launch action, then adds it as a new action or updates an existing one through the
 * EnityMarkedCenter singleton. Two constructors pick the mode: the first takes the current flow's
 * action list and points the center at it, and the second takes an existing action, fills the text
 * boxes from it and switches to edit mode. Both localize the title, label and buttons and register
 * the dialog with MouseMoveHelper against the main window. The OK handler validates the input,
 * builds one argument object and closes with DialogResult true only when the center reports
 * success.
 */
using EvvoNor.Enity;
using EvvoNor.View;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using EvvoNor.Utils;
using WPFLocalizeExtension.Engine;
using EvvoNor.Common;
namespace EvvoNor.ActionView
{
    public partial class ExecProcessAction : Window
    {
        private ObservableCollection<EnityAction> mouseActionList;//当前流程操作列表
        private EnityMarked dragMarked;

        private EnityAction desingerAction;//操作对象
        /// <summary>
        /// Set only by the editing constructor; btnOk_Click uses it to choose UpdateActionData over
        /// AddActionData.
        /// </summary>
        private bool isEdit = false;

        public ExecProcessAction(ObservableCollection<EnityAction> mouseActionList,EnityMarked dragMarked, EnityAction action)
        {
            InitializeComponent();
            var resxLocalizationProvider = EvvoNor.Common.DesignerLocalize.GetResxLocalize();
            resxLocalizationProvider.GetLocaleObjectExString(WinTitle, "Content", "ExecProcessAction");
            label1.Content = resxLocalizationProvider.GetLocaliseObject("Content", "label1", "微软雅黑", "Alibaba-PuHuiTi-Medium");
            btnOk.Content = resxLocalizationProvider.GetLocaliseObject("Content", "btnOk", "微软雅黑", "Alibaba-PuHuiTi-Medium");
            btnCancel.Content = resxLocalizationProvider.GetLocaliseObject("Content", "btnCancel", "微软雅黑", "Alibaba-PuHuiTi-Medium");

            this.mouseActionList = mouseActionList;
            this.dragMarked = dragMarked;
            this.desingerAction = action;
            // 新动作经标注动作中心加进当前流程的动作列表
            EnityMarkedCenter.GetInstance().ActionList = mouseActionList;

            // The owner is assigned before CenterOwner is set, so the dialog opens centered over
            // the main window.
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            this.Owner = mainWindow;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            MouseMoveHelper.AddMoveEvent(mainWindow, this);

            if(action!=null)
            this.Title = action.ActionDescription;

        }
        public ExecProcessAction(EnityAction action)
        {
            InitializeComponent();

            var resxLocalizationProvider = EvvoNor.Common.DesignerLocalize.GetResxLocalize();
            resxLocalizationProvider.GetLocaleObjectExString(WinTitle, "Content", "ExecProcessAction");
            label1.Content = resxLocalizationProvider.GetLocaliseObject("Content", "label1", "微软雅黑", "Alibaba-PuHuiTi-Medium");
            btnOk.Content = resxLocalizationProvider.GetLocaliseObject("Content", "btnOk", "微软雅黑", "Alibaba-PuHuiTi-Medium");
            btnCancel.Content = resxLocalizationProvider.GetLocaliseObject("Content", "btnCancel", "微软雅黑", "Alibaba-PuHuiTi-Medium");


            // In this editing constructor no action list is handed to EnityMarkedCenter, so the
            // update acts on the list the center already holds.
            this.desingerAction = action;

            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            MouseMoveHelper.AddMoveEvent(mainWindow, this);

            if (action != null)
                this.Title = action.ActionDescription;


            text_FilePath.Text = action.ActionProcessName;
            text_Arguments.Text = action.ActionArguments;
            text_processName.Text = action.ActionMarkName;


            // With no owner in edit mode, the dialog is not tied to or centered over the main
            // window.
            this.Owner = null;

            this.isEdit = true;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {

            // Only an empty string is rejected here; a path made of spaces passes. Focus returns
            // to the missing field so the user can type straight away.
            if (text_FilePath.Text.Length<=0)
            {
                string msg = DesignerLocalize.GetResxLocalize().GetMessageLocaliseObject("msginputexecprocessAction", "微软雅黑", "Alibaba-PuHuiTi-Medium");
                MyMessageBox.NMessageBoxShow(this, msg);
                text_FilePath.Focus();
                return;
            }

            if (text_processName.Text.Length <= 0)
            {
                string msg = DesignerLocalize.GetResxLocalize().GetMessageLocaliseObject("msginputprocessName", "微软雅黑", "Alibaba-PuHuiTi-Medium");
                MyMessageBox.NMessageBoxShow(this, msg);
                text_processName.Focus();
                return;
            }


            // One object carries the path, the arguments and the process name. It is passed
            // unchanged to UpdateActionData when editing, or to DataInit for a new action.
            dynamic args = new { GoName = text_FilePath.Text,
                                 Arguments= text_Arguments.Text,
                                 ProcessName= text_processName.Text };


            if (this.isEdit)
            {
                // If the update returns false, the dialog stays open and the user's input is kept.
                bool ret = EnityMarkedCenter.GetInstance().UpdateActionData(desingerAction, args);
                if (ret == true)
                {
                    this.DialogResult = true;
                    this.Close();
                }
                return;
            }


            // A new action receives the process action type, the process action name as its
            // description and the kind "KLocation" before DataInit fills its data.
            EnityAction addAction = new EnityAction();
            addAction.ActionType = EnityMarked.ActionProcess;
            addAction.ActionDescription = EnityMarked.ActionProcessName;
            addAction.ActionKind = "KLocation";


            addAction.DataInit(args);


            // The null anchor together with InsertAction.TheEnd appends the action after the last
            // entry in the flow's list.
            bool bl = EnityMarkedCenter.GetInstance().AddActionData(addAction, null, InsertAction.TheEnd);
            if (bl == true)
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        } 

        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging starts only on a left-button press, so other buttons pressed on the title
            // area do not move the window.
            if (e.ChangedButton == MouseButton.Left && e.ButtonState == MouseButtonState.Pressed)
                this.DragMove();
        }

        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {

            // The three close-icon images mark the hover, idle and pressed states.
            imgClose.Source = new BitmapImage(new Uri("/EvvoNor.View;component/Resources/Images/Close/close_3.png", UriKind.Relative));
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            imgClose.Source = new BitmapImage(new Uri("/EvvoNor.View;component/Resources/Images/Close/close_1.png", UriKind.Relative));
        }

        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Shows the pressed image, then closes with DialogResult false, the same as Cancel.
            imgClose.Source = new BitmapImage(new Uri("/EvvoNor.View;component/Resources/Images/Close/close_2.png", UriKind.Relative));
            this.DialogResult = false;
            this.Close();
        }
    }
}

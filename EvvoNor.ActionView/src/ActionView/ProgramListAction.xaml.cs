/*
 * Edits a designer action whose source is a program list entity. Edit mode takes the action and
 * reads its SourceObje, while add mode also receives the target list and the dragged
 * EntityProgramList. Both constructors bind the combo box to EntityProgramList.All. Loaded then
 * selects the entity and shows the action text. OK stores the selection, the trimmed text and the
 * fixed condition "SetDev", and appends the action to the list only in add mode.
 */
using EvvoNor.Enity;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace EvvoNor.ActionView
{
    /// <summary>
    /// ProgramListAction.xaml 的交互逻辑
    /// </summary>
     [Export(typeof(IAcitonView))]
    public partial class ProgramListAction : Window ,IAcitonView
    {
        ObservableCollection<EnityAction> mouseActionList;
        EntityProgramList dragProgramList;
        EnityAction desingerAction;
        /// <summary>
        /// This is true only for the edit constructor, where mouseActionList stays null and must
        /// not be used.
        /// </summary>
        bool isEidt;
        /// <summary>
        /// This constructor is used for the MEF export; that instance only serves as a factory
        /// through the AcitionView methods.
        /// </summary>
        public ProgramListAction()
        {
            InitializeComponent();
        }
        public ProgramListAction(EnityAction action)
        {
            InitializeComponent();
            desingerAction = action;
            dragProgramList = action.SourceObje as EntityProgramList;
            // The items are bound here in the constructor, so the Loaded handler can select
            // dragProgramList among them.
            cboxProgram.ItemsSource = EntityProgramList.All;
            cboxProgram.SelectedValuePath = "ID";
            cboxProgram.DisplayMemberPath = "Name";
            isEidt = true;
            this.Loaded += ProgramListAction_Loaded;
            WinTitle.MouseDown += WinTitle_MouseDown;
        }

        public ProgramListAction(ObservableCollection<EnityAction> mouseActionList, EntityProgramList dragProgramList, EnityAction action)
        {
            InitializeComponent();
            this.mouseActionList = mouseActionList;
            this.dragProgramList = dragProgramList;
            desingerAction = action;
            cboxProgram.ItemsSource = EntityProgramList.All;
            cboxProgram.SelectedValuePath = "ID";
            cboxProgram.DisplayMemberPath = "Name";
            this.Loaded += ProgramListAction_Loaded;
            WinTitle.MouseDown += WinTitle_MouseDown;
        }

        private void ProgramListAction_Loaded(object sender, RoutedEventArgs e)
        {
            // The object is matched against EntityProgramList.All; if it is absent or null,
            // nothing is selected.
            cboxProgram.SelectedItem = dragProgramList;
            txtValue.Text = desingerAction.Action;
        }

        private void WinTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be pressed and throws otherwise.
            if (Mouse.LeftButton != MouseButtonState.Pressed)
                return;
            DragMove();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            desingerAction.SourceObje = cboxProgram.SelectedItem as EntityProgramList;
            desingerAction.Action = txtValue.Text.Trim();
            // This dialog stores a single fixed condition, unlike the previewer dialog, which
            // takes its condition from a radio Tag.
            desingerAction.Condition = "SetDev";
            // In edit mode the action is already in its list, so only its fields change.
            if (!isEidt)
            {
                mouseActionList.Add(desingerAction);
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        public ActionSourceType ActionType
        {
            get
            {
                return ActionSourceType.ProgramList;
            }
        }

        /// <summary>
        /// Every exported view has the same factory signature, so dragInfo arrives as object and is
        /// cast; a wrong type becomes null.
        /// </summary>
        public Window AcitionView(ObservableCollection<EnityAction> mouseActionList, object dragInfo, EnityAction action)
        {
            return new ProgramListAction(mouseActionList, dragInfo as EntityProgramList, action);
        }

        public Window AcitionView(EnityAction action)
        {
            return new ProgramListAction(action);
        }
        /// <summary>
        /// This shows the hover icon on the close image, and MouseLeave restores the default one.
        /// </summary>
        private void imgClose_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Controls.Image).Source = new BitmapImage(new Uri(@"Resources\CloseOver.png", UriKind.Relative));
        }

        private void imgClose_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Controls.Image).Source = new BitmapImage(new Uri(@"Resources\Close.png", UriKind.Relative));
        }

        private void imgClose_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }
    }
}

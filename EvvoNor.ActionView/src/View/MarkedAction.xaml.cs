/*
 * A dialog that ties a picked option to a marked object and saves it into an action. The create
 * constructor gets the target list, the marked object and a blank action. The edit constructor
 * takes an action that already exists and preselects its option. Clicking OK writes the option
 * text and the marked object's ID into the action, and adds the action to the list only when it is
 * new.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvvoNor.Enity;
using System.Collections.ObjectModel;

namespace EvvoNor.View
{
    /// <summary>
    /// MarkedAction.xaml 的交互逻辑
    /// </summary>
    public partial class MarkedAction : Window
    {
        private ObservableCollection<EnityAction> mouseActionList;
        private EnityMarked dragMarked;
        private EnityAction desingerAction;
        /// <summary>
        /// Only the edit constructor sets this to true, and in that mode mouseActionList stays
        /// null.
        /// </summary>
        private bool isEdit;
        public MarkedAction(ObservableCollection<EnityAction> mouseActionList, EnityMarked dragMarked, EnityAction action)
        {
            InitializeComponent();
            this.mouseActionList = mouseActionList;
            this.dragMarked = dragMarked;
            this.desingerAction = action;
        }
        public MarkedAction(EnityAction action)
        {
            InitializeComponent();
            this.desingerAction = action;
            dragMarked = action.SourceObje as EnityMarked;
            // The Action field must hold an integer string, or int.Parse throws; for example, "2"
            // selects index 1.
            cbox.SelectedIndex = int.Parse(action.Action) - 1;
            isEdit = true;
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            desingerAction.SourceObje = dragMarked;
            // The combo item's text is stored, so the constructor above can only read it back if
            // that text is a number.
            desingerAction.Action = cbox.Text;
            desingerAction.Condition = dragMarked.ID;
            if (!isEdit)
            {
                // An edited action is never appended, because the list already holds it.
                mouseActionList.Add(desingerAction);
            }
            this.Close();
        }

        private void btnCanle_Click(object sender, RoutedEventArgs e)
        {
            // Closes without changing the action or the list.
            this.Close();
        }
    }
}

/*
 * Provides a window, exported through MEF as an action view, for choosing which function of an
 * action source an action runs. The exported instance works as a factory: each AcitionView
 * overload builds a fresh window and binds it to a source through SetSource, which fills the
 * function combo box and preselects an entry. OK writes the chosen function into the action and,
 * for new actions, appends it to the trigger list; Cancel just closes.
 */
using EvvoNor.Enity;
using MahApps.Metro.Controls;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace EvvoNor.ActionView
{
    /// <summary>
    /// NormalAction.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(EvvoNor.Enity.IAcitonView))]
    public partial class NormalAction : MetroWindow, IAcitonView
    {
        public NormalAction()
        {
            InitializeComponent();
        }

        EvvoNor.Enity.IActionSource source;
        ObservableCollection<EvvoNor.Enity.EnityAction> actionList;
        EvvoNor.Enity.EnityAction curAction;
        
        public ActionSourceType ActionType { get { return ActionSourceType.NormalAction; } }

        public Window AcitionView(ObservableCollection<EnityAction> triggerActionList, object acSource, EnityAction newAction)
        {
            if (acSource is EvvoNor.Enity.IActionSource)
            {
                // The list is set only here, so OK appends only for new actions; edit windows
                // change the action in place.
                var newAc = new NormalAction { actionList = triggerActionList, curAction = newAction };
                newAc.SetSource((acSource as EvvoNor.Enity.IActionSource));
                return newAc;
            }
            else { return null; }
        }

        public Window AcitionView(EnityAction editAction)
        {
            var newAc = new NormalAction();
            newAc.curAction = editAction;
            // The source is looked up from the stored code; if none is found the combo box stays
            // empty and OK leaves Action and Condition unchanged.
            var src = EvvoNor.Enity.ActionHelper.GetActionSourceByCode(editAction.SourceID);
            if (src != null)
            {
                newAc.SetSource(src);
            }
            return newAc;
        }

        private void SetSource(EvvoNor.Enity.IActionSource s)
        {
            // Without an action or a source there is nothing to bind, so the combo box stays empty.
            if (curAction == null || s == null) { return; }
            // The action is bound to the source before OK is pressed, so this binding remains even
            // when the window is cancelled.
            curAction.SourceObje = s;
            curAction.SourceID = s.Code;

            source = s;
            if (s == null || s.GetFunctions().Count < 1) return;
            List<EvvoNor.Enity.EMFunctionInfo> list = source.GetFunctions();
            cbbFuncs.ItemsSource = list;
            if (string.IsNullOrEmpty(curAction.Action))
            {
                cbbFuncs.SelectedIndex = 0;
            }
            else
            {
                // Condition holds the function Name that OK stored, so a match restores the
                // earlier choice; with no match nothing is selected.
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].Name == curAction.Condition)
                    {
                        cbbFuncs.SelectedIndex = i;
                        break;
                    }
                }
            }
        }
                
        private void Function_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            gdParams.Children.Clear();
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (actionList != null)
            {
                // Added before its fields are filled, but the list holds the same object, so it
                // sees the values set below.
                actionList.Add(curAction);
            }
            var fun = cbbFuncs.SelectedItem as EMFunctionInfo;
            if (fun != null)
            {
                curAction.Action = fun.Description;
                curAction.Condition = fun.Name;
            }
            this.Close();
        }
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}

/*
 * User control for creating or editing a project memory inside a host window. The edit constructor
 * fills the fields from the memory and locks its name, and OK copies the fields back into the
 * EnityMemory held as DataContext. New names are checked against every memory in the project
 * before anything is written. On success the host window's DialogResult is set to true.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.View
{
    /// <summary>
    /// MemoryProperty.xaml 的交互逻辑
    /// </summary>
    public partial class MemoryProperty : UserControl
    {
        /// <summary>
        /// Set only by the edit constructor; it decides whether OK checks the name and writes it.
        /// </summary>
        bool isEidt = false;

        /// <summary>
        /// Leaves DataContext to be supplied from outside; OK does nothing until it is an
        /// EnityMemory.
        /// </summary>
        public MemoryProperty()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Editing an existing memory: the name is locked and the fields show the stored values.
        /// </summary>
        public MemoryProperty(EvvoNor.Enity.EnityMemory memory)
        {
            InitializeComponent();

            this.DataContext = memory;

            this.textName.Text = memory.Name;

            // isInt chooses which of the two radio buttons starts checked.
            if (memory.isInt)
            {
                this.radioInt.IsChecked = true;
                this.radioString.IsChecked = false;
            }
            else
            {
                this.radioInt.IsChecked = false;
                this.radioString.IsChecked = true;
            }

            this.textValue.Text = memory.Value;

            this.cbIsSyn.IsChecked = memory.IsSyn;

            this.isEidt = true;

            this.textName.IsEnabled = false;
        }

        /// <summary>
        /// Does nothing unless the DataContext is an EnityMemory; the new name must not already
        /// be the name of a memory in the project.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            var prop = this.DataContext as Enity.EnityMemory;

            if (prop != null)
            {
                if (this.isEidt == false)
                {
                    var name = this.textName.Text;

                    // Names are compared with exact, case-sensitive string equality, so "A1" and
                    // "a1" count as different.
                    if (!Global.Current.Project.Memorys.Any(p => p.Name == name))
                    {
                        prop.Name = this.textName.Text;

                        // A null IsChecked counts as false, so isInt is true only when radioInt is
                        // checked.
                        prop.isInt = this.radioInt.IsChecked == true;

                        prop.Value = this.textValue.Text;
                        
                        prop.IsSyn = this.cbIsSyn.IsChecked == true ? true : false;

                        // Setting DialogResult closes the host window; that window must have been
                        // shown with ShowDialog.
                        Window.GetWindow(this).DialogResult = true;
                    }
                    else
                    {

                        // On a duplicate nothing is written, and the dialog stays open with the
                        // name selected for retyping.
                        this.textName.SelectAll();

                        this.label3.Content = "存储器名称已存在";
                    }

                    
                }
                else
                {
                    // Edit mode skips the name check because the name box is disabled and the name
                    // is never rewritten.
                    prop.isInt = this.radioInt.IsChecked == true;

                    prop.Value = this.textValue.Text;

                    prop.IsSyn = this.cbIsSyn.IsChecked == true ? true : false;

                    Window.GetWindow(this).DialogResult = true;
                }
            }
            

            
           
           
        }

        /// <summary>
        /// Closing without a DialogResult makes ShowDialog return false.
        /// </summary>
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).Close();
        }

        private void UpdateMemoryName(string oldName, string newName)
        {
            var memNames = Global.Current.Project.Memorys;

            var mems = from p in memNames where p.Name == oldName select p;
            
            Enity.EnityMemory memory = mems.Single();

            memory.Name = newName;

            int lenth = Global.Current.Project.Controls.Count;

            for(int i = 0; i < lenth; ++i)
            {
                var cProp = from p in Global.Current.Project.Controls[i].Properties where p.PropValue == oldName select p;

                if (cProp.Count() > 0)
                {
                    cProp.Single().PropValue = newName;
                }

            }
        }
    }
}

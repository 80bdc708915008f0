/*
 * Editor panel for a dynamic preview source list entity, with fields for name, position, size,
 * orientation, a device binding, two lists of stream addresses and a grid of inputs. The
 * constructor copies the entity's three lists into observable collections that the list boxes and
 * grid edit. Those copies go back to the entity only in btnOk_Click, which also registers a new
 * entity and tells the designer to rebuild its control. The device binding is the exception: drops
 * and double-clicks write it to the entity straight away, and Cancel restores the value saved at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvvoNor.Contract;
using EvvoNor.Enity;

namespace EvvoNor.UC
{
    /// <summary>
    ///     UCDynamicPreSourceListProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof (IUCProperty))]
    public partial class UCDynamicPreSourceListProperty : UserControl, IUCProperty
    {
        /// <summary>
        /// Entity being edited; its fields change only on OK, except Binding.
        /// </summary>
        private EnityDynamicPreSourceList mEnity;
        /// <summary>
        /// Binding as it was when the panel opened, so Cancel can put it back.
        /// </summary>
        private string savedBinding;
        private EventNotify mNotify;
        /// <summary>
        /// Parent window, used to convert between absolute entity coordinates and the
        /// window-relative values shown in the fields.
        /// </summary>
        private EnityWindow mWin;

        public UCDynamicPreSourceListProperty()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Used by GetUCProperty for both existing and newly created entities; the parameterless
        /// constructor only serves the export and leaves every field null.
        /// </summary>
        public UCDynamicPreSourceListProperty(EnityDynamicPreSourceList data, EventNotify eventNotify)
        {
            InitializeComponent();
            mEnity = data;
            savedBinding = mEnity.Binding;
            mNotify = eventNotify;
            mWin = EnityWindow.GetWindowByID(mEnity.WindowID);
            Loaded += UCDialProperty_Loaded;
            this.txt_Encoder.KeyDown += this.TxtEncoder_KeyDown;
            this.txt_mainrtsp.KeyDown += this.Txt_mainrtsp_KeyDown;
            // Null lists are replaced with empty ones so the collections below, and the ToList
            // calls in btnOk_Click, always have a source.
            data.Rtsps = data.Rtsps ?? new List<string>();
            data.MainRtsps = data.MainRtsps ?? new List<string>();
            data.Inputs = data.Inputs ?? new List<Inputs>();
            // The ObservableCollection constructor copies the items, so adds and removes in the UI
            // leave the entity's lists untouched until OK writes them back.
            this.listBox_Encoder.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<string> (data.Rtsps);
            this.listBox_MainRtsps.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<string>(data.MainRtsps);
            this.datagrid_Inputs.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<Inputs> (data.Inputs);
            // This default is overwritten in the Loaded handler by the entity's stored
            // orientation.
            this.comBox_Ori.SelectedIndex = 0;
        }

        /// <summary>
        /// Enter adds the trimmed text as a new main stream address and empties the box; other keys
        /// and blank or whitespace-only text do nothing.
        /// </summary>
        private void Txt_mainrtsp_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }

            var content = this.txt_mainrtsp.Text.Trim();
            if (string.IsNullOrEmpty(content))
            {
                return;
            }

            this.txt_mainrtsp.Text = string.Empty;

            ((System.Collections.ObjectModel.ObservableCollection<string>)this.listBox_MainRtsps.ItemsSource).Add(content);
        }

        /// <summary>
        /// Same as the main stream handler, but adds to the encoder list that is saved as Rtsps.
        /// </summary>
        private void TxtEncoder_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }

            var content = this.txt_Encoder.Text.Trim();
            if (string.IsNullOrEmpty(content))
            {
                return;
            }

            this.txt_Encoder.Text = string.Empty;

            ((System.Collections.ObjectModel.ObservableCollection<string>)this.listBox_Encoder.ItemsSource).Add(content);
        }

        private void UCDialProperty_Loaded(object sender, RoutedEventArgs e)
        {
            textName.Text = mEnity.Name;
            // Fields show the position relative to the window: an entity Left of 150 in a window
            // at Left 100 shows as 50.
            textLeft.Value = mEnity.Left - mWin.Left;
            textTop.Value = mEnity.Top - mWin.Top;
            textWidth.Value = mEnity.Width;
            textHeight.Value = mEnity.Height;

            if (!string.IsNullOrEmpty(mEnity.Binding))
            {
                // The device is found by matching its Code; if none matches, the device box stays
                // empty but the entity keeps its Binding.
                EnityDevice dev1 = EnityDevice.All.FirstOrDefault(d => d.Code == mEnity.Binding);
                if (dev1 != null)
                {
                    dev.DataContext = dev1;
                }
            }

            // The combo item order must follow the EShowType numbering, since the enum value is
            // used directly as the index.
            comBox_Ori.SelectedIndex = (int) mEnity.Orientation;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            mEnity.Name = textName.Text;
            // An empty field keeps the old value; otherwise the window offset is added back, so
            // typing 60 in a window at Left 100 saves Left 160.
            mEnity.Left = textLeft.Value.HasValue ? (int) textLeft.Value.Value + mWin.Left : mEnity.Left;
            mEnity.Height = textHeight.Value.HasValue ? (int) textHeight.Value.Value : mEnity.Height;
            mEnity.Width = textWidth.Value.HasValue ? (int) textWidth.Value.Value : mEnity.Width;
            mEnity.Top = textTop.Value.HasValue ? (int) textTop.Value.Value + mWin.Top : mEnity.Top;
            // The edited collections replace the entity's lists with fresh List copies.
            mEnity.Inputs = ((System.Collections.ObjectModel.ObservableCollection<Inputs>)this.datagrid_Inputs.ItemsSource).ToList();
            mEnity.Orientation = (EShowType)this.comBox_Ori.SelectedIndex;
            mEnity.Rtsps = ((System.Collections.ObjectModel.ObservableCollection<string>)this.listBox_Encoder.ItemsSource).ToList();
            mEnity.MainRtsps = ((System.Collections.ObjectModel.ObservableCollection<string>)this.listBox_MainRtsps.ItemsSource).ToList();


            // A newly created entity is added to the shared All list on its first OK; an entity
            // already in the list is not added again.
            bool bExsit = false;
            foreach (EnityDynamicPreSourceList item in EnityDynamicPreSourceList.All)
            {
                if (item == mEnity)
                {
                    bExsit = true;
                }
            }
            if (!bExsit)
            {
                EnityDynamicPreSourceList.All.Add(mEnity);
            }
            // The designer gets a new control built from the updated entity, and then the panel
            // identified by its Tag is closed.
            mNotify.OnPropertyEidt(new UCDynamicPreivewSourceList(mEnity), null);
            EventNotify.OnCloseUC(this.Tag);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Drops and clears change the entity at once; Cancel puts back what it held when
            // the panel opened.
            mEnity.Binding = savedBinding;
            EventNotify.OnCloseUC(this.Tag);
        }


        /// <summary>
        /// The `as` cast gives null when the argument is not an EnityDynamicPreSourceList.
        /// </summary>
        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCDynamicPreivewSourceList(enityInfo as EnityDynamicPreSourceList);
        }

        public string GetUCName()
        {
            return "DynamicPreSourceList";
        }

        /// <summary>
        /// Without an existing entity, a new one is created at the given position and window; it
        /// joins All only if the user presses OK.
        /// </summary>
        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
            {
                return new UCDynamicPreSourceListProperty(ucInfo.EnityObj as EnityDynamicPreSourceList, ucInfo.Notify);
            }
            return new UCDynamicPreSourceListProperty(EnityDynamicPreSourceList.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID),
                ucInfo.Notify);
        }

        private void Dev_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Unbinding writes to the entity at once; Cancel restores the previous binding.
            dev.DataContext = null;
            mEnity.Binding = string.Empty;
        }

        private void Dev_Drop(object sender, DragEventArgs e)
        {
            EnityDevice dev1 = e.Data.GetData(typeof (EnityDevice)) as EnityDevice;
            if (dev1 != null)
            {
                dev.DataContext = dev1;
                // The binding is stored immediately as the device Code; Cancel undoes it.
                mEnity.Binding = dev1.Code;
            }
        }

        /// <summary>
        /// Removes the first string equal to the clicked item's text, so of two identical addresses
        /// only one goes.
        /// </summary>
        private void ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = sender as ListBoxItem;
            if (item != null)
            {
                ((System.Collections.ObjectModel.ObservableCollection<string>)this.listBox_Encoder.ItemsSource).Remove(item.Content.ToString());
            }
        }

        private void ListBoxItem_listBox_MainRtsps_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = sender as ListBoxItem;
            if (item != null)
            {
                ((System.Collections.ObjectModel.ObservableCollection<string>)this.listBox_MainRtsps.ItemsSource).Remove(item.Content.ToString());
            }
        }

        /// <summary>
        /// Removes the clicked Inputs object from the grid's collection.
        /// </summary>
        private void listBox_Input_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = sender as ListBoxItem;
            if (item != null)
            {
                ((System.Collections.ObjectModel.ObservableCollection<Inputs>)this.datagrid_Inputs.ItemsSource).Remove((Inputs)item.Content);
            }
        }

        /// <summary>
        /// Passes the clicked button's Tag on as the action to activate.
        /// </summary>
        private void Button_Action_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (btn != null)
            {
                EventNotify.OnActive(btn.Tag, null);
            }
        }

        /// <summary>
        /// Adds a blank Inputs row for the user to fill in the grid.
        /// </summary>
        private void InsertInput_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ((System.Collections.ObjectModel.ObservableCollection<Inputs>)this.datagrid_Inputs.ItemsSource).Add(new Inputs());
        }

        /// <summary>
        /// With no row selected the remove finds nothing to take out.
        /// </summary>
        private void RemoveInput_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ((System.Collections.ObjectModel.ObservableCollection<Inputs>)this.datagrid_Inputs.ItemsSource).Remove((Inputs)this.datagrid_Inputs.SelectedItem);
        }
    }
}

/*
 * Draws the designer preview of a dynamic preview-source list. The constructor sizes a scrollbar
 * from the counts of `Rtsps` and `Inputs`, and picks a vertical or horizontal list style and
 * scrollbar orientation. It then copies each `Rtsps` string once into an observable collection
 * that the list box displays. The `IDesignerUC` getters return the entity's stored geometry.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


using EvvoNor.Enity;
using EvvoNor.Contract;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCDynamicPreivewSourceList.xaml 的交互逻辑
    /// </summary>
    public partial class UCDynamicPreivewSourceList : UserControl,IDesignerUC
    {
        private EnityDynamicPreSourceList mEnity;
        /// <summary>
        /// Filled only in the constructor; later changes to the entity's `Rtsps` are not reflected
        /// here.
        /// </summary>
        private ObservableCollection<string> mItemsSource;
        /// <summary>
        /// Leaves the entity null, so `Rows` reports 0.
        /// </summary>
        public UCDynamicPreivewSourceList()
        {
        
            InitializeComponent();
         
           
        }
        /// <summary>
        /// The number of `Rtsps` entries, or 0 when the entity or its list is null.
        /// </summary>
        public int Rows
        {
            get
            {
                if(mEnity!=null && mEnity.Rtsps!=null)
                {
                    return this.mEnity.Rtsps.Count;
                }
                return 0;
            }
        }
        public UCDynamicPreivewSourceList(EnityDynamicPreSourceList info)
        {
            InitializeComponent();
            this.mEnity = info;
            // Example: 8 inputs and 3 `Rtsps` give a viewport of 3 and a Maximum of 5. SmallChange
            // is also 3, so one arrow step moves by a whole viewport.
            myScrollbar.ViewportSize = this.Rows;
            listBox_Preview.ItemsSource = this.mItemsSource = new ObservableCollection<string>();
            //上下滚动条
            myScrollbar.Maximum = ((this.mEnity.Inputs != null ? this.mEnity.Inputs.Count : 0) - this.Rows);
            myScrollbar.SmallChange= this.Rows;
            // Only Vertical gets the vertical style; any other value, AutoWrap included, uses the
            // horizontal one.
            if (this.mEnity.Orientation == EShowType.Vertical)
            {
                listBox_Preview.Style =(Style) FindResource("ListBoxDynamicPreviewVertical");
                myScrollbar.Orientation =System.Windows.Controls.Orientation.Vertical;
                myScrollbar.HorizontalAlignment =System.Windows.HorizontalAlignment.Center;
            }
            else
            {
                listBox_Preview.Style =(Style) FindResource("ListBoxDynamicPreviewHorizontal");
                myScrollbar.Orientation = System.Windows.Controls.Orientation.Horizontal;
                myScrollbar.VerticalAlignment =System.Windows.VerticalAlignment.Center;
            }
            // Makes this control the data context, so bindings in the list box's styles resolve
            // against it.
            listBox_Preview.DataContext = this;
            if(mEnity.Rtsps!=null)
            {
                foreach (string src in mEnity.Rtsps)
                {
                    mItemsSource.Add(src);
                }
            }
        }
    
      

        #region IDesignerUC Members

        public double GetHeight()
        {
            return this.mEnity.Height;
        }

        public object GetInfo()
        {
            return this.mEnity;
        }

        public double GetLeft()
        {
            return this.mEnity.Left;
        }

        public double GetTop()
        {
            return this.mEnity.Top;
        }

        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return this.mEnity.Width;
        }
        #endregion

        #region IDesignerUC Members


        /// <summary>
        /// The type key this control reports to the designer.
        /// </summary>
        public string GetItemType()
        {
            return "DynamicPreSourceList";
        }
        #endregion
    }
}

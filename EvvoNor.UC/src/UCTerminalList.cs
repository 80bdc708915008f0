/*
 * Designer canvas item for a terminal list entity. It shows the entity's name and reports the
 * entity, its position and its size through IDesignerUC. The getters read mEnity, which only the
 * entity constructor sets.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using EvvoNor.Contract;
using EvvoNor.Enity;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCTerminalList.xaml 的交互逻辑
    /// </summary>
    public partial class UCTerminalList : UserControl, IDesignerUC
    {
        EntityTerminalList mEnity;
        public UCTerminalList()
        {
            InitializeComponent();
        }

        public UCTerminalList(EntityTerminalList info)
        {
            InitializeComponent();
            mEnity = info;
            txtBlock_Name.Text = mEnity.Name;
        }

        public double GetHeight()
        {
            return mEnity.Height;
        }

        public object GetInfo()
        {
            return mEnity;
        }

        public double GetLeft()
        {
            return mEnity.Left;
        }

        public double GetTop()
        {
            return mEnity.Top;
        }

        /// <summary>
        /// Returns the control itself as the element to place on the canvas.
        /// </summary>
        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return mEnity.Width;
        }

        public string GetItemType()
        {
            return "TerminalList";
        }

     
    }
}

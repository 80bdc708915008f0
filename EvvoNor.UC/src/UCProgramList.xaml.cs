/*
 * Designer view of an EntityProgramList that shows its name and reports the entity's position,
 * size and type tag to the designer through IDesignerUC.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCProgramList.xaml 的交互逻辑
    /// </summary>
    public partial class UCProgramList : UserControl, IDesignerUC
    {
        EntityProgramList mEnity = null;

        public UCProgramList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor sets the entity, and every getter reads it, so a view made with
        /// the parameterless constructor has none to report.
        /// </summary>
        public UCProgramList(EntityProgramList info)
        {
            InitializeComponent();
            this.mEnity = info;
            this.text_Name.Text = mEnity.Name;
        }

        #region IDesignerUC 成员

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

        #region IDesignerUC 成员


        public string GetItemType()
        {
            // This type tag matches the name that UCProgramListProperty.GetUCName returns.
            return "ProgramList";
        }

        #endregion
    }
}

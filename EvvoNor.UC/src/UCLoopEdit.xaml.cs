/*
 * Designer control for a loop-edit entity. It reports the entity's position and size, tags itself
 * as "LoopEdit" and shows the entity's name.
 */
using System.Windows;
using System.Windows.Controls;
using EvvoNor.Enity;
using EvvoNor.Contract;

namespace EvvoNor.UC
{
    /// <summary>
    /// Interaction logic for UCLoopEdit.xaml
    /// </summary>
    public partial class UCLoopEdit : UserControl,IDesignerUC
    {
        private EnityLoopEdit mEnity;
        
        public UCLoopEdit(EnityLoopEdit enity)
        {
            InitializeComponent();
            mEnity = enity;
            this.Loaded += new RoutedEventHandler(UCLoopEdit_Loaded);
        }

        /// <summary>
        /// The name is copied when the control loads and is not refreshed afterwards; a rename
        /// appears because the property panel builds a new control on OK.
        /// </summary>
        void UCLoopEdit_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Text = mEnity.Name;
        }

        public double GetHeight()
        {
            return mEnity.Height;
        }

        public double GetLeft()
        {
            return mEnity.Left;
        }

        public double GetTop()
        {
            return mEnity.Top;
        }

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
            return "LoopEdit";
        }

        public object GetInfo()
        {
            return this.mEnity;
        }
    }
}

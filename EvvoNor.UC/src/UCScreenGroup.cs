/*
 * Wraps a screen-group entity as a designer item, reporting its position and size, the entity
 * itself and the type name "ScreenGroup".
 */
namespace EvvoNor.UC
{
    using EvvoNor.Contract;
    using EvvoNor.Enity;
    using System.Windows;
    using System.Windows.Controls;

    public partial class UCScreenGroup : UserControl,IDesignerUC
    {
        /// <summary>
        /// Held by reference. The getters read it each time they are called, and GetInfo returns
        /// this same object.
        /// </summary>
        EnityScreenGroup enScreenGroup;

        public UCScreenGroup(EnityScreenGroup prevInfo)
        {
            InitializeComponent();
            enScreenGroup = prevInfo;
        }
        #region IDesignerUC 成员

        public double GetHeight()
        {
            return enScreenGroup.Height;
        }

        public object GetInfo()
        {
            return enScreenGroup;
        }

        public double GetLeft()
        {
            return enScreenGroup.Left;
        }

        public double GetTop()
        {
            return enScreenGroup.Top;
        }

        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return enScreenGroup.Width;
        }

        #endregion IDesignerUC 成员

        #region IDesignerUC 成员

        public string GetItemType()
        {
            // Matches the name that UCScreenGroupProperty.GetUCName returns for this item type.
            return "ScreenGroup";
        }

        #endregion
    }
}

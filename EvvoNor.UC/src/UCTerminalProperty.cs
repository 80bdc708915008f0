/*
 * Property panel for a terminal list item. It converts between the entity's absolute position and
 * positions relative to its window, writes the edits back on OK, and adds a new entity to
 * EntityTerminalList.All. It then reports a fresh UCTerminalList through EventNotify and closes
 * the panel by its Tag.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using EvvoNor.Enity;
using EvvoNor.Contract;

namespace EvvoNor.UC
{
    [Export(typeof(IUCProperty))]
    /// <summary>
    /// UCTerminalProperty.xaml 的交互逻辑
    /// </summary>
    public partial class UCTerminalProperty : UserControl, IUCProperty
    {
        EntityTerminalList mEnity;
        EventNotify mNotify;
        EnityWindow mWin;
        public UCTerminalProperty()
        {
            InitializeComponent();
        }

        public UCTerminalProperty(EntityTerminalList data, EventNotify eventNotify)
        {
            InitializeComponent();
            mEnity = data;
            mNotify = eventNotify;
            // The owning window is found at construction, so the Loaded and OK handlers can use
            // its offsets.
            mWin = EnityWindow.GetWindowByID(mEnity.WindowID);
            this.Loaded += UCTerminalProperty_Loaded;
        }

        private void UCTerminalProperty_Loaded(object sender, RoutedEventArgs e)
        {
            textName.Text = mEnity.Name;
            // A terminal at Top 300 in a window at Top 120 shows 180. OK adds 120 back.
            textLeft.Value = mEnity.Left-mWin.Left;
            textTop.Value = mEnity.Top - mWin.Top;
            textWidth.Value = mEnity.Width;
            textHeight.Value = mEnity.Height;
            textBox_DevCode.Text = mEnity.DevCode;
            textBox_BindVar.Text = mEnity.BindVar;
        }
        

        /// <summary>
        /// An empty number box leaves the entity unchanged. The entity is changed before the list
        /// is checked.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The name and text boxes are not checked. Only the four number boxes must hold
            // values.
            if (!textLeft.Value.HasValue || !textTop.Value.HasValue || !textWidth.Value.HasValue
                || !textHeight.Value.HasValue)
            {
                return;
            }
            mEnity.Name = textName.Text;
            mEnity.Left = (int)(textLeft.Value.Value) + mWin.Left;
            mEnity.Height = (int)(textHeight.Value.Value);
            mEnity.Width = (int)(textWidth.Value.Value);
            mEnity.Top = (int)(textTop.Value.Value) + mWin.Top;
            mEnity.DevCode = textBox_DevCode.Text;
            mEnity.BindVar = textBox_BindVar.Text;

            bool isHaveAdd = false;
            // Compares with ==, so an entity that is already listed is not added again.
            foreach (EntityTerminalList item in EntityTerminalList.All)
            {
                if (item == mEnity)
                {
                    isHaveAdd = true;
                }
            }
            if (!isHaveAdd)
            {
                EntityTerminalList.All.Add(mEnity);
            }

            // The designer gets a new UCTerminalList for the edited entity before the panel
            // closes.
            mNotify.OnPropertyEidt(new UCTerminalList(mEnity), null);
            EventNotify.OnCloseUC(this.Tag);
            
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel only closes the panel; nothing was written to the entity before OK.
            EventNotify.OnCloseUC(this.Tag);
        }


        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCTerminalList(enityInfo as EntityTerminalList);
        }

        public string GetUCName()
        {
            return "TerminalList";
        }

        public object GetUCProperty(UCObject ucInfo)
        {
            // A non-null object that is not an EntityTerminalList is passed on as null. A missing
            // object gives a new entity at the drop point in window WinID.
            if (ucInfo.EnityObj != null)
            {

                return new UCTerminalProperty(ucInfo.EnityObj as EntityTerminalList, ucInfo.Notify);
            }
            else
            {
                return new UCTerminalProperty(EntityTerminalList.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
            }
        }

      
    }
}

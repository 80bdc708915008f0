/*
 * Edits a screen-group entity in a property panel and acts as the designer's factory for screen
 * groups. The constructor stores only the entity and the notifier. Loaded then looks up the
 * entity's window and fills the fields, with positions relative to that window. OK requires all
 * four numeric fields, writes them and the group name back, adds the entity to
 * EnityScreenGroup.All when missing, notifies with a new UCScreenGroup and closes through Tag.
 * Cancel closes without writing anything.
 */
namespace EvvoNor.UC
{
    using EvvoNor.Contract;
    using EvvoNor.Enity;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;

    [Export(typeof(IUCProperty))]
    public partial class UCScreenGroupProperty : UserControl,IUCProperty
    {
        /// <summary>
        /// Entity edited in place, so every change made in OK is visible to anyone else who holds
        /// it.
        /// </summary>
        EnityScreenGroup enScreenGroup;
        /// <summary>
        /// Set in Loaded rather than in the constructor, so btnOk_Click depends on Loaded having
        /// run.
        /// </summary>
        EnityWindow win;
        EventNotify notify;
        public UCScreenGroupProperty(EnityScreenGroup groupInfo,EventNotify eventNotify)
        {
            InitializeComponent();
            enScreenGroup = groupInfo;
            notify = eventNotify;

            Loaded += UCScreenGroupProperty_Loaded;
        }
        /// <summary>
        /// Attaches no Loaded handler and sets no entity; it suits only the factory methods.
        /// </summary>
        public UCScreenGroupProperty()
        {
            InitializeComponent();
        }

        void UCScreenGroupProperty_Loaded(object sender, RoutedEventArgs e)
        {
            win = EnityWindow.GetWindowByID(enScreenGroup.WindowID);
            // Relative to the window: a group at Left 500 in a window at Left 200 shows 300.
            txtLeft.Value = enScreenGroup.Left - win.Left;
            txtTop.Value = enScreenGroup.Top - win.Top;
            txtWidth.Value = enScreenGroup.Width;
            txtHeight.Value = enScreenGroup.Height;
            txtGroupName.Text = enScreenGroup.GroupName;
        }

        #region IUCProperty 成员

        public object GetUCProperty(UCObject ucInfo)
        {
            if (ucInfo.EnityObj != null)
                return new UCScreenGroupProperty(ucInfo.EnityObj as EnityScreenGroup, ucInfo.Notify);
            else
            {
                // With no existing entity, a new one is created at the requested point in window
                // WinID.
                return new UCScreenGroupProperty(EnityScreenGroup.CreateEnity(ucInfo.Left, ucInfo.Top, ucInfo.WinID), ucInfo.Notify);
            }
        }
        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCScreenGroup(enityInfo as EnityScreenGroup);
        }

        public string GetUCName()
        {
            return "ScreenGroup";
        }

        #endregion IUCProperty 成员

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Every numeric field must hold a value. The cast drops fractions and the window
            // offset is added back.
            if (!txtLeft.Value.HasValue || !txtTop.Value.HasValue || !txtWidth.Value.HasValue || !txtHeight.Value.HasValue)
            {
                // One message names all four fields, whichever of them is empty.
                MessageBox.Show("【左】【上】【宽】【高】不能为空");
                return;
            }
            enScreenGroup.Left = (int)txtLeft.Value.Value + win.Left;
            enScreenGroup.Height = (int)txtHeight.Value.Value;
            enScreenGroup.Width = (int)txtWidth.Value.Value;
            enScreenGroup.Top = (int)txtTop.Value.Value + win.Top;
            enScreenGroup.GroupName = txtGroupName.Text;
            // A reference scan with == keeps the entity from being added twice over repeated OKs.
            bool isHaved = false;
            foreach (EnityScreenGroup grp in EnityScreenGroup.All)
            {
                if (grp == enScreenGroup)
                    isHaved = true;
            }
            if (!isHaved)
            {
                EnityScreenGroup.All.Add(enScreenGroup);
               
            }
            // The notifier receives a fresh view of the updated entity before the panel closes.
            notify.OnPropertyEidt(new UCScreenGroup(enScreenGroup), null);
            
            EventNotify.OnCloseUC(Tag);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            EventNotify.OnCloseUC(Tag);
        }
    }
}

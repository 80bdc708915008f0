/*
 * Property panel for one EntityProgramList, following the same flow as the display panel. Loaded
 * fills the form with window-relative coordinates, the device code, the bound variable and two
 * colours. OK writes them back, adds a new entity to EntityProgramList.All, notifies with a fresh
 * UCProgramList and closes the panel by Tag. Colours are stored as strings written by
 * SolidColorBrush.ToString, which ColorConverter reads back on the next load. The parameterless
 * MEF-exported instance serves as the factory.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using MahApps.Metro.Controls.Dialogs;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCProgramListProperty.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IUCProperty))]
    public partial class UCProgramListProperty : UserControl, IUCProperty
    {
        EntityProgramList mEnity = null;
        EventNotify mNotify;
        EnityWindow mWin;

        public UCProgramListProperty()
        {
            InitializeComponent();
        }

        public UCProgramListProperty(EntityProgramList data, EventNotify eventNotify)
        {
            InitializeComponent();
            this.mEnity = data;
            this.mNotify = eventNotify;
            // The window is resolved at construction so that both Loaded and OK can convert
            // between relative and absolute positions.
            this.mWin = EnityWindow.GetWindowByID(mEnity.WindowID);
            this.Loaded += UCProgramListProperty_Loaded;
        }

        void UCProgramListProperty_Loaded(object sender, RoutedEventArgs e)
        {
            textName.Text = mEnity.Name;
            // Positions are shown relative to the window: Top 150 in a window at Top 100 shows 50,
            // and OK adds the 100 back.
            textLeft.Value = mEnity.Left - mWin.Left;
            textTop.Value = mEnity.Top - mWin.Top;
            textWidth.Value = mEnity.Width;
            textHeight.Value = mEnity.Height;
            this.textBox_DevCode.Text = mEnity.DevCode;
            this.textBox_Bindvar.Text = mEnity.BindVar;
            // Background and FontColor are kept as colour strings, so each must parse with
            // ColorConverter or loading throws; an empty one (a new list) leaves its picker unset.
            if (!string.IsNullOrEmpty(mEnity.Background))
                bgColor.SelectedColor=(Color)ColorConverter.ConvertFromString(mEnity.Background);
            if (!string.IsNullOrEmpty(mEnity.FontColor))
                this.fontColor.SelectedColor = (Color)ColorConverter.ConvertFromString(mEnity.FontColor);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // A blank position or size field aborts silently, with no message, and leaves the
            // entity untouched.
            if (!textLeft.Value.HasValue || !textTop.Value.HasValue || !textWidth.Value.HasValue
                || !textHeight.Value.HasValue)
            {
                return;
            }
            mEnity.Name = textName.Text;
            // An unset colour picker keeps the stored colour.
            mEnity.Left = (int)textLeft.Value.Value + mWin.Left;
            mEnity.Height = (int)textHeight.Value.Value;
            mEnity.Width =(int)textWidth.Value.Value;
            mEnity.Top =  (int)textTop.Value.Value + mWin.Top;
            mEnity.DevCode = this.textBox_DevCode.Text;
            mEnity.BindVar = this.textBox_Bindvar.Text;
            // SolidColorBrush.ToString gives a hex string such as #FF0000FF, the form that
            // ColorConverter parses on load.
            if (bgColor.SelectedColor.HasValue)
                mEnity.Background =new SolidColorBrush(bgColor.SelectedColor.Value).ToString();
            if (fontColor.SelectedColor.HasValue)
                mEnity.FontColor = new SolidColorBrush(fontColor.SelectedColor.Value).ToString();
            bool isAdd = false;
            // Only a newly created entity is missing from All, so it is added once; an edited one
            // is left where it is.
            foreach (var item in EntityProgramList.All)
            {
                if (item == mEnity)
                    isAdd = true;
            }
            if (!isAdd)
                EntityProgramList.All.Add(mEnity);
            mNotify.OnPropertyEidt(new UCProgramList(mEnity), null);

            EventNotify.OnCloseUC(Tag);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            EventNotify.OnCloseUC(Tag);
        }

        #region IUCProperty 成员

        public IDesignerUC GetUC(object enityInfo)
        {
            return new UCProgramList(enityInfo as EntityProgramList);
        }

        public string GetUCName()
        {
            return "ProgramList";
        }

        public object GetUCProperty(UCObject ucInfo)
        {
           // An existing entity is edited in place. Without one, a new list is created at
           // ucInfo.Left and Top in window WinID.
           if(ucInfo.EnityObj!=null)
                return new UCProgramListProperty(ucInfo.EnityObj as EntityProgramList, ucInfo.Notify);
           else
               return new UCProgramListProperty(EntityProgramList.CreateEnity(ucInfo.Left, ucInfo.Top,ucInfo.WinID), ucInfo.Notify);

        }

        #endregion

    }
}

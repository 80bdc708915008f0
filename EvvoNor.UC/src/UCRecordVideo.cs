/*
 * Placeholder control for a record-video item in a designer. It keeps an entity, paints its
 * background from the entity's colour string if one is set, binds the XAML to the entity, and
 * reports the entity's position, size and type name through IDesignerUC. The parameterless
 * constructor leaves the entity null, so the position, size and info getters need the entity
 * constructor.
 */
namespace EvvoNor.UC
{
    using EvvoNor.Contract;
    using EvvoNor.Enity;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public partial class UCRecordVideo : UserControl,IDesignerUC
    {
        private EnityRecordVideo mEnity;

        public UCRecordVideo()
        {
            InitializeComponent();
        }
        public UCRecordVideo(EnityRecordVideo enity)
            : this()
        {
            mEnity = enity;
            // Background holds a colour string; an empty one (no colour picked) keeps the default look.
            if (!string.IsNullOrEmpty(mEnity.Background))
                grid_Root.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(mEnity.Background));
            // XAML bindings read the entity's properties.
            DataContext = mEnity;
        }
/// <summary>
/// Each geometry getter reads the entity when it is called, not a value stored at construction.
/// </summary>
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
            // Matches GetUCName in UCRecordVideProperty.
            return "RecordVideo";
        }
    }
}

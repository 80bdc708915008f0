/*
 * Builds a designer preview of a group list. On Loaded it clears the panel and adds two
 * ImageToggleButtons labelled 分组1 and 分组2. Their size, spacing, orientation and images come from
 * the EnityPreviewGroupList passed to the constructor. The IDesignerUC methods report that
 * entity's position, size and info, the item type and the control itself.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AIO.Common;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCVSignalPreviewGroupList.xaml 的交互逻辑
    /// </summary>
    public partial class UCVSignalPreviewGroupList : UserControl, IDesignerUC
    {
        EnityPreviewGroupList mInfo;
        public UCVSignalPreviewGroupList(EnityPreviewGroupList enity)
        {
            InitializeComponent();
            mInfo = enity;
            this.Loaded += UCDisplayGroupList_Loaded;
        }

        void UCDisplayGroupList_Loaded(object sender, RoutedEventArgs e)
        {
            // Clearing first keeps a repeated Loaded event, such as when the control is re-added
            // to the visual tree, from stacking a second pair of buttons.
            panel.Children.Clear();
            // The loop has no increment clause. i advances inside the Content initializer through
            // ++i, so the labels are 分组1 and 分组2 and the body runs exactly twice.
            for (int i = 0; i < 2; )
            {
                ImageToggleButton back = new ImageToggleButton
                {
                    Content = "分组" + (++i)
                };

                // HorizontalFixed fixes each button's width and splits Spacing into left and right
                // margins. With Spacing 10, each side gets 5, so neighbours end up 10 apart.
                // VerticalFixed fixes the height, stacks the panel vertically and puts the halves
                // above and below. Any other width type leaves size, margin and orientation
                // untouched.
                switch (mInfo.WidthType)
                {
                    case EWidthType.HorizontalFixed:
                        back.Width = mInfo.ItemSize;
                        back.Margin = new Thickness(mInfo.Spacing / 2, 0, mInfo.Spacing / 2, 0);
                        break;
                    case EWidthType.VerticalFixed:
                        back.Height = mInfo.ItemSize;
                        panel.Orientation = System.Windows.Controls.Orientation.Vertical;
                        back.Margin = new Thickness(0, mInfo.Spacing / 2, 0, mInfo.Spacing / 2);
                        break;
                    default:
                        break;
                }

                back.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#d6d6d6"));
                back.Stretch = Stretch.Fill;
                back.WidthType = mInfo.WidthType;
                back.BackgroundImage = AIO.Common.ResourceHelper.GetImage(mInfo.ItemBackground);
                back.BackgroundSelectImage = AIO.Common.ResourceHelper.GetImage(mInfo.ItemSltBackground);

                back.VerticalAlignment = VerticalAlignment.Center;
                back.HorizontalAlignment = HorizontalAlignment.Center;
                panel.Children.Add(back);
            }
        }

        #region IDesignerUC 成员

        public double GetHeight()
        {
            return mInfo.Height;
        }

        public object GetInfo()
        {
            return mInfo;
        }

        public double GetLeft()
        {
            return mInfo.Left;
        }

        public double GetTop()
        {
            return mInfo.Top;
        }

        public string GetItemType()
        {
            return "PreviewGroupList";
        }

        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return mInfo.Width;
        }

        #endregion
    }
}

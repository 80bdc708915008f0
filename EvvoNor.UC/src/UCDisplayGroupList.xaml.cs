/*
 * A designer preview of a display group list. On load it rebuilds a panel with two sample toggle
 * buttons, whose text style and header images come from the EnityDisplayGroupList. The buttons are
 * sized and spaced according to WidthType. Its IDesignerUC getters report the entity's stored
 * geometry and type name rather than the control's rendered size.
 */
using AIO.Common;
using EvvoNor.Contract;
using EvvoNor.Enity;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCDisplayGroupList.xaml 的交互逻辑
    /// </summary>
    public partial class UCDisplayGroupList : UserControl, IDesignerUC
    {
        /// <summary>
        /// The entity that is previewed; the property panel builds a new preview from it after each
        /// OK.
        /// </summary>
        private EnityDisplayGroupList mInfo;

        public UCDisplayGroupList(EnityDisplayGroupList enity)
        {
            this.InitializeComponent();
            mInfo = enity;
            this.Loaded += UCDisplayGroupList_Loaded;
        }
        void UCDisplayGroupList_Loaded(object sender, RoutedEventArgs e)
        {
            // Clearing first keeps a repeated Loaded from stacking extra buttons.
            panel.Children.Clear();
            // Two placeholder group buttons show the header style; their count does not depend on
            // the entity.
            for (var i = 0; i < 2; i++)
            {
                var btn = new ImageToggleButton()
                {
                    Content = "分组" + (i + 1).ToString(),
                    Stretch = Stretch.Fill,
                    Foreground = mInfo.Foreground,
                    FontSize = mInfo.FontSize,
                    BackgroundImage = ResourceHelper.GetImage(mInfo.HeaderBackgroundImage),
                    BackgroundSelectImage = ResourceHelper.GetImage(mInfo.HeaderSltBackgroundImage),
                    VerticalAlignment=VerticalAlignment.Center,
                    HorizontalAlignment= HorizontalAlignment.Center,
                };
                // WidthType is passed to the button as well as used below to set its size and
                // margin.
                btn.WidthType = mInfo.WidthType;
                switch (mInfo.WidthType)
                {
                    case EWidthType.HorizontalAuto:
                        // Spacing is split between both sides with integer division: a Spacing of
                        // 15 gives 7 and 7, so adjacent buttons are 14 apart.
                        btn.Margin = new Thickness(mInfo.Spacing / 2, 0, mInfo.Spacing / 2, 0);
                        break;
                    case EWidthType.HorizontalFixed:
                        // Fixed width from ItemSize; the height is left to the button.
                        btn.Width = mInfo.ItemSize;
                        btn.Margin = new Thickness(mInfo.Spacing / 2, 0, mInfo.Spacing / 2, 0);
                        break;
                    case EWidthType.VerticalFixed:
                        btn.Height = mInfo.ItemSize;
                        // The vertical case turns the panel vertical and puts the spacing above
                        // and below each button.
                        this.panel.Orientation = System.Windows.Controls.Orientation.Vertical;
                        btn.Margin = new Thickness(0, mInfo.Spacing / 2, 0, mInfo.Spacing / 2);
                        break;
                }

                panel.Children.Add(btn);
            }
        }

        /// <summary>
        /// These getters return stored entity values, so the designer places the element by its
        /// data, not by its measured layout.
        /// </summary>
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
            return "DisplayGroupList";
        }

        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return mInfo.Width;
        }
    }
}

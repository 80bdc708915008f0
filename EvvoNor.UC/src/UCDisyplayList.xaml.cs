/*
 * Draws the designer preview of a display list. On each Loaded event it clears both content panels
 * and fills either the wrap panel or the stack panel with ten sample items, styled from the
 * entity's image, colour, font size, item width and spacing. The `IDesignerUC` getters report the
 * entity's stored geometry rather than the rendered size.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using System.Windows;
using System.Windows.Controls;

namespace EvvoNor.UC
{
    /// <summary>
    /// UCDisyplayList.xaml 的交互逻辑
    /// </summary>
    public partial class UCDisyplayList : UserControl, IDesignerUC
    {
        /// <summary>
        /// Held by reference and reread on every Loaded, so the preview reflects the entity's
        /// values at that moment.
        /// </summary>
        private EnityDisplayList mInfo;
        public UCDisyplayList(EnityDisplayList value)
        {
            mInfo = value;
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(UCDisyplayList_Loaded);
        }

        void UCDisyplayList_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once, for example when the control is re-attached.
            // Clearing both panels first keeps the items from being added twice.
            WrapPanel_Content.Children.Clear();
            StackPanel_Content.Children.Clear();
            switch (mInfo.ShowType)
            {
                // Only AutoWrap sets panel visibility; Horizontal and Vertical only set the stack
                // panel's orientation.
                case EShowType.AutoWrap:
                    {
                        this.WrapPanel_Content.Visibility = Visibility.Visible;
                        this.StackPanel_Content.Visibility = Visibility.Collapsed;
                        break;
                    }
                case EShowType.Horizontal:
                    {
                        StackPanel_Content.Orientation = System.Windows.Controls.Orientation.Horizontal;
                        break;
                    }
                case EShowType.Vertical:
                    {
                        StackPanel_Content.Orientation = System.Windows.Controls.Orientation.Vertical;
                        break;
                    }
            }

            // Ten placeholder items, named with the numbers 1 to 10.
            for (int i = 0; i < 10; i++)
            {
                var tempItem = new UCDisplayItem();
                tempItem.backimage.Source =AIO.Common.ResourceHelper.GetImage(mInfo.HeaderBackgroundImage);
                tempItem.txtName.Text = "显示器" +(i + 1).ToString();
                tempItem.txtName.Foreground =new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(mInfo.Foreground));
                tempItem.txtName.FontSize =mInfo.FontSize;
                tempItem.ShowType = this.mInfo.ShowType;
                switch(mInfo.ShowType)
                {
                    case EShowType.AutoWrap:
                        tempItem.Width =mInfo.ItemWidth;
                        // Left and top margins are fixed at 10, and the trailing margins are
                        // Spacing−10, so neighbouring items sit Spacing apart. Example: Spacing 30
                        // gives a right margin of 20, which plus the next item's left margin of 10
                        // makes 30.
                        tempItem.Margin = new Thickness(10,10,mInfo.Spacing-10,mInfo.Spacing-10);
                        break;
                    case EShowType.Horizontal:
                         tempItem.Margin = new Thickness(10,10,mInfo.Spacing-10,10);
                        break;
                    case EShowType.Vertical:
                        tempItem.Margin = new Thickness(10, 10,10, mInfo.Spacing -10);
                        break;
                }
                // Any show type other than AutoWrap goes into the stack panel.
                if (mInfo.ShowType == EShowType.AutoWrap)
                {
                    this.WrapPanel_Content.Children.Add(tempItem);
                }
                else
                {
                    this.StackPanel_Content.Children.Add(tempItem);
                }
            }
        }

        #region IDesignerUC Members

        /// <summary>
        /// These getters return the entity's stored values, not the control's actual layout size.
        /// </summary>
        public double GetHeight()
        {
            return this.mInfo.Height;
        }

        public object GetInfo()
        {
            return this.mInfo;
        }

        public double GetLeft()
        {
            return this.mInfo.Left;
        }

        public double GetTop()
        {
            return this.mInfo.Top;
        }

        public string GetItemType()
        {
            return "DisplayList";
        }

        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return this.mInfo.Width;
        }
        #endregion
    }
}

/*
 * Draws a signal preview list on the designer surface as a panel of UCSignalPreview items. When
 * the control loads it rebuilds the items from the entity: one per non-null PreviewList entry, or
 * two numbered placeholders when the list is empty. On each size change, every item is stretched
 * across the panel's cross axis. The IDesignerUC getters report the entity's stored geometry, not
 * the control's rendered size.
 */
using EvvoNor.Contract;
using EvvoNor.Enity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AIO.Common;

namespace EvvoNor.UC
{
    public partial class UCVSignalPreviewList : UserControl, IDesignerUC
    {
        /// <summary>
        /// The entity supplies both the item content and the reported geometry.
        /// </summary>
        EnitySignalPreviewList info;

        public UCVSignalPreviewList(EnitySignalPreviewList enInfo)
        {
            this.InitializeComponent();
            info = enInfo;
            this.Loaded += UCVSignalPreviewList_Loaded;
            this.SizeChanged += new SizeChangedEventHandler(StackPanel_SizeChanged);

        }

        void UCVSignalPreviewList_Loaded(object sender, RoutedEventArgs e)
        {
            // Cleared first so that a repeated Loaded event does not duplicate the items.
            this.plane.Children.Clear();
            // A Horizontal entity lays its items out in a row. The SizeChanged handler then sets
            // item heights, not widths, for that case.
            if (info.Orientation==Enity.Orientation.Horizontal)
            {
                this.plane.Orientation = System.Windows.Controls.Orientation.Horizontal;
            }

            if (info.PreviewList.Count > 0)
            {
                foreach (var item in info.PreviewList)
                {
                    if (item != null)
                    {
                        // The caption falls back to DeviceName when ShowName is null; an empty
                        // Background gives green, otherwise it is parsed as a colour string.
                        UCSignalPreview p = new UCSignalPreview(item.ShowName ?? item.DeviceName)
                        {
                            Margin = new Thickness(5),
                            BgImage = ResourceHelper.GetImage(info.BgImage),
                            FontSize = info.FontSize,
                            Foreground = info.Foreground,
                            PreviewColor = string.IsNullOrEmpty(info.Background) ? Brushes.Green : new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(info.Background))
                        };
                        this.plane.Children.Add(p);
                    }
                }
            }
            else
            {
                // Runs for i = 1 and 2, so an empty list still previews two items.
                for (int i = 1; i < 3; i++)
                {
                    UCSignalPreview p = new UCSignalPreview("信号源" + i.ToString())
                    {
                        Margin = new Thickness(5),
                        BgImage = ResourceHelper.GetImage(info.BgImage),
                        FontSize = info.FontSize,
                        Foreground = info.Foreground,
                        PreviewColor = string.IsNullOrEmpty(info.Background) ? Brushes.Green : new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(info.Background))
                    };
                    this.plane.Children.Add(p);
                }
            }
        }
        void StackPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {


            // The 10 subtracted matches the 5-pixel margin on each side of an item: a panel 80
            // high gives horizontal items a height of 70.
            foreach (var item in plane.Children)
            {
                var ucc = item as UCSignalPreview;
                if (ucc!=null)
                {
                    if (info.Orientation == Enity.Orientation.Horizontal)
                    {
                        (item as UCSignalPreview).SetHeight(this.plane.ActualHeight - 10);
                    }
                    else
                    {
                        (item as UCSignalPreview).SetWidth(this.plane.ActualWidth - 10);
                    }
                }
                
            }

        }
        /// <summary>
        /// Returns the saved entity values, so they can differ from ActualWidth and ActualHeight.
        /// </summary>
        public double GetHeight()
        {
            return info.Height;
        }

        public object GetInfo()
        {
            return info;
        }

        public double GetLeft()
        {
            return info.Left;
        }

        public double GetTop()
        {
            return info.Top;
        }

        public object GetUC()
        {
            return this;
        }

        public double GetWidth()
        {
            return info.Width;
        }

        /// <summary>
        /// The type key reported to the designer for this control.
        /// </summary>
        public string GetItemType()
        {
            return "PreviewList";
        }
    }
}

/*
 * Declares two attached WPF properties, IconSource and DisableIconSource, that any UIElement can
 * carry. Each holds an ImageSource, defaults to null, and is flagged AffectsRender, so changing it
 * makes the element render again. Each static Get/Set pair reads or writes the value on the given
 * element through GetValue/SetValue.
 */
using System.Windows;
using System.Windows.Media;

namespace EvvoNor.Utils
{
    public class Attachments : DependencyObject
    {
        #region attachment IconSource

        /// <summary>
        /// The registered name "IconSource" must match the Get/Set method suffix, or XAML cannot
        /// resolve the attached property.
        /// </summary>
        public static readonly DependencyProperty IconSourceProperty =
            DependencyProperty.RegisterAttached("IconSource", typeof(ImageSource), typeof(Attachments),
                                        new FrameworkPropertyMetadata((ImageSource)null,
                                            FrameworkPropertyMetadataOptions.AffectsRender));

        public static void SetIconSource(UIElement element, ImageSource value)
        {
            element.SetValue(IconSourceProperty, value);
        }

        public static ImageSource GetIconSource(UIElement element)
        {
            return (ImageSource)element.GetValue(IconSourceProperty);
        }

        #endregion

        #region attachment DisableIconSource

        /// <summary>
        /// Registered the same way as IconSource, with its own key, so the two images are stored
        /// independently.
        /// </summary>
        public static readonly DependencyProperty DisableIconSourceProperty =
            DependencyProperty.RegisterAttached("DisableIconSource", typeof(ImageSource), typeof(Attachments),
                                        new FrameworkPropertyMetadata((ImageSource)null,
                                            FrameworkPropertyMetadataOptions.AffectsRender));

        public static void SetDisableIconSource(UIElement element, ImageSource value)
        {
            element.SetValue(DisableIconSourceProperty, value);
        }

        public static ImageSource GetDisableIconSource(UIElement element)
        {
            return (ImageSource)element.GetValue(DisableIconSourceProperty);
        }

        #endregion
    }
}

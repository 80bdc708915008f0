/*
 * A Button with one added dependency property, Source, an image for its template to show; the
 * static constructor keys its default style to this type instead of Button's.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace EvvoNor.UC
{
    public class SplitImageButton : Button
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(SplitImageButton));
        static SplitImageButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SplitImageButton), new FrameworkPropertyMetadata(typeof(SplitImageButton)));
        }
        public ImageSource Source
        {
            get
            {
                return (ImageSource)GetValue(SourceProperty);
            }
            set
            {
                SetValue(SourceProperty, value);
            }
        }
    }
}

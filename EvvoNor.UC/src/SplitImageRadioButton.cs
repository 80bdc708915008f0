/*
 * A RadioButton with one added image dependency property, Source, for its template; the static
 * constructor makes WPF look up a default style keyed to this type rather than RadioButton's.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace EvvoNor.UC
{
    public class SplitImageRadioButton : RadioButton
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(SplitImageRadioButton));
        static SplitImageRadioButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SplitImageRadioButton), new FrameworkPropertyMetadata(typeof(SplitImageRadioButton)));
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

/*
 * A CheckBox with one added image dependency property, Source; the static constructor makes WPF
 * apply a default style keyed to this type rather than CheckBox's.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace EvvoNor.UC
{
    public class SplitImageCheckBox : CheckBox
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(SplitImageCheckBox));
        static SplitImageCheckBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SplitImageCheckBox), new FrameworkPropertyMetadata(typeof(SplitImageCheckBox)));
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

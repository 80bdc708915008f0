/*
 * A toggle button whose look comes from a default style keyed to this type, with two image
 * sources, a stretch mode and a width mode as dependency properties for that template to bind.
 * When WidthType is HorizontalAuto, the Loaded handler sets the button's width to the rendered
 * width of the template part named "txt", so the caption sets the width.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using EvvoNor.Enity;

namespace EvvoNor.UC
{
    public class ImageToggleButton : ToggleButton
    {
        public static readonly DependencyProperty BackgroundImageProperty =
                                        DependencyProperty.Register("BackgroundImage", typeof(ImageSource), typeof(ImageToggleButton));
        public static readonly DependencyProperty BackgroundSelectImageProperty =
                                        DependencyProperty.Register("BackgroundSelectImage", typeof(ImageSource), typeof(ImageToggleButton));
        /// <summary>
        /// Registered without metadata, so it defaults to Stretch.None until a style or caller sets
        /// it.
        /// </summary>
        public static readonly DependencyProperty StretchProperty = DependencyProperty.Register("Stretch", typeof(Stretch), typeof(ImageToggleButton));

        /// <summary>
        /// Also registered without metadata, so its default is the zero value of EWidthType.
        /// </summary>
        public static readonly DependencyProperty WidthTypeProperty = DependencyProperty.Register("WidthType", typeof(EWidthType), typeof(ImageToggleButton));
        public ImageToggleButton()
        {
            this.Loaded += ImageToggleButton_Loaded;
        }
        /// <summary>
        /// Only applies when WidthType is HorizontalAuto; a missing template or "txt" part leaves the width
        /// unchanged, and any failure is swallowed so loading goes on.
        /// </summary>
        private void ImageToggleButton_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.WidthType != EWidthType.HorizontalAuto) { return; }
                if (Template == null) { return; }
                // If "txt" exists but is not a Label, the cast throws; the empty catch then leaves
                // the width as it was.
                Label tb = (Label)this.Template.FindName("txt", this);
                if (tb != null)
                {
                    // ActualWidth is read only when Loaded fires, so later caption changes do not
                    // resize the button.
                    this.Width = tb.ActualWidth;
                }
            }
            catch (Exception)
            { }
        }
        static ImageToggleButton()
        {
            // Makes WPF look up the theme style keyed to ImageToggleButton rather than
            // ToggleButton's, which supplies the template holding the "txt" part.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageToggleButton),
               new FrameworkPropertyMetadata(typeof(ImageToggleButton)));
        }
        public ImageSource BackgroundImage
        {
            get { return (ImageSource)GetValue(BackgroundImageProperty); }
            set { SetValue(BackgroundImageProperty, value); }
        }
        public ImageSource BackgroundSelectImage
        {
            get { return (ImageSource)GetValue(BackgroundSelectImageProperty); }
            set { SetValue(BackgroundSelectImageProperty, value); }
        }
        public Stretch Stretch
        {
            get { return (Stretch)GetValue(StretchProperty); }
            set { SetValue(StretchProperty, value); }
        }
        public EWidthType WidthType
        {
            get { return (EWidthType)GetValue(WidthTypeProperty); }
            set { SetValue(WidthTypeProperty, value); }
        }
    }
}

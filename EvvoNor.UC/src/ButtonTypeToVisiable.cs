/*
 * Converts a bound value to a Visibility: a value whose string form is exactly "1" shows the
 * element, and null or any other value hides it while it keeps its layout space.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace EvvoNor.UC
{
    public class ButtonTypeToVisiable : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value.ToString() == "1")
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

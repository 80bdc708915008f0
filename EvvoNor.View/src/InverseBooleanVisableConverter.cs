/*
 * Maps true to Collapsed and false to Visible for bindings; ConvertBack returns null, so it suits
 * one-way bindings only.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace EvvoNor.View
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class InverseBooleanVisableConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws for null or any non-bool value.
            if ((bool)value)
                return Visibility.Collapsed;

            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}

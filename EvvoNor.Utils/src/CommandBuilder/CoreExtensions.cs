/*
 * Provides extension helpers that coerce values. MakeSafeValueCore turns null into a usable
 * default for the target type, and ConvertToBooleanCore maps strings, numbers and other objects to
 * a bool.
 */
using System;
using System.Globalization;

namespace EvvoNor.Utils.CommandBuilder
{
    public static class CoreExtensions
    {
        private static object ErrorMaskedConvert(object value, Type type, CultureInfo cultureInfo)
        {
            return value;
        }

        public static object MakeSafeValueCore(this Type propertyType, object value)
        {
            // For string targets, null and any non-string value both become string.Empty. For
            // example, a boxed 5 yields "".
            if (object.ReferenceEquals(propertyType, typeof(string)))
            {
                if (null == value as string)
                {
                    return string.Empty;
                }
            }
            else if (propertyType.IsValueType && null == value)
            {
                return Activator.CreateInstance(propertyType);
            }

            return value;
        }

        public static bool ConvertToBooleanCore(this object result)
        {
            if (result is bool)
            {
                return (bool)result;
            }
            if (result is string)
            {
                var resultString = result as string;

                // The exact lowercase words are checked first. Numbers are then parsed with the
                // current culture, so "0" gives false and "2.5" gives true. bool.TryParse then
                // accepts other casings such as "True", and anything else gives false.
                if (resultString == null || resultString == "true")
                    return true;

                if (resultString == "false")
                    return false;

                if (double.TryParse(resultString, out double number))
                {
                    return number != 0;
                }

                if (bool.TryParse(resultString, out bool value))
                    return value;

                return false;
            }
            // Only a boxed double is tested against zero. A boxed int 0 falls through to the end
            // and returns true.
            if (result is double)
            {
                return ((Convert.ToDouble(result)) != 0);
            }
            if (result == null)
            {
                return false;
            }
            return true;
        }
    }
}

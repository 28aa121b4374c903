/*
 * Adds a fixed 36 to a bound double width, for example 200 becomes 236; only the forward direction
 * works, and ConvertBack throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ProLEED.UserControls
{
    class ColorPickerWidthConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxes straight to double, so any other value type makes the cast throw.
            return (double)value + 36;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

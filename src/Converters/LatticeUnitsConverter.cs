using System;
using System.Globalization;
using System.Windows.Data;

namespace ProLEED.Converters
{
    /// <summary>
    /// Shows a vector component, stored in drawing units, in the units the user types: the value
    /// is divided by the parameter (1000 for real-space vectors) and rounded to two decimals, as the
    /// update actions compare it.
    /// </summary>
    class LatticeUnitsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Math.Round((double)value / double.Parse((string)parameter, CultureInfo.InvariantCulture), 2).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// One-way only: the text boxes hand their text to the update commands.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

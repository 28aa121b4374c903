/*
 * Turns a selected model object into a one-line caption naming its kind, domain and (I J) indices.
 * The caption is built by matching the value's runtime type. Anything unmatched, including null,
 * gives null.
 */
using ProLEED.Model;
using System;
using System.Windows.Data;

namespace ProLEED.Converters
{
    class SelectedEllipseToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The first matching case wins, so a derived type must be listed before any base type
            // it shares. ReciprocalEllipseBase catches every remaining subtype.
            switch (value)
            {
                case RealSubstrate rs:
                    return $"Substrate, domain {rs.SelectedDomain}, ({rs.I} {rs.J})";
                case RealEllipse re:
                    return $"Real, domain {re.SelectedDomain}, ({re.I} {re.J})";
                case ReciprocalSubstrate rsr:
                    return $"Real, domain {rsr.SelectedDomain}, ({rsr.I} {rsr.J})";
                case ReciprocalEllipseBase reir:
                    return $"Reciprocal, domain {reir.SelectedDomain}, ({reir.I} {reir.J})";
                case null:
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only the one-way direction is supported, so any two-way binding through this converter
        /// throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

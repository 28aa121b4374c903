/*
 * Builds the caption that names the currently selected canvas element. Model objects get their
 * kind and tuple indices, and WPF shapes and labels get their Tag. Null gives a placeholder text.
 */
using ProLEED.Model;
using System;
using System.Windows.Data;
using System.Windows.Shapes;

namespace ProLEED.Converters
{
    class SelectedObjectToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Cases are tried in order, and the first type that matches decides the caption.
                switch (value)
                {
                    case RealSubstrate rs:
                        // The tuple is formatted by ValueTuple.ToString, so I=1 and J=2 gives
                        // "Substrate (1, 2)".
                        return $"Substrate {(rs.I, rs.J)}";
                    case RealEllipse re:
                        return $"Superlattice {(re.I, re.J)}";
                    case ReciprocalSubstrate rsr:
                        return $"Substrate spot {(rsr.I, rsr.J)}";
                    case ReciprocalEllipseSquare res:
                        return $"Spot {(res.I, res.J)}, domain: {res.SelectedDomain}";
                    case ReciprocalEllipseHex reh:
                        return $"Spot {(reh.I, reh.J)}, domain: {reh.SelectedDomain}";
                    case System.Windows.Controls.Canvas _:
                        return "Background";
                    // Shapes and labels return their Tag object as it is, which may be null or not
                    // a string, so the bound text depends on what was stored there.
                    case Polygon polygon:
                        return polygon.Tag;
                    case System.Windows.Shapes.Polyline polyline:
                        return polyline.Tag;
                    case System.Windows.Shapes.Line l:
                        return l.Tag;
                    case System.Windows.Controls.Label lb:
                        return lb.Tag;
                    case System.Windows.Controls.Image img:
                        return "Image";
                    // Any other type falls back to its own ToString.
                    default:
                        return value.ToString();
                }
            }
            // Reached only when value is null.
            return "No object selected";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

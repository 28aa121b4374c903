/*
 * Picks the brush that shows the bound object's colour: a Canvas gives its Background, each listed
 * shape gives its Fill, and anything else gives Colors.Transparent. Binding back is not supported.
 */
using ProLEED.Model;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace ProLEED.Converters
{
  class SelectedObjectToColorConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Cases are tried top to bottom, so an object matching several patterns gets the first one;
      // null matches none and reaches default.
      switch (value)
      {
        case System.Windows.Controls.Canvas r:
          return r.Background;
        case RealSubstrate r:
          return r.Fill;
        case RealEllipse r:
          return r.Fill;
        case ReciprocalSubstrate r:
          return r.Fill;
        case ReciprocalEllipseSquare r:
          return r.Fill;
        case ReciprocalEllipseHex r:
          return r.Fill;
        case System.Windows.Shapes.Polygon r:
          return r.Fill;
        default:
          return Colors.Transparent;
      }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
  }
}

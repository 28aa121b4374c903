/*
 * Decides whether a size-related element is shown for the bound object. A Canvas or any of six
 * lattice model types gives Visible, and anything else gives Collapsed. It converts one way only,
 * and ConvertBack throws.
 */
using ProLEED.Model;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ProLEED.Converters
{
  class HasSizesConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      switch (value)
      {
        case System.Windows.Controls.Canvas _:
          return Visibility.Visible;
        case RealSubstrate _: 
          return Visibility.Visible;
        case RealEllipse _:
          return Visibility.Visible;
        case ReciprocalSubstrate _:
          return Visibility.Visible;
        case ReciprocalEllipse _:
          return Visibility.Visible;
        case ReciprocalEllipseHex _:
          return Visibility.Visible;
        case ReciprocalEllipseSquare _:
          return Visibility.Visible;
        // Null and every other type fall through to here, plain Polygons included, so the bound
        // element takes no layout space.
        default:
          return Visibility.Collapsed;
      }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
  }
}

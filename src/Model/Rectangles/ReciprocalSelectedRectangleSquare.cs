/*
 * Drives a rounded, semi-transparent highlight rectangle that frames the selected reciprocal
 * substrate or superlattice shape on a canvas. Initialize styles it and hides it. The MakeVisible
 * methods show it and size it through the matching Update method, which can also be called alone
 * to follow a moved or resized shape. Hide puts it away again. All state lives on the Rectangle
 * passed in.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ProLEED.Model.Rectangles
{
  static class ReciprocalSelectedRectangleSquare
  {
    public static void Initialize(Rectangle reciprocalSelectedRectangleSquare)
    {
      reciprocalSelectedRectangleSquare.Stroke = Brushes.White;
      reciprocalSelectedRectangleSquare.Fill = new SolidColorBrush(Color.FromArgb(100, 0, 0, 0));
      reciprocalSelectedRectangleSquare.StrokeThickness = 200;
      reciprocalSelectedRectangleSquare.RadiusX = 200;
      reciprocalSelectedRectangleSquare.RadiusY = 200;
      // Hit testing is off, so clicks pass through the frame to the shapes beneath it.
      reciprocalSelectedRectangleSquare.IsHitTestVisible = false;
      reciprocalSelectedRectangleSquare.Visibility = Visibility.Hidden;
    }


    public static void MakeSubstrateVisible(Rectangle reciprocalSelectedRectangleSquare, ReciprocalSubstrate reciprocalSubstrate)
    {
      reciprocalSelectedRectangleSquare.Visibility = Visibility.Visible;
      UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
    }

    public static void MakeSuperlatticeVisible(Rectangle reciprocalSelectedRectangleSquare, ReciprocalEllipseSquare reciprocalEllipseSquare)
    {
      reciprocalSelectedRectangleSquare.Visibility = Visibility.Visible;
      UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseSquare);
    }
    public static void MakeSuperlatticeVisible(Rectangle reciprocalSelectedRectangleSquare, ReciprocalEllipseHex reciprocalEllipseHex)
    {
      reciprocalSelectedRectangleSquare.Visibility = Visibility.Visible;
      UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
    }

    public static void UpdateSubstrate(this Rectangle reciprocalSelectedRectangleSquare, ReciprocalSubstrate reciprocalSubstrate)
    {
      // The frame is 1.4 times the shape's outer size including its stroke; for example, Width 100
      // and StrokeThickness 10 give (100 + 10) × 1.4 = 154.
      double width = (reciprocalSubstrate.Width + reciprocalSubstrate.StrokeThickness) * 1.4;
      double height = (reciprocalSubstrate.Height + reciprocalSubstrate.StrokeThickness) * 1.4;
      reciprocalSelectedRectangleSquare.Width = width;
      reciprocalSelectedRectangleSquare.Height = height;
      // Subtracting half the frame size centres it on the shape's Canvas.Left and Top, so those
      // coordinates are treated as the shape's centre. With Left 300 and width 154, the frame's
      // Left is 223. A shape with no Canvas.Left set yields NaN here.
      Canvas.SetLeft(reciprocalSelectedRectangleSquare, Canvas.GetLeft(reciprocalSubstrate) - width / 2);
      Canvas.SetTop(reciprocalSelectedRectangleSquare, Canvas.GetTop(reciprocalSubstrate) - height / 2);
    }

    /// <summary>
    /// Uses the same sizing and centring as UpdateSubstrate, for a square superlattice spot, and
    /// like UpdateSubstrate it is an extension method.
    /// </summary>
    public static void UpdateSuperlattice(this Rectangle reciprocalSelectedRectangleSquare, ReciprocalEllipseSquare reciprocalEllipseSquare)
    {
      double width = (reciprocalEllipseSquare.Width + reciprocalEllipseSquare.StrokeThickness) * 1.4;
      double height = (reciprocalEllipseSquare.Height + reciprocalEllipseSquare.StrokeThickness) * 1.4;
      reciprocalSelectedRectangleSquare.Width = width;
      reciprocalSelectedRectangleSquare.Height = height;
      Canvas.SetLeft(reciprocalSelectedRectangleSquare, Canvas.GetLeft(reciprocalEllipseSquare) - width / 2);
      Canvas.SetTop(reciprocalSelectedRectangleSquare, Canvas.GetTop(reciprocalEllipseSquare) - height / 2);
    }
    /// <summary>
    /// The hex overload repeats the arithmetic but is not an extension method, so it can only be
    /// called in static form.
    /// </summary>
    public static void UpdateSuperlattice(Rectangle reciprocalSelectedRectangleSquare, ReciprocalEllipseHex reciprocalEllipseHex)
    {
      double width = (reciprocalEllipseHex.Width + reciprocalEllipseHex.StrokeThickness) * 1.4;
      double height = (reciprocalEllipseHex.Height + reciprocalEllipseHex.StrokeThickness) * 1.4;
      reciprocalSelectedRectangleSquare.Width = width;
      reciprocalSelectedRectangleSquare.Height = height;
      Canvas.SetLeft(reciprocalSelectedRectangleSquare, Canvas.GetLeft(reciprocalEllipseHex) - width / 2);
      Canvas.SetTop(reciprocalSelectedRectangleSquare, Canvas.GetTop(reciprocalEllipseHex) - height / 2);
    }


    public static void Hide(Rectangle reciprocalSelectedRectangleSquare)
    {
      // Only visibility changes here; size and position stay as last computed until the next
      // Update call.
      reciprocalSelectedRectangleSquare.Visibility = Visibility.Hidden;
    }
  }
}

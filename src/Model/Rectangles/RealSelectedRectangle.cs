/*
 * Manages a highlight rectangle that frames a chosen element on the real-space canvas. Initialize
 * sets its look and hides it. MakeSubstrateVisible or MakeSuperlatticeVisible shows it and sizes
 * it around a target, and the matching Update method resizes and moves it when called again. Hide
 * removes it from view but keeps its last size and position.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;

namespace ProLEED.Model.Rectangles
{
    static class RealSelectedRectangle
    {

        public static void Initialize(Rectangle realSelectedRectangle)
        {
            realSelectedRectangle.Stroke = Brushes.Black;
            // Alpha 100 of 255 makes the white fill translucent, so the framed element stays
            // visible beneath it.
            realSelectedRectangle.Fill = new SolidColorBrush(Color.FromArgb(100, 255, 255, 255));
            realSelectedRectangle.StrokeThickness = 40;
            realSelectedRectangle.RadiusX = 100;
            realSelectedRectangle.RadiusY = 100;
            // With hit testing off, mouse clicks pass through the highlight to whatever lies
            // underneath.
            realSelectedRectangle.IsHitTestVisible = false;
            realSelectedRectangle.Visibility = Visibility.Hidden;
        }
        public static void MakeSubstrateVisible(Rectangle realSelectedRectangle, RealSubstrate realSubstrate)
        {
            realSelectedRectangle.Visibility = Visibility.Visible;
            UpdateSubstrate(realSelectedRectangle, realSubstrate);
        }
        public static void MakeSuperlatticeVisible(Rectangle realSelectedRectangle, RealEllipse realEllipse)
        {
            realSelectedRectangle.Visibility = Visibility.Visible;
            UpdateSuperlattice(realSelectedRectangle, realEllipse);
        }
        public static void UpdateSubstrate(this Rectangle realSelectedRectangle, RealSubstrate realSubstrate)
        {
            // The frame is 20% larger than the target including its outline. For Width 50 and
            // StrokeThickness 10 it becomes (50 + 10) × 1.2 = 72.
            double rectWidth = (realSubstrate.Width + realSubstrate.StrokeThickness) * 1.2;
            double rectHeight = (realSubstrate.Height + realSubstrate.StrokeThickness) * 1.2;

            realSelectedRectangle.Width = rectWidth;
            realSelectedRectangle.Height = rectHeight;

            // Subtracting half the frame size centres the frame on the target's Canvas.Left and
            // Canvas.Top point, so that point is treated as the target's centre. With Left 200 and
            // width 72 the frame spans 164 to 236. If those attached values are unset, GetLeft and
            // GetTop return NaN and the frame gets a NaN position.
            Canvas.SetLeft(realSelectedRectangle, Canvas.GetLeft(realSubstrate) - rectWidth / 2);
            Canvas.SetTop(realSelectedRectangle, Canvas.GetTop(realSubstrate) - rectHeight / 2);
        }
        public static void UpdateSuperlattice(this Rectangle realSelectedRectangle, RealEllipse realEllipse)
        {
            // Uses the same 20% enlargement and the same centring on Left and Top as
            // UpdateSubstrate, applied to the ellipse argument.
            double rectWidth = (realEllipse.Width + realEllipse.StrokeThickness) * 1.2;
            double rectHeight = (realEllipse.Height + realEllipse.StrokeThickness) * 1.2;

            realSelectedRectangle.Width = rectWidth;
            realSelectedRectangle.Height = rectHeight;

            Canvas.SetLeft(realSelectedRectangle, Canvas.GetLeft(realEllipse) - rectWidth / 2);
            Canvas.SetTop(realSelectedRectangle, Canvas.GetTop(realEllipse) - rectHeight / 2);
        }
        public static void Hide(Rectangle realSelectedRectangle)
        {
            realSelectedRectangle.Visibility = Visibility.Hidden;
        }
    }
}

/*
 * Draws a scale bar on the reciprocal canvas as a gray horizontal Line with a Label. Initialize
 * styles both parts and hides them. Update sizes the bar, places it relative to the canvas centre,
 * then rewrites and centres the label. Show and Hide always switch the line and the label
 * together, so the two never get out of step.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ProLEED.Model
{
    internal class DiffractionScaleBar
    {
        public static void Initialize(Line diffractionScaleBar, Label diffractionScaleBarLabel)
        {
            diffractionScaleBar.Stroke = Brushes.Gray;
            diffractionScaleBar.StrokeThickness = 100;
            diffractionScaleBar.Tag = "Diffraction scalebar";

            diffractionScaleBarLabel.FontSize = 1000;
            // The matrix (1, 0, 0, -1, 0, 0) mirrors the label vertically; as a RenderTransform it
            // changes only the drawing, not the layout size that Update reads later.
            diffractionScaleBarLabel.RenderTransform = new MatrixTransform(1, 0, 0, -1, 0, 0);
            diffractionScaleBarLabel.Tag = "Diffraction scalebar label";

            diffractionScaleBar.Visibility = Visibility.Hidden;
            diffractionScaleBarLabel.Visibility = Visibility.Hidden;
        }

        public static void Update(Line diffractionScaleBar, Canvas reciprocalCanvas, Label diffractionScaleBarLabel,
            double scaleBarDiffractionWidth, double scaleBarDiffractionHeight, double scaleBarDiffractionXPos,
            double scaleBarDiffractionYPos, double scaleBarDiffractionFontSize)
        {
            var canvasCenterX = reciprocalCanvas.Width / 2;
            var canvasCenterY = reciprocalCanvas.Height / 2;

            // Offsets are measured from the canvas centre: a canvas 20000 wide with XPos 500 puts
            // the bar's centre at x = 10500.
            var scalebarCenterX = canvasCenterX + scaleBarDiffractionXPos;
            var scalebarCenterY = canvasCenterY + scaleBarDiffractionYPos;

            // The bar is a Line, so its height is the stroke thickness; a width of 4000 centred at
            // 10500 runs from X1 = 8500 to X2 = 12500.
            diffractionScaleBar.StrokeThickness = scaleBarDiffractionHeight;
            diffractionScaleBar.X1 = scalebarCenterX - scaleBarDiffractionWidth / 2;
            diffractionScaleBar.X2 = scalebarCenterX + scaleBarDiffractionWidth / 2;
            diffractionScaleBar.Y1 = scalebarCenterY;
            diffractionScaleBar.Y2 = scalebarCenterY;

            // The canvas width is divided by 10000 for the text, so a width of 4000 shows as "0.4
            // Å⁻¹".
            diffractionScaleBarLabel.Content = (scaleBarDiffractionWidth / 10000) + " Å⁻¹";

            // A font size of zero becomes 0.1, any other value below 35000 is used as given, and
            // 35000 or more keeps the previous font size.
            if (scaleBarDiffractionFontSize == 0)
            {
                diffractionScaleBarLabel.FontSize = 0.1;
            }

            else if (scaleBarDiffractionFontSize < 35000)
            {
                diffractionScaleBarLabel.FontSize = scaleBarDiffractionFontSize;
            }

            // Forces a layout pass so that ActualWidth reflects the new text and font before it is
            // used to centre the label.
            diffractionScaleBarLabel.UpdateLayout();

            // Moving the left edge back by half the label's width centres the text on the bar; its
            // top sits at the bar's y.
            Canvas.SetLeft(diffractionScaleBarLabel, scalebarCenterX - diffractionScaleBarLabel.ActualWidth / 2);
            Canvas.SetTop(diffractionScaleBarLabel, scalebarCenterY);
        }

        public static void Hide(Line diffractionScaleBar, Label diffractionScaleBarLabel)
        {
            diffractionScaleBar.Visibility = Visibility.Hidden;
            diffractionScaleBarLabel.Visibility = Visibility.Hidden;
        }

        public static void Show(Line diffractionScaleBar, Label diffractionScaleBarLabel)
        {
            diffractionScaleBar.Visibility = Visibility.Visible;
            diffractionScaleBarLabel.Visibility = Visibility.Visible;
        }
    }
}

/*
 * Draws the real-space scale bar on the real canvas as a gray horizontal Line with a Label.
 * Initialize styles and hides both parts, Update sets the bar's geometry and text from the
 * caller's width, height, offsets and font size, and Show and Hide always change both parts
 * together.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ProLEED.Model
{
    internal class LatticeScaleBar
    {
        public static void Initialize(Line latticeScaleBar, Label latticeScaleBarLabel)
        {
            latticeScaleBar.Stroke = Brushes.Gray;
            latticeScaleBar.StrokeThickness = 100;
            latticeScaleBar.Tag = "Lattice scalebar";

            latticeScaleBarLabel.FontSize = 1000;
            // Mirrors the label vertically at draw time only; the layout size used for centring in
            // Update is unaffected.
            latticeScaleBarLabel.RenderTransform = new MatrixTransform(1, 0, 0, -1, 0, 0);
            latticeScaleBarLabel.Tag = "Lattice scalebar label";

            latticeScaleBar.Visibility = Visibility.Hidden;
            latticeScaleBarLabel.Visibility = Visibility.Hidden;
        }

        public static void Update(Line latticeScaleBar, Canvas realCanvas, Label latticeScaleBarLabel,
            double scaleBarLatticeWidth, double scaleBarLatticeHeight, double scaleBarLatticeXPos,
            double scaleBarLatticeYPos, double scaleBarLatticeFontSize)
        {
            var canvasCenterX = realCanvas.Width / 2;
            var canvasCenterY = realCanvas.Height / 2;

            var scalebarCenterX = canvasCenterX + scaleBarLatticeXPos;
            // Offsets are taken from the canvas centre, so XPos 0 and YPos 0 put the bar in the
            // middle of the canvas.
            var scalebarCenterY = canvasCenterY + scaleBarLatticeYPos;

            latticeScaleBar.StrokeThickness = scaleBarLatticeHeight;
            // The bar is a Line whose thickness is the height; a width of 2000 centred at 5000
            // gives X1 = 4000 and X2 = 6000.
            latticeScaleBar.X1 = scalebarCenterX - scaleBarLatticeWidth / 2;
            latticeScaleBar.X2 = scalebarCenterX + scaleBarLatticeWidth / 2;
            latticeScaleBar.Y1 = scalebarCenterY;
            latticeScaleBar.Y2 = scalebarCenterY;

            // Here the divisor is 1000, so a width of 2000 is labelled "2 Å".
            latticeScaleBarLabel.Content = (scaleBarLatticeWidth / 1000) + " Å";

            // Zero becomes 0.1, values below 35000 are applied, and 35000 or more leave the
            // current font size in place.
            if (scaleBarLatticeFontSize == 0)
            {
                latticeScaleBarLabel.FontSize = 0.1;
            }

            else if (scaleBarLatticeFontSize < 35000)
            {
                latticeScaleBarLabel.FontSize = scaleBarLatticeFontSize;
            }

            // ActualWidth is only current after this layout pass, and the centring on the next
            // line depends on it.
            latticeScaleBarLabel.UpdateLayout();

            Canvas.SetLeft(latticeScaleBarLabel, scalebarCenterX - latticeScaleBarLabel.ActualWidth / 2);
            Canvas.SetTop(latticeScaleBarLabel, scalebarCenterY);
        }

        public static void Hide(Line latticeScaleBar, Label latticeScaleBarLabel)
        {
            latticeScaleBar.Visibility = Visibility.Hidden;
            latticeScaleBarLabel.Visibility = Visibility.Hidden;
        }

        public static void Show(Line latticeScaleBar, Label latticeScaleBarLabel)
        {
            latticeScaleBar.Visibility = Visibility.Visible;
            latticeScaleBarLabel.Visibility = Visibility.Visible;
        }
    }
}

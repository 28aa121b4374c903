/*
 * Keeps the parallelogram polygon for the substrate cell on the reciprocal canvas, spanned by b1s
 * and b2s from the canvas centre. Initialize sets the style, a label in Tag, four placeholder
 * corners at (0,0) and hidden visibility. Update then only rewrites those four corners, so it
 * depends on Initialize having run on the same polygon.
 */
using Microsoft.Win32;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;

namespace ProLEED.Model
{
    class ReciprocalSubstrateUnitCell
    {

        /// <summary>
        /// The four zero points collapse the shape to a single point until Update supplies real
        /// vectors. Visibility.Hidden keeps it undrawn while it still takes part in layout.
        /// </summary>
        public static void Initialize(Polygon reciprocalSubstrateUnitCell, Color initialColor, Color initialOutlineColor, double initialOutlineThickness)
        {
            reciprocalSubstrateUnitCell.Points = new PointCollection()
            {
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
            };
            reciprocalSubstrateUnitCell.Tag = "Substrate unit cell*";
            reciprocalSubstrateUnitCell.Fill = new SolidColorBrush(initialColor);
            reciprocalSubstrateUnitCell.StrokeThickness = initialOutlineThickness;
            reciprocalSubstrateUnitCell.Stroke = new SolidColorBrush(initialOutlineColor);
            reciprocalSubstrateUnitCell.StrokeLineJoin = PenLineJoin.Round;
            reciprocalSubstrateUnitCell.Visibility = Visibility.Hidden;
        }

        public static void Update(Polygon reciprocalSubstrateUnitCell, Canvas reciprocalCanvas, Vector b1s, Vector b2s)
        {
            var center_x = reciprocalCanvas.Width / 2;
            var center_y = reciprocalCanvas.Height / 2;

            // Example: centre (300,300), b1s=(40,0) and b2s=(20,-35) give (300,300), (340,300),
            // (360,265), (320,265).
            reciprocalSubstrateUnitCell.Points[0] = new Point(center_x, center_y);
            reciprocalSubstrateUnitCell.Points[1] = new Point(center_x + b1s.X, center_y + b1s.Y);
            reciprocalSubstrateUnitCell.Points[2] = new Point(center_x + b1s.X + b2s.X, center_y + b1s.Y + b2s.Y);
            reciprocalSubstrateUnitCell.Points[3] = new Point(center_x + b2s.X, center_y + b2s.Y);
        }
    }
}

/*
 * Draws superlattice cell A on the reciprocal canvas as a parallelogram spanned by b1 and b2 from
 * the canvas centre, with the vectors unchanged. Update and UpdateHex compute identical corners,
 * so the caller's choice between them makes no difference to the shape. Both write into the four
 * points set up by Initialize, which must therefore run first, and Initialize also leaves the
 * polygon hidden.
 */
using Microsoft.Win32;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;

namespace ProLEED.Model
{
    class ReciprocalSuperlatticeAUnitCell
    {
        /// <summary>
        /// Tag carries the display label for this polygon. Fill and outline each get a new
        /// SolidColorBrush, so changing this polygon's brush does not affect brushes created for
        /// other polygons.
        /// </summary>
        static public void Initialize(Polygon reciprocalSuperlatticeAUnitCell, Color initialColor, Color initialOutlineColor, double initialOutlineThickness)
        {
            reciprocalSuperlatticeAUnitCell.Points = new PointCollection()
            {
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
            };
            reciprocalSuperlatticeAUnitCell.Tag = "Superlattice A unit cell";
            reciprocalSuperlatticeAUnitCell.Fill = new SolidColorBrush(initialColor);
            reciprocalSuperlatticeAUnitCell.StrokeThickness = initialOutlineThickness;
            reciprocalSuperlatticeAUnitCell.Stroke = new SolidColorBrush(initialOutlineColor);
            reciprocalSuperlatticeAUnitCell.StrokeLineJoin = PenLineJoin.Round;
            reciprocalSuperlatticeAUnitCell.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// The corner order is origin, origin+b1, origin+b1+b2, origin+b2, which walks the
        /// parallelogram's edges in sequence so the outline does not cross itself.
        /// </summary>
        static public void Update(Polygon reciprocalSuperlatticeAUnitCell, Canvas reciprocalCanvas, Vector b1, Vector b2)
        {
            var center_x = reciprocalCanvas.Width / 2;
            var center_y = reciprocalCanvas.Height / 2;

            reciprocalSuperlatticeAUnitCell.Points[0] = new Point(center_x, center_y);
            reciprocalSuperlatticeAUnitCell.Points[1] = new Point(center_x + b1.X, center_y + b1.Y);
            reciprocalSuperlatticeAUnitCell.Points[2] = new Point(center_x + b1.X + b2.X, center_y + b1.Y + b2.Y);
            reciprocalSuperlatticeAUnitCell.Points[3] = new Point(center_x + b2.X, center_y + b2.Y);
        }
        /// <summary>
        /// Same arithmetic as Update: for b1=(30,0) and b2=(0,30) on a 600×600 canvas, both give
        /// (300,300), (330,300), (330,330), (300,330).
        /// </summary>
        static public void UpdateHex(Polygon reciprocalSuperlatticeAUnitCell, Canvas reciprocalCanvas, Vector b1, Vector b2)
        {
            var center_x = reciprocalCanvas.Width / 2;
            var center_y = reciprocalCanvas.Height / 2;

            reciprocalSuperlatticeAUnitCell.Points[0] = new Point(center_x, center_y);
            reciprocalSuperlatticeAUnitCell.Points[1] = new Point(center_x + b1.X, center_y + b1.Y);
            reciprocalSuperlatticeAUnitCell.Points[2] = new Point(center_x + b1.X + b2.X, center_y + b1.Y + b2.Y);
            reciprocalSuperlatticeAUnitCell.Points[3] = new Point(center_x + b2.X, center_y + b2.Y);
        }
    }
}

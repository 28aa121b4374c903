/*
 * Builds and moves the polygon for the superlattice cell in real space: a parallelogram anchored
 * at the canvas centre and spanned by a1 and a2. Initialize has to be called first, since Update
 * assigns into the four existing point slots rather than creating them.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;

namespace ProLEED.Model
{
    static class RealSuperlatticeUnitCell
    {

        public static void Initialize(Polygon realUnitCell, Color initialColor, Color initialOutlineColor, double initialOutlineThickness)
        {
            realUnitCell.Points = new PointCollection()
            {
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
            };
            realUnitCell.Tag = "Superlattice unit cell";
            realUnitCell.Fill = new SolidColorBrush(initialColor);
            realUnitCell.StrokeThickness = initialOutlineThickness;
            realUnitCell.Stroke = new SolidColorBrush(initialOutlineColor);
            realUnitCell.StrokeLineJoin = PenLineJoin.Round;
            realUnitCell.Visibility = Visibility.Hidden;
        }

        public static void Update(Polygon realUnitCell, Canvas realCanvas, Vector a1, Vector a2)
        {
            // Width and Height are the sizes set on the canvas, not the rendered ActualWidth and
            // ActualHeight. If they were never set they are NaN, and every corner becomes NaN.
            var center_x = realCanvas.Width / 2;
            var center_y = realCanvas.Height / 2;

            // The corner order traces the outline without crossing: origin, tip of a1, a1+a2, tip
            // of a2.
            realUnitCell.Points[0] = new Point(center_x, center_y);
            realUnitCell.Points[1] = new Point(center_x + a1.X, center_y + a1.Y);
            realUnitCell.Points[2] = new Point(center_x + a1.X + a2.X, center_y + a1.Y + a2.Y);
            realUnitCell.Points[3] = new Point(center_x + a2.X, center_y + a2.Y);
        }
    }
}

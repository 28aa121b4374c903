/*
 * Sets up and moves a four-corner polygon drawn as a parallelogram spanned by two vectors from the
 * centre of a canvas. Initialize must run before Update, because Update overwrites indices 0 to 3
 * of the point collection that Initialize creates. The polygon starts hidden, so some other code
 * must make it visible.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;

namespace ProLEED.Model
{
    static class RealSubstrateUnitCell
    {

        public static void Initialize(Polygon realSubstrateUnitCell, Color initialColor, Color initialOutlineColor, double initialOutlineThickness)
        {
            realSubstrateUnitCell.Points = new PointCollection()
            {
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
            };
            realSubstrateUnitCell.Tag = "Substrate unit cell";
            realSubstrateUnitCell.Fill = new SolidColorBrush(initialColor);
            realSubstrateUnitCell.StrokeThickness = initialOutlineThickness;
            realSubstrateUnitCell.Stroke = new SolidColorBrush(initialOutlineColor);
            realSubstrateUnitCell.StrokeLineJoin = PenLineJoin.Round;
            realSubstrateUnitCell.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Corners go origin, origin+a1s, origin+a1s+a2s, origin+a2s, with the origin at half the
        /// canvas Width and Height. For example, an 800×600 canvas with a1s=(100,0) and a2s=(0,50)
        /// gives (400,300), (500,300), (500,350), (400,350).
        /// </summary>
        public static void Update(Polygon realSubstrateUnitCell, Canvas realCanvas, Vector a1s, Vector a2s)
        {
            var center_x = realCanvas.Width / 2;
            var center_y = realCanvas.Height / 2;

            realSubstrateUnitCell.Points[0] = new Point(center_x, center_y);
            realSubstrateUnitCell.Points[1] = new Point(center_x + a1s.X, center_y + a1s.Y);
            realSubstrateUnitCell.Points[2] = new Point(center_x + a1s.X + a2s.X, center_y + a1s.Y + a2s.Y);
            realSubstrateUnitCell.Points[3] = new Point(center_x + a2s.X, center_y + a2s.Y);
        }
    }
}

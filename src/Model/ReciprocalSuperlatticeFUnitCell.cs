/*
 * Draws superlattice cell F on the reciprocal canvas and positions it only through UpdateHex,
 * which must follow Initialize because it overwrites the four point slots Initialize creates. Each
 * input vector is reflected by (x, y) → (½x − (√3/2)y, −(√3/2)x − ½y). That matrix has determinant
 * −1, a mirror across the line at −30° to the X axis, and the parallelogram is spanned from the
 * canvas centre.
 */
using Microsoft.Win32;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;

namespace ProLEED.Model
{
    class ReciprocalSuperlatticeFUnitCell
    {

        static public void Initialize(Polygon reciprocalSuperlatticeFUnitCell, Color initialColor, Color initialOutlineColor, double initialOutlineThickness)
        {
            reciprocalSuperlatticeFUnitCell.Points = new PointCollection()
            {
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
            };
            reciprocalSuperlatticeFUnitCell.Tag = "Superlattice F unit cell";
            reciprocalSuperlatticeFUnitCell.Fill = new SolidColorBrush(initialColor);
            reciprocalSuperlatticeFUnitCell.StrokeThickness = initialOutlineThickness;
            reciprocalSuperlatticeFUnitCell.Stroke = new SolidColorBrush(initialOutlineColor);
            reciprocalSuperlatticeFUnitCell.StrokeLineJoin = PenLineJoin.Round;
            reciprocalSuperlatticeFUnitCell.Visibility = Visibility.Hidden;
        }
        static public void UpdateHex(Polygon reciprocalSuperlatticeFUnitCell, Canvas reciprocalCanvas, Vector b1, Vector b2)
        {
            var center_x = reciprocalCanvas.Width / 2;
            var center_y = reciprocalCanvas.Height / 2;

            reciprocalSuperlatticeFUnitCell.Points[0] = new Point(center_x, center_y);
            // Example: b1=(10,0) maps to (5, −8.66), so on a 600×600 canvas the second corner is
            // (305, 291.34). This is the second step of cell E's UpdateHex applied straight to b1
            // without the rotation before it.
            reciprocalSuperlatticeFUnitCell.Points[1] = new Point(center_x + 0.5 * b1.X - Math.Sqrt(3) / 2 * b1.Y, center_y - Math.Sqrt(3) / 2 * b1.X - 0.5 * b1.Y);
            reciprocalSuperlatticeFUnitCell.Points[2] = new Point(center_x + 0.5 * b1.X - Math.Sqrt(3) / 2 * b1.Y + 0.5 * b2.X - Math.Sqrt(3) / 2 * b2.Y, center_y - Math.Sqrt(3) / 2 * b1.X - 0.5 * b1.Y - Math.Sqrt(3) / 2 * b2.X - 0.5 * b2.Y);
            reciprocalSuperlatticeFUnitCell.Points[3] = new Point(center_x + 0.5 * b2.X - Math.Sqrt(3) / 2 * b2.Y, center_y - Math.Sqrt(3) / 2 * b2.X - 0.5 * b2.Y);
        }
    }
}

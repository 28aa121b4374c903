/*
 * Draws superlattice cell E on the reciprocal canvas and positions it only through UpdateHex,
 * which must follow Initialize because it overwrites the four point slots Initialize creates. Each
 * vector is first rotated by 120° into b1n and b2n. It is then passed through the reflection (x,
 * y) → (½x − (√3/2)y, −(√3/2)x − ½y) before being added to the canvas centre.
 */
using Microsoft.Win32;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;

namespace ProLEED.Model
{
    class ReciprocalSuperlatticeEUnitCell
    {

        static public void Initialize(Polygon reciprocalSuperlatticeEUnitCell, Color initialColor, Color initialOutlineColor, double initialOutlineThickness)
        {
            reciprocalSuperlatticeEUnitCell.Points = new PointCollection()
            {
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
            };
            reciprocalSuperlatticeEUnitCell.Tag = "Superlattice E unit cell";
            reciprocalSuperlatticeEUnitCell.Fill = new SolidColorBrush(initialColor);
            reciprocalSuperlatticeEUnitCell.StrokeThickness = initialOutlineThickness;
            reciprocalSuperlatticeEUnitCell.Stroke = new SolidColorBrush(initialOutlineColor);
            reciprocalSuperlatticeEUnitCell.StrokeLineJoin = PenLineJoin.Round;
            reciprocalSuperlatticeEUnitCell.Visibility = Visibility.Hidden;
        }
        static public void UpdateHex(Polygon reciprocalSuperlatticeEUnitCell, Canvas reciprocalCanvas, Vector b1, Vector b2)
        {
            var center_x = reciprocalCanvas.Width / 2;
            var center_y = reciprocalCanvas.Height / 2;

            // b1n and b2n use the same 120° rotation that cell B's UpdateHex applies.
            var b1n = new Vector(-0.5 * b1.X - Math.Sqrt(3) / 2 * b1.Y, Math.Sqrt(3) / 2 * b1.X - 0.5 * b1.Y);
            var b2n = new Vector(-0.5 * b2.X - Math.Sqrt(3) / 2 * b2.Y, Math.Sqrt(3) / 2 * b2.X - 0.5 * b2.Y);

            reciprocalSuperlatticeEUnitCell.Points[0] = new Point(center_x, center_y);
            // The two steps combine to (x, y) → (−x, y). For example, b1=(10,0) gives b1n=(−5,
            // 8.66), and the reflection turns that into (−2.5 − 7.5, 4.33 − 4.33) = (−10, 0).
            reciprocalSuperlatticeEUnitCell.Points[1] = new Point(center_x + 0.5 * b1n.X - Math.Sqrt(3) / 2 * b1n.Y, center_y - Math.Sqrt(3) / 2 * b1n.X - 0.5 * b1n.Y);
            reciprocalSuperlatticeEUnitCell.Points[2] = new Point(center_x + 0.5 * b1n.X - Math.Sqrt(3) / 2 * b1n.Y + 0.5 * b2n.X - Math.Sqrt(3) / 2 * b2n.Y, center_y - Math.Sqrt(3) / 2 * b1n.X - 0.5 * b1n.Y - Math.Sqrt(3) / 2 * b2n.X - 0.5 * b2n.Y);
            reciprocalSuperlatticeEUnitCell.Points[3] = new Point(center_x + 0.5 * b2n.X - Math.Sqrt(3) / 2 * b2n.Y, center_y - Math.Sqrt(3) / 2 * b2n.X - 0.5 * b2n.Y);
        }
    }
}

/*
 * Draws superlattice cell B on the reciprocal canvas with the same parallelogram construction, but
 * each input vector is transformed before it is added to the canvas centre. Update applies a
 * quarter turn, (x, y) → (−y, x). UpdateHex applies a rotation by 120°, (x, y) → (−½x − (√3/2)y,
 * (√3/2)x − ½y). Initialize must run before either, as both assign to the four point slots it
 * creates.
 */
using Microsoft.Win32;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;

namespace ProLEED.Model
{
    class ReciprocalSuperlatticeBUnitCell
    {

        public static void Initialize(Polygon reciprocalSuperlatticeBUnitCell, Color initialColor, Color initialOutlineColor, double initialOutlineThickness)
        {
            reciprocalSuperlatticeBUnitCell.Points = new PointCollection()
            {
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
            };
            reciprocalSuperlatticeBUnitCell.Tag = "Superlattice B unit cell";
            reciprocalSuperlatticeBUnitCell.Fill = new SolidColorBrush(initialColor);
            reciprocalSuperlatticeBUnitCell.StrokeThickness = initialOutlineThickness;
            reciprocalSuperlatticeBUnitCell.Stroke = new SolidColorBrush(initialOutlineColor);
            reciprocalSuperlatticeBUnitCell.StrokeLineJoin = PenLineJoin.Round;
            reciprocalSuperlatticeBUnitCell.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Example: b1=(10,0) and b2=(0,10) become (0,10) and (−10,0), so around centre (300,300)
        /// the corners are (300,300), (300,310), (290,310), (290,300).
        /// </summary>
        public static void Update(Polygon reciprocalSuperlatticeBUnitCell, Canvas reciprocalCanvas, Vector b1, Vector b2)
        {
            var center_x = reciprocalCanvas.Width / 2;
            var center_y = reciprocalCanvas.Height / 2;

            reciprocalSuperlatticeBUnitCell.Points[0] = new Point(center_x, center_y);
            reciprocalSuperlatticeBUnitCell.Points[1] = new Point(center_x - b1.Y, center_y + b1.X);
            reciprocalSuperlatticeBUnitCell.Points[2] = new Point(center_x - b1.Y - b2.Y, center_y + b1.X + b2.X);
            reciprocalSuperlatticeBUnitCell.Points[3] = new Point(center_x - b2.Y, center_y + b2.X);
        }
        /// <summary>
        /// The matrix here comes from cos 120° = −½ and sin 120° = √3/2. b1=(10,0) maps to (−5,
        /// 8.66), so the second corner sits at centre + (−5, 8.66). Applying the map three times
        /// returns a vector to where it started.
        /// </summary>
        public static void UpdateHex(Polygon reciprocalSuperlatticeBUnitCell, Canvas reciprocalCanvas, Vector b1, Vector b2)
        {
            var center_x = reciprocalCanvas.Width / 2;
            var center_y = reciprocalCanvas.Height / 2;

            reciprocalSuperlatticeBUnitCell.Points[0] = new Point(center_x, center_y);
            reciprocalSuperlatticeBUnitCell.Points[1] = new Point(center_x - 0.5 * b1.X - Math.Sqrt(3) / 2 * b1.Y, center_y + Math.Sqrt(3) / 2 * b1.X - 0.5 * b1.Y);
            // The third corner is the sum of the two rotated vectors, written out term by term
            // rather than through a stored rotated vector.
            reciprocalSuperlatticeBUnitCell.Points[2] = new Point(center_x - 0.5 * b1.X - Math.Sqrt(3) / 2 * b1.Y - 0.5 * b2.X - Math.Sqrt(3) / 2 * b2.Y, center_y + Math.Sqrt(3) / 2 * b1.X - 0.5 * b1.Y + Math.Sqrt(3) / 2 * b2.X - 0.5 * b2.Y);
            reciprocalSuperlatticeBUnitCell.Points[3] = new Point(center_x - 0.5 * b2.X - Math.Sqrt(3) / 2 * b2.Y, center_y + Math.Sqrt(3) / 2 * b2.X - 0.5 * b2.Y);
        }
    }
}

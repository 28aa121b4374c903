/*
 * Draws superlattice cell D on the reciprocal canvas as a parallelogram from the canvas centre,
 * with both vectors reflected rather than rotated. Update maps (x, y) → (−y, −x), a reflection
 * across the line y = −x. UpdateHex maps (x, y) → (½x + (√3/2)y, (√3/2)x − ½y), a reflection
 * across the line at 30° to the X axis. Reflections reverse the winding order of the corners
 * compared with the untransformed cell, and both methods need Initialize's four point slots.
 */
using Microsoft.Win32;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;

namespace ProLEED.Model
{
    class ReciprocalSuperlatticeDUnitCell
    {

        static public void Initialize(Polygon reciprocalSuperlatticeDUnitCell, Color initialColor, Color initialOutlineColor, double initialOutlineThickness)
        {
            reciprocalSuperlatticeDUnitCell.Points = new PointCollection()
            {
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
            };
            reciprocalSuperlatticeDUnitCell.Tag = "Superlattice D unit cell";
            reciprocalSuperlatticeDUnitCell.Fill = new SolidColorBrush(initialColor);
            reciprocalSuperlatticeDUnitCell.StrokeThickness = initialOutlineThickness;
            reciprocalSuperlatticeDUnitCell.Stroke = new SolidColorBrush(initialOutlineColor);
            reciprocalSuperlatticeDUnitCell.StrokeLineJoin = PenLineJoin.Round;
            reciprocalSuperlatticeDUnitCell.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Example: b1=(10,0) and b2=(0,10) become (0,−10) and (−10,0), so around centre (300,300)
        /// the corners are (300,300), (300,290), (290,290), (290,300).
        /// </summary>
        static public void Update(Polygon reciprocalSuperlatticeDUnitCell, Canvas reciprocalCanvas, Vector b1, Vector b2)
        {
            var center_x = reciprocalCanvas.Width / 2;
            var center_y = reciprocalCanvas.Height / 2;

            reciprocalSuperlatticeDUnitCell.Points[0] = new Point(center_x, center_y);
            reciprocalSuperlatticeDUnitCell.Points[1] = new Point(center_x - b1.Y, center_y - b1.X);
            reciprocalSuperlatticeDUnitCell.Points[2] = new Point(center_x - b1.Y - b2.Y, center_y - b1.X - b2.X);
            reciprocalSuperlatticeDUnitCell.Points[3] = new Point(center_x - b2.Y, center_y - b2.X);
        }
        /// <summary>
        /// The matrix [[½, √3/2], [√3/2, −½]] has determinant −1, so it is a mirror. b1=(10,0) goes
        /// to (5, 8.66), and applying the map twice gives back the original vector.
        /// </summary>
        static public void UpdateHex(Polygon reciprocalSuperlatticeDUnitCell, Canvas reciprocalCanvas, Vector b1, Vector b2)
        {
            var center_x = reciprocalCanvas.Width / 2;
            var center_y = reciprocalCanvas.Height / 2;

            reciprocalSuperlatticeDUnitCell.Points[0] = new Point(center_x, center_y);
            reciprocalSuperlatticeDUnitCell.Points[1] = new Point(center_x + 0.5 * b1.X + Math.Sqrt(3) / 2 * b1.Y, center_y + Math.Sqrt(3) / 2 * b1.X - 0.5 * b1.Y);
            reciprocalSuperlatticeDUnitCell.Points[2] = new Point(center_x + 0.5 * b1.X + Math.Sqrt(3) / 2 * b1.Y + 0.5 * b2.X + Math.Sqrt(3) / 2 * b2.Y, center_y + Math.Sqrt(3) / 2 * b1.X - 0.5 * b1.Y + Math.Sqrt(3) / 2 * b2.X - 0.5 * b2.Y);
            reciprocalSuperlatticeDUnitCell.Points[3] = new Point(center_x + 0.5 * b2.X + Math.Sqrt(3) / 2 * b2.Y, center_y + Math.Sqrt(3) / 2 * b2.X - 0.5 * b2.Y);
        }
    }
}

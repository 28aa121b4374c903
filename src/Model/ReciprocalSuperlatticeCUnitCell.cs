/*
 * Draws superlattice cell C on the reciprocal canvas, transforming b1 and b2 before spanning the
 * parallelogram from the canvas centre. Update mirrors each vector by negating its X component.
 * UpdateHex rotates it by −120° (the same as 240°), (x, y) → (−½x + (√3/2)y, −(√3/2)x − ½y). Both
 * rely on the four points created by Initialize.
 */
using Microsoft.Win32;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;

namespace ProLEED.Model
{
    class ReciprocalSuperlatticeCUnitCell
    {

        static public void Initialize(Polygon reciprocalSuperlatticeCUnitCell, Color initialColor, Color initialOutlineColor, double initialOutlineThickness)
        {
            reciprocalSuperlatticeCUnitCell.Points = new PointCollection()
            {
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
            };
            reciprocalSuperlatticeCUnitCell.Tag = "Superlattice C unit cell";
            reciprocalSuperlatticeCUnitCell.Fill = new SolidColorBrush(initialColor);
            reciprocalSuperlatticeCUnitCell.StrokeThickness = initialOutlineThickness;
            reciprocalSuperlatticeCUnitCell.Stroke = new SolidColorBrush(initialOutlineColor);
            reciprocalSuperlatticeCUnitCell.StrokeLineJoin = PenLineJoin.Round;
            reciprocalSuperlatticeCUnitCell.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Only X changes sign, so b1=(20,5) places the second corner at centre + (−20, 5). The
        /// result is the mirror image of the untransformed parallelogram across the vertical line
        /// through the centre.
        /// </summary>
        static public void Update(Polygon reciprocalSuperlatticeCUnitCell, Canvas reciprocalCanvas, Vector b1, Vector b2)
        {
            var center_x = reciprocalCanvas.Width / 2;
            var center_y = reciprocalCanvas.Height / 2;

            reciprocalSuperlatticeCUnitCell.Points[0] = new Point(center_x, center_y);
            reciprocalSuperlatticeCUnitCell.Points[1] = new Point(center_x - b1.X, center_y + b1.Y);
            reciprocalSuperlatticeCUnitCell.Points[2] = new Point(center_x - b1.X - b2.X, center_y + b1.Y + b2.Y);
            reciprocalSuperlatticeCUnitCell.Points[3] = new Point(center_x - b2.X, center_y + b2.Y);
        }
        /// <summary>
        /// With b1=(10,0) the rotated vector is (−5, −8.66). That is the opposite turn to cell B's
        /// UpdateHex, which gives (−5, 8.66) for the same input.
        /// </summary>
        static public void UpdateHex(Polygon reciprocalSuperlatticeCUnitCell, Canvas reciprocalCanvas, Vector b1, Vector b2)
        {
            var center_x = reciprocalCanvas.Width / 2;
            var center_y = reciprocalCanvas.Height / 2;

            reciprocalSuperlatticeCUnitCell.Points[0] = new Point(center_x, center_y);
            reciprocalSuperlatticeCUnitCell.Points[1] = new Point(center_x - 0.5 * b1.X + Math.Sqrt(3) / 2 * b1.Y, center_y - Math.Sqrt(3) / 2 * b1.X - 0.5 * b1.Y);
            // The third corner adds both rotated vectors component by component.
            reciprocalSuperlatticeCUnitCell.Points[2] = new Point(center_x - 0.5 * b1.X + Math.Sqrt(3) / 2 * b1.Y - 0.5 * b2.X + Math.Sqrt(3) / 2 * b2.Y, center_y - Math.Sqrt(3) / 2 * b1.X - 0.5 * b1.Y - Math.Sqrt(3) / 2 * b2.X - 0.5 * b2.Y);
            reciprocalSuperlatticeCUnitCell.Points[3] = new Point(center_x - 0.5 * b2.X + Math.Sqrt(3) / 2 * b2.Y, center_y - Math.Sqrt(3) / 2 * b2.X - 0.5 * b2.Y);
        }
    }
}

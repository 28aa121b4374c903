/*
 * Draws labelled arrows from the center of a WPF canvas. Initialize styles a polyline and its
 * label once, hides them and gives the polyline five points. Update then rewrites those points by
 * index and places the label for a given vector. The remaining methods toggle visibility for a
 * pair of arrows and their labels.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ProLEED.Model
{
    class RealArrow
    {
        public static void Initialize(Polyline arrowPolyline, Color color, string tag, double thickness, Label arrowLabel, 
                                            string labelDesc, string arrowTag)
        {
            // Five placeholder points are needed because Update assigns Points[0] to Points[4] by
            // index rather than adding them, and those assignments would fail on a shorter
            // collection.
            PointCollection pointCollection = new PointCollection()
            {
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0)
            };

            arrowPolyline.Stroke = new SolidColorBrush(color);
            arrowPolyline.StrokeThickness = thickness;
            arrowPolyline.StrokeEndLineCap = PenLineCap.Round;
            arrowPolyline.StrokeStartLineCap = PenLineCap.Round;
            arrowPolyline.StrokeLineJoin = PenLineJoin.Round;
            arrowPolyline.Tag = tag;
            arrowPolyline.Visibility = Visibility.Hidden;
            arrowPolyline.Points = pointCollection;

            arrowLabel.Background = Brushes.Transparent;
            arrowLabel.FontSize = 1000;
            arrowLabel.FontFamily = new FontFamily("Mongolian Baiti, Cambria, Times New Roman");
            // Mirrors the label vertically, with its origin at its top-left corner. Update offsets
            // the label's Top to allow for this.
            arrowLabel.RenderTransform = new MatrixTransform(1, 0, 0, -1, 0, 0);
            arrowLabel.Tag = arrowTag;
            arrowLabel.Content = labelDesc;
            arrowLabel.Visibility = Visibility.Hidden;
        }       

        public static void Update(Polyline arrowPolyline, Vector specifiedVector, Canvas realCanvas, Label arrowLabel,
                                    double fontSize)
        {
            double originX = realCanvas.Width / 2;
            double originY = realCanvas.Height / 2;

            // The arrowhead barbs are 600 units long and sit 30 degrees either side of the shaft.
            // For a vector along +X (angle 0), the left barb ends at tip + (-519.6, -300) and the
            // right barb at tip + (-519.6, +300).
            double arrowAngle = Math.Atan2(specifiedVector.Y, specifiedVector.X);
            double leftVecX = specifiedVector.X - 600 * Math.Sin((Math.PI / 3) - arrowAngle);
            double leftVecY = specifiedVector.Y - 600 * Math.Cos((Math.PI / 3) - arrowAngle);
            double rightVecX = specifiedVector.X - 600 * Math.Sin((2 * Math.PI / 3) - arrowAngle);
            double rightVecY = specifiedVector.Y - 600 * Math.Cos((2 * Math.PI / 3) - arrowAngle);

            // draw arrow + labels:
            arrowPolyline.Points[0] = new Point(originX, originY);
            arrowPolyline.Points[1] = new Point(originX + specifiedVector.X, originY + specifiedVector.Y);
            arrowPolyline.Points[2] = new Point(originX + leftVecX, originY + leftVecY);
            arrowPolyline.Points[3] = new Point(originX + specifiedVector.X, originY + specifiedVector.Y);
            arrowPolyline.Points[4] = new Point(originX + rightVecX, originY + rightVecY);

            // A zero size becomes 0.1. A size of 35000 or more leaves the current font size
            // unchanged.
            if (fontSize == 0)
                arrowLabel.FontSize = 0.1;
            else if (fontSize < 35000)
                arrowLabel.FontSize = fontSize;

            // Forces a layout pass so that ActualWidth and ActualHeight reflect the new font size
            // before they are used.
            arrowLabel.UpdateLayout();
            double halfWidth = arrowLabel.ActualWidth / 2;
            double halfHeight = arrowLabel.ActualHeight / 2;
            double halfDiag = 0.7 * Math.Sqrt(halfWidth * halfWidth + halfHeight * halfHeight);
            // The label starts at the midpoint of the vector and is pushed sideways by 0.7 of its
            // half-diagonal along (sin a, -cos a), which is perpendicular to the shaft.
            // Subtracting halfWidth centers it horizontally. Adding 1.4 times halfHeight shifts
            // Top because the mirrored label draws upward from that point.
            double labelX = originX + specifiedVector.X / 2 + halfDiag * Math.Cos(Math.PI / 2 - arrowAngle) - halfWidth;
            double labelY = originY + specifiedVector.Y / 2 - halfDiag * Math.Sin(Math.PI / 2 - arrowAngle) + halfHeight * 1.4;

            Canvas.SetLeft(arrowLabel, labelX);
            Canvas.SetTop(arrowLabel, labelY);
        }       

        public static void HideArrows(Polyline arrowPolyline1, Polyline arrowPolyline2, Label arrowLabel1, Label arrowLabel2)
        {
            arrowPolyline1.Visibility = Visibility.Hidden;
            arrowPolyline2.Visibility = Visibility.Hidden;
            arrowLabel1.Visibility = Visibility.Hidden;
            arrowLabel2.Visibility = Visibility.Hidden;      
        }

        /// <summary>
        /// Labels are shown only when showArrowLabels is true; otherwise they keep their current
        /// visibility.
        /// </summary>
        public static void ShowArrows(Polyline arrowPolyline1, Polyline arrowPolyline2, Label arrowLabel1, Label arrowLabel2, 
                                        bool showArrowLabels)
        {
            arrowPolyline1.Visibility = Visibility.Visible;
            arrowPolyline2.Visibility = Visibility.Visible;
            if (showArrowLabels)
            {
                arrowLabel1.Visibility = Visibility.Visible;
                arrowLabel2.Visibility = Visibility.Visible;
            }
        }

        public static void HideArrowsLabel(Label arrowLabel1, Label arrowLabel2)
        {
            arrowLabel1.Visibility = Visibility.Hidden;
            arrowLabel2.Visibility = Visibility.Hidden;
        }

        public static void ShowArrowsLabel(Label arrowLabel1, Label arrowLabel2)
        {
            arrowLabel1.Visibility = Visibility.Visible;
            arrowLabel2.Visibility = Visibility.Visible;
        }
    }
}

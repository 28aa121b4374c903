/*
 * Keeps the selection rectangle on the reciprocal canvas and converts a finished drag into a new
 * zoom. Mouse points come in measured from the canvas centre. Update lays the rectangle out
 * between the drag start and the current point, and Zoom reads the rectangle's canvas position and
 * size back to find the new scale and centre offsets. Unlike the real-space rectangle, Initialize
 * leaves this one visible, and the zoom cap is looser.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ProLEED.Model
{
    internal class ReciprocalRectangle
    {
        public static void Initialize(Rectangle selectReciprocalRectangle)
        {
            // The white fill has alpha 100, so the spots underneath stay visible through the
            // selection.
            selectReciprocalRectangle.Fill = new SolidColorBrush(Color.FromArgb(100, 255, 255, 255));
            selectReciprocalRectangle.Stroke = Brushes.Black;
            selectReciprocalRectangle.StrokeThickness = 120;
            selectReciprocalRectangle.StrokeDashCap = PenLineCap.Round;
            selectReciprocalRectangle.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The four branches sort the two corners so that Width and Height are never negative and
        /// Left/Top is the smaller corner. Equal coordinates go to the first branch that matches.
        /// </summary>
        public static void Update(Rectangle selectReciprocalRectangle, Canvas reciprocalCanvas, Point mousePosition,
           Point mousePreviewPosition)
        {
            selectReciprocalRectangle.Visibility = Visibility.Visible;
            var canvasCenterX = reciprocalCanvas.Width / 2;
            var canvasCenterY = reciprocalCanvas.Height / 2;

            if (mousePosition.X >= mousePreviewPosition.X && mousePosition.Y >= mousePreviewPosition.Y)
            {
                selectReciprocalRectangle.Width = mousePosition.X - mousePreviewPosition.X;
                selectReciprocalRectangle.Height = mousePosition.Y - mousePreviewPosition.Y;
                // Adding the canvas centre converts the centre-relative drag point into canvas
                // coordinates for Canvas.SetLeft and SetTop.
                Canvas.SetLeft(selectReciprocalRectangle, mousePreviewPosition.X + canvasCenterX);
                Canvas.SetTop(selectReciprocalRectangle, mousePreviewPosition.Y + canvasCenterY);
            }

            else if (mousePosition.X <= mousePreviewPosition.X && mousePosition.Y >= mousePreviewPosition.Y)
            {
                selectReciprocalRectangle.Width = mousePreviewPosition.X - mousePosition.X;
                selectReciprocalRectangle.Height = mousePosition.Y - mousePreviewPosition.Y;
                Canvas.SetLeft(selectReciprocalRectangle, mousePosition.X + canvasCenterX);
                Canvas.SetTop(selectReciprocalRectangle, mousePreviewPosition.Y + canvasCenterY);
            }

            else if (mousePosition.X >= mousePreviewPosition.X && mousePosition.Y <= mousePreviewPosition.Y)
            {
                selectReciprocalRectangle.Width = mousePosition.X - mousePreviewPosition.X;
                selectReciprocalRectangle.Height = mousePreviewPosition.Y - mousePosition.Y;
                Canvas.SetLeft(selectReciprocalRectangle, mousePreviewPosition.X + canvasCenterX);
                Canvas.SetTop(selectReciprocalRectangle, mousePosition.Y + canvasCenterY);
            }

            else if (mousePosition.X <= mousePreviewPosition.X && mousePosition.Y <= mousePreviewPosition.Y)
            {
                selectReciprocalRectangle.Width = mousePreviewPosition.X - mousePosition.X;
                selectReciprocalRectangle.Height = mousePreviewPosition.Y - mousePosition.Y;
                Canvas.SetLeft(selectReciprocalRectangle, mousePosition.X + canvasCenterX);
                Canvas.SetTop(selectReciprocalRectangle, mousePosition.Y + canvasCenterY);
            }
        }

        /// <summary>
        /// Returns (scale, offX, offY). If the two points are exactly equal, this is a click: the
        /// scale doubles and the view centres on it, with x negated and y kept.
        /// </summary>
        public static (double, double, double) Zoom(Rectangle selectReciprocalRectangle, Canvas reciprocalCanvas, Point mousePosition, Point mousePreviewPosition, double scaleRec, double offXRec, double offYRec)
        {
            selectReciprocalRectangle.Visibility = Visibility.Hidden;

            if (Point.Equals(mousePosition, mousePreviewPosition))
            {
                scaleRec *= 2;
                offXRec = -mousePosition.X;
                offYRec = mousePosition.Y;

                return (scaleRec, offXRec, offYRec);
            }

            // Turns the rectangle's centre back into an offset from the canvas centre: Left 6000,
            // Width 1000 on a canvas 10000 wide gives offX = -1500.
            offXRec = -Canvas.GetLeft(selectReciprocalRectangle) - selectReciprocalRectangle.Width / 2 + reciprocalCanvas.Width / 2;
            offYRec = Canvas.GetTop(selectReciprocalRectangle) + selectReciprocalRectangle.Height / 2 - reciprocalCanvas.Height / 2;

            // The side that fills more of the canvas sets the fit, so the whole selection stays in
            // view.
            if (selectReciprocalRectangle.Width / reciprocalCanvas.Width > selectReciprocalRectangle.Height / reciprocalCanvas.Height)
            {
                var selectionScale = reciprocalCanvas.Width / selectReciprocalRectangle.Width;

                // The fit becomes the new scale only if it is at most 40 times the current scale.
                // With scale 1 on a canvas 10000 wide, a selection 500 wide gives 20 and is used,
                // while one 200 wide gives 50, which is over the cap, so the scale just doubles.
                if (selectionScale > scaleRec * 40)
                {
                    scaleRec *= 2;
                }
                else
                {
                    scaleRec = selectionScale;
                }
            }
            else
            {
                var selectionScale = reciprocalCanvas.Height / selectReciprocalRectangle.Height;

                if (selectionScale > scaleRec * 40)
                {
                    scaleRec *= 2;
                }
                else
                {
                    scaleRec = selectionScale;
                }
            }

            return (scaleRec, offXRec, offYRec);
        }
    }
}

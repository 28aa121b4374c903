/*
 * Keeps a translucent rubber-band selection rectangle on the real canvas and turns it into a zoom.
 * The caller passes mouse points measured from the canvas centre; Update builds the rectangle
 * between the drag start and the current point, and Zoom then reads that rectangle back from the
 * canvas to get the new scale and offsets. Zoom therefore relies on Update having positioned the
 * rectangle for any drag that moves the mouse.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ProLEED.Model
{
    internal static class RealRectangle
    {
        public static void Initialize(Rectangle selectRealRectangle)
        {
            // An alpha of 100 out of 255 makes the white fill partly see-through.
            selectRealRectangle.Fill = new SolidColorBrush(Color.FromArgb(100, 255, 255, 255));
            selectRealRectangle.Stroke = Brushes.Black;
            selectRealRectangle.StrokeThickness = 40;
            selectRealRectangle.StrokeDashCap = PenLineCap.Round;
            selectRealRectangle.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Extension method: mousePreviewPosition is the drag start and mousePosition the current
        /// point, both measured from the canvas centre.
        /// </summary>
        public static void Update(this Rectangle selectRealRectangle, Canvas realCanvas, Point mousePosition, Point mousePreviewPosition)
        {
            selectRealRectangle.Visibility = Visibility.Visible;
            var canvasCenterX = realCanvas.Width / 2;
            var canvasCenterY = realCanvas.Height / 2;

            // The four branches cover every relative position, so Width and Height are never
            // negative and the top-left corner is always the smaller x and y. When the coordinates
            // are equal, the first matching branch wins.
            if (mousePosition.X >= mousePreviewPosition.X && mousePosition.Y >= mousePreviewPosition.Y)
            {
                selectRealRectangle.Width = mousePosition.X - mousePreviewPosition.X;
                selectRealRectangle.Height = mousePosition.Y - mousePreviewPosition.Y;
                // Adding the canvas centre turns centre-relative points into canvas coordinates:
                // on a 10000-wide canvas, a start x of -200 gives Left = 4800.
                Canvas.SetLeft(selectRealRectangle, mousePreviewPosition.X + canvasCenterX);
                Canvas.SetTop(selectRealRectangle, mousePreviewPosition.Y + canvasCenterY);
            }

            else if (mousePosition.X <= mousePreviewPosition.X && mousePosition.Y >= mousePreviewPosition.Y)
            {
                selectRealRectangle.Width = mousePreviewPosition.X - mousePosition.X;
                selectRealRectangle.Height = mousePosition.Y - mousePreviewPosition.Y;
                Canvas.SetLeft(selectRealRectangle, mousePosition.X + canvasCenterX);
                Canvas.SetTop(selectRealRectangle, mousePreviewPosition.Y + canvasCenterY);
            }

            else if (mousePosition.X >= mousePreviewPosition.X && mousePosition.Y <= mousePreviewPosition.Y)
            {
                selectRealRectangle.Width = mousePosition.X - mousePreviewPosition.X;
                selectRealRectangle.Height = mousePreviewPosition.Y - mousePosition.Y;
                Canvas.SetLeft(selectRealRectangle, mousePreviewPosition.X + canvasCenterX);
                Canvas.SetTop(selectRealRectangle, mousePosition.Y + canvasCenterY);
            }

            else if (mousePosition.X <= mousePreviewPosition.X && mousePosition.Y <= mousePreviewPosition.Y)
            {
                selectRealRectangle.Width = mousePreviewPosition.X - mousePosition.X;
                selectRealRectangle.Height = mousePreviewPosition.Y - mousePosition.Y;
                Canvas.SetLeft(selectRealRectangle, mousePosition.X + canvasCenterX);
                Canvas.SetTop(selectRealRectangle, mousePosition.Y + canvasCenterY);
            }
        }

        /// <summary>
        /// Returns (scale, offX, offY). A click without a drag uses exact Point equality: it
        /// doubles the scale and centres on the click, negating only x.
        /// </summary>
        public static (double, double, double) Zoom(Rectangle selectRealRectangle, Canvas realCanvas, Point mousePosition, Point mousePreviewPosition, double scaleReal, double offXReal, double offYReal)
        {
            selectRealRectangle.Visibility = Visibility.Hidden;

            if (Point.Equals(mousePosition, mousePreviewPosition))
            {
                scaleReal *= 2;
                offXReal = -mousePosition.X;
                offYReal = mousePosition.Y;

                return (scaleReal, offXReal, offYReal);
            }

            // Example: canvas 10000 × 10000, Left 6000, Width 1000, Top 3000, Height 1000 gives
            // offX = -6000 - 500 + 5000 = -1500 and offY = 3000 + 500 - 5000 = -1500.
            offXReal = -Canvas.GetLeft(selectRealRectangle) - selectRealRectangle.Width / 2 + realCanvas.Width / 2;
            offYReal = Canvas.GetTop(selectRealRectangle) + selectRealRectangle.Height / 2 - realCanvas.Height / 2;

            // The side that is larger relative to the canvas decides the fit, so the whole
            // selection fits inside the view.
            if (selectRealRectangle.Width / realCanvas.Width > selectRealRectangle.Height / realCanvas.Height)
            {
                var selectionScale = realCanvas.Width / selectRealRectangle.Width;

                // The fit replaces the scale rather than multiplying it, but only if it is at most
                // 8 times the current scale. With scale 1 and a canvas 10000 wide, a selection
                // 2000 wide gives 5, while one 500 wide gives 20, which is more than 8, so the
                // scale only doubles to 2.
                if (selectionScale > scaleReal * 8)
                {
                    scaleReal *= 2;
                }
                else
                {
                    scaleReal = selectionScale;
                }
            }
            else
            {
                var selectionScale = realCanvas.Height / selectRealRectangle.Height;

                if (selectionScale > scaleReal * 8)
                {
                    scaleReal *= 2;
                }
                else
                {
                    scaleReal = selectionScale;
                }
            }

            return (scaleReal, offXReal, offYReal);
        }
    }
}

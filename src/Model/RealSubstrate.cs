/*
 * Draws a real-space substrate spot as a gradient-filled ellipse at lattice point (I, J), placed
 * at the canvas centre plus I·a1s + J·a2s. The Update methods run that placement backwards. Given
 * where this spot should now sit, measured from the lattice origin, they solve for one new basis
 * vector while the other is held fixed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ProLEED.Model
{
    class RealSubstrate : Shape
    {
        // A substrate is a point in real space.
        public int I { get; set; }
        public int J { get; set; }

        public Domain SelectedDomain { get; set; }

        // The form of an ellipse.
        protected override Geometry DefiningGeometry
        {
            // The ellipse is centred on (0, 0), so the Canvas Left and Top set for this shape put
            // the spot's centre, not its corner, on the lattice point.
            get
            {
                return new EllipseGeometry(new Point(0, 0), Width / 2, Height / 2);
            }
        }

        public RealSubstrate(Canvas canvas, int i, int j, Vector a1s, Vector a2s, Domain selectedDomain, Color colorIn, Color colorOut, double width, double height, double offX, double offY, Color initialOutlineColor, double initialOutlineThickness)
        {
            this.I = i;
            this.J = j;
            this.SelectedDomain = selectedDomain;

            // Define the appearance of a spot.
            var ellipseBackgroundGradient = new RadialGradientBrush()
            {
                GradientOrigin = new Point(offX, offY),
                Center = new Point(0.5, 0.5),
                RadiusX = 0.5,
                RadiusY = 0.5
            };
            // colorIn sits at the gradient origin (offX, offY) and colorOut at the rim.
            ellipseBackgroundGradient.GradientStops.Add(new GradientStop(colorIn, 0.0));
            ellipseBackgroundGradient.GradientStops.Add(new GradientStop(colorOut, 1.0));
            Fill = ellipseBackgroundGradient;
            Stroke = new SolidColorBrush(initialOutlineColor);
            StrokeThickness = initialOutlineThickness;

            this.Width = width;
            this.Height = height;
            // The (I, J) tuple formats as text such as "Substrate (1, 2)".
            this.ToolTip = String.Format("Substrate {0}", (I, J));
            Canvas.SetLeft(this, canvas.Width / 2 + I * a1s.X + J * a2s.X);
            Canvas.SetTop(this, canvas.Height / 2 + J * a2s.Y + I * a1s.Y);
        }

        /// <summary>
        /// Solves X = I·a1s.X + J·a2s.X for a1s.X and keeps a1s on the X axis, using mousePosition
        /// as an offset from the origin. Example: I = 2, J = 1, a2s.X = 0 and X = 100 give (50, 0).
        /// If I = 0, the division gives infinity or NaN.
        /// </summary>
        public Vector UpdateSquareA1sVector(Vector a2s, Point mousePosition)
        {
            if (J == 0)
            {
                return new Vector(mousePosition.X / I, 0);
            }
            return new Vector((mousePosition.X - J * a2s.X) / I, 0);
        }

        /// <summary>
        /// This is the Y-axis counterpart: it solves Y = I·a1s.Y + J·a2s.Y for a2s.Y with a2s held
        /// on the Y axis, and J must be non-zero.
        /// </summary>
        public Vector UpdateSquareA2sVector(Vector a1s, Point mousePosition)
        {
            if (I == 0)
            {
                return new Vector(0, mousePosition.Y / J);
            }
            return new Vector(0, (mousePosition.Y - I * a1s.Y) / J);
        }

        public Vector UpdateHexagonalA1sVectorX(Point mousePosition)
        {
            return new Vector(mousePosition.X / (I - 0.5 * J), 0);
        }

        /// <summary>
        /// Uses Y = J·(√3/2)·a to return the length a, carried in the X component. For example, J =
        /// 2 and Y = 17.32 give about (10, 0).
        /// </summary>
        public Vector UpdateHexagonalA2sVectorY(Point mousePosition)
        {
            return new Vector(2 / Math.Sqrt(3) * mousePosition.Y / J, 0);
        }

        /// <summary>
        /// The general form solves both components of a1s at once, dividing by I. The J == 0 branch
        /// gives the same result as the full formula.
        /// </summary>
        public Vector UpdateA1sVector(Vector a2s, Point mousePosition)
        {
            if (J == 0)
            {
                return new Vector(mousePosition.X / I, mousePosition.Y / I);
            }
            return new Vector((mousePosition.X - J * a2s.X) / I, (mousePosition.Y - J * a2s.Y) / I);
        }

        /// <summary>
        /// The general form for a2s divides both components by J. The I == 0 branch gives the same
        /// result as the full formula.
        /// </summary>
        public Vector UpdateA2sVector(Vector a1s, Point mousePosition)
        {
            if (I == 0)
            {
                return new Vector(mousePosition.X / J, mousePosition.Y / J);
            }
            return new Vector((mousePosition.X - I * a1s.X) / J, (mousePosition.Y - I * a1s.Y) / J);
        }
    }
}

/*
 * A WPF Shape that draws one round spot for lattice point (I, J) in a chosen domain on the
 * reciprocal canvas. The constructor colours the spot by domain and places it at the canvas centre
 * plus I·b1 + J·b2, mirrored or with swapped axes depending on the domain. UpdateB1Vector and
 * UpdateB2Vector run that mapping backwards: from a dragged mouse position measured from the
 * centre, they solve for one basis vector while the other is held fixed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ProLEED.Model
{
    internal class ReciprocalEllipse : Shape
    {
        /// <summary>
        /// The integer multiples of b1 and b2 for this spot. SetPosition and the two Update methods
        /// all read them.
        /// </summary>
        public int I { get; set; }
        public int J { get; set; }
        public Domain SelectedDomain { get; set; }

        /// <summary>
        /// Centring the geometry on (0, 0) puts the ellipse's centre, not its corner, at the
        /// Canvas.Left/Top point that SetPosition sets.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get
            {
                // Create a Geometry object that defines the shape.

                var geo = new EllipseGeometry(new Point(0, 0), 
                    Width / 2, Height / 2);
                return geo;
            }
        }

        public ReciprocalEllipse(Canvas canvas, int i, int j, Vector b1, Vector b2, Domain selectedDomain)
        {
            //set ellipse properties
            I = i;
            J = j;
            SelectedDomain = selectedDomain;

            // Domains E and F get a colour here; they have no mirroring or swapping of their own,
            // so SetPosition and the drags map them as domain A.
            switch (SelectedDomain)
            {
                case Domain.A:
                    Fill = Brushes.Red;
                    break;
                case Domain.B:
                    Fill = Brushes.Ivory;
                    break;
                case Domain.C:
                    Fill = Brushes.Blue;
                    break;
                case Domain.D:
                    Fill = Brushes.Green;
                    break;
                case Domain.E:
                    Fill = Brushes.Black;
                    break;
                case Domain.F:
                    Fill = Brushes.Purple;
                    break;
            }

            // The spot's initial diameter is in canvas units; other code may resize it through
            // Width and Height.
            Width = 0.03;
            Height = 0.03;

            // For I = 1, J = 0 in domain A, this reads "Substrate spot (1, 0), domain: A".
            ToolTip = $"Substrate spot {(I, J)}, domain: {SelectedDomain}";

            SetPosition(canvas, b1, b2);
        }

        /// <summary>
        /// Example: canvas 10 × 10, b1 = (1, 0), b2 = (0, 1), I = 2, J = 1. A gives (7, 6), B
        /// mirrors x to (3, 6), C swaps the components to (6, 7), and D swaps and mirrors to (4,
        /// 7).
        /// </summary>
        private void SetPosition(Canvas canvas, Vector b1, Vector b2)
        {
            switch (SelectedDomain)
            {
                case Domain.A:
                default:
                    Canvas.SetLeft(this, canvas.Width / 2 + I * b1.X + J * b2.X);
                    Canvas.SetTop(this, canvas.Height / 2 + J * b2.Y + I * b1.Y);
                    break;
                case Domain.B:
                    Canvas.SetLeft(this, canvas.Width / 2 - I * b1.X - J * b2.X);
                    Canvas.SetTop(this, canvas.Height / 2 + J * b2.Y + I * b1.Y);
                    break;
                case Domain.C:
                    Canvas.SetLeft(this, canvas.Width / 2 + I * b1.Y + J * b2.Y);
                    Canvas.SetTop(this, canvas.Height / 2 + J * b2.X + I * b1.X);
                    break;
                case Domain.D:
                    Canvas.SetLeft(this, canvas.Width / 2 - I * b1.Y - J * b2.Y);
                    Canvas.SetTop(this, canvas.Height / 2 + J * b2.X + I * b1.X);
                    break;
            }
        }

        public Vector UpdateB1Vector(Vector b2, Point mousePosition)
        {
            if (J == 0)
            {
                // With J of zero, b2 drops out and the position is a plain multiple of b1; for
                // example, I = 2 and a mouse at (4, 2) in domain A give b1 = (2, 1).
                double b11X = mousePosition.X / I;
                double b11Y = mousePosition.Y / I;

                switch (SelectedDomain)
                {
                    case Domain.A:
                        return new Vector(b11X, b11Y);
                    case Domain.B:
                        return new Vector(-b11X, b11Y);
                    case Domain.C:
                        return new Vector(b11Y, b11X);
                    case Domain.D:
                        return new Vector(b11Y, -b11X);
                    default:
                        return new Vector(b11X, b11Y);
                }
            }

            double b1X, b1Y;

            switch (SelectedDomain)
            {
                case Domain.A:
                default:
                    // Domain A example: I = 2, J = 1, b2 = (0, 1), mouse at (2, 1) gives b1 = ((2
                    // - 0)/2, (1 - 1)/2) = (1, 0). This matches the placement worked out in
                    // SetPosition.
                    b1X = (mousePosition.X - J * b2.X) / I;
                    b1Y = (mousePosition.Y - J * b2.Y) / I;
                    break;
                case Domain.B:
                    b1X = (-mousePosition.X - J * b2.X) / I;
                    b1Y = (mousePosition.Y - J * b2.Y) / I;
                    break;
                case Domain.C:
                    b1X = (mousePosition.Y - J * b2.X) / I;
                    b1Y = (mousePosition.X - J * b2.Y) / I;
                    break;
                case Domain.D:
                    // D's placement was x = -(I·b1.Y + J·b2.Y) and y = I·b1.X + J·b2.X, so b1.X
                    // comes from mouse y and b1.Y from the negated mouse x.
                    b1X = (mousePosition.Y - J * b2.X) / I;
                    b1Y = (-mousePosition.X - J * b2.Y) / I;
                    break;
            }

            return new Vector(b1X, b1Y);
        }

        /// <summary>
        /// The mirror of UpdateB1Vector: it solves for b2 with b1 held fixed, and J must be
        /// non-zero.
        /// </summary>
        public Vector UpdateB2Vector(Vector b1, Point mousePosition)
        {
            // With I == 0 only b2 contributes. Other domains fall back to the domain A mapping, as
            // in UpdateB1Vector.
            if (I == 0)
            {
                double b21X = mousePosition.X / J;
                double b21Y = mousePosition.Y / J;

                switch (SelectedDomain)
                {
                    case Domain.A:
                        return new Vector(b21X, b21Y);
                    case Domain.B:
                        return new Vector(-b21X, b21Y);
                    case Domain.C:
                        return new Vector(b21Y, b21X);
                    case Domain.D:
                        return new Vector(b21Y, -b21X);
                    default:
                        return new Vector(b21X, b21Y);
                }
            }


            double b2X, b2Y;

            switch (SelectedDomain)
            {
                case Domain.A:
                default:
                    // Domain A example: I = 2, J = 1, b1 = (1, 0), mouse at (2, 1) gives b2 = ((2
                    // - 2)/1, (1 - 0)/1) = (0, 1).
                    b2X = (mousePosition.X - I * b1.X) / J;
                    b2Y = (mousePosition.Y - I * b1.Y) / J;
                    break;
                case Domain.B:
                    b2X = (-mousePosition.X - I * b1.X) / J;
                    b2Y = (mousePosition.Y - I * b1.Y) / J;
                    break;
                case Domain.C:
                    b2X = (mousePosition.Y - I * b1.X) / J;
                    b2Y = (mousePosition.X - I * b1.Y) / J;
                    break;
                case Domain.D:
                    b2X = (mousePosition.Y - I * b1.X) / J;
                    b2Y = (-mousePosition.X - I * b1.Y) / J;
                    break;
            }

            return new Vector(b2X, b2Y);
        }
    }

}

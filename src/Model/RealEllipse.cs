/*
 * Defines a drawable superlattice vertex: a WPF shape carrying integer lattice indices (I, J) and
 * a domain, centred at the canvas centre plus I·a1 + J·a2. Its methods solve that placement
 * backwards to get a new basis vector from a dragged mouse position, either directly or after
 * snapping the position to the nearest substrate lattice point.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ProLEED.Model
{
    class RealEllipse : Shape
    {

        public int I
        {
            get; set;
        }

        public int J
        {
            get; set;
        }

        public Domain SelectedDomain
        {
            get;
            set;
        }

        /// <summary>
        /// The ellipse is centred on the shape's own origin, so the point set by Canvas.SetLeft and
        /// SetTop is the vertex centre, not a corner.
        /// </summary>
        protected override Geometry DefiningGeometry =>
          new EllipseGeometry(new Point(0, 0), Width / 2, Height / 2);


        public RealEllipse(Canvas canvas, int i, int j, 
            Vector a1, Vector a2, Domain selectedDomain,
            Color colorIn, Color colorOut, double width, double height, double offX, double offY,
            Color initialOutlineColor, double initialOutlineThickness)
        {
            I = i;
            J = j;
            SelectedDomain = selectedDomain;
            RadialGradientBrush radialGradientBrush = new RadialGradientBrush()
            {
                GradientOrigin = new Point(offX, offY),
                Center = new Point(0.5, 0.5),
                RadiusX = 0.5,
                RadiusY = 0.5
            };
            radialGradientBrush.GradientStops.Add(new GradientStop(colorIn, 0));
            radialGradientBrush.GradientStops.Add(new GradientStop(colorOut, 1));
            Fill = radialGradientBrush;
            Stroke = new SolidColorBrush(initialOutlineColor);
            StrokeThickness = initialOutlineThickness;
            Width = width;
            Height = height;
            ToolTip = $"Superlattice {(I, J)}";
            Canvas.SetLeft(this, canvas.Width / 2 + I * a1.X + J * a2.X);
            Canvas.SetTop(this, canvas.Height / 2 + J * a2.Y + I * a1.Y);
        }

        public Vector UpdateA1Vector(Vector a2, Point mousePosition)
        {
            if (J == 0) return new Vector(mousePosition.X / I, mousePosition.Y / I);
            return new Vector((mousePosition.X - J * a2.X) / I, (mousePosition.Y - J * a2.Y) / I);
        }

        /// <summary>
        /// Solves the same equation for a2, dividing by J.
        /// </summary>
        public Vector UpdateA2Vector(Vector a1, Point mousePosition)
        {
            if (I == 0) return new Vector(mousePosition.X / J, mousePosition.Y / J);
            return new Vector((mousePosition.X - I * a1.X) / J, (mousePosition.Y - I * a1.Y) / J);
        }

        public Vector UpdateCommA1Vector(Vector a1s, Vector a2s, Vector a2, Point mousePosition)
        {
            // Cramer's rule writes the mouse point in the substrate basis, and rounding snaps it
            // to the nearest n1·a1s + n2·a2s; Math.Round sends .5 to the even integer. Example:
            // a1s = (10, 0), a2s = (0, 10) and mouse (23, -8) give n1 = 2, n2 = -1 and the snapped
            // point (20, -10).
            var systemDetA = a1s.X * a2s.Y - a1s.Y * a2s.X;
            var decomposedN1 = Math.Round((mousePosition.X * a2s.Y - mousePosition.Y * a2s.X) / (systemDetA));
            var decomposedN2 = Math.Round((mousePosition.X * a1s.Y - mousePosition.Y * a1s.X) / (-systemDetA));
            if (J == 0) return new Vector((a1s.X * decomposedN1 + a2s.X * decomposedN2) / I,
                (a1s.Y * decomposedN1 + a2s.Y * decomposedN2) / I);
            return new Vector((a1s.X * decomposedN1 + a2s.X * decomposedN2 - J * a2.X) / I,
                (a1s.Y * decomposedN1 + a2s.Y * decomposedN2 - J * a2.Y) / I);
        }

        /// <summary>
        /// Mirror of UpdateCommA1Vector: snaps the mouse point to the substrate lattice the same
        /// way, then solves for a2 with J as the divisor.
        /// </summary>
        public Vector UpdateCommA2Vector(Vector a1s, Vector a2s, Vector a1, Point mousePosition)
        {
            var systemDetA = a1s.X * a2s.Y - a1s.Y * a2s.X;
            var decomposedN1 = Math.Round((mousePosition.X * a2s.Y - mousePosition.Y * a2s.X) / (systemDetA));
            var decomposedN2 = Math.Round((mousePosition.X * a1s.Y - mousePosition.Y * a1s.X) / (-systemDetA));
            if (I == 0) return new Vector((a1s.X * decomposedN1 + a2s.X * decomposedN2) / J,
                (a1s.Y * decomposedN1 + a2s.Y * decomposedN2) / J);
            return new Vector((a1s.X * decomposedN1 + a2s.X * decomposedN2 - I * a1.X) / J,
                (a1s.Y * decomposedN1 + a2s.Y * decomposedN2 - I * a1.Y) / J);
        }

    }
}

/*
 * Converts between real and reciprocal lattice basis vectors, expresses a superlattice basis in
 * substrate units, and moves existing spot shapes and grid lines on a real and a reciprocal
 * canvas. Every position is the canvas centre (Width/2, Height/2) plus an integer combination I·v1
 * + J·v2 of basis vectors, so both canvases need an explicit Width and Height. Reciprocal spots of
 * domains other than A take the domain-A offset and pass it through a fixed rotation or mirror
 * before the centre is added. Nothing here creates or removes shapes; it only repositions what the
 * canvases already hold.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace ProLEED.Model
{
    static class Calculations
    {
        /// <summary>
        /// In WPF, Vector * Vector is the dot product, so this computes b1 = 2π[(a2·a2)a1 −
        /// (a1·a2)a2] / (|a1|²|a2|² − (a1·a2)²), which gives b1·a1 = 2π and b1·a2 = 0. Example: a1
        /// = (1,0) and a2 = (0,2) give a numerator of 2π·(4,0) and a denominator of 4, so b1 = (2π,
        /// 0).
        /// </summary>
        public static Vector GetReciprocalB1(Vector a1, Vector a2)
        {
            Vector numerator = 2 * System.Math.PI * (a2 * a2 * a1 - a1 * a2 * a2);
            // The denominator is the squared area of the a1, a2 cell. Parallel or zero vectors
            // make it 0, and the double division then gives infinite or NaN components instead of
            // throwing.
            double denominator = a1 * a1 * a2 * a2 - System.Math.Pow(a1 * a2, 2);
            return Vector.Divide(numerator, denominator);
        }

        /// <summary>
        /// This is the same construction with the roles swapped, so b2·a2 = 2π and b2·a1 = 0. For
        /// a1 = (1,0) and a2 = (0,2) it gives (0, π).
        /// </summary>
        public static Vector GetReciprocalB2(Vector a1, Vector a2)
        {
            Vector numerator = 2 * System.Math.PI * (a1 * a1 * a2 - a1 * a2 * a1);
            double denominator = a1 * a1 * a2 * a2 - System.Math.Pow(a1 * a2, 2);
            return Vector.Divide(numerator, denominator);
        }

        /// <summary>
        /// The relation is symmetric, so the reciprocal formula applied to b1 and b2 recovers the
        /// real vectors. For example, b1 = (2π,0) and b2 = (0,π) give a1 = (1,0) back.
        /// </summary>
        public static Vector GetRealA1(Vector b1, Vector b2)
        {
            Vector numerator = 2 * System.Math.PI * (b2 * b2 * b1 - b1 * b2 * b2);
            double denominator = b1 * b1 * b2 * b2 - System.Math.Pow(b1 * b2, 2);
            return Vector.Divide(numerator, denominator);
        }

        /// <summary>
        /// This is the counterpart of GetRealA1: it gives a2 with a2·b2 = 2π and a2·b1 = 0. With
        /// the example above it returns (0, 2).
        /// </summary>
        public static Vector GetRealA2(Vector b1, Vector b2)
        {
            Vector numerator = 2 * System.Math.PI * (b1 * b1 * b2 - b1 * b2 * b1);
            double denominator = b1 * b1 * b2 * b2 - System.Math.Pow(b1 * b2, 2);
            return Vector.Divide(numerator, denominator);
        }

        /// <summary>
        /// Moves every real superlattice spot, plus the square-cell reciprocal spots of domains A
        /// to D, after the basis vectors change.
        /// </summary>
        public static void UpdateSuperlatticePositionsSquare(Canvas realCanvas, Canvas reciprocalCanvas, Vector a1, Vector a2, Vector b1, Vector b2)
        {
            foreach (RealEllipse re in realCanvas.Children.OfType<RealEllipse>())
            {
                Canvas.SetLeft(re, realCanvas.Width / 2 + re.I * a1.X + re.J * a2.X);
                Canvas.SetTop(re, realCanvas.Height / 2 + re.J * a2.Y + re.I * a1.Y);
            }
            foreach (ReciprocalEllipseSquare rec in reciprocalCanvas.GetReciprocalEllipses(Domain.A))
            {
                Canvas.SetLeft(rec, reciprocalCanvas.Width / 2 + rec.I * b1.X + rec.J * b2.X);
                Canvas.SetTop(rec, reciprocalCanvas.Height / 2 + rec.J * b2.Y + rec.I * b1.Y);
            }
            foreach (ReciprocalEllipseSquare rec in reciprocalCanvas.GetReciprocalEllipses(Domain.B))
            {
                // Domain B maps the domain-A offset (x, y) to (−y, x), a quarter turn.
                Canvas.SetLeft(rec, reciprocalCanvas.Width / 2 - rec.I * b1.Y - rec.J * b2.Y);
                Canvas.SetTop(rec, reciprocalCanvas.Height / 2 + rec.J * b2.X + rec.I * b1.X);
            }
            foreach (ReciprocalEllipseSquare rec in reciprocalCanvas.GetReciprocalEllipses(Domain.C))
            {
                // Domain C mirrors the offset to (−x, y).
                Canvas.SetLeft(rec, reciprocalCanvas.Width / 2 - rec.I * b1.X - rec.J * b2.X);
                Canvas.SetTop(rec, reciprocalCanvas.Height / 2 + rec.J * b2.Y + rec.I * b1.Y);
            }
            foreach (ReciprocalEllipseSquare rec in reciprocalCanvas.GetReciprocalEllipses(Domain.D))
            {
                // Domain D swaps the components to (y, x), a mirror about the diagonal.
                Canvas.SetLeft(rec, reciprocalCanvas.Width / 2 + rec.I * b1.Y + rec.J * b2.Y);
                Canvas.SetTop(rec, reciprocalCanvas.Height / 2 + rec.J * b2.X + rec.I * b1.X);
            }
        }

        /// <summary>
        /// This is the hexagonal-cell counterpart of the square version. Real spots and domain A
        /// use I·b1 + J·b2 directly, while domains B to F apply 120° rotations and mirrors built
        /// from the 0.5 and √3/2 terms.
        /// </summary>
        public static void UpdateSuperlatticePositionsHex(Canvas realCanvas, Canvas reciprocalCanvas, Vector a1, Vector a2, Vector b1, Vector b2)
        {
            foreach (RealEllipse re in realCanvas.Children.OfType<RealEllipse>())
            {
                Canvas.SetLeft(re, realCanvas.Width / 2 + re.I * a1.X + re.J * a2.X);
                Canvas.SetTop(re, realCanvas.Height / 2 + re.J * a2.Y + re.I * a1.Y);
            }
            // A
            foreach (ReciprocalEllipseHex rec in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.A))
            {
                Canvas.SetLeft(rec, reciprocalCanvas.Width / 2 + rec.I * b1.X + rec.J * b2.X);
                Canvas.SetTop(rec, reciprocalCanvas.Height / 2 + rec.J * b2.Y + rec.I * b1.Y);
            }
            // B
            foreach (ReciprocalEllipseHex rec in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.B))
            {
                Vector A = new Vector(rec.I * b1.X + rec.J * b2.X, rec.I * b1.Y + rec.J * b2.Y);
                // Rotation by 120°: (x, y) → (−x/2 − √3y/2, √3x/2 − y/2). For example, (1, 0) goes
                // to (−0.5, 0.866).
                Vector B = new Vector(((-0.5) * A.X - (System.Math.Sqrt(3) / 2) * A.Y), ((System.Math.Sqrt(3) / 2) * A.X - 0.5 * A.Y));
                Canvas.SetLeft(rec, reciprocalCanvas.Width / 2 + B.X);
                Canvas.SetTop(rec, reciprocalCanvas.Height / 2 + B.Y);
            }
            // C
            foreach (ReciprocalEllipseHex rec in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.C))
            {
                Vector A = new Vector(rec.I * b1.X + rec.J * b2.X, rec.I * b1.Y + rec.J * b2.Y);
                // Rotation by −120°, the inverse of domain B. For example, (1, 0) goes to (−0.5,
                // −0.866).
                Vector B = new Vector((-0.5) * A.X + (System.Math.Sqrt(3) / 2) * A.Y, -(System.Math.Sqrt(3) / 2) * A.X - 0.5 * A.Y);
                Canvas.SetLeft(rec, reciprocalCanvas.Width / 2 + B.X);
                Canvas.SetTop(rec, reciprocalCanvas.Height / 2 + B.Y);
            }
            // D
            foreach (ReciprocalEllipseHex rec in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.D))
            {
                Vector A = new Vector(rec.I * b1.X + rec.J * b2.X, rec.I * b1.Y + rec.J * b2.Y);
                // This is a mirror, not a rotation, since its determinant is −1: (x, y) → (x/2 +
                // √3y/2, √3x/2 − y/2). For example, (1, 0) goes to (0.5, 0.866).
                Vector B = new Vector((0.5) * A.X + (System.Math.Sqrt(3) / 2) * A.Y, (System.Math.Sqrt(3) / 2) * A.X - 0.5 * A.Y);
                Canvas.SetLeft(rec, reciprocalCanvas.Width / 2 + B.X);
                Canvas.SetTop(rec, reciprocalCanvas.Height / 2 + B.Y);
            }
            // E
            foreach (ReciprocalEllipseHex rec in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.E))
            {
                Vector A = new Vector(rec.I * b1.X + rec.J * b2.X, rec.I * b1.Y + rec.J * b2.Y);
                Vector B = new Vector(((-0.5) * A.X - (System.Math.Sqrt(3) / 2) * A.Y), ((System.Math.Sqrt(3) / 2) * A.X - 0.5 * A.Y));
                // The 120° rotation followed by this mirror nets out to (x, y) → (−x, y). For
                // example, (1, 0) becomes (−0.5, 0.866) and then (−1, 0).
                Vector C = new Vector((0.5) * B.X - (System.Math.Sqrt(3) / 2) * B.Y, -(System.Math.Sqrt(3) / 2) * B.X - 0.5 * B.Y);
                Canvas.SetLeft(rec, reciprocalCanvas.Width / 2 + C.X);
                Canvas.SetTop(rec, reciprocalCanvas.Height / 2 + C.Y);
            }
            // F
            foreach (ReciprocalEllipseHex rec in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.F))
            {
                Vector A = new Vector(rec.I * b1.X + rec.J * b2.X, rec.I * b1.Y + rec.J * b2.Y);
                Vector B = new Vector((-0.5) * A.X + (System.Math.Sqrt(3) / 2) * A.Y, -(System.Math.Sqrt(3) / 2) * A.X - 0.5 * A.Y);
                // Negating X after the −120° rotation gives another mirror: (x, y) → (x/2 − √3y/2,
                // −√3x/2 − y/2). For example, (1, 0) ends at (0.5, −0.866).
                Vector C = new Vector(-B.X, B.Y);
                Canvas.SetLeft(rec, reciprocalCanvas.Width / 2 + C.X);
                Canvas.SetTop(rec, reciprocalCanvas.Height / 2 + C.Y);
            }
        }

        /// <summary>
        /// Uses the same placement rule for substrate spots, with a1s and a2s on the real canvas
        /// and b1s and b2s on the reciprocal one.
        /// </summary>
        public static void UpdateSubstratePositions(Canvas realCanvas, Canvas reciprocalCanvas, Vector a1s, Vector a2s, Vector b1s, Vector b2s)
        {
            foreach (RealSubstrate re in realCanvas.Children.OfType<RealSubstrate>())
            {
                Canvas.SetLeft(re, realCanvas.Width / 2 + re.I * a1s.X + re.J * a2s.X);
                Canvas.SetTop(re, realCanvas.Height / 2 + re.J * a2s.Y + re.I * a1s.Y);
            }
            foreach (ReciprocalSubstrate rs in reciprocalCanvas.Children.OfType<ReciprocalSubstrate>())
            {
                Canvas.SetLeft(rs, reciprocalCanvas.Width / 2 + rs.I * b1s.X + rs.J * b2s.X);
                Canvas.SetTop(rs, reciprocalCanvas.Height / 2 + rs.J * b2s.Y + rs.I * b1s.Y);
            }
        }

        /// <summary>
        /// Solves A1 = m11·A1s + m12·A2s and A2 = m21·A1s + m22·A2s by Cramer's rule and returns
        /// (m11, m12, m21, m22). Example: A1s = (1,0), A2s = (0,1), A1 = (2,0) and A2 = (0,2) give
        /// (2, 0, 0, 2).
        /// </summary>
        public static (double, double, double, double) GetM(Vector A1s, Vector A2s, Vector A1, Vector A2)
        {
            // In the first and third lines, both numerator and denominator are negated
            // determinants, so the signs cancel. Collinear substrate vectors make every
            // denominator 0, and the results become infinite or NaN.
            double det_A1s_1 = (A2s.X * A1.Y - A2s.Y * A1.X) / (A1s.Y * A2s.X - A2s.Y * A1s.X);
            double det_A1s_2 = (A1s.X * A1.Y - A1s.Y * A1.X) / (A1s.X * A2s.Y - A2s.X * A1s.Y);
            double det_A2s_1 = (A2s.X * A2.Y - A2s.Y * A2.X) / (A1s.Y * A2s.X - A2s.Y * A1s.X);
            double det_A2s_2 = (A1s.X * A2.Y - A1s.Y * A2.X) / (A1s.X * A2s.Y - A2s.X * A1s.Y);
            return (det_A1s_1, det_A1s_2, det_A2s_1, det_A2s_2);
        }

        /// <summary>
        /// Moves the 4n+2 substrate grid lines, where n = realSpaceOrder. The first 2n+1 lines run
        /// parallel to a2s and the next 2n+1 run parallel to a1s, each spanning −n to +n steps
        /// along its own direction.
        /// </summary>
        public static void UpdateSubstrateGridPositions(Canvas realCanvas, int realSpaceOrder, Vector a1s, Vector a2s)
        {
            // Lines are matched by their Tag text, so every Line on the canvas needs a non-null
            // Tag. The list order follows the Children order, which must match the index scheme
            // below.
            var substrateGridlines = realCanvas.Children.OfType<Line>().ToList().Where(l => l.Tag.ToString() == "Substrate grid").ToList();
            // For n = 2, exactly 10 lines are expected. Any other count leaves all lines where
            // they were.
            if (substrateGridlines.Count() != 4 * realSpaceOrder + 2) { return; } // Something went wrong. Better to do nothing.
            double halfWidth = realCanvas.Width / 2;
            double halfHeight = realCanvas.Height / 2;
            for (int i = -realSpaceOrder; i < realSpaceOrder + 1; i++)
            {
                // Line i is shifted by −i·a1s and spans from −n·a2s to +n·a2s. The index i + n
                // maps i = −n..n to positions 0..2n.
                Vector A = -a2s * realSpaceOrder - i * a1s;
                Vector B = a2s * realSpaceOrder - i * a1s;
                substrateGridlines[i + realSpaceOrder].X1 = A.X + halfWidth;
                substrateGridlines[i + realSpaceOrder].Y1 = A.Y + halfHeight;
                substrateGridlines[i + realSpaceOrder].X2 = B.X + halfWidth;
                substrateGridlines[i + realSpaceOrder].Y2 = B.Y + halfHeight;
            }
            for (int i = -realSpaceOrder; i < realSpaceOrder + 1; i++)
            {
                Vector A = -a1s * realSpaceOrder - i * a2s;
                Vector B = a1s * realSpaceOrder - i * a2s;
                // The index i + 3n + 1 maps i = −n..n to positions 2n+1..4n+1, the second half of
                // the list. For n = 1 these are 3, 4 and 5.
                substrateGridlines[i + 3 * realSpaceOrder + 1].X1 = A.X + halfWidth;
                substrateGridlines[i + 3 * realSpaceOrder + 1].Y1 = A.Y + halfHeight;
                substrateGridlines[i + 3 * realSpaceOrder + 1].X2 = B.X + halfWidth;
                substrateGridlines[i + 3 * realSpaceOrder + 1].Y2 = B.Y + halfHeight;
            }
        }

        /// <summary>
        /// Uses the same layout and count check as the substrate grid, but for lines tagged as
        /// superlattice grid and spaced by a1 and a2.
        /// </summary>
        public static void UpdateSuperlatticeGridPositions(Canvas realCanvas, int realSuperlatticeOrder, Vector a1, Vector a2)
        {
            var superlatticeGridlines = realCanvas.Children.OfType<Line>().ToList().Where(l => l.Tag.ToString() == "Superlattice grid").ToList();
            if (superlatticeGridlines.Count() != 4 * realSuperlatticeOrder + 2) { return; } // Something went wrong. Better to do nothing.
            double halfWidth = realCanvas.Width / 2;
            double halfHeight = realCanvas.Height / 2;
            for (int i = -realSuperlatticeOrder; i < realSuperlatticeOrder + 1; i++)
            {
                Vector A = -a2 * realSuperlatticeOrder - i * a1;
                Vector B = a2 * realSuperlatticeOrder - i * a1;
                superlatticeGridlines[i + realSuperlatticeOrder].X1 = A.X + halfWidth;
                superlatticeGridlines[i + realSuperlatticeOrder].Y1 = A.Y + halfHeight;
                superlatticeGridlines[i + realSuperlatticeOrder].X2 = B.X + halfWidth;
                superlatticeGridlines[i + realSuperlatticeOrder].Y2 = B.Y + halfHeight;
            }
            for (int i = -realSuperlatticeOrder; i < realSuperlatticeOrder + 1; i++)
            {
                Vector A = -a1 * realSuperlatticeOrder - i * a2;
                Vector B = a1 * realSuperlatticeOrder - i * a2;
                superlatticeGridlines[i + 3 * realSuperlatticeOrder + 1].X1 = A.X + halfWidth;
                superlatticeGridlines[i + 3 * realSuperlatticeOrder + 1].Y1 = A.Y + halfHeight;
                superlatticeGridlines[i + 3 * realSuperlatticeOrder + 1].X2 = B.X + halfWidth;
                superlatticeGridlines[i + 3 * realSuperlatticeOrder + 1].Y2 = B.Y + halfHeight;
            }
        }
    }
}

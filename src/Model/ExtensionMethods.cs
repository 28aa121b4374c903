/*
 * Builds and restyles lattice drawings on WPF canvases through extension methods. The Add methods
 * fill a canvas with (2n+1)×(2n+1) vertex or spot shapes indexed by integers (i, j), or with
 * hidden grid lines marked by a Tag string. Later calls find these children again, by type or by
 * that exact Tag, and change their gradient origin, outline, colour, thickness or visibility, so
 * the grid methods reach only lines made by the Add grid methods. The Get queries select spots by
 * domain and by index, pairing a spot with its point-mirrored partner (-I, -J). The UpdateA1/B1
 * predicates use a spot's indices to decide whether dragging it should redefine the first basis
 * vector.
 */
using ProLEED.View;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Linq;
using System.Windows.Input;

namespace ProLEED.Model
{
    /// <summary>
    /// Placement, grid drawing and the centred mouse position all take half the canvas's declared
    /// Width and Height as the origin, so those must be set; a WPF Canvas left at its default NaN
    /// size yields NaN coordinates.
    /// </summary>
    static class ExtensionMethods
    {
        public static bool UpdateA1(this RealEllipse selectedRealEllipse, bool isA1Fixed)
        {
            // update A1 if any of these conditions are satisfied
            if (selectedRealEllipse.J == 0) return true;
            if (!isA1Fixed && selectedRealEllipse.I != 0) return true;
            // else return false;
            return false;
        }

        /// <summary>
        /// Same rule as UpdateA1, applied to a substrate vertex's indices.
        /// </summary>
        public static bool UpdateA1s(this RealSubstrate selectedRealSubstrate, bool isA1Fixed)
        {
            // update A1 if any of these conditions are satisfied
            if (selectedRealSubstrate.J == 0) return true;
            if (!isA1Fixed && selectedRealSubstrate.I != 0) return true;
            // else return false;
            return false;
        }

        /// <summary>
        /// Moves the highlight point of each substrate vertex's radial gradient. With the brush's
        /// default relative mapping, (0.5, 0.5) is the shape centre and 0 to 1 spans its bounding
        /// box. The cast throws InvalidCastException when a Fill is some other brush type.
        /// </summary>
        public static void UpdateSubstrateOrigin(this Canvas realCanvas, double xOffset, double yOffset)
        {
            var substrateEllipses = realCanvas.Children.OfType<RealSubstrate>();
            foreach (var substrateEllipse in substrateEllipses)
            {
                ((RadialGradientBrush)substrateEllipse.Fill).GradientOrigin = new Point(xOffset, yOffset);
            }
        }

        /// <summary>
        /// Same as UpdateSubstrateOrigin for superlattice vertices. OfType also yields instances of
        /// any type derived from RealEllipse.
        /// </summary>
        public static void UpdateSuperlatticeOrigin(this Canvas realCanvas, double xOffset, double yOffset)
        {
            var superlatticeEllipses = realCanvas.Children.OfType<RealEllipse>();
            foreach (var superlatticeEllipse in superlatticeEllipses)
            {
                ((RadialGradientBrush)superlatticeEllipse.Fill).GradientOrigin = new Point(xOffset, yOffset);
            }
        }

        /// <summary>
        /// Sets the outline width of every substrate vertex. A canvas without substrate vertices is
        /// left unchanged.
        /// </summary>
        public static void ChangeSubstrateOutlineThickness(this Canvas realCanvas, double outlineThickness)
        {
            var substrateEllipses = realCanvas.Children.OfType<RealSubstrate>();
            foreach (var substrateEllipse in substrateEllipses)
            {
                substrateEllipse.StrokeThickness = outlineThickness;
            }
        }

        public static void ChangeSuperlatticeOutlineThickness(this Canvas realCanvas, double outlineThickness)
        {
            var superlatticeEllipses = realCanvas.Children.OfType<RealEllipse>();
            foreach (var superlatticeEllipse in superlatticeEllipses)
            {
                superlatticeEllipse.StrokeThickness = outlineThickness;
            }
        }

        /// <summary>
        /// Each vertex gets its own new SolidColorBrush, so the shapes do not share one brush
        /// instance.
        /// </summary>
        public static void UpdateSubstrateOutlineColor(this Canvas realCanvas, Color newOutlineColor)
        {
            var substrateEllipses = realCanvas.Children.OfType<RealSubstrate>();
            foreach (var substrateEllipse in substrateEllipses)
            {
                substrateEllipse.Stroke = new SolidColorBrush(newOutlineColor);
            }
        }

        /// <summary>
        /// Same as UpdateSubstrateOutlineColor, for superlattice vertices.
        /// </summary>
        public static void UpdateSuperlatticeSquareOutlineColor(this Canvas realCanvas, Color newOutlineColor)
        {
            var superlatticeEllipses = realCanvas.Children.OfType<RealEllipse>();
            foreach (var superlatticeEllipse in superlatticeEllipses)
            {
                superlatticeEllipse.Stroke = new SolidColorBrush(newOutlineColor);
            }
        }

        /// <summary>
        /// Same J == 0 or unfixed-and-I≠0 rule as UpdateA1, applied to a reciprocal spot and using
        /// the same isA1Fixed flag.
        /// </summary>
        public static bool UpdateB1(this ReciprocalEllipse selectedReciprocalEllipse, bool isA1Fixed)
        {
            // update A1 if any of these conditions are satisfied
            if (selectedReciprocalEllipse.J == 0) return true;
            if (!isA1Fixed && selectedReciprocalEllipse.I != 0) return true;
            // else return false;
            return false;
        }

        /// <summary>
        /// Same rule for a ReciprocalEllipseBase reference. Which overload runs depends on the
        /// compile-time type of the argument.
        /// </summary>
        public static bool UpdateB1(this ReciprocalEllipseBase selectedReciprocalEllipse, bool isA1Fixed)
        {
            // update A1 if any of these conditions are satisfied
            if (selectedReciprocalEllipse.J == 0) return true;
            if (!isA1Fixed && selectedReciprocalEllipse.I != 0) return true;
            // else return false;
            return false;
        }

        /// <summary>
        /// Same rule for a reciprocal substrate spot.
        /// </summary>
        public static bool UpdateB1s(this ReciprocalSubstrate selectedReciprocalSubstrate, bool isA1Fixed)
        {
            // update A1 if any of these conditions are satisfied
            if (selectedReciprocalSubstrate.J == 0) return true;
            if (!isA1Fixed && selectedReciprocalSubstrate.I != 0) return true;
            // else return false;
            return false;
        }

        /// <summary>
        /// Converts the mouse position into coordinates centred on the canvas, matching how
        /// vertices and grid lines are placed. Example: on a 600×400 canvas, a click at (350, 150)
        /// becomes (50, -50). The y axis still grows downward.
        /// </summary>
        public static Point GetCenteredPosition(this MouseEventArgs mouseEventArgs, Canvas canvas)
        {
            Point p = mouseEventArgs.GetPosition(canvas);
            return new Point(p.X - canvas.Width / 2, p.Y - canvas.Height / 2);
        }

        /// <summary>
        /// LINQ queries here are deferred: Children is read again each time the result is
        /// enumerated, so the result reflects later additions and removals.
        /// </summary>
        public static IEnumerable<RealEllipse> GetRealEllipses(this Canvas canvas)
        {
            return canvas.Children.OfType<RealEllipse>();
        }

        public static IEnumerable<ReciprocalSubstrate> GetReciprocalSubstrateEllipses(this Canvas canvas)
        {
            return canvas.Children.OfType<ReciprocalSubstrate>();
        }

        /// <summary>
        /// Returns only square-lattice spots of the given domain. Hex spots and substrate spots are
        /// skipped by OfType.
        /// </summary>
        public static IEnumerable<ReciprocalEllipseSquare> GetReciprocalEllipses(this Canvas canvas, Domain domain)
        {
            return canvas.Children.OfType<ReciprocalEllipseSquare>().Where(reciprocalEllipse => reciprocalEllipse.SelectedDomain == domain);
        }

        public static IEnumerable<ReciprocalEllipseHex> GetReciprocalEllipsesHex(this Canvas canvas, Domain domain)
        {
            return canvas.Children.OfType<ReciprocalEllipseHex>().Where(reciprocalEllipse => reciprocalEllipse.SelectedDomain == domain);
        }

        /// <summary>
        /// Matches square spots in every domain at the selected indices or at their negation.
        /// Example: selected (1, 2) yields each (1, 2) and (-1, -2) spot. For (0, 0) both tests
        /// coincide, so each spot is still yielded once. The selected spot itself is included when
        /// it is on the canvas.
        /// </summary>
        public static IEnumerable<ReciprocalEllipseSquare> GetAllMirroredEllipses(this Canvas canvas, ReciprocalEllipseSquare selectedReciprocalEllipse)
        {
            return canvas.Children.OfType<ReciprocalEllipseSquare>().Where(reciprocalEllipse =>
                (reciprocalEllipse.I == selectedReciprocalEllipse.I && reciprocalEllipse.J == selectedReciprocalEllipse.J) ||
                (reciprocalEllipse.I == -selectedReciprocalEllipse.I && reciprocalEllipse.J == -selectedReciprocalEllipse.J));
        }
                
        /// <summary>
        /// Hex counterpart of the square overload, with the same (I, J) or (-I, -J) matching across
        /// all domains.
        /// </summary>
        public static IEnumerable<ReciprocalEllipseHex> GetAllMirroredEllipses(this Canvas canvas, ReciprocalEllipseHex selectedReciprocalEllipse)
        {
            return canvas.Children.OfType<ReciprocalEllipseHex>().Where(reciprocalEllipse =>
                (reciprocalEllipse.I == selectedReciprocalEllipse.I && reciprocalEllipse.J == selectedReciprocalEllipse.J) ||
                (reciprocalEllipse.I == -selectedReciprocalEllipse.I && reciprocalEllipse.J == -selectedReciprocalEllipse.J));
        }

        /// <summary>
        /// Substrate counterpart: selects the substrate spots at (I, J) and (-I, -J).
        /// </summary>
        public static IEnumerable<ReciprocalSubstrate> GetMirroredSubstrateEllipses(this Canvas canvas, ReciprocalSubstrate selectedReciprocalSubstrate)
        {
            return canvas.Children.OfType<ReciprocalSubstrate>().Where(reciprocalEllipse =>
                (reciprocalEllipse.I == selectedReciprocalSubstrate.I && reciprocalEllipse.J == selectedReciprocalSubstrate.J) ||
                (reciprocalEllipse.I == -selectedReciprocalSubstrate.I && reciprocalEllipse.J == -selectedReciprocalSubstrate.J));
        }

        /// <summary>
        /// Like GetAllMirroredEllipses, but first keeps only spots whose domain equals the selected
        /// spot's domain.
        /// </summary>
        public static IEnumerable<ReciprocalEllipseSquare> GetDomainMirroredEllipses(this Canvas canvas, ReciprocalEllipseSquare selectedReciprocalEllipse)
        {
            return canvas.Children.OfType<ReciprocalEllipseSquare>()
                .Where(reciprocalEllipse =>
                    reciprocalEllipse.SelectedDomain == selectedReciprocalEllipse.SelectedDomain) // filter the same domain
                .Where(reciprocalEllipse =>
                    (reciprocalEllipse.I == selectedReciprocalEllipse.I && reciprocalEllipse.J == selectedReciprocalEllipse.J) ||
                    (reciprocalEllipse.I == -selectedReciprocalEllipse.I && reciprocalEllipse.J == -selectedReciprocalEllipse.J)); // filter mirrored positions
        }

        /// <summary>
        /// Selects square spots at exactly the selected indices in every domain, without the
        /// mirrored (-I, -J) partners.
        /// </summary>
        public static IEnumerable<ReciprocalEllipseSquare> GetAllIndividualEllipses(this Canvas canvas, ReciprocalEllipseSquare selectedReciprocalEllipse)
        {
            return canvas.Children.OfType<ReciprocalEllipseSquare>().Where(reciprocalEllipse =>
                (reciprocalEllipse.I == selectedReciprocalEllipse.I && reciprocalEllipse.J == selectedReciprocalEllipse.J));
        }

        /// <summary>
        /// Hex counterpart: filters to the selected spot's domain, then keeps the spots at (I, J)
        /// and (-I, -J).
        /// </summary>
        public static IEnumerable<ReciprocalEllipseHex> GetDomainMirroredEllipses(this Canvas canvas, ReciprocalEllipseHex selectedReciprocalEllipse)
        {
            return canvas.Children.OfType<ReciprocalEllipseHex>()
                .Where(reciprocalEllipse =>
                    reciprocalEllipse.SelectedDomain == selectedReciprocalEllipse.SelectedDomain) // filter the same domain
                .Where(reciprocalEllipse =>
                    (reciprocalEllipse.I == selectedReciprocalEllipse.I && reciprocalEllipse.J == selectedReciprocalEllipse.J) ||
                    (reciprocalEllipse.I == -selectedReciprocalEllipse.I && reciprocalEllipse.J == -selectedReciprocalEllipse.J)); // filter mirrored positions
        }

        /// <summary>
        /// Hex counterpart: same indices in every domain, without mirrored partners.
        /// </summary>
        public static IEnumerable<ReciprocalEllipseHex> GetAllIndividualEllipses(this Canvas canvas, ReciprocalEllipseHex selectedReciprocalEllipse)
        {
            return canvas.Children.OfType<ReciprocalEllipseHex>().Where(reciprocalEllipse =>
                (reciprocalEllipse.I == selectedReciprocalEllipse.I && reciprocalEllipse.J == selectedReciprocalEllipse.J));
        }

        /// <summary>
        /// Add a lattice of substrate vertices to a given canvas.
        /// </summary>
        /// <param name="realCanvas">The canvas on which the lattice will be incorporated.</param>
        public static void AddSubstrateLattice(
            this Canvas realCanvas,
            int realSpaceOrder,
            Vector a1s, Vector a2s,
            Color colorIn, Color colorOut,
            double width, double height,
            double offX, double offY,
            Color initialOutlineColor, double initialOutlineThickness)
        {
            // i and j each run from -n to n inclusive, adding (2n+1)² vertices, for example 25
            // when n = 2. A negative order adds nothing.
            for (int i = -realSpaceOrder; i < realSpaceOrder + 1; i++)
            {
                for (int j = -realSpaceOrder; j < realSpaceOrder + 1; j++)
                {
                    // Every substrate vertex is created with Domain.A. The vertices are appended
                    // to Children in row order.
                    var ellipse = new RealSubstrate(realCanvas, i, j, a1s, a2s, Domain.A,
                        colorIn, colorOut, width, height, offX, offY, initialOutlineColor, initialOutlineThickness);
                    realCanvas.Children.Add(ellipse);
                }
            }
        }

        /// <summary>
        /// Add a lattice of superlattice vertices to a given canvas.
        /// </summary>
        /// <param name="realCanvas">The canvas on which the lattice will be incorporated.</param>
        public static void AddRealEllipses(
            this Canvas realCanvas,
            int realSpaceOrder,
            Vector a1, Vector a2,
            Color colorIn, Color colorOut,
            double width, double height,
            double offX, double offY,
            Color initialOutlineColor, double initialOutlineThickness)
        {
            // Same (2n+1)² double loop as AddSubstrateLattice, using the superlattice vectors.
            for (int i = -realSpaceOrder; i < realSpaceOrder + 1; i++)
            {
                for (int j = -realSpaceOrder; j < realSpaceOrder + 1; j++)
                {
                    // The RealEllipse constructor centres each vertex at the canvas centre plus
                    // i·a1 + j·a2 and sets its tooltip.
                    var ellipse = new RealEllipse(realCanvas, i, j, a1, a2, Domain.A,
                        colorIn, colorOut, width, height, offX, offY, initialOutlineColor, initialOutlineThickness);
                    realCanvas.Children.Add(ellipse);
                }
            }
        }


        /// <summary>
        /// Add a lattice of substrate reciprocal spots to a given canvas.
        /// </summary>
        /// <param name="reciprocalCanvas">The canvas on which the lattice will be incorporated.</param>
        public static void AddSubstrateSpots(
            this Canvas reciprocalCanvas,
            int reciprocalSpaceOrder,
            Vector b1s, Vector b2s,
            Domain domain,
            Color spotColor, double width, double height)
        {
            // Unlike the real-space methods, the domain comes from the caller. Spots from calls
            // with different domains sit together on one canvas and are told apart by the
            // domain-filtered queries.
            for (int i = -reciprocalSpaceOrder; i < reciprocalSpaceOrder + 1; i++)
            {
                for (int j = -reciprocalSpaceOrder; j < reciprocalSpaceOrder + 1; j++)
                {
                    var ellipse = new ReciprocalSubstrate(reciprocalCanvas, i, j, b1s, b2s, domain,
                        spotColor, width, height);
                    reciprocalCanvas.Children.Add(ellipse);
                }
            }
        }

        /// <summary>
        /// Add a lattice of reciprocal spots to a given canvas.
        /// </summary>
        /// <param name="reciprocalCanvas">The canvas on which the lattice will be incorporated.</param>
        public static void AddReciprocalEllipsesSquare(
            this Canvas reciprocalCanvas,
            int reciprocalSpaceOrder,
            Vector b1, Vector b2,
            Domain domain,
            Color spotColor, double width, double height)
        {
            // Same (2n+1)² loop, creating square-lattice spots for the given domain.
            for (int i = -reciprocalSpaceOrder; i < reciprocalSpaceOrder + 1; i++)
            {
                for (int j = -reciprocalSpaceOrder; j < reciprocalSpaceOrder + 1; j++)
                {
                    var ellipse = new ReciprocalEllipseSquare(reciprocalCanvas, i, j, b1, b2, domain,
                        spotColor, width, height);
                    reciprocalCanvas.Children.Add(ellipse);
                }
            }
        }

        /// <summary>
        /// Add a lattice of reciprocal spots to a given canvas.
        /// </summary>
        /// <param name="reciprocalCanvas">The canvas on which the lattice will be incorporated.</param>
        public static void AddReciprocalEllipsesHex(
            this Canvas reciprocalCanvas,
            int reciprocalSpaceOrder,
            Vector b1, Vector b2,
            Domain domain,
            Color spotColor, double width, double height)
        {
            // Same loop, creating hex-lattice spots, which the Hex queries select.
            for (int i = -reciprocalSpaceOrder; i < reciprocalSpaceOrder + 1; i++)
            {
                for (int j = -reciprocalSpaceOrder; j < reciprocalSpaceOrder + 1; j++)
                {
                    var ellipse = new ReciprocalEllipseHex(reciprocalCanvas, i, j, b1, b2, domain,
                        spotColor, width, height);
                    reciprocalCanvas.Children.Add(ellipse);
                }
            }
        }

        /// <summary>
        /// Draws two families of 2n+1 hidden lines each, 2(2n+1) lines in all. The first family
        /// runs along a2s from -n·a2s to n·a2s, each line shifted by -i·a1s; the second swaps the
        /// two vectors. The lines therefore cross at the points k·a1s + m·a2s with |k|, |m| ≤ n.
        /// </summary>
        public static void AddSubstrateGrid(
            this Canvas realCanvas,
            int realSpaceOrder,
            Vector a1s, Vector a2s,
            Color gridSubstrateColor, double gridSubstrateThickness)
        {
            // Uses the same centre that RealEllipse uses for vertices, so the grid crossings fall
            // on the drawn vertices.
            var xOffset = realCanvas.Width / 2;
            var yOffset = realCanvas.Height / 2;
            for (int i = -realSpaceOrder; i < realSpaceOrder + 1; i++)
            {
                // Example: n = 1, a1s = (10, 0), a2s = (0, 10), a 200×200 canvas and i = -1. The
                // start (10, -10) and stop (10, 10) map to (110, 90) and (110, 110).
                var line1Start = -a2s * realSpaceOrder - i * a1s;
                var line1Stop = a2s * realSpaceOrder - i * a1s;
                // The Tag string is the only link to the Update, Show and Hide grid methods, which
                // compare it exactly. Lines start Hidden until ShowSubstrateGrid runs.
                var line = new Line()
                {
                    StrokeThickness = gridSubstrateThickness,
                    Stroke = new SolidColorBrush(gridSubstrateColor),
                    X1 = line1Start.X + xOffset,
                    Y1 = line1Start.Y + yOffset,
                    X2 = line1Stop.X + xOffset,
                    Y2 = line1Stop.Y + yOffset,
                    Tag = "Substrate grid",
                    Visibility = Visibility.Hidden
                };
                realCanvas.Children.Add(line);
            }
            for (int i = -realSpaceOrder; i < realSpaceOrder + 1; i++)
            {
                // Second family: each line runs along a1s and is shifted by -i·a2s.
                var line2Start = -a1s * realSpaceOrder - i * a2s;
                var line2Stop = a1s * realSpaceOrder - i * a2s;
                var line = new Line()
                {
                    StrokeThickness = gridSubstrateThickness,
                    Stroke = new SolidColorBrush(gridSubstrateColor),
                    X1 = line2Start.X + xOffset,
                    Y1 = line2Start.Y + yOffset,
                    X2 = line2Stop.X + xOffset,
                    Y2 = line2Stop.Y + yOffset,
                    Tag = "Substrate grid",
                    Visibility = Visibility.Hidden
                };
                realCanvas.Children.Add(line);
            }
        }

        /// <summary>
        /// Same construction as AddSubstrateGrid, using the superlattice vectors and the
        /// "Superlattice grid" tag.
        /// </summary>
        public static void AddSuperlatticeGrid(
            this Canvas realCanvas,
            int realSuperlatticeOrder,
            Vector a1, Vector a2,
            Color gridSuperlatticeColor, double gridSuperlatticeThickness)
        {
            var xOffset = realCanvas.Width / 2;
            var yOffset = realCanvas.Height / 2;
            for (int i = -realSuperlatticeOrder; i < realSuperlatticeOrder + 1; i++)
            {
                var line1Start = -a2 * realSuperlatticeOrder - i * a1;
                var line1Stop = a2 * realSuperlatticeOrder - i * a1;
                var line = new Line()
                {
                    StrokeThickness = gridSuperlatticeThickness,
                    Stroke = new SolidColorBrush(gridSuperlatticeColor),
                    X1 = line1Start.X + xOffset,
                    Y1 = line1Start.Y + yOffset,
                    X2 = line1Stop.X + xOffset,
                    Y2 = line1Stop.Y + yOffset,
                    Tag = "Superlattice grid",
                    Visibility = Visibility.Hidden
                };
                realCanvas.Children.Add(line);
            }
            for (int i = -realSuperlatticeOrder; i < realSuperlatticeOrder + 1; i++)
            {
                var line2Start = -a1 * realSuperlatticeOrder - i * a2;
                var line2Stop = a1 * realSuperlatticeOrder - i * a2;
                var line = new Line()
                {
                    StrokeThickness = gridSuperlatticeThickness,
                    Stroke = new SolidColorBrush(gridSuperlatticeColor),
                    X1 = line2Start.X + xOffset,
                    Y1 = line2Start.Y + yOffset,
                    X2 = line2Stop.X + xOffset,
                    Y2 = line2Stop.Y + yOffset,
                    Tag = "Superlattice grid",
                    Visibility = Visibility.Hidden
                };
                realCanvas.Children.Add(line);
            }
        }

        public static void UpdateSubstrateGridColor(this Canvas realCanvas, Color newColor)
        {
            // ToList takes a snapshot of the lines before filtering. Every Line on the canvas must
            // have a non-null Tag, because Tag.ToString() on null throws NullReferenceException.
            var grids = realCanvas.Children.OfType<Line>().ToList().Where(l => l.Tag.ToString() == "Substrate grid");
            foreach (var grid in grids)
            {
                grid.Stroke = new SolidColorBrush(newColor);
            }
        }

        /// <summary>
        /// Same tag filter as the substrate version, matching "Superlattice grid".
        /// </summary>
        public static void UpdateSuperlatticeGridColor(this Canvas realCanvas, Color newColor)
        {
            var grids = realCanvas.Children.OfType<Line>().ToList().Where(l => l.Tag.ToString() == "Superlattice grid");
            foreach (var grid in grids)
            {
                grid.Stroke = new SolidColorBrush(newColor);
            }
        }

        /// <summary>
        /// Changes the width of substrate grid lines only; superlattice grid lines keep theirs.
        /// </summary>
        public static void UpdateSubstrateGridThickness(this Canvas realCanvas, double newThickness)
        {
            var grids = realCanvas.Children.OfType<Line>().ToList().Where(l => l.Tag.ToString() == "Substrate grid");
            foreach (var grid in grids)
            {
                grid.StrokeThickness = newThickness;
            }
        }

        public static void UpdateSuperlatticeGridThickness(this Canvas realCanvas, double newThickness)
        {
            var grids = realCanvas.Children.OfType<Line>().ToList().Where(l => l.Tag.ToString() == "Superlattice grid");
            foreach (var grid in grids)
            {
                grid.StrokeThickness = newThickness;
            }
        }

        /// <summary>
        /// Hidden is the same state the lines are created in, so this returns them to their initial
        /// look.
        /// </summary>
        public static void HideSubstrateGrid(this Canvas realCanvas)
        {
            var grids = realCanvas.Children.OfType<Line>().ToList().Where(l => l.Tag.ToString() == "Substrate grid");
            foreach (var grid in grids)
            {
                grid.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Makes the substrate grid lines visible; the superlattice grid is untouched.
        /// </summary>
        public static void ShowSubstrateGrid(this Canvas realCanvas)
        {
            var grids = realCanvas.Children.OfType<Line>().ToList().Where(l => l.Tag.ToString() == "Substrate grid");
            foreach (var grid in grids)
            {
                grid.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Hides superlattice grid lines only.
        /// </summary>
        public static void HideSuperlatticeGrid(this Canvas realCanvas)
        {
            var grids = realCanvas.Children.OfType<Line>().ToList().Where(l => l.Tag.ToString() == "Superlattice grid");
            foreach (var grid in grids)
            {
                grid.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Shows superlattice grid lines only.
        /// </summary>
        public static void ShowSuperlatticeGrid(this Canvas realCanvas)
        {
            var grids = realCanvas.Children.OfType<Line>().ToList().Where(l => l.Tag.ToString() == "Superlattice grid");
            foreach (var grid in grids)
            {
                grid.Visibility = Visibility.Visible;
            }
        }

    }
}

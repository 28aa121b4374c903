/*
 * Switches spots between Visibility.Visible and Visibility.Hidden. The single-group methods act on
 * the real superlattice spots or on one reciprocal domain. The HideAll methods apply a full set of
 * flags at once, and on the reciprocal canvas the superlattice flag overrides the domain flags.
 * Nothing is stored, so each call must carry the complete desired state.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ProLEED.Model
{
    static class HideSuperlattice
    {
        /// <summary>
        /// Applies one flag to every real superlattice spot and leaves substrate spots as they are.
        /// </summary>
        public static void HideReal(Canvas realCanvas, bool showDomain)
        {
            var realEllipses = realCanvas.GetRealEllipses();
            Visibility visible = VisibleOrHidden(showDomain);
            foreach (RealEllipse ellipse in realEllipses)
            {
                ellipse.Visibility = visible;
            }
        }

        /// <summary>
        /// This is declared as an extension method on Canvas, so it can also be called as
        /// reciprocalCanvas.HideSquare(domain, flag). Only the square-cell spots of the given
        /// domain change.
        /// </summary>
        public static void HideSquare(this Canvas reciprocalCanvas, Domain domain, bool showDomain)
        {
            var reciprocalEllipsesSquare = reciprocalCanvas.GetReciprocalEllipses(domain);
            Visibility visible = VisibleOrHidden(showDomain);
            foreach (ReciprocalEllipseSquare ellipse in reciprocalEllipsesSquare)
            {
                ellipse.Visibility = visible;
            }
        }

        /// <summary>
        /// This is the hexagonal counterpart of HideSquare for one domain, but the canvas is passed
        /// as an ordinary argument.
        /// </summary>
        public static void HideHex(Canvas reciprocalCanvas, Domain domain, bool showDomain)
        {
            var reciprocalEllipsesHex = reciprocalCanvas.GetReciprocalEllipsesHex(domain);
            Visibility visible = VisibleOrHidden(showDomain);
            foreach (ReciprocalEllipseHex ellipse in reciprocalEllipsesHex)
            {
                ellipse.Visibility = visible;
            }
        }

        /// <summary>
        /// Real spots always follow showSuperlattice. On the reciprocal canvas, a false
        /// superlattice flag hides every square-cell spot whatever the domain flags say, while a
        /// true one gives each of domains A to D its own flag. Example: showSuperlattice = true
        /// with showDomainB = false hides only the domain B spots.
        /// </summary>
        public static void HideAllSquare(Canvas realCanvas, Canvas reciprocalCanvas, bool showSuperlattice, bool showDomainA, bool showDomainB, bool showDomainC, bool showDomainD, bool showDomainE, bool showDomainF)
        {
            var visibleSuperlattice = VisibleOrHidden(showSuperlattice);
            var visibleDomainA = VisibleOrHidden(showDomainA);
            var visibleDomainB = VisibleOrHidden(showDomainB);
            var visibleDomainC = VisibleOrHidden(showDomainC);
            var visibleDomainD = VisibleOrHidden(showDomainD);
            var realEllipses = realCanvas.GetRealEllipses();
            var reciprocalEllipsesA = reciprocalCanvas.GetReciprocalEllipses(Domain.A);
            var reciprocalEllipsesB = reciprocalCanvas.GetReciprocalEllipses(Domain.B);
            var reciprocalEllipsesC = reciprocalCanvas.GetReciprocalEllipses(Domain.C);
            var reciprocalEllipsesD = reciprocalCanvas.GetReciprocalEllipses(Domain.D);

            foreach (RealEllipse ellipse in realEllipses)
            {
                ellipse.Visibility = visibleSuperlattice;
            }
            if (showSuperlattice == false)
            {
                // This takes every ReciprocalEllipseSquare child directly, so spots of all domains
                // are hidden. Showing them again needs a later call with showSuperlattice set to
                // true.
                foreach (ReciprocalEllipseSquare ellipse in reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>())
                {
                    ellipse.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                foreach (ReciprocalEllipseSquare ellipse in reciprocalEllipsesA)
                {
                    ellipse.Visibility = visibleDomainA;
                }
                foreach (ReciprocalEllipseSquare ellipse in reciprocalEllipsesB)
                {
                    ellipse.Visibility = visibleDomainB;
                }
                foreach (ReciprocalEllipseSquare ellipse in reciprocalEllipsesC)
                {
                    ellipse.Visibility = visibleDomainC;
                }
                foreach (ReciprocalEllipseSquare ellipse in reciprocalEllipsesD)
                {
                    ellipse.Visibility = visibleDomainD;
                }              
            }
        }

        /// <summary>
        /// Applies the same rules as HideAllSquare to hexagonal-cell spots. When the superlattice
        /// is shown, all six domains A to F follow their own flags.
        /// </summary>
        public static void HideAllHex(Canvas realCanvas, Canvas reciprocalCanvas, bool showSuperlattice, bool showDomainA, bool showDomainB, bool showDomainC, bool showDomainD, bool showDomainE, bool showDomainF)
        {
            var visibleSuperlattice = VisibleOrHidden(showSuperlattice);
            var visibleDomainA = VisibleOrHidden(showDomainA);
            var visibleDomainB = VisibleOrHidden(showDomainB);
            var visibleDomainC = VisibleOrHidden(showDomainC);
            var visibleDomainD = VisibleOrHidden(showDomainD);
            var visibleDomainE = VisibleOrHidden(showDomainE);
            var visibleDomainF = VisibleOrHidden(showDomainF);
            var realEllipses = realCanvas.GetRealEllipses();
            var reciprocalEllipsesA = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.A);
            var reciprocalEllipsesB = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.B);
            var reciprocalEllipsesC = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.C);
            var reciprocalEllipsesD = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.D);
            var reciprocalEllipsesE = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.E);
            var reciprocalEllipsesF = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.F);

            foreach (RealEllipse ellipse in realEllipses)
            {
                ellipse.Visibility = visibleSuperlattice;
            }
            if (showSuperlattice == false)
            {
                // Every hexagonal-cell spot is hidden here, whichever domain it belongs to.
                foreach (ReciprocalEllipseHex ellipse in reciprocalCanvas.Children.OfType<ReciprocalEllipseHex>())
                {
                    ellipse.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                foreach (ReciprocalEllipseHex ellipse in reciprocalEllipsesA)
                {
                    ellipse.Visibility = visibleDomainA;
                }
                foreach (ReciprocalEllipseHex ellipse in reciprocalEllipsesB)
                {
                    ellipse.Visibility = visibleDomainB;
                }
                foreach (ReciprocalEllipseHex ellipse in reciprocalEllipsesC)
                {
                    ellipse.Visibility = visibleDomainC;
                }
                foreach (ReciprocalEllipseHex ellipse in reciprocalEllipsesD)
                {
                    ellipse.Visibility = visibleDomainD;
                }
                foreach (ReciprocalEllipseHex ellipse in reciprocalEllipsesE)
                {
                    ellipse.Visibility = visibleDomainE;
                }
                foreach (ReciprocalEllipseHex ellipse in reciprocalEllipsesF)
                {
                    ellipse.Visibility = visibleDomainF;
                }
            }
        }

        /// <summary>
        /// Maps true to Visible and false to Hidden. Hidden keeps the element in layout, unlike
        /// Collapsed.
        /// </summary>
        private static Visibility VisibleOrHidden(bool trueForVisible)
        {
            if (trueForVisible) { return Visibility.Visible; }
            else { return Visibility.Hidden; }
        }
    }
}

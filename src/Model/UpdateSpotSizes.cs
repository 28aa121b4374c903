/*
 * Applies a new spot width and height to a set of spots on the reciprocal canvas that the selected
 * mode decides. Overloads for ReciprocalEllipseSquare, ReciprocalEllipseHex and
 * ReciprocalSubstrate each switch on a mode enum and hand off to a private helper, and each helper
 * sets Width and Height on every spot it collects. The type of the selected spot picks the
 * overload, so the square and hex lattices are resized separately.
 */
using System.Linq;
using System.Windows.Controls;

namespace ProLEED.Model
{
    internal static class UpdateSpotSizes
    {
        /// <summary>
        /// Any mode that is not listed leaves every size unchanged, because the switch has no
        /// default. Every mode except AllFixed reads selectedReciprocalEllipse, so it must be
        /// non-null.
        /// </summary>
        public static void UpdateSuperlattice(SpotSizes spotSizesMode, Canvas reciprocalCanvas, double width, double height, ReciprocalEllipseSquare selectedReciprocalEllipse)
        {
            switch (spotSizesMode)
            {
                case SpotSizes.AllFixed:
                    // Only ReciprocalEllipseSquare children are resized, so hex spots and
                    // substrate spots keep their sizes.
                    AllFixed(reciprocalCanvas, width, height);
                    break;

                case SpotSizes.DomainFixed:
                    // Uses the selected spot's domain to pick the spots that GetReciprocalEllipses
                    // returns.
                    DomainFixed(reciprocalCanvas, width, height, selectedReciprocalEllipse);
                    break;

                case SpotSizes.AllMirroredFixed:
                    // Resizes the spots that GetAllMirroredEllipses returns for the selected spot.
                    AllMirroredFixed(reciprocalCanvas, width, height, selectedReciprocalEllipse);
                    break;

                case SpotSizes.Individual:
                    // Resizes the spots that GetAllIndividualEllipses returns for the selected
                    // spot.
                    IndividualFixed(reciprocalCanvas, width, height, selectedReciprocalEllipse);
                    break;

                case SpotSizes.None:
                    // The canvas is passed through but not used: only the selected spot changes.
                    NoneFixed(reciprocalCanvas, width, height, selectedReciprocalEllipse);
                    break;
            }
        }

        // Set the size of all superlattice points the same
        private static void AllFixed(Canvas reciprocalCanvas, double width, double height)
        {
            foreach (var ellipse in reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>())
            {
                ellipse.Width = width;
                ellipse.Height = height;
            }
        }

        // Set the size of superlattice points in a domain the same
        private static void DomainFixed(Canvas reciprocalCanvas, double width, double height, ReciprocalEllipseSquare selectedReciprocalEllipse)
        {
            foreach (var ellipse in reciprocalCanvas.GetReciprocalEllipses(selectedReciprocalEllipse.SelectedDomain))
            {
                ellipse.Width = width;
                ellipse.Height = height;
            }
        }

        // Set the size of all mirrored superlattice points the same
        private static void AllMirroredFixed(Canvas reciprocalCanvas, double width, double height, ReciprocalEllipseSquare selectedReciprocalEllipse)
        {
            foreach (var ellipse in reciprocalCanvas.GetAllMirroredEllipses(selectedReciprocalEllipse))
            {
                ellipse.Width = width;
                ellipse.Height = height;
            }
        }

        private static void IndividualFixed(Canvas reciprocalCanvas, double width, double height, ReciprocalEllipseSquare selectedReciprocalEllipse)
        {
            foreach (var ellipse in reciprocalCanvas.GetAllIndividualEllipses(selectedReciprocalEllipse))
            {
                ellipse.Width = width;
                ellipse.Height = height;
            }
        }

        private static void NoneFixed(Canvas reciprocalCanvas, double width, double height, ReciprocalEllipseSquare selectedReciprocalEllipse)
        {
            selectedReciprocalEllipse.Width = width;
            selectedReciprocalEllipse.Height = height;
        }
        /// <summary>
        /// The three substrate modes mirror the superlattice ones. An unlisted mode changes
        /// nothing, and MirroredFixed and Individual need a non-null selectedReciprocalSubstrate.
        /// </summary>
        public static void UpdateSubstrate(SpotSizesSubstrate spotSizesSubstrateMode, Canvas reciprocalCanvas, double width, double height, ReciprocalSubstrate selectedReciprocalSubstrate)
        {
            switch (spotSizesSubstrateMode)
            {
                case SpotSizesSubstrate.AllFixed:
                    AllFixedSubstrate(reciprocalCanvas, width, height);
                    break;

                case SpotSizesSubstrate.MirroredFixed:
                    MirroredFixedSubstrate(reciprocalCanvas, width, height, selectedReciprocalSubstrate);
                    break;

                case SpotSizesSubstrate.Individual:
                    IndividualSubstrate(reciprocalCanvas, width, height, selectedReciprocalSubstrate);
                    break;
            }
        }

        // Set the size of all substrate points the same
        private static void AllFixedSubstrate(Canvas reciprocalCanvas, double width, double height)
        {
            // Resizes every ReciprocalSubstrate child, whatever its domain or lattice.
            foreach (var substratePoint in reciprocalCanvas.Children.OfType<ReciprocalSubstrate>())
            {
                substratePoint.Width = width;
                substratePoint.Height = height;
            }
        }

        // Set the size of mirrored substrate the same
        private static void MirroredFixedSubstrate(Canvas reciprocalCanvas, double width, double height, ReciprocalSubstrate selectedReciprocalSubstrate)
        {
            // Resizes the spots that GetMirroredSubstrateEllipses returns for the selected
            // substrate spot.
            foreach (var substratePoint in reciprocalCanvas.GetMirroredSubstrateEllipses(selectedReciprocalSubstrate))
            {
                substratePoint.Width = width;
                substratePoint.Height = height;
            }
        }

        private static void IndividualSubstrate(Canvas reciprocalCanvas, double width, double height, ReciprocalSubstrate selectedReciprocalSubstrate)
        {
            // Only the selected substrate spot changes; the canvas argument is not read.
            selectedReciprocalSubstrate.Width = width;
            selectedReciprocalSubstrate.Height = height;
        }
        /// <summary>
        /// The hex version of the square overload above; it runs the same modes through helpers
        /// typed on ReciprocalEllipseHex.
        /// </summary>
        public static void UpdateSuperlattice(SpotSizes spotSizesMode, Canvas reciprocalCanvas, double width, double height, ReciprocalEllipseHex selectedReciprocalEllipse)
        {
            switch (spotSizesMode)
            {
                case SpotSizes.AllFixed:
                    AllFixedHex(reciprocalCanvas, width, height);
                    break;

                case SpotSizes.DomainFixed:
                    DomainFixed(reciprocalCanvas, width, height, selectedReciprocalEllipse);
                    break;

                case SpotSizes.AllMirroredFixed:
                    AllMirroredFixed(reciprocalCanvas, width, height, selectedReciprocalEllipse);
                    break;

                case SpotSizes.Individual:
                    IndividualFixed(reciprocalCanvas, width, height, selectedReciprocalEllipse);
                    break;

                case SpotSizes.None:
                    NoneFixed(reciprocalCanvas, width, height, selectedReciprocalEllipse);
                    break;
            }
        }

        // Set the size of all superlattice points the same
        private static void AllFixedHex(Canvas reciprocalCanvas, double width, double height)
        {
            // Only ReciprocalEllipseHex children are resized, so square-lattice spots are left
            // alone.
            foreach (var ellipse in reciprocalCanvas.Children.OfType<ReciprocalEllipseHex>())
            {
                ellipse.Width = width;
                ellipse.Height = height;
            }
        }

        // Set the size of superlattice points in a domain the same
        private static void DomainFixed(Canvas reciprocalCanvas, double width, double height, ReciprocalEllipseHex selectedReciprocalEllipse)
        {
            // Unlike the square path, this uses GetReciprocalEllipsesHex, which is keyed on the
            // selected hex spot's domain.
            foreach (var ellipse in reciprocalCanvas.GetReciprocalEllipsesHex(selectedReciprocalEllipse.SelectedDomain))
            {
                ellipse.Width = width;
                ellipse.Height = height;
            }
        }

        // Set the size of all mirrored superlattice points the same
        private static void AllMirroredFixed(Canvas reciprocalCanvas, double width, double height, ReciprocalEllipseHex selectedReciprocalEllipse)
        {
            foreach (var ellipse in reciprocalCanvas.GetAllMirroredEllipses(selectedReciprocalEllipse))
            {
                ellipse.Width = width;
                ellipse.Height = height;
            }
        }

        private static void IndividualFixed(Canvas reciprocalCanvas, double width, double height, ReciprocalEllipseHex selectedReciprocalEllipse)
        {
            foreach (var ellipse in reciprocalCanvas.GetAllIndividualEllipses(selectedReciprocalEllipse))
            {
                ellipse.Width = width;
                ellipse.Height = height;
            }
        }

        private static void NoneFixed(Canvas reciprocalCanvas, double width, double height, ReciprocalEllipseHex selectedReciprocalEllipse)
        {
            // Only the selected hex spot takes the new size.
            selectedReciprocalEllipse.Width = width;
            selectedReciprocalEllipse.Height = height;
        }
    }
}

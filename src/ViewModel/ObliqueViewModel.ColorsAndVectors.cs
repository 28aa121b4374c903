/*
 * Keeps an oblique lattice's real-space and reciprocal-space drawings in step with its vectors and
 * with the colors the user picks. Each color property stores its value and repaints the matching
 * canvas, arrows, labels, grid or scale bar with a new SolidColorBrush. Each vector setter stores
 * its input and recomputes the partner pair in the other space straight into backing fields. It
 * then recomputes the M-matrix entries from all four real vectors, redraws unit cells, arrows,
 * points and grids, and raises change notices by hand for every field it wrote. The length
 * assignments at the end of each vector setter run last, because the substrate length setters
 * recompute the substrate angles from the current A1s and A2s.
 */
using Microsoft.Win32;
using ProLEED.Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;
using Brushes = System.Windows.Media.Brushes;
using MessageBox = System.Windows.MessageBox;

namespace ProLEED.ViewModel
{
    /// <summary>
    /// ViewModel that contains logic attached to the ObliqueView.xaml.
    /// </summary>
    partial class ObliqueViewModel : ViewModelBase
    {
        #region Setters for Colors with backfeeding for colors

        /// <summary>
        /// Setter for the superlattice arrow's label color.
        /// </summary>
        public Color ArrowRecSuperlatticeLabelColor
        {
            get { return arrowRecSuperlatticeLabelColor; }
            set
            {
                arrowRecSuperlatticeLabelColor = value;
                // Both superlattice reciprocal labels, s1 and s2, take this one color. A separate
                // SolidColorBrush is built for each label from the stored value.
                s1ArrowRecLabel.Foreground = new SolidColorBrush(ArrowRecSuperlatticeLabelColor);
                s2ArrowRecLabel.Foreground = new SolidColorBrush(ArrowRecSuperlatticeLabelColor);
                // The string must match the property name exactly, since bindings listen for
                // change notices by that name.
                OnPropertyChanged("ArrowRecSuperlatticeLabelColor");
            }
        }

        /// <summary>
        /// Setter for the substrate arrow A1s's color.
        /// </summary>
        public Color ArrowA1sColor
        {
            get { return arrowA1sColor; }
            set
            {
                arrowA1sColor = value;
                // Setting this one color repaints the A2s arrow as well, so the two substrate
                // real-space arrows always stay the same color.
                realA1sArrow.Stroke = new SolidColorBrush(arrowA1sColor);
                realA2sArrow.Stroke = new SolidColorBrush(arrowA1sColor);
                OnPropertyChanged("ArrowA1sColor");
            }
        }

        /// <summary>
        /// Setter for the superlattice A1 arrow's color.
        /// </summary>
        public Color ArrowA1Color
        {
            get { return arrowA1Color; }
            set
            {
                arrowA1Color = value;
                // The A2 arrow follows the A1 color too, so both superlattice real-space arrows
                // change together.
                realA1Arrow.Stroke = new SolidColorBrush(arrowA1Color);
                realA2Arrow.Stroke = new SolidColorBrush(arrowA1Color);
                OnPropertyChanged("ArrowA1Color");
            }
        }

        /// <summary>
        /// Setter for the reciprocal B1s arrow's color.
        /// </summary>
        public Color ArrowB1sColor
        {
            get { return arrowB1sColor; }
            set
            {
                arrowB1sColor = value;
                // The B2s reciprocal arrow shares this color with B1s.
                reciprocalB1sArrow.Stroke = new SolidColorBrush(arrowB1sColor);
                reciprocalB2sArrow.Stroke = new SolidColorBrush(arrowB1sColor);
                OnPropertyChanged("ArrowB1sColor");
            }
        }

        /// <summary>
        /// Setter for the superlattice B1 arrow in reciprocal space in domain A's color.
        /// </summary>
        public Color ArrowB1ColorA
        {
            get { return arrowB1ColorA; }
            set
            {
                arrowB1ColorA = value;
                // Each of the four domains A to D has its own color property. This one repaints
                // only domain A's pair of reciprocal superlattice arrows.
                reciprocalB1ArrowA.Stroke = new SolidColorBrush(arrowB1ColorA);
                reciprocalB2ArrowA.Stroke = new SolidColorBrush(arrowB1ColorA);
                OnPropertyChanged("ArrowB1ColorA");
            }
        }

        /// <summary>
        /// Setter for the superlattice B1 arrow in reciprocal space in domain B's color.
        /// </summary>
        public Color ArrowB1ColorB
        {
            get { return arrowB1ColorB; }
            set
            {
                arrowB1ColorB = value;
                // Domain B's B1 and B2 arrows, independent of the other domains' colors.
                reciprocalB1ArrowB.Stroke = new SolidColorBrush(arrowB1ColorB);
                reciprocalB2ArrowB.Stroke = new SolidColorBrush(arrowB1ColorB);
                OnPropertyChanged("ArrowB1ColorB");
            }
        }

        /// <summary>
        /// Setter for the superlattice B1 arrow in reciprocal space in domain C's color.
        /// </summary>
        public Color ArrowB1ColorC
        {
            get { return arrowB1ColorC; }
            set
            {
                arrowB1ColorC = value;
                // Domain C's pair of reciprocal arrows.
                reciprocalB1ArrowC.Stroke = new SolidColorBrush(arrowB1ColorC);
                reciprocalB2ArrowC.Stroke = new SolidColorBrush(arrowB1ColorC);
                OnPropertyChanged("ArrowB1ColorC");
            }
        }

        /// <summary>
        /// Setter for the superlattice B1 arrow in reciprocal space in domain D's color.
        /// </summary>
        public Color ArrowB1ColorD
        {
            get { return arrowB1ColorD; }
            set
            {
                arrowB1ColorD = value;
                // Domain D's pair of reciprocal arrows.
                reciprocalB1ArrowD.Stroke = new SolidColorBrush(arrowB1ColorD);
                reciprocalB2ArrowD.Stroke = new SolidColorBrush(arrowB1ColorD);
                OnPropertyChanged("ArrowB1ColorD");
            }
        }

        /// <summary>
        /// Setter for the canvas in real space's color.
        /// </summary>
        public Color RealCanvasColor
        {
            get { return realCanvasColor; }
            set
            {
                realCanvasColor = value;
                // The whole Background brush is replaced rather than the old brush being altered,
                // so the previous brush object keeps its color.
                realCanvas.Background = new SolidColorBrush(RealCanvasColor);
                OnPropertyChanged("RealCanvasColor");
            }
        }

        /// <summary>
        /// Setter for the canvas in reciprocal space's color.
        /// </summary>
        public Color ReciprocalCanvasColor
        {
            get { return reciprocalCanvasColor; }
            set
            {
                reciprocalCanvasColor = value;
                // Same replacement, applied to the reciprocal-space canvas background.
                reciprocalCanvas.Background = new SolidColorBrush(ReciprocalCanvasColor);
                OnPropertyChanged("ReciprocalCanvasColor");
            }
        }

        /// <summary>
        /// Setter for the substrate grid's color.
        /// </summary>
        public Color GridSubstrateColor
        {
            get { return gridSubstrateColor; }
            set
            {
                gridSubstrateColor = value;
                // The grid lines are drawn on the real canvas, so the new color is passed to the
                // canvas's UpdateSubstrateGridColor.
                realCanvas.UpdateSubstrateGridColor(GridSubstrateColor);
                OnPropertyChanged("GridSubstrateColor");
            }
        }

        /// <summary>
        /// Setter for the superlattice grid's color.
        /// </summary>
        public Color GridSuperlatticeColor
        {
            get { return gridSuperlatticeColor; }
            set
            {
                gridSuperlatticeColor = value;
                // The superlattice grid is colored through the real canvas as well, separately
                // from the substrate grid.
                realCanvas.UpdateSuperlatticeGridColor(GridSuperlatticeColor);
                OnPropertyChanged("GridSuperlatticeColor");
            }
        }

        /// <summary>
        /// Setter for the scale bar's color in lattice mode.
        /// </summary>
        public Color ScaleBarLatticeColor
        {
            get { return scaleBarLatticeColor; }
            set
            {
                scaleBarLatticeColor = value;
                // The lattice-mode bar's line and its text label share this color. The
                // diffraction-mode bar has its own property below.
                latticeScaleBar.Stroke = new SolidColorBrush(ScaleBarLatticeColor);
                latticeScaleBarLabel.Foreground = new SolidColorBrush(ScaleBarLatticeColor);
                OnPropertyChanged("ScaleBarLatticeColor");
            }
        }

        /// <summary>
        /// Setter for the scale bar's color in diffraction mode.
        /// </summary>
        public Color ScaleBarDiffractionColor
        {
            get { return scaleBarDiffractionColor; }
            set
            {
                scaleBarDiffractionColor = value;
                // The diffraction-mode scale bar and its label are colored independently of the
                // lattice-mode bar.
                diffractionScaleBar.Stroke = new SolidColorBrush(ScaleBarDiffractionColor);
                diffractionScaleBarLabel.Foreground = new SolidColorBrush(ScaleBarDiffractionColor);
                OnPropertyChanged("ScaleBarDiffractionColor");
            }
        }
        #endregion

        #region Setters and Getters for A1s and A2s

        /// <summary>
        /// Setter and getter for the A1s of an oblique lattice.
        /// </summary>
        public System.Windows.Vector A1s
        {
            get { return a1s; }
            set
            {
                // The field is stored first because every later step reads A1s through the getter
                // and must see the new value.
                a1s = value;
                // The reciprocal substrate vectors are rebuilt from the new real pair and scaled
                // by 1e+07 before storing. Writing the b1s field instead of the B1s property keeps
                // the B1s setter from running, which would recompute a1s and a2s and redo all the
                // drawing.
                b1s = Calculations.GetReciprocalB1(A1s, A2s) * 1e+07;
                b2s = Calculations.GetReciprocalB2(A1s, A2s) * 1e+07;
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);
                // The real cell is redrawn from A1s and A2s, and the reciprocal cell from the
                // freshly derived B1s and B2s.
                RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
                // Only the A1s real arrow is redrawn because A2s has not changed. Both reciprocal
                // arrows move because B1s and B2s each depend on A1s.
                RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel,ArrowRealSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A, a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A, a2ArrowRecLabel, ArrowRecSubstrateFontSize);
                // b1s, b2s and m1 to m4 were written through their fields, so their own setters
                // never raised anything. These calls announce each of them. M1 to M4 come from
                // GetM over both substrate and superlattice vectors, so a substrate change alone
                // still changes them.
                OnPropertyChanged("A1s");
                OnPropertyChanged("B1s");
                OnPropertyChanged("B2s");
                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");
                // Point and grid positions are refreshed only after both real and reciprocal
                // substrate pairs are final, since the first call takes all four vectors.
                Calculations.UpdateSubstratePositions(realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);
                Calculations.UpdateSubstrateGridPositions(realCanvas, RealSubstrateOrder, A1s,A2s);
                // Assigning through the A1sLength property, not the field, also recomputes the
                // three substrate angles. It must stay after the vector update because that setter
                // reads A1s and A2s. Example: A1s = (2500, 0) gives A1sLength 2.5.
                A1sLength = A1s.Length / 1000;
                // Reciprocal lengths are divided by 10000 rather than 1000, so a B1s of length
                // 40000 shows as 4. A2sLength is not reassigned here because A2s did not change.
                B1sLength = B1s.Length / 10000;
                B2sLength = B2s.Length / 10000;
            }
        }

        /// <summary>
        /// Setter and getter for the A2s of an oblique lattice.
        /// </summary>
        public System.Windows.Vector A2s
        {
            get { return a2s; }
            set
            {
                // The same sequence as the A1s setter follows, with A2s as the changed input and
                // B1s and B2s derived from both real vectors.
                a2s = value;
                b1s = Calculations.GetReciprocalB1(A1s, A2s) * 1e+07;
                b2s = Calculations.GetReciprocalB2(A1s, A2s) * 1e+07;
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);
                RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
                // Only the A2s real arrow moves. The A1s arrow keeps its place while both
                // reciprocal arrows are redrawn.
                RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel,ArrowRealSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A, a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A, a2ArrowRecLabel, ArrowRecSubstrateFontSize);
                OnPropertyChanged("A2s");
                OnPropertyChanged("B1s");
                OnPropertyChanged("B2s");
                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");
                Calculations.UpdateSubstratePositions(realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);
                Calculations.UpdateSubstrateGridPositions(realCanvas, RealSubstrateOrder, A1s,A2s);
                // The A2sLength setter recomputes all three substrate angles, so A1sAngle is also
                // refreshed here even though A1s is unchanged.
                A2sLength = A2s.Length / 1000;
                B1sLength = B1s.Length / 10000;
                B2sLength = B2s.Length / 10000;
            }
        }

        #endregion
        #region Setters and Getters for B1s and B2s

        /// <summary>
        /// Setter and getter for the B1s of an oblique lattice.
        /// </summary>
        public System.Windows.Vector B1s
        {
            get { return b1s; }
            set
            {
                // This is the reverse direction: the reciprocal pair is the input and the real
                // substrate pair is derived from it.
                b1s = value;
                // GetRealA1 and GetRealA2 each take both reciprocal vectors, so changing one
                // reciprocal vector moves both real vectors. The results are scaled by 1e+07 and
                // written to the fields, so the A1s and A2s setters do not rerun.
                a1s = Calculations.GetRealA1(B1s, B2s) * 1e+07;
                a2s = Calculations.GetRealA2(B1s, B2s) * 1e+07;
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);
                RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
                // Both real arrows are redrawn because a1s and a2s were both recomputed.
                RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel,ArrowRealSubstrateFontSize);
                RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel,ArrowRealSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A, a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A, a2ArrowRecLabel, ArrowRecSubstrateFontSize);
                // Notices go out for the changed B1s and the derived A1s and A2s. B2s was neither
                // set nor recomputed, so it is not announced.
                OnPropertyChanged("B1s");
                OnPropertyChanged("A1s");
                OnPropertyChanged("A2s");
                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");
                Calculations.UpdateSubstratePositions(realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);
                Calculations.UpdateSubstrateGridPositions(realCanvas, RealSubstrateOrder, A1s,A2s);
                // Both real lengths are reassigned because both real vectors changed, and each
                // assignment refreshes the substrate angles. B2sLength is left as it was.
                A1sLength = A1s.Length / 1000;
                A2sLength = A2s.Length / 1000;
                B1sLength = B1s.Length / 10000;
            }
        }

        /// <summary>
        /// Setter and getter for the B2s of an oblique lattice.
        /// </summary>
        public System.Windows.Vector B2s
        {
            get { return b2s; }
            set
            {
                // This mirrors the B1s setter with B2s as the input. Both real substrate vectors
                // are again rebuilt from the two reciprocal vectors.
                b2s = value;
                a1s = Calculations.GetRealA1(B1s, B2s) * 1e+07;
                a2s = Calculations.GetRealA2(B1s, B2s) * 1e+07;
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);
                RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
                RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel,ArrowRealSubstrateFontSize);
                RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel,ArrowRealSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A, a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A, a2ArrowRecLabel, ArrowRecSubstrateFontSize);
                // Only B2s and the two derived real vectors are announced, along with the four M
                // entries.
                OnPropertyChanged("B2s");
                OnPropertyChanged("A1s");
                OnPropertyChanged("A2s");
                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");
                Calculations.UpdateSubstratePositions(realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);
                Calculations.UpdateSubstrateGridPositions(realCanvas, RealSubstrateOrder, A1s,A2s);
                A1sLength = A1s.Length / 1000;
                A2sLength = A2s.Length / 1000;
                // B1sLength is not reassigned because B1s is unchanged.
                B2sLength = B2s.Length / 10000;
            }
        }

        #endregion
        #region Setters and Getters for A1 and A2 and M-Matrix

        /// <summary>
        /// Setter and getter for the A1 of an oblique lattice.
        /// </summary>
        public System.Windows.Vector A1
        {
            get { return a1; }
            set
            {
                // This is the superlattice counterpart of the A1s setter. b1 and b2 are derived
                // from A1 and A2 with the same 1e+07 scaling. The substrate vectors are only read,
                // for the M-matrix.
                a1 = value;
                b1 = Calculations.GetReciprocalB1(A1, A2) * 1e+07;
                b2 = Calculations.GetReciprocalB2(A1, A2) * 1e+07;
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);
                RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);
                // The same B1 and B2 are passed to each of the four domain unit cells A to D, each
                // through its own Update method.
                ReciprocalSuperlatticeAUnitCell.Update(reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeBUnitCell.Update(reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeCUnitCell.Update(reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeDUnitCell.Update(reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel,ArrowRealSuperlatticeFontSize);
                // Only domain A's reciprocal arrows get labels and font sizes. The B, C and D
                // calls use the shorter form without a label or font size.
                ReciprocalArrow.Update(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowB, B1, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB2ArrowB, B2, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB1ArrowC, B1, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB2ArrowC, B2, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB1ArrowD, B1, reciprocalCanvas, Domain.D);
                ReciprocalArrow.Update(reciprocalB2ArrowD, B2, reciprocalCanvas, Domain.D);
                // As in the substrate setters, the derived b1, b2 and m fields were written
                // directly, so their notices are raised here.
                OnPropertyChanged("A1");
                OnPropertyChanged("B1");
                OnPropertyChanged("B2");
                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");
                // Positions use the new real and reciprocal superlattice pairs. The grid update
                // also takes RealSuperlatticeOrder.
                Calculations.UpdateSuperlatticePositionsSquare(realCanvas, reciprocalCanvas, A1, A2, B1, B2);
                Calculations.UpdateSuperlatticeGridPositions(realCanvas, RealSuperlatticeOrder, A1,A2);
                // A1's length is divided by 1000, the same scale as the substrate lengths, so a
                // length of 1500 shows as 1.5.
                A1Length = A1.Length / 1000;
                B1Length = B1.Length / 10000;
                B2Length = B2.Length / 10000;
            }
        }

        /// <summary>
        /// Setter and getter for the A2 of an oblique lattice.
        /// </summary>
        public System.Windows.Vector A2
        {
            get { return a2; }
            set
            {
                // The A2 input follows the same path as A1, and both reciprocal superlattice
                // vectors are recomputed.
                a2 = value;
                b1 = Calculations.GetReciprocalB1(A1, A2) * 1e+07;
                b2 = Calculations.GetReciprocalB2(A1, A2) * 1e+07;
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);
                RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);
                ReciprocalSuperlatticeAUnitCell.Update(reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeBUnitCell.Update(reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeCUnitCell.Update(reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeDUnitCell.Update(reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                // Only the A2 real arrow is redrawn. All eight reciprocal arrows move because B1
                // and B2 both changed.
                RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel,ArrowRealSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowB, B1, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB2ArrowB, B2, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB1ArrowC, B1, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB2ArrowC, B2, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB1ArrowD, B1, reciprocalCanvas, Domain.D);
                ReciprocalArrow.Update(reciprocalB2ArrowD, B2, reciprocalCanvas, Domain.D);
                OnPropertyChanged("A2");
                OnPropertyChanged("B1");
                OnPropertyChanged("B2");
                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");
                Calculations.UpdateSuperlatticePositionsSquare(realCanvas, reciprocalCanvas, A1, A2, B1, B2);
                Calculations.UpdateSuperlatticeGridPositions(realCanvas, RealSuperlatticeOrder, A1,A2);
                // A2Length is refreshed. A1Length stays as it was because A1 did not change.
                A2Length = A2.Length / 1000;
                B1Length = B1.Length / 10000;
                B2Length = B2.Length / 10000;
            }
        }

        /// <summary>
        /// Setter and getter for the B1 of an oblique lattice.
        /// </summary>
        public System.Windows.Vector B1
        {
            get { return b1; }
            set
            {
                // This is the reverse path for the superlattice: b1 is the input, and a1 and a2
                // are both rebuilt from B1 and B2 with 1e+07 scaling.
                b1 = value;
                a1 = Calculations.GetRealA1(B1, B2) * 1e+07;
                a2 = Calculations.GetRealA2(B1, B2) * 1e+07;
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);
                RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);
                ReciprocalSuperlatticeAUnitCell.Update(reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeBUnitCell.Update(reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeCUnitCell.Update(reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeDUnitCell.Update(reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                // Both superlattice real arrows are redrawn because both real vectors were
                // recomputed.
                RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel,ArrowRealSuperlatticeFontSize);
                RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel,ArrowRealSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowB, B1, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB2ArrowB, B2, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB1ArrowC, B1, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB2ArrowC, B2, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB1ArrowD, B1, reciprocalCanvas, Domain.D);
                ReciprocalArrow.Update(reciprocalB2ArrowD, B2, reciprocalCanvas, Domain.D);
                // B2 is neither set nor recomputed here, so it gets no notice.
                OnPropertyChanged("B1");
                OnPropertyChanged("A1");
                OnPropertyChanged("A2");
                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");
                Calculations.UpdateSuperlatticePositionsSquare(realCanvas, reciprocalCanvas, A1, A2, B1, B2);
                Calculations.UpdateSuperlatticeGridPositions(realCanvas, RealSuperlatticeOrder, A1,A2);
                // Both real superlattice lengths change. B2Length is not touched.
                A1Length = A1.Length / 1000;
                A2Length = A2.Length / 1000;
                B1Length = B1.Length / 10000;
            }
        }

        /// <summary>
        /// Setter and getter for the B2 of an oblique lattice.
        /// </summary>
        public System.Windows.Vector B2
        {
            get { return b2; }
            set
            {
                // This mirrors the B1 setter with B2 as the input.
                b2 = value;
                a1 = Calculations.GetRealA1(B1, B2) * 1e+07;
                a2 = Calculations.GetRealA2(B1, B2) * 1e+07;
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);
                RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);
                ReciprocalSuperlatticeAUnitCell.Update(reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeBUnitCell.Update(reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeCUnitCell.Update(reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeDUnitCell.Update(reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel,ArrowRealSuperlatticeFontSize);
                RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel,ArrowRealSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowB, B1, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB2ArrowB, B2, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB1ArrowC, B1, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB2ArrowC, B2, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB1ArrowD, B1, reciprocalCanvas, Domain.D);
                ReciprocalArrow.Update(reciprocalB2ArrowD, B2, reciprocalCanvas, Domain.D);
                // The notices cover the input B2 and the two derived real vectors.
                OnPropertyChanged("B2");
                OnPropertyChanged("A1");
                OnPropertyChanged("A2");
                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");
                Calculations.UpdateSuperlatticePositionsSquare(realCanvas, reciprocalCanvas, A1, A2, B1, B2);
                Calculations.UpdateSuperlatticeGridPositions(realCanvas, RealSuperlatticeOrder, A1,A2);
                // Both real lengths are refreshed. B1Length stays as it was.
                A1Length = A1.Length / 1000;
                A2Length = A2.Length / 1000;
                B2Length = B2.Length / 10000;
            }
        }

        /// <summary>
        /// Setter and getter for the upper left element of the M-Matrix of an oblique lattice.
        /// </summary>
        public double M1
        {
            get { return m1; }
            set
            {
                // Setting this only updates the field and raises its notice. No vector, drawing or
                // other M entry is recalculated, and the next vector change overwrites it through
                // GetM.
                m1 = value;
                OnPropertyChanged("M1");
            }
        }

        /// <summary>
        /// Setter and getter for the upper right element of the M-Matrix of an oblique lattice.
        /// </summary>
        public double M2
        {
            get { return m2; }
            set
            {
                // This only stores and notifies, like M1.
                m2 = value;
                OnPropertyChanged("M2");
            }
        }

        /// <summary>
        /// Setter and getter for the lower left element of the M-Matrix of an oblique lattice.
        /// </summary>
        public double M3
        {
            get { return m3; }
            set
            {
                // This only stores and notifies. Vector setters overwrite it with the GetM result.
                m3 = value;
                OnPropertyChanged("M3");
            }
        }

        /// <summary>
        /// Setter and getter for the lower right element of the M-Matrix of an oblique lattice.
        /// </summary>
        public double M4
        {
            get { return m4; }
            set
            {
                // This only stores and notifies. Vector setters overwrite it with the GetM result.
                m4 = value;
                OnPropertyChanged("M4");
            }
        }

        /// <summary>
        /// Setter and getter for the length of the A1s vector of an oblique lattice.
        /// </summary>
        public double A1sLength
        {
            get { return a1sLength; }
            set
            {
                // The length is stored as given. The angles below are computed from the A1s and
                // A2s vectors themselves, not from this value.
                a1sLength = value;
                // WPF's Vector.AngleBetween gives the signed angle in degrees from its first
                // argument to its second, so negating it gives the angle from the x-axis (1, 0) to
                // the vector. Example: A1s = (0, 1) gives AngleBetween -90, so A1sAngle is 90.
                A1sAngle = (-Vector.AngleBetween(A1s, new System.Windows.Vector(1, 0)));
                A2sAngle = (-Vector.AngleBetween(A2s, new System.Windows.Vector(1, 0)));
                // This is the angle from A1s to A2s. For A1s = (1, 0) and A2s = (0, 1) it is 90,
                // and swapping the two vectors would give -90.
                AsAngle = Vector.AngleBetween(A1s, A2s);
                OnPropertyChanged("A1sLength");
            }
        }

        /// <summary>
        /// Setter and getter for the length of the A2s vector of an oblique lattice.
        /// </summary>
        public double A2sLength
        {
            get { return a2sLength; }
            set
            {
                // This is the same angle refresh as in A1sLength, so assigning either substrate
                // length leaves all three substrate angles current.
                a2sLength = value;
                A1sAngle = (-Vector.AngleBetween(A1s, new System.Windows.Vector(1, 0)));
                A2sAngle = (-Vector.AngleBetween(A2s, new System.Windows.Vector(1, 0)));
                AsAngle = Vector.AngleBetween(A1s, A2s);
                OnPropertyChanged("A2sLength");
            }
        }


        /// <summary>
        /// Setter and getter for the angle between the A1s-vector and the x-axis of an oblique lattice.
        /// </summary>
        public double A1sAngle
        {
            get { return a1sAngle; }
            set
            {
                // This only stores and notifies. Setting the angle does not rotate A1s, and the
                // value is overwritten whenever either substrate length is assigned.
                a1sAngle = value;
                OnPropertyChanged("A1sAngle");
            }
        }
        #endregion
    }
}

/*
 * Keeps the substrate and superlattice lattice vectors consistent between real and reciprocal
 * space, and keeps the two canvases that draw them in step. Setting one vector of a real pair
 * recomputes the reciprocal pair, and setting a reciprocal vector recomputes the real pair. These
 * setters write the opposite pair's backing fields directly, so the other setters never run and
 * the two sides cannot call each other in a loop. Each setter then recomputes the four M values,
 * redraws unit cells, arrows, lattice points and grids, and raises change notifications. It
 * assigns the length properties last, and their setters refresh the angle properties from the new
 * vectors. The color properties push fresh brushes onto the shapes and labels they control.
 */
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using static ProLEED.Model.ExtensionMethods;
using static ProLEED.Model.Calculations;
using ProLEED.Model;

namespace ProLEED.ViewModel
{
    partial class SquareViewModel : ViewModelBase
    {
        // Properties - Substrate Binding
        public Vector A1s
        {
            get { return a1s; }
            // Substrate real vector A1s. There is no equality check, so assigning the same vector
            // again still recomputes everything, redraws and raises every notification.
            set
            {
                // The field is stored first because every call below reads the new value back
                // through the A1s getter.
                a1s = value;
                // The literal 10e6 equals 1e7, so each reciprocal vector from Calculations is
                // scaled by ten million before it is stored. Writing b1s and b2s rather than B1s
                // and B2s keeps the reciprocal setters from running and recomputing a1s and a2s in
                // return.
                b1s = Calculations.GetReciprocalB1(A1s, A2s) * 10e6;
                b2s = Calculations.GetReciprocalB2(A1s, A2s) * 10e6;
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);
                // The real unit cell uses both real vectors. The reciprocal cell is drawn from the
                // values just recomputed, so these calls must come after the b1s and b2s
                // assignments.
                RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
                // Only the A1s arrow is redrawn on the real canvas because A2s is unchanged. Both
                // reciprocal arrows follow because a change to either real vector moves both
                // reciprocal vectors.
                RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel, ArrowRealSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A, a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A, a2ArrowRecLabel, ArrowRecSubstrateFontSize);
                // Notifications for B1s, B2s and M1 to M4 are raised by hand here because their
                // backing fields were written directly and their own setters never ran.
                OnPropertyChanged("A1s");
                OnPropertyChanged("B1s");
                OnPropertyChanged("B2s");
                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");
                // Lattice point and grid positions are refreshed after the vectors and cells are
                // final. The grid uses RealSubstrateOrder, read at call time, to decide its
                // extent.
                Calculations.UpdateSubstratePositions(realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);
                Calculations.UpdateSubstrateGridPositions(realCanvas, RealSubstrateOrder, A1s, A2s);
                // The lengths go last because the A1sLength setter reads A1s and A2s to compute
                // angles. Real lengths are divided by 1000, so a vector of length 2500 shows as
                // 2.5. Reciprocal lengths are divided by 10000, so a reciprocal vector of length
                // 35000 shows as 3.5.
                A1sLength = A1s.Length / 1000;
                B1sLength = B1s.Length / 10000;
                B2sLength = B2s.Length / 10000;

            }
        }

        public Vector A2s
        {
            get { return a2s; }
            // Mirrors the A1s setter for the second real substrate vector. It redraws only the A2s
            // arrow and sets A2sLength in place of A1sLength; both setters refresh the same three
            // angles.
            set
            {
                a2s = value;
                b1s = Calculations.GetReciprocalB1(A1s, A2s) * 10e6;
                b2s = Calculations.GetReciprocalB2(A1s, A2s) * 10e6;
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);
                RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
                // A1s is unchanged here, so its real arrow is left as it was.
                RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel, ArrowRealSubstrateFontSize);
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
                Calculations.UpdateSubstrateGridPositions(realCanvas, RealSubstrateOrder, A1s, A2s);
                // The A2sLength setter recomputes A1sAngle, A2sAngle and AsAngle, so the angles
                // stay current even though A1sLength is not reassigned.
                A2sLength = A2s.Length / 1000;
                B1sLength = B1s.Length / 10000;
                B2sLength = B2s.Length / 10000;
            }
        }

        public Vector B1s
        {
            get { return b1s; }
            // Reciprocal-side entry point for the substrate. Here the real pair is derived from
            // B1s and B2s, the opposite direction to the A1s and A2s setters.
            set
            {
                b1s = value;
                // GetRealA1 and GetRealA2 both take the full reciprocal pair, so changing one
                // reciprocal vector changes both real vectors, and both are rescaled by 10e6. The
                // fields are written directly so the A1s and A2s setters do not fire and overwrite
                // b2s.
                a1s = Calculations.GetRealA1(B1s, B2s) * 10e6;
                a2s = Calculations.GetRealA2(B1s, B2s) * 10e6;
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);
                RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
                // Both real arrows are redrawn here, unlike in the real-space setters, because
                // both a1s and a2s were just recomputed.
                RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel, ArrowRealSubstrateFontSize);
                RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel, ArrowRealSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A, a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A, a2ArrowRecLabel, ArrowRecSubstrateFontSize);
                // A1s and A2s are announced alongside B1s because their fields changed without
                // passing through their setters.
                OnPropertyChanged("B1s");
                OnPropertyChanged("A1s");
                OnPropertyChanged("A2s");
                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");
                Calculations.UpdateSubstratePositions(realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);
                Calculations.UpdateSubstrateGridPositions(realCanvas, RealSubstrateOrder, A1s, A2s);
                // Both real lengths and B1sLength are refreshed. B2sLength is not assigned because
                // b2s did not change in this setter.
                A1sLength = A1s.Length / 1000;
                A2sLength = A2s.Length / 1000;
                B1sLength = B1s.Length / 10000;
            }
        }

        public Vector B2s
        {
            get { return b2s; }
            set
            {
                // Mirrors the B1s setter with B2s as the changed vector. B1sLength is left alone
                // and B2sLength is refreshed instead.
                b2s = value;
                a1s = Calculations.GetRealA1(B1s, B2s) * 10e6;
                a2s = Calculations.GetRealA2(B1s, B2s) * 10e6;
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);
                RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
                RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel, ArrowRealSubstrateFontSize);
                RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel, ArrowRealSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A, a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A, a2ArrowRecLabel, ArrowRecSubstrateFontSize);
                OnPropertyChanged("B2s");
                OnPropertyChanged("A1s");
                OnPropertyChanged("A2s");
                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");
                Calculations.UpdateSubstratePositions(realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);
                Calculations.UpdateSubstrateGridPositions(realCanvas, RealSubstrateOrder, A1s, A2s);
                A1sLength = A1s.Length / 1000;
                A2sLength = A2s.Length / 1000;
                // Only the reciprocal length that actually changed is reassigned.
                B2sLength = B2s.Length / 10000;
            }
        }

        // Properties - Superlattice Binding
        public Vector A1
        {
            get { return a1; }
            // Superlattice real vector A1. It follows the same pattern as the substrate setters
            // but draws the superlattice shapes. GetM still receives all four real vectors, so the
            // M values depend on both the substrate and the superlattice.
            set
            {
                a1 = value;
                // The same 10e6 scaling as on the substrate side, written to b1 and b2 so the B1
                // and B2 setters stay idle.
                b1 = Calculations.GetReciprocalB1(A1, A2) * 10e6;
                b2 = Calculations.GetReciprocalB2(A1, A2) * 10e6;
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);
                RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);
                // The four reciprocal superlattice unit cells, A to D, are all given the same B1
                // and B2. Each has its own shape and Update routine.
                ReciprocalSuperlatticeAUnitCell.Update(reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeBUnitCell.Update(reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeCUnitCell.Update(reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeDUnitCell.Update(reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel, ArrowRealSuperlatticeFontSize);
                // Only domain A arrows carry labels and label font sizes. The domain B, C and D
                // arrows use the shorter overload without a label.
                ReciprocalArrow.Update(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowB, B1, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB2ArrowB, B2, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB1ArrowC, B1, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB2ArrowC, B2, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB1ArrowD, B1, reciprocalCanvas, Domain.D);
                ReciprocalArrow.Update(reciprocalB2ArrowD, B2, reciprocalCanvas, Domain.D);
                OnPropertyChanged("A1");
                OnPropertyChanged("B1");
                OnPropertyChanged("B2");
                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");
                // Superlattice positions use the Square-specific routine, while the grid routine
                // is shared. Both run after the new vectors are stored.
                Calculations.UpdateSuperlatticePositionsSquare(realCanvas, reciprocalCanvas, A1, A2, B1, B2);
                Calculations.UpdateSuperlatticeGridPositions(realCanvas, RealSuperlatticeOrder, A1, A2);
                // These use the same divisors as the substrate: 1000 for real lengths and 10000
                // for reciprocal lengths.
                A1Length = A1.Length / 1000;
                B1Length = B1.Length / 10000;
                B2Length = B2.Length / 10000;
            }
        }

        public Vector A2
        {
            get { return a2; }
            set
            {
                a2 = value;
                // Mirrors the A1 setter for A2. Both reciprocal vectors are recomputed from the
                // full real pair.
                b1 = Calculations.GetReciprocalB1(A1, A2) * 10e6;
                b2 = Calculations.GetReciprocalB2(A1, A2) * 10e6;
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);
                RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);
                ReciprocalSuperlatticeAUnitCell.Update(reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeBUnitCell.Update(reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeCUnitCell.Update(reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeDUnitCell.Update(reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                // Only the A2 real arrow moves here. All eight reciprocal arrows, two for each
                // domain, are redrawn because B1 and B2 both changed.
                RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel, ArrowRealSuperlatticeFontSize);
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
                Calculations.UpdateSuperlatticeGridPositions(realCanvas, RealSuperlatticeOrder, A1, A2);
                A2Length = A2.Length / 1000;
                B1Length = B1.Length / 10000;
                B2Length = B2.Length / 10000;
            }
        }

        public Vector B1
        {
            get { return b1; }
            set
            {
                b1 = value;
                // Reciprocal-side entry for the superlattice. Both real vectors are rebuilt from
                // B1 and B2 and scaled by 10e6 into the fields, which bypasses the A1 and A2
                // setters.
                a1 = Calculations.GetRealA1(B1, B2) * 10e6;
                a2 = Calculations.GetRealA2(B1, B2) * 10e6;
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);
                RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);
                ReciprocalSuperlatticeAUnitCell.Update(reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeBUnitCell.Update(reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeCUnitCell.Update(reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeDUnitCell.Update(reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                // Both real superlattice arrows are redrawn because a1 and a2 were both
                // recomputed.
                RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel, ArrowRealSuperlatticeFontSize);
                RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel, ArrowRealSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowB, B1, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB2ArrowB, B2, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB1ArrowC, B1, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB2ArrowC, B2, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB1ArrowD, B1, reciprocalCanvas, Domain.D);
                ReciprocalArrow.Update(reciprocalB2ArrowD, B2, reciprocalCanvas, Domain.D);
                OnPropertyChanged("B1");
                OnPropertyChanged("A1");
                OnPropertyChanged("A2");
                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");
                // Positions and grid are updated from the recomputed real vectors and the new
                // reciprocal ones.
                Calculations.UpdateSuperlatticePositionsSquare(realCanvas, reciprocalCanvas, A1, A2, B1, B2);
                Calculations.UpdateSuperlatticeGridPositions(realCanvas, RealSuperlatticeOrder, A1, A2);
                // B2Length is not reassigned because b2 is unchanged in this setter.
                A1Length = A1.Length / 1000;
                A2Length = A2.Length / 1000;
                B1Length = B1.Length / 10000;
            }
        }

        public Vector B2
        {
            get { return b2; }
            set
            {
                b2 = value;
                // Mirrors the B1 setter with B2 as the changed vector.
                a1 = Calculations.GetRealA1(B1, B2) * 10e6;
                a2 = Calculations.GetRealA2(B1, B2) * 10e6;
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);
                RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);
                ReciprocalSuperlatticeAUnitCell.Update(reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeBUnitCell.Update(reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeCUnitCell.Update(reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeDUnitCell.Update(reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                // Both real arrows are redrawn, as in the B1 setter.
                RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel, ArrowRealSuperlatticeFontSize);
                RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel, ArrowRealSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowB, B1, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB2ArrowB, B2, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB1ArrowC, B1, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB2ArrowC, B2, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB1ArrowD, B1, reciprocalCanvas, Domain.D);
                ReciprocalArrow.Update(reciprocalB2ArrowD, B2, reciprocalCanvas, Domain.D);
                OnPropertyChanged("B2");
                OnPropertyChanged("A1");
                OnPropertyChanged("A2");
                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");
                Calculations.UpdateSuperlatticePositionsSquare(realCanvas, reciprocalCanvas, A1, A2, B1, B2);
                Calculations.UpdateSuperlatticeGridPositions(realCanvas, RealSuperlatticeOrder, A1, A2);
                // A1Length, A2Length and B2Length are refreshed. B1Length keeps its value because
                // b1 did not change.
                A1Length = A1.Length / 1000;
                A2Length = A2.Length / 1000;
                B2Length = B2.Length / 10000;
            }
        }

        // Properties - Other binding sources
        public double M1
        {
            get { return m1; }
            // The M setters only store and notify; they do not change any vector or redraw
            // anything. The vector setters assign m1 to m4 through their fields and raise these
            // notifications themselves.
            set
            {
                m1 = value;
                OnPropertyChanged("M1");
            }
        }

        public double M2
        {
            get { return m2; }
            set
            {
                m2 = value;
                OnPropertyChanged("M2");
            }
        }

        public double M3
        {
            get { return m3; }
            set
            {
                m3 = value;
                OnPropertyChanged("M3");
            }
        }

        public double M4
        {
            get { return m4; }
            set
            {
                m4 = value;
                OnPropertyChanged("M4");
            }
        }

        public double A1sLength
        {
            get => a1sLength;
            // Setting a real substrate length also recomputes all three substrate angles from the
            // current A1s and A2s. That is why the vector setters assign lengths only after the
            // vectors are stored.
            set {
                a1sLength = value;
                // Vector.AngleBetween returns signed degrees from its first argument to its
                // second, so negating it gives the direction of A1s measured from the x axis. For
                // A1s = (0, 1), AngleBetween gives -90 and A1sAngle becomes 90.
                A1sAngle = -Vector.AngleBetween(A1s, new Vector(1, 0));
                A2sAngle = -Vector.AngleBetween(A2s, new Vector(1, 0));
                // This is the signed angle from A1s to A2s. For A1s = (1, 0) and A2s = (0, 1) it
                // is 90, and swapping the vectors gives -90.
                AsAngle = Vector.AngleBetween(A1s, A2s);
                OnPropertyChanged("A1sLength");
            }
        }

        public double A2sLength
        {
            get => a2sLength;
            set
            {
                // This uses the same three angle computations as A1sLength, so assigning either
                // length leaves every angle current.
                a2sLength = value;
                A1sAngle = -Vector.AngleBetween(A1s, new Vector(1, 0));
                A2sAngle = -Vector.AngleBetween(A2s, new Vector(1, 0));
                AsAngle = Vector.AngleBetween(A1s, A2s);
                OnPropertyChanged("A2sLength");
            }
        }

        public double A1sAngle
        {
            get => a1sAngle;
            // Plain stored value with a notification. It is recomputed whenever A1sLength or
            // A2sLength is assigned, which overwrites any value set here directly.
            set
            {
                a1sAngle = value;
                OnPropertyChanged("A1sAngle");
            }
        }

        // Properties - Colors
        public Color ArrowRecSuperlatticeLabelColor
        {
            get { return arrowRecSuperlatticeLabelColor; }
            // One color drives both reciprocal superlattice labels, s1 and s2. Each label receives
            // its own new SolidColorBrush.
            set
            {
                arrowRecSuperlatticeLabelColor = value;
                s1ArrowRecLabel.Foreground = new SolidColorBrush(ArrowRecSuperlatticeLabelColor);
                s2ArrowRecLabel.Foreground = new SolidColorBrush(ArrowRecSuperlatticeLabelColor);
                OnPropertyChanged("ArrowRecSuperlatticeLabelColor");
            }
        }

        public Color ArrowA1sColor
        {
            get { return arrowA1sColor; }
            set
            {
                arrowA1sColor = value;
                // A single substrate color is shared by both real substrate arrows, A1s and A2s.
                realA1sArrow.Stroke = new SolidColorBrush(arrowA1sColor);
                realA2sArrow.Stroke = new SolidColorBrush(arrowA1sColor);
                OnPropertyChanged("ArrowA1sColor");
            }
        }

        public Color ArrowA1Color
        {
            get { return arrowA1Color; }
            set
            {
                arrowA1Color = value;
                // A single superlattice color is shared by both real superlattice arrows.
                realA1Arrow.Stroke = new SolidColorBrush(arrowA1Color);
                realA2Arrow.Stroke = new SolidColorBrush(arrowA1Color);
                OnPropertyChanged("ArrowA1Color");
            }
        }

        public Color ArrowB1sColor
        {
            get { return arrowB1sColor; }
            set
            {
                arrowB1sColor = value;
                // Both reciprocal substrate arrows use this one color.
                reciprocalB1sArrow.Stroke = new SolidColorBrush(arrowB1sColor);
                reciprocalB2sArrow.Stroke = new SolidColorBrush(arrowB1sColor);
                OnPropertyChanged("ArrowB1sColor");
            }
        }

        public Color ArrowB1ColorA
        {
            get { return arrowB1ColorA; }
            set
            {
                arrowB1ColorA = value;
                // Each domain has its own color for its pair of reciprocal arrows. This one covers
                // domain A, and the B, C and D properties below do the same for their domains.
                reciprocalB1ArrowA.Stroke = new SolidColorBrush(arrowB1ColorA);
                reciprocalB2ArrowA.Stroke = new SolidColorBrush(arrowB1ColorA);
                OnPropertyChanged("ArrowB1ColorA");
            }
        }

        public Color ArrowB1ColorB
        {
            get { return arrowB1ColorB; }
            set
            {
                arrowB1ColorB = value;
                // Domain B arrow pair.
                reciprocalB1ArrowB.Stroke = new SolidColorBrush(arrowB1ColorB);
                reciprocalB2ArrowB.Stroke = new SolidColorBrush(arrowB1ColorB);
                OnPropertyChanged("ArrowB1ColorB");
            }
        }

        public Color ArrowB1ColorC
        {
            get { return arrowB1ColorC; }
            set
            {
                arrowB1ColorC = value;
                // Domain C arrow pair.
                reciprocalB1ArrowC.Stroke = new SolidColorBrush(arrowB1ColorC);
                reciprocalB2ArrowC.Stroke = new SolidColorBrush(arrowB1ColorC);
                OnPropertyChanged("ArrowB1ColorC");
            }
        }

        public Color ArrowB1ColorD
        {
            get { return arrowB1ColorD; }
            set
            {
                arrowB1ColorD = value;
                // Domain D arrow pair.
                reciprocalB1ArrowD.Stroke = new SolidColorBrush(arrowB1ColorD);
                reciprocalB2ArrowD.Stroke = new SolidColorBrush(arrowB1ColorD);
                OnPropertyChanged("ArrowB1ColorD");
            }
        }

        public Color RealCanvasColor
        {
            get { return realCanvasColor; }
            set
            {
                realCanvasColor = value;
                // Replaces the canvas background brush immediately, with no binding involved.
                realCanvas.Background = new SolidColorBrush(RealCanvasColor);
                OnPropertyChanged("RealCanvasColor");
            }
        }

        public Color ReciprocalCanvasColor
        {
            get { return reciprocalCanvasColor; }
            set
            {
                reciprocalCanvasColor = value;
                reciprocalCanvas.Background = new SolidColorBrush(ReciprocalCanvasColor);
                OnPropertyChanged("ReciprocalCanvasColor");
            }
        }

        public Color GridSubstrateColor
        {
            get => gridSubstrateColor;
            set
            {
                gridSubstrateColor = value;
                // The color is handed to the realCanvas grid helper, which recolors the substrate
                // grid lines on that canvas.
                realCanvas.UpdateSubstrateGridColor(GridSubstrateColor);
                OnPropertyChanged("GridSubstrateColor");
            }

        }

        public Color GridSuperlatticeColor
        {
            get => gridSuperlatticeColor;
            set
            {
                gridSuperlatticeColor = value;
                // This is the superlattice counterpart of GridSubstrateColor and acts on the same
                // real canvas.
                realCanvas.UpdateSuperlatticeGridColor(GridSuperlatticeColor);
                OnPropertyChanged("GridSuperlatticeColor");
            }
        }

        public Color ScaleBarLatticeColor
        {
            get => scaleBarLatticeColor;
            set
            {
                scaleBarLatticeColor = value;
                // The bar's stroke and its label text share one color.
                latticeScaleBar.Stroke = new SolidColorBrush(ScaleBarLatticeColor);
                latticeScaleBarLabel.Foreground = new SolidColorBrush(ScaleBarLatticeColor);
                OnPropertyChanged("ScaleBarLatticeColor");
            }

        }

        public Color ScaleBarDiffractionColor
        {
            get => scaleBarDiffractionColor;
            set
            {
                scaleBarDiffractionColor = value;
                // This is the reciprocal-side scale bar, colored the same way as the lattice scale
                // bar.
                diffractionScaleBar.Stroke = new SolidColorBrush(ScaleBarDiffractionColor);
                diffractionScaleBarLabel.Foreground = new SolidColorBrush(ScaleBarDiffractionColor);
                OnPropertyChanged("ScaleBarDiffractionColor");
            }
        }
    }

}

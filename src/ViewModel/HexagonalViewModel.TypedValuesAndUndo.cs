/*
 * Applies values typed into text boxes to the lattice vectors, and runs undo and redo over
 * snapshots of those vectors. Each edit action parses the committed TextBox text with the
 * invariant culture and returns early on unreadable, degenerate or unchanged input. Otherwise it
 * rebuilds one vector or coefficient, then pushes a snapshot of A1s, A2s, A1 and A2 through the
 * top entry of undoStack, then refreshes the superlattice of the selected rectangle. Undo and redo
 * move snapshots between undoStack and redoStack and restore the four vectors from them. Since
 * each snapshot is taken after its change, the top of undoStack usually equals the current state.
 */
using ProLEED.Model;
using ProLEED.Model.Rectangles;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace ProLEED.ViewModel
{
    partial class HexagonalViewModel : ViewModelBase
    {
        #region Actions
        /// <summary>
        /// Sets the length of A2 from typed text. A2 is stored at 1000 times the typed value, and
        /// its direction is kept.
        /// </summary>
        private void UpdateA2LengthAction(Object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                double length;
                // The TryParse result is ignored. On failure the out value is 0, so the zero check
                // below also rejects unreadable text. The invariant culture means the decimal
                // separator is always a dot, whatever the user's locale.
                double.TryParse((e.OriginalSource as TextBox).Text, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out length);
                if (double.IsNaN(length))
                    return;

                // A zero length would collapse A2 to the zero vector, and every later rescale
                // divides by A2.Length.
                if (length == 0)
                    return;

                // Skips a value with at most two decimals that equals the shown rounded length.
                // Example: A2.Length 2884.7 gives 2.8847, which rounds to 2.88. Typing 2.88 gives
                // 288 % 1 == 0 and equal values, so A2 is neither snapped to 2880 nor recorded
                // again.
                if (((Math.Round(length * 100, 8) % 1) == 0) && (length == Math.Round(A2.Length / 1000, 2)))
                    return;

                // Scaling by the ratio keeps the direction. Example: A2 = (3000, 0) with length
                // 2.5 gives (3000 * 1000 * 2.5 / 3000, 0) = (2500, 0).
                A2 = new Vector(A2.X, A2.Y) * 1000 * length / A2.Length;

                // The snapshot is built after A2 is set, so it holds the new state. The count
                // returned by Insert is shown as UndoCount. The call relies on undoStack being
                // non-empty.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // Only one of the two casts can match the selected object. A selected real ellipse
                // refreshes the real rectangle's superlattice, and a selected reciprocal hex
                // ellipse refreshes the reciprocal one.
                RealEllipse realEllipse = SelectedObject as RealEllipse;
                if (realEllipse != null)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                ReciprocalEllipseHex reciprocalEllipseHex = SelectedObject as ReciprocalEllipseHex;
                if (reciprocalEllipseHex != null)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }

        /// <summary>
        /// Turns A1 to the typed angle in degrees and keeps its length.
        /// </summary>
        private void UpdateA1AngleAction(Object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                double angle;
                if (!double.TryParse((e.OriginalSource as TextBox).Text, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out angle) || double.IsNaN(angle))
                    return;

                // An angle equal to A2's would make A1 and A2 parallel, so the cell they span
                // would be degenerate.
                if (angle == A2Angle)
                    return;

                // Unlike the length checks, this tests for a whole number. A typed 30 is skipped
                // when A1Angle is 29.996, which rounds to 30. A typed 29.5 when A1Angle is already
                // 29.5 still rebuilds A1 and pushes a snapshot.
                if ((Math.Round(angle, 8) % 1 == 0) && angle == Math.Round(A1Angle, 2))
                    return;

                // Degrees are converted to radians. Example: |A1| = 2000 at 90 degrees gives
                // roughly (0, 2000).
                A1 = new Vector(A1.Length * Math.Cos((Math.PI / 180) * angle), A1.Length * Math.Sin((Math.PI / 180) * angle));

                // Records the rotated state so that undo can return to the angle before it.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                RealEllipse realEllipse = SelectedObject as RealEllipse;
                if (realEllipse != null)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                ReciprocalEllipseHex reciprocalEllipseHex = SelectedObject as ReciprocalEllipseHex;
                if (reciprocalEllipseHex != null)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }

        /// <summary>
        /// Turns A2 to the typed angle in degrees and keeps its length. This mirrors the A1 angle
        /// action, with the vectors swapped.
        /// </summary>
        private void UpdateA2AngleAction(Object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                double angle;
                if (!double.TryParse((e.OriginalSource as TextBox).Text, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out angle) || double.IsNaN(angle))
                    return;

                // Equal angles would make A2 parallel to A1.
                if (angle == A1Angle)
                    return;

                if ((Math.Round(angle, 8) % 1 == 0) && angle == Math.Round(A2Angle, 2))
                    return;

                // Only the direction changes. Example: |A2| = 1500 at 0 degrees gives (1500, 0).
                A2 = new Vector(A2.Length * Math.Cos((Math.PI / 180) * angle), A2.Length * Math.Sin((Math.PI / 180) * angle));

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                RealEllipse realEllipse = SelectedObject as RealEllipse;
                if (realEllipse != null)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                ReciprocalEllipseHex reciprocalEllipseHex = SelectedObject as ReciprocalEllipseHex;
                if (reciprocalEllipseHex != null)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }

        /// <summary>
        /// Sets the angle from A1 to A2. A2 is placed at A1Angle plus the typed value, and A1 is
        /// not touched.
        /// </summary>
        private void UpdateAAngleAction(Object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                double angle;
                // The TryParse result is ignored. Unreadable text leaves 0, which the zero check
                // rejects.
                double.TryParse((e.OriginalSource as TextBox).Text, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out angle);
                if (double.IsNaN(angle))
                    return;

                // Zero would lay A2 along A1, so the two vectors would span no cell.
                if (angle == 0)
                    return;

                // Skips a whole number that equals AAngle rounded to two places.
                if ((Math.Round(angle, 8) % 1 == 0) && (angle == Math.Round(AAngle, 2)))
                    return;

                // Example: A1Angle 30 with a typed 120 puts A2 at 150 degrees, with its old
                // length.
                A2 = new Vector(A2.Length * Math.Cos((Math.PI / 180) * (angle + A1Angle)), A2.Length * Math.Sin((Math.PI / 180) * (angle + A1Angle)));

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                RealEllipse realEllipse = SelectedObject as RealEllipse;
                if (realEllipse != null)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                ReciprocalEllipseHex reciprocalEllipseHex = SelectedObject as ReciprocalEllipseHex;
                if (reciprocalEllipseHex != null)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }

        /// <summary>
        /// Sets the length of B1. B vectors are stored at 10000 times the typed value and checked
        /// to three decimals, not two.
        /// </summary>
        private void UpdateB1LengthAction(Object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                double length;
                // A failed parse leaves 0, which the next check rejects.
                double.TryParse((e.OriginalSource as TextBox).Text, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out length);
                if (double.IsNaN(length))
                    return;

                if (length == 0)
                    return;

                // Example: B1.Length 4321.7 gives 0.43217, which rounds to 0.432. Typing 0.432
                // gives 432 % 1 == 0 and equal values, so the edit is skipped.
                if (((Math.Round(length * 1000, 8) % 1) == 0) && (length == Math.Round(B1.Length / 10000, 3)))
                    return;

                // Example: B1 = (5000, 0) with a typed 0.3 gives (3000, 0). The direction is kept.
                B1 = new Vector(B1.X, B1.Y) * 10000 * length / B1.Length;

                // As in every action here, the snapshot is pushed after the vector is set.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                RealEllipse realEllipse = SelectedObject as RealEllipse;
                if (realEllipse != null)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                ReciprocalEllipseHex reciprocalEllipseHex = SelectedObject as ReciprocalEllipseHex;
                if (reciprocalEllipseHex != null)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }

        /// <summary>
        /// Sets the length of B2 with the same 10000 scale and three-decimal check as B1.
        /// </summary>
        private void UpdateB2LengthAction(Object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                double length;
                double.TryParse((e.OriginalSource as TextBox).Text, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out length);
                if (double.IsNaN(length))
                    return;

                if (length == 0)
                    return;

                if (((Math.Round(length * 1000, 8) % 1) == 0) && (length == Math.Round(B2.Length / 10000, 3)))
                    return;

                // A zero B2.Length would divide by zero here. The earlier checks only reject zero
                // as the typed value.
                B2 = new Vector(B2.X, B2.Y) * 10000 * length / B2.Length;

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                RealEllipse realEllipse = SelectedObject as RealEllipse;
                if (realEllipse != null)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                ReciprocalEllipseHex reciprocalEllipseHex = SelectedObject as ReciprocalEllipseHex;
                if (reciprocalEllipseHex != null)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }

        /// <summary>
        /// Turns B1 to the typed angle in degrees and keeps its length.
        /// </summary>
        private void UpdateB1AngleAction(Object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                double angle;
                if (!double.TryParse((e.OriginalSource as TextBox).Text, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out angle) || double.IsNaN(angle))
                    return;

                // A B1 angle equal to B2Angle would make the two vectors parallel.
                if (angle == B2Angle)
                    return;

                if ((Math.Round(angle, 8) % 1 == 0) && angle == Math.Round(B1Angle, 2))
                    return;

                // Example: |B1| = 4000 at 60 degrees gives (2000, about 3464).
                B1 = new Vector(B1.Length * Math.Cos((Math.PI / 180) * angle), B1.Length * Math.Sin((Math.PI / 180) * angle));

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                RealEllipse realEllipse = SelectedObject as RealEllipse;
                if (realEllipse != null)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                ReciprocalEllipseHex reciprocalEllipseHex = SelectedObject as ReciprocalEllipseHex;
                if (reciprocalEllipseHex != null)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }

        /// <summary>
        /// Turns B2 to the typed angle in degrees, mirroring the B1 angle action.
        /// </summary>
        private void UpdateB2AngleAction(Object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                double angle;
                if (!double.TryParse((e.OriginalSource as TextBox).Text, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out angle) || double.IsNaN(angle))
                    return;

                // Rejects an angle equal to B1Angle, which would make B2 parallel to B1.
                if (angle == B1Angle)
                    return;

                if ((Math.Round(angle, 8) % 1 == 0) && angle == Math.Round(B2Angle, 2))
                    return;

                B2 = new Vector(B2.Length * Math.Cos((Math.PI / 180) * angle), B2.Length * Math.Sin((Math.PI / 180) * angle));

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                RealEllipse realEllipse = SelectedObject as RealEllipse;
                if (realEllipse != null)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                ReciprocalEllipseHex reciprocalEllipseHex = SelectedObject as ReciprocalEllipseHex;
                if (reciprocalEllipseHex != null)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }

        /// <summary>
        /// Sets the angle from B1 to B2. B2 is placed at B1Angle plus the typed value.
        /// </summary>
        private void UpdateBAngleAction(Object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                double angle;
                // Unreadable text leaves 0, which the zero check rejects along with a typed 0.
                double.TryParse((e.OriginalSource as TextBox).Text, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out angle);
                if (double.IsNaN(angle))
                    return;

                if (angle == 0)
                    return;

                if ((Math.Round(angle, 8) % 1 == 0) && (angle == Math.Round(BAngle, 2)))
                    return;

                // Example: B1Angle 0 with a typed 60 puts B2 at 60 degrees and keeps its length.
                B2 = new Vector(B2.Length * Math.Cos((Math.PI / 180) * (angle + B1Angle)), B2.Length * Math.Sin((Math.PI / 180) * (angle + B1Angle)));

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                RealEllipse realEllipse = SelectedObject as RealEllipse;
                if (realEllipse != null)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                ReciprocalEllipseHex reciprocalEllipseHex = SelectedObject as ReciprocalEllipseHex;
                if (reciprocalEllipseHex != null)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }

        /// <summary>
        /// Sets coefficient M1, then rebuilds A1 as a combination of A1s and A2s.
        /// </summary>
        private void UpdateM1Action(Object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                double m1;
                // Text that cannot be read is ignored. No zero check follows, so 0 is a valid entry.
                if (!double.TryParse((e.OriginalSource as TextBox).Text, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out m1) || double.IsNaN(m1))
                    return;

                // Skips a value with at most two decimals that equals M1 rounded to two places.
                // Example: M1 = 1.999 shows as 2, so typing 2 changes nothing.
                if (((Math.Round(m1 * 100, 8) % 1) == 0) && (m1 == Math.Round(M1, 2)))
                    return;

                // M1 is stored before A1 is rebuilt, so the combination uses the new value.
                M1 = m1;

                // Example: M1 = 2 and M2 = 1 give A1 = 2·A1s + A2s. The current M2 is used
                // unchanged.
                A1 = M1 * A1s + M2 * A2s;

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                RealEllipse realEllipse = SelectedObject as RealEllipse;
                if (realEllipse != null)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                ReciprocalEllipseHex reciprocalEllipseHex = SelectedObject as ReciprocalEllipseHex;
                if (reciprocalEllipseHex != null)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }

        /// <summary>
        /// Sets coefficient M2. Like M1, it feeds only A1.
        /// </summary>
        private void UpdateM2Action(Object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                double m2;
                if (!double.TryParse((e.OriginalSource as TextBox).Text, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out m2) || double.IsNaN(m2))
                    return;
                
                if (((Math.Round(m2 * 100, 8) % 1) == 0) && (m2 == Math.Round(M2, 2)))
                    return;

                M2 = m2;

                // Rebuilds A1 with the new M2 and the current M1, so A2 stays as it was.
                A1 = M1 * A1s + M2 * A2s;

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                RealEllipse realEllipse = SelectedObject as RealEllipse;
                if (realEllipse != null)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                ReciprocalEllipseHex reciprocalEllipseHex = SelectedObject as ReciprocalEllipseHex;
                if (reciprocalEllipseHex != null)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }

        /// <summary>
        /// Sets coefficient M3. M3 and M4 together define A2.
        /// </summary>
        private void UpdateM3Action(Object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                double m3;
                if (!double.TryParse((e.OriginalSource as TextBox).Text, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out m3) || double.IsNaN(m3))
                    return;

                if (((Math.Round(m3 * 100, 8) % 1) == 0) && (m3 == Math.Round(M3, 2)))
                    return;

                M3 = m3;

                // Example: M3 = -1 and M4 = 2 give A2 = -A1s + 2·A2s.
                A2 = M3 * A1s + M4 * A2s;

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                RealEllipse realEllipse = SelectedObject as RealEllipse;
                if (realEllipse != null)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                ReciprocalEllipseHex reciprocalEllipseHex = SelectedObject as ReciprocalEllipseHex;
                if (reciprocalEllipseHex != null)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }

        /// <summary>
        /// Sets coefficient M4, the A2s weight in A2.
        /// </summary>
        private void UpdateM4Action(Object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                double m4;
                if (!double.TryParse((e.OriginalSource as TextBox).Text, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out m4) || double.IsNaN(m4))
                    return;

                if (((Math.Round(m4 * 100, 8) % 1) == 0) && (m4 == Math.Round(M4, 2)))
                    return;

                M4 = m4;

                // Rebuilds A2 with the current M3 and the new M4.
                A2 = M3 * A1s + M4 * A2s;

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                RealEllipse realEllipse = SelectedObject as RealEllipse;
                if (realEllipse != null)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                ReciprocalEllipseHex reciprocalEllipseHex = SelectedObject as ReciprocalEllipseHex;
                if (reciprocalEllipseHex != null)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }

        /// <summary>
        /// Each substrate toggle sets the real and reciprocal flags together.
        /// </summary>
        private void ShowSubstrateUnitCellsAction(Object obj)
        {
            ShowRealSubstrateUnitCell = true;
            ShowReciprocalSubstrateUnitCell = true;
        }

        private void HideSubstrateUnitCellsAction(Object obj)
        {
            ShowRealSubstrateUnitCell = false;
            ShowReciprocalSubstrateUnitCell = false;
        }

        private void ShowSubstrateArrowsAction(Object obj)
        {
            ShowRealSubstrateArrows = true;
            ShowReciprocalSubstrateArrows = true;
        }

        private void HideSubstrateArrowsAction(Object obj)
        {
            ShowRealSubstrateArrows = false;
            ShowReciprocalSubstrateArrows = false;
        }

        /// <summary>
        /// Shows only the A set of reciprocal superlattice cells.
        /// </summary>
        private void ShowSuperlatticeUnitCellsAction(Object obj)
        {
            ShowRealSuperlatticeUnitCell = true;
            ShowReciprocalSuperlatticeAUnitCell = true;
        }

        /// <summary>
        /// Hiding clears all six reciprocal sets, A to F, along with the real cell.
        /// </summary>
        private void HideSuperlatticeUnitCellsAction(Object obj)
        {
            ShowRealSuperlatticeUnitCell = false;
            ShowReciprocalSuperlatticeAUnitCell = false;
            ShowReciprocalSuperlatticeBUnitCell = false;
            ShowReciprocalSuperlatticeCUnitCell = false;
            ShowReciprocalSuperlatticeDUnitCell = false;
            ShowReciprocalSuperlatticeEUnitCell = false;
            ShowReciprocalSuperlatticeFUnitCell = false;
        }

        /// <summary>
        /// Shows only the A set of reciprocal superlattice arrows.
        /// </summary>
        private void ShowSuperlatticeArrowsAction(Object obj)
        {
            ShowRealSuperlatticeArrows = true;
            ShowReciprocalSuperlatticeArrowsA = true;
        }

        /// <summary>
        /// Clears the real arrows and all six reciprocal arrow sets, A to F.
        /// </summary>
        private void HideSuperlatticeArrowsAction(Object obj)
        {
            ShowRealSuperlatticeArrows = false;
            ShowReciprocalSuperlatticeArrowsA = false;
            ShowReciprocalSuperlatticeArrowsB = false;
            ShowReciprocalSuperlatticeArrowsC = false;
            ShowReciprocalSuperlatticeArrowsD = false;
            ShowReciprocalSuperlatticeArrowsE = false;
            ShowReciprocalSuperlatticeArrowsF = false;
        }

        /// <summary>
        /// Steps one snapshot back. The bottom entry of undoStack is never popped, so it stays as
        /// the base state.
        /// </summary>
        private void UndoAction(Object obj)
        {
            if (undoStack.Count == 0)
                return;

            // The selection rectangles are hidden before the vectors are restored, not refreshed
            // as the edit actions do.
            RealSelectedRectangle.Hide(realSelectedRectangle);
            ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
            // The top snapshot matches the current state right after an edit, so restoring it
            // would change nothing. It is moved to redoStack first, so the entry below it is the
            // one that gets restored.
            if (undoStack.Count > 1 && undoStack.Peek().IsSame(new UndoVectorModel(A1s, A2s, A1, A2)))
            {
                redoStack.Push(undoStack.Pop());
                RedoCount = redoStack.Count;
            }
            // When only the base entry is left, its vectors are restored but the entry stays on
            // the stack.
            if (undoStack.Count == 1)
            {
                A1s = undoStack.Peek().A1sUndo;
                A2s = undoStack.Peek().A2sUndo;
                A1 = undoStack.Peek().A1Undo;
                A2 = undoStack.Peek().A2Undo;

                UndoCount = undoStack.Count;

                return;
            }

            UndoCount = undoStack.Count;
            // Trace: undoStack [S0, S1, S2] with S2 current. S2 moves to redo, S1 is popped and
            // restored, then S1 is pushed to redo, giving undo [S0] and redo [S2, S1].
            UndoVectorModel undo = undoStack.Pop();

            A1s = undo.A1sUndo;
            A2s = undo.A2sUndo;
            A1 = undo.A1Undo;
            A2 = undo.A2Undo;

            redoStack.Push(undo);
            RedoCount = redoStack.Count;
        }

        /// <summary>
        /// Steps one snapshot forward, the reverse of undo.
        /// </summary>
        private void RedoAction(Object obj)
        {
            if (redoStack.Count == 0)
                return;

            RealSelectedRectangle.Hide(realSelectedRectangle);
            ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
            // After an undo, the top of redoStack is the state just restored. It goes back to
            // undoStack so that the next entry is the one re-applied.
            if (redoStack.Count > 0 && redoStack.Peek().IsSame(new UndoVectorModel(A1s, A2s, A1, A2)))
            {
                undoStack.Push(redoStack.Pop());
                UndoCount = undoStack.Count;
            }

            // When the skipped entry was the last one, there is no further state to redo.
            if (redoStack.Count == 0)
            {
                RedoCount = redoStack.Count;
                return;
            }

            // Trace, continuing from undo: redo [S2, S1] with S1 current. S1 returns to undo, S2
            // is popped and restored, then S2 is pushed to undo, giving [S0, S1, S2].
            UndoVectorModel redo = redoStack.Pop();

            A1s = redo.A1sUndo;
            A2s = redo.A2sUndo;
            A1 = redo.A1Undo;
            A2 = redo.A2Undo;

            RedoCount = redoStack.Count;

            // The re-applied snapshot lands on undoStack, where it again matches the current state
            // for the next undo.
            undoStack.Push(redo);
            UndoCount = undoStack.Count;
        }

        #endregion
    }
}

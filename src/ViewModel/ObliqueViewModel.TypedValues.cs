/*
 * Handlers behind the oblique lattice view's commands: four show/hide pairs switch the substrate
 * and superlattice unit cell and arrow overlays, and the rest read a number from the TextBox that
 * raised the event and rebuild one of the vectors A1s, A2s, B1s, B2s, A1 or A2 from it. Each value
 * handler works in the same order: parse with the invariant culture, drop NaN or unreadable input,
 * return early when the text matches the shown value, set the vector, record an undo snapshot
 * through the top of undoStack, then update the selection rectangle if a matching object is
 * selected. Shown values for the A vectors are the stored ones divided by 1000. B lengths are
 * divided by 10000, and angles are in degrees.
 */
using ProLEED.Model;
using System;
using System.Windows;
using ProLEED.Model.Rectangles;
using System.Globalization;
using System.Windows.Controls;
using Microsoft.Win32;

namespace ProLEED.ViewModel
{
    internal partial class ObliqueViewModel : ViewModelBase
    {
        /// <summary>
        /// Turns on the substrate unit cell in both the real and reciprocal views; the hide action
        /// below clears the same two flags.
        /// </summary>
        private void ShowSubstrateUnitCellsAction(object obj)
        {
            ShowRealSubstrateUnitCell = true;
            ShowReciprocalSubstrateUnitCell = true;
        }

        /// <summary>
        /// Clears both substrate unit cell flags set by ShowSubstrateUnitCellsAction.
        /// </summary>
        private void HideSubstrateUnitCellsAction(object obj)
        {
            ShowRealSubstrateUnitCell = false;
            ShowReciprocalSubstrateUnitCell = false;
        }

        /// <summary>
        /// Turns on the substrate arrows in the real and the reciprocal view together.
        /// </summary>
        private void ShowSubstrateArrowsAction(object obj)
        {
            ShowRealSubstrateArrows = true;
            ShowReciprocalSubstrateArrows = true;
        }

        /// <summary>
        /// Clears the same two substrate arrow flags that ShowSubstrateArrowsAction sets.
        /// </summary>
        private void HideSubstrateArrowsAction(object obj)
        {
            ShowRealSubstrateArrows = false;
            ShowReciprocalSubstrateArrows = false;
        }

        /// <summary>
        /// Only the A reciprocal superlattice cell is turned on here, while the hide action clears
        /// A through D, so showing after hiding brings back just the A cell.
        /// </summary>
        private void ShowSuperlatticeUnitCellsAction(object obj)
        {
            ShowRealSuperlatticeUnitCell = true;
            ShowReciprocalSuperlatticeAUnitCell = true;
        }

        /// <summary>
        /// Clears the real superlattice cell and all four reciprocal variants A, B, C and D, not
        /// only the ones the show action sets.
        /// </summary>
        private void HideSuperlatticeUnitCellsAction(object obj)
        {
            ShowRealSuperlatticeUnitCell = false;
            ShowReciprocalSuperlatticeAUnitCell = false;
            ShowReciprocalSuperlatticeBUnitCell = false;
            ShowReciprocalSuperlatticeCUnitCell = false;
            ShowReciprocalSuperlatticeDUnitCell = false;
        }

        /// <summary>
        /// As with the unit cells, only the A reciprocal superlattice arrows are switched on; the
        /// B, C and D flags are left as they are.
        /// </summary>
        private void ShowSuperlatticeArrowsAction(object obj)
        {
            ShowRealSuperlatticeArrows = true;
            ShowReciprocalSuperlatticeArrowsA = true;
        }

        /// <summary>
        /// Clears the real superlattice arrows and all four reciprocal arrow flags A through D.
        /// </summary>
        private void HideSuperlatticeArrowsAction(object obj)
        {
            ShowRealSuperlatticeArrows = false;
            ShowReciprocalSuperlatticeArrowsA = false;
            ShowReciprocalSuperlatticeArrowsB = false;
            ShowReciprocalSuperlatticeArrowsC = false;
            ShowReciprocalSuperlatticeArrowsD = false;
        }

        /// <summary>
        /// Sets the X part of A1s from the typed text; the shown value is the stored X divided by
        /// 1000, so typing 2.5 stores 2500 and Y is kept.
        /// </summary>
        private void UpdateA1sXAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                // The text is parsed with the invariant culture, so "2.5" is read the same on
                // every system locale. Text that cannot be read is ignored.
                bool success = double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                // A failed parse or NaN leaves A1s untouched and records no undo step.
                if (!success || double.IsNaN(newValue)) { return; }
                // Skips the update when the text has at most two decimals and equals the current X
                // shown to two decimals, so retyping the shown value adds no undo entry: with X =
                // 2500, typing 2.5 gives 250 % 1 == 0 and 2.5 == 2.5, so nothing happens; 2.503
                // fails the first test and is stored as 2503.
                if ((Math.Round(newValue * 100, 8) % 1 == 0) && (newValue == Math.Round(A1s.X / 1000, 2))) { return; }
                A1s = new Vector(newValue * 1000, A1s.Y);
                // The snapshot is taken after A1s is set, so it holds all four A vectors in their
                // new state; Insert is called on the top entry of undoStack and its result becomes
                // UndoCount.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                // When a real substrate is selected, its selection rectangle is updated with the
                // changed vectors; the two checks are separate type tests on the same
                // SelectedObject, and any other selection is left alone.
                if (SelectedObject is RealSubstrate realSubstrate)
                {
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, realSubstrate);
                }
                // Same update for a substrate selected in the reciprocal view.
                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                }
            }
        }

        /// <summary>
        /// Same steps as UpdateA1sXAction for the Y part of A1s, with X carried over.
        /// </summary>
        private void UpdateA1sYAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                bool success = double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (!success || double.IsNaN(newValue)) { return; }
                if ((Math.Round(newValue * 100, 8) % 1 == 0) && (newValue == Math.Round(A1s.Y / 1000, 2))) { return; }
                A1s = new Vector(A1s.X, newValue * 1000);
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealSubstrate realSubstrate)
                {
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, realSubstrate);
                }
                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                }
            }
        }

        /// <summary>
        /// Same steps for the X part of A2s; the skip test compares against A2s.X divided by 1000.
        /// </summary>
        private void UpdateA2sXAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                bool success = double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (!success || double.IsNaN(newValue)) { return; }
                if ((Math.Round(newValue * 100, 8) % 1 == 0) && (newValue == Math.Round(A2s.X / 1000, 2))) { return; }
                A2s = new Vector(newValue * 1000, A2s.Y);
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealSubstrate realSubstrate)
                {
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, realSubstrate);
                }
                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                }
            }
        }

        /// <summary>
        /// Same steps for the Y part of A2s, with X carried over.
        /// </summary>
        private void UpdateA2sYAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                bool success = double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (!success || double.IsNaN(newValue)) { return; }
                if ((Math.Round(newValue * 100, 8) % 1 == 0) && (newValue == Math.Round(A2s.Y / 1000, 2))) { return; }
                A2s = new Vector(A2s.X, newValue * 1000);
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealSubstrate realSubstrate)
                {
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, realSubstrate);
                }
                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                }
            }
        }

        /// <summary>
        /// Sets the X part of the superlattice vector A1; unlike the substrate handlers it updates
        /// the selection only for a selected RealEllipse or ReciprocalEllipseSquare.
        /// </summary>
        private void UpdateA1XAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                // The parse result is not kept; when TryParse fails it sets newValue to 0, which
                // the zero test below turns away.
                double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (double.IsNaN(newValue)) { return; }
                // A typed 0 is refused as well, so this handler never sets A1.X to zero, while
                // UpdateA1YAction does accept 0 for Y.
                if (newValue == 0) { return; }
                if ((Math.Round(newValue * 100, 8) % 1 == 0) && (newValue == Math.Round(A1.X / 1000, 2))) { return; }
                A1 = new Vector(newValue * 1000, A1.Y);
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                // Superlattice edits update the selection through UpdateSuperlattice instead of
                // UpdateSubstrate.
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare reciprocalEllipse)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipse);
                }
            }
        }

        /// <summary>
        /// Same steps as UpdateA1XAction for the Y part of A1, but the parse result is checked and
        /// 0 is accepted.
        /// </summary>
        private void UpdateA1YAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                bool success = double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (!success || double.IsNaN(newValue)) { return; }
                if ((Math.Round(newValue * 100, 8) % 1 == 0) && (newValue == Math.Round(A1.Y / 1000, 2))) { return; }
                A1 = new Vector(A1.X, newValue * 1000);
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare reciprocalEllipse)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipse);
                }
            }
        }

        /// <summary>
        /// Sets the X part of A2 with the parse checked and 0 accepted, then updates a selected
        /// superlattice object.
        /// </summary>
        private void UpdateA2XAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                bool success = double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (!success || double.IsNaN(newValue)) { return; }
                if ((Math.Round(newValue * 100, 8) % 1 == 0) && (newValue == Math.Round(A2.X / 1000, 2))) { return; }
                A2 = new Vector(newValue * 1000, A2.Y);
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare reciprocalEllipse)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipse);
                }
            }
        }

        /// <summary>
        /// Sets the Y part of A2 in the same way, with X carried over.
        /// </summary>
        private void UpdateA2YAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                bool success = double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (!success || double.IsNaN(newValue)) { return; }
                if ((Math.Round(newValue * 100, 8) % 1 == 0) && (newValue == Math.Round(A2.Y / 1000, 2))) { return; }
                A2 = new Vector(A2.X, newValue * 1000);
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare reciprocalEllipse)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipse);
                }
            }
        }

        /// <summary>
        /// Rescales A1s to a new shown length while keeping its direction.
        /// </summary>
        private void UpdateA1sLengthAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                // The parse result is not kept; a failed parse leaves newValue at 0.
                double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (double.IsNaN(newValue)) { return; }
                // A length of 0 is refused, which also turns away unreadable text.
                if (newValue == 0) { return; }
                // The skip test compares against the current length divided by 1000, rounded to
                // two decimals.
                if ((Math.Round(newValue * 100, 8) % 1 == 0) && (newValue == Math.Round(A1s.Length / 1000, 2))) { return; }
                // Multiplying by the new stored length and dividing by the old keeps the
                // direction: A1s = (3000, 4000) has length 5000, and typing 2 gives (3000, 4000) *
                // 1000 * 2 / 5000 = (1200, 1600), length 2000.
                A1s = new Vector(A1s.X, A1s.Y) * 1000 * newValue / A1s.Length;
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealSubstrate realSubstrate)
                {
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, realSubstrate);
                }
                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                }
            }
        }

        /// <summary>
        /// Same rescaling for A2s, with the same zero and skip rules as UpdateA1sLengthAction.
        /// </summary>
        private void UpdateA2sLengthAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (double.IsNaN(newValue)) { return; }
                if (newValue == 0) { return; }
                if ((Math.Round(newValue * 100, 8) % 1 == 0) && (newValue == Math.Round(A2s.Length / 1000, 2))) { return; }
                // Direction is kept and only the length changes, as in the A1s example above.
                A2s = new Vector(A2s.X, A2s.Y) * 1000 * newValue / A2s.Length;
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealSubstrate realSubstrate)
                {
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, realSubstrate);
                }
                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                }
            }
        }

        /// <summary>
        /// Turns A1s to an absolute angle in degrees while keeping its length.
        /// </summary>
        private void UpdateA1sAngleAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                bool success = double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (!success || double.IsNaN(newValue)) { return; }
                // An angle exactly equal to A2sAngle is refused, so this handler never gives A1s
                // the angle A2sAngle currently holds.
                if (newValue == A2sAngle) { return; }
                // Here the skip test needs a whole number of degrees: typing 60 while A1sAngle
                // rounds to 60 does nothing, but 60.5 is applied even when A1sAngle is already
                // 60.5.
                if ((Math.Round(newValue, 8) % 1 == 0) && (newValue == Math.Round(A1sAngle, 2))) { return; }
                // Degrees become radians through π/180; with length 5000 and 90 degrees the new
                // A1s is about (0, 5000).
                A1s = new Vector(A1s.Length * Math.Cos(Math.PI / 180 * newValue), A1s.Length * Math.Sin(Math.PI / 180 * newValue));
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealSubstrate realSubstrate)
                {
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, realSubstrate);
                }
                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                }
            }
        }

        /// <summary>
        /// Turns A2s to an absolute angle, refusing the angle A1sAngle holds; the same whole-degree
        /// skip test applies.
        /// </summary>
        private void UpdateA2sAngleAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                bool success = double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (!success || double.IsNaN(newValue)) { return; }
                if (newValue == A1sAngle) { return; }
                if ((Math.Round(newValue, 8) % 1 == 0) && (newValue == Math.Round(A2sAngle, 2))) { return; }
                A2s = new Vector(A2s.Length * Math.Cos(Math.PI / 180 * newValue), A2s.Length * Math.Sin(Math.PI / 180 * newValue));
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealSubstrate realSubstrate)
                {
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, realSubstrate);
                }
                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                }
            }
        }

        /// <summary>
        /// Sets the angle from A1s to A2s: A2s is rotated to A1sAngle plus the typed value and
        /// keeps its length, while A1s is not changed.
        /// </summary>
        private void UpdateAsAngleAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                // The parse result is not kept; a failed parse leaves newValue at 0, which the
                // zero test rejects.
                double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (double.IsNaN(newValue)) { return; }
                // A relative angle of 0 is refused, so A2s is never placed at A1sAngle itself
                // through this handler.
                if (newValue == 0) { return; }
                if ((Math.Round(newValue, 8) % 1 == 0) && (newValue == Math.Round(AsAngle, 2))) { return; }
                // With A1sAngle = 30, a typed 60 and A2s of length 3000, A2s is set at 90 degrees,
                // about (0, 3000).
                A2s = new Vector(A2s.Length * Math.Cos(Math.PI / 180 * (newValue + A1sAngle)), A2s.Length * Math.Sin(Math.PI / 180 * (newValue + A1sAngle)));
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealSubstrate realSubstrate)
                {
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, realSubstrate);
                }
                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                }
            }
        }

        /// <summary>
        /// Rescales B1s, keeping its direction; B lengths are shown as the stored length divided by
        /// 10000 to three decimals, so typing 1.25 stores a vector of length 12500.
        /// </summary>
        private void UpdateB1sLengthAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                // NaN and 0 are both refused; 0 also covers text that did not parse.
                if (double.IsNaN(newValue)) { return; }
                if (newValue == 0) { return; }
                // Skip test on a three-decimal grid: with B1s of length 12500, typing 1.25 gives
                // 1250 % 1 == 0 and 1.25 == 1.25, so nothing changes; 1.2505 fails the grid test
                // and is applied.
                if ((Math.Round(newValue * 1000, 8) % 1 == 0) && (newValue == Math.Round(B1s.Length / 10000, 3))) { return; }
                // Same rescaling as for A1s, but with the factor 10000.
                B1s = new Vector(B1s.X, B1s.Y) * 10000 * newValue / B1s.Length;
                // The undo entry is recorded the same way as in the A handlers, with A1s, A2s, A1
                // and A2.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                // A B change updates a selected substrate, real or reciprocal, through
                // UpdateSubstrate.
                if (SelectedObject is RealSubstrate realSubstrate)
                {
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, realSubstrate);
                }
                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                }
            }
        }

        /// <summary>
        /// Same rescaling and three-decimal skip test for B2s.
        /// </summary>
        private void UpdateB2sLengthAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (double.IsNaN(newValue)) { return; }
                if (newValue == 0) { return; }
                if ((Math.Round(newValue * 1000, 8) % 1 == 0) && (newValue == Math.Round(B2s.Length / 10000, 3))) { return; }
                B2s = new Vector(B2s.X, B2s.Y) * 10000 * newValue / B2s.Length;
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealSubstrate realSubstrate)
                {
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, realSubstrate);
                }
                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                }
            }
        }

        /// <summary>
        /// Turns B1s to an absolute angle in degrees, keeping its length; the angle B2sAngle holds
        /// is refused.
        /// </summary>
        private void UpdateB1sAngleAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                bool success = double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (!success || double.IsNaN(newValue)) { return; }
                if (newValue == B2sAngle) { return; }
                // The skip test again needs a whole number and compares against B1sAngle rounded
                // to two decimals.
                if ((Math.Round(newValue, 8) % 1 == 0) && (newValue == Math.Round(B1sAngle, 2))) { return; }
                // With B1s of length 10000 and 0 degrees, the new B1s is (10000, 0).
                B1s = new Vector(B1s.Length * Math.Cos(Math.PI / 180 * newValue), B1s.Length * Math.Sin(Math.PI / 180 * newValue));
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealSubstrate realSubstrate)
                {
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, realSubstrate);
                }
                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                }
            }
        }

        /// <summary>
        /// Turns B2s to an absolute angle in degrees, refusing the angle B1sAngle holds.
        /// </summary>
        private void UpdateB2sAngleAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                bool success = double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (!success || double.IsNaN(newValue)) { return; }
                if (newValue == B1sAngle) { return; }
                if ((Math.Round(newValue, 8) % 1 == 0) && (newValue == Math.Round(B2sAngle, 2))) { return; }
                B2s = new Vector(B2s.Length * Math.Cos(Math.PI / 180 * newValue), B2s.Length * Math.Sin(Math.PI / 180 * newValue));
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealSubstrate realSubstrate)
                {
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, realSubstrate);
                }
                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                }
            }
        }

        /// <summary>
        /// Sets the angle from B1s to B2s by rotating B2s to B1sAngle plus the typed value; B1s is
        /// not changed.
        /// </summary>
        private void UpdateBsAngleAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (double.IsNaN(newValue)) { return; }
                // A relative angle of 0 is refused, and so is text that did not parse, since a
                // failed parse leaves 0.
                if (newValue == 0) { return; }
                if ((Math.Round(newValue, 8) % 1 == 0) && (newValue == Math.Round(BsAngle, 2))) { return; }
                // With B1sAngle = 0 and a typed 120, B2s keeps its length L and lands at 120
                // degrees, about (-0.5 L, 0.866 L).
                B2s = new Vector(B2s.Length * Math.Cos(Math.PI / 180 * (newValue + B1sAngle)), B2s.Length * Math.Sin(Math.PI / 180 * (newValue + B1sAngle)));
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealSubstrate realSubstrate)
                {
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, realSubstrate);
                }
                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                }
            }
        }

        /// <summary>
        /// Rescales the superlattice vector A1, keeping its direction, then updates a selected
        /// superlattice object.
        /// </summary>
        private void UpdateA1LengthAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (double.IsNaN(newValue)) { return; }
                // Zero and unparsed text are refused, as in the substrate length handlers.
                if (newValue == 0) { return; }
                if ((Math.Round(newValue * 100, 8) % 1 == 0) && (newValue == Math.Round(A1.Length / 1000, 2))) { return; }
                // A1 = (1000, 0) with length 1000 and a typed 3 gives (1000, 0) * 1000 * 3 / 1000
                // = (3000, 0).
                A1 = new Vector(A1.X, A1.Y) * 1000 * newValue / A1.Length;
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare reciprocalEllipse)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipse);
                }
            }
        }

        /// <summary>
        /// Same rescaling for A2, with the same zero and two-decimal skip rules.
        /// </summary>
        private void UpdateA2LengthAction(object obj)
        {
            if (obj is RoutedEventArgs args)
            {
                double newValue;
                double.TryParse((args.OriginalSource as TextBox).Text,
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out newValue);
                if (double.IsNaN(newValue)) { return; }
                if (newValue == 0) { return; }
                if ((Math.Round(newValue * 100, 8) % 1 == 0) && (newValue == Math.Round(A2.Length / 1000, 2))) { return; }
                // The new A2 has length 1000 times the typed value and points the way the old A2
                // did.
                A2 = new Vector(A2.X, A2.Y) * 1000 * newValue / A2.Length;
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare reciprocalEllipse)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipse);
                }
            }
        }
    }
}

/*
 * Handles the text-box edits of the oblique lattice and the view's reset, undo and redo buttons.
 * Each edit action parses the typed number with the invariant culture and drops it if it is
 * invalid or just repeats the shown value. Otherwise it rebuilds A1, A2, B1 or B2 from an angle, a
 * length or an entry of the M1–M4 matrix. It then records an UndoVectorModel snapshot of A1s, A2s,
 * A1 and A2 on undoStack and refreshes the superlattice of the selected ellipse. Undo and redo
 * move snapshots between undoStack and redoStack and restore the four vectors from them.
 */
using ProLEED.Model;
using ProLEED.Model.Rectangles;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;

namespace ProLEED.ViewModel
{
    internal partial class ObliqueViewModel : ViewModelBase
    {
        /// <summary>
        /// Change lattice appearance with A1 angle value
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateA1AngleAction(object obj)
        {
            // newValue starts at 0, and TryParse also writes 0 when parsing fails, so an
            // unparsable entry always ends up as 0.
            double newValue = 0;
            // Arguments that are not RoutedEventArgs leave the lattice unchanged; otherwise the
            // text is read from OriginalSource taken as a TextBox.
            if (obj is RoutedEventArgs args)
            {
                // Text that is not a number is ignored, while an angle of 0 degrees is valid.
                bool success = Double.TryParse((args.OriginalSource as TextBox).Text,
                                    System.Globalization.NumberStyles.Float,
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    out newValue);
                // With the invariant culture, TryParse accepts the text NaN, so a parsed NaN has
                // to be rejected separately from a failed parse.
                if (!success || Double.IsNaN(newValue))
                {
                    return;
                }
                // A new A1 angle exactly equal to the current A2Angle is dropped and nothing
                // changes.
                if (newValue == A2Angle)
                {
                    return;
                }
                // Skips an echo of the shown value: if A1Angle is 29.996 it shows as 30, and
                // entering 30 passes both tests, so A1 does not move and no undo entry is added. A
                // non-integer entry such as 30.5 never meets the first test.
                if (Math.Round(newValue, 8) % 1 == 0 && newValue == Math.Round(A1Angle, 2))
                {
                    return;
                }
                // Rebuilds A1 at angle newValue (degrees from the x axis) while keeping its current
                // length; e.g. length 2 at newValue = 90 gives roughly (0, 2).
                A1 = new Vector(A1.Length * Math.Cos(Math.PI / 180.0 * newValue), A1.Length * Math.Sin(Math.PI / 180.0 * newValue));
                // The snapshot is taken after A1 is set and is handed to Insert on the top entry;
                // Insert's return value becomes UndoCount. Peek needs undoStack to hold an entry,
                // and UndoAction never pops the last one.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                // The two type checks are independent. The selected ellipse's rectangle is
                // recomputed against the new lattice, and nothing is refreshed when the selection
                // is neither type.
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare square)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, square);
                }
            }
        }
        /// <summary>
        /// Change lattice appearance with A2 angle value
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateA2AngleAction(object obj)
        {
            // Follows UpdateA1AngleAction with the roles of A1 and A2 swapped.
            double newValue = 0;
            if (obj is RoutedEventArgs args)
            {
                bool success = Double.TryParse((args.OriginalSource as TextBox).Text,
                                    System.Globalization.NumberStyles.Float,
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    out newValue);
                if (!success || Double.IsNaN(newValue))
                {
                    return;
                }
                // A new A2 angle exactly equal to A1Angle is dropped.
                if(newValue == A1Angle)
                {
                    return;
                }
                // An integer entry equal to A2Angle rounded to two decimals is treated as an echo
                // of the display.
                if (Math.Round(newValue, 8) % 1 == 0 && newValue == Math.Round(A2Angle, 2))
                {
                    return;
                }
                // Turns A2 to newValue degrees from the x axis and keeps its length.
                A2 = new System.Windows.Vector(A2.Length * Math.Cos(Math.PI / 180.0 * newValue), A2.Length * Math.Sin(Math.PI / 180.0 * newValue));
                // Records the state after A2 changed, in the same way as the A1 handler.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare square)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, square);
                }
            }
        }
        /// <summary>
        /// Change lattice appearance with gamma/A angle value
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateAAngleAction(object obj)
        {
            // Here the TryParse result is not kept; failed text leaves newValue at 0, and the zero
            // check below catches it.
            double newValue = 0;
            if (obj is RoutedEventArgs args)
            {
                Double.TryParse((args.OriginalSource as TextBox).Text,
                                    System.Globalization.NumberStyles.Float,
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    out newValue);
                // A literal NaN entry still parses and is rejected here.
                if (Double.IsNaN(newValue))
                {
                    return;
                }
                // Gamma 0 would place A2 along A1's direction. The same check also drops text that
                // failed to parse.
                if (newValue == 0)
                {
                    return;
                }
                // Integer entries matching the shown AAngle (two decimals) are echoes and are
                // skipped.
                if(Math.Round(newValue, 8) % 1 == 0 && newValue == Math.Round(AAngle, 2))
                {
                    return;
                }
                // Gamma is measured from A1, so A2 is placed at A1Angle + newValue and keeps its
                // length; e.g. A1Angle 30 and newValue 90 put A2 at 120 degrees.
                A2 = new Vector(A2.Length * Math.Cos(Math.PI / 180.0 * (newValue + A1Angle)), A2.Length * Math.Sin(Math.PI / 180.0 * (newValue + A1Angle)));
                // Snapshot taken after A2 has been turned relative to A1.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                // Refreshes the selection's superlattice for the new A2.
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare square)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, square);
                }
            }
        }
        /// <summary>
        /// Change lattice appearance with B1 length value
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateB1LengthAction(object obj)
        {
            // As in the gamma handler, failed parsing yields 0 and the zero check below catches
            // it.
            double newValue = 0;
            if (obj is RoutedEventArgs args)
            {
                Double.TryParse((args.OriginalSource as TextBox).Text,
                                    System.Globalization.NumberStyles.Float,
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    out newValue);
                // A parsed NaN would make B1 NaN, so it stops here.
                if (Double.IsNaN(newValue))
                {
                    return;
                }
                // Zero would shrink B1 to the zero vector, which has no direction left to keep.
                // Negative values pass, and the rescaling then points B1 the opposite way with
                // length 10000 times their magnitude.
                if (newValue == 0)
                {
                    return;
                }
                // The entry is compared with the shown length B1.Length/10000 rounded to three
                // decimals. For example, with B1.Length 25000 the display is 2.5; entering 2.5
                // gives 2500, an integer, and matches, so it is skipped. Entering 2.5001 gives
                // 2500.1 and is applied.
                if (Math.Round(newValue * 1000, 8) % 1 == 0 
                    && newValue == Math.Round(B1.Length / 10000.0, 3))
                {
                    return;
                }
                // Rescales B1 to length 10000*newValue without changing its direction; e.g.
                // newValue = 3 gives length 30000.
                B1 = new System.Windows.Vector(B1.X, B1.Y) * 10000.0 * newValue / B1.Length;
                // The snapshot is built from A1s, A2s, A1 and A2 as they stand after the B1 setter
                // has run.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                // Refreshes the selection's superlattice after the B1 change.
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare square)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, square);
                }
            }
        }
        /// <summary>
        /// Change lattice appearance with B2 length value
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateB2LengthAction(object obj)
        {
            // Parse failure yields 0, which the zero check rejects.
            double newValue = 0;
            if (obj is RoutedEventArgs args)
            {
                Double.TryParse((args.OriginalSource as TextBox).Text,
                                    System.Globalization.NumberStyles.Float,
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    out newValue);
                if (Double.IsNaN(newValue))
                {
                    return;
                }
                // Zero would collapse B2; a negative value reverses its direction.
                if (newValue == 0)
                {
                    return;
                }
                // Same three-decimal echo test as for B1, using B2.Length/10000.
                if (Math.Round(newValue * 1000, 8) % 1 == 0 
                    && newValue == Math.Round(B2.Length / 10000.0, 3))
                {
                    return;
                }
                // Rescales B2 to 10000*newValue along its current direction.
                B2 = new System.Windows.Vector(B2.X, B2.Y) * 10000.0 * newValue / B2.Length;
                // Records the A-vector state after B2 was rescaled.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                // Refreshes the selection's superlattice after the B2 change.
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare square)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, square);
                }
            }
        }
        /// <summary>
        /// Change lattice appearance with B1 angle value
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateB1AngleAction(object obj)
        {
            // Follows the A1 angle handler, but for B1 and B2.
            double newValue = 0;
            if (obj is RoutedEventArgs args)
            {
                bool success = Double.TryParse((args.OriginalSource as TextBox).Text,
                                    System.Globalization.NumberStyles.Float,
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    out newValue);
                // Text that does not parse, or parses as NaN, leaves B1 unchanged.
                if (!success || Double.IsNaN(newValue))
                {
                    return;
                }
                // A B1 angle exactly equal to the current B2Angle is dropped.
                if (newValue == B2Angle)
                {
                    return;
                }
                // Integer entries equal to B1Angle rounded to two decimals are echoes of the
                // display.
                if (Math.Round(newValue, 8) % 1 == 0 && newValue == Math.Round(B1Angle, 2))
                {
                    return;
                }
                // Turns B1 to newValue degrees and keeps its length.
                B1 = new Vector(B1.Length * Math.Cos(Math.PI / 180.0 * newValue), B1.Length * Math.Sin(Math.PI / 180.0 * newValue));
                // Snapshot of A1s, A2s, A1 and A2 after the B1 setter.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                // Refreshes the selection's superlattice after B1 turns.
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare square)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, square);
                }
            }
        }
        /// <summary>
        /// Change lattice appearance with B2 angle value
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateB2AngleAction(object obj)
        {
            // Follows UpdateB1AngleAction with B1 and B2 swapped.
            double newValue = 0;
            if (obj is RoutedEventArgs args)
            {
                bool success = Double.TryParse((args.OriginalSource as TextBox).Text,
                                    System.Globalization.NumberStyles.Float,
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    out newValue);
                if (!success || Double.IsNaN(newValue))
                {
                    return;
                }
                // A B2 angle exactly equal to B1Angle is dropped.
                if (newValue == B1Angle)
                {
                    return;
                }
                // Integer echoes of the shown B2Angle are skipped.
                if (Math.Round(newValue, 8) % 1 == 0 && newValue == Math.Round(B2Angle, 2))
                {
                    return;
                }
                // Turns B2 to newValue degrees from the x axis and keeps its length.
                B2 = new Vector(B2.Length * Math.Cos(Math.PI / 180.0 * newValue), B2.Length * Math.Sin(Math.PI / 180.0 * newValue));
                // Records the state after B2 turns.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                // Refreshes the selection's superlattice after B2 turns.
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare square)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, square);
                }
            }
        }
        /// <summary>
        /// Change lattice appearance with gamma/B angle value
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateBAngleAction(object obj)
        {
            // The angle between B1 and B2, handled like the gamma angle between A1 and A2.
            double newValue = 0;
            if (obj is RoutedEventArgs args)
            {
                // The parse result is not kept; failure leaves 0 for the zero check.
                Double.TryParse((args.OriginalSource as TextBox).Text,
                                    System.Globalization.NumberStyles.Float,
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    out newValue);
                if (Double.IsNaN(newValue))
                {
                    return;
                }
                // An angle of 0 would lay B2 along B1; text that failed to parse is also dropped
                // here.
                if(newValue == 0)
                {
                    return;
                }
                // Integer echoes of the shown BAngle (two decimals) are skipped.
                if (Math.Round(newValue, 8) % 1 == 0 && newValue == Math.Round(BAngle, 2))
                {
                    return;
                }
                // The angle is taken relative to B1, so B2 lies at B1Angle + newValue and keeps its
                // length.
                B2 = new Vector(B2.Length * Math.Cos(Math.PI / 180.0 * (newValue + B1Angle)), B2.Length * Math.Sin(Math.PI / 180.0 * (newValue + B1Angle)));
                // Snapshot after B2 has been placed relative to B1.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                // Refreshes the selection's superlattice after B2 moves.
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare square)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, square);
                }
            }
        }
        /// <summary>
        /// Change lattice appearance with M1 value
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateM1Action(object obj)
        {
            // M1–M4 form a 2×2 matrix. The first row builds A1 and the second builds A2, both from
            // A1s and A2s.
            double newValue = 0;
            if (obj is RoutedEventArgs args)
            {
                bool success = Double.TryParse((args.OriginalSource as TextBox).Text,
                                    System.Globalization.NumberStyles.Float,
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    out newValue);
                // Invalid or NaN text leaves the matrix and A1 as they are.
                if (!success || Double.IsNaN(newValue))
                {
                    return;
                }
                // Matrix entries are shown to two decimals. An entry with at most two decimals
                // that equals the shown M1 is an echo and is skipped.
                if (Math.Round(newValue*100, 8) % 1 == 0 && newValue == Math.Round(M1, 2))
                {
                    return;
                }
                // M1 is stored first so that the combination below uses the new entry.
                M1 = newValue;
                // A1 is rebuilt from both entries of the first row. For example, M1 = 2 and M2 = 1
                // give A1 = 2·A1s + A2s. A1s and A2s themselves are not changed.
                A1 = (M1 * A1s + M2 * A2s);
                // Snapshot taken after A1 is rebuilt, so undo restores both A1 and the vectors it
                // came from.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                // Refreshes the selection's superlattice for the new A1.
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare square)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, square);
                }
            }
        }
        /// <summary>
        /// Change lattice appearance with M2 value
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateM2Action(object obj)
        {
            // Second entry of the first row; it changes only A1.
            double newValue = 0;
            if (obj is RoutedEventArgs args)
            {
                bool success = Double.TryParse((args.OriginalSource as TextBox).Text,
                                    System.Globalization.NumberStyles.Float,
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    out newValue);
                if (!success || Double.IsNaN(newValue))
                {
                    return;
                }
                // If M2 is 1/3 it shows as 0.33. Entering 0.33 gives 33, an integer, and matches,
                // so it is skipped. Entering 0.333 gives 33.3 and is applied.
                if (Math.Round(newValue * 100, 8) % 1 == 0 && newValue == Math.Round(M2, 2))
                {
                    return;
                }
                // Stored before the recombination, which reads M2.
                M2 = newValue;
                // The row is recombined with the current M1, so only A1 changes.
                A1 = (M1 * A1s + M2 * A2s);
                // Records the state after A1 is recombined.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare square)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, square);
                }
            }
        }
        /// <summary>
        /// Change lattice appearance with M3 value
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateM3Action(object obj)
        {
            // First entry of the second row; it changes only A2.
            double newValue = 0;
            if (obj is RoutedEventArgs args)
            {
                bool success = Double.TryParse((args.OriginalSource as TextBox).Text,
                                    System.Globalization.NumberStyles.Float,
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    out newValue);
                if (!success || Double.IsNaN(newValue))
                {
                    return;
                }
                // Entries with at most two decimals that equal the shown M3 are skipped.
                if (Math.Round(newValue * 100, 8) % 1 == 0 && newValue == Math.Round(M3, 2))
                {
                    return;
                }
                // Stored before A2 is recombined so the new value takes effect.
                M3 = newValue;
                // A2 = M3·A1s + M4·A2s. For example, M3 = 0 and M4 = 1 make A2 equal to A2s.
                A2 = ((M3 * A1s) + (M4 * A2s));
                // Records the state after A2 is recombined.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare square)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, square);
                }
            }
        }
        /// <summary>
        /// Change lattice appearance with M4 value
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateM4Action(object obj)
        {
            // Second entry of the second row; it changes only A2.
            double newValue = 0;
            if (obj is RoutedEventArgs args)
            {
                bool success = Double.TryParse((args.OriginalSource as TextBox).Text,
                                    System.Globalization.NumberStyles.Float,
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    out newValue);
                if (!success || Double.IsNaN(newValue))
                {
                    return;
                }
                // Two-decimal echoes of the shown M4 are skipped.
                if (Math.Round(newValue * 100, 8) % 1 == 0 && newValue == Math.Round(M4, 2))
                {
                    return;
                }
                // Stored before the recombination that reads it.
                M4 = newValue;
                // Recombines A2 with the current M3 and the new M4.
                A2 = ((M3 * A1s) + (M4 * A2s));
                // Records the state after A2 is recombined.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
                if (SelectedObject is RealEllipse realEllipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
                }
                if (SelectedObject is ReciprocalEllipseSquare square)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, square);
                }
            }
        }
        /// <summary>
        /// Set RealCanvas translation and zoom to original values
        /// </summary>
        /// <param name="obj"></param>
        private void LatticeOriginalAction(object obj)
        {
            // Scale and offsets are set first because the matrix below is built from these
            // properties.
            ScaleReal = 1;
            OffXReal = 0;
            OffYReal = 0;
            // With scale 1 and offsets 0 the matrix is the identity, so the canvas is drawn
            // unzoomed and unshifted. The translation is the offset times the scale.
            realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
            // The transform is assigned to the canvas again after its Matrix is replaced.
            realCanvas.RenderTransform = realMatrixTransform;
        }
        /// <summary>
        /// Set reciprocalCanvas translation and zoom to original values
        /// </summary>
        /// <param name="obj"></param>
        private void DiffractionOriginalAction(object obj)
        {
            // Same reset as LatticeOriginalAction, applied to the reciprocal canvas and its own
            // scale and offsets.
            ScaleRec = 1;
            OffXRec = 0;
            OffYRec = 0;
            // With scale 1 and offsets 0 this is the identity matrix.
            recMatrixTransform.Matrix = new Matrix(ScaleRec, 0, 0, ScaleRec, OffXRec * ScaleRec, OffYRec * ScaleRec);
            reciprocalCanvas.RenderTransform = recMatrixTransform;
        }
        /// <summary>
        /// Undo trigger with Undo Button in GUI
        /// </summary>
        /// <param name="obj"></param>
        private void UndoAction(object obj)
        {
            // With no snapshots there is nothing to restore.
            if (undoStack.Count == 0)
            {
                return;
            }
            // Both selection rectangles are hidden rather than recomputed, because the lattice
            // they were built on is about to be replaced.
            RealSelectedRectangle.Hide(realSelectedRectangle);
            ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
            UndoVectorModel previous = default;
            // If the top snapshot is the state already shown, restoring it would change nothing,
            // so it moves to redo first. For example, with s0, s1 and s2 stacked and s2 shown, s2
            // goes to redo, then s1 is popped and restored below, leaving s0.
            if (undoStack.Count > 1 && undoStack.Peek().IsSame(new UndoVectorModel(A1s, A2s, A1, A2)))
            {
                previous = undoStack.Pop();
                redoStack.Push(previous);
                RedoCount = redoStack.Count;
            }
            // The last snapshot is restored without being popped, so undoStack never becomes empty
            // and the edit actions can still Peek it.
            if (undoStack.Count == 1)
            {
                A1s = undoStack.Peek().A1sUndo;
                A2s = undoStack.Peek().A2sUndo;
                A1 = undoStack.Peek().A1Undo;
                A2 = undoStack.Peek().A2Undo;
                UndoCount = undoStack.Count;
                return;
            }
            // UndoCount is taken before the following Pop.
            UndoCount = undoStack.Count;
            // Pops the snapshot below the one shown, restores its four vectors and passes it to
            // redo so RedoAction can return to it.
            previous = undoStack.Pop();
            A1s = previous.A1sUndo;
            A2s = previous.A2sUndo;
            A1 = previous.A1Undo;
            A2 = previous.A2Undo;
            redoStack.Push(previous);
            RedoCount = redoStack.Count;
        }
        /// <summary>
        /// Redo trigger with Redo Button in GUI
        /// </summary>
        /// <param name="obj"></param>
        private void RedoAction(object obj)
        {
            // With nothing on redoStack, redo does nothing.
            if (redoStack.Count == 0)
            {
                return;
            }
            // Hides the selection rectangles, as UndoAction does, before the vectors change.
            RealSelectedRectangle.Hide(realSelectedRectangle);
            ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
            UndoVectorModel next = default;
            // After an undo, the redo top is the state now shown. Continuing the undo example, s1
            // is on top and matches, so it goes back to undoStack unchanged.
            if (redoStack.Count > 0 && redoStack.Peek().IsSame(new UndoVectorModel(A1s, A2s, A1, A2)))
            {
                next = redoStack.Pop();
                undoStack.Push(next);
                UndoCount = undoStack.Count;
            }
            // When the skipped entry was the last one, there is no further state to redo.
            if (redoStack.Count == 0)
            {
                RedoCount = redoStack.Count;
                return;
            }
            // The next snapshot, s2 in the example, is restored and pushed onto undoStack, so the
            // stack again holds s0, s1 and s2.
            next = redoStack.Pop();
            A1s = next.A1sUndo;
            A2s = next.A2sUndo;
            A1 = next.A1Undo;
            A2 = next.A2Undo;
            // Both counts are refreshed after the move so the buttons reflect the stack sizes.
            RedoCount = redoStack.Count;
            undoStack.Push(next);
            UndoCount = undoStack.Count;
        }
    }
}

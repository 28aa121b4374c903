/*
 * Handles the view-model commands that let text boxes edit lattice vectors and let buttons switch
 * drawn overlays on and off in real and reciprocal pairs. Each edit handler takes the routed event
 * and reads the originating TextBox. It parses the text as an invariant-culture double and drops
 * NaN and, depending on the handler, failed parses, zero, or a value that already matches the
 * current one at two or three decimals. It then rebuilds one or two of A1s, A2s, B1s, B2s, A1, A2,
 * B1, B2: typed A values are multiplied by 1000, typed B lengths by 10000, and angles are taken in
 * degrees. The order is fixed: vectors first, then a snapshot through undoStack.Peek().Insert into
 * UndoCount, then a refresh of the selection rectangle when SelectedObject is the kind the edit
 * affects, so both later steps see the new values.
 */
using ProLEED.Model;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Globalization;
using ProLEED.Model.Rectangles;

namespace ProLEED.ViewModel
{
    partial class SquareViewModel : ViewModelBase
    {
        /// <summary>
        /// Records where a preview click landed, as given by GetCenteredPosition on
        /// reciprocalCanvas, together with the image offsets in effect at that moment, so
        /// MousePreviewPosition, imageXOffPreview and imageYOffPreview describe the same instant;
        /// arguments that are not mouse events are ignored.
        /// </summary>
        private void MousePreviewClickRecAction(object obj)
        {
            MouseEventArgs e = obj as MouseEventArgs;

            if (e != null)
            {
                MousePreviewPosition = e.GetCenteredPosition(reciprocalCanvas);

                imageXOffPreview = imageXOff;
                imageYOffPreview = imageYOff;
            }
        }

        /// <summary>
        /// Sets the real and the reciprocal substrate cell flags together;
        /// HideSubstrateUnitCellsAction clears exactly the same pair.
        /// </summary>
        private void ShowSubstrateUnitCellsAction(object obj)
        {
            ShowRealSubstrateUnitCell = true;
            ShowReciprocalSubstrateUnitCell = true;
        }

        private void HideSubstrateUnitCellsAction(object obj)
        {
            ShowRealSubstrateUnitCell = false;
            ShowReciprocalSubstrateUnitCell = false;
        }

        /// <summary>
        /// Shows the arrow overlays for both substrate views at once; the Hide counterpart below
        /// clears the same two flags.
        /// </summary>
        private void ShowSubstrateArrowsAction(object obj)
        {
            ShowRealSubstrateArrows = true;
            ShowReciprocalSubstrateArrows = true;
        }

        private void HideSubstrateArrowsAction(object obj)
        {
            ShowRealSubstrateArrows = false;
            ShowReciprocalSubstrateArrows = false;
        }

        /// <summary>
        /// Only the A reciprocal superlattice cell is switched on here, while
        /// HideSuperlatticeUnitCellsAction clears A through D, so a B, C or D cell turned on
        /// elsewhere stays off after a hide followed by a show.
        /// </summary>
        private void ShowSuperlatticeUnitCellsAction(object obj)
        {
            ShowRealSuperlatticeUnitCell = true;
            ShowReciprocalSuperlatticeAUnitCell = true;
        }

        private void HideSuperlatticeUnitCellsAction(object obj)
        {
            ShowRealSuperlatticeUnitCell = false;
            ShowReciprocalSuperlatticeAUnitCell = false;
            ShowReciprocalSuperlatticeBUnitCell = false;
            ShowReciprocalSuperlatticeCUnitCell = false;
            ShowReciprocalSuperlatticeDUnitCell = false;
        }

        /// <summary>
        /// Same asymmetry as the unit cells: showing enables only the A reciprocal arrows, and
        /// hiding clears the real arrows plus all four reciprocal sets A to D.
        /// </summary>
        private void ShowSuperlatticeArrowsAction(object obj)
        {
            ShowRealSuperlatticeArrows = true;
            ShowReciprocalSuperlatticeArrowsA = true;
        }

        private void HideSuperlatticeArrowsAction(object obj)
        {
            ShowRealSuperlatticeArrows = false;
            ShowReciprocalSuperlatticeArrowsA = false;
            ShowReciprocalSuperlatticeArrowsB = false;
            ShowReciprocalSuperlatticeArrowsC = false;
            ShowReciprocalSuperlatticeArrowsD = false;
        }

        /// <summary>
        /// Makes the substrate square: A1s becomes (x·1000, 0) and A2s becomes (0, x·1000), so any
        /// earlier angle or unequal length is discarded. Entering 2.5 gives A1s = (2500, 0) and A2s
        /// = (0, 2500).
        /// </summary>
        private void UpdateA1sXAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                // Precondition: the event must come from a TextBox, since its Text is read without
                // a check.
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                // With the invariant culture and NumberStyles.Float, only a point is taken as the
                // decimal separator in any locale, and exponents such as 2.5e0 are accepted; when
                // parsing fails, x is left at 0.
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                // The invariant culture parses the text NaN into a NaN double, so it has to be
                // screened out explicitly.
                if (Double.IsNaN(x))
                {
                    return;
                }

                // A zero spacing would turn both vectors into zero vectors; this guard also
                // catches text that failed to parse, because TryParse then leaves x at 0 and
                // success is not consulted.
                if (x == 0)
                {
                    return;
                }

                // No-change test: x·100 rounded to eight places having no fraction means x has at
                // most two decimals, and x must equal the stored X over 1000 rounded to two. With
                // A1s.X = 3614.7, Round(3.6147, 2) = 3.61, so entering 3.61 returns, keeps 3614.7
                // instead of cutting it to 3610, and adds no undo entry; 3.615 goes through.
                if ((Math.Round(x * 100, 8) % 1 == 0) && (x == Math.Round(A1s.X / 1000, 2)))
                {
                    return;
                }

                A1s = new Vector(x * 1000, 0);
                A2s = new Vector(0, x * 1000);

                // Runs after the assignments so the snapshot holds the new vectors; all four
                // vectors are recorded as they now stand, not just the ones this handler changed.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected substrate
                RealSubstrate substrate = SelectedObject as RealSubstrate;
                // The rectangle is refreshed only when a real or reciprocal substrate is selected;
                // any other selection is left alone, since its drawing does not depend on A1s or
                // A2s here.
                if (substrate != null)
                { RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, substrate); }

                ReciprocalSubstrate recSubstrate = SelectedObject as ReciprocalSubstrate;
                if (recSubstrate != null)
                { ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, recSubstrate); }
            }
        }

        /// <summary>
        /// Changes only the X component of A1 and keeps its Y. With A1 = (3000, 2000), entering 1.5
        /// gives (1500, 2000).
        /// </summary>
        private void UpdateA1XAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                if (Double.IsNaN(x))
                {
                    return;
                }

                // There is no success check in this handler, so this guard is what stops a failed
                // parse; as a side effect, an X of exactly 0 cannot be entered in this box.
                if (x == 0)
                {
                    return;
                }

                // Same two-decimal no-change test as the substrate X, here against A1.X / 1000.
                if ((Math.Round(x * 100, 8) % 1 == 0) && (x == Math.Round(A1.X / 1000, 2)))
                {
                    return;
                }

                A1 = new Vector(x * 1000, A1.Y);

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected superlattice
                RealEllipse superlattice = SelectedObject as RealEllipse;
                // A1 shapes the superlattice, so only a selected real or reciprocal superlattice
                // ellipse needs its selection rectangle updated.
                if (superlattice != null)
                { RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice); }

                ReciprocalEllipseSquare recSuperlattice = SelectedObject as ReciprocalEllipseSquare;
                if (recSuperlattice != null)
                { ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, recSuperlattice); }
            }
        }

        /// <summary>
        /// Changes only the Y component of A1 and keeps X. With A1 = (3000, 2000), entering 0.5
        /// gives (3000, 500).
        /// </summary>
        private void UpdateA1YAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double y;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out y);

                // A failed parse is rejected here through success, so the 0 that TryParse leaves
                // behind never reaches the vector.
                if (!success || Double.IsNaN(y))
                {
                    return;
                }

                // The same no-change test as for X, on A1.Y over 1000. Here there is no zero
                // guard before it, so a parsed zero goes straight to this test.
                if ((Math.Round(y * 100, 8) % 1 == 0) && (y == Math.Round(A1.Y / 1000, 2)))
                {
                    return;
                }

                // Y is scaled by the same factor 1000 as X, so both components stay in the same
                // units.
                A1 = new Vector(A1.X, y * 1000);

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected superlattice
                RealEllipse superlattice = SelectedObject as RealEllipse;
                if (superlattice != null)
                { RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice); }

                ReciprocalEllipseSquare recSuperlattice = SelectedObject as ReciprocalEllipseSquare;
                if (recSuperlattice != null)
                { ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, recSuperlattice); }
            }
        }

        /// <summary>
        /// Changes only A2.X. Failed parses are refused through success and there is no zero guard,
        /// so an X of 0 is accepted, for example to put A2 on the Y axis.
        /// </summary>
        private void UpdateA2XAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                if (!success || Double.IsNaN(x))
                {
                    return;
                }

                // Negative entries work the same way: with A2.X = -1250, Round(-1.25, 2) = -1.25,
                // so entering -1.25 returns without a new undo entry.
                if ((Math.Round(x * 100, 8) % 1 == 0) && (x == Math.Round(A2.X / 1000, 2)))
                {
                    return;
                }

                A2 = new Vector(x * 1000, A2.Y);

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected superlattice
                RealEllipse superlattice = SelectedObject as RealEllipse;
                if (superlattice != null)
                { RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice); }

                ReciprocalEllipseSquare recSuperlattice = SelectedObject as ReciprocalEllipseSquare;
                if (recSuperlattice != null)
                { ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, recSuperlattice); }
            }
        }

        /// <summary>
        /// Changes only A2.Y, with the same rules as A2.X: a failed parse is refused and 0 is
        /// accepted.
        /// </summary>
        private void UpdateA2YAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double y;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out y);

                if (!success || Double.IsNaN(y))
                {
                    return;
                }

                // Compared against A2.Y / 1000 rounded to two decimals; with A2.Y = 2004, entering
                // 2 returns and 2004 is kept.
                if ((Math.Round(y * 100, 8) % 1 == 0) && (y == Math.Round(A2.Y / 1000, 2)))
                {
                    return;
                }

                A2 = new Vector(A2.X, y * 1000);

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected superlattice
                RealEllipse superlattice = SelectedObject as RealEllipse;
                if (superlattice != null)
                { RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice); }

                ReciprocalEllipseSquare recSuperlattice = SelectedObject as ReciprocalEllipseSquare;
                if (recSuperlattice != null)
                { ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, recSuperlattice); }
            }
        }

        /// <summary>
        /// Gives both substrate vectors length x·1000 while each keeps its direction, by
        /// multiplying it by 1000·x over its own length. With A1s = (3000, 4000), length 5000, and
        /// x = 2, the result is (3000, 4000)·2000/5000 = (1200, 1600), length 2000; A2s gets the
        /// same length, so the two become equal even if they differed.
        /// </summary>
        private void UpdateA1sLengthAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                if (Double.IsNaN(x))
                {
                    return;
                }

                // A length of 0 would make both vectors zero; this also rejects text that failed
                // to parse.
                if (x == 0)
                {
                    return;
                }

                // Only the length of A1s is checked, so when it already matches the entry at two
                // decimals, A2s is left as it is.
                if ((Math.Round(x * 100, 8) % 1 == 0) && (x == Math.Round(A1s.Length / 1000, 2)))
                {
                    return;
                }

                A1s = new Vector(A1s.X, A1s.Y) * 1000 * x / A1s.Length;
                // Each vector is divided by its own length, so A2s ends at x·1000 independently of
                // what A1s measured.
                A2s = new Vector(A2s.X, A2s.Y) * 1000 * x / A2s.Length;

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected substrate
                RealSubstrate substrate = SelectedObject as RealSubstrate;
                if (substrate != null)
                { RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, substrate); }

                ReciprocalSubstrate recSubstrate = SelectedObject as ReciprocalSubstrate;
                if (recSubstrate != null)
                { ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, recSubstrate); }
            }
        }

        private void UpdateA2sLengthAction(object obj)
        {
        }

        private void UpdateA1sAngleAction(object obj)
        {
        }

        private void UpdateA2sAngleAction(object obj)
        {
        }

        private void UpdateAsAngleAction(object obj)
        {
        }

        /// <summary>
        /// Same scaling as the A substrate length, but B uses a factor of 10000 and three decimals.
        /// With B1s of length 17400 and x = 1.5, B1s is rescaled to length 15000, and B2s is given
        /// length 15000 too.
        /// </summary>
        private void UpdateB1sLengthAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                if (Double.IsNaN(x))
                {
                    return;
                }

                if (x == 0)
                {
                    return;
                }                

                // x·1000 having no fraction means at most three decimals. With B1s.Length = 17400,
                // Round(1.74, 3) = 1.74, so entering 1.74 returns.
                if ((Math.Round(x * 1000, 8) % 1 == 0) && (x == Math.Round(B1s.Length / 10000, 3)))
                {
                    return;
                }

                B1s = new Vector(B1s.X, B1s.Y) * 10000 * x / B1s.Length;
                B2s = new Vector(B2s.X, B2s.Y) * 10000 * x / B2s.Length;

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected substrate
                RealSubstrate substrate = SelectedObject as RealSubstrate;
                if (substrate != null)
                { RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, substrate); }

                ReciprocalSubstrate recSubstrate = SelectedObject as ReciprocalSubstrate;
                if (recSubstrate != null)
                { ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, recSubstrate); }
            }
        }

        private void UpdateB2sLengthAction(object obj)
        {
        }

        private void UpdateB1sAngleAction(object obj)
        {
        }

        private void UpdateB2sAngleAction(object obj)
        {
        }

        private void UpdateBsAngleAction(object obj)
        {
        }

        /// <summary>
        /// Sets the length of A1 to x·1000 and keeps its direction. With A1 = (6000, 8000), length
        /// 10000, and x = 5, the result is (6000, 8000)·5000/10000 = (3000, 4000).
        /// </summary>
        private void UpdateA1LengthAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                if (Double.IsNaN(x))
                {
                    return;
                }

                // Zero would leave A1 a zero vector, and it also stands for a failed parse here.
                if (x == 0)
                {
                    return;
                }

                // Two-decimal no-change test against A1's length over 1000.
                if ((Math.Round(x * 100, 8) % 1 == 0) && (x == Math.Round(A1.Length / 1000, 2)))
                {
                    return;
                }

                A1 = new Vector(A1.X, A1.Y) * 1000 * x / A1.Length;

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected superlattice
                RealEllipse superlattice = SelectedObject as RealEllipse;
                if (superlattice != null)
                { RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice); }

                ReciprocalEllipseSquare recSuperlattice = SelectedObject as ReciprocalEllipseSquare;
                if (recSuperlattice != null)
                { ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, recSuperlattice); }
            }
        }

        /// <summary>
        /// Same rule as A1's length, applied to A2 only; A1 and its angle to A2 are untouched. With
        /// A2 = (0, 2500) and x = 4, A2 becomes (0, 4000).
        /// </summary>
        private void UpdateA2LengthAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                if (Double.IsNaN(x))
                {
                    return;
                }

                if (x == 0)
                {
                    return;
                }

                if ((Math.Round(x * 100, 8) % 1 == 0) && (x == Math.Round(A2.Length / 1000, 2)))
                {
                    return;
                }

                A2 = new Vector(A2.X, A2.Y) * 1000 * x / A2.Length;

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected superlattice
                RealEllipse superlattice = SelectedObject as RealEllipse;
                if (superlattice != null)
                { RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice); }

                ReciprocalEllipseSquare recSuperlattice = SelectedObject as ReciprocalEllipseSquare;
                if (recSuperlattice != null)
                { ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, recSuperlattice); }
            }
        }

        /// <summary>
        /// Rotates A1 to x degrees and keeps its length: degrees become radians through π/180, and
        /// the vector is built as (length·cos, length·sin). With length 2000 and x = 90, A1 becomes
        /// about (0, 2000), because cos of π/2 in doubles leaves a tiny nonzero residue.
        /// </summary>
        private void UpdateA1AngleAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                if (!success || Double.IsNaN(x))
                {
                    return;
                }

                // An angle exactly equal to A2Angle is refused, so A1 cannot be given the same
                // direction as A2 from this box; a value that differs only slightly still passes.
                if (x == A2Angle)
                {
                    return;
                }

                // Unlike the length tests, this one checks x itself for a fraction, so only
                // whole-degree entries can count as unchanged. With A1Angle = 44.999, Round gives
                // 45, so entering 45 returns; entering 45.5 goes on even when A1Angle is already
                // 45.5.
                if ((Math.Round(x, 8) % 1 == 0) && (x == Math.Round(A1Angle, 2)))
                {
                    return;
                }

                A1 = new Vector(A1.Length * Math.Cos(Math.PI / 180.0 * x), A1.Length * Math.Sin(Math.PI / 180.0 * x));

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected superlattice
                RealEllipse superlattice = SelectedObject as RealEllipse;
                if (superlattice != null)
                { RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice); }

                ReciprocalEllipseSquare recSuperlattice = SelectedObject as ReciprocalEllipseSquare;
                if (recSuperlattice != null)
                { ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, recSuperlattice); }
            }
        }

        /// <summary>
        /// Mirror of the A1 angle handler: rotates A2 to x degrees at its current length and
        /// refuses x equal to A1Angle.
        /// </summary>
        private void UpdateA2AngleAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                if (!success || Double.IsNaN(x))
                {
                    return;
                }

                if (x == A1Angle)
                {
                    return;
                }

                if ((Math.Round(x, 8) % 1 == 0) && (x == Math.Round(A2Angle, 2)))
                {
                    return;
                }

                A2 = new Vector(A2.Length * Math.Cos(Math.PI / 180.0 * x), A2.Length * Math.Sin(Math.PI / 180.0 * x));

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected superlattice
                RealEllipse superlattice = SelectedObject as RealEllipse;
                if (superlattice != null)
                { RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice); }

                ReciprocalEllipseSquare recSuperlattice = SelectedObject as ReciprocalEllipseSquare;
                if (recSuperlattice != null)
                { ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, recSuperlattice); }
            }
        }

        /// <summary>
        /// Sets the angle from A1 to A2: A2 is placed at A1Angle + x degrees with its length kept,
        /// while A1 stays where it is. With A1Angle = 30 and x = 60, A2 ends at 90 degrees.
        /// </summary>
        private void UpdateAAngleAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                if (Double.IsNaN(x))
                {
                    return;
                }

                // Zero would lay A2 on A1's direction; it is also what a failed parse yields,
                // since success is not checked here.
                if (x == 0)
                {
                    return;
                }

                // Whole-degree test as in the single-vector angles, compared with AAngle rounded
                // to two decimals.
                if ((Math.Round(x, 8) % 1 == 0) && (x == Math.Round(AAngle, 2)))
                {
                    return;
                }

                A2 = new Vector(A2.Length * Math.Cos(Math.PI / 180.0 * (x + A1Angle)), A2.Length * Math.Sin(Math.PI / 180.0 * (x + A1Angle)));

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected superlattice
                RealEllipse superlattice = SelectedObject as RealEllipse;
                if (superlattice != null)
                { RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice); }

                ReciprocalEllipseSquare recSuperlattice = SelectedObject as ReciprocalEllipseSquare;
                if (recSuperlattice != null)
                { ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, recSuperlattice); }
            }
        }

        /// <summary>
        /// Sets B1 to length x·10000 and keeps its direction. With B1 = (10000, 0) and x = 0.25,
        /// the result is (2500, 0).
        /// </summary>
        private void UpdateB1LengthAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                if (Double.IsNaN(x))
                {
                    return;
                }

                if (x == 0)
                {
                    return;
                }

                // Three-decimal no-change test against B1's length over 10000.
                if ((Math.Round(x * 1000, 8) % 1 == 0) && (x == Math.Round(B1.Length / 10000, 3)))
                {
                    return;
                }

                B1 = new Vector(B1.X, B1.Y) * 10000 * x / B1.Length;

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected superlattice
                RealEllipse superlattice = SelectedObject as RealEllipse;
                if (superlattice != null)
                { RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice); }

                ReciprocalEllipseSquare recSuperlattice = SelectedObject as ReciprocalEllipseSquare;
                if (recSuperlattice != null)
                { ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, recSuperlattice); }
            }
        }

        /// <summary>
        /// Same as B1's length, applied only to B2, with the same factor of 10000 and the same
        /// three-decimal test.
        /// </summary>
        private void UpdateB2LengthAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                if (Double.IsNaN(x))
                {
                    return;
                }

                if (x == 0)
                {
                    return;
                }

                if ((Math.Round(x * 1000, 8) % 1 == 0) && (x == Math.Round(B2.Length / 10000, 3)))
                {
                    return;
                }

                B2 = new Vector(B2.X, B2.Y) * 10000 * x / B2.Length;

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected superlattice
                RealEllipse superlattice = SelectedObject as RealEllipse;
                if (superlattice != null)
                { RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice); }

                ReciprocalEllipseSquare recSuperlattice = SelectedObject as ReciprocalEllipseSquare;
                if (recSuperlattice != null)
                { ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, recSuperlattice); }
            }
        }

        /// <summary>
        /// Rotates B1 to x degrees at its current length; an angle equal to B2Angle is refused, and
        /// the whole-degree no-change test matches that of the A angles.
        /// </summary>
        private void UpdateB1AngleAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                if (!success || Double.IsNaN(x))
                {
                    return;
                }

                if (x == B2Angle)
                {
                    return;
                }

                if ((Math.Round(x, 8) % 1 == 0) && (x == Math.Round(B1Angle, 2)))
                {
                    return;
                }

                B1 = new Vector(B1.Length * Math.Cos(Math.PI / 180.0 * x), B1.Length * Math.Sin(Math.PI / 180.0 * x));

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected superlattice
                RealEllipse superlattice = SelectedObject as RealEllipse;
                if (superlattice != null)
                { RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice); }

                ReciprocalEllipseSquare recSuperlattice = SelectedObject as ReciprocalEllipseSquare;
                if (recSuperlattice != null)
                { ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, recSuperlattice); }
            }
        }

        /// <summary>
        /// Rotates B2 to x degrees at its current length and refuses an angle equal to B1Angle.
        /// </summary>
        private void UpdateB2AngleAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                if (!success || Double.IsNaN(x))
                {
                    return;
                }

                if (x == B1Angle)
                {
                    return;
                }

                if ((Math.Round(x, 8) % 1 == 0) && (x == Math.Round(B2Angle, 2)))
                {
                    return;
                }

                B2 = new Vector(B2.Length * Math.Cos(Math.PI / 180.0 * x), B2.Length * Math.Sin(Math.PI / 180.0 * x));

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected superlattice
                RealEllipse superlattice = SelectedObject as RealEllipse;
                if (superlattice != null)
                { RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice); }

                ReciprocalEllipseSquare recSuperlattice = SelectedObject as ReciprocalEllipseSquare;
                if (recSuperlattice != null)
                { ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, recSuperlattice); }
            }
        }

        /// <summary>
        /// Places B2 at B1Angle + x degrees and keeps its length, leaving B1 alone. With B1Angle =
        /// 0 and x = 120, B2 ends at 120 degrees.
        /// </summary>
        private void UpdateBAngleAction(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                if (Double.IsNaN(x))
                {
                    return;
                }

                // Zero, which is also what a failed parse yields, would put B2 on B1's direction
                // and is rejected.
                if (x == 0)
                {
                    return;
                }

                if ((Math.Round(x, 8) % 1 == 0) && (x == Math.Round(BAngle, 2)))
                {
                    return;
                }

                B2 = new Vector(B2.Length * Math.Cos(Math.PI / 180.0 * (x + B1Angle)), B2.Length * Math.Sin(Math.PI / 180.0 * (x + B1Angle)));

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected superlattice
                RealEllipse superlattice = SelectedObject as RealEllipse;
                if (superlattice != null)
                { RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice); }

                ReciprocalEllipseSquare recSuperlattice = SelectedObject as ReciprocalEllipseSquare;
                if (recSuperlattice != null)
                { ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, recSuperlattice); }
            }
        }

        /// <summary>
        /// Stores M1 and rebuilds A1 as M1·A1s + M2·A2s, so A1 becomes a combination of the
        /// substrate vectors. With A1s = (3000, 0), A2s = (0, 3000), M1 = 2 and M2 = 1, the result
        /// is A1 = (6000, 3000); A2 is not touched.
        /// </summary>
        private void UpdateM1Action(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                if (!success || Double.IsNaN(x))
                {
                    return;
                }

                // Two-decimal no-change test on the factor itself, with no 1000 scaling; 0 has no
                // guard and can be stored.
                if ((Math.Round(x * 100, 8) % 1 == 0) && (x == Math.Round(M1, 2)))
                {
                    return;
                }

                // M1 must be set before the next line, since the formula reads the M1 property,
                // not x.
                M1 = x;

                A1 = M1 * A1s + M2 * A2s;

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected superlattice
                RealEllipse superlattice = SelectedObject as RealEllipse;
                if (superlattice != null)
                { RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice); }

                ReciprocalEllipseSquare recSuperlattice = SelectedObject as ReciprocalEllipseSquare;
                if (recSuperlattice != null)
                { ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, recSuperlattice); }
            }
        }

        /// <summary>
        /// Stores M2 and rebuilds A1 from the same formula. M2 also feeds A1, not A2: with A1s =
        /// (3000, 0), A2s = (0, 3000), M1 = 1 and M2 = 2, the result is A1 = (3000, 6000).
        /// </summary>
        private void UpdateM2Action(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;

            if (e != null)
            {
                TextBox textBox = e.OriginalSource as TextBox;
                double x;
                bool success = double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out x);

                if (!success || Double.IsNaN(x))
                {
                    return;
                }

                if ((Math.Round(x * 100, 8) % 1 == 0) && (x == Math.Round(M2, 2)))
                {
                    return;
                }

                M2 = x;

                // Runs after M2 is assigned so the new factor is used; the current M1 is read back
                // unchanged.
                A1 = M1 * A1s + M2 * A2s;

                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // update selected superlattice
                RealEllipse superlattice = SelectedObject as RealEllipse;
                if (superlattice != null)
                { RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice); }

                ReciprocalEllipseSquare recSuperlattice = SelectedObject as ReciprocalEllipseSquare;
                if (recSuperlattice != null)
                { ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, recSuperlattice); }
            }
        }
    }
}

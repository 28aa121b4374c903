/*
 * Handles the square-substrate view's commands. M3 and M4 edits recompute the superlattice vector
 * A2 and record snapshots of A1s, A2s, A1 and A2 on undoStack; UndoAction and RedoAction move
 * those snapshots between undoStack and redoStack and restore them. Saving copies view-model state
 * into an ExportDataSquare and writes it with XmlSerializer, while opening or dropping a file
 * reads one back and passes it to the shared substrateTypeViewModel resource. An overlay image is
 * loaded by OpenSpecificImage, reset by OriginalImageViewAction, and flipped by rebuilding
 * diffImageTransform from the current image parameters.
 */
using ProLEED.Model;
using ProLEED.Model.Rectangles;
using Microsoft.Win32;
using ProLEED.Model.DiffractionImage;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Size = System.Windows.Size;
using Point = System.Windows.Point;
using Matrix = System.Windows.Media.Matrix;
using Rectangle = System.Windows.Shapes.Rectangle;
using Transform = System.Windows.Media.Transform;
using MaterialDesignThemes.Wpf;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;


namespace ProLEED.ViewModel
{
    partial class SquareViewModel : ViewModelBase
    {
        #region Update M3 value
        /// <summary>
        /// Update the value for the M3 parameter.
        /// </summary>
        /// <param name="obj"> The object that triggered the update. </param>
        private void UpdateM3Action(object obj)
        {
            // The command passes the routed event as an untyped object; anything else makes the
            // cast yield null and the method does nothing.
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                var textBox = e.OriginalSource as TextBox;
                double result;
                // Input is parsed with the invariant culture, so the decimal separator is always a
                // dot whatever the system locale. Text that fails to parse or gives NaN leaves M3
                // unchanged.
                if (!double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out result) || double.IsNaN(result)) return;

                // Skips the update when the typed value has at most two decimals and equals M3
                // rounded to two places. For example, with M3 = 1.234567 and text "1.23",
                // Round(123.0, 8) % 1 is 0 and 1.23 == Round(M3, 2), so M3 keeps its unrounded
                // value and no undo entry is recorded. Scaling by 100 and rounding to 8 places
                // absorbs binary error, such as 1.23 * 100 giving 122.99999999999999.
                if (Math.Round(result * 100, 8) % 1 == 0 && result == Math.Round(M3, 2)) return;

                M3 = result;
                // A2 is the combination of the substrate vectors with M3 and M4 as coefficients.
                // For example, with A1s = (1, 0), A2s = (0, 1), M3 = 1 and M4 = 2, A2 becomes (1,
                // 2). A2 must be recomputed after M3 changes so that the snapshot below holds the
                // new vector.
                A2 = M3 * A1s + M4 * A2s;

                // Records the new state through the entry on top of the stack. This requires
                // undoStack to hold at least one entry, because Peek on an empty Stack throws. The
                // value returned by Insert becomes UndoCount.
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                // The selection outline follows the new superlattice only when a real-space or
                // reciprocal spot is selected; these two type tests do not overlap.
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
        #endregion

        #region Update M4 value
        /// <summary>
        /// Update the value for the M4 parameter.
        /// </summary>
        /// <param name="obj"> The object that triggered the update. </param>
        private void UpdateM4Action(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                var textBox = e.OriginalSource as TextBox;
                double result;
                // Same parsing rule as for M3: invariant culture, and NaN is rejected.
                if (!double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out result) || double.IsNaN(result)) return;

                // Same two-decimal check as for M3. A text equal to M4 rounded to two places does
                // not overwrite a more precise M4.
                if (Math.Round(result * 100, 8) % 1 == 0 && result == Math.Round(M4, 2)) return;

                M4 = result;
                // A2 uses the already stored M3 together with the new M4, so it always reflects
                // both coefficients.
                A2 = M3 * A1s + M4 * A2s;

                // A snapshot is taken only after A2 has been updated, so undo can return to this
                // exact vector set.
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
        #endregion

        #region Lattice original view
        /// <summary>
        /// Set the real canvas image to the original values.
        /// </summary>
        private void LatticeOriginalAction(object obj)
        {
            // Resets zoom and pan of the real-space canvas. Scale 1 and zero offsets give the
            // identity matrix.
            ScaleReal = 1.0;
            OffXReal = 0.0;
            OffYReal = 0.0;
            // The translation terms are the offsets multiplied by the scale, the same form used
            // wherever the view is zoomed. With zero offsets they are zero here.
            realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
            // Reassigning RenderTransform makes sure the canvas uses this transform object, even
            // if it was replaced elsewhere.
            realCanvas.RenderTransform = realMatrixTransform;
        }
        #endregion

        #region Diffraction original view
        /// <summary>
        /// Set the reciprocal canvas image to the original values.
        /// </summary>
        private void DiffractionOriginalAction(object obj)
        {
            // Same reset as for the lattice view, applied to the reciprocal canvas and its own
            // scale and offset values.
            ScaleRec = 1.0;
            OffXRec = 0.0;
            OffYRec = 0.0;
            // With ScaleRec = 1 and both offsets 0, this is the identity matrix.
            recMatrixTransform.Matrix = new Matrix(ScaleRec, 0, 0, ScaleRec, OffXRec * ScaleRec, OffYRec * ScaleRec);
            reciprocalCanvas.RenderTransform = recMatrixTransform;
        }
        #endregion

        #region Undo action
        /// <summary>
        /// Restores the last available change to the model.
        /// </summary>
        /// <param name="obj"> The object that triggered the undo. </param>
        private void UndoAction(object obj)
        {
            // Nothing to undo, so the selection outlines stay as they are.
            if (undoStack.Count == 0) return;
            // Hides both selection outlines first, because the restored vectors may no longer
            // match the spot they were drawn around.
            RealSelectedRectangle.Hide(realSelectedRectangle);
            ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);

            // this if ensures that the first step can be undone and redone in case of errors
            if (undoStack.Count > 1 && undoStack.Peek().IsSame(new UndoVectorModel(A1s, A2s, A1, A2)))
            {
                redoStack.Push(undoStack.Pop());
                RedoCount = redoStack.Count;
            }

            // The bottom entry is restored but never popped, so undoStack keeps its base state for
            // later Insert and Peek calls. Repeated undo at this point keeps reapplying that base
            // state.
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
            // Example with undoStack [S0, S1, S2] and the current state equal to S2. The check
            // above moves S2 to redoStack, leaving [S0, S1]. Here S1 is popped and restored, and
            // redoStack becomes [S2, S1].
            var previous = undoStack.Pop();
            A1s = previous.A1sUndo;
            A2s = previous.A2sUndo;
            A1 = previous.A1Undo;
            A2 = previous.A2Undo;
            // The restored entry goes onto redoStack, so the next redo first sees it as equal to
            // the current state and moves it back.
            redoStack.Push(previous);
            RedoCount = redoStack.Count;
        }
        #endregion

        #region Redo action
        /// <summary>
        /// Restores the last available undone change to the model.
        /// </summary>
        /// <param name="obj"> The object that triggered the redo. </param>
        private void RedoAction(object obj)
        {
            // Redo is possible only after an undo has filled redoStack. New edits go through
            // Insert and do not touch redoStack here.
            if (redoStack.Count == 0) return;
            RealSelectedRectangle.Hide(realSelectedRectangle);
            ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);

            // The top redo entry usually equals the current state, because UndoAction pushed the
            // state it restored. It is moved back to undoStack instead of being applied again.
            // Continuing the undo example, redoStack [S2, S1] becomes [S2], and S1 returns to
            // undoStack.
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

            // The next entry (S2 in the example) is applied and pushed onto undoStack, restoring
            // the stack to [S0, S1, S2].
            var next = redoStack.Pop();
            A1s = next.A1sUndo;
            A2s = next.A2sUndo;
            A1 = next.A1Undo;
            A2 = next.A2Undo;
            RedoCount = redoStack.Count;
            undoStack.Push(next);
            UndoCount = undoStack.Count;
        }
        #endregion

        #region Save model
        /// <summary>
        /// Populates the model that can be saved.
        /// </summary>
        private ExportDataSquare PopulateExportData()
        {
            // Substrate.Square is fixed here because this view model always exports a square
            // model. OpenSpecificModel dispatches on this value when the file is read back. Every
            // other member is a one-to-one copy of the current view-model property, so a new
            // setting appears in saved files only once it is added here.
            var result = new ExportDataSquare
            {
                SubstrateType = Substrate.Square,
                A1sExported = A1s,
                A2sExported = A2s,
                A1Exported = A1,
                A2Exported = A2,
                OriginXOffsetSubstrateExported = OriginXOffsetSubstrate,
                OriginYOffsetSubstrateExported = OriginYOffsetSubstrate,
                OriginXOffsetSuperlatticeExported = OriginXOffsetSuperlattice,
                OriginYOffsetSuperlatticeExported = OriginYOffsetSuperlattice,
                OutlineUnitCellRealSubstrateThicknessExported = OutlineUnitCellRealSubstrateThickness,
                OutlineUnitCellRealSuperlatticeThicknessExported = OutlineUnitCellRealSuperlatticeThickness,
                OutlineUnitCellReciprocalSubstrateThicknessExported = OutlineUnitCellReciprocalSubstrateThickness,
                OutlineUnitCellReciprocalSuperlatticeAThicknessExported = OutlineUnitCellReciprocalSuperlatticeAThickness,
                OutlineUnitCellReciprocalSuperlatticeBThicknessExported = OutlineUnitCellReciprocalSuperlatticeBThickness,
                OutlineUnitCellReciprocalSuperlatticeCThicknessExported = OutlineUnitCellReciprocalSuperlatticeCThickness,
                OutlineUnitCellReciprocalSuperlatticeDThicknessExported = OutlineUnitCellReciprocalSuperlatticeDThickness,
                OutlineSubstrateThicknessExported = OutlineSubstrateThickness,
                OutlineSuperlatticeThicknessExported = OutlineSuperlatticeThickness,
                RealCanvasWidthExported = RealCanvasWidth,
                RealCanvasHeightExported = RealCanvasHeight,
                ReciprocalCanvasWidthExported = ReciprocalCanvasWidth,
                ReciprocalCanvasHeightExported = ReciprocalCanvasHeight,
                RealSubstrateWidthExported = RealSubstrateWidth,
                RealSubstrateHeightExported = RealSubstrateHeight,
                RealSubstrateAngleExported = RealSubstrateAngle,
                RealSuperlatticeWidthExported = RealSuperlatticeWidth,
                RealSuperlatticeHeightExported = RealSuperlatticeHeight,
                RealSuperlatticeAngleExported = RealSuperlatticeAngle,
                ReciprocalSuperlatticeWidthExported = ReciprocalSuperlatticeWidth,
                ReciprocalSuperlatticeHeightExported = ReciprocalSuperlatticeHeight,
                ReciprocalSubstrateWidthExported = ReciprocalSubstrateWidth,
                ReciprocalSubstrateHeightExported = ReciprocalSubstrateHeight,
                A1sArrowThicknessExported = A1sArrowThickness,
                A1ArrowThicknessExported = A1ArrowThickness,
                B1sArrowThicknessExported = B1sArrowThickness,
                B1ArrowThicknessAExported = B1ArrowThicknessA,
                B1ArrowThicknessBExported = B1ArrowThicknessB,
                B1ArrowThicknessCExported = B1ArrowThicknessC,
                B1ArrowThicknessDExported = B1ArrowThicknessD,
                GridSubstrateThicknessExported = GridSubstrateThickness,
                GridSuperlatticeThicknessExported = GridSuperlatticeThickness,
                ArrowRealSubstrateFontSizeExported = ArrowRealSubstrateFontSize,
                ArrowRealSuperlatticeFontSizeExported = ArrowRealSuperlatticeFontSize,
                ArrowRecSubstrateFontSizeExported = ArrowRecSubstrateFontSize,
                ArrowRecSuperlatticeFontSizeExported = ArrowRecSuperlatticeFontSize,
                ScaleBarLatticeWidthExported = ScaleBarLatticeWidth,
                ScaleBarLatticeHeightExported = ScaleBarLatticeHeight,
                ScaleBarLatticeFontSizeExported = ScaleBarLatticeFontSize,
                ScaleBarDiffractionWidthExported = ScaleBarDiffractionWidth,
                ScaleBarDiffractionHeightExported = ScaleBarDiffractionHeight,
                ScaleBarDiffractionFontSizeExported = ScaleBarDiffractionFontSize,
                ScaleBarLatticeXPosExported = ScaleBarLatticeXPos,
                ScaleBarLatticeYPosExported = ScaleBarLatticeYPos,
                ScaleBarDiffractionXPosExported = ScaleBarDiffractionXPos,
                ScaleBarDiffractionYPosExported = ScaleBarDiffractionYPos,
                ShowSuperlatticeExported = ShowSuperlattice,
                IsRatioFixedExported = IsRatioFixed,
                IsA1FixedExported = IsA1Fixed,
                ShowDomainAExported = ShowDomainA,
                ShowDomainBExported = ShowDomainB,
                ShowDomainCExported = ShowDomainC,
                ShowDomainDExported = ShowDomainD,
                IsCommensurateExported = IsCommensurate,
                ShowRealSuperlatticeUnitCellExported = ShowRealSuperlatticeUnitCell,
                ShowRealSubstrateUnitCellExported = ShowRealSubstrateUnitCell,
                ShowReciprocalSubstrateUnitCellExported = ShowReciprocalSubstrateUnitCell,
                ShowReciprocalSuperlatticeAUnitCellExported = ShowReciprocalSuperlatticeAUnitCell,
                ShowReciprocalSuperlatticeBUnitCellExported = ShowReciprocalSuperlatticeBUnitCell,
                ShowReciprocalSuperlatticeCUnitCellExported = ShowReciprocalSuperlatticeCUnitCell,
                ShowReciprocalSuperlatticeDUnitCellExported = ShowReciprocalSuperlatticeDUnitCell,
                ShowRealSubstrateArrowsExported = ShowRealSubstrateArrows,
                ShowRealSuperlatticeArrowsExported = ShowRealSuperlatticeArrows,
                ShowReciprocalSubstrateArrowsExported = ShowReciprocalSubstrateArrows,
                ShowReciprocalSuperlatticeArrowsAExported = ShowReciprocalSuperlatticeArrowsA,
                ShowReciprocalSuperlatticeArrowsBExported = ShowReciprocalSuperlatticeArrowsB,
                ShowReciprocalSuperlatticeArrowsCExported = ShowReciprocalSuperlatticeArrowsC,
                ShowReciprocalSuperlatticeArrowsDExported = ShowReciprocalSuperlatticeArrowsD,
                ShowSubstrateGridExported = ShowSubstrateGrid,
                ShowSuperlatticeGridExported = ShowSuperlatticeGrid,
                ShowBothSubstrateUnitCellsExported = ShowBothSubstrateUnitCells,
                ShowBothSuperlatticeUnitCellsExported = ShowBothSuperlatticeUnitCells,
                ShowBothSubstrateArrowsExported = ShowBothSubstrateArrows,
                ShowBothSuperlatticeArrowsExported = ShowBothSuperlatticeArrows,
                ShowRealSubstrateArrowsLabelExported = ShowRealSubstrateArrowsLabel,
                ShowRealSuperlatticeArrowsLabelExported = ShowRealSuperlatticeArrowsLabel,
                ShowRecSubstrateArrowsLabelExported = ShowRecSubstrateArrowsLabel,
                ShowRecSuperlatticeArrowsLabelExported = ShowRecSuperlatticeArrowsLabel,
                ShowBothScalebarsExported = ShowBothScalebars,
                ShowLatticeScaleExported = ShowLatticeScale,
                ShowDiffractionScaleExported = ShowDiffractionScale,
                RealSubstrateOrderExported = RealSubstrateOrder,
                RealSuperlatticeOrderExported = RealSuperlatticeOrder,
                ReciprocalSubstrateOrderExported = ReciprocalSubstrateOrder,
                ReciprocalSuperlatticeOrderExported = ReciprocalSuperlatticeOrder,
                RealSubstrateColorOutExported = RealSubstrateColorOut,
                RealSubstrateColorInExported = RealSubstrateColorIn,
                RealSuperlatticeColorOutExported = RealSuperlatticeColorOut,
                RealSuperlatticeColorInExported = RealSuperlatticeColorIn,
                SpotsColorAExported = SpotsColorA,
                SpotsColorBExported = SpotsColorB,
                SpotsColorCExported = SpotsColorC,
                SpotsColorDExported = SpotsColorD,
                SpotsColorSubstrateExported = SpotsColorSubstrate,
                RealSubstrateUnitCellColorExported = RealSubstrateUnitCellColor,
                RealSuperlatticeUnitCellColorExported = RealSuperlatticeUnitCellColor,
                ReciprocalSubstrateUnitCellColorExported = ReciprocalSubstrateUnitCellColor,
                ReciprocalSuperlatticeAUnitCellColorExported = ReciprocalSuperlatticeAUnitCellColor,
                ReciprocalSuperlatticeBUnitCellColorExported = ReciprocalSuperlatticeBUnitCellColor,
                ReciprocalSuperlatticeCUnitCellColorExported = ReciprocalSuperlatticeCUnitCellColor,
                ReciprocalSuperlatticeDUnitCellColorExported = ReciprocalSuperlatticeDUnitCellColor,
                OutlineSubstrateColorExported = OutlineSubstrateColor,
                OutlineSuperlatticeColorExported = OutlineSuperlatticeColor,
                OutlineRealSubstrateUnitCellColorExported = OutlineRealSubstrateUnitCellColor,
                OutlineRealSuperlatticeUnitCellColorExported = OutlineRealSuperlatticeUnitCellColor,
                OutlineReciprocalSubstrateUnitCellColorExported = OutlineReciprocalSubstrateUnitCellColor,
                OutlineReciprocalSuperlatticeAUnitCellColorExported = OutlineReciprocalSuperlatticeAUnitCellColor,
                OutlineReciprocalSuperlatticeBUnitCellColorExported = OutlineReciprocalSuperlatticeBUnitCellColor,
                OutlineReciprocalSuperlatticeCUnitCellColorExported = OutlineReciprocalSuperlatticeCUnitCellColor,
                OutlineReciprocalSuperlatticeDUnitCellColorExported = OutlineReciprocalSuperlatticeDUnitCellColor,
                ArrowA1sColorExported = ArrowA1sColor,
                ArrowA1ColorExported = ArrowA1Color,
                ArrowB1sColorExported = ArrowB1sColor,
                ArrowB1ColorAExported = ArrowB1ColorA,
                ArrowB1ColorBExported = ArrowB1ColorB,
                ArrowB1ColorCExported = ArrowB1ColorC,
                ArrowB1ColorDExported = ArrowB1ColorD,
                RealCanvasColorExported = RealCanvasColor,
                ReciprocalCanvasColorExported = ReciprocalCanvasColor,
                GridSubstrateColorExported = GridSubstrateColor,
                GridSuperlatticeColorExported = GridSuperlatticeColor,
                ArrowRealSubstrateLabelColorExported = ArrowRealSubstrateLabelColor,
                ArrowRealSuperlatticeLabelColorExported = ArrowRealSuperlatticeLabelColor,
                ArrowRecSubstrateLabelColorExported = ArrowRecSubstrateLabelColor,
                ArrowRecSuperlatticeLabelColorExported = ArrowRecSuperlatticeLabelColor,
                ScaleBarLatticeColorExported = ScaleBarLatticeColor,
                ScaleBarDiffractionColorExported = ScaleBarDiffractionColor
            };

            // need to treat them individually
            foreach (var diffractionSubstrateItem in reciprocalCanvas.GetReciprocalSubstrateEllipses())
            {
                // Spot collections are not copied as whole lists; only each ellipse's Width and
                // Height are stored. This relies on ExportDataSquare having already created these
                // lists, since Add is called on them directly.
                result.ReciprocalEllipsesSubstrateExported.Add(new ReciprocalSubstrateEllipsesExport()
                {
                    Width = diffractionSubstrateItem.Width,
                    Height = diffractionSubstrateItem.Height
                });
            }
            // Superlattice spots are exported per domain A to D, each into its own list, so sizes
            // keep their domain when the model is loaded.
            foreach (var diffractionSuperlatticeAItem in reciprocalCanvas.GetReciprocalEllipses(
                Domain.A))
            {
                result.ReciprocalEllipsesSquareAExported.Add(new ReciprocalEllipsesSquareExport
                {
                    Width = diffractionSuperlatticeAItem.Width,
                    Height = diffractionSuperlatticeAItem.Height
                });
            }
            foreach (var diffractionSuperlatticeBItem in reciprocalCanvas.GetReciprocalEllipses(
                Domain.B))
            {
                result.ReciprocalEllipsesSquareBExported.Add(new ReciprocalEllipsesSquareExport
                {
                    Width = diffractionSuperlatticeBItem.Width,
                    Height = diffractionSuperlatticeBItem.Height
                });
            }
            foreach (var diffractionSuperlatticeCItem in reciprocalCanvas.GetReciprocalEllipses(
                Domain.C))
            {
                result.ReciprocalEllipsesSquareCExported.Add(new ReciprocalEllipsesSquareExport
                {
                    Width = diffractionSuperlatticeCItem.Width,
                    Height = diffractionSuperlatticeCItem.Height
                });
            }
            foreach (var diffractionSuperlatticeDItem in reciprocalCanvas.GetReciprocalEllipses(
                Domain.D))
            {
                result.ReciprocalEllipsesSquareDExported.Add(new ReciprocalEllipsesSquareExport
                {
                    Width = diffractionSuperlatticeDItem.Width,
                    Height = diffractionSuperlatticeDItem.Height
                });
            }

            // The export object is built fresh on each call and does not reference the canvas
            // elements.
            return result;
        }

        /// <summary>
        /// Saves a *.proleed model to the file system.
        /// </summary>
        /// <param name="obj">The current parameters associated with the lattice and diffraction.</param>
        private void SaveAction(object obj)
        {
            // The dialog, the export and the serialization are all inside this try, so any failure
            // ends in the same warning and no exception reaches the command.
            try
            {
                SaveFileDialog dialog = new SaveFileDialog
                {
                    Filter = "Proleed file (*.proleed)|*.proleed|All files (*.*)|*.*",
                    FileName = "Model"
                };

                // ShowDialog returns a nullable bool; only an explicit true, meaning a file was
                // chosen, leads to a save.
                if (dialog.ShowDialog() == true)
                {
                    // save the created format
                    var data = PopulateExportData();

                    // XmlSerializer writes the public readable and writable members of
                    // ExportDataSquare. The same type is used by OpenSpecificModel, so saved and
                    // loaded files share one format.
                    XmlSerializer serializer = new XmlSerializer(typeof(ExportDataSquare));
                    // The using block disposes the writer, which closes the file even when
                    // Serialize throws. A failure can still leave a partly written file behind.
                    using (StreamWriter writer = new StreamWriter(dialog.FileName))
                    {
                        serializer.Serialize(writer, data);
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Cannot save in this format.", "Warning", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        #endregion

        #region Open model
        /// <summary>
        /// Opens a file for selection to load a model.
        /// </summary>
        /// <param name="obj">The parameter holding the current model state.</param>
        private void OpenAction(object obj)
        {
            // The filter offers .proleed files first, while "All files" still lets other names be
            // picked. Their content must still deserialize as ExportDataSquare.
            OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = "Proleed file (*.proleed)|*.proleed|All files (*.*)|*.*",
            };

            if (dialog.ShowDialog() == true)
            {
                try
                {
                    // Errors from reading or deserializing the chosen file are caught here and
                    // shown as a warning instead of ending the command.
                    OpenSpecificModel(dialog.FileName);
                }
                catch (Exception)
                {
                    MessageBox.Show("Invalid image file.", "Input format", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

        }
        #endregion

        #region File drop service
        /// <summary>
        /// Checks whether the file is a proleed model and if it can be dropped in the drop zone.
        /// </summary>
        /// <param name="obj">The parameter holding the current model state.</param>
        private void FileDropAction(object obj)
        {
            // The cast to DragEventArgs and the file lookup are inside the try. A drop without
            // file data makes GetData return null, and indexing it throws NullReferenceException,
            // which the catch below ignores without a message.
            try
            {
                // to get the path of the file
                string file = ((string[])((DragEventArgs)obj).Data.GetData(DataFormats.FileDrop, false))[0];

                // Only the first dropped file is used. The extension check is case-sensitive, so a
                // name ending in ".PROLEED" is treated as an image.
                if (System.IO.Path.GetExtension(file) == ".proleed")
                {
                    OpenSpecificModel(file);
                }
                else
                {
                    // Any file without the model extension is tried as an image; an unreadable one
                    // throws and leads to the warning below.
                    OpenSpecificImage(file);
                }
            }
            catch (Exception e)
            {
                // do nothing if left without argument
                if (!(e is NullReferenceException))
                {
                    // Any exception other than NullReferenceException, such as a failed cast, a
                    // deserialization error or a bad image, produces this warning.
                    MessageBox.Show("Invalid input format.", "Input format", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

        }
        #endregion

        #region Open a specific model
        /// <summary>
        /// Loads a specified model based on the filepath argument.
        /// </summary>
        /// <param name="filePath"> The path of the file being loaded. </param>
        private void OpenSpecificModel(string filePath)
        {
            // The same serializer type as SaveAction reads the file. Exceptions are not caught
            // here but passed on to OpenAction or FileDropAction.
            XmlSerializer serializer = new XmlSerializer(typeof(ExportDataSquare));
            using (StreamReader reader = new StreamReader(filePath))
            using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                // The whole document is deserialized before any state changes, so a malformed file
                // leaves the current model untouched.
                var data = (ExportDataSquare)serializer.Deserialize(xmlReader);

                if (data.SubstrateType == Substrate.Square)
                {
                    // All three branches fetch the same resource and differ only in the Substrate
                    // value assigned. A SubstrateType other than these three makes the method
                    // return without applying the data.
                    SubstrateTypeViewModel squareModel = (SubstrateTypeViewModel)Application.Current.MainWindow.FindResource("substrateTypeViewModel");
                    // ExportData is assigned before Substrate in every branch, so the data is
                    // already in place when the substrate type changes.
                    squareModel.ExportData = data;
                    squareModel.Substrate = Substrate.Square;
                }
                else if (data.SubstrateType == Substrate.Hexagonal)
                {
                    SubstrateTypeViewModel hexagonalModel = (SubstrateTypeViewModel)Application.Current.MainWindow.FindResource("substrateTypeViewModel");
                    hexagonalModel.ExportData = data;
                    hexagonalModel.Substrate = Substrate.Hexagonal;
                }
                else if (data.SubstrateType == Substrate.Oblique)
                {
                    SubstrateTypeViewModel obliqueModel = (SubstrateTypeViewModel)Application.Current.MainWindow.FindResource("substrateTypeViewModel");
                    obliqueModel.ExportData = data;
                    obliqueModel.Substrate = Substrate.Oblique;
                }
            }
        }
        #endregion

        #region Bright diffraction colors
        /// <summary>
        /// Changes the white diffraction colors to black.
        /// </summary>
        private void BrightDiffractionAction(object obj)
        {
            // Changes the Color of the existing brush instead of replacing it, so each Fill must
            // be a SolidColorBrush that is not frozen. A frozen brush throws
            // InvalidOperationException, and any other brush type makes the cast throw. Elements
            // that share a brush all change together.
            foreach (ReciprocalEllipseSquare item in reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>())
            {
                ((SolidColorBrush)item.Fill).Color = Colors.Black;
            }

            // Substrate spots receive the same treatment, so all spots end up black on the white
            // background set below.
            foreach (ReciprocalSubstrate substrateSpot in reciprocalCanvas.Children.OfType<ReciprocalSubstrate>())
            {
                ((SolidColorBrush)substrateSpot.Fill).Color = Colors.Black;
            }

            // SetCurrentValue changes the background without removing a binding or style on the
            // property, so a later binding update can still replace it.
            reciprocalCanvas.SetCurrentValue(Panel.BackgroundProperty, Brushes.White);
        }
        #endregion

        #region Dark diffraction colors
        /// <summary>
        /// Changes the black diffraction colors to white.
        /// </summary>
        private void DarkDiffractionAction(object obj)
        {
            // The mirror of BrightDiffractionAction: the same in-place brush change, with white
            // spots on a black background.
            foreach (ReciprocalEllipseSquare item in reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>())
            {
                ((SolidColorBrush)item.Fill).Color = Colors.White;
            }
            foreach (ReciprocalSubstrate substrateSpot in reciprocalCanvas.Children.OfType<ReciprocalSubstrate>())
            {
                ((SolidColorBrush)substrateSpot.Fill).Color = Colors.White;
            }

            reciprocalCanvas.SetCurrentValue(Panel.BackgroundProperty, Brushes.Black);
        }
        #endregion

        #region Colored diffraction colors
        /// <summary>
        /// Sets the diffraction spot color parameters to those chosen in the parameter panel.
        /// </summary>
        private void ColoredDiffractionAction(object obj)
        {
            // New brushes are created here rather than existing ones being changed, so each domain
            // takes its colour from SpotsColorA to SpotsColorD. The bright and dark modes can then
            // modify these unfrozen brushes in place.
            foreach (var item in reciprocalCanvas.GetReciprocalEllipses(Domain.A))
            {
                item.Fill = new SolidColorBrush(SpotsColorA);
            }
            foreach (var item in reciprocalCanvas.GetReciprocalEllipses(Domain.B))
            {
                item.Fill = new SolidColorBrush(SpotsColorB);
            }
            foreach (var item in reciprocalCanvas.GetReciprocalEllipses(Domain.C))
            {
                item.Fill = new SolidColorBrush(SpotsColorC);
            }
            foreach (var item in reciprocalCanvas.GetReciprocalEllipses(Domain.D))
            {
                item.Fill = new SolidColorBrush(SpotsColorD);
            }

            // Substrate spots use SpotsColorSubstrate, and the background returns to
            // ReciprocalCanvasColor below, undoing the bright or dark mode.
            foreach (ReciprocalSubstrate substrateSpot in reciprocalCanvas.Children.OfType<ReciprocalSubstrate>())
            {
                substrateSpot.Fill = new SolidColorBrush(SpotsColorSubstrate);
            }

            reciprocalCanvas.SetCurrentValue(Panel.BackgroundProperty, new SolidColorBrush(ReciprocalCanvasColor));
        }
        #endregion

        #region Open image
        /// <summary>
        /// Opens an image from the filesystem for superposition with the diffraction.
        /// </summary>
        /// <param name="fileName"> The file name of the image that is uploaded. </param>
        private void OpenSpecificImage(string fileName)
        {

            // The single diffractionImage element is reused for each load. Removing it first
            // prevents adding it twice, which WPF rejects for a child that is already in the
            // panel.
            if (reciprocalCanvas.Children.Contains(diffractionImage))
            {
                reciprocalCanvas.Children.Remove(diffractionImage);
            }

            BitmapImage image = new BitmapImage();
            image.BeginInit();
            // Uri(fileName) requires an absolute path, which the file dialog and drop data
            // provide.
            image.UriSource = new Uri(fileName);
            // OnLoad decodes the whole image during EndInit, so the file is not held open
            // afterwards. It also means a file that is not a valid image throws here.
            image.CacheOption = BitmapCacheOption.OnLoad;
            // ImageSrc is assigned before EndInit, so the source is already set when EndInit runs
            // and is applied to the bound element.
            ImageSrc = image;
            image.EndInit();

            // The longer side is fitted to 70% of the canvas and the other side keeps the aspect
            // ratio. For example, on a 600-wide canvas an 800 x 400 image becomes 420 x 210. A
            // square image takes this branch.
            if (image.Width >= image.Height)
            {
                ImageWidth = 0.7 * reciprocalCanvasWidth;
                // The height is written to the backing field rather than the property, and its
                // change notification is raised by hand on the next line.
                imageHeight = ImageWidth * image.Height / image.Width;
                OnPropertyChanged("ImageHeight");
            }
            else
            {
                // For a portrait image, on a 500-high canvas a 300 x 600 image becomes 175 x 350.
                ImageHeight = 0.7 * reciprocalCanvasHeight;
                imageWidth = ImageHeight * image.Width / image.Height;
                OnPropertyChanged("ImageWidth");
            }

            // These sizes are what OriginalImageViewAction restores, so they must be stored before
            // it is called.
            initialImageWidth = ImageWidth;
            initialImageHeight = ImageHeight;
            // The element's size must be set before OriginalImageViewAction, because the centring
            // offsets are computed from diffractionImage.Width and Height.
            diffractionImage.Width = ImageWidth;
            diffractionImage.Height = ImageHeight;
            reciprocalCanvas.Children.Add(diffractionImage);
            // Resets angle, offsets, opacity and flips for the new image and rebuilds
            // diffImageTransform. The transform is then attached to the element.
            OriginalImageViewAction(null);
            diffractionImage.RenderTransform = diffImageTransform;
        }
        #endregion

        #region Upload image
        /// <summary>
        /// Opens a selection and checks if the file is possible to open.
        /// </summary>
        /// <param name="obj">The argument that triggered the change.</param>
        private void UploadImageAction(object obj)
        {

            // "All files" is the first filter entry, so every file is listed by default. A
            // non-image file fails in OpenSpecificImage and leads to the warning below.
            OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = "All files (*.*)|*.*|PNG (*.png)|*.png|JPEG (*.jpeg)|*.jpeg|TIFF (*.tiff)|*.tiff|BMP (*.bmp)|*.bmp",
            };
            if (dialog.ShowDialog() == true)
            {
                try
                {
                    // Load errors from OpenSpecificImage, such as an undecodable file, are caught
                    // and shown as a warning.
                    OpenSpecificImage(dialog.FileName);
                }
                catch (Exception)
                {
                    MessageBox.Show("Invalid inpur format.", "Input format", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }
        #endregion

        #region Original view for superposed image
        /// <summary>
        /// Sets the superposed image view to its original parameters.
        /// </summary>
        /// <param name="obj">The parameter that triggered the change.</param>
        private void OriginalImageViewAction(object obj)
        {
            // Places the image under the spots and clears rotation and flips before the transform
            // is rebuilt.
            IsImageOnTop = false;
            ImageAngle = 0.0;
            ImageWidth = initialImageWidth;
            ImageHeight = initialImageHeight;
            // Centres the image on the canvas. For example, a canvas 600 wide with a 420-wide
            // image gives ImageXOff = 300 - 210 = 90.
            ImageXOff = reciprocalCanvasWidth / 2 - diffractionImage.Width / 2;
            ImageYOff = reciprocalCanvasHeight / 2 - diffractionImage.Height / 2;
            // Half opacity lets the diffraction spots show through the overlay.
            ImageOpacity = 0.5;
            IsImageFlippedHorizontally = false;
            IsImageFlippedVertically = false;
            // The matrix is rebuilt from all current image parameters rather than combined with
            // the previous one, so repeated resets do not accumulate.
            diffImageTransform.Matrix = DiffractionTransform.Matrix(
                ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);
        }
        #endregion

        #region Image horizontal flip
        /// <summary>
        /// Flips the image horizontally.
        /// </summary>
        /// <param name="obj">The parameter that triggered the change.</param>
        private void ImageFlipHorizontallyAction(object obj)
        {
            // Toggles the flag, so two calls return the image to its previous orientation.
            IsImageFlippedHorizontally = !IsImageFlippedHorizontally;
            // The whole transform is rebuilt from the stored angle, scales, offsets and both
            // flags, so a flip keeps the current rotation and position.
            diffImageTransform.Matrix = DiffractionTransform.Matrix(
                ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);
        }
        #endregion

        #region Image vertical flip
        /// <summary>
        /// Flips the image vertically.
        /// </summary>
        /// <param name="obj">The parameter that triggered the change.</param>
        private void ImageFlipVerticallyAction(object obj)
        {
            // As with the horizontal flip, the flag toggles and the full matrix is rebuilt from
            // the current values.
            IsImageFlippedVertically = !IsImageFlippedVertically;
            diffImageTransform.Matrix = DiffractionTransform.Matrix(
                ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);
        }
        #endregion

        #region Remove image
        /// <summary>
        /// Removes the diffraction image from the window.
        /// </summary>
        /// <param name="obj">The parameter that triggered the change.</param>
        private void RemoveImageAction(object obj)
        {
            // Clears the source and takes the element off the canvas. initialImageWidth and
            // initialImageHeight stay as they are until the next image is loaded.
            ImageSrc = null;
            reciprocalCanvas.Children.Remove(diffractionImage);
        }
        #endregion
    }
}

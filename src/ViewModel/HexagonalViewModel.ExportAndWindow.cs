/*
 * Rebuilds the diffraction (reciprocal) canvas of the hexagonal model when its orders change,
 * exports both canvases to SVG and raster images, and handles the window and application commands.
 * UpdateReciprocalOrder takes a snapshot of the spot sizes through PopulateExportData before it
 * clears the canvas. It then redraws the substrate grid and the six domain grids, adds the element
 * fields held by the view model back onto the canvas, and copies the old sizes back by grid
 * position. The SVG export sends every element through one SVGRenderer in a fixed paint order, and
 * the same Show flags that control the canvas decide what is written. Raster exports hide the
 * selection rectangle before they pass the canvas to ExportActions. The window actions work on
 * mWindow and Application.Current, and StateChangedAction refreshes the chrome bindings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using ProLEED.Model;
using ProLEED.View;

namespace ProLEED.ViewModel
{
    /// <summary>
    /// Reciprocal order rebuild, exports and window actions of the hexagonal model.
    /// </summary>
    partial class HexagonalViewModel : ViewModelBase
    {
        #region Reciprocal order

        /// <summary>
        /// Rebuilds the reciprocal canvas for new substrate and superlattice orders, keeping the
        /// size of every spot that is in both the old and the new grid. An order N gives a
        /// (2N+1) by (2N+1) grid per lattice and domain, the smaller grid centred in the larger.
        /// </summary>
        private void UpdateReciprocalOrder(int newSubstrateReciprocalSpaceOrder, int previousSubstrateReciprocalSpaceOrder,
                                        int newSuperlatticeReciprocalSpaceOrder, int previousSuperlatticeOrder)
        {
            // Both confirmations come before anything is cleared, so a No leaves the canvas as it
            // was.
            if (newSubstrateReciprocalSpaceOrder != previousSubstrateReciprocalSpaceOrder && newSubstrateReciprocalSpaceOrder > 49 &&
                MessageBox.Show($"High orders are resource demanding. Do you want to proceed with {newSubstrateReciprocalSpaceOrder}?",
                $"Substrate order: {newSubstrateReciprocalSpaceOrder}",
                MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                // Returning here skips the whole rebuild, including a superlattice change asked
                // for in the same call, even when only the substrate order was refused.
                return;
            }
            // The prompt appears only when the order actually changes and the new value is 50 or
            // more. Re-applying a high order that is already in place asks nothing.
            if (newSuperlatticeReciprocalSpaceOrder != previousSuperlatticeOrder && newSuperlatticeReciprocalSpaceOrder > 49 &&
                MessageBox.Show($"High orders are resource demanding. Do you want to proceed with {newSuperlatticeReciprocalSpaceOrder}?",
                $"Superlattice order: {newSuperlatticeReciprocalSpaceOrder}",
                MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }

            // The current spot sizes are taken before the canvas is cleared.
            ExportDataSquare exportData = PopulateExportData();
            // Clearing also takes the unit cells, arrows, labels, scale bar and image off the
            // canvas. Each of these fields is added back below, and a WPF element has to be off
            // the canvas before it can be added again.
            reciprocalCanvas.Children?.Clear();

            // The value 300 is the fallback size, used when the old canvas had no substrate spots
            // to copy from.
            double ellipseWidth = 300;
            double ellipseHeight = 300;
            if (exportData.ReciprocalEllipsesSubstrateExported.Count > 0)
            {
                ellipseWidth = exportData.ReciprocalEllipsesSubstrateExported[0].Width;
                ellipseHeight = exportData.ReciprocalEllipsesSubstrateExported[0].Height;
            }
            // Every new spot starts at the old first spot's size. The index loops below overwrite
            // each position that exists in both grids, so only spots outside the old grid keep
            // this starting size.
            reciprocalCanvas.AddSubstrateSpots(newSubstrateReciprocalSpaceOrder, B1s, B2s, Domain.A, SpotsColorSubstrate, ellipseWidth, ellipseHeight);

            // All six domains start from the size of domain A's first spot; the loops below then
            // put back each spot's own size.
            double ellipseWidthHex = 300;
            // The hexagonal fallback works the same way as the substrate one, but it reads domain
            // A's first spot for all six domains.
            double ellipseHeightHex = 300;
            if (exportData.ReciprocalEllipsesSquareAExported.Count > 0)
            {
                ellipseWidthHex = exportData.ReciprocalEllipsesSquareAExported[0].Width;
                ellipseHeightHex = exportData.ReciprocalEllipsesSquareAExported[0].Height;
            }
            // Domains F to A, as in the new model, so domain A is drawn on top.
            reciprocalCanvas.AddReciprocalEllipsesHex(newSuperlatticeReciprocalSpaceOrder, B1, B2, Domain.F, SpotsColorFHex, ellipseWidthHex, ellipseHeightHex);
            reciprocalCanvas.AddReciprocalEllipsesHex(newSuperlatticeReciprocalSpaceOrder, B1, B2, Domain.E, SpotsColorEHex, ellipseWidthHex, ellipseHeightHex);
            reciprocalCanvas.AddReciprocalEllipsesHex(newSuperlatticeReciprocalSpaceOrder, B1, B2, Domain.D, SpotsColorDHex, ellipseWidthHex, ellipseHeightHex);
            reciprocalCanvas.AddReciprocalEllipsesHex(newSuperlatticeReciprocalSpaceOrder, B1, B2, Domain.C, SpotsColorCHex, ellipseWidthHex, ellipseHeightHex);
            reciprocalCanvas.AddReciprocalEllipsesHex(newSuperlatticeReciprocalSpaceOrder, B1, B2, Domain.B, SpotsColorBHex, ellipseWidthHex, ellipseHeightHex);
            reciprocalCanvas.AddReciprocalEllipsesHex(newSuperlatticeReciprocalSpaceOrder, B1, B2, Domain.A, SpotsColorAHex, ellipseWidthHex, ellipseHeightHex);

            // The unit cells and the selection rectangles are added after the spots, so they are
            // drawn above them. The domain cells follow the same F to A order as the spots.
            reciprocalCanvas.Children.Add(reciprocalSubstrateUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeFUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeEUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeDUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeCUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeBUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeAUnitCell);
            reciprocalCanvas.Children.Add(selectReciprocalRectangle);
            reciprocalCanvas.Children.Add(reciprocalSelectedRectangleSquare);
            // The new spots are visible, so the domain switches are applied to them again.
            HideSuperlattice.HideHex(reciprocalCanvas, Domain.F, ShowDomainF);
            HideSuperlattice.HideHex(reciprocalCanvas, Domain.E, ShowDomainE);
            HideSuperlattice.HideHex(reciprocalCanvas, Domain.D, ShowDomainD);
            HideSuperlattice.HideHex(reciprocalCanvas, Domain.C, ShowDomainC);
            HideSuperlattice.HideHex(reciprocalCanvas, Domain.B, ShowDomainB);
            HideSuperlattice.HideHex(reciprocalCanvas, Domain.A, ShowDomainA);

            // List index i is the row-major grid position of a spot in its lattice.
            List<ReciprocalSubstrate> lstReciprocalSubstrate = reciprocalCanvas.Children.OfType<ReciprocalSubstrate>().ToList();
            // The copy loops below index these lists and the snapshot lists with the same
            // row-major arithmetic, so both must come from the same enumeration order of the
            // canvas.
            List<ReciprocalEllipseHex> lstReciprocalHexF = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.F).ToList();
            List<ReciprocalEllipseHex> lstReciprocalHexE = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.E).ToList();
            List<ReciprocalEllipseHex> lstReciprocalHexD = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.D).ToList();
            List<ReciprocalEllipseHex> lstReciprocalHexC = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.C).ToList();
            List<ReciprocalEllipseHex> lstReciprocalHexB = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.B).ToList();
            List<ReciprocalEllipseHex> lstReciprocalHexA = reciprocalCanvas.GetReciprocalEllipsesHex(Domain.A).ToList();

            //substrate update
            if (previousSubstrateReciprocalSpaceOrder < newSubstrateReciprocalSpaceOrder)
            {
                // A larger grid: the old grid maps into its middle, offset by (N-P)*(2N+2).
                int indxComb = 0;
                // The loops run over the old, smaller grid, and indxComb walks the old snapshot
                // one spot at a time.
                for (int j = 0; j < 2 * previousSubstrateReciprocalSpaceOrder + 1; j++)
                {
                    for (int i = 0; i < 2 * previousSubstrateReciprocalSpaceOrder + 1; i++)
                    {
                        // The offset (N-P)*(2N+2) is N-P rows of width 2N+1 plus N-P columns. For
                        // example, P=1 and N=2 map the old 3x3 grid into the 5x5 grid starting at
                        // index 6 (row 1, column 1), and the old centre 4 lands on 6+5+1=12, the
                        // new centre.
                        int indx = (newSubstrateReciprocalSpaceOrder - previousSubstrateReciprocalSpaceOrder) * (2 * newSubstrateReciprocalSpaceOrder + 2)
                                + (2 * newSubstrateReciprocalSpaceOrder + 1) * j + i;
                        // Each new spot takes the width and height of the old spot at the same
                        // reciprocal position, so a resized spot keeps its size when the grid
                        // grows.
                        lstReciprocalSubstrate[indx].Width = exportData.ReciprocalEllipsesSubstrateExported[indxComb].Width;
                        lstReciprocalSubstrate[indx].Height = exportData.ReciprocalEllipsesSubstrateExported[indxComb].Height;
                        indxComb++;
                    }
                }
            }
            else
            {
                // A smaller or equal grid: the middle of the old grid is copied.
                int indxComb = 0;
                // This branch also handles equal orders. There the offset is zero and every spot
                // is copied back onto its own index.
                for (int j = 0; j < 2 * newSubstrateReciprocalSpaceOrder + 1; j++)
                {
                    for (int i = 0; i < 2 * newSubstrateReciprocalSpaceOrder + 1; i++)
                    {
                        // The arithmetic is mirrored for a smaller grid. For example, P=2 and N=1
                        // start reading the old list at 1*6=6, and the nine spots copied go into
                        // new indices 0 to 8.
                        int indx = (previousSubstrateReciprocalSpaceOrder - newSubstrateReciprocalSpaceOrder) * (2 * previousSubstrateReciprocalSpaceOrder + 2)
                                + (2 * previousSubstrateReciprocalSpaceOrder + 1) * j + i;
                        // Old spots outside the new grid are never read, so their sizes are
                        // dropped.
                        lstReciprocalSubstrate[indxComb].Width = exportData.ReciprocalEllipsesSubstrateExported[indx].Width;
                        lstReciprocalSubstrate[indxComb].Height = exportData.ReciprocalEllipsesSubstrateExported[indx].Height;
                        indxComb++;
                    }
                }
            }

            //superlattice update, the same mapping for all six domains
            if (previousSuperlatticeOrder < newSuperlatticeReciprocalSpaceOrder)
            {
                int indxComb = 0;
                // All six domains are drawn at the same superlattice order, so one index pair
                // serves every domain in the same pass.
                for (int j = 0; j < 2 * previousSuperlatticeOrder + 1; j++)
                {
                    for (int i = 0; i < 2 * previousSuperlatticeOrder + 1; i++)
                    {
                        // This uses the same centring offset as the substrate, computed with the
                        // superlattice orders.
                        int indx = (newSuperlatticeReciprocalSpaceOrder - previousSuperlatticeOrder) * (2 * newSuperlatticeReciprocalSpaceOrder + 2)
                                + (2 * newSuperlatticeReciprocalSpaceOrder + 1) * j + i;
                        // The snapshot lists are read with indxComb, the position in the old grid,
                        // and the new lists with indx.
                        lstReciprocalHexF[indx].Width = exportData.ReciprocalEllipsesSquareFExported[indxComb].Width;
                        lstReciprocalHexF[indx].Height = exportData.ReciprocalEllipsesSquareFExported[indxComb].Height;
                        lstReciprocalHexE[indx].Width = exportData.ReciprocalEllipsesSquareEExported[indxComb].Width;
                        lstReciprocalHexE[indx].Height = exportData.ReciprocalEllipsesSquareEExported[indxComb].Height;
                        lstReciprocalHexD[indx].Width = exportData.ReciprocalEllipsesSquareDExported[indxComb].Width;
                        lstReciprocalHexD[indx].Height = exportData.ReciprocalEllipsesSquareDExported[indxComb].Height;
                        lstReciprocalHexC[indx].Width = exportData.ReciprocalEllipsesSquareCExported[indxComb].Width;
                        lstReciprocalHexC[indx].Height = exportData.ReciprocalEllipsesSquareCExported[indxComb].Height;
                        lstReciprocalHexB[indx].Width = exportData.ReciprocalEllipsesSquareBExported[indxComb].Width;
                        lstReciprocalHexB[indx].Height = exportData.ReciprocalEllipsesSquareBExported[indxComb].Height;
                        lstReciprocalHexA[indx].Width = exportData.ReciprocalEllipsesSquareAExported[indxComb].Width;
                        lstReciprocalHexA[indx].Height = exportData.ReciprocalEllipsesSquareAExported[indxComb].Height;
                        indxComb++;
                    }
                }
            }
            else
            {
                int indxComb = 0;
                // A shrinking or equal superlattice order copies the centre of each old domain
                // grid, as the substrate branch does.
                for (int j = 0; j < 2 * newSuperlatticeReciprocalSpaceOrder + 1; j++)
                {
                    for (int i = 0; i < 2 * newSuperlatticeReciprocalSpaceOrder + 1; i++)
                    {
                        // The offset here is taken in the old, larger grid, so indx reads the
                        // snapshot and indxComb fills the new lists from the start.
                        int indx = (previousSuperlatticeOrder - newSuperlatticeReciprocalSpaceOrder) * (2 * previousSuperlatticeOrder + 2)
                                + (2 * previousSuperlatticeOrder + 1) * j + i;
                        lstReciprocalHexF[indxComb].Width = exportData.ReciprocalEllipsesSquareFExported[indx].Width;
                        lstReciprocalHexF[indxComb].Height = exportData.ReciprocalEllipsesSquareFExported[indx].Height;
                        lstReciprocalHexE[indxComb].Width = exportData.ReciprocalEllipsesSquareEExported[indx].Width;
                        lstReciprocalHexE[indxComb].Height = exportData.ReciprocalEllipsesSquareEExported[indx].Height;
                        lstReciprocalHexD[indxComb].Width = exportData.ReciprocalEllipsesSquareDExported[indx].Width;
                        lstReciprocalHexD[indxComb].Height = exportData.ReciprocalEllipsesSquareDExported[indx].Height;
                        lstReciprocalHexC[indxComb].Width = exportData.ReciprocalEllipsesSquareCExported[indx].Width;
                        lstReciprocalHexC[indxComb].Height = exportData.ReciprocalEllipsesSquareCExported[indx].Height;
                        lstReciprocalHexB[indxComb].Width = exportData.ReciprocalEllipsesSquareBExported[indx].Width;
                        lstReciprocalHexB[indxComb].Height = exportData.ReciprocalEllipsesSquareBExported[indx].Height;
                        lstReciprocalHexA[indxComb].Width = exportData.ReciprocalEllipsesSquareAExported[indx].Width;
                        lstReciprocalHexA[indxComb].Height = exportData.ReciprocalEllipsesSquareAExported[indx].Height;
                        indxComb++;
                    }
                }
            }

            // Arrows, labels and scale bar are added last so they draw above the spots.
            reciprocalCanvas.Children.Add(reciprocalB1sArrow);
            reciprocalCanvas.Children.Add(reciprocalB2sArrow);
            reciprocalCanvas.Children.Add(reciprocalB1ArrowF);
            reciprocalCanvas.Children.Add(reciprocalB2ArrowF);
            reciprocalCanvas.Children.Add(reciprocalB1ArrowE);
            reciprocalCanvas.Children.Add(reciprocalB2ArrowE);
            reciprocalCanvas.Children.Add(reciprocalB1ArrowD);
            reciprocalCanvas.Children.Add(reciprocalB2ArrowD);
            reciprocalCanvas.Children.Add(reciprocalB1ArrowC);
            reciprocalCanvas.Children.Add(reciprocalB2ArrowC);
            reciprocalCanvas.Children.Add(reciprocalB1ArrowB);
            reciprocalCanvas.Children.Add(reciprocalB2ArrowB);
            reciprocalCanvas.Children.Add(reciprocalB1ArrowA);
            reciprocalCanvas.Children.Add(reciprocalB2ArrowA);

            // The labels come after every arrow, so they are drawn over the arrows they name.
            reciprocalCanvas.Children.Add(a1ArrowRecLabel);
            reciprocalCanvas.Children.Add(a2ArrowRecLabel);
            reciprocalCanvas.Children.Add(s1ArrowRecLabel);
            reciprocalCanvas.Children.Add(s2ArrowRecLabel);

            // The scale bar and its label are the last fixed elements, after the labels.
            reciprocalCanvas.Children.Add(diffractionScaleBar);
            reciprocalCanvas.Children.Add(diffractionScaleBarLabel);

            // The diffraction image goes back only when one is loaded.
            if (ImageSrc != null)
            {
                // The image is appended after everything else, so by child order it is drawn over
                // the rest unless a z-index says otherwise. The clear above removed it, and it
                // stays off while no image is loaded.
                reciprocalCanvas.Children.Add(diffractionImage);
            }
        }

        #endregion

        #region Export Actions

        /// <summary>
        /// Writes the diffraction view to SVG after the options and file dialogs; cancelling either
        /// writes nothing. Domains are written F to A, so domain A ends up on top.
        /// </summary>
        private void ExportReciprocalToSVGAction(object obj)
        {
            // Any exception from either dialog, from the renderer's constructor or from a write
            // call ends here with one message. A file that was already created can be left partly
            // written.
            try
            {
                // The options window is modal. Its result decides whether anything happens, and
                // its DataContext carries the chosen options.
                var exportSVGWindow = new ExportSVGWindow();
                if (exportSVGWindow.ShowDialog() == true)
                {
                    // If the DataContext is not an ExportSVGViewModel, the export stops silently
                    // with no message.
                    if (exportSVGWindow.DataContext is ExportSVGViewModel exportSVGViewModel)
                    {
                        var saveFileDialog = new SaveFileDialog
                        {
                            Filter   = "SVG (*.svg)|*.svg|All files (*.*)|*.*",
                            FileName = "Diffraction"
                        };

                        if (saveFileDialog.ShowDialog() == true)
                        {
                            // The using declaration disposes the renderer at the end of this
                            // block, and also when a write call throws.
                            using var svgRenderer = new SVGRenderer(ReciprocalCanvasWidth, ReciprocalCanvasHeight, saveFileDialog.FileName, exportSVGViewModel.IsClipped, exportSVGViewModel.ExportWidth, exportSVGViewModel.ExportSVGunits, exportSVGViewModel.GroupObjects);
                            // Begin must come first and the definitions must come before the
                            // shapes, because the background, spots and cells are written after
                            // them.
                            svgRenderer.Begin();
                            svgRenderer.SVGWriteReciprocalDefinitions();

                            // Write the background and the spots
                            svgRenderer.SVGWriteReciprocalBackground(reciprocalCanvas);
                            // Substrate spots are always written. Each domain is written only when
                            // its Show flag is on, matching what the canvas displays.
                            svgRenderer.SVGWriteSubstrateSpots(reciprocalCanvas);
                            if (ShowDomainF)
                            {
                                svgRenderer.SVGWriteDomainFSpotsHex(reciprocalCanvas);
                            }
                            if (ShowDomainE)
                            {
                                svgRenderer.SVGWriteDomainESpotsHex(reciprocalCanvas);
                            }
                            if (ShowDomainD)
                            {
                                svgRenderer.SVGWriteDomainDSpotsHex(reciprocalCanvas);
                            }
                            if (ShowDomainC)
                            {
                                svgRenderer.SVGWriteDomainCSpotsHex(reciprocalCanvas);
                            }
                            if (ShowDomainB)
                            {
                                svgRenderer.SVGWriteDomainBSpotsHex(reciprocalCanvas);
                            }
                            if (ShowDomainA)
                            {
                                svgRenderer.SVGWriteDomainASpotsHex(reciprocalCanvas);
                            }

                            // Write the unit cells
                            if (ShowReciprocalSubstrateUnitCell)
                            {
                                // Each unit cell has its own visibility flag, separate from the
                                // flag for its domain's spots.
                                svgRenderer.SVGWriteReciprocalUnitCellSubstrate(reciprocalSubstrateUnitCell);
                            }
                            if (ShowReciprocalSuperlatticeFUnitCell)
                            {
                                svgRenderer.SVGWriteReciprocalUnitCellDomainF(reciprocalSuperlatticeFUnitCell);
                            }
                            if (ShowReciprocalSuperlatticeEUnitCell)
                            {
                                svgRenderer.SVGWriteReciprocalUnitCellDomainE(reciprocalSuperlatticeEUnitCell);
                            }
                            if (ShowReciprocalSuperlatticeDUnitCell)
                            {
                                svgRenderer.SVGWriteReciprocalUnitCellDomainD(reciprocalSuperlatticeDUnitCell);
                            }
                            if (ShowReciprocalSuperlatticeCUnitCell)
                            {
                                svgRenderer.SVGWriteReciprocalUnitCellDomainC(reciprocalSuperlatticeCUnitCell);
                            }
                            if (ShowReciprocalSuperlatticeBUnitCell)
                            {
                                svgRenderer.SVGWriteReciprocalUnitCellDomainB(reciprocalSuperlatticeBUnitCell);
                            }
                            if (ShowReciprocalSuperlatticeAUnitCell)
                            {
                                svgRenderer.SVGWriteReciprocalUnitCellDomainA(reciprocalSuperlatticeAUnitCell);
                            }

                            // Write the arrows
                            if (ShowReciprocalSubstrateArrows)
                            {
                                // Each arrow pair has its own flag, so arrows can be exported for
                                // a domain whose spots are hidden.
                                svgRenderer.SVGWriteReciprocalArrowSubstrate(reciprocalB1sArrow, reciprocalB2sArrow);
                            }
                            if (ShowReciprocalSuperlatticeArrowsF)
                            {
                                svgRenderer.SVGWriteReciprocalArrowDomainF(reciprocalB1ArrowF, reciprocalB2ArrowF);
                            }
                            if (ShowReciprocalSuperlatticeArrowsE)
                            {
                                svgRenderer.SVGWriteReciprocalArrowDomainE(reciprocalB1ArrowE, reciprocalB2ArrowE);
                            }
                            if (ShowReciprocalSuperlatticeArrowsD)
                            {
                                svgRenderer.SVGWriteReciprocalArrowDomainD(reciprocalB1ArrowD, reciprocalB2ArrowD);
                            }
                            if (ShowReciprocalSuperlatticeArrowsC)
                            {
                                svgRenderer.SVGWriteReciprocalArrowDomainC(reciprocalB1ArrowC, reciprocalB2ArrowC);
                            }
                            if (ShowReciprocalSuperlatticeArrowsB)
                            {
                                svgRenderer.SVGWriteReciprocalArrowDomainB(reciprocalB1ArrowB, reciprocalB2ArrowB);
                            }
                            if (ShowReciprocalSuperlatticeArrowsA)
                            {
                                svgRenderer.SVGWriteReciprocalArrowDomainA(reciprocalB1ArrowA, reciprocalB2ArrowA);
                            }

                            // Write the labels, only where their arrows are shown
                            if (ShowReciprocalSubstrateArrows && ShowRecSubstrateArrowsLabel)
                            {
                                svgRenderer.SVGWriteRecArrowSubstrateLabels(a1ArrowRecLabel, a2ArrowRecLabel, ArrowRecSubstrateLabelColor, ArrowRecSubstrateFontSize);
                            }
                            // The superlattice labels depend only on domain A's arrow flag. With
                            // domain A's arrows off, no superlattice labels are written, even if
                            // other domains show their arrows.
                            if (ShowReciprocalSuperlatticeArrowsA && ShowRecSuperlatticeArrowsLabel)
                            {
                                svgRenderer.SVGWriteRecArrowSuperlatticeLabels(s1ArrowRecLabel, s2ArrowRecLabel, ArrowRecSuperlatticeLabelColor, ArrowRecSuperlatticeFontSize);
                            }

                            // Write the scalebar
                            if (ShowDiffractionScale)
                            {
                                // The scale bar gets its current size, font, position and colour
                                // from the view model, not from the canvas.
                                svgRenderer.SVGWriteDiffractionScalebar(diffractionScaleBarLabel, diffractionScaleBar, ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionFontSize,
                                                                        ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionColor);
                            }

                            // EndGrouping closes the group that the renderer may have opened, and
                            // it must run before End finishes the file.
                            svgRenderer.EndGrouping();
                            svgRenderer.End();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The same text is used for every failure, whether it comes from the dialogs or
                // from writing.
                MessageBox.Show("Cannot save in this format.", "Warning", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// The selection rectangle is hidden first so that it is not part of the exported image.
        /// </summary>
        private void ExportRealToPNGAction(object obj)
        {
            // Each raster export pairs a canvas with its own selection rectangle and a default
            // file name. Nothing here shows the rectangle again after the export.
            Rectangles.RealSelectedRectangle.Hide(realSelectedRectangle);
            ExportActions.ExportSelectedCanvasPNG(realCanvas, "Lattice");
        }

        private void ExportReciprocalToPNGAction(object obj)
        {
            // The reciprocal exports hide the square selection rectangle, the one
            // UpdateReciprocalOrder adds back onto the canvas.
            Rectangles.ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
            ExportActions.ExportSelectedCanvasPNG(reciprocalCanvas, "Diffraction");
        }

        private void ExportRealToJPEGAction(object obj)
        {
            Rectangles.RealSelectedRectangle.Hide(realSelectedRectangle);
            ExportActions.ExportSelectedCanvasJPEG(realCanvas, "Lattice");
        }

        private void ExportReciprocalToJPEGAction(object obj)
        {
            Rectangles.ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
            ExportActions.ExportSelectedCanvasJPEG(reciprocalCanvas, "Diffraction");
        }

        private void ExportRealToTIFFAction(object obj)
        {
            Rectangles.RealSelectedRectangle.Hide(realSelectedRectangle);
            ExportActions.ExportSelectedCanvasTIFF(realCanvas, "Lattice");
        }

        private void ExportReciprocalToTIFFAction(object obj)
        {
            Rectangles.ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
            ExportActions.ExportSelectedCanvasTIFF(reciprocalCanvas, "Diffraction");
        }

        private void ExportRealToBMPAction(object obj)
        {
            Rectangles.RealSelectedRectangle.Hide(realSelectedRectangle);
            ExportActions.ExportSelectedCanvasBMP(realCanvas, "Lattice");
        }

        private void ExportReciprocalToBMPAction(object obj)
        {
            Rectangles.ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
            ExportActions.ExportSelectedCanvasBMP(reciprocalCanvas, "Diffraction");
        }

        #endregion

        #region Window and application actions

        /// <summary>
        /// This shuts down at once, without the confirmation that ExitApplicationAction asks for.
        /// </summary>
        private void CloseAction(object obj) => Application.Current.Shutdown();

        /// <summary>
        /// Toggles between maximized and normal.
        /// </summary>
        private void MaximizeAction(object obj) => mWindow.WindowState ^= WindowState.Maximized;

        /// <summary>
        /// Minimize is a plain assignment. Restoring is left to the window itself, since
        /// MaximizeAction only toggles the Maximized flag.
        /// </summary>
        private void MinimizeAction(object obj) => mWindow.WindowState = WindowState.Minimized;

        /// <summary>
        /// The window chrome sizes depend on the window state, so their bindings are refreshed.
        /// </summary>
        private void StateChangedAction(object obj)
        {
            // Each name raised here has to match a bound property, or that binding keeps the size
            // it had before the state change.
            OnPropertyChanged(nameof(ResizeBorderThickness));
            OnPropertyChanged(nameof(OuterMarginSize));
            OnPropertyChanged(nameof(OuterMarginSizeThickness));
            OnPropertyChanged(nameof(WindowRadius));
            OnPropertyChanged(nameof(WindowCornerRadius));
            OnPropertyChanged(nameof(InnerContentPadding));
        }

        /// <summary>
        /// Restores the default lattice scale bar of the new model and redraws it.
        /// </summary>
        private void OriginalScaleBarLatticeAction(object obj)
        {
            // The position goes back to zero, and the size and font go back to fixed defaults.
            ScaleBarLatticeXPos = 0;
            ScaleBarLatticeYPos = 0;
            ScaleBarLatticeWidth = 5000;
            ScaleBarLatticeHeight = 200;
            ScaleBarLatticeFontSize = 1500;
            // Update reads the values just assigned, so it has to come after the assignments.
            LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel, ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);
        }

        /// <summary>
        /// Restores the default diffraction scale bar of the new model and redraws it.
        /// </summary>
        private void OriginalScaleBarDiffractionAction(object obj)
        {
            ScaleBarDiffractionXPos = 0;
            ScaleBarDiffractionYPos = 0;
            // The diffraction defaults are four times the lattice bar's width and height (20000 by
            // 800 against 5000 by 200), with a font of 5500 against 1500.
            ScaleBarDiffractionWidth = 20000;
            ScaleBarDiffractionHeight = 800;
            ScaleBarDiffractionFontSize = 5500;
            DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel, ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);
        }

        /// <summary>
        /// A right-button release resets the view of that canvas.
        /// </summary>
        private void MouseRightButtonUpRealAction(object obj)
        {
            // The type check means a null argument, or one of another type, does nothing.
            if (obj is MouseButtonEventArgs)
            {
                LatticeOriginalAction(null);
            }
        }

        private void MouseRightButtonUpRecAction(object obj)
        {
            if (obj is MouseButtonEventArgs)
            {
                DiffractionOriginalAction(null);
            }
        }

        /// <summary>
        /// Shuts down only when the confirmation dialog returns true.
        /// </summary>
        private void ExitApplicationAction(object obj)
        {
            // ShowDialog blocks until the window closes. A false or null result, such as a cancel
            // or closing the window, keeps the application running.
            var closeWindow = new CloseApplicationWindow();
            if (closeWindow.ShowDialog() == true)
            {
                Application.Current.Shutdown();
            }
        }

        private void ClosedAction(object obj)
        {
        }

        private void HelpAboutAction(object obj)
        {
            // Show is modeless, so the main window stays usable and each call opens another,
            // separate window.
            var helpWindow = new HelpWindow();
            helpWindow.Show();
        }

        private void HowToCiteAction(object obj)
        {
            // Like the help window, this opens a new modeless window every time the command runs.
            var howToCiteWindow = new HowToCiteWindow();
            howToCiteWindow.Show();
        }

        /// <summary>
        /// Returns the application's bundled theme, or null when there is none.
        /// </summary>
        private static MaterialDesignThemes.Wpf.BundledTheme GetCurrentTheme()
        {
            // Only the top-level merged dictionaries are searched, and the first BundledTheme
            // among them is returned. Nested dictionaries are not looked at.
            return Application.Current.Resources.MergedDictionaries.FirstOrDefault(x => x is MaterialDesignThemes.Wpf.BundledTheme) as MaterialDesignThemes.Wpf.BundledTheme;
        }

        #endregion
    }
}

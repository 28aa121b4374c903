/*
 * Handles the oblique view model's export, window-chrome and dialog commands. SVG export asks for
 * options in one dialog and a file path in a second, then drives one SVGRenderer through a fixed
 * layer order: definitions, background, substrate spots, domain spots, unit cells, arrows, labels
 * and scale bar, with each part gated by its Show flag. Raster exports hide the canvas's selection
 * rectangle before handing the canvas to ExportActions. The other commands reset scale bars to
 * defaults and redraw them, toggle the window state and re-announce the layout properties, or open
 * the help, cite and exit windows.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using ProLEED.View;
using ProLEED.Model;
using Microsoft.Win32;
using System.Windows.Documents.DocumentStructures;
using System.Windows.Media.Media3D;

namespace ProLEED.ViewModel
{
    partial class ObliqueViewModel : ViewModelBase
    {
        #region Action Methods
        /// <summary>
        /// Writes a file only when both the options dialog and the save dialog return true;
        /// cancelling either one returns quietly with nothing written.
        /// </summary>
        private void ExportReciprocalToSVGAction(object obj)
        {
            try
            {
                var exportSVGWindow = new ExportSVGWindow();
                if (exportSVGWindow.ShowDialog() == true)
                {
                    // The export settings come from the options window's DataContext; if that is
                    // not an ExportSVGViewModel, nothing is exported and no message appears.
                    if (exportSVGWindow.DataContext is ExportSVGViewModel exportSVGViewModel)
                    {
                        var dialog = new SaveFileDialog();
                        dialog.Filter = "SVG (*.svg)|*.svg|All files (*.*)|*.*";
                        dialog.FileName = "Diffraction";

                        if (dialog.ShowDialog() == true)
                        {
                            using SVGRenderer svgRenderer = new SVGRenderer(ReciprocalCanvasWidth, ReciprocalCanvasHeight, dialog.FileName, exportSVGViewModel.IsClipped, exportSVGViewModel.ExportWidth, exportSVGViewModel.ExportSVGunits, exportSVGViewModel.GroupObjects);
                            // The using declaration disposes the renderer when this block ends,
                            // even if a later write throws; Begin and the definitions must come
                            // before any drawing call.
                            svgRenderer.Begin();
                            svgRenderer.SVGWriteReciprocalDefinitions();

                            //Draw background
                            svgRenderer.SVGWriteReciprocalBackground(reciprocalCanvas);

                            //Draw spots
                            svgRenderer.SVGWriteSubstrateSpots(reciprocalCanvas);

                            // SVG paints later elements over earlier ones, so domains are written
                            // D, C, B, A and A ends up on top; unit cells, arrows, labels and the
                            // scale bar then stack above all spots.
                            if (ShowDomainD)
                            {
                                svgRenderer.SVGWriteDomainDSpots(reciprocalCanvas);
                            }
                            if (ShowDomainC)
                            {
                                svgRenderer.SVGWriteDomainCSpots(reciprocalCanvas);
                            }
                            if (ShowDomainB)
                            {
                                svgRenderer.SVGWriteDomainBSpots(reciprocalCanvas);
                            }
                            if (ShowDomainA)
                            {
                                svgRenderer.SVGWriteDomainASpots(reciprocalCanvas);
                            }

                            //Draw unitcell
                            if (ShowReciprocalSubstrateUnitCell)
                            {
                                // Each unit cell and arrow pair is written only when its own Show
                                // flag is set, independent of whether that domain's spots were
                                // drawn.
                                svgRenderer.SVGWriteReciprocalUnitCellSubstrate(reciprocalSubstrateUnitCell);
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

                            //Draw arrows
                            if (ShowReciprocalSubstrateArrows)
                            {
                                svgRenderer.SVGWriteReciprocalArrowSubstrate(reciprocalB1sArrow, reciprocalB2sArrow);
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
                            //Draw labels
                            if (ShowReciprocalSubstrateArrows & ShowRecSubstrateArrowsLabel)
                            {
                                // Substrate labels need both the substrate arrows and the label
                                // flag; the non-short-circuit & gives the same result as && for
                                // these bools.
                                svgRenderer.SVGWriteRecArrowSubstrateLabels(a1ArrowRecLabel, a2ArrowRecLabel, ArrowRecSubstrateLabelColor, ArrowRecSubstrateFontSize);
                            }
                            if (ShowReciprocalSuperlatticeArrowsA & ShowRecSuperlatticeArrowsLabel)
                            {
                                // The superlattice labels depend only on domain A's arrow flag, so
                                // they are written even when the B, C and D arrows are hidden.
                                svgRenderer.SVGWriteRecArrowSuperlatticeLabels(s1ArrowRecLabel, s2ArrowRecLabel, ArrowRecSuperlatticeLabelColor, ArrowRecSuperlatticeFontSize);
                            }

                            //Scalebar
                            if (ShowDiffractionScale)
                            {
                                // The scale bar takes the position, size, font size and colour the
                                // user currently has set, not the defaults from
                                // OriginalScaleBarDiffractionAction.
                                svgRenderer.SVGWriteDiffractionScalebar(diffractionScaleBarLabel, diffractionScaleBar, ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionFontSize, ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionColor);
                            }

                            // EndGrouping runs whether or not GroupObjects was chosen; End must
                            // follow the last layer.
                            svgRenderer.EndGrouping();
                            svgRenderer.End();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, including failures from a dialog or from file writing, ends in
                // this one warning and its details are dropped.
                MessageBox.Show("Cannot save in this format.", "Warning", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }


        /// <summary>
        /// Hiding the selection rectangle first keeps it out of the saved image; the real canvas
        /// uses "Lattice" as the suggested file name.
        /// </summary>
        private void ExportRealToPNGAction(object obj)
        {
            Rectangles.RealSelectedRectangle.Hide(realSelectedRectangle);
            ExportActions.ExportSelectedCanvasPNG(realCanvas, "Lattice");
        }

        /// <summary>
        /// The reciprocal canvas uses its own square selection rectangle and the name
        /// "Diffraction"; the JPEG, TIFF and BMP exports below follow the same pairing.
        /// </summary>
        private void ExportReciprocalToPNGAction(object obj)
        {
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


        /// <summary>
        /// Shuts down straight away without the confirmation that ExitApplicationAction asks for.
        /// </summary>
        private void CloseAction(object obj) => Application.Current.Shutdown();
        /// <summary>
        /// XOR toggles the flag: Normal (0) ^ Maximized (2) gives Maximized, and Maximized ^
        /// Maximized gives Normal.
        /// </summary>
        private void MaximizeAction(object obj) => mWindow.WindowState ^= WindowState.Maximized;
        private void MinimizeAction(object obj) => mWindow.WindowState = WindowState.Minimized;
        /// <summary>
        /// Tells bindings to re-read the chrome sizes after the window state changes, so the
        /// margins, radii and padding are fetched again through their getters.
        /// </summary>
        private void StateChangedAction(object obj)
        {
            OnPropertyChanged(nameof(ResizeBorderThickness));
            OnPropertyChanged(nameof(OuterMarginSize));
            OnPropertyChanged(nameof(OuterMarginSizeThickness));
            OnPropertyChanged(nameof(WindowRadius));
            OnPropertyChanged(nameof(WindowCornerRadius));
            OnPropertyChanged(nameof(InnerContentPadding));
        }


        /// <summary>
        /// Properties are set before Update because the redraw reads these current values; the
        /// lattice defaults are width 5000, height 200 and font 1500 at position 0,0.
        /// </summary>
        private void OriginalScaleBarLatticeAction(object obj)
        {
            ScaleBarLatticeXPos = 0;
            ScaleBarLatticeYPos = 0;
            ScaleBarLatticeWidth = 5000;
            ScaleBarLatticeHeight = 200;
            ScaleBarLatticeFontSize = 1500;
            LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel, ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);
        }

        /// <summary>
        /// The diffraction defaults are four times the lattice bar's width and height (20000 and
        /// 800), with font 5500, again placed at 0,0.
        /// </summary>
        private void OriginalScaleBarDiffractionAction(object obj)
        {
            ScaleBarDiffractionXPos = 0;
            ScaleBarDiffractionYPos = 0;
            ScaleBarDiffractionWidth = 20000;
            ScaleBarDiffractionHeight = 800;
            ScaleBarDiffractionFontSize = 5500;
            DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel, ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);
        }


        /// <summary>
        /// Only a real mouse event argument triggers the reset of the lattice view, which is called
        /// with a null parameter.
        /// </summary>
        private void MouseRightButtonUpRealAction(object obj)
        {
            if (obj is MouseButtonEventArgs)
            {
                LatticeOriginalAction(null);
            }
        }

        /// <summary>
        /// Same check for the diffraction canvas; any other payload is ignored.
        /// </summary>
        private void MouseRightButtonUpRecAction(object obj)
        {
            if (obj is MouseButtonEventArgs)
            {
                DiffractionOriginalAction(null);
            }
        }


        /// <summary>
        /// Shuts down only on an explicit true; false or a closed dialog (null) leaves the
        /// application running.
        /// </summary>
        private void ExitApplicationAction(object obj)
        {
            var closeWindow = new CloseApplicationWindow();
            if (closeWindow.ShowDialog() == true)
            {
                Application.Current.Shutdown();
            }
        }


        /// <summary>
        /// Has no body, so running this command changes nothing.
        /// </summary>
        private void ClosedAction(object obj)
        {
        }


        private void HelpAboutAction(object obj)
        {
            // Opened modeless, so each call creates a new window and repeated clicks leave several
            // open.
            var helpWindow = new HelpWindow();
            helpWindow.Show();
        }

        private void HowToCiteAction(object obj)
        {
            var howToCiteWindow = new HowToCiteWindow();
            howToCiteWindow.Show();
        }

        #endregion


        /// <summary>
        /// Returns the first merged dictionary that is a BundledTheme, or null when none is merged.
        /// </summary>
        private static MaterialDesignThemes.Wpf.BundledTheme GetCurrentTheme()
        {
            return Application.Current.Resources.MergedDictionaries.FirstOrDefault(x => x is MaterialDesignThemes.Wpf.BundledTheme) as MaterialDesignThemes.Wpf.BundledTheme;
        }
    }
}

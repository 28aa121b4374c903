/*
 * Exports the real-space lattice canvas and the reciprocal (diffraction) canvas to SVG or to
 * raster images, and also handles window chrome commands, scale-bar resets, right-click view
 * resets and the application dialogs. SVG export runs an options window, then a save dialog, then
 * builds an SVGRenderer from the canvas size and the chosen options. It calls Begin, writes
 * definitions and background, writes each layer in a fixed order gated by the Show* flags, and
 * finishes with EndGrouping and End. Raster export hides the selection rectangle and passes the
 * canvas to ExportActions. All of these read canvases, shapes and flags held in the class's other
 * partial parts.
 */
using Microsoft.Win32;
using ProLEED.Model;
using ProLEED.View;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ProLEED.ViewModel
{
    partial class SquareViewModel : ViewModelBase
    {
        #region Actions
        #region Export Actions
        /// <summary>
        /// Three nested checks guard the write: the options dialog must return true, its
        /// DataContext must be an ExportSVGViewModel, and the save dialog must return true. If any
        /// check fails, nothing is written and no message is shown.
        /// </summary>
        private void ExportRealToSVGAction(object obj)
        {
            try
            {
                // A new options window is created on every call, so the clip, width, units and
                // grouping values read below are the ones chosen in this dialog.
                var window = new ExportSVGWindow();

                if (window.ShowDialog() == true)
                {
                    if (window.DataContext is ExportSVGViewModel viewModel)
                    {
                        // The SVG filter is listed first, so it is the default choice, and
                        // "Lattice" is the suggested file name.
                        var save = new SaveFileDialog()
                        {
                            Filter = "SVG (*.svg)|*.svg|All files (*.*)|*.*",
                            FileName = "Lattice"
                        };

                        if (save.ShowDialog() == true)
                        {
                            // The renderer is sized to the current real canvas and gets the user's
                            // clip, export width, units and grouping choices. The using
                            // declaration disposes it when the enclosing block exits, including
                            // when a write throws.
                            using var svg = new SVGRenderer(RealCanvasWidth, RealCanvasHeight, save.FileName, viewModel.IsClipped, viewModel.ExportWidth, viewModel.ExportSVGunits, viewModel.GroupObjects);

                            // Begin must come before any write and End must come last. SVG paints
                            // elements in document order, so each later call below draws on top of
                            // the earlier ones.
                            svg.Begin();

                            // Definitions take the inner and outer colours and the origin offsets
                            // for both substrate and superlattice. They are written ahead of every
                            // shape element in the document.
                            svg.SVGWriteRealDefinitions(RealSubstrateColorIn, RealSubstrateColorOut,
                                                        OriginXOffsetSubstrate, OriginYOffsetSubstrate,

                                                        RealSuperlatticeColorIn, RealSuperlatticeColorOut,
                                                        OriginXOffsetSuperlattice, OriginYOffsetSuperlattice);

                            // The background is written first so that it sits beneath everything
                            // else.
                            svg.SVGWriteRealBackground(realCanvas);

                            if (ShowSubstrateGrid)
                            {
                                svg.SVGWriteRealGridSubstrate(realCanvas);

                            }

                            // Substrate ellipses are always exported, while the substrate grid
                            // above depends on ShowSubstrateGrid.
                            svg.SVGWriteRealSubstrateEllipses(realCanvas);

                            if (ShowSuperlatticeGrid)
                            {
                                svg.SVGWriteRealGridSuperlattice(realCanvas);
                            }

                            // The superlattice grid and the superlattice ellipses are gated by
                            // separate flags, so either one can be exported without the other.
                            if (ShowSuperlattice)
                            {
                                svg.SVGWriteRealSuperlatticeEllipses(realCanvas);

                            }

                            if (ShowRealSubstrateUnitCell)
                            {
                                svg.SVGWriteRealUnitCellSubstrate(realSubstrateUnitCell);

                            }

                            if (ShowRealSuperlatticeUnitCell)
                            {
                                svg.SVGWriteRealUnitCellSuperlattice(realSuperlatticeUnitCell);
                            }

                            if (ShowRealSubstrateArrows)
                            {
                                svg.SVGWriteRealArrowSubstrate(realA1sArrow, realA2sArrow);
                            }

                            if (ShowRealSuperlatticeArrows)
                            {
                                svg.SVGWriteRealArrowSuperlattice(realA1Arrow, realA2Arrow);
                            }

                            // A label group is written only when its arrows are also shown, so the
                            // exported file never contains labels without the arrows they name.
                            if (ShowRealSubstrateArrows && ShowRealSubstrateArrowsLabel)
                            {
                                svg.SVGWriteRealArrowSubstrateLabels(a1ArrowLabel, a2ArrowLabel, ArrowRealSubstrateLabelColor, ArrowRealSubstrateFontSize);
                            }

                            if (ShowRealSuperlatticeArrows && ShowRealSuperlatticeArrowsLabel)
                            {
                                svg.SVGWriteRealArrowSuperlatticeLabels(s1ArrowLabel, s2ArrowLabel, ArrowRealSuperlatticeLabelColor, ArrowRealSuperlatticeFontSize);
                            }

                            // The scale bar is written last, so it appears above all lattice
                            // elements.
                            if (ShowLatticeScale)
                            {
                                svg.SVGWriteLatticeScalebar(latticeScaleBarLabel, latticeScaleBar, ScaleBarLatticeWidth, ScaleBarLatticeHeight,
                                                           ScaleBarLatticeFontSize, ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeColor);
                            }

                            // EndGrouping is called before End on every export, whatever
                            // GroupObjects was set to.
                            svg.EndGrouping();
                            svg.End();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from the dialogs, the renderer constructor or a write ends up
                // here. The user sees a single generic warning, and the exception is neither
                // rethrown nor recorded.
                MessageBox.Show("Cannot save in this format.", "Warning", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Follows the same dialog, renderer and Begin/End sequence as the real-space export, using
        /// the reciprocal canvas size and the default name "Diffraction".
        /// </summary>
        private void ExportReciprocalToSVGAction(object obj)
        {
            try
            {
                var window = new ExportSVGWindow();

                if (window.ShowDialog() == true)
                {

                    if (window.DataContext is ExportSVGViewModel viewModel)
                    {
                        var save = new SaveFileDialog()
                        {
                            Filter = "SVG (*.svg)|*.svg|All files (*.*)|*.*",
                            FileName = "Diffraction"
                        };

                        if (save.ShowDialog() == true)
                        {
                            using var svg = new SVGRenderer(ReciprocalCanvasWidth, ReciprocalCanvasHeight, save.FileName, viewModel.IsClipped, viewModel.ExportWidth, viewModel.ExportSVGunits, viewModel.GroupObjects);

                            svg.Begin();

                            // Reciprocal definitions take no arguments, unlike the real-space
                            // version, which needs colours and offsets.
                            svg.SVGWriteReciprocalDefinitions();

                            svg.SVGWriteReciprocalBackground(reciprocalCanvas);

                            // Substrate spots are always written. Domain spots follow in the order
                            // D, C, B, A, so where spots overlap, domain A is painted on top.
                            svg.SVGWriteSubstrateSpots(reciprocalCanvas);

                            if (ShowDomainD)
                            {
                                svg.SVGWriteDomainDSpots(reciprocalCanvas);

                            }

                            if (ShowDomainC)
                            {
                                svg.SVGWriteDomainCSpots(reciprocalCanvas);

                            }

                            if (ShowDomainB)
                            {
                                svg.SVGWriteDomainBSpots(reciprocalCanvas);
                            }

                            if (ShowDomainA)
                            {
                                svg.SVGWriteDomainASpots(reciprocalCanvas);
                            }


                            // Unit cells and then arrows repeat the order substrate, D, C, B, A,
                            // so the layering of each kind matches the spot layering.
                            if (ShowReciprocalSubstrateUnitCell)
                            {
                                svg.SVGWriteReciprocalUnitCellSubstrate(reciprocalSubstrateUnitCell);

                            }

                            if (ShowReciprocalSuperlatticeDUnitCell)
                            {
                                svg.SVGWriteReciprocalUnitCellDomainD(reciprocalSuperlatticeDUnitCell);

                            }

                            if (ShowReciprocalSuperlatticeCUnitCell)
                            {
                                svg.SVGWriteReciprocalUnitCellDomainC(reciprocalSuperlatticeCUnitCell);

                            }

                            if (ShowReciprocalSuperlatticeBUnitCell)
                            {
                                svg.SVGWriteReciprocalUnitCellDomainB(reciprocalSuperlatticeBUnitCell);
                            }

                            if (ShowReciprocalSuperlatticeAUnitCell)
                            {
                                svg.SVGWriteReciprocalUnitCellDomainA(reciprocalSuperlatticeAUnitCell);
                            }

                            if (ShowReciprocalSubstrateArrows)
                            {
                                svg.SVGWriteReciprocalArrowSubstrate(reciprocalB1sArrow, reciprocalB2sArrow);

                            }

                            if (ShowReciprocalSuperlatticeArrowsD)
                            {
                                svg.SVGWriteReciprocalArrowDomainD(reciprocalB1ArrowD, reciprocalB2ArrowD);

                            }

                            if (ShowReciprocalSuperlatticeArrowsC)
                            {
                                svg.SVGWriteReciprocalArrowDomainC(reciprocalB1ArrowC, reciprocalB2ArrowC);
                            }

                            if (ShowReciprocalSuperlatticeArrowsB)
                            {
                                svg.SVGWriteReciprocalArrowDomainB(reciprocalB1ArrowB, reciprocalB2ArrowB);

                            }

                            if (ShowReciprocalSuperlatticeArrowsA)
                            {
                                svg.SVGWriteReciprocalArrowDomainA(reciprocalB1ArrowA, reciprocalB2ArrowA);
                            }

                            if (ShowReciprocalSubstrateArrows && ShowRecSubstrateArrowsLabel)
                            {
                                svg.SVGWriteRecArrowSubstrateLabels(a1ArrowRecLabel, a2ArrowRecLabel, ArrowRecSubstrateLabelColor, ArrowRecSubstrateFontSize);
                            }

                            // The superlattice labels depend only on the domain A arrows flag.
                            // They are exported whenever domain A arrows are shown, whatever the
                            // B, C and D arrow flags are set to.
                            if (ShowReciprocalSuperlatticeArrowsA && ShowRecSuperlatticeArrowsLabel)
                            {
                                svg.SVGWriteRecArrowSuperlatticeLabels(s1ArrowRecLabel, s2ArrowRecLabel, ArrowRecSuperlatticeLabelColor, ArrowRecSuperlatticeFontSize);
                            }

                            if (ShowDiffractionScale)
                            {
                                // The scale bar is written after every spot, cell, arrow and
                                // label, so it is drawn over them.
                                svg.SVGWriteDiffractionScalebar(diffractionScaleBarLabel, diffractionScaleBar, ScaleBarDiffractionWidth, ScaleBarDiffractionHeight,
                                                              ScaleBarDiffractionFontSize, ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionColor);
                            }

                            svg.EndGrouping();
                            svg.End();
                        }
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Cannot save in this format.", "Warning", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Raster exports capture the canvas as displayed, so the selection rectangle is hidden
        /// first to keep it out of the image.
        /// </summary>
        private void ExportRealToPNGAction(object obj)
        {
            // Hide selected rectangle before export
            Model.Rectangles.RealSelectedRectangle.Hide(realSelectedRectangle);

            ExportActions.ExportSelectedCanvasPNG(realCanvas, "Lattice");

        }

        /// <summary>
        /// Same order as the real-space exports: the reciprocal selection rectangle is hidden
        /// before the canvas is captured under the default name "Diffraction".
        /// </summary>
        private void ExportReciprocalToPNGAction(object obj)
        {
            Model.Rectangles.ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);

            ExportActions.ExportSelectedCanvasPNG(reciprocalCanvas, "Diffraction");
        }

        /// <summary>
        /// The JPEG, TIFF and BMP actions below differ from the PNG ones only in which
        /// ExportActions method receives the canvas and the default file name.
        /// </summary>
        private void ExportRealToJPEGAction(object obj)
        {
            Model.Rectangles.RealSelectedRectangle.Hide(realSelectedRectangle);

            ExportActions.ExportSelectedCanvasJPEG(realCanvas, "Lattice");
        }

        private void ExportReciprocalToJPEGAction(object obj)
        {
            Model.Rectangles.ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);

            ExportActions.ExportSelectedCanvasJPEG(reciprocalCanvas, "Diffraction");
        }

        private void ExportRealToTIFFAction(object obj)
        {
            Model.Rectangles.RealSelectedRectangle.Hide(realSelectedRectangle);

            ExportActions.ExportSelectedCanvasTIFF(realCanvas, "Lattice");
        }

        private void ExportReciprocalToTIFFAction(object obj)
        {
            Model.Rectangles.ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);

            ExportActions.ExportSelectedCanvasTIFF(reciprocalCanvas, "Diffraction");
        }

        private void ExportRealToBMPAction(object obj)
        {
            Model.Rectangles.RealSelectedRectangle.Hide(realSelectedRectangle);

            ExportActions.ExportSelectedCanvasBMP(realCanvas, "Lattice");
        }

        private void ExportReciprocalToBMPAction(object obj)
        {
            Model.Rectangles.ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);

            ExportActions.ExportSelectedCanvasBMP(reciprocalCanvas, "Diffraction");
        }
        #endregion

        #region Window Manipulation
        /// <summary>
        /// Shuts down at once, without the confirmation dialog that ExitApplicationAction shows.
        /// </summary>
        private void CloseAction(object obj)
        {
            Application.Current.Shutdown();
        }

        private void MaximizeAction(object obj)
        {
            // Exclusive-or with Maximized toggles between states: Normal (0) becomes Maximized
            // (2), and Maximized (2) becomes Normal (0).
            mWindow.WindowState ^= WindowState.Maximized;
        }

        private void MinimizeAction(object obj)
        {
            mWindow.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// These six properties feed the window frame layout. Raising change notifications makes
        /// bindings read them again after the window state changes.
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
        #endregion

        #region Reset Settings
        /// <summary>
        /// Restores the lattice scale bar to position (0, 0), width 5000, height 200 and font size
        /// 1500. LatticeScaleBar.Update is then called explicitly so that the canvas shapes reflect
        /// the new values.
        /// </summary>
        private void OriginalScaleBarLatticeAction(object obj)
        {
            // Set default values
            ScaleBarLatticeXPos = 0;
            ScaleBarLatticeYPos = 0;

            ScaleBarLatticeWidth = 5000;
            ScaleBarLatticeHeight = 200;
            ScaleBarLatticeFontSize = 1500;

            // Refresh view
            LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel,
                                    ScaleBarLatticeWidth, ScaleBarLatticeHeight,
                                    ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);
        }

        /// <summary>
        /// Restores the diffraction scale bar to position (0, 0), width 20000, height 800 and font
        /// size 5500, then redraws it on the reciprocal canvas with those values.
        /// </summary>
        private void OriginalScaleBarDiffractionAction(object obj)
        {
            // Set default values
            ScaleBarDiffractionXPos = 0;
            ScaleBarDiffractionYPos = 0;

            ScaleBarDiffractionWidth = 20000;
            ScaleBarDiffractionHeight = 800;
            ScaleBarDiffractionFontSize = 5500;

            // Refresh view
            DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel,
                                        ScaleBarDiffractionWidth, ScaleBarDiffractionHeight,
                                        ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);
        }

        /// <summary>
        /// Releasing the right mouse button on the real canvas resets the lattice view. The pattern
        /// match only checks the argument type, and any other argument is ignored.
        /// </summary>
        private void MouseRightButtonUpRealAction(object obj)
        {
            if (obj is MouseButtonEventArgs e)
            {
                LatticeOriginalAction(null);
            }
        }

        /// <summary>
        /// Does the same for the reciprocal canvas, calling DiffractionOriginalAction with a null
        /// parameter.
        /// </summary>
        private void MouseRightButtonUpRecAction(object obj)
        {
            if (obj is MouseButtonEventArgs e)
            {
                DiffractionOriginalAction(null);
            }
        }
        #endregion

        #region Application
        /// <summary>
        /// Shuts down only when the confirmation dialog returns true. A false or null result, such
        /// as closing the dialog, leaves the application running.
        /// </summary>
        private void ExitApplicationAction(object obj)
        {
            var window = new CloseApplicationWindow();

            if (window.ShowDialog() == true)
            {
                Application.Current.Shutdown();
            }
        }

        private void ClosedAction(object obj)
        {
        }

        /// <summary>
        /// Show is modeless, so it returns immediately and the main window stays usable. Each call
        /// opens a new Help window.
        /// </summary>
        private void HelpAboutAction(object obj)
        {
            var window = new HelpWindow();

            window.Show();
        }

        /// <summary>
        /// Opens a new modeless citation window on every call, in the same way as the Help window.
        /// </summary>
        private void HowToCiteAction(object obj)
        {
            var window = new HowToCiteWindow();

            window.Show();
        }
        #endregion

        #region DarkModeActions
        /// <summary>
        /// Returns the first merged resource dictionary that is a BundledTheme, or null when the
        /// application's resources contain none.
        /// </summary>
        private static MaterialDesignThemes.Wpf.BundledTheme GetCurrentTheme()
        {
            return Application.Current.Resources.MergedDictionaries.FirstOrDefault(x => x is MaterialDesignThemes.Wpf.BundledTheme) as MaterialDesignThemes.Wpf.BundledTheme;
        }
        #endregion
        #endregion
    }
}

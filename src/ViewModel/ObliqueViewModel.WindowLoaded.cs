/*
 * Runs once the main window has loaded. It looks up the two drawing canvases, applies the base
 * theme and primary color saved in application settings, and then either starts a fresh model or
 * restores a saved one. A null argument goes to LoadNewModelAction. An ExportDataSquare argument
 * clears and redraws both canvases, re-adds the shared overlay shapes, and copies the saved spot
 * sizes onto the new reciprocal spots by position. It then assigns every saved property back onto
 * the view model and resets undo/redo history and selection. Finally it updates both scale bars
 * and calls the lattice and diffraction "Original" actions, so those steps see the restored
 * values.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignColors;
using MaterialDesignThemes.Wpf;
using ProLEED.Model;
using ProLEED.Properties;

namespace ProLEED.ViewModel
{
    internal partial class ObliqueViewModel : ViewModelBase
    {
        /// <summary>
        /// obj is either null, meaning start a new model, or an ExportDataSquare holding a saved
        /// session to rebuild. Any other value only gets the canvas lookup and theme steps, because
        /// neither branch below matches it.
        /// </summary>
        public void WindowLoadedAction(object obj)
        {
            // The canvases are found by their element names in the main window. A name that is
            // absent yields null rather than an exception, since the cast of a null result
            // succeeds. Both fields are used throughout the restore branch below.
            realCanvas =
                (Canvas)Application.Current.MainWindow.FindName("RealSpaceCanvas");
            reciprocalCanvas =
                (Canvas)Application.Current.MainWindow.FindName("ReciprocalSpaceCanvas")
                ;

            // The saved base theme and primary color are written onto the bundled theme. This
            // happens on every load, before any model is created or restored.
            BundledTheme theme = GetCurrentTheme();
            theme.BaseTheme = Settings.Default.BaseThemeSettings;
            theme.PrimaryColor = Settings.Default.PrimaryColorSettings;

            // Only the dark case touches the color-theme view model, so it knows to start in dark
            // mode. For a light theme nothing is set here.
            if (theme.BaseTheme == MaterialDesignThemes.Wpf.BaseTheme.Dark)
            {
                // FindResource throws when the key is missing, and the cast throws if the resource
                // has another type. Either failure is shown to the user as a message box, and
                // loading then continues with the rest of the method.
                try
                {
                    var colorThemeViewModel =
                        (ColorThemeViewModel)Application.Current.MainWindow
                            .FindResource("colorThemeViewModel");
                    colorThemeViewModel.DarkThemeMode = true;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Cannot find dark theme mode. " + e.Message);
                }
            }

            // Null goes to LoadNewModelAction. The type pattern below never matches null, so a
            // null argument never also enters the restore branch.
            if (obj == null)
            {
                LoadNewModelAction(null);
            }

            if (obj is ExportDataSquare exportData && exportData != null)
            {
                // Clearing removes every shape, including the long-lived fields re-added further
                // down. A WPF element may have only one parent at a time, so they must be detached
                // before they are added again. Clearing also stops old spots from mixing with new
                // ones in the OfType queries below.
                realCanvas.Children?.Clear();
                reciprocalCanvas.Children?.Clear();

                // Children are rendered in the order they are added unless a z-index is set. So
                // the substrate grid sits at the bottom, then the substrate atoms, then the
                // superlattice grid and the superlattice atoms on top. These calls use the view
                // model's values as they stand at this point. Only the reciprocal orders are read
                // from exportData here; the saved vectors, offsets, sizes and colors are assigned
                // further down.
                realCanvas.AddSubstrateGrid(RealSubstrateOrder, A1s, A2s,
                    GridSubstrateColor, GridSubstrateThickness);

                realCanvas.AddSubstrateLattice(
                    RealSubstrateOrder, A1s, A2s, realSubstrateColorIn,
                    RealSubstrateColorOut, RealSubstrateWidth, RealSubstrateHeight,
                    OriginXOffsetSubstrate, OriginYOffsetSubstrate, OutlineSubstrateColor,
                    OutlineSubstrateThickness);

                realCanvas.AddSuperlatticeGrid(RealSuperlatticeOrder, A1, A2,
                    GridSuperlatticeColor, GridSuperlatticeThickness);

                realCanvas.AddRealEllipses(
                    RealSuperlatticeOrder, A1, A2, realSuperlatticeColorIn,
                    RealSuperlatticeColorOut,
                    RealSuperlatticeWidth, RealSuperlatticeHeight,
                    OriginXOffsetSuperlattice, OriginYOffsetSuperlattice,
                    OutlineSuperlatticeColor,
                    OutlineSuperlatticeThickness);

                // The substrate spots are tagged with Domain.A and drawn before any superlattice
                // domain, so all domain spots render above them.
                reciprocalCanvas.AddSubstrateSpots(
                    exportData.ReciprocalSubstrateOrderExported, B1s, B2s,
                    Domain.A, SpotsColorSubstrate,
                    ReciprocalSubstrateWidth, ReciprocalSubstrateHeight);

                // The domains are added D, C, B, A, so domain A is the top layer wherever spots
                // overlap. The fixed 0.03 width and height are placeholders that the loop further
                // down replaces with the saved sizes.
                reciprocalCanvas.AddReciprocalEllipsesSquare(
                    exportData.ReciprocalSuperlatticeOrderExported, B1, B2,
                    Domain.D, SpotsColorD, 0.03, 0.03);

                reciprocalCanvas.AddReciprocalEllipsesSquare(
                    exportData.ReciprocalSuperlatticeOrderExported, B1, B2,
                    Domain.C, SpotsColorC, 0.03, 0.03);

                reciprocalCanvas.AddReciprocalEllipsesSquare(
                    exportData.ReciprocalSuperlatticeOrderExported, B1, B2,
                    Domain.B, SpotsColorB, 0.03, 0.03);

                reciprocalCanvas.AddReciprocalEllipsesSquare(
                    exportData.ReciprocalSuperlatticeOrderExported, B1, B2,
                    Domain.A, SpotsColorA, 0.03, 0.03);

                // These shapes are fields that persist across redraws, and Clear removed them from
                // the canvases. Adding them after the lattices and spots keeps unit cells,
                // selection rectangles, arrows, labels and scale bars drawn above the lattice
                // content. Within this block, later entries again sit above earlier ones.
                realCanvas.Children.Add(realSuperlatticeUnitCell);
                realCanvas.Children.Add(realSubstrateUnitCell);
                reciprocalCanvas.Children.Add(reciprocalSubstrateUnitCell);
                reciprocalCanvas.Children.Add(reciprocalSuperlatticeDUnitCell);
                reciprocalCanvas.Children.Add(reciprocalSuperlatticeCUnitCell);
                reciprocalCanvas.Children.Add(reciprocalSuperlatticeBUnitCell);
                reciprocalCanvas.Children.Add(reciprocalSuperlatticeAUnitCell);
                realCanvas.Children.Add(selectRealRectangle);
                reciprocalCanvas.Children.Add(selectReciprocalRectangle);
                realCanvas.Children.Add(realSelectedRectangle);
                reciprocalCanvas.Children.Add(reciprocalSelectedRectangleSquare);
                realCanvas.Children.Add(realA1sArrow);
                realCanvas.Children.Add(realA2sArrow);
                realCanvas.Children.Add(realA1Arrow);
                realCanvas.Children.Add(realA2Arrow);
                reciprocalCanvas.Children.Add(reciprocalB1sArrow);
                reciprocalCanvas.Children.Add(reciprocalB2sArrow);
                reciprocalCanvas.Children.Add(reciprocalB1ArrowD);
                reciprocalCanvas.Children.Add(reciprocalB2ArrowD);
                reciprocalCanvas.Children.Add(reciprocalB1ArrowC);
                reciprocalCanvas.Children.Add(reciprocalB2ArrowC);
                reciprocalCanvas.Children.Add(reciprocalB1ArrowB);
                reciprocalCanvas.Children.Add(reciprocalB2ArrowB);
                reciprocalCanvas.Children.Add(reciprocalB1ArrowA);
                reciprocalCanvas.Children.Add(reciprocalB2ArrowA);
                realCanvas.Children.Add(a1ArrowLabel);
                realCanvas.Children.Add(a2ArrowLabel);
                realCanvas.Children.Add(s1ArrowLabel);
                realCanvas.Children.Add(s2ArrowLabel);
                reciprocalCanvas.Children.Add(a1ArrowRecLabel);
                reciprocalCanvas.Children.Add(a2ArrowRecLabel);
                reciprocalCanvas.Children.Add(s1ArrowRecLabel);
                reciprocalCanvas.Children.Add(s2ArrowRecLabel);
                realCanvas.Children.Add(latticeScaleBar);
                realCanvas.Children.Add(latticeScaleBarLabel);
                reciprocalCanvas.Children.Add(diffractionScaleBar);
                reciprocalCanvas.Children.Add(diffractionScaleBarLabel);

                // Each list keeps the canvas child order, which is the order the draw calls
                // created the spots. The lists are then paired index by index with the saved
                // lists. This relies on the same reciprocal orders and vectors producing the same
                // number and sequence of spots as when the data was saved.
                var substrateReciprocalEllipses =
                    reciprocalCanvas.Children.OfType<ReciprocalSubstrate>().ToList();
                var dreciprocalEllipses =
                    reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>()
                        .Where(x => x.SelectedDomain == Domain.D).ToList();
                var creciprocalEllipses =
                    reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>()
                        .Where(x => x.SelectedDomain == Domain.C).ToList();
                var breciprocalEllipses =
                    reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>()
                        .Where(x => x.SelectedDomain == Domain.B).ToList();
                var areciprocalEllipses =
                    reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>()
                        .Where(x => x.SelectedDomain == Domain.A).ToList();

                // Each substrate spot takes the width and height saved at the same index. The
                // saved substrate list must have at least as many entries as spots were drawn, or
                // indexing it throws ArgumentOutOfRangeException.
                for (var i = 0; i < substrateReciprocalEllipses.Count; i++)
                {
                    substrateReciprocalEllipses[i].Width =
                        exportData.ReciprocalEllipsesSubstrateExported[i].Width;
                    substrateReciprocalEllipses[i].Height =
                        exportData.ReciprocalEllipsesSubstrateExported[i].Height;
                }

                // The count of domain A spots bounds the loop for all four domains. The D, C and B
                // spot lists, and all four saved lists, must therefore each hold at least that
                // many entries. For example, with 25 A spots, every one of the eight lists needs
                // indexes 0 to 24.
                for (var i = 0; i < areciprocalEllipses.Count; i++)
                {
                    dreciprocalEllipses[i].Width =
                        exportData.ReciprocalEllipsesSquareDExported[i].Width;
                    dreciprocalEllipses[i].Height =
                        exportData.ReciprocalEllipsesSquareDExported[i].Height;
                    creciprocalEllipses[i].Width =
                        exportData.ReciprocalEllipsesSquareCExported[i].Width;
                    creciprocalEllipses[i].Height =
                        exportData.ReciprocalEllipsesSquareCExported[i].Height;
                    breciprocalEllipses[i].Width =
                        exportData.ReciprocalEllipsesSquareBExported[i].Width;
                    breciprocalEllipses[i].Height =
                        exportData.ReciprocalEllipsesSquareBExported[i].Height;
                    areciprocalEllipses[i].Width =
                        exportData.ReciprocalEllipsesSquareAExported[i].Width;
                    areciprocalEllipses[i].Height =
                        exportData.ReciprocalEllipsesSquareAExported[i].Height;
                }

                // The real orders go through their properties. The two reciprocal orders are
                // written to their backing fields directly, so the change notifications below are
                // raised by hand to refresh anything bound to them.
                RealSuperlatticeOrder = exportData.RealSuperlatticeOrderExported;
                RealSubstrateOrder = exportData.RealSubstrateOrderExported;
                reciprocalSubstrateOrder = exportData.ReciprocalSubstrateOrderExported;
                reciprocalSuperlatticeOrder = exportData.ReciprocalSuperlatticeOrderExported;

                OnPropertyChanged("ReciprocalSubstrateOrder");
                OnPropertyChanged("ReciprocalSuperlatticeOrder");

                // The substrate (A1s, A2s) and superlattice (A1, A2) lattice vectors are restored
                // here. The undo entry pushed further down is built from these values.
                A1s = exportData.A1sExported;
                A2s = exportData.A2sExported;
                A1 = exportData.A1Exported;
                A2 = exportData.A2Exported;

                // These origin offsets are restored after drawing. The lattices above were drawn
                // with the offsets current before this assignment.
                OriginXOffsetSubstrate = exportData.OriginXOffsetSubstrateExported;
                OriginYOffsetSubstrate = exportData.OriginYOffsetSubstrateExported;
                OriginXOffsetSuperlattice = exportData.OriginXOffsetSuperlatticeExported;
                OriginYOffsetSuperlattice = exportData.OriginYOffsetSuperlatticeExported;

                // This restores the outline thicknesses for every unit cell, real and reciprocal,
                // per domain, and then for the real atom outlines.
                OutlineUnitCellRealSubstrateThickness =
                    exportData.OutlineUnitCellRealSubstrateThicknessExported;
                OutlineUnitCellRealSuperlatticeThickness =
                    exportData.OutlineUnitCellRealSuperlatticeThicknessExported;
                OutlineUnitCellReciprocalSubstrateThickness =
                    exportData.OutlineUnitCellReciprocalSubstrateThicknessExported;
                OutlineUnitCellReciprocalSuperlatticeAThickness =
                    exportData.OutlineUnitCellReciprocalSuperlatticeAThicknessExported;
                OutlineUnitCellReciprocalSuperlatticeBThickness =
                    exportData.OutlineUnitCellReciprocalSuperlatticeBThicknessExported;
                OutlineUnitCellReciprocalSuperlatticeCThickness =
                    exportData.OutlineUnitCellReciprocalSuperlatticeCThicknessExported;
                OutlineUnitCellReciprocalSuperlatticeDThickness =
                    exportData.OutlineUnitCellReciprocalSuperlatticeDThicknessExported;
                OutlineSubstrateThickness = exportData.OutlineSubstrateThicknessExported;
                OutlineSuperlatticeThickness =
                    exportData.OutlineSuperlatticeThicknessExported;

                // IsRatioFixed is set from each saved width/height pair just before that pair is
                // assigned, so the flag in place matches whether the pair is square. For example,
                // a 500 by 500 canvas sets it true and a 600 by 400 canvas sets it false. The
                // saved flag itself is restored later and decides the final value.
                IsRatioFixed =
                    exportData.RealCanvasWidthExported == exportData.RealCanvasHeightExported;
                RealCanvasWidth = exportData.RealCanvasWidthExported;
                RealCanvasHeight = exportData.RealCanvasHeightExported;
                IsRatioFixed =
                    exportData.ReciprocalCanvasWidthExported == exportData.ReciprocalCanvasHeightExported;
                ReciprocalCanvasWidth = exportData.ReciprocalCanvasWidthExported;
                ReciprocalCanvasHeight = exportData.ReciprocalCanvasHeightExported;
                IsRatioFixed =
                    exportData.RealSubstrateWidthExported == exportData.RealSubstrateHeightExported;
                RealSubstrateWidth = exportData.RealSubstrateWidthExported;
                RealSubstrateHeight = exportData.RealSubstrateHeightExported;
                // The angles follow their width and height pairs. Each substrate and superlattice
                // block is restored as one unit while its matching IsRatioFixed value is in place.
                RealSubstrateAngle = exportData.RealSubstrateAngleExported;
                IsRatioFixed =
                    exportData.RealSuperlatticeWidthExported == exportData.RealSuperlatticeHeightExported;
                RealSuperlatticeWidth = exportData.RealSuperlatticeWidthExported;
                RealSuperlatticeHeight = exportData.RealSuperlatticeHeightExported;
                RealSuperlatticeAngle = exportData.RealSuperlatticeAngleExported;

                // This restores stroke thicknesses for the real and reciprocal lattice vector
                // arrows, one per domain for the reciprocal superlattice, and for both grids.
                A1sArrowThickness = exportData.A1sArrowThicknessExported;
                A1ArrowThickness = exportData.A1ArrowThicknessExported;
                B1sArrowThickness = exportData.B1sArrowThicknessExported;
                B1ArrowThicknessA = exportData.B1ArrowThicknessAExported;
                B1ArrowThicknessB = exportData.B1ArrowThicknessBExported;
                B1ArrowThicknessC = exportData.B1ArrowThicknessCExported;
                B1ArrowThicknessD = exportData.B1ArrowThicknessDExported;
                GridSubstrateThickness = exportData.GridSubstrateThicknessExported;
                GridSuperlatticeThickness = exportData.GridSuperlatticeThicknessExported;

                // These are the font sizes of the arrow labels on the real and reciprocal
                // canvases.
                ArrowRealSubstrateFontSize = exportData.ArrowRealSubstrateFontSizeExported;
                ArrowRealSuperlatticeFontSize = exportData.ArrowRealSuperlatticeFontSizeExported;
                ArrowRecSubstrateFontSize = exportData.ArrowRecSubstrateFontSizeExported;
                ArrowRecSuperlatticeFontSize = exportData.ArrowRecSuperlatticeFontSizeExported;

                // This assignment overrides the four width/height comparisons above, leaving the
                // flag as it was saved.
                IsRatioFixed = exportData.IsRatioFixedExported;
                IsA1Fixed = exportData.IsA1FixedExported;
                // This restores the visibility toggles for the superlattice, each domain, unit
                // cells, arrows, grids, arrow labels and scale bars. The shapes re-added above get
                // their final visibility from these values.
                ShowSuperlattice = exportData.ShowSuperlatticeExported;
                ShowDomainA = exportData.ShowDomainAExported;
                ShowDomainB = exportData.ShowDomainBExported;
                ShowDomainC = exportData.ShowDomainCExported;
                ShowDomainD = exportData.ShowDomainDExported;
                IsCommensurate = exportData.IsCommensurateExported;
                ShowRealSubstrateUnitCell = exportData.ShowRealSubstrateUnitCellExported;
                ShowRealSuperlatticeUnitCell = exportData.ShowRealSuperlatticeUnitCellExported;
                ShowReciprocalSubstrateUnitCell =
                    exportData.ShowReciprocalSubstrateUnitCellExported;
                ShowReciprocalSuperlatticeAUnitCell =
                    exportData.ShowReciprocalSuperlatticeAUnitCellExported;
                ShowReciprocalSuperlatticeBUnitCell =
                    exportData.ShowReciprocalSuperlatticeBUnitCellExported;
                ShowReciprocalSuperlatticeCUnitCell =
                    exportData.ShowReciprocalSuperlatticeCUnitCellExported;
                ShowReciprocalSuperlatticeDUnitCell =
                    exportData.ShowReciprocalSuperlatticeDUnitCellExported;
                ShowRealSubstrateArrows = exportData.ShowRealSubstrateArrowsExported;
                ShowRealSuperlatticeArrows = exportData.ShowRealSuperlatticeArrowsExported;
                ShowReciprocalSubstrateArrows = exportData.ShowReciprocalSubstrateArrowsExported;
                ShowReciprocalSuperlatticeArrowsA =
                    exportData.ShowReciprocalSuperlatticeArrowsAExported;
                ShowReciprocalSuperlatticeArrowsB =
                    exportData.ShowReciprocalSuperlatticeArrowsBExported;
                ShowReciprocalSuperlatticeArrowsC =
                    exportData.ShowReciprocalSuperlatticeArrowsCExported;
                ShowReciprocalSuperlatticeArrowsD =
                    exportData.ShowReciprocalSuperlatticeArrowsDExported;
                ShowSubstrateGrid = exportData.ShowSubstrateGridExported;
                ShowSuperlatticeGrid = exportData.ShowSuperlatticeGridExported;
                ShowRealSubstrateArrowsLabel = exportData.ShowRealSubstrateArrowsLabelExported;
                ShowRealSuperlatticeArrowsLabel =
                    exportData.ShowRealSuperlatticeArrowsLabelExported;
                ShowRecSubstrateArrowsLabel = exportData.ShowRecSubstrateArrowsLabelExported;
                ShowRecSuperlatticeArrowsLabel =
                    exportData.ShowRecSuperlatticeArrowsLabelExported;
                ShowBothScalebars = exportData.ShowBothScalebarsExported;
                ShowLatticeScale = exportData.ShowLatticeScaleExported;
                ShowDiffractionScale = exportData.ShowDiffractionScaleExported;

                // This restores every fill, outline, arrow, label, canvas background, grid and
                // scale bar color. The drawing calls near the top used the colors current before
                // this point.
                RealSubstrateColorOut = exportData.RealSubstrateColorOutExported;
                RealSubstrateColorIn = exportData.RealSubstrateColorInExported;
                RealSuperlatticeColorOut = exportData.RealSuperlatticeColorOutExported;
                RealSuperlatticeColorIn = exportData.RealSuperlatticeColorInExported;
                SpotsColorA = exportData.SpotsColorAExported;
                SpotsColorB = exportData.SpotsColorBExported;
                SpotsColorC = exportData.SpotsColorCExported;
                SpotsColorD = exportData.SpotsColorDExported;
                SpotsColorSubstrate = exportData.SpotsColorSubstrateExported;
                RealSubstrateUnitCellColor = exportData.RealSubstrateUnitCellColorExported;
                RealSuperlatticeUnitCellColor = exportData.RealSuperlatticeUnitCellColorExported;
                ReciprocalSubstrateUnitCellColor =
                    exportData.ReciprocalSubstrateUnitCellColorExported;
                ReciprocalSuperlatticeAUnitCellColor =
                    exportData.ReciprocalSuperlatticeAUnitCellColorExported;
                ReciprocalSuperlatticeBUnitCellColor =
                    exportData.ReciprocalSuperlatticeBUnitCellColorExported;
                ReciprocalSuperlatticeCUnitCellColor =
                    exportData.ReciprocalSuperlatticeCUnitCellColorExported;
                ReciprocalSuperlatticeDUnitCellColor =
                    exportData.ReciprocalSuperlatticeDUnitCellColorExported;
                OutlineSubstrateColor = exportData.OutlineSubstrateColorExported;
                OutlineSuperlatticeColor = exportData.OutlineSuperlatticeColorExported;
                OutlineRealSubstrateUnitCellColor =
                    exportData.OutlineRealSubstrateUnitCellColorExported;
                OutlineRealSuperlatticeUnitCellColor =
                    exportData.OutlineRealSuperlatticeUnitCellColorExported;
                OutlineReciprocalSubstrateUnitCellColor =
                    exportData.OutlineReciprocalSubstrateUnitCellColorExported;
                OutlineReciprocalSuperlatticeAUnitCellColor =
                    exportData.OutlineReciprocalSuperlatticeAUnitCellColorExported;
                OutlineReciprocalSuperlatticeBUnitCellColor =
                    exportData.OutlineReciprocalSuperlatticeBUnitCellColorExported;
                OutlineReciprocalSuperlatticeCUnitCellColor =
                    exportData.OutlineReciprocalSuperlatticeCUnitCellColorExported;
                OutlineReciprocalSuperlatticeDUnitCellColor =
                    exportData.OutlineReciprocalSuperlatticeDUnitCellColorExported;
                ArrowA1sColor = exportData.ArrowA1sColorExported;
                ArrowA1Color = exportData.ArrowA1ColorExported;
                ArrowB1sColor = exportData.ArrowB1sColorExported;
                ArrowB1ColorA = exportData.ArrowB1ColorAExported;
                ArrowB1ColorB = exportData.ArrowB1ColorBExported;
                ArrowB1ColorC = exportData.ArrowB1ColorCExported;
                ArrowB1ColorD = exportData.ArrowB1ColorDExported;
                RealCanvasColor = exportData.RealCanvasColorExported;
                ReciprocalCanvasColor = exportData.ReciprocalCanvasColorExported;
                GridSubstrateColor = exportData.GridSubstrateColorExported;
                GridSuperlatticeColor = exportData.GridSuperlatticeColorExported;
                ArrowRealSubstrateLabelColor = exportData.ArrowRealSubstrateLabelColorExported;
                ArrowRealSuperlatticeLabelColor =
                    exportData.ArrowRealSuperlatticeLabelColorExported;
                ArrowRecSubstrateLabelColor = exportData.ArrowRecSubstrateLabelColorExported;
                ArrowRecSuperlatticeLabelColor =
                    exportData.ArrowRecSuperlatticeLabelColorExported;
                ScaleBarLatticeColor = exportData.ScaleBarLatticeColorExported;
                ScaleBarDiffractionColor = exportData.ScaleBarDiffractionColorExported;

                // Scale bar sizes and font sizes are restored before the Update calls below, which
                // read them.
                ScaleBarLatticeWidth = exportData.ScaleBarLatticeWidthExported;
                ScaleBarLatticeHeight = exportData.ScaleBarLatticeHeightExported;
                ScaleBarLatticeFontSize = exportData.ScaleBarLatticeFontSizeExported;
                ScaleBarDiffractionWidth = exportData.ScaleBarDiffractionWidthExported;
                ScaleBarDiffractionHeight = exportData.ScaleBarDiffractionHeightExported;
                ScaleBarDiffractionFontSize = exportData.ScaleBarDiffractionFontSizeExported;

                // Scale bar positions are restored before the Update calls below, which read them
                // together with the sizes.
                ScaleBarLatticeXPos = exportData.ScaleBarLatticeXPosExported;
                ScaleBarLatticeYPos = exportData.ScaleBarLatticeYPosExported;
                ScaleBarDiffractionXPos = exportData.ScaleBarDiffractionXPosExported;
                ScaleBarDiffractionYPos = exportData.ScaleBarDiffractionYPosExported;

                // for undo and redo functionality
                undoStack.Clear();
                // History restarts at the loaded state, so undo cannot step back into a model that
                // existed before the load.
                redoStack.Clear();
                // The single entry records the restored vectors, and UndoCount of 1 matches the
                // one entry now on the stack. RedoCount of 0 matches the empty redo stack.
                undoStack.Push(new UndoVectorModel(A1s, A2s, A1, A2));
                UndoCount = 1;
                RedoCount = 0;

                // The selection rectangles and SelectedObject are reset, because any previously
                // selected shape was removed by the canvas clear above.
                Rectangles.RealSelectedRectangle.Hide(realSelectedRectangle);
                Rectangles.ReciprocalSelectedRectangleSquare.Hide(
                    reciprocalSelectedRectangleSquare);
                SelectedObject = null;

                // Each scale bar and its label are repositioned and resized on its own canvas from
                // the values restored just above. This must come after those assignments and after
                // the bars were re-added to the canvases.
                LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel,
                    ScaleBarLatticeWidth, ScaleBarLatticeHeight,
                    ScaleBarLatticeXPos, ScaleBarLatticeYPos,
                    ScaleBarLatticeFontSize);
                DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas,
                    diffractionScaleBarLabel,
                    ScaleBarDiffractionWidth, ScaleBarDiffractionHeight,
                    ScaleBarDiffractionXPos, ScaleBarDiffractionYPos,
                    ScaleBarDiffractionFontSize);

                // Both actions are called last, after every restored value, the undo history and
                // the scale bars are in place.
                LatticeOriginalAction(null);
                DiffractionOriginalAction(null);
            }
        }
    }
}

/*
 * Runs when the main window loads. It finds the two drawing canvases by name, applies the saved
 * theme, and then takes one of two paths. If the argument is null, it starts a new model. If the
 * argument is an ExportDataSquare, it rebuilds the real-space and reciprocal-space canvases and
 * restores every saved setting. The restore path runs in a fixed order: clear the canvases, redraw
 * the lattices and diffraction spots, re-add the overlay elements the view model keeps as fields,
 * resize the spots by index from the saved sizes, assign the saved properties, reset undo/redo,
 * and clear the selection. Any other argument type only gets the canvas lookup and theme steps.
 */
using MaterialDesignColors;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using ProLEED.Model;
using ProLEED.Model.Rectangles;
using ProLEED.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ProLEED.ViewModel
{
    /// <summary>
    /// This is the view model class that handles most of PRO-LEED's logic
    /// </summary>
    internal partial class SquareViewModel : ViewModelBase
    {
        /// <summary>
        /// Actions that are executed when the main window is loaded up.
        /// </summary>
        /// <param name="obj">Data to be imported.</param>
        public void WindowLoadedAction(object obj)
        {
            //seting realCanvas and reciprocalCanvas pointers
            realCanvas = (Canvas)Application.Current.MainWindow.FindName("RealSpaceCanvas");
            // These two fields are shared with the rest of the partial class, so they must be set
            // before any drawing below or elsewhere.
            reciprocalCanvas = (Canvas)Application.Current.MainWindow.FindName("ReciprocalSpaceCanvas");

            //Set color mode: 1. get the actual mode, 2. then set the primary color. 
            BundledTheme bundledTheme = GetCurrentTheme();
            // The theme object returned by GetCurrentTheme is changed in place. The base theme
            // must be assigned before the check on the next lines, because that check reads it
            // back.
            bundledTheme.BaseTheme = Settings.Default.BaseThemeSettings;
            // The primary color comes from the same user settings as the base theme, so both
            // survive between sessions.
            bundledTheme.PrimaryColor = Settings.Default.PrimaryColorSettings;
            // Only the dark base theme needs the extra flag below. A light theme leaves the color
            // theme view model as it is.
            if(bundledTheme.BaseTheme == BaseTheme.Dark) 
            {
                try
                {
                    // FindResource throws when the key is missing, and the cast throws if the
                    // resource has another type. Either error reaches the catch below instead of
                    // stopping window loading.
                    ColorThemeViewModel colorThemeViewModel = (ColorThemeViewModel)Application.Current.MainWindow.FindResource("colorThemeViewModel");
                    // Setting this flag keeps the color theme view model in step with the dark
                    // base theme that was just applied from settings.
                    colorThemeViewModel.DarkThemeMode = true;
                }
                catch (Exception ex)
                {
                    // The error is only reported to the user. Loading then goes on with the base
                    // theme already set.
                    MessageBox.Show("Cannot find dark theme mode. " + ex.Message);
                }
            }

            //loads new model if user presses new button in file dropdown menu. 
            if (obj is null)
            {
                // A null argument means a fresh model. Because the type test below is false for
                // null, only one of the two branches ever runs.
                LoadNewModelAction(null);
            }

            //load imported data if user presses previously saved state in the file dropdown menu. 
            if (obj is ExportDataSquare exportData)
            {
                if (exportData != null)
                {
                    //Initialize 
                    realCanvas.Children?.Clear();
                    reciprocalCanvas.Children?.Clear();

                    //adding real lattice elements to real space canvas.
                    realCanvas.AddSubstrateGrid(RealSubstrateOrder, A1s, A2s, GridSubstrateColor, GridSubstrateThickness);
                    realCanvas.AddSubstrateLattice(RealSubstrateOrder, A1s, A2s, realSubstrateColorIn, RealSubstrateColorOut, RealSubstrateWidth, RealSubstrateHeight, OriginXOffsetSubstrate, OriginYOffsetSubstrate, OutlineSubstrateColor, OutlineSubstrateThickness);

                    // The superlattice grid and points also use the current order and A1/A2
                    // vectors, not the saved ones.
                    realCanvas.AddSuperlatticeGrid(RealSuperlatticeOrder, A1, A2, GridSuperlatticeColor, GridSuperlatticeThickness);
                    realCanvas.AddRealEllipses(RealSuperlatticeOrder, A1, A2, realSuperlatticeColorIn, RealSuperlatticeColorOut, RealSuperlatticeWidth, RealSuperlatticeHeight, OriginXOffsetSuperlattice, OriginYOffsetSuperlattice, OutlineSuperlatticeColor, OutlineSuperlatticeThickness);

                    //adding reciprocal lattice elements to reciprocal space canvas.
                    reciprocalCanvas.AddSubstrateSpots(exportData.ReciprocalSubstrateOrderExported, B1s, B2s, Domain.A, SpotsColorSubstrate, ReciprocalSubstrateWidth, ReciprocalSubstrateHeight);
                    // Domains are added in the order D, C, B, A. Later canvas children are drawn
                    // on top when no z-index is set, so domain A spots end up over domain D spots.
                    // The fixed 0.03 width and height are replaced below by the saved sizes.
                    reciprocalCanvas.AddReciprocalEllipsesSquare(exportData.ReciprocalSuperlatticeOrderExported, B1, B2, Domain.D, SpotsColorD, 0.03, 0.03);
                    reciprocalCanvas.AddReciprocalEllipsesSquare(exportData.ReciprocalSuperlatticeOrderExported, B1, B2, Domain.C, SpotsColorC, 0.03, 0.03);
                    reciprocalCanvas.AddReciprocalEllipsesSquare(exportData.ReciprocalSuperlatticeOrderExported, B1, B2, Domain.B, SpotsColorB, 0.03, 0.03);
                    reciprocalCanvas.AddReciprocalEllipsesSquare(exportData.ReciprocalSuperlatticeOrderExported, B1, B2, Domain.A, SpotsColorA, 0.03, 0.03);

                    //Add unit cell to real and reciprocal canvas
                    realCanvas.Children.Add(realSuperlatticeUnitCell);
                    realCanvas.Children.Add(realSubstrateUnitCell);
                    // The substrate unit cell comes first and the superlattice cells D to A
                    // follow. This matches the domain order used for the spots.
                    reciprocalCanvas.Children.Add(reciprocalSubstrateUnitCell);
                    reciprocalCanvas.Children.Add(reciprocalSuperlatticeDUnitCell);
                    reciprocalCanvas.Children.Add(reciprocalSuperlatticeCUnitCell);
                    reciprocalCanvas.Children.Add(reciprocalSuperlatticeBUnitCell);
                    reciprocalCanvas.Children.Add(reciprocalSuperlatticeAUnitCell);

                    //Add selected rectangle to real and reciprocal space canvas
                    realCanvas.Children.Add(selectRealRectangle);
                    reciprocalCanvas.Children.Add(selectReciprocalRectangle);
                    realCanvas.Children.Add(realSelectedRectangle);
                    reciprocalCanvas.Children.Add(reciprocalSelectedRectangleSquare);

                    //Add unit lattice vectors to real and reciprocal space canvas.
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

                    //Add arrows labels to real and reciprocal space canvas.
                    realCanvas.Children.Add(a1ArrowLabel);
                    realCanvas.Children.Add(a2ArrowLabel);
                    realCanvas.Children.Add(s1ArrowLabel);
                    realCanvas.Children.Add(s2ArrowLabel);
                    reciprocalCanvas.Children.Add(a1ArrowRecLabel);
                    reciprocalCanvas.Children.Add(a2ArrowRecLabel);
                    reciprocalCanvas.Children.Add(s1ArrowRecLabel);
                    reciprocalCanvas.Children.Add(s2ArrowRecLabel);

                    //Add scale bars to both canvases 
                    realCanvas.Children.Add(latticeScaleBar);
                    realCanvas.Children.Add(latticeScaleBarLabel);
                    reciprocalCanvas.Children.Add(diffractionScaleBar);
                    reciprocalCanvas.Children.Add(diffractionScaleBarLabel);

                    //Resizing diffraction symbols to imported sizes
                    List<ReciprocalSubstrate> substratesList = reciprocalCanvas.Children.OfType<ReciprocalSubstrate>().ToList();
                    // The spots are split by the SelectedDomain they were created with. This gives
                    // one list per domain, in drawing order.
                    List<ReciprocalEllipseSquare> spotSquareD = reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>().Where(x => x.SelectedDomain == Domain.D).ToList();
                    List<ReciprocalEllipseSquare> spotSquareC = reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>().Where(x => x.SelectedDomain == Domain.C).ToList();
                    List<ReciprocalEllipseSquare> spotSquareB = reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>().Where(x => x.SelectedDomain == Domain.B).ToList();
                    List<ReciprocalEllipseSquare> spotSquareA = reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>().Where(x => x.SelectedDomain == Domain.A).ToList();

                    // Substrate spot i takes the width and height of saved entry i. This needs the
                    // saved list to have at least as many entries as the canvas has substrate
                    // spots.
                    for (int i = 0; i < substratesList.Count; i++)
                    {
                        substratesList[i].Width = exportData.ReciprocalEllipsesSubstrateExported[i].Width;
                        substratesList[i].Height = exportData.ReciprocalEllipsesSubstrateExported[i].Height;
                    }
                    // One index runs over all four domains, bounded by the number of domain A
                    // spots. For example, with 25 A spots, indices 0 to 24 are read from every
                    // domain list and every saved list. Each of those lists therefore needs at
                    // least 25 entries.
                    for (int i = 0; i < spotSquareA.Count; i++)
                    {
                        spotSquareD[i].Width = exportData.ReciprocalEllipsesSquareDExported[i].Width;
                        spotSquareD[i].Height = exportData.ReciprocalEllipsesSquareDExported[i].Height;
                        spotSquareC[i].Width = exportData.ReciprocalEllipsesSquareCExported[i].Width;
                        spotSquareC[i].Height = exportData.ReciprocalEllipsesSquareCExported[i].Height;
                        spotSquareB[i].Width = exportData.ReciprocalEllipsesSquareBExported[i].Width;
                        spotSquareB[i].Height = exportData.ReciprocalEllipsesSquareBExported[i].Height;
                        spotSquareA[i].Width = exportData.ReciprocalEllipsesSquareAExported[i].Width;
                        spotSquareA[i].Height = exportData.ReciprocalEllipsesSquareAExported[i].Height;
                    }

                    //Setting imported properties
                    RealSuperlatticeOrder = exportData.RealSuperlatticeOrderExported;
                    RealSubstrateOrder = exportData.RealSubstrateOrderExported;
                    // The two reciprocal orders are written to fields rather than through the
                    // properties. The change notifications raised next update the bindings by
                    // name.
                    reciprocalSubstrateOrder = exportData.ReciprocalSubstrateOrderExported;
                    reciprocalSuperlatticeOrder = exportData.ReciprocalSuperlatticeOrderExported;
                    OnPropertyChanged(nameof(ReciprocalSubstrateOrder));
                    OnPropertyChanged(nameof(ReciprocalSuperlatticeOrder));
                    
                    // The saved vectors and origin offsets replace the ones that were used to draw
                    // the real lattice above.
                    A1s = exportData.A1sExported;
                    A2s = exportData.A2sExported;
                    A1 = exportData.A1Exported;
                    A2 = exportData.A2Exported;
                    OriginXOffsetSubstrate = exportData.OriginXOffsetSubstrateExported;
                    OriginYOffsetSubstrate = exportData.OriginYOffsetSubstrateExported;
                    OriginXOffsetSuperlattice = exportData.OriginXOffsetSuperlatticeExported;
                    OriginYOffsetSuperlattice = exportData.OriginYOffsetSuperlatticeExported;
                    // The outline thicknesses of the unit cells are restored for each space and
                    // each domain.
                    OutlineUnitCellRealSubstrateThickness = exportData.OutlineUnitCellRealSubstrateThicknessExported;
                    OutlineUnitCellRealSuperlatticeThickness = exportData.OutlineUnitCellRealSuperlatticeThicknessExported;
                    OutlineUnitCellReciprocalSubstrateThickness = exportData.OutlineUnitCellReciprocalSubstrateThicknessExported;
                    OutlineUnitCellReciprocalSuperlatticeAThickness = exportData.OutlineUnitCellReciprocalSuperlatticeAThicknessExported;
                    OutlineUnitCellReciprocalSuperlatticeBThickness = exportData.OutlineUnitCellReciprocalSuperlatticeBThicknessExported;
                    OutlineUnitCellReciprocalSuperlatticeCThickness = exportData.OutlineUnitCellReciprocalSuperlatticeCThicknessExported;
                    OutlineUnitCellReciprocalSuperlatticeDThickness = exportData.OutlineUnitCellReciprocalSuperlatticeDThicknessExported;
                    OutlineSubstrateThickness = exportData.OutlineSubstrateThicknessExported;
                    OutlineSuperlatticeThickness = exportData.OutlineSuperlatticeThicknessExported;

                    // IsRatioFixed is set to true just when the saved width equals the saved
                    // height, right before each width/height pair. For example, a saved real
                    // canvas of 500 by 500 sets it true before those two assignments. Its final
                    // value comes from the saved flag assigned later.
                    IsRatioFixed = exportData.RealCanvasWidthExported == exportData.RealCanvasHeightExported;
                    RealCanvasWidth = exportData.RealCanvasWidthExported;
                    RealCanvasHeight = exportData.RealCanvasHeightExported;
                    // The same check is repeated for the reciprocal canvas, before its width and
                    // height are assigned.
                    IsRatioFixed = exportData.ReciprocalCanvasWidthExported == exportData.ReciprocalCanvasHeightExported;
                    ReciprocalCanvasWidth = exportData.ReciprocalCanvasWidthExported;
                    ReciprocalCanvasHeight = exportData.ReciprocalCanvasHeightExported;
                    // The same check is repeated for the real substrate point size, ahead of its
                    // width, height and angle.
                    IsRatioFixed = exportData.RealSubstrateWidthExported == exportData.RealSubstrateHeightExported;
                    RealSubstrateWidth = exportData.RealSubstrateWidthExported;
                    RealSubstrateHeight = exportData.RealSubstrateHeightExported;
                    RealSubstrateAngle = exportData.RealSubstrateAngleExported;
                    // The same check is repeated for the real superlattice point size, ahead of
                    // its width, height and angle.
                    IsRatioFixed = exportData.RealSuperlatticeWidthExported == exportData.RealSuperlatticeHeightExported;
                    RealSuperlatticeWidth = exportData.RealSuperlatticeWidthExported;
                    RealSuperlatticeHeight = exportData.RealSuperlatticeHeightExported;
                    RealSuperlatticeAngle = exportData.RealSuperlatticeAngleExported;
                    // Only the first vector's arrow thickness is restored for each lattice and
                    // domain. No A2 or B2 thickness is assigned here.
                    A1sArrowThickness = exportData.A1sArrowThicknessExported;
                    A1ArrowThickness = exportData.A1ArrowThicknessExported;
                    B1sArrowThickness = exportData.B1sArrowThicknessExported;
                    B1ArrowThicknessA = exportData.B1ArrowThicknessAExported;
                    B1ArrowThicknessB = exportData.B1ArrowThicknessBExported;
                    B1ArrowThicknessC = exportData.B1ArrowThicknessCExported;
                    B1ArrowThicknessD = exportData.B1ArrowThicknessDExported;

                    // Grid line thicknesses and arrow label font sizes are restored before the
                    // Show flags below decide what is visible.
                    GridSubstrateThickness = exportData.GridSubstrateThicknessExported;
                    GridSuperlatticeThickness = exportData.GridSuperlatticeThicknessExported;
                    ArrowRealSubstrateFontSize = exportData.ArrowRealSubstrateFontSizeExported;
                    ArrowRealSuperlatticeFontSize = exportData.ArrowRealSuperlatticeFontSizeExported;
                    ArrowRecSubstrateFontSize = exportData.ArrowRecSubstrateFontSizeExported;
                    ArrowRecSuperlatticeFontSize = exportData.ArrowRecSuperlatticeFontSizeExported;
                    // This assignment replaces whatever the width/height comparisons above left in
                    // IsRatioFixed, so the saved flag is the value that stays.
                    IsRatioFixed = exportData.IsRatioFixedExported;
                    IsA1Fixed = exportData.IsA1FixedExported;

                    // The visibility of the superlattice and of each domain A to D is restored.
                    ShowSuperlattice = exportData.ShowSuperlatticeExported;
                    ShowDomainA = exportData.ShowDomainAExported;
                    ShowDomainB = exportData.ShowDomainBExported;
                    ShowDomainC = exportData.ShowDomainCExported;
                    ShowDomainD = exportData.ShowDomainDExported;

                    // The commensurate flag is restored before the unit cell, arrow, grid, label
                    // and scale bar visibility flags that follow.
                    IsCommensurate = exportData.IsCommensurateExported;
                    ShowRealSubstrateUnitCell = exportData.ShowRealSubstrateUnitCellExported;
                    ShowRealSuperlatticeUnitCell = exportData.ShowRealSuperlatticeUnitCellExported;
                    ShowReciprocalSubstrateUnitCell = exportData.ShowReciprocalSubstrateUnitCellExported;
                    ShowReciprocalSuperlatticeAUnitCell = exportData.ShowReciprocalSuperlatticeAUnitCellExported;
                    ShowReciprocalSuperlatticeBUnitCell = exportData.ShowReciprocalSuperlatticeBUnitCellExported;
                    ShowReciprocalSuperlatticeCUnitCell = exportData.ShowReciprocalSuperlatticeCUnitCellExported;
                    ShowReciprocalSuperlatticeDUnitCell = exportData.ShowReciprocalSuperlatticeDUnitCellExported;

                    // Arrow visibility is restored for real space, for the reciprocal substrate,
                    // and for each of the four domains separately.
                    ShowRealSubstrateArrows = exportData.ShowRealSubstrateArrowsExported;
                    ShowRealSuperlatticeArrows = exportData.ShowRealSuperlatticeArrowsExported;
                    ShowReciprocalSubstrateArrows = exportData.ShowReciprocalSubstrateArrowsExported;
                    ShowReciprocalSuperlatticeArrowsA = exportData.ShowReciprocalSuperlatticeArrowsAExported;
                    ShowReciprocalSuperlatticeArrowsB = exportData.ShowReciprocalSuperlatticeArrowsBExported;
                    ShowReciprocalSuperlatticeArrowsC = exportData.ShowReciprocalSuperlatticeArrowsCExported;
                    ShowReciprocalSuperlatticeArrowsD = exportData.ShowReciprocalSuperlatticeArrowsDExported;
                    ShowSubstrateGrid = exportData.ShowSubstrateGridExported;
                    ShowSuperlatticeGrid = exportData.ShowSuperlatticeGridExported;
                    // Label visibility is kept separately for real and reciprocal arrows, and for
                    // substrate and superlattice.
                    ShowRealSubstrateArrowsLabel = exportData.ShowRealSubstrateArrowsLabelExported;
                    ShowRealSuperlatticeArrowsLabel = exportData.ShowRealSuperlatticeArrowsLabelExported;
                    ShowRecSubstrateArrowsLabel = exportData.ShowRecSubstrateArrowsLabelExported;
                    ShowRecSuperlatticeArrowsLabel = exportData.ShowRecSuperlatticeArrowsLabelExported;
                    // The combined scale bar flag is assigned before the two separate scale bar
                    // flags.
                    ShowBothScalebars = exportData.ShowBothScalebarsExported;
                    ShowLatticeScale = exportData.ShowLatticeScaleExported;
                    ShowDiffractionScale = exportData.ShowDiffractionScaleExported;

                    // Fill, outline, unit cell, arrow, canvas, grid, label and scale bar colors
                    // are all restored from the saved data.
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
                    ReciprocalSubstrateUnitCellColor = exportData.ReciprocalSubstrateUnitCellColorExported;
                    ReciprocalSuperlatticeAUnitCellColor = exportData.ReciprocalSuperlatticeAUnitCellColorExported;
                    ReciprocalSuperlatticeBUnitCellColor = exportData.ReciprocalSuperlatticeBUnitCellColorExported;
                    ReciprocalSuperlatticeCUnitCellColor = exportData.ReciprocalSuperlatticeCUnitCellColorExported;
                    ReciprocalSuperlatticeDUnitCellColor = exportData.ReciprocalSuperlatticeDUnitCellColorExported;
                    OutlineSubstrateColor = exportData.OutlineSubstrateColorExported;
                    OutlineSuperlatticeColor = exportData.OutlineSuperlatticeColorExported;
                    OutlineRealSubstrateUnitCellColor = exportData.OutlineRealSubstrateUnitCellColorExported;
                    OutlineRealSuperlatticeUnitCellColor = exportData.OutlineRealSuperlatticeUnitCellColorExported;
                    OutlineReciprocalSubstrateUnitCellColor = exportData.OutlineReciprocalSubstrateUnitCellColorExported;
                    OutlineReciprocalSuperlatticeAUnitCellColor = exportData.OutlineReciprocalSuperlatticeAUnitCellColorExported;
                    OutlineReciprocalSuperlatticeBUnitCellColor = exportData.OutlineReciprocalSuperlatticeBUnitCellColorExported;
                    OutlineReciprocalSuperlatticeCUnitCellColor = exportData.OutlineReciprocalSuperlatticeCUnitCellColorExported;
                    OutlineReciprocalSuperlatticeDUnitCellColor = exportData.OutlineReciprocalSuperlatticeDUnitCellColorExported;
                    // Only the first-vector arrow color is restored for each lattice and domain,
                    // in the same way as the arrow thicknesses.
                    ArrowA1sColor = exportData.ArrowA1sColorExported;
                    ArrowA1Color = exportData.ArrowA1ColorExported;
                    ArrowB1sColor = exportData.ArrowB1sColorExported;
                    ArrowB1ColorA = exportData.ArrowB1ColorAExported;
                    ArrowB1ColorB = exportData.ArrowB1ColorBExported;
                    ArrowB1ColorC = exportData.ArrowB1ColorCExported;
                    ArrowB1ColorD = exportData.ArrowB1ColorDExported;
                    // The canvas background colors are restored along with the element colors.
                    RealCanvasColor = exportData.RealCanvasColorExported;
                    ReciprocalCanvasColor = exportData.ReciprocalCanvasColorExported;
                    GridSubstrateColor = exportData.GridSubstrateColorExported;
                    GridSuperlatticeColor = exportData.GridSuperlatticeColorExported;
                    ArrowRealSubstrateLabelColor = exportData.ArrowRealSubstrateLabelColorExported;
                    ArrowRealSuperlatticeLabelColor = exportData.ArrowRealSuperlatticeLabelColorExported;
                    ArrowRecSubstrateLabelColor = exportData.ArrowRecSubstrateLabelColorExported;
                    ArrowRecSuperlatticeLabelColor = exportData.ArrowRecSuperlatticeLabelColorExported;
                    ScaleBarLatticeColor = exportData.ScaleBarLatticeColorExported;
                    ScaleBarDiffractionColor = exportData.ScaleBarDiffractionColorExported;
                    // The scale bar sizes, font sizes and positions assigned here are read again
                    // by the Update calls below.
                    ScaleBarLatticeWidth = exportData.ScaleBarLatticeWidthExported;
                    ScaleBarLatticeHeight = exportData.ScaleBarLatticeHeightExported;
                    ScaleBarLatticeFontSize = exportData.ScaleBarLatticeFontSizeExported;
                    ScaleBarDiffractionWidth = exportData.ScaleBarDiffractionWidthExported;
                    ScaleBarDiffractionHeight = exportData.ScaleBarDiffractionHeightExported;
                    ScaleBarDiffractionFontSize = exportData.ScaleBarDiffractionFontSizeExported;
                    ScaleBarLatticeXPos = exportData.ScaleBarLatticeXPosExported;
                    ScaleBarLatticeYPos = exportData.ScaleBarLatticeYPosExported;
                    ScaleBarDiffractionXPos = exportData.ScaleBarDiffractionXPosExported;
                    ScaleBarDiffractionYPos = exportData.ScaleBarDiffractionYPosExported;

                    //push undo object to stack
                    undoStack.Clear();
                    redoStack.Clear();
                    // The entry is built from A1s, A2s, A1 and A2 after they were set to the saved
                    // values, so undo cannot go back past the loaded state.
                    undoStack.Push(new UndoVectorModel(A1s, A2s, A1, A2));
                    // The counts are set by hand to match the stacks: one undo entry and no redo
                    // entries.
                    UndoCount = 1;
                    RedoCount = 0;

                    // Both selection rectangles are hidden and SelectedObject is cleared, because
                    // none of the rebuilt elements is selected.
                    ProLEED.Model.Rectangles.RealSelectedRectangle.Hide(realSelectedRectangle);
                    ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
                    SelectedObject = null;

                    // Each scale bar and its label are laid out on their canvas with the saved
                    // width, height, position and font size.
                    LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel, ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);
                    DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel, ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);

                    // These two actions are called last, once every saved value and element is in
                    // place, each with a null argument.
                    LatticeOriginalAction(null);
                    DiffractionOriginalAction(null);
                }
            }
        }
    }
}

/*
 * Sets up the main window's two drawing canvases and theme when the window loads, then either
 * starts a fresh model or rebuilds the view from a saved ExportDataSquare. The restore path clears
 * both canvases and redraws the lattices and the reciprocal spots for domains A to F. It then
 * re-adds the unit cells, arrows, labels, selection rectangles and scale bars that the view model
 * keeps as fields, and gives each spot its saved size by matching positions in the canvas against
 * the saved lists. Last, it copies every saved lattice, appearance, colour and scale-bar setting
 * into the view model's properties, resets undo and redo to a single baseline entry, clears the
 * selection and refreshes both scale bars.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using Microsoft.Win32;
using System.Xml.Serialization;
using MaterialDesignColors;
using MaterialDesignThemes.Wpf;
using ProLEED.Model;
using ProLEED.Properties;

namespace ProLEED.ViewModel
{
    partial class HexagonalViewModel : ViewModelBase
    {
        #region Window

        /// <summary>
        /// Takes a null argument to start a new model or an ExportDataSquare to restore a saved
        /// one. Any other argument type gets only the canvas lookup and theme step, and nothing is
        /// drawn.
        /// </summary>
        public void WindowLoadedAction(object obj)
        {
            // Both canvases are looked up by name in the main window's XAML and cast directly. An
            // element under that name that is not a Canvas throws here, before any theme or
            // drawing work.
            realCanvas = (Canvas)Application.Current.MainWindow.FindName("RealSpaceCanvas");
            reciprocalCanvas = (Canvas)Application.Current.MainWindow.FindName("ReciprocalSpaceCanvas");

            // The base theme and primary colour come from the saved user settings, not from
            // whatever theme is active at startup.
            var bt = GetCurrentTheme();
            bt.BaseTheme = Settings.Default.BaseThemeSettings;
            bt.PrimaryColor = Settings.Default.PrimaryColorSettings;

            // Only a dark base theme needs the extra flag on the shared colour theme view model. A
            // light theme leaves that view model as it is.
            if (bt.BaseTheme == BaseTheme.Dark)
            {
                // FindResource throws when the key is missing, and the cast throws when the
                // resource has another type. Both are caught so the window still loads, with a
                // message box in place of the dark-mode switch.
                try
                {
                    ((ColorThemeViewModel)Application.Current.MainWindow.FindResource("colorThemeViewModel")).DarkThemeMode = true;
                }
                catch (System.Exception e)
                {
                    MessageBox.Show("Cannot find dark theme mode. " + e.Message);
                }
            }

            // A null argument means a new model. Because the ExportDataSquare pattern test below
            // is false for null, only one of the two branches ever runs.
            if (obj == null)
            {
                LoadNewModelAction(null);
            }
            
            // The whole restore sequence sits inside this block. It draws first, then copies the
            // saved values, then resets undo and selection, and the steps below rely on that
            // order.
            if (obj is ExportDataSquare item)
            {
                {
                    // Clearing removes the shapes created by the generators and also the
                    // long-lived field shapes added further down. WPF refuses to add an element
                    // that already has a parent, so without this clear the re-adds below would
                    // throw.
                    realCanvas.Children?.Clear();
                    reciprocalCanvas.Children?.Clear();

                    // The real-space substrate grid and lattice are drawn from the view model's
                    // current order, vectors, colours, sizes and offsets. The saved values for
                    // these are only assigned later in this block.
                    realCanvas.AddSubstrateGrid(RealSubstrateOrder, A1s, A2s, GridSubstrateColor, GridSubstrateThickness);
                    realCanvas.AddSubstrateLattice(RealSubstrateOrder, A1s, A2s, realSubstrateColorIn, RealSubstrateColorOut, RealSubstrateWidth, RealSubstrateHeight, OriginXOffsetSubstrate, OriginYOffsetSubstrate, OutlineSubstrateColor, OutlineSubstrateThickness);

                    // The superlattice grid and points use A1 and A2 and are added after the
                    // substrate, so they sit above it in the canvas's drawing order.
                    realCanvas.AddSuperlatticeGrid(RealSuperlatticeOrder, A1, A2, GridSuperlatticeColor, GridSuperlatticeThickness);
                    realCanvas.AddRealEllipses(RealSuperlatticeOrder, A1, A2, realSuperlatticeColorIn, RealSuperlatticeColorOut, RealSuperlatticeWidth, RealSuperlatticeHeight, OriginXOffsetSuperlattice, OriginYOffsetSuperlattice, OutlineSuperlatticeColor, OutlineSuperlatticeThickness);

                    // Unlike the real-space drawing, the reciprocal substrate spots take their
                    // order straight from the saved item. Only Domain.A is passed for the
                    // substrate.
                    reciprocalCanvas.AddSubstrateSpots(item.ReciprocalSubstrateOrderExported, B1s, B2s, Domain.A, SpotsColorSubstrate, ReciprocalSubstrateWidth,
                        ReciprocalSubstrateHeight);

                    // Each domain is drawn with a 0.03 by 0.03 placeholder size that the size-copy
                    // loops below overwrite from the saved data. The domains are added from F down
                    // to A, so A's spots come last and are painted on top of the others.
                    reciprocalCanvas.AddReciprocalEllipsesHex(item.ReciprocalSuperlatticeOrderExported, B1, B2, Domain.F, SpotsColorFHex,0.03,0.03);
                    reciprocalCanvas.AddReciprocalEllipsesHex(item.ReciprocalSuperlatticeOrderExported, B1, B2, Domain.E, SpotsColorEHex,0.03,0.03);
                    reciprocalCanvas.AddReciprocalEllipsesHex(item.ReciprocalSuperlatticeOrderExported, B1, B2, Domain.D, SpotsColorDHex,0.03, 0.03);
                    reciprocalCanvas.AddReciprocalEllipsesHex(item.ReciprocalSuperlatticeOrderExported, B1, B2, Domain.C, SpotsColorCHex,0.03, 0.03);
                    reciprocalCanvas.AddReciprocalEllipsesHex(item.ReciprocalSuperlatticeOrderExported, B1, B2, Domain.B, SpotsColorBHex,0.03, 0.03);
                    reciprocalCanvas.AddReciprocalEllipsesHex(item.ReciprocalSuperlatticeOrderExported, B1, B2, Domain.A, SpotsColorAHex,0.03, 0.03);
                    
                    // The unit-cell outlines are view-model fields, not new shapes, so one
                    // instance per canvas is kept and its state carries over between redraws. They
                    // are added after the lattice points so they are drawn above them.
                    realCanvas.Children.Add(realSuperlatticeUnitCell);
                    realCanvas.Children.Add(realSubstrateUnitCell);

                    reciprocalCanvas.Children.Add(reciprocalSubstrateUnitCell);
                    reciprocalCanvas.Children.Add(reciprocalSuperlatticeFUnitCell);
                    reciprocalCanvas.Children.Add(reciprocalSuperlatticeEUnitCell);
                    reciprocalCanvas.Children.Add(reciprocalSuperlatticeDUnitCell);
                    reciprocalCanvas.Children.Add(reciprocalSuperlatticeCUnitCell);
                    reciprocalCanvas.Children.Add(reciprocalSuperlatticeBUnitCell);
                    reciprocalCanvas.Children.Add(reciprocalSuperlatticeAUnitCell);

                    // The hover and selected rectangles come back here, and the selected ones are
                    // hidden again near the end of the restore.
                    realCanvas.Children.Add(selectRealRectangle);
                    reciprocalCanvas.Children.Add(selectReciprocalRectangle);
                    realCanvas.Children.Add(realSelectedRectangle);
                    reciprocalCanvas.Children.Add(reciprocalSelectedRectangleSquare);

                    // Real-space arrows cover the substrate vectors (a1s, a2s) and the
                    // superlattice vectors (a1, a2).
                    realCanvas.Children.Add(realA1sArrow);
                    realCanvas.Children.Add(realA2sArrow);
                    realCanvas.Children.Add(realA1Arrow);
                    realCanvas.Children.Add(realA2Arrow);

                    // The reciprocal canvas holds one substrate arrow pair plus a b1/b2 pair for
                    // each of the six domains, in the same F-to-A order as the spots.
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

                    // The arrow labels are added after the arrows, so the text is painted above
                    // the arrow shapes.
                    realCanvas.Children.Add(a1ArrowLabel);
                    realCanvas.Children.Add(a2ArrowLabel);
                    realCanvas.Children.Add(s1ArrowLabel);
                    realCanvas.Children.Add(s2ArrowLabel);

                    reciprocalCanvas.Children.Add(a1ArrowRecLabel);
                    reciprocalCanvas.Children.Add(a2ArrowRecLabel);
                    reciprocalCanvas.Children.Add(s1ArrowRecLabel);
                    reciprocalCanvas.Children.Add(s2ArrowRecLabel);

                    // Each canvas gets its own scale bar and label. Their size and position are
                    // set by the Update calls near the end, once the saved scale-bar values are in
                    // place.
                    realCanvas.Children.Add(latticeScaleBar);
                    realCanvas.Children.Add(latticeScaleBarLabel);

                    reciprocalCanvas.Children.Add(diffractionScaleBar);
                    reciprocalCanvas.Children.Add(diffractionScaleBarLabel);

                    // The spots are collected by type in the canvas's child order. Since the
                    // canvas was just cleared, that order is the order the generators produced
                    // them in, and the saved size lists are matched by that position.
                    List<ReciprocalSubstrate> allReciprocalSubstrate = reciprocalCanvas.Children.OfType<ReciprocalSubstrate>().ToList();
                    // The spots are split by their SelectedDomain, giving six lists whose
                    // positions line up with the six saved per-domain size lists.
                    List<ReciprocalEllipseHex> allReciprocalHexF = reciprocalCanvas.Children.OfType<ReciprocalEllipseHex>().Where(x => x.SelectedDomain == Domain.F).ToList();
                    List<ReciprocalEllipseHex> allReciprocalHexE = reciprocalCanvas.Children.OfType<ReciprocalEllipseHex>().Where(x => x.SelectedDomain == Domain.E).ToList();
                    List<ReciprocalEllipseHex> allReciprocalHexD = reciprocalCanvas.Children.OfType<ReciprocalEllipseHex>().Where(x => x.SelectedDomain == Domain.D).ToList();
                    List<ReciprocalEllipseHex> allReciprocalHexC = reciprocalCanvas.Children.OfType<ReciprocalEllipseHex>().Where(x => x.SelectedDomain == Domain.C).ToList();
                    List<ReciprocalEllipseHex> allReciprocalHexB = reciprocalCanvas.Children.OfType<ReciprocalEllipseHex>().Where(x => x.SelectedDomain == Domain.B).ToList();
                    List<ReciprocalEllipseHex> allReciprocalHexA = reciprocalCanvas.Children.OfType<ReciprocalEllipseHex>().Where(x => x.SelectedDomain == Domain.A).ToList();

                    // Spot i takes the width and height of saved entry i. For example, with three
                    // substrate spots on the canvas, saved entries 0, 1 and 2 are read, so the
                    // saved list must hold at least as many entries as the canvas has spots.
                    for (int i = 0; i < allReciprocalSubstrate.Count; i++)
                    {
                        allReciprocalSubstrate[i].Width = item.ReciprocalEllipsesSubstrateExported[i].Width;
                        allReciprocalSubstrate[i].Height = item.ReciprocalEllipsesSubstrateExported[i].Height;
                    }
                    // The loop count comes from domain A's list alone, while all six domain lists
                    // and all six saved lists are read at the same index. Each of them must
                    // therefore hold at least as many entries as domain A does.
                    for (int i = 0; i < allReciprocalHexA.Count; i++)
                    {
                        allReciprocalHexF[i].Width = item.ReciprocalEllipsesSquareFExported[i].Width;
                        allReciprocalHexF[i].Height = item.ReciprocalEllipsesSquareFExported[i].Height;
                        allReciprocalHexE[i].Width = item.ReciprocalEllipsesSquareEExported[i].Width;
                        allReciprocalHexE[i].Height = item.ReciprocalEllipsesSquareEExported[i].Height;
                        allReciprocalHexD[i].Width = item.ReciprocalEllipsesSquareDExported[i].Width;
                        allReciprocalHexD[i].Height = item.ReciprocalEllipsesSquareDExported[i].Height;
                        allReciprocalHexC[i].Width = item.ReciprocalEllipsesSquareCExported[i].Width;
                        allReciprocalHexC[i].Height = item.ReciprocalEllipsesSquareCExported[i].Height;
                        allReciprocalHexB[i].Width = item.ReciprocalEllipsesSquareBExported[i].Width;
                        allReciprocalHexB[i].Height = item.ReciprocalEllipsesSquareBExported[i].Height;
                        allReciprocalHexA[i].Width = item.ReciprocalEllipsesSquareAExported[i].Width;
                        allReciprocalHexA[i].Height = item.ReciprocalEllipsesSquareAExported[i].Height;
                    }

                    #endregion

                    #region Lattice Parameters

                    // The restored orders are assigned here, after the drawing above, so later
                    // redraws use the saved orders.
                    RealSuperlatticeOrder = item.RealSuperlatticeOrderExported;
                    RealSubstrateOrder = item.RealSubstrateOrderExported;
                    // These two are written to their lowercase backing members rather than through
                    // the properties. The next two calls raise the change notifications by hand so
                    // the bound controls still show the new values.
                    reciprocalSubstrateOrder = item.ReciprocalSubstrateOrderExported;
                    reciprocalSuperlatticeOrder = item.ReciprocalSuperlatticeOrderExported;
                    OnPropertyChanged("ReciprocalSubstrateOrder");
                    OnPropertyChanged("ReciprocalSuperlatticeOrder");

                    // The substrate and superlattice vectors restored here are the same values the
                    // undo baseline below stores.
                    A1s = item.A1sExported;
                    A2s = item.A2sExported;
                    A1 = item.A1Exported;
                    A2 = item.A2Exported;
                    // The origin offsets shift where the real-space lattices start for the
                    // substrate and for the superlattice.
                    OriginXOffsetSubstrate = item.OriginXOffsetSubstrateExported;
                    OriginYOffsetSubstrate = item.OriginYOffsetSubstrateExported;
                    OriginXOffsetSuperlattice = item.OriginXOffsetSuperlatticeExported;
                    OriginYOffsetSuperlattice = item.OriginYOffsetSuperlatticeExported;

                    #endregion

                    #region Apperance Parameter

                    // These outline thicknesses are restored one unit cell at a time: the real
                    // substrate, the real superlattice, the reciprocal substrate, and each of the
                    // six reciprocal domains.
                    OutlineUnitCellRealSubstrateThickness = item.OutlineUnitCellRealSubstrateThicknessExported;
                    OutlineUnitCellRealSuperlatticeThickness =
                        item.OutlineUnitCellRealSuperlatticeThicknessExported;
                    OutlineUnitCellReciprocalSubstrateThickness =
                        item.OutlineUnitCellReciprocalSubstrateThicknessExported;
                    OutlineUnitCellReciprocalSuperlatticeAThickness =
                        item.OutlineUnitCellReciprocalSuperlatticeAThicknessExported;
                    OutlineUnitCellReciprocalSuperlatticeBThickness =
                        item.OutlineUnitCellReciprocalSuperlatticeBThicknessExported;
                    OutlineUnitCellReciprocalSuperlatticeCThickness =
                        item.OutlineUnitCellReciprocalSuperlatticeCThicknessExported;
                    OutlineUnitCellReciprocalSuperlatticeDThickness =
                        item.OutlineUnitCellReciprocalSuperlatticeDThicknessExported;
                    OutlineUnitCellReciprocalSuperlatticeEThickness =
                        item.OutlineUnitCellReciprocalSuperlatticeEThicknessExported;
                    OutlineUnitCellReciprocalSuperlatticeFThickness =
                        item.OutlineUnitCellReciprocalSuperlatticeFThicknessExported;
                    OutlineSubstrateThickness = item.OutlineSubstrateThicknessExported;
                    OutlineSuperlatticeThickness = item.OutlineSuperlatticeThicknessExported;

                    // Before each saved width and height pair is assigned, IsRatioFixed is set to
                    // whether that pair is equal. For example, an 800 by 600 canvas is assigned
                    // with the flag false, and a 500 by 500 one with the flag true.
                    IsRatioFixed = item.RealCanvasWidthExported == item.RealCanvasHeightExported;
                    RealCanvasWidth = item.RealCanvasWidthExported;
                    RealCanvasHeight = item.RealCanvasHeightExported;

                    // The same equal-pair rule is applied to the reciprocal canvas size.
                    IsRatioFixed = item.ReciprocalCanvasWidthExported == item.ReciprocalCanvasHeightExported;
                    ReciprocalCanvasWidth = item.ReciprocalCanvasWidthExported;
                    ReciprocalCanvasHeight = item.ReciprocalCanvasHeightExported;

                    // The same rule is applied to the real substrate point size. The angle is
                    // assigned after both dimensions.
                    IsRatioFixed = item.RealSubstrateWidthExported == item.RealSubstrateHeightExported;
                    RealSubstrateWidth = item.RealSubstrateWidthExported;
                    RealSubstrateHeight = item.RealSubstrateHeightExported;
                    RealSubstrateAngle = item.RealSubstrateAngleExported;

                    // The same rule is applied to the real superlattice point size, again with the
                    // angle assigned last.
                    IsRatioFixed = item.RealSuperlatticeWidthExported == item.RealSuperlatticeHeightExported;
                    RealSuperlatticeWidth = item.RealSuperlatticeWidthExported;
                    RealSuperlatticeHeight = item.RealSuperlatticeHeightExported;
                    RealSuperlatticeAngle = item.RealSuperlatticeAngleExported;

                    // Only one thickness is restored per arrow family: a1s, a1, b1s, and b1 for
                    // each domain. No separate second-vector thickness is read.
                    A1sArrowThickness = item.A1sArrowThicknessExported;
                    A1ArrowThickness = item.A1ArrowThicknessExported;
                    B1sArrowThickness = item.B1sArrowThicknessExported;
                    B1ArrowThicknessA = item.B1ArrowThicknessAExported;
                    B1ArrowThicknessB = item.B1ArrowThicknessBExported;
                    B1ArrowThicknessC = item.B1ArrowThicknessCExported;
                    B1ArrowThicknessD = item.B1ArrowThicknessDExported;
                    B1ArrowThicknessE = item.B1ArrowThicknessEExported;
                    B1ArrowThicknessF = item.B1ArrowThicknessFExported;
                    GridSubstrateThickness = item.GridSubstrateThicknessExported;
                    GridSuperlatticeThickness = item.GridSuperlatticeThicknessExported;

                    // These set the font sizes of the four arrow-label groups: real and
                    // reciprocal, substrate and superlattice.
                    ArrowRealSubstrateFontSize = item.ArrowRealSubstrateFontSizeExported;
                    ArrowRealSuperlatticeFontSize = item.ArrowRealSuperlatticeFontSizeExported;
                    ArrowRecSubstrateFontSize = item.ArrowRecSubstrateFontSizeExported;
                    ArrowRecSuperlatticeFontSize = item.ArrowRecSuperlatticeFontSizeExported;

                    ShowSuperlattice = item.ShowSuperlatticeExported;

                    // The saved IsRatioFixed value is restored only after all the width and height
                    // pairs above. It replaces whatever the last equal-pair test left in the flag.
                    IsRatioFixed = item.IsRatioFixedExported;
                    IsA1Fixed = item.IsA1FixedExported;

                    // Each of the six domains has its own visibility flag, restored from the
                    // matching saved flag.
                    ShowDomainA = item.ShowDomainAExported;
                    ShowDomainB = item.ShowDomainBExported;
                    ShowDomainC = item.ShowDomainCExported;
                    ShowDomainD = item.ShowDomainDExported;
                    ShowDomainE = item.ShowDomainEExported;
                    ShowDomainF = item.ShowDomainFExported;

                    // The commensurate flag is restored after the vectors and orders it belongs
                    // with.
                    IsCommensurate = item.IsCommensurateExported;

                    // The unit-cell visibility flags are restored: three fixed cells, then one per
                    // reciprocal domain.
                    ShowRealSubstrateUnitCell = item.ShowRealSubstrateUnitCellExported;
                    ShowRealSuperlatticeUnitCell = item.ShowRealSuperlatticeUnitCellExported;
                    ShowReciprocalSubstrateUnitCell = item.ShowReciprocalSubstrateUnitCellExported;

                    ShowReciprocalSuperlatticeAUnitCell = item.ShowReciprocalSuperlatticeAUnitCellExported;
                    ShowReciprocalSuperlatticeBUnitCell = item.ShowReciprocalSuperlatticeBUnitCellExported;
                    ShowReciprocalSuperlatticeCUnitCell = item.ShowReciprocalSuperlatticeCUnitCellExported;
                    ShowReciprocalSuperlatticeDUnitCell = item.ShowReciprocalSuperlatticeDUnitCellExported;
                    ShowReciprocalSuperlatticeEUnitCell = item.ShowReciprocalSuperlatticeEUnitCellExported;
                    ShowReciprocalSuperlatticeFUnitCell = item.ShowReciprocalSuperlatticeFUnitCellExported;

                    // The arrow visibility flags follow the same layout as the unit cells, with
                    // one flag per domain on the reciprocal side.
                    ShowRealSubstrateArrows = item.ShowRealSubstrateArrowsExported;
                    ShowRealSuperlatticeArrows = item.ShowRealSuperlatticeArrowsExported;
                    ShowReciprocalSubstrateArrows = item.ShowReciprocalSubstrateArrowsExported;
                    ShowReciprocalSuperlatticeArrowsA = item.ShowReciprocalSuperlatticeArrowsAExported;
                    ShowReciprocalSuperlatticeArrowsB = item.ShowReciprocalSuperlatticeArrowsBExported;
                    ShowReciprocalSuperlatticeArrowsC = item.ShowReciprocalSuperlatticeArrowsCExported;
                    ShowReciprocalSuperlatticeArrowsD = item.ShowReciprocalSuperlatticeArrowsDExported;
                    ShowReciprocalSuperlatticeArrowsE = item.ShowReciprocalSuperlatticeArrowsEExported;
                    ShowReciprocalSuperlatticeArrowsF = item.ShowReciprocalSuperlatticeArrowsFExported;

                    // The grid flags control the substrate and superlattice grids drawn at the
                    // start of this block.
                    ShowSubstrateGrid = item.ShowSubstrateGridExported;
                    ShowSuperlatticeGrid = item.ShowSuperlatticeGridExported;

                    // ShowBothScalebars is restored before the individual lattice and diffraction
                    // scale flags.
                    ShowRealSubstrateArrowsLabel = item.ShowRealSubstrateArrowsLabelExported;
                    ShowRealSuperlatticeArrowsLabel = item.ShowRealSuperlatticeArrowsLabelExported;
                    ShowRecSubstrateArrowsLabel = item.ShowRecSubstrateArrowsLabelExported;
                    ShowRecSuperlatticeArrowsLabel = item.ShowRecSuperlatticeArrowsLabelExported;
                    ShowBothScalebars = item.ShowBothScalebarsExported;
                    ShowLatticeScale = item.ShowLatticeScaleExported;
                    ShowDiffractionScale = item.ShowDiffractionScaleExported;

                    #region Color Binding

                    // The real-space point colours have inner and outer parts, restored for both
                    // the substrate and the superlattice.
                    RealSubstrateColorOut = item.RealSubstrateColorOutExported;
                    RealSubstrateColorIn = item.RealSubstrateColorInExported;
                    RealSuperlatticeColorOut = item.RealSuperlatticeColorOutExported;
                    RealSuperlatticeColorIn = item.RealSuperlatticeColorInExported;

                    // Each saved domain spot colour goes to the matching SpotsColor*Hex property.
                    SpotsColorAHex = item.SpotsColorAExported;
                    SpotsColorBHex = item.SpotsColorBExported;
                    SpotsColorCHex = item.SpotsColorCExported;
                    SpotsColorDHex = item.SpotsColorDExported;
                    SpotsColorEHex = item.SpotsColorEExported;
                    SpotsColorFHex = item.SpotsColorFExported;
                    SpotsColorSubstrate = item.SpotsColorSubstrateExported;

                    // Fill colours of the unit cells: the real substrate and superlattice, the
                    // reciprocal substrate, and each of the six domains.
                    RealSubstrateUnitCellColor = item.RealSubstrateUnitCellColorExported;
                    RealSuperlatticeUnitCellColor = item.RealSuperlatticeUnitCellColorExported;
                    ReciprocalSubstrateUnitCellColor = item.ReciprocalSubstrateUnitCellColorExported;
                    ReciprocalSuperlatticeAUnitCellColor = item.ReciprocalSuperlatticeAUnitCellColorExported;
                    ReciprocalSuperlatticeBUnitCellColor = item.ReciprocalSuperlatticeBUnitCellColorExported;
                    ReciprocalSuperlatticeCUnitCellColor = item.ReciprocalSuperlatticeCUnitCellColorExported;
                    ReciprocalSuperlatticeDUnitCellColor = item.ReciprocalSuperlatticeDUnitCellColorExported;
                    ReciprocalSuperlatticeEUnitCellColor = item.ReciprocalSuperlatticeEUnitCellColorExported;
                    ReciprocalSuperlatticeFUnitCellColor = item.ReciprocalSuperlatticeFUnitCellColorExported;

                    // Outline colours for the real-space lattice points, followed by the unit-cell
                    // outline colours.
                    OutlineSubstrateColor = item.OutlineSubstrateColorExported;
                    OutlineSuperlatticeColor = item.OutlineSuperlatticeColorExported;

                    OutlineRealSubstrateUnitCellColor = item.OutlineRealSubstrateUnitCellColorExported;
                    OutlineRealSuperlatticeUnitCellColor = item.OutlineRealSuperlatticeUnitCellColorExported;
                    OutlineReciprocalSubstrateUnitCellColor = item.OutlineReciprocalSubstrateUnitCellColorExported;
                    OutlineReciprocalSuperlatticeAUnitCellColor = item.OutlineReciprocalSuperlatticeAUnitCellColorExported;
                    OutlineReciprocalSuperlatticeBUnitCellColor = item.OutlineReciprocalSuperlatticeBUnitCellColorExported;
                    OutlineReciprocalSuperlatticeCUnitCellColor = item.OutlineReciprocalSuperlatticeCUnitCellColorExported;
                    OutlineReciprocalSuperlatticeDUnitCellColor = item.OutlineReciprocalSuperlatticeDUnitCellColorExported;
                    OutlineReciprocalSuperlatticeEUnitCellColor = item.OutlineReciprocalSuperlatticeEUnitCellColorExported;
                    OutlineReciprocalSuperlatticeFUnitCellColor = item.OutlineReciprocalSuperlatticeFUnitCellColorExported;

                    // As with the thicknesses, one colour is restored per arrow family and per
                    // domain.
                    ArrowA1sColor = item.ArrowA1sColorExported;
                    ArrowA1Color = item.ArrowA1ColorExported;
                    ArrowB1sColor = item.ArrowB1sColorExported;
                    ArrowB1ColorA = item.ArrowB1ColorAExported;
                    ArrowB1ColorB = item.ArrowB1ColorBExported;
                    ArrowB1ColorC = item.ArrowB1ColorCExported;
                    ArrowB1ColorD = item.ArrowB1ColorDExported;
                    ArrowB1ColorE = item.ArrowB1ColorEExported;
                    ArrowB1ColorF = item.ArrowB1ColorFExported;

                    // Canvas backgrounds, grid colours and arrow-label colours complete the
                    // appearance state.
                    RealCanvasColor = item.RealCanvasColorExported;
                    ReciprocalCanvasColor = item.ReciprocalCanvasColorExported;
                    GridSubstrateColor = item.GridSubstrateColorExported;
                    GridSuperlatticeColor = item.GridSuperlatticeColorExported;
                    ArrowRealSubstrateLabelColor = item.ArrowRealSubstrateLabelColorExported;
                    ArrowRealSuperlatticeLabelColor = item.ArrowRealSuperlatticeLabelColorExported;
                    ArrowRecSubstrateLabelColor = item.ArrowRecSubstrateLabelColorExported;
                    ArrowRecSuperlatticeLabelColor = item.ArrowRecSuperlatticeLabelColorExported;

                    #endregion

                    #endregion

                    #region Scale Bar

                    // All scale-bar colours, sizes, font sizes and positions must be set before
                    // the two Update calls below, because those calls read these properties.
                    ScaleBarLatticeColor = item.ScaleBarLatticeColorExported;
                    ScaleBarDiffractionColor = item.ScaleBarDiffractionColorExported;
                    ScaleBarLatticeWidth = item.ScaleBarLatticeWidthExported;
                    ScaleBarLatticeHeight = item.ScaleBarLatticeHeightExported;
                    ScaleBarLatticeFontSize = item.ScaleBarLatticeFontSizeExported;
                    ScaleBarDiffractionWidth = item.ScaleBarDiffractionWidthExported;
                    ScaleBarDiffractionHeight = item.ScaleBarDiffractionHeightExported;
                    ScaleBarDiffractionFontSize = item.ScaleBarDiffractionFontSizeExported;
                    ScaleBarLatticeXPos = item.ScaleBarLatticeXPosExported;
                    ScaleBarLatticeYPos = item.ScaleBarLatticeYPosExported;
                    ScaleBarDiffractionXPos = item.ScaleBarDiffractionXPosExported;
                    ScaleBarDiffractionYPos = item.ScaleBarDiffractionYPosExported;

                    // The undo and redo history belongs to the model being replaced, so both
                    // stacks are emptied.
                    undoStack.Clear();
                    redoStack.Clear();

                    // A single baseline entry holding the restored four vectors is pushed, and
                    // undo steps back toward this state.
                    undoStack.Push(new UndoVectorModel(A1s, A2s, A1, A2));

                    // These counters mirror the stack sizes just set up: one undo entry and no
                    // redo entries.
                    UndoCount = 1;
                    RedoCount = 0;

                    // Any selection highlight from before the restore is hidden, and the selection
                    // reference is cleared, since it pointed at shapes that were removed when the
                    // canvases were cleared.
                    Rectangles.RealSelectedRectangle.Hide(realSelectedRectangle);
                    Rectangles.ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
                    SelectedObject = null;

                    // This applies the restored lattice scale-bar width, height, position and font
                    // size to the bar and label on the real-space canvas.
                    LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel, ScaleBarLatticeWidth,
                        ScaleBarLatticeHeight, ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);
                    // This does the same for the diffraction scale bar on the reciprocal canvas.
                    DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel,
                        ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionXPos,
                        ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);

                    // These two actions run last, after every saved value and the scale bars are
                    // in place.
                    LatticeOriginalAction(null);
                    DiffractionOriginalAction(null);
                }

                #endregion
            }
        }
    }
}

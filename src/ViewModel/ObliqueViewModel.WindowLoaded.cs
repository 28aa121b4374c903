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
        /// Runs once when the window loads. It applies the saved theme, then either builds a new
        /// model (obj is null) or rebuilds both canvases from an ExportDataSquare. Any other
        /// argument type only gets the theme applied.
        /// </summary>
        public void WindowLoadedAction(object obj)
        {
            // The casts yield null if either named canvas is missing from the main window. In that
            // case the restore path fails on first use.
            realCanvas =
                (Canvas)Application.Current.MainWindow.FindName("RealSpaceCanvas");
            reciprocalCanvas =
                (Canvas)Application.Current.MainWindow.FindName("ReciprocalSpaceCanvas")
                ;

            // The theme is applied from saved settings before any content is built, for both the
            // new and the restored paths.
            BundledTheme theme = GetCurrentTheme();
            theme.BaseTheme = Settings.Default.BaseThemeSettings;
            theme.PrimaryColor = Settings.Default.PrimaryColorSettings;

            // A failure to reach the colour theme view model is reported in a message box. The
            // load then continues in either case.
            if (theme.BaseTheme == MaterialDesignThemes.Wpf.BaseTheme.Dark)
            {
                try
                {
                    // FindResource throws when the key is absent, and a resource of another type
                    // makes the cast throw. Both cases land in the catch below.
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

            // This is not exclusive with the branch below. A null argument only creates a new
            // model, and the type test that follows fails for null.
            if (obj == null)
            {
                LoadNewModelAction(null);
            }

            if (obj is ExportDataSquare d && d != null)
            {
                // Every shape added back below must first be detached. A UIElement that still has
                // a parent throws InvalidOperationException when it is added to another panel.
                realCanvas.Children?.Clear();
                reciprocalCanvas.Children?.Clear();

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

                // Both reciprocal drawing calls take their orders from the export rather than from
                // the view model. This makes the number of spots match the exported size lists
                // read further down.
                reciprocalCanvas.AddSubstrateSpots(
                    d.ReciprocalSubstrateOrderExported, B1s, B2s,
                    Domain.A, SpotsColorSubstrate,
                    ReciprocalSubstrateWidth, ReciprocalSubstrateHeight);

                // Domains are added in the order D, C, B, A. A Canvas draws later children on top,
                // so domain A spots cover the others where they overlap. The 0.03 sizes are only
                // initial values, because each spot's size is overwritten from the export below.
                reciprocalCanvas.AddReciprocalEllipsesSquare(
                    d.ReciprocalSuperlatticeOrderExported, B1, B2,
                    Domain.D, SpotsColorD, 0.03, 0.03);

                reciprocalCanvas.AddReciprocalEllipsesSquare(
                    d.ReciprocalSuperlatticeOrderExported, B1, B2,
                    Domain.C, SpotsColorC, 0.03, 0.03);

                reciprocalCanvas.AddReciprocalEllipsesSquare(
                    d.ReciprocalSuperlatticeOrderExported, B1, B2,
                    Domain.B, SpotsColorB, 0.03, 0.03);

                reciprocalCanvas.AddReciprocalEllipsesSquare(
                    d.ReciprocalSuperlatticeOrderExported, B1, B2,
                    Domain.A, SpotsColorA, 0.03, 0.03);

                // Unit cells, selection rectangles, arrows, labels and scale bars are added after
                // the lattice shapes. This keeps them above the points and spots. The order of
                // these lines is also their stacking order.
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

                // The spots are read back from the canvas, not from the drawing calls, so the
                // per-domain filtering depends on SelectedDomain having been set when each spot
                // was drawn.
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

                // Spots are matched to saved sizes by position only. The order of
                // ReciprocalSubstrate children must match the order of the exported list, and the
                // exported list must be at least as long as the drawn one.
                for (var i = 0; i < substrateReciprocalEllipses.Count; i++)
                {
                    substrateReciprocalEllipses[i].Width =
                        d.ReciprocalEllipsesSubstrateExported[i].Width;
                    substrateReciprocalEllipses[i].Height =
                        d.ReciprocalEllipsesSubstrateExported[i].Height;
                }

                // The loop bound is the domain A count, but the same index is used for the D, C
                // and B lists and all four exported lists. All eight must hold at least that many
                // entries, or the loop throws ArgumentOutOfRangeException. Equal counts hold
                // because all four domains were drawn with the same exported reciprocal
                // superlattice order.
                for (var i = 0; i < areciprocalEllipses.Count; i++)
                {
                    dreciprocalEllipses[i].Width =
                        d.ReciprocalEllipsesSquareDExported[i].Width;
                    dreciprocalEllipses[i].Height =
                        d.ReciprocalEllipsesSquareDExported[i].Height;
                    creciprocalEllipses[i].Width =
                        d.ReciprocalEllipsesSquareCExported[i].Width;
                    creciprocalEllipses[i].Height =
                        d.ReciprocalEllipsesSquareCExported[i].Height;
                    breciprocalEllipses[i].Width =
                        d.ReciprocalEllipsesSquareBExported[i].Width;
                    breciprocalEllipses[i].Height =
                        d.ReciprocalEllipsesSquareBExported[i].Height;
                    areciprocalEllipses[i].Width =
                        d.ReciprocalEllipsesSquareAExported[i].Width;
                    areciprocalEllipses[i].Height =
                        d.ReciprocalEllipsesSquareAExported[i].Height;
                }

                RealSuperlatticeOrder = d.RealSuperlatticeOrderExported;
                RealSubstrateOrder = d.RealSubstrateOrderExported;
                // The backing fields are written directly, so the property setters do not run
                // here. Bindings are then told about the change by hand on the next two lines.
                reciprocalSubstrateOrder = d.ReciprocalSubstrateOrderExported;
                reciprocalSuperlatticeOrder = d.ReciprocalSuperlatticeOrderExported;

                OnPropertyChanged("ReciprocalSubstrateOrder");
                OnPropertyChanged("ReciprocalSuperlatticeOrder");

                // The vectors are restored after the canvases were drawn. The drawing calls above
                // used the values held before this point.
                A1s = d.A1sExported;
                A2s = d.A2sExported;
                A1 = d.A1Exported;
                A2 = d.A2Exported;

                OriginXOffsetSubstrate = d.OriginXOffsetSubstrateExported;
                OriginYOffsetSubstrate = d.OriginYOffsetSubstrateExported;
                OriginXOffsetSuperlattice = d.OriginXOffsetSuperlatticeExported;
                OriginYOffsetSuperlattice = d.OriginYOffsetSuperlatticeExported;

                OutlineUnitCellRealSubstrateThickness =
                    d.OutlineUnitCellRealSubstrateThicknessExported;
                OutlineUnitCellRealSuperlatticeThickness =
                    d.OutlineUnitCellRealSuperlatticeThicknessExported;
                OutlineUnitCellReciprocalSubstrateThickness =
                    d.OutlineUnitCellReciprocalSubstrateThicknessExported;
                OutlineUnitCellReciprocalSuperlatticeAThickness =
                    d.OutlineUnitCellReciprocalSuperlatticeAThicknessExported;
                OutlineUnitCellReciprocalSuperlatticeBThickness =
                    d.OutlineUnitCellReciprocalSuperlatticeBThicknessExported;
                OutlineUnitCellReciprocalSuperlatticeCThickness =
                    d.OutlineUnitCellReciprocalSuperlatticeCThicknessExported;
                OutlineUnitCellReciprocalSuperlatticeDThickness =
                    d.OutlineUnitCellReciprocalSuperlatticeDThicknessExported;
                OutlineSubstrateThickness = d.OutlineSubstrateThicknessExported;
                OutlineSuperlatticeThickness =
                    d.OutlineSuperlatticeThicknessExported;

                // IsRatioFixed is set just before each width and height pair. Each pair is written
                // with the ratio locked only when the saved width equals the saved height. The
                // saved user choice is restored last further down. Any new size pair should follow
                // this pattern and stay above that line.
                IsRatioFixed =
                    d.RealCanvasWidthExported == d.RealCanvasHeightExported;
                RealCanvasWidth = d.RealCanvasWidthExported;
                RealCanvasHeight = d.RealCanvasHeightExported;
                IsRatioFixed =
                    d.ReciprocalCanvasWidthExported == d.ReciprocalCanvasHeightExported;
                ReciprocalCanvasWidth = d.ReciprocalCanvasWidthExported;
                ReciprocalCanvasHeight = d.ReciprocalCanvasHeightExported;
                IsRatioFixed =
                    d.RealSubstrateWidthExported == d.RealSubstrateHeightExported;
                RealSubstrateWidth = d.RealSubstrateWidthExported;
                RealSubstrateHeight = d.RealSubstrateHeightExported;
                RealSubstrateAngle = d.RealSubstrateAngleExported;
                IsRatioFixed =
                    d.RealSuperlatticeWidthExported == d.RealSuperlatticeHeightExported;
                RealSuperlatticeWidth = d.RealSuperlatticeWidthExported;
                RealSuperlatticeHeight = d.RealSuperlatticeHeightExported;
                RealSuperlatticeAngle = d.RealSuperlatticeAngleExported;

                A1sArrowThickness = d.A1sArrowThicknessExported;
                A1ArrowThickness = d.A1ArrowThicknessExported;
                B1sArrowThickness = d.B1sArrowThicknessExported;
                B1ArrowThicknessA = d.B1ArrowThicknessAExported;
                B1ArrowThicknessB = d.B1ArrowThicknessBExported;
                B1ArrowThicknessC = d.B1ArrowThicknessCExported;
                B1ArrowThicknessD = d.B1ArrowThicknessDExported;
                GridSubstrateThickness = d.GridSubstrateThicknessExported;
                GridSuperlatticeThickness = d.GridSuperlatticeThicknessExported;

                ArrowRealSubstrateFontSize = d.ArrowRealSubstrateFontSizeExported;
                ArrowRealSuperlatticeFontSize = d.ArrowRealSuperlatticeFontSizeExported;
                ArrowRecSubstrateFontSize = d.ArrowRecSubstrateFontSizeExported;
                ArrowRecSuperlatticeFontSize = d.ArrowRecSuperlatticeFontSizeExported;

                // This must come after every size pair above, or the temporary ratio settings
                // would overwrite the saved choice.
                IsRatioFixed = d.IsRatioFixedExported;
                IsA1Fixed = d.IsA1FixedExported;
                ShowSuperlattice = d.ShowSuperlatticeExported;
                ShowDomainA = d.ShowDomainAExported;
                ShowDomainB = d.ShowDomainBExported;
                ShowDomainC = d.ShowDomainCExported;
                ShowDomainD = d.ShowDomainDExported;
                IsCommensurate = d.IsCommensurateExported;
                ShowRealSubstrateUnitCell = d.ShowRealSubstrateUnitCellExported;
                ShowRealSuperlatticeUnitCell = d.ShowRealSuperlatticeUnitCellExported;
                ShowReciprocalSubstrateUnitCell =
                    d.ShowReciprocalSubstrateUnitCellExported;
                ShowReciprocalSuperlatticeAUnitCell =
                    d.ShowReciprocalSuperlatticeAUnitCellExported;
                ShowReciprocalSuperlatticeBUnitCell =
                    d.ShowReciprocalSuperlatticeBUnitCellExported;
                ShowReciprocalSuperlatticeCUnitCell =
                    d.ShowReciprocalSuperlatticeCUnitCellExported;
                ShowReciprocalSuperlatticeDUnitCell =
                    d.ShowReciprocalSuperlatticeDUnitCellExported;
                ShowRealSubstrateArrows = d.ShowRealSubstrateArrowsExported;
                ShowRealSuperlatticeArrows = d.ShowRealSuperlatticeArrowsExported;
                ShowReciprocalSubstrateArrows = d.ShowReciprocalSubstrateArrowsExported;
                ShowReciprocalSuperlatticeArrowsA =
                    d.ShowReciprocalSuperlatticeArrowsAExported;
                ShowReciprocalSuperlatticeArrowsB =
                    d.ShowReciprocalSuperlatticeArrowsBExported;
                ShowReciprocalSuperlatticeArrowsC =
                    d.ShowReciprocalSuperlatticeArrowsCExported;
                ShowReciprocalSuperlatticeArrowsD =
                    d.ShowReciprocalSuperlatticeArrowsDExported;
                ShowSubstrateGrid = d.ShowSubstrateGridExported;
                ShowSuperlatticeGrid = d.ShowSuperlatticeGridExported;
                ShowRealSubstrateArrowsLabel = d.ShowRealSubstrateArrowsLabelExported;
                ShowRealSuperlatticeArrowsLabel =
                    d.ShowRealSuperlatticeArrowsLabelExported;
                ShowRecSubstrateArrowsLabel = d.ShowRecSubstrateArrowsLabelExported;
                ShowRecSuperlatticeArrowsLabel =
                    d.ShowRecSuperlatticeArrowsLabelExported;
                ShowBothScalebars = d.ShowBothScalebarsExported;
                ShowLatticeScale = d.ShowLatticeScaleExported;
                ShowDiffractionScale = d.ShowDiffractionScaleExported;

                RealSubstrateColorOut = d.RealSubstrateColorOutExported;
                RealSubstrateColorIn = d.RealSubstrateColorInExported;
                RealSuperlatticeColorOut = d.RealSuperlatticeColorOutExported;
                RealSuperlatticeColorIn = d.RealSuperlatticeColorInExported;
                SpotsColorA = d.SpotsColorAExported;
                SpotsColorB = d.SpotsColorBExported;
                SpotsColorC = d.SpotsColorCExported;
                SpotsColorD = d.SpotsColorDExported;
                SpotsColorSubstrate = d.SpotsColorSubstrateExported;
                RealSubstrateUnitCellColor = d.RealSubstrateUnitCellColorExported;
                RealSuperlatticeUnitCellColor = d.RealSuperlatticeUnitCellColorExported;
                ReciprocalSubstrateUnitCellColor =
                    d.ReciprocalSubstrateUnitCellColorExported;
                ReciprocalSuperlatticeAUnitCellColor =
                    d.ReciprocalSuperlatticeAUnitCellColorExported;
                ReciprocalSuperlatticeBUnitCellColor =
                    d.ReciprocalSuperlatticeBUnitCellColorExported;
                ReciprocalSuperlatticeCUnitCellColor =
                    d.ReciprocalSuperlatticeCUnitCellColorExported;
                ReciprocalSuperlatticeDUnitCellColor =
                    d.ReciprocalSuperlatticeDUnitCellColorExported;
                OutlineSubstrateColor = d.OutlineSubstrateColorExported;
                OutlineSuperlatticeColor = d.OutlineSuperlatticeColorExported;
                OutlineRealSubstrateUnitCellColor =
                    d.OutlineRealSubstrateUnitCellColorExported;
                OutlineRealSuperlatticeUnitCellColor =
                    d.OutlineRealSuperlatticeUnitCellColorExported;
                OutlineReciprocalSubstrateUnitCellColor =
                    d.OutlineReciprocalSubstrateUnitCellColorExported;
                OutlineReciprocalSuperlatticeAUnitCellColor =
                    d.OutlineReciprocalSuperlatticeAUnitCellColorExported;
                OutlineReciprocalSuperlatticeBUnitCellColor =
                    d.OutlineReciprocalSuperlatticeBUnitCellColorExported;
                OutlineReciprocalSuperlatticeCUnitCellColor =
                    d.OutlineReciprocalSuperlatticeCUnitCellColorExported;
                OutlineReciprocalSuperlatticeDUnitCellColor =
                    d.OutlineReciprocalSuperlatticeDUnitCellColorExported;
                ArrowA1sColor = d.ArrowA1sColorExported;
                ArrowA1Color = d.ArrowA1ColorExported;
                ArrowB1sColor = d.ArrowB1sColorExported;
                ArrowB1ColorA = d.ArrowB1ColorAExported;
                ArrowB1ColorB = d.ArrowB1ColorBExported;
                ArrowB1ColorC = d.ArrowB1ColorCExported;
                ArrowB1ColorD = d.ArrowB1ColorDExported;
                RealCanvasColor = d.RealCanvasColorExported;
                ReciprocalCanvasColor = d.ReciprocalCanvasColorExported;
                GridSubstrateColor = d.GridSubstrateColorExported;
                GridSuperlatticeColor = d.GridSuperlatticeColorExported;
                ArrowRealSubstrateLabelColor = d.ArrowRealSubstrateLabelColorExported;
                ArrowRealSuperlatticeLabelColor =
                    d.ArrowRealSuperlatticeLabelColorExported;
                ArrowRecSubstrateLabelColor = d.ArrowRecSubstrateLabelColorExported;
                ArrowRecSuperlatticeLabelColor =
                    d.ArrowRecSuperlatticeLabelColorExported;
                ScaleBarLatticeColor = d.ScaleBarLatticeColorExported;
                ScaleBarDiffractionColor = d.ScaleBarDiffractionColorExported;

                ScaleBarLatticeWidth = d.ScaleBarLatticeWidthExported;
                ScaleBarLatticeHeight = d.ScaleBarLatticeHeightExported;
                ScaleBarLatticeFontSize = d.ScaleBarLatticeFontSizeExported;
                ScaleBarDiffractionWidth = d.ScaleBarDiffractionWidthExported;
                ScaleBarDiffractionHeight = d.ScaleBarDiffractionHeightExported;
                ScaleBarDiffractionFontSize = d.ScaleBarDiffractionFontSizeExported;

                ScaleBarLatticeXPos = d.ScaleBarLatticeXPosExported;
                ScaleBarLatticeYPos = d.ScaleBarLatticeYPosExported;
                ScaleBarDiffractionXPos = d.ScaleBarDiffractionXPosExported;
                ScaleBarDiffractionYPos = d.ScaleBarDiffractionYPosExported;

                // for undo and redo functionality
                undoStack.Clear();
                redoStack.Clear();
                undoStack.Push(new UndoVectorModel(A1s, A2s, A1, A2));
                UndoCount = 1;
                RedoCount = 0;

                // The selection rectangles were just re-added to the canvases. They are hidden and
                // the selection cleared so that no selection carries over from before the load.
                Rectangles.RealSelectedRectangle.Hide(realSelectedRectangle);
                Rectangles.ReciprocalSelectedRectangleSquare.Hide(
                    reciprocalSelectedRectangleSquare);
                SelectedObject = null;

                // The scale bars are positioned only after their saved size, position and font
                // size have been assigned, because Update reads the current property values.
                LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel,
                    ScaleBarLatticeWidth, ScaleBarLatticeHeight,
                    ScaleBarLatticeXPos, ScaleBarLatticeYPos,
                    ScaleBarLatticeFontSize);
                DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas,
                    diffractionScaleBarLabel,
                    ScaleBarDiffractionWidth, ScaleBarDiffractionHeight,
                    ScaleBarDiffractionXPos, ScaleBarDiffractionYPos,
                    ScaleBarDiffractionFontSize);

                // These run last, after all geometry and sizes have been restored.
                LatticeOriginalAction(null);
                DiffractionOriginalAction(null);
            }
        }
    }
}

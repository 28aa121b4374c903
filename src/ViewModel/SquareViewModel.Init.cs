/*
 * LoadNewModelAction resets the square-lattice model to its defaults and redraws both canvases
 * from scratch. It clears the canvases, sets default lattice vectors and seeds the undo history
 * with them. It then assigns default colors, sizes, thicknesses, flags and zoom through the
 * properties. The colors are assigned while the canvases are empty, so the canvas-searching color
 * setters find no shapes and only store their fields, which the shape builders read afterwards.
 * Finally it adds the lattice shapes, unit cells, rectangles, arrows, labels and scale bars in a
 * fixed order: a WPF Canvas draws later children on top, so this order is also the drawing order.
 * It ends by selecting the select tool and resetting both zooms.
 */
using MaterialDesignThemes.Wpf;
using ProLEED.Model;
using ProLEED.Model.Rectangles;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ProLEED.ViewModel
{
    partial class SquareViewModel
    {
        /// <summary>
        /// The obj argument is never read.
        /// </summary>
        private void LoadNewModelAction(object obj)
        {

            // clear all canvases

            realCanvas.Children?.Clear();
            // Clearing both canvases first matters because the same unit cell, arrow, label and
            // scale bar objects are added again below. WPF throws if an element that is still a
            // child of a panel is added to a panel again.
            reciprocalCanvas.Children?.Clear();



            // choose a default size

            double size = 2880;

            // With size 2880, the substrate vectors are (2880, 0) and (0, 2880).
            A1s = new Vector(size, 0);
            A2s = new Vector(0, size);

            // The superlattice vectors are twice the substrate ones, (5760, 0) and (0, 5760),
            // giving a 2 by 2 cell.
            A1 = new Vector(2 * size, 0);
            A2 = new Vector(0, 2 * size);


            // save an undo vector

            undoStack.Clear();
            // Both history stacks are emptied, then the starting vectors are pushed as the single
            // base entry. That entry matches UndoCount = 1 further down.
            redoStack.Clear();

            undoStack.Push(new UndoVectorModel(A1s, A2s, A1, A2));

            // fill in initial colors

            // 1) real colors

            RealSubstrateColorOut = Color.FromRgb(100 ,100 , 100 );
            // The canvases are empty at this point, so these setters only store the colors. The
            // lattice builders below receive these stored values.
            RealSubstrateColorIn = Color.FromRgb(220, 220, 220);


            RealSuperlatticeColorOut = Color.FromRgb(200, 0, 0);
            RealSuperlatticeColorIn = Color.FromRgb(220, 220, 220);

            // 2) reciprocal colors

            SpotsColorSubstrate = Colors.Gray;
            SpotsColorA = Colors.Red;
            SpotsColorB = Colors.Ivory;
            SpotsColorC = Colors.Blue;
            SpotsColorD = Colors.Green;



            // 3) unit cell colors

            RealSubstrateUnitCellColor = Color.FromArgb(120, 0, 0, 0);
            RealSuperlatticeUnitCellColor = Color.FromArgb(120, 255, 0, 0);

            ReciprocalSubstrateUnitCellColor = Color.FromArgb(120, 0, 0, 0);
            ReciprocalSuperlatticeAUnitCellColor = Color.FromArgb(120, 255, 0, 0);
            ReciprocalSuperlatticeBUnitCellColor = Color.FromArgb(120, 200, 200, 200);
            ReciprocalSuperlatticeCUnitCellColor = Color.FromArgb(120, 0, 0, 255);
            ReciprocalSuperlatticeDUnitCellColor = Color.FromArgb(120, 000, 140, 000);



            // 4) outline colors

            OutlineSubstrateColor = Colors.Black;
            OutlineSuperlatticeColor = Colors.Black;

            OutlineRealSubstrateUnitCellColor = Colors.Black;
            OutlineRealSuperlatticeUnitCellColor = Colors.Black;

            OutlineReciprocalSubstrateUnitCellColor = Colors.Black;
            OutlineReciprocalSuperlatticeAUnitCellColor = Colors.Black;
            OutlineReciprocalSuperlatticeBUnitCellColor = Colors.Black;
            OutlineReciprocalSuperlatticeCUnitCellColor = Colors.Black;
            OutlineReciprocalSuperlatticeDUnitCellColor = Colors.Black;

            // 5) arrow labels colors

            ArrowRealSubstrateLabelColor = Colors.Black;
            ArrowRealSuperlatticeLabelColor = Colors.DarkRed;

            ArrowRecSubstrateLabelColor = Colors.Black;
            ArrowRecSuperlatticeLabelColor = Colors.DarkRed;


            // 6) vector arrows colors

            ArrowA1sColor = Colors.Black;
            ArrowA1Color = Colors.DarkRed;

            ArrowB1sColor = Colors.Black;
            ArrowB1ColorA = Colors.DarkRed;
            ArrowB1ColorB = Colors.White;
            ArrowB1ColorC = Colors.Blue;
            ArrowB1ColorD = Colors.Green;

            // 7) canvases

            RealCanvasColor = Colors.LightGray;
            ReciprocalCanvasColor = Colors.DarkGray;

            // 8) substrate and superlattice grids

            GridSubstrateColor = Colors.Black;
            GridSuperlatticeColor = Colors.White;

            // 9) scale bars

            ScaleBarLatticeColor = Colors.Black;
            ScaleBarDiffractionColor = Colors.Black;


            // fill important properties

            realSubstrateOrder = 8;
            realSuperlatticeOrder = 4;
            reciprocalSubstrateOrder = 4;
            reciprocalSuperlatticeOrder = 8;
            OnPropertyChanged("RealSubstrateOrder");
            OnPropertyChanged("RealSuperlatticeOrder");
            OnPropertyChanged("ReciprocalSubstrateOrder");
            OnPropertyChanged("ReciprocalSuperlatticeOrder");

            SpotSizesSubstrateMode = SpotSizesSubstrate.AllFixed;
            SpotSizesMode = SpotSizes.AllFixed;



            // fill the origin offsets
            OriginXOffsetSubstrate = 0.45;
            OriginYOffsetSubstrate = 0.55;
            OriginXOffsetSuperlattice = 0.45;
            OriginYOffsetSuperlattice = 0.55;

            // lattice adjustment

            OutlineUnitCellRealSubstrateThickness = 0;
            OutlineUnitCellRealSuperlatticeThickness = 0;
            OutlineUnitCellReciprocalSubstrateThickness = 0;
            OutlineUnitCellReciprocalSuperlatticeAThickness = 0;
            OutlineUnitCellReciprocalSuperlatticeBThickness = 0;
            OutlineUnitCellReciprocalSuperlatticeCThickness = 0;
            OutlineUnitCellReciprocalSuperlatticeDThickness = 0;

            OutlineSubstrateThickness = 0;
            OutlineSuperlatticeThickness = 0;


            // Shape sizes are set here because the builders below take RealSubstrateWidth,
            // RealSuperlatticeWidth and the reciprocal sizes as arguments.
            RealSubstrateWidth = 2000;
            RealSubstrateHeight = 2000;
            RealSubstrateAngle = 0;

            RealSuperlatticeWidth = 1500;
            RealSuperlatticeHeight = 1500;
            RealSuperlatticeAngle = 0;

            ReciprocalSubstrateWidth = 3600;
            ReciprocalSubstrateHeight = 3600;

            reciprocalSuperlatticeWidth = 1800;
            reciprocalSuperlatticeHeight = 1800;

            // vector adjustment


            A1sArrowThickness = 100;
            A1ArrowThickness = 100;

            B1sArrowThickness = 400;
            B1ArrowThicknessA = 400;
            B1ArrowThicknessB = 400;
            B1ArrowThicknessC = 400;
            B1ArrowThicknessD = 400;

            GridSubstrateThickness = 100;
            GridSuperlatticeThickness = 100;

            // The reciprocal canvas is four times the real canvas in each direction: 100000
            // against 25000.
            RealCanvasWidth = 25000;
            RealCanvasHeight = 25000;

            ReciprocalCanvasWidth = 100_000;
            ReciprocalCanvasHeight = 100_000;

            //scale bar adjustments

            ScaleBarLatticeWidth = 5_000;
            ScaleBarLatticeHeight = 200;
            ScaleBarLatticeFontSize = 1500;

            ScaleBarLatticeXPos = 0;
            ScaleBarLatticeYPos = 0;

            ScaleBarDiffractionWidth = 20_000;
            ScaleBarDiffractionHeight = 800;
            ScaleBarDiffractionFontSize = 5500;

            ScaleBarDiffractionXPos = 0;
            ScaleBarDiffractionYPos = 0;

            // arrow label adjustments

            ArrowRealSubstrateFontSize = 1000;
            ArrowRealSuperlatticeFontSize = 1000;

            ArrowRecSubstrateFontSize = 4000;
            ArrowRecSuperlatticeFontSize = 4000;


            // check boxes defaults

            IsRatioFixed = true;
            IsA1Fixed = true;
            IsCommensurate = false;

            ShowRealSubstrateUnitCell = false;
            ShowRealSuperlatticeUnitCell = false;

            ShowReciprocalSubstrateUnitCell = false;
            ShowReciprocalSuperlatticeAUnitCell = false;
            ShowReciprocalSuperlatticeBUnitCell = false;
            ShowReciprocalSuperlatticeCUnitCell = false;
            ShowReciprocalSuperlatticeDUnitCell = false;

            ShowRealSubstrateArrows = false;
            ShowRealSuperlatticeArrows = false;

            ShowReciprocalSubstrateArrows = false;
            ShowReciprocalSuperlatticeArrowsA = false;
            ShowReciprocalSuperlatticeArrowsB = false;
            ShowReciprocalSuperlatticeArrowsC = false;
            ShowReciprocalSuperlatticeArrowsD = false;
            ShowReciprocalSuperlatticeArrowsE = false;
            ShowReciprocalSuperlatticeArrowsF = false;

            ShowSubstrateGrid = false;
            ShowSuperlatticeGrid = false;

            IsImageVisible = true;
            IsImageOnTop = false;

            ShowAllDomains = false;
            ShowBothScalebars = false;
            ShowBothSubstrateUnitCells = true;
            ShowBothSuperlatticeUnitCells = false;
            ShowBothSubstrateArrows = true;
            ShowBothSuperlatticeArrows = false;

            ShowLatticeScale = false;
            ShowDiffractionScale = false;

            ShowRealSubstrateArrowsLabel = true;
            ShowRealSuperlatticeArrowsLabel = true;
            ShowRecSubstrateArrowsLabel = true;
            ShowRecSuperlatticeArrowsLabel = true;

            // HANDLE ZOOM OFFSET

            ScaleReal = 1.0;
            OffXReal = 0;
            OffYReal = 0;

            ScaleRec = 1.0;
            OffXRec = 0;
            OffYRec = 0;





            // reset undo/redo counters

            UndoCount = 1;
            RedoCount = 0;



            // remove the image canvas

            RemoveImageAction(null);

            // add the substrate grid to the real canvas (belongs to real canvas)

            realCanvas.AddSubstrateGrid(RealSubstrateOrder, A1s, A2s, GridSubstrateColor, GridSubstrateThickness);

            // add the substrate lattice to the real canvas (belongs to real canvas)

            realCanvas.AddSubstrateLattice(RealSubstrateOrder, A1s, A2s, realSubstrateColorIn, realSubstrateColorOut, RealSubstrateWidth, RealSubstrateHeight, OriginXOffsetSubstrate, OriginYOffsetSubstrate, OutlineSubstrateColor, OutlineSubstrateThickness);

            // add the superlattice grid to the real canvas (belongs to real canvas)

            realCanvas.AddSuperlatticeGrid(RealSuperlatticeOrder, A1, A2, GridSuperlatticeColor, GridSuperlatticeThickness);

            // add the superlattice lattice to the real canvas (belongs to real canvas)

            realCanvas.AddRealEllipses(RealSuperlatticeOrder, A1, A2, realSuperlatticeColorIn, realSuperlatticeColorOut, RealSuperlatticeWidth, RealSuperlatticeHeight, OriginXOffsetSuperlattice, OriginYOffsetSuperlattice, OutlineSuperlatticeColor, OutlineSuperlatticeThickness);

            // add the substrate spots to the reciprocal canvas (belongs to reciprocal canvas)

            reciprocalCanvas.AddSubstrateSpots(ReciprocalSubstrateOrder, B1s, B2s, Domain.A, SpotsColorSubstrate, ReciprocalSubstrateWidth, ReciprocalSubstrateHeight);

            // add the superlattice spots to the reciprocal canvas (belongs to reciprocal canvas)

            reciprocalCanvas.AddReciprocalEllipsesSquare(ReciprocalSuperlatticeOrder, B1, B2, Domain.D, SpotsColorD, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight);
            reciprocalCanvas.AddReciprocalEllipsesSquare(ReciprocalSuperlatticeOrder, B1, B2, Domain.C, SpotsColorC, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight);
            reciprocalCanvas.AddReciprocalEllipsesSquare(ReciprocalSuperlatticeOrder, B1, B2, Domain.B, SpotsColorB, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight);
            reciprocalCanvas.AddReciprocalEllipsesSquare(ReciprocalSuperlatticeOrder, B1, B2, Domain.A, SpotsColorA, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight);


            // add the unit cells

            realCanvas.Children.Add(realSuperlatticeUnitCell);
            realCanvas.Children.Add(realSubstrateUnitCell);

            reciprocalCanvas.Children.Add(reciprocalSubstrateUnitCell);
            // The reciprocal unit cells follow the same D to A order as the spots, leaving domain
            // A on top.
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeDUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeCUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeBUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeAUnitCell);

            // add the rectangles

            realCanvas.Children.Add(selectRealRectangle);

            reciprocalCanvas.Children.Add(selectReciprocalRectangle);

            // add the selected shape (square)

            realCanvas.Children.Add(realSelectedRectangle);
            reciprocalCanvas.Children.Add(reciprocalSelectedRectangleSquare);


            // add the arrows for the a1s and a2s vectors

            realCanvas.Children.Add(realA1sArrow);
            realCanvas.Children.Add(realA2sArrow);

            realCanvas.Children.Add(realA1Arrow);
            realCanvas.Children.Add(realA2Arrow);

            // add the arrows for the b1s and b2s vectors

            reciprocalCanvas.Children.Add(reciprocalB1sArrow);
            reciprocalCanvas.Children.Add(reciprocalB2sArrow);

            // The reciprocal superlattice arrows are added per domain in the same D to A order.
            reciprocalCanvas.Children.Add(reciprocalB1ArrowD);
            reciprocalCanvas.Children.Add(reciprocalB2ArrowD);

            reciprocalCanvas.Children.Add(reciprocalB1ArrowC);
            reciprocalCanvas.Children.Add(reciprocalB2ArrowC);

            reciprocalCanvas.Children.Add(reciprocalB1ArrowB);
            reciprocalCanvas.Children.Add(reciprocalB2ArrowB);

            reciprocalCanvas.Children.Add(reciprocalB1ArrowA);
            reciprocalCanvas.Children.Add(reciprocalB2ArrowA);

            // add the arrow labels

            realCanvas.Children.Add(a1ArrowLabel);
            realCanvas.Children.Add(a2ArrowLabel);
            realCanvas.Children.Add(s1ArrowLabel);
            realCanvas.Children.Add(s2ArrowLabel);

            reciprocalCanvas.Children.Add(a1ArrowRecLabel);
            reciprocalCanvas.Children.Add(a2ArrowRecLabel);
            reciprocalCanvas.Children.Add(s1ArrowRecLabel);
            reciprocalCanvas.Children.Add(s2ArrowRecLabel);

            // add the scale bars

            realCanvas.Children.Add(latticeScaleBar);
            realCanvas.Children.Add(latticeScaleBarLabel);

            reciprocalCanvas.Children.Add(diffractionScaleBar);
            reciprocalCanvas.Children.Add(diffractionScaleBarLabel);


            // hide the rectangles

            RealSelectedRectangle.Hide(realSelectedRectangle);
            ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);


            // make sure to hide the superlattice.
            ShowSuperlattice = false;
            ShowDomainA = false;
            ShowDomainB = false;
            ShowDomainC = false;
            ShowDomainD = false;
            ShowBothSubstrateArrows = true;


            // select the selection tool

            SelectedMenu = SelectMenu.Select;
            SelectedObject = null;

            // ZOOM OUT TO DEFAULT
            LatticeOriginalAction(null);
            DiffractionOriginalAction(null);

        }
    }
}

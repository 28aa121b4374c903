/*
 * Resets the hexagonal model to its defaults and keeps the drawn shapes in step with a set of
 * color properties. LoadNewModelAction empties both canvases, sets fresh base vectors, resets undo
 * and redo, and assigns default colors, sizes and flags. It then redraws the lattice shapes and
 * puts the overlay elements back on top. Each color setter stores its backing field, changes the
 * brush of the matching shapes already on a canvas, and raises PropertyChanged. Because the
 * canvases are cleared before the colors are assigned, those setters find nothing to repaint
 * during a reset, and the drawing calls later read the stored fields instead.
 */
using Microsoft.Win32;
using ProLEED.Model;
using ProLEED.Model.Rectangles;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Windows;
using System.Windows.Media;

namespace ProLEED.ViewModel
{
    partial class HexagonalViewModel : ViewModelBase
    {
        #region constructor
        /// <summary>
        /// Builds a complete default model from scratch. The order of steps matters: clear the
        /// canvases, set the vectors and values, draw the lattices, then add the persistent
        /// overlays, and only then switch visibility flags and view actions.
        /// </summary>
        private void LoadNewModelAction(object obj)
        {
            // Removes every child, including the overlay elements held in fields. Those elements
            // are added again further down, and WPF throws if a visual that already has a parent
            // is added a second time, so clearing first is what makes re-adding them work.
            realCanvas.Children?.Clear();
            reciprocalCanvas.Children?.Clear();

            ////whole real and reciprocal space could be asigned here
            double realRadius = 2880;
            // Hexagonal substrate vectors of equal length 2880 that are 120 degrees apart: A2s
            // works out to about (-1440, 2494.2), because cos 120° = -0.5 and sin 120° = √3/2.
            A1s = new Vector(realRadius, 0);
            A2s = new Vector(-0.5 * realRadius, Math.Sqrt(3) / 2 * realRadius);
            // The superlattice vectors are exactly twice the substrate ones, (5760, 0) and about
            // (-2880, 4988.3), so a new model starts as a 2×2 superlattice.
            A1 = new Vector(2 * realRadius, 0);
            A2 = new Vector(-1 * realRadius, 2 * Math.Sqrt(3) / 2 * realRadius);

            // Undo history starts with one entry holding the initial four vectors, and UndoCount
            // is set to 1 further down to match it.
            undoStack.Clear();
            redoStack.Clear();
            undoStack.Push(new UndoVectorModel(A1s, A2s, A1, A2));

            #region color
            // The canvases are empty at this point, so these setters only store their fields. The
            // lattice-building calls below pass the stored colors to the new shapes. Index 0 of
            // each radial gradient is the "In" color and index 1 the "Out" color.
            RealSubstrateColorOut = Color.FromRgb(100, 100, 100);
            RealSubstrateColorIn = Color.FromRgb(220, 220, 220);
            RealSuperlatticeColorOut = Color.FromRgb(200, 0, 0);
            RealSuperlatticeColorIn = Color.FromRgb(220, 220, 220);

            // One spot color per domain A to F. The B1 arrow colors and the reciprocal unit cell
            // tints further down follow roughly the same per-domain scheme.
            SpotsColorSubstrate = Colors.Gray;
            SpotsColorAHex = Colors.Red;
            SpotsColorBHex = Colors.Ivory;
            SpotsColorCHex = Colors.Blue;
            SpotsColorDHex = Colors.Green;
            SpotsColorEHex = Colors.Black;
            SpotsColorFHex = Colors.Sienna;

            // An alpha of 120 out of 255 makes each unit cell fill about 47% opaque, so the
            // lattice stays visible through it.
            RealSubstrateUnitCellColor = Color.FromArgb(120, 0, 0, 0);
            RealSuperlatticeUnitCellColor = Color.FromArgb(120, 255, 0, 0);
            ReciprocalSubstrateUnitCellColor = Color.FromArgb(120, 0, 0, 0);

            ReciprocalSuperlatticeAUnitCellColor = Color.FromArgb(120, 255, 0, 0);
            ReciprocalSuperlatticeBUnitCellColor = Color.FromArgb(120, 200, 200, 200);
            ReciprocalSuperlatticeCUnitCellColor = Color.FromArgb(120, 0, 0, 255);
            ReciprocalSuperlatticeDUnitCellColor = Color.FromArgb(120, 0, 140, 0);
            ReciprocalSuperlatticeEUnitCellColor = Color.FromArgb(120, 0, 0, 0);
            // The values 160, 82, 45 are the RGB of Sienna, which is the F spot color, here at the
            // same 120 alpha.
            ReciprocalSuperlatticeFUnitCellColor = Color.FromArgb(120, 160, 82, 45);

            // Outline colors are black, but every outline thickness is set to zero below, so no
            // outline shows until a thickness is raised.
            OutlineSubstrateColor = Colors.Black;
            OutlineSuperlatticeColor = Colors.Black;
            OutlineRealSubstrateUnitCellColor = Colors.Black;
            OutlineRealSuperlatticeUnitCellColor = Colors.Black;
            OutlineReciprocalSubstrateUnitCellColor = Colors.Black;

            OutlineReciprocalSuperlatticeAUnitCellColor = Colors.Black;
            OutlineReciprocalSuperlatticeBUnitCellColor = Colors.Black;
            OutlineReciprocalSuperlatticeCUnitCellColor = Colors.Black;
            OutlineReciprocalSuperlatticeDUnitCellColor = Colors.Black;
            OutlineReciprocalSuperlatticeEUnitCellColor = Colors.Black;
            OutlineReciprocalSuperlatticeFUnitCellColor = Colors.Black;

            ArrowRealSubstrateLabelColor = Colors.Black;
            ArrowRealSuperlatticeLabelColor = Colors.DarkRed;
            ArrowRecSubstrateLabelColor = Colors.Black;
            ArrowRecSuperlatticeLabelColor = Colors.DarkRed;

            ArrowA1sColor = Colors.Black;
            ArrowA1Color = Colors.DarkRed;
            ArrowB1sColor = Colors.Black;
            ArrowB1ColorA = Colors.DarkRed;
            ArrowB1ColorB = Colors.White;
            ArrowB1ColorC = Colors.Blue;
            ArrowB1ColorD = Colors.Green;
            ArrowB1ColorE = Colors.Black;
            ArrowB1ColorF = Colors.Brown;

            // The real canvas is lighter than the reciprocal one. The substrate grid is black and
            // the superlattice grid white, so the two grids can be told apart where they overlap.
            RealCanvasColor = Colors.LightGray;
            ReciprocalCanvasColor = Colors.DarkGray;
            GridSubstrateColor = Colors.Black;
            GridSuperlatticeColor = Colors.White;
            ScaleBarLatticeColor = Colors.Black;
            ScaleBarDiffractionColor = Colors.Black;
            #endregion

            #region restore default
            // Writes the backing fields directly and skips whatever the order setters do, then
            // raises the four notifications by hand so bound controls still show the new orders.
            realSubstrateOrder = 8;
            realSuperlatticeOrder = 4;
            reciprocalSubstrateOrder = 4;
            reciprocalSuperlatticeOrder = 8;
            OnPropertyChanged(nameof(RealSubstrateOrder));
            OnPropertyChanged(nameof(RealSuperlatticeOrder));
            OnPropertyChanged(nameof(ReciprocalSubstrateOrder));
            OnPropertyChanged(nameof(ReciprocalSuperlatticeOrder));

            // Both spot-size modes start as AllFixed, so spot sizes begin without per-spot
            // variation.
            SpotSizesSubstrateMode = SpotSizesSubstrate.AllFixed;
            SpotSizesMode = SpotSizes.AllFixed;

            // The same origin offsets go to the substrate and the superlattice; both pairs are
            // passed to the lattice and ellipse builders below.
            OriginXOffsetSubstrate = 0.45;
            OriginYOffsetSubstrate = 0.55;
            OriginXOffsetSuperlattice = 0.45;
            OriginYOffsetSuperlattice = 0.55;

            // Zero thickness for every outline, matching the black outline colors set above.
            OutlineUnitCellRealSubstrateThickness = 0;
            OutlineUnitCellRealSuperlatticeThickness = 0;
            OutlineUnitCellReciprocalSubstrateThickness = 0;
            OutlineUnitCellReciprocalSuperlatticeAThickness = 0;
            OutlineUnitCellReciprocalSuperlatticeBThickness = 0;
            OutlineUnitCellReciprocalSuperlatticeCThickness = 0;
            OutlineUnitCellReciprocalSuperlatticeDThickness = 0;
            OutlineUnitCellReciprocalSuperlatticeEThickness = 0;
            OutlineUnitCellReciprocalSuperlatticeFThickness = 0;
            OutlineSubstrateThickness = 0;
            OutlineSuperlatticeThickness = 0;

            // Real substrate spots are larger than superlattice spots (2000 against 1500), so a
            // superlattice spot drawn on top leaves a ring of the substrate visible.
            RealSubstrateWidth = 2000;
            RealSubstrateHeight = 2000;
            RealSubstrateAngle = 0;

            RealSuperlatticeWidth = 1500;
            RealSuperlatticeHeight = 1500;
            RealSuperlatticeAngle = 0;

            // Reciprocal substrate spots are twice the size of superlattice spots (3600 against
            // 1800).
            ReciprocalSubstrateWidth = 3600;
            ReciprocalSubstrateHeight = 3600;

            // These write backing fields rather than properties, so no change notification is
            // raised for them here. The drawing call below reads the property, so the new values
            // still reach the shapes.
            reciprocalSuperlatticeWidth = 1800;
            reciprocalSuperlatticeHeight = 1800;

            // Reciprocal arrows are four times thicker than real ones (400 against 100). The
            // reciprocal canvas is four times larger in each direction (100000 against 25000).
            A1sArrowThickness = 100;
            A1ArrowThickness = 100;
            B1sArrowThickness = 400;
            B1ArrowThicknessA = 400;
            B1ArrowThicknessB = 400;
            B1ArrowThicknessC = 400;
            B1ArrowThicknessD = 400;
            B1ArrowThicknessE = 400;
            B1ArrowThicknessF = 400;

            GridSubstrateThickness = 100;
            GridSuperlatticeThickness = 100;

            RealCanvasWidth = 25000;
            RealCanvasHeight = 25000;
            ReciprocalCanvasWidth = 100000;
            ReciprocalCanvasHeight = 100000;

            // The diffraction scale bar is four times the lattice bar in width and height
            // (20000×800 against 5000×200), in line with the larger reciprocal canvas. Both bars
            // start at position (0, 0).
            ScaleBarLatticeWidth = 5000;
            ScaleBarLatticeHeight = 200;
            ScaleBarLatticeFontSize = 1500;
            ScaleBarLatticeXPos = 0;
            ScaleBarLatticeYPos = 0;
            ScaleBarDiffractionWidth = 20000;
            ScaleBarDiffractionHeight = 800;
            ScaleBarDiffractionFontSize = 5500;
            ScaleBarDiffractionXPos = 0;
            ScaleBarDiffractionYPos = 0;
            // Arrow label fonts follow the same ratio: 1000 on the real canvas and 4000 on the
            // reciprocal canvas.
            ArrowRealSubstrateFontSize = 1000;
            ArrowRealSuperlatticeFontSize = 1000;
            ArrowRecSubstrateFontSize = 4000;
            ArrowRecSuperlatticeFontSize = 4000;

            // Ratio and A1 are locked and commensurate mode is off. Every unit cell, arrow set and
            // grid starts hidden except the labels, the image and the paired substrate unit cells.
            IsRatioFixed = true;
            IsA1Fixed = true;
            IsCommensurate = false; ;
            ShowRealSubstrateUnitCell = false;
            ShowRealSuperlatticeUnitCell = false;
            ShowReciprocalSubstrateUnitCell = false;
            ShowReciprocalSuperlatticeAUnitCell = false;
            ShowReciprocalSuperlatticeBUnitCell = false;
            ShowReciprocalSuperlatticeCUnitCell = false;
            ShowReciprocalSuperlatticeDUnitCell = false;
            ShowReciprocalSuperlatticeEUnitCell = false;
            ShowReciprocalSuperlatticeFUnitCell = false;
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
            ShowBothSuperlatticeArrows = false;
            ShowLatticeScale = false;
            ShowDiffractionScale = false;
            ShowRealSubstrateArrowsLabel = true;
            ShowRealSuperlatticeArrowsLabel = true;
            ShowRecSubstrateArrowsLabel = true;
            ShowRecSuperlatticeArrowsLabel = true;

            // Both views start at scale 1 with zero offset.
            ScaleReal = 1;
            OffXReal = 0;
            OffYReal = 0;
            ScaleRec = 1;
            OffXRec = 0;
            OffYRec = 0;

            // Matches the single entry pushed onto the undo stack above and the cleared redo
            // stack.
            UndoCount = 1;
            RedoCount = 0;
            #endregion

            // Drops any loaded image through the same action its command uses, with null as the
            // command parameter.
            RemoveImageAction(null);

            //add main view elements
            realCanvas.AddSubstrateGrid(RealSubstrateOrder, A1s, A2s, GridSubstrateColor, GridSubstrateThickness);
            // Panel children drawn later appear above earlier ones at equal z-index. The order
            // here is: substrate grid, substrate spots, superlattice grid, superlattice ellipses.
            // The superlattice grid therefore lies over the substrate but under the superlattice
            // spots.
            realCanvas.AddSubstrateLattice(RealSubstrateOrder, A1s, A2s, realSubstrateColorIn, realSubstrateColorOut, RealSubstrateWidth, RealSubstrateHeight, OriginXOffsetSubstrate, OriginYOffsetSubstrate, OutlineSubstrateColor, OutlineSubstrateThickness);
            realCanvas.AddSuperlatticeGrid(realSuperlatticeOrder, A1, A2, GridSuperlatticeColor, GridSuperlatticeThickness);
            realCanvas.AddRealEllipses(RealSuperlatticeOrder, A1, A2, realSuperlatticeColorIn, realSuperlatticeColorOut, RealSuperlatticeWidth, RealSuperlatticeHeight, OriginXOffsetSuperlattice, OriginYOffsetSuperlattice, OutlineSuperlatticeColor, OutlineSuperlatticeThickness);
            // Substrate spots are tagged Domain.A. The substrate color setter finds them by their
            // type, ReciprocalSubstrate, and not by this tag.
            reciprocalCanvas.AddSubstrateSpots(reciprocalSubstrateOrder, B1s, B2s, Domain.A, SpotsColorSubstrate, ReciprocalSubstrateWidth, ReciprocalSubstrateHeight);
            // Domains are drawn from F down to A, so domain A spots end up on top where spots
            // overlap. The unit cells and arrows below use the same F-to-A order.
            reciprocalCanvas.AddReciprocalEllipsesHex(reciprocalSuperlatticeOrder, B1, B2, Domain.F, SpotsColorFHex, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight);
            reciprocalCanvas.AddReciprocalEllipsesHex(reciprocalSuperlatticeOrder, B1, B2, Domain.E, SpotsColorEHex, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight);
            reciprocalCanvas.AddReciprocalEllipsesHex(reciprocalSuperlatticeOrder, B1, B2, Domain.D, SpotsColorDHex, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight);
            reciprocalCanvas.AddReciprocalEllipsesHex(reciprocalSuperlatticeOrder, B1, B2, Domain.C, SpotsColorCHex, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight);
            reciprocalCanvas.AddReciprocalEllipsesHex(reciprocalSuperlatticeOrder, B1, B2, Domain.B, SpotsColorBHex, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight);
            reciprocalCanvas.AddReciprocalEllipsesHex(reciprocalSuperlatticeOrder, B1, B2, Domain.A, SpotsColorAHex, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight);

            // These overlay elements are kept in fields across resets. They are re-added here
            // after the clear, and because they come after the lattice, they draw above it.
            realCanvas.Children.Add(realSuperlatticeUnitCell);
            realCanvas.Children.Add(realSubstrateUnitCell);

            reciprocalCanvas.Children.Add(reciprocalSubstrateUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeFUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeEUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeDUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeCUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeBUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeAUnitCell);

            //superlattice and substrate unit cell rectangles
            realCanvas.Children.Add(selectRealRectangle);
            // Selection rectangles go above the unit cells. The two "selected" highlights are
            // hidden again right after all elements are added.
            reciprocalCanvas.Children.Add(selectReciprocalRectangle);
            realCanvas.Children.Add(realSelectedRectangle);
            // The reciprocal canvas gets the square variant of the selected-rectangle highlight,
            // while the real canvas gets the plain one.
            reciprocalCanvas.Children.Add(reciprocalSelectedRectangleSquare);

            //base vectors
            realCanvas.Children.Add(realA1sArrow);
            // Arrows follow the same pattern: substrate first, then superlattice. On the
            // reciprocal side the order runs from domain F to domain A, so A's arrows are the
            // topmost.
            realCanvas.Children.Add(realA2sArrow);
            realCanvas.Children.Add(realA1Arrow);
            realCanvas.Children.Add(realA2Arrow);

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

            //base vector labels
            realCanvas.Children.Add(a1ArrowLabel);
            // Labels are added after the arrows, so they are drawn over the arrow shapes.
            realCanvas.Children.Add(a2ArrowLabel);
            realCanvas.Children.Add(s1ArrowLabel);
            realCanvas.Children.Add(s2ArrowLabel);
            reciprocalCanvas.Children.Add(a1ArrowRecLabel);
            reciprocalCanvas.Children.Add(a2ArrowRecLabel);
            reciprocalCanvas.Children.Add(s1ArrowRecLabel);
            reciprocalCanvas.Children.Add(s2ArrowRecLabel);

            //scalebars
            realCanvas.Children.Add(latticeScaleBar);
            // Each scale bar is followed by its label, so the label draws over the bar.
            realCanvas.Children.Add(latticeScaleBarLabel);
            reciprocalCanvas.Children.Add(diffractionScaleBar);
            reciprocalCanvas.Children.Add(diffractionScaleBarLabel);

            // Highlights stay on the canvas but hidden, so selecting an object later only has to
            // show and place them, not add them again.
            RealSelectedRectangle.Hide(realSelectedRectangle);
            ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);

            //by default
            ShowSuperlattice = false;
            // These flags are set only after every shape and overlay is on the canvas, so anything
            // they act on already exists. All domains start off, and both substrate arrow sets
            // start on.
            ShowDomainA = false;
            ShowDomainB = false;
            ShowDomainC = false;
            ShowDomainD = false;
            ShowDomainE = false;
            ShowDomainF = false;
            ShowBothSubstrateArrows = true;

            // Selection mode with nothing selected is the starting interaction state.
            SelectedMenu = SelectMenu.Select;
            SelectedObject = null;

            // Run last, once both canvases hold their full set of elements and the scale and
            // offsets are reset.
            LatticeOriginalAction(null);
            DiffractionOriginalAction(null);
        }
        #endregion

        #region property changed hooks
        public Color SpotsColorSubstrate
        {
            get
            {
                return spotsColorSubstrate;
            }
            // Stores the color, then repaints every ReciprocalSubstrate on the reciprocal canvas.
            // If that canvas is null, the whole repaint chain is skipped and only the field
            // changes.
            set
            {
                spotsColorSubstrate = value;
                // ToList takes a snapshot before the loop. Each spot's Fill must be a
                // SolidColorBrush or the cast throws; its Color is changed in place rather than
                // replaced with a new brush.
                reciprocalCanvas?.Children.OfType<ReciprocalSubstrate>().ToList().ForEach(e =>
                {
                    ((SolidColorBrush)e.Fill).Color = value;
                });
                OnPropertyChanged(nameof(SpotsColorSubstrate));
            }
        }

        public Color RealSubstrateColorOut
        {
            get
            {
                return realSubstrateColorOut;
            }
            // Changes the outer stop, index 1, of each real substrate spot's radial gradient.
            // Every such Fill must be a RadialGradientBrush with at least two stops.
            set
            {
                realSubstrateColorOut = value;
                realCanvas?.Children.OfType<RealSubstrate>().ToList().ForEach(e =>
                {
                    ((RadialGradientBrush)e.Fill).GradientStops[1].Color = value;
                });
                OnPropertyChanged(nameof(RealSubstrateColorOut));
            }
        }

        public Color RealSubstrateColorIn
        {
            get
            {
                return realSubstrateColorIn;
            }
            // Changes stop 0, the centre of the gradient, on every RealSubstrate. It pairs with
            // RealSubstrateColorOut, which owns stop 1.
            set
            {
                realSubstrateColorIn = value;
                realCanvas?.Children.OfType<RealSubstrate>().ToList().ForEach(e =>
                {
                    ((RadialGradientBrush)e.Fill).GradientStops[0].Color = value;
                });
                OnPropertyChanged(nameof(RealSubstrateColorIn));
            }
        }

        public Color RealSuperlatticeColorOut
        {
            get
            {
                return realSuperlatticeColorOut;
            }
            // Same scheme as the substrate, but applied to RealEllipse shapes: stop 1 is the outer
            // color of each superlattice spot.
            set
            {
                realSuperlatticeColorOut = value;
                realCanvas?.Children.OfType<RealEllipse>().ToList().ForEach(e =>
                {
                    ((RadialGradientBrush)e.Fill).GradientStops[1].Color = value;
                });
                OnPropertyChanged(nameof(RealSuperlatticeColorOut));
            }
        }

        public Color RealSuperlatticeColorIn
        {
            get
            {
                return realSuperlatticeColorIn;
            }
            // Stop 0 of every RealEllipse gradient, the inner color of the superlattice spots.
            set
            {
                realSuperlatticeColorIn = value;
                realCanvas?.Children.OfType<RealEllipse>().ToList().ForEach(e =>
                {
                    ((RadialGradientBrush)e.Fill).GradientStops[0].Color = value;
                });
                OnPropertyChanged(nameof(RealSuperlatticeColorIn));
            }
        }

        /// <summary>
        /// color of of 0th order A domain spots, also changes color of all A domain spots in resiprocal space, also update UI
        /// </summary>
        public Color SpotsColorAHex
        {
            get
            {
                return spotsColorAHex;
            }
            // The canvas filters spots by domain, so only domain A ellipses are recolored. Each
            // Fill must be a SolidColorBrush, and it is changed in place. A null canvas just skips
            // the repaint.
            set
            {
                spotsColorAHex = value;
                if (reciprocalCanvas != null)
                {
                    foreach (ReciprocalEllipseHex e in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.A))
                    {
                        ((SolidColorBrush)e.Fill).Color = value;
                    }
                }
                OnPropertyChanged(nameof(SpotsColorAHex));
            }
        }
        /// <summary>
        /// color of of 0th order B domain spots, also changes color of all B domain spots in resiprocal space, also update UI
        /// </summary>
        public Color SpotsColorBHex
        {
            get
            {
                return spotsColorBHex;
            }
            // Same pattern as domain A, limited to the spots the canvas reports for Domain.B.
            set
            {
                spotsColorBHex = value;
                if (reciprocalCanvas != null)
                {
                    foreach (ReciprocalEllipseHex e in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.B))
                    {
                        ((SolidColorBrush)e.Fill).Color = value;
                    }
                }
                OnPropertyChanged(nameof(SpotsColorBHex));
            }
        }
        /// <summary>
        /// color of of 0th order C domain spots, also changes color of all C domain spots in resiprocal space, also update UI
        /// </summary>
        public Color SpotsColorCHex
        {
            get
            {
                return spotsColorCHex;
            }
            // Recolors only the Domain.C spots; the other domains keep their brushes.
            set
            {
                spotsColorCHex = value;
                if (reciprocalCanvas != null)
                {
                    foreach (ReciprocalEllipseHex e in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.C))
                    {
                        ((SolidColorBrush)e.Fill).Color = value;
                    }
                }
                OnPropertyChanged(nameof(SpotsColorCHex));
            }
        }
        /// <summary>
        /// color of of 0th order D domain spots, also changes color of all D domain spots in resiprocal space, also update UI
        /// </summary>
        public Color SpotsColorDHex
        {
            get
            {
                return spotsColorDHex;
            }
            // Recolors only the Domain.D spots, in place through each spot's SolidColorBrush.
            set
            {
                spotsColorDHex = value;
                if (reciprocalCanvas != null)
                {
                    foreach (ReciprocalEllipseHex e in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.D))
                    {
                        ((SolidColorBrush)e.Fill).Color = value;
                    }
                }
                OnPropertyChanged(nameof(SpotsColorDHex));
            }
        }
        /// <summary>
        /// color of of 0th order E domain spots, also changes color of all E domain spots in resiprocal space, also update UI
        /// </summary>
        public Color SpotsColorEHex
        {
            get
            {
                return spotsColorEHex;
            }
            // Recolors only the Domain.E spots. A null reciprocal canvas leaves just the field and
            // the notification.
            set
            {
                spotsColorEHex = value;
                if (reciprocalCanvas != null)
                {
                    foreach (ReciprocalEllipseHex e in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.E))
                    {
                        ((SolidColorBrush)e.Fill).Color = value;
                    }
                }
                OnPropertyChanged(nameof(SpotsColorEHex));
            }
        }
        /// <summary>
        /// color of of 0th order F domain spots, also changes color of all F domain spots in resiprocal space, also update UI
        /// </summary>
        public Color SpotsColorFHex
        {
            get
            {
                return spotsColorFHex;
            }
            // Recolors only the Domain.F spots. During a reset the canvas is empty, so this
            // changes nothing on screen until the spots are built.
            set
            {
                spotsColorFHex = value;
                if (reciprocalCanvas != null)
                {
                    foreach (ReciprocalEllipseHex e in reciprocalCanvas.GetReciprocalEllipsesHex(Domain.F))
                    {
                        ((SolidColorBrush)e.Fill).Color = value;
                    }
                }
                OnPropertyChanged(nameof(SpotsColorFHex));
            }
        }

        /// <summary>
        /// color of substrate unit cell, also update UI
        /// </summary>
        public Color RealSubstrateUnitCellColor
        {
            get
            {
                return realSubstrateUnitCellColor;
            }
            // Replaces the Fill with a new brush instead of changing the old one. There is no null
            // check, so realSubstrateUnitCell must already exist when the property is set, even
            // during a reset before the cell is put on the canvas.
            set
            {
                realSubstrateUnitCellColor = value;
                realSubstrateUnitCell.Fill = new SolidColorBrush(RealSubstrateUnitCellColor);
                OnPropertyChanged(nameof(RealSubstrateUnitCellColor));
            }
        }
        /// <summary>
        /// color of superlattice unit cell, also update UI
        /// </summary>
        public Color RealSuperlatticeUnitCellColor
        {
            get
            {
                return realSuperlatticeUnitCellColor;
            }
            // Same approach for the superlattice unit cell: a fresh SolidColorBrush each time, so
            // the cell needs no prior brush.
            set
            {
                realSuperlatticeUnitCellColor = value;
                realSuperlatticeUnitCell.Fill = new SolidColorBrush(RealSuperlatticeUnitCellColor);
                OnPropertyChanged(nameof(RealSuperlatticeUnitCellColor));
            }
        }
        /// <summary>
        /// color of substrate unit cell in resiprocal space, also update UI
        /// </summary>
        public Color ReciprocalSubstrateUnitCellColor
        {
            get
            {
                return reciprocalSubstrateUnitCellColor;
            }
            // Gives the reciprocal substrate unit cell a new brush. It must already be created,
            // since its field is used without a null check.
            set
            {
                reciprocalSubstrateUnitCellColor = value;
                reciprocalSubstrateUnitCell.Fill = new SolidColorBrush(ReciprocalSubstrateUnitCellColor);
                OnPropertyChanged(nameof(ReciprocalSubstrateUnitCellColor));
            }
        }

        /// <summary>
        /// color of A domain superlattice unit cell in resiprocal space, also update UI
        /// </summary>
        public Color ReciprocalSuperlatticeAUnitCellColor
        {
            get
            {
                return reciprocalSuperlatticeAUnitCellColor;
            }
            // Each domain has its own unit cell field. A new brush is assigned here the same way
            // as for the substrate cell.
            set
            {
                reciprocalSuperlatticeAUnitCellColor = value;
                reciprocalSuperlatticeAUnitCell.Fill = new SolidColorBrush(ReciprocalSuperlatticeAUnitCellColor);
                OnPropertyChanged(nameof(ReciprocalSuperlatticeAUnitCellColor));
            }
        }
        /// <summary>
        /// color of B domain superlattice unit cell in resiprocal space, also update UI
        /// </summary>
        public Color ReciprocalSuperlatticeBUnitCellColor
        {
            get
            {
                return reciprocalSuperlatticeBUnitCellColor;
            }
            // Domain B unit cell fill; the default is light gray at alpha 120.
            set
            {
                reciprocalSuperlatticeBUnitCellColor = value;
                reciprocalSuperlatticeBUnitCell.Fill = new SolidColorBrush(ReciprocalSuperlatticeBUnitCellColor);
                OnPropertyChanged(nameof(ReciprocalSuperlatticeBUnitCellColor));
            }
        }
        /// <summary>
        /// color of C domain superlattice unit cell in resiprocal space, also update UI
        /// </summary>
        public Color ReciprocalSuperlatticeCUnitCellColor
        {
            get
            {
                return reciprocalSuperlatticeCUnitCellColor;
            }
            // Domain C unit cell fill; the default is blue at alpha 120.
            set
            {
                reciprocalSuperlatticeCUnitCellColor = value;
                reciprocalSuperlatticeCUnitCell.Fill = new SolidColorBrush(ReciprocalSuperlatticeCUnitCellColor);
                OnPropertyChanged(nameof(ReciprocalSuperlatticeCUnitCellColor));
            }
        }
        /// <summary>
        /// color of D domain superlattice unit cell in resiprocal space, also update UI
        /// </summary>
        public Color ReciprocalSuperlatticeDUnitCellColor
        {
            get
            {
                return reciprocalSuperlatticeDUnitCellColor;
            }
            // Domain D unit cell fill; the default is green at alpha 120.
            set
            {
                reciprocalSuperlatticeDUnitCellColor = value;
                reciprocalSuperlatticeDUnitCell.Fill = new SolidColorBrush(ReciprocalSuperlatticeDUnitCellColor);
                OnPropertyChanged(nameof(ReciprocalSuperlatticeDUnitCellColor));
            }
        }
        /// <summary>
        /// color of E domain superlattice unit cell in resiprocal space, also update UI
        /// </summary>
        public Color ReciprocalSuperlatticeEUnitCellColor
        {
            get
            {
                return reciprocalSuperlatticeEUnitCellColor;
            }
            // Domain E unit cell fill; the default is black at alpha 120.
            set
            {
                reciprocalSuperlatticeEUnitCellColor = value;
                reciprocalSuperlatticeEUnitCell.Fill = new SolidColorBrush(ReciprocalSuperlatticeEUnitCellColor);
                OnPropertyChanged(nameof(ReciprocalSuperlatticeEUnitCellColor));
            }
        }
        /// <summary>
        /// color of F domain superlattice unit cell in resiprocal space, also update UI
        /// </summary>
        public Color ReciprocalSuperlatticeFUnitCellColor
        {
            get
            {
                return reciprocalSuperlatticeFUnitCellColor;
            }
            // Domain F unit cell fill; the default is Sienna's RGB at alpha 120.
            set
            {
                reciprocalSuperlatticeFUnitCellColor = value;
                reciprocalSuperlatticeFUnitCell.Fill = new SolidColorBrush(ReciprocalSuperlatticeFUnitCellColor);
                OnPropertyChanged(nameof(ReciprocalSuperlatticeFUnitCellColor));
            }
        }

        /// <summary>
        /// color of outline of all elements of substrate, also update UI
        /// </summary>
        public Color OutlineSubstrateColor
        {
            get
            {
                return outlineSubstrateColor;
            }
            // Hands the whole substrate recolor to the real canvas. Unlike the spot setters,
            // nothing checks the canvas for null, so it must exist before this property is set.
            set
            {
                outlineSubstrateColor = value;
                realCanvas.UpdateSubstrateOutlineColor(OutlineSubstrateColor);
                OnPropertyChanged(nameof(OutlineSubstrateColor));
            }
        }
        /// <summary>
        /// color of outline of all ellipses of superlattice, also update UI
        /// </summary>
        public Color OutlineSuperlatticeColor
        {
            get
            {
                return outlineSuperlatticeColor;
            }
            // Sends the superlattice outline color to the real canvas through its square-outline
            // updater. This also needs a non-null canvas.
            set
            {
                outlineSuperlatticeColor = value;
                realCanvas.UpdateSuperlatticeSquareOutlineColor(OutlineSuperlatticeColor);
                OnPropertyChanged(nameof(OutlineSuperlatticeColor));
            }
        }
        /// <summary>
        /// color of outline of substrate unit cell in real space, also update UI
        /// </summary>
        public Color OutlineRealSubstrateUnitCellColor
        {
            get
            {
                return outlineRealSubstrateUnitCellColor;
            }
            // Sets the outline, Stroke, of the real substrate unit cell to a new brush. How
            // visible it is depends on the outline thickness, which a reset sets to zero.
            set
            {
                outlineRealSubstrateUnitCellColor = value;
                realSubstrateUnitCell.Stroke = new SolidColorBrush(OutlineRealSubstrateUnitCellColor);
                OnPropertyChanged(nameof(OutlineRealSubstrateUnitCellColor));
            }
        }
        /// <summary>
        /// color of outline of superlattice unit cell in real space, also update UI
        /// </summary>
        public Color OutlineRealSuperlatticeUnitCellColor
        {
            get
            {
                return outlineRealSuperlatticeUnitCellColor;
            }
            // Sets the Stroke of the real superlattice unit cell, using a new brush on each set,
            // as the substrate cell does.
            set
            {
                outlineRealSuperlatticeUnitCellColor = value;
                realSuperlatticeUnitCell.Stroke = new SolidColorBrush(OutlineRealSuperlatticeUnitCellColor);
                OnPropertyChanged(nameof(OutlineRealSuperlatticeUnitCellColor));
            }
        }
        #endregion
    }
}

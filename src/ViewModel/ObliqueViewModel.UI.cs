/*
 * Resets the oblique-lattice editor to its starting layout and provides colour properties that
 * repaint shapes already placed on the real-space and reciprocal canvases. LoadNewModelAction
 * empties both canvases and sets fresh base vectors. It seeds the undo history, then assigns the
 * style and visibility defaults through their property setters. Finally it rebuilds the lattice
 * shapes and re-adds the overlay elements (unit cells, arrows, labels, scale bars) that live in
 * fields. Each colour setter stores its backing field, pushes the value into the matching live
 * shapes or overlay field, and then raises OnPropertyChanged so bound controls re-read it.
 */
using ProLEED.Model;
using ProLEED.Model.Rectangles;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ProLEED.ViewModel
{
    partial class ObliqueViewModel : ViewModelBase
    {
        #region Data
        #region Load
        /// <summary>
        /// Rebuilds the whole default scene in a fixed order: clear, vectors and undo history,
        /// styles, geometry, overlays, then visibility and menu state. The order matters because
        /// the lattice builders read the colours, orders and sizes stored just before them. The
        /// overlay elements must also be added after the lattice shapes so they draw above them.
        /// </summary>
        private void LoadNewModelAction(object value)
        {
            // Clearing removes the overlay elements as well as the lattice shapes. That is what
            // lets the same overlay objects be added again further down, because adding an element
            // that is still a child of a panel would throw.
            realCanvas.Children?.Clear();
            reciprocalCanvas.Children?.Clear();

            //Layout of first view
            double modelScale = 2880;
            // A square starting lattice: substrate vectors (2880, 0) and (0, 2880), and
            // superlattice vectors twice as long, (5760, 0) and (0, 5760). So each superlattice
            // cell covers a 2 × 2 block of substrate cells.
            A1s = new Vector(modelScale, 0);
            A2s = new Vector(0, modelScale);
            A1 = new Vector(2 * modelScale, 0);
            A2 = new Vector(0, 2 * modelScale);

            // The history restarts with exactly one entry holding the starting vectors, so undo
            // has a base state to return to. UndoCount = 1 and RedoCount = 0 further down mirror
            // these stack sizes.
            undoStack.Clear();
            redoStack.Clear();
            undoStack.Push(new UndoVectorModel(A1s, A2s, A1, A2));

            //Layout
            RealSubstrateColorOut = Color.FromRgb(100, 100, 100);
            // The canvases are empty at this point, so the loops inside these colour setters find
            // no shapes to repaint. The values matter because the lattice builders below read the
            // stored colours when they create new shapes.
            RealSubstrateColorIn = Color.FromRgb(220, 220, 220);

            RealSuperlatticeColorOut = Color.FromRgb(200, 0, 0);
            RealSuperlatticeColorIn = Color.FromRgb(220, 220, 220);

            SpotsColorSubstrate = Colors.Gray;

            SpotsColorA = Colors.Red;

            SpotsColorB = Colors.Ivory;

            SpotsColorC = Colors.Blue;

            SpotsColorD = Colors.Green;

            // Alpha 120 of 255 gives unit-cell fills about 47 % opacity, so the lattice points
            // under a cell stay visible.
            RealSubstrateUnitCellColor = Color.FromArgb(120, 0, 0, 0);

            RealSuperlatticeUnitCellColor = Color.FromArgb(120, 255, 0, 0);

            // Unit-cell setters write straight to the unit-cell fields rather than searching the
            // canvas. So these fills apply now, even though the cells are only re-added to the
            // canvases later.
            ReciprocalSubstrateUnitCellColor = Color.FromArgb(120, 0, 0, 0);

            ReciprocalSuperlatticeAUnitCellColor = Color.FromArgb(120, 255, 0, 0);

            ReciprocalSuperlatticeBUnitCellColor = Color.FromArgb(120, 200, 200, 200);

            ReciprocalSuperlatticeCUnitCellColor = Color.FromArgb(120, 0, 0, 255);

            ReciprocalSuperlatticeDUnitCellColor = Color.FromArgb(120, 0, 140, 0);

            // Unlike the fill setters, the outline-colour setters call into realCanvas without a
            // null check, so realCanvas must already exist when this runs.
            OutlineSubstrateColor = Colors.Black;

            OutlineSuperlatticeColor = Colors.Black;

            OutlineRealSubstrateUnitCellColor = Colors.Black;

            OutlineRealSuperlatticeUnitCellColor = Colors.Black;

            // Outline setters for unit cells replace each cell's Stroke with a new brush,
            // independent of canvas contents.
            OutlineReciprocalSubstrateUnitCellColor = Colors.Black;

            OutlineReciprocalSuperlatticeAUnitCellColor = Colors.Black;

            OutlineReciprocalSuperlatticeBUnitCellColor = Colors.Black;

            OutlineReciprocalSuperlatticeCUnitCellColor = Colors.Black;

            OutlineReciprocalSuperlatticeDUnitCellColor = Colors.Black;

            // Label colours are pushed into the TextBlock-style label fields at once; the labels
            // themselves are re-attached to the canvases later.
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

            // Canvas background and grid colours are only stored through their setters here; the
            // grid builders below receive GridSubstrateColor and GridSuperlatticeColor as
            // arguments.
            RealCanvasColor = Colors.LightGray;

            ReciprocalCanvasColor = Colors.DarkGray;

            GridSubstrateColor = Colors.Black;

            GridSuperlatticeColor = Colors.White;

            ScaleBarLatticeColor = Colors.Black;

            ScaleBarDiffractionColor = Colors.Black;

            //Lattice Order And Arrow Visiblity
            realSubstrateOrder = 8;
            realSuperlatticeOrder = 4;
            reciprocalSubstrateOrder = 4;
            reciprocalSuperlatticeOrder = 8;
            // The four orders were written to backing fields, bypassing their property setters, so
            // these calls are what make bound views pick up 8, 4, 4 and 8.
            OnPropertyChanged(nameof(RealSubstrateOrder));
            OnPropertyChanged(nameof(RealSuperlatticeOrder));
            OnPropertyChanged(nameof(ReciprocalSubstrateOrder));
            OnPropertyChanged(nameof(ReciprocalSuperlatticeOrder));
            SpotSizesSubstrateMode = SpotSizesSubstrate.AllFixed;
            SpotSizesMode = SpotSizes.AllFixed;
            // These origin offsets are passed unchanged into the substrate-lattice and ellipse
            // builders below.
            OriginXOffsetSubstrate = 0.45;
            OriginYOffsetSubstrate = 0.55;
            OriginXOffsetSuperlattice = 0.45;
            OriginYOffsetSuperlattice = 0.55;
            // A thickness of 0 starts every lattice and unit-cell outline undrawn, while the
            // outline colours above stay ready for when a thickness is raised.
            OutlineUnitCellRealSubstrateThickness = 0;
            OutlineUnitCellRealSuperlatticeThickness = 0;
            OutlineUnitCellReciprocalSubstrateThickness = 0;
            OutlineUnitCellReciprocalSuperlatticeAThickness = 0;
            OutlineUnitCellReciprocalSuperlatticeBThickness = 0;
            OutlineUnitCellReciprocalSuperlatticeCThickness = 0;
            OutlineUnitCellReciprocalSuperlatticeDThickness = 0;
            OutlineSubstrateThickness = 0;
            OutlineSuperlatticeThickness = 0;
            RealSubstrateWidth = 2000;
            RealSubstrateHeight = 2000;
            RealSubstrateAngle = 0;
            RealSuperlatticeWidth = 1500;
            RealSuperlatticeHeight = 1500;
            RealSuperlatticeAngle = 0;
            ReciprocalSubstrateWidth = 3600;
            ReciprocalSubstrateHeight = 3600;
            // Only these two sizes go to backing fields, so no change notification is raised for
            // them here. The superlattice spot builders below still read them through the
            // ReciprocalSuperlatticeWidth and ReciprocalSuperlatticeHeight properties.
            reciprocalSuperlatticeWidth = 1800;
            reciprocalSuperlatticeHeight = 1800;
            A1sArrowThickness = 100;
            A1ArrowThickness = 100;
            B1sArrowThickness = 400;
            B1ArrowThicknessA = 400;
            B1ArrowThicknessB = 400;
            B1ArrowThicknessC = 400;
            B1ArrowThicknessD = 400;
            GridSubstrateThickness = 100;
            GridSuperlatticeThickness = 100;
            // The reciprocal canvas is four times the real canvas in each direction (100000
            // against 25000), which matches its larger spot, arrow and font sizes.
            RealCanvasWidth = 25000;
            RealCanvasHeight = 25000;
            ReciprocalCanvasWidth = 100000;
            ReciprocalCanvasHeight = 100000;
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
            ArrowRealSubstrateFontSize = 1000;
            ArrowRealSuperlatticeFontSize = 1000;
            ArrowRecSubstrateFontSize = 4000;
            ArrowRecSuperlatticeFontSize = 4000;
            // Editing-mode flags are reset before any geometry is added, so the rebuild below
            // starts from the fixed-ratio, fixed-A1, non-commensurate state.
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

            //Spot Visibility
            ShowAllDomains = false;

            //Whether both scalebars should be visible
            ShowBothScalebars = false;

            //Unit cells visiblity
            ShowBothSubstrateUnitCells = true;

            ShowBothSuperlatticeUnitCells = false;

            //Arrow Visibility
            ShowBothSuperlatticeArrows = false;

            ShowLatticeScale = false;
            ShowDiffractionScale = false;
            ShowRealSubstrateArrowsLabel = true;
            ShowRealSuperlatticeArrowsLabel = true;
            ShowRecSubstrateArrowsLabel = true;
            ShowRecSuperlatticeArrowsLabel = true;

            // Resets the view transform of both canvases to scale 1 with zero offset, so the
            // rebuilt scene starts unzoomed and unpanned.
            ScaleReal = 1;
            OffXReal = 0;
            OffYReal = 0;
            ScaleRec = 1;
            OffXRec = 0;
            OffYRec = 0;
            UndoCount = 1;
            RedoCount = 0;
            RemoveImageAction(null);

            // In a Canvas, children added later draw on top when their z-index is equal. The real
            // side is built as substrate grid, substrate lattice, superlattice grid, then
            // superlattice ellipses, leaving the superlattice above the substrate.
            realCanvas.AddSubstrateGrid(RealSubstrateOrder, A1s, A2s, GridSubstrateColor, GridSubstrateThickness);
            realCanvas.AddSubstrateLattice(RealSubstrateOrder, A1s, A2s, realSubstrateColorIn, RealSubstrateColorOut, RealSubstrateWidth, RealSubstrateHeight, OriginXOffsetSubstrate, OriginYOffsetSubstrate, OutlineSubstrateColor, OutlineSubstrateThickness);
            realCanvas.AddSuperlatticeGrid(RealSuperlatticeOrder, A1, A2, GridSuperlatticeColor, GridSuperlatticeThickness);
            realCanvas.AddRealEllipses(RealSuperlatticeOrder, A1, A2, realSuperlatticeColorIn, RealSuperlatticeColorOut, RealSuperlatticeWidth, RealSuperlatticeHeight, OriginXOffsetSuperlattice, OriginYOffsetSuperlattice, OutlineSuperlatticeColor, OutlineSuperlatticeThickness);

            // Substrate spots go in first, then the superlattice spots for domains D, C, B and A.
            // This order leaves domain A's spots on top wherever spots of different domains
            // overlap.
            reciprocalCanvas.AddSubstrateSpots(ReciprocalSubstrateOrder, B1s, B2s, Model.Domain.A, SpotsColorSubstrate, ReciprocalSubstrateWidth, ReciprocalSubstrateHeight);
            reciprocalCanvas.AddReciprocalEllipsesSquare(ReciprocalSuperlatticeOrder, B1, B2, Model.Domain.D, SpotsColorD, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight);
            reciprocalCanvas.AddReciprocalEllipsesSquare(ReciprocalSuperlatticeOrder, B1, B2, Model.Domain.C, SpotsColorC, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight);
            reciprocalCanvas.AddReciprocalEllipsesSquare(ReciprocalSuperlatticeOrder, B1, B2, Model.Domain.B, SpotsColorB, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight);
            reciprocalCanvas.AddReciprocalEllipsesSquare(ReciprocalSuperlatticeOrder, B1, B2, Model.Domain.A, SpotsColorA, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight);

            // The persistent overlay elements are added only after all lattice shapes, so they
            // render above them. The superlattice cell is added before the substrate cell, and
            // reciprocal cells run D to A, which puts the substrate cell and domain A's cell
            // uppermost.
            realCanvas.Children.Add(realSuperlatticeUnitCell);
            realCanvas.Children.Add(realSubstrateUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSubstrateUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeDUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeCUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeBUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeAUnitCell);

            // Selection rectangles, arrows, labels and scale bars go in last. They therefore sit
            // above the lattices and the unit cells on each canvas.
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

            // Both selected-item rectangles start hidden, which matches SelectedObject being reset
            // to null below.
            RealSelectedRectangle.Hide(realSelectedRectangle);
            ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);

            // These visibility flags are set only after the shapes and overlays are back on the
            // canvases. Whatever their setters do to canvas content therefore finds the rebuilt
            // elements to act on.
            ShowSuperlattice = false;

            ShowDomainA = false;
            ShowDomainB = false;
            ShowDomainC = false;
            ShowDomainD = false;

            ShowBothSubstrateArrows = true;

            //Other Stuff
            SelectedMenu = SelectMenu.Select;
            SelectedObject = null;

            // These two calls run last, once both canvases hold the complete rebuilt content and
            // the view transforms have been reset.
            LatticeOriginalAction(null);
            DiffractionOriginalAction(null);
        }
        /// <summary>
        /// Outer colour of the real-space substrate points. Each RealSubstrate on the canvas must
        /// have a RadialGradientBrush fill with at least two stops; stop 1 is the outer colour. A
        /// different fill type would throw on the cast. The brush is changed in place, so the
        /// change shows without replacing the fill.
        /// </summary>
        public Color RealSubstrateColorOut
        {
            get { return realSubstrateColorOut; }
            set
            {
                realSubstrateColorOut = value;
                if (realCanvas != null)
                    foreach (var substrate in realCanvas.Children.OfType<RealSubstrate>())
                    {
                        ((RadialGradientBrush)substrate.Fill).GradientStops[1].Color = value;
                    }
                OnPropertyChanged(nameof(RealSubstrateColorOut));
            }
        }

        /// <summary>
        /// Inner colour of the same radial gradients; it writes stop 0 while RealSubstrateColorOut
        /// writes stop 1. When realCanvas is null only the field changes, and later shapes pick the
        /// colour up when they are built.
        /// </summary>
        public Color RealSubstrateColorIn
        {
            get { return realSubstrateColorIn; }
            set
            {
                realSubstrateColorIn = value;
                if (realCanvas != null)
                    foreach (var substrate in realCanvas.Children.OfType<RealSubstrate>())
                    {
                        ((RadialGradientBrush)substrate.Fill).GradientStops[0].Color = value;
                    }
                OnPropertyChanged(nameof(RealSubstrateColorIn));
            }
        }

        /// <summary>
        /// Same two-stop scheme as the substrate, applied to every RealEllipse on the real canvas,
        /// with stop 1 as the outer colour.
        /// </summary>
        public Color RealSuperlatticeColorOut
        {
            get { return realSuperlatticeColorOut; }
            set
            {
                realSuperlatticeColorOut = value;
                if (realCanvas != null)
                    foreach (var ellipse in realCanvas.Children.OfType<RealEllipse>())
                    {
                        ((RadialGradientBrush)ellipse.Fill).GradientStops[1].Color = value;
                    }
                OnPropertyChanged(nameof(RealSuperlatticeColorOut));
            }
        }

        /// <summary>
        /// Writes stop 0 of each RealEllipse gradient; AddRealEllipses also receives
        /// realSuperlatticeColorIn, so new ellipses start with the stored value.
        /// </summary>
        public Color RealSuperlatticeColorIn
        {
            get { return realSuperlatticeColorIn; }
            set
            {
                realSuperlatticeColorIn = value;
                if (realCanvas != null)
                    foreach (var ellipse in realCanvas.Children.OfType<RealEllipse>())
                    {
                        ((RadialGradientBrush)ellipse.Fill).GradientStops[0].Color = value;
                    }
                OnPropertyChanged(nameof(RealSuperlatticeColorIn));
            }
        }

        /// <summary>
        /// Each ReciprocalSubstrate spot must carry a SolidColorBrush fill. Its Color is changed in
        /// place, which would throw if a brush were frozen.
        /// </summary>
        public Color SpotsColorSubstrate
        {
            get { return spotsColorSubstrate; }
            set
            {
                spotsColorSubstrate = value;
                if (reciprocalCanvas != null)
                    foreach (var spot in reciprocalCanvas.Children.OfType<ReciprocalSubstrate>())
                    {
                        ((SolidColorBrush)spot.Fill).Color = value;
                    }
                OnPropertyChanged(nameof(SpotsColorSubstrate));
            }
        }
        /// <summary>
        /// GetReciprocalEllipses filters the reciprocal canvas by domain. The foreach casts each
        /// item to ReciprocalEllipseSquare, so an item of another type would throw
        /// InvalidCastException. Only domain A spots are recoloured; B, C and D keep their own
        /// colours.
        /// </summary>
        public Color SpotsColorA
        {
            get { return spotsColorA; }
            set
            {
                spotsColorA = value;
                if (reciprocalCanvas != null)
                    foreach (ReciprocalEllipseSquare spot in reciprocalCanvas.GetReciprocalEllipses(Model.Domain.A))
                    {
                        ((SolidColorBrush)spot.Fill).Color = value;
                    }
                OnPropertyChanged(nameof(SpotsColorA));
            }
        }

        /// <summary>
        /// Same pattern for domain B; each domain's spots are recoloured independently even though
        /// all four share one builder.
        /// </summary>
        public Color SpotsColorB
        {
            get { return spotsColorB; }
            set
            {
                spotsColorB = value;
                if (reciprocalCanvas != null)
                    foreach (ReciprocalEllipseSquare spot in reciprocalCanvas.GetReciprocalEllipses(Model.Domain.B))
                    {
                        ((SolidColorBrush)spot.Fill).Color = value;
                    }
                OnPropertyChanged(nameof(SpotsColorB));
            }
        }

        /// <summary>
        /// Same pattern for domain C; with reciprocalCanvas null only the field and notification
        /// change.
        /// </summary>
        public Color SpotsColorC
        {
            get { return spotsColorC; }
            set
            {
                spotsColorC = value;
                if (reciprocalCanvas != null)
                    foreach (ReciprocalEllipseSquare spot in reciprocalCanvas.GetReciprocalEllipses(Model.Domain.C))
                    {
                        ((SolidColorBrush)spot.Fill).Color = value;
                    }
                OnPropertyChanged(nameof(SpotsColorC));
            }
        }

        /// <summary>
        /// Same pattern for domain D, whose spots sit lowest in the drawing order.
        /// </summary>
        public Color SpotsColorD
        {
            get { return spotsColorD; }
            set
            {
                spotsColorD = value;
                if (reciprocalCanvas != null)
                    foreach (ReciprocalEllipseSquare spot in reciprocalCanvas.GetReciprocalEllipses(Model.Domain.D))
                    {
                        ((SolidColorBrush)spot.Fill).Color = value;
                    }
                OnPropertyChanged(nameof(SpotsColorD));
            }
        }

        /// <summary>
        /// Each set replaces the fill with a new SolidColorBrush built from the value just stored.
        /// The unit-cell object is a field and is used without a null check, so it must exist
        /// before this setter runs. Because it is a field, the colour survives the canvas being
        /// cleared and the cell re-added.
        /// </summary>
        public Color RealSubstrateUnitCellColor
        {
            get { return realSubstrateUnitCellColor; }
            set
            {
                realSubstrateUnitCellColor = value;
                realSubstrateUnitCell.Fill = new SolidColorBrush(RealSubstrateUnitCellColor);
                OnPropertyChanged(nameof(RealSubstrateUnitCellColor));
            }
        }

        /// <summary>
        /// Same replacement-brush pattern for the real superlattice unit cell.
        /// </summary>
        public Color RealSuperlatticeUnitCellColor
        {
            get { return realSuperlatticeUnitCellColor; }
            set
            {
                realSuperlatticeUnitCellColor = value;
                realSuperlatticeUnitCell.Fill = new SolidColorBrush(RealSuperlatticeUnitCellColor);
                OnPropertyChanged(nameof(RealSuperlatticeUnitCellColor));
            }
        }

        /// <summary>
        /// The reciprocal substrate cell follows the same pattern; its default fill is the same
        /// translucent black as the real substrate cell.
        /// </summary>
        public Color ReciprocalSubstrateUnitCellColor
        {
            get { return reciprocalSubstrateUnitCellColor; }
            set
            {
                reciprocalSubstrateUnitCellColor = value;
                reciprocalSubstrateUnitCell.Fill = new SolidColorBrush(ReciprocalSubstrateUnitCellColor);
                OnPropertyChanged(nameof(ReciprocalSubstrateUnitCellColor));
            }
        }

        /// <summary>
        /// Domain A's reciprocal cell; its red default matches the domain A spot colour.
        /// </summary>
        public Color ReciprocalSuperlatticeAUnitCellColor
        {
            get { return reciprocalSuperlatticeAUnitCellColor; }
            set
            {
                reciprocalSuperlatticeAUnitCellColor = value;
                reciprocalSuperlatticeAUnitCell.Fill = new SolidColorBrush(ReciprocalSuperlatticeAUnitCellColor);
                OnPropertyChanged(nameof(ReciprocalSuperlatticeAUnitCellColor));
            }
        }
        /// <summary>
        /// Domain B's reciprocal cell, defaulting to translucent light grey.
        /// </summary>
        public Color ReciprocalSuperlatticeBUnitCellColor
        {
            get { return reciprocalSuperlatticeBUnitCellColor; }
            set
            {
                reciprocalSuperlatticeBUnitCellColor = value;
                reciprocalSuperlatticeBUnitCell.Fill = new SolidColorBrush(ReciprocalSuperlatticeBUnitCellColor);
                OnPropertyChanged(nameof(ReciprocalSuperlatticeBUnitCellColor));
            }
        }
        /// <summary>
        /// Domain C's reciprocal cell, defaulting to translucent blue like its spots.
        /// </summary>
        public Color ReciprocalSuperlatticeCUnitCellColor
        {
            get { return reciprocalSuperlatticeCUnitCellColor; }
            set
            {
                reciprocalSuperlatticeCUnitCellColor = value;
                reciprocalSuperlatticeCUnitCell.Fill = new SolidColorBrush(ReciprocalSuperlatticeCUnitCellColor);
                OnPropertyChanged(nameof(ReciprocalSuperlatticeCUnitCellColor));
            }
        }
        /// <summary>
        /// Domain D's reciprocal cell, defaulting to translucent green like its spots.
        /// </summary>
        public Color ReciprocalSuperlatticeDUnitCellColor
        {
            get { return reciprocalSuperlatticeDUnitCellColor; }
            set
            {
                reciprocalSuperlatticeDUnitCellColor = value;
                reciprocalSuperlatticeDUnitCell.Fill = new SolidColorBrush(ReciprocalSuperlatticeDUnitCellColor);
                OnPropertyChanged(nameof(ReciprocalSuperlatticeDUnitCellColor));
            }
        }
        /// <summary>
        /// Unlike the gradient setters, this one delegates the repaint to
        /// UpdateSubstrateOutlineColor on realCanvas instead of walking the children itself.
        /// </summary>
        public Color OutlineSubstrateColor
        {
            get { return outlineSubstrateColor; }
            set
            {
                outlineSubstrateColor = value;
                realCanvas.UpdateSubstrateOutlineColor(OutlineSubstrateColor);
                OnPropertyChanged(nameof(OutlineSubstrateColor));
            }
        }

        /// <summary>
        /// The superlattice outline colour is applied through UpdateSuperlatticeSquareOutlineColor
        /// on the real canvas.
        /// </summary>
        public Color OutlineSuperlatticeColor
        {
            get { return outlineSuperlatticeColor; }
            set
            {
                outlineSuperlatticeColor = value;
                realCanvas.UpdateSuperlatticeSquareOutlineColor(OutlineSuperlatticeColor);
                OnPropertyChanged(nameof(OutlineSuperlatticeColor));
            }
        }

        /// <summary>
        /// Sets the Stroke, not the Fill, of the real substrate unit cell; whether it shows depends
        /// on the matching outline thickness, which starts at 0.
        /// </summary>
        public Color OutlineRealSubstrateUnitCellColor
        {
            get { return outlineRealSubstrateUnitCellColor; }
            set
            {
                outlineRealSubstrateUnitCellColor = value;
                realSubstrateUnitCell.Stroke = new SolidColorBrush(OutlineRealSubstrateUnitCellColor);
                OnPropertyChanged(nameof(OutlineRealSubstrateUnitCellColor));
            }
        }

        /// <summary>
        /// Stroke colour for the real superlattice unit cell, again replaced with a fresh brush.
        /// </summary>
        public Color OutlineRealSuperlatticeUnitCellColor
        {
            get { return outlineRealSuperlatticeUnitCellColor; }
            set
            {
                outlineRealSuperlatticeUnitCellColor = value;
                realSuperlatticeUnitCell.Stroke = new SolidColorBrush(OutlineRealSuperlatticeUnitCellColor);
                OnPropertyChanged(nameof(OutlineRealSuperlatticeUnitCellColor));
            }
        }

        /// <summary>
        /// Stroke colour for the reciprocal substrate unit cell.
        /// </summary>
        public Color OutlineReciprocalSubstrateUnitCellColor
        {
            get { return outlineReciprocalSubstrateUnitCellColor; }
            set
            {
                outlineReciprocalSubstrateUnitCellColor = value;
                reciprocalSubstrateUnitCell.Stroke = new SolidColorBrush(OutlineReciprocalSubstrateUnitCellColor);
                OnPropertyChanged(nameof(OutlineReciprocalSubstrateUnitCellColor));
            }
        }

        /// <summary>
        /// Stroke colour for domain A's reciprocal unit cell.
        /// </summary>
        public Color OutlineReciprocalSuperlatticeAUnitCellColor
        {
            get { return outlineReciprocalSuperlatticeAUnitCellColor; }
            set
            {
                outlineReciprocalSuperlatticeAUnitCellColor = value;
                reciprocalSuperlatticeAUnitCell.Stroke = new SolidColorBrush(OutlineReciprocalSuperlatticeAUnitCellColor);
                OnPropertyChanged(nameof(OutlineReciprocalSuperlatticeAUnitCellColor));
            }
        }

        /// <summary>
        /// Stroke colour for domain B's reciprocal unit cell.
        /// </summary>
        public Color OutlineReciprocalSuperlatticeBUnitCellColor
        {
            get { return outlineReciprocalSuperlatticeBUnitCellColor; }
            set
            {
                outlineReciprocalSuperlatticeBUnitCellColor = value;
                reciprocalSuperlatticeBUnitCell.Stroke = new SolidColorBrush(OutlineReciprocalSuperlatticeBUnitCellColor);
                OnPropertyChanged(nameof(OutlineReciprocalSuperlatticeBUnitCellColor));
            }
        }

        /// <summary>
        /// Stroke colour for domain C's reciprocal unit cell.
        /// </summary>
        public Color OutlineReciprocalSuperlatticeCUnitCellColor
        {
            get { return outlineReciprocalSuperlatticeCUnitCellColor; }
            set
            {
                outlineReciprocalSuperlatticeCUnitCellColor = value;
                reciprocalSuperlatticeCUnitCell.Stroke = new SolidColorBrush(OutlineReciprocalSuperlatticeCUnitCellColor);
                OnPropertyChanged(nameof(OutlineReciprocalSuperlatticeCUnitCellColor));
            }
        }

        /// <summary>
        /// Stroke colour for domain D's reciprocal unit cell.
        /// </summary>
        public Color OutlineReciprocalSuperlatticeDUnitCellColor
        {
            get { return outlineReciprocalSuperlatticeDUnitCellColor; }
            set
            {
                outlineReciprocalSuperlatticeDUnitCellColor = value;
                reciprocalSuperlatticeDUnitCell.Stroke = new SolidColorBrush(OutlineReciprocalSuperlatticeDUnitCellColor);
                OnPropertyChanged(nameof(OutlineReciprocalSuperlatticeDUnitCellColor));
            }
        }

        /// <summary>
        /// One colour drives both substrate labels on the real canvas, a1 and a2, and each label
        /// gets its own new brush.
        /// </summary>
        public Color ArrowRealSubstrateLabelColor
        {
            get { return arrowRealSubstrateLabelColor; }
            set
            {
                arrowRealSubstrateLabelColor = value;
                a1ArrowLabel.Foreground = new SolidColorBrush(ArrowRealSubstrateLabelColor);
                a2ArrowLabel.Foreground = new SolidColorBrush(ArrowRealSubstrateLabelColor);
                OnPropertyChanged(nameof(ArrowRealSubstrateLabelColor));
            }
        }

        /// <summary>
        /// The s1 and s2 labels share this colour, separate from the a1 and a2 labels set by
        /// ArrowRealSubstrateLabelColor.
        /// </summary>
        public Color ArrowRealSuperlatticeLabelColor
        {
            get { return arrowRealSuperlatticeLabelColor; }
            set
            {
                arrowRealSuperlatticeLabelColor = value;
                s1ArrowLabel.Foreground = new SolidColorBrush(ArrowRealSuperlatticeLabelColor);
                s2ArrowLabel.Foreground = new SolidColorBrush(ArrowRealSuperlatticeLabelColor);
                OnPropertyChanged(nameof(ArrowRealSuperlatticeLabelColor));
            }
        }
         
        /// <summary>
        /// The reciprocal-canvas counterpart of ArrowRealSubstrateLabelColor, colouring the a1 and
        /// a2 reciprocal labels together.
        /// </summary>
        public Color ArrowRecSubstrateLabelColor
        {
            get { return arrowRecSubstrateLabelColor; }
            set
            {
                arrowRecSubstrateLabelColor = value;
                a1ArrowRecLabel.Foreground = new SolidColorBrush(ArrowRecSubstrateLabelColor);
                a2ArrowRecLabel.Foreground = new SolidColorBrush(ArrowRecSubstrateLabelColor);
                OnPropertyChanged(nameof(ArrowRecSubstrateLabelColor));
            }
        }
        #endregion

        #endregion

    }
}

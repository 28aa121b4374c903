/*
 * Declares the drawing state of the hexagonal view model and builds it in the constructor. Every
 * shape, arrow, label, scale bar, transform, image and cursor is created by a field initializer.
 * The language runs field initializers before the constructor body, so each object already exists
 * when the constructor passes it on. The constructor first binds each command property to a
 * CommandBase that wraps its action method. It then hands the polygons, rectangles, arrows and
 * scale bars, with their colors, thicknesses and label texts, to the matching Initialize helpers.
 * Last, it stores the application's main window.
 */
using ProLEED.Model;
using ProLEED.Model.Rectangles;
using ProLEED.ViewModel.Commands;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ProLEED.ViewModel
{
    partial class HexagonalViewModel : ViewModelBase
    {
        public int ResizeBorder { get; set; } = 4;
        public int TitleHeight { get; set; } = 26;

        /// <summary>
        /// One polygon for each drawn unit cell: a real substrate cell, a real superlattice cell, a
        /// reciprocal substrate cell and six reciprocal superlattice cells named A through F. Each
        /// starts empty and gets its fill, outline color and outline thickness from the
        /// constructor. A WPF shape can have only one parent panel at a time, so every cell shown
        /// on screen needs its own instance.
        /// </summary>
        private Polygon realSuperlatticeUnitCell = new Polygon();
        private Polygon realSubstrateUnitCell = new Polygon();
        private Polygon reciprocalSubstrateUnitCell = new Polygon();
        private Polygon reciprocalSuperlatticeAUnitCell = new Polygon();
        private Polygon reciprocalSuperlatticeBUnitCell = new Polygon();
        private Polygon reciprocalSuperlatticeCUnitCell = new Polygon();
        private Polygon reciprocalSuperlatticeDUnitCell = new Polygon();
        private Polygon reciprocalSuperlatticeEUnitCell = new Polygon();
        private Polygon reciprocalSuperlatticeFUnitCell = new Polygon();

        /// <summary>
        /// Two rectangles, one for the real pane and one for the reciprocal pane. The constructor
        /// passes each to its own Initialize helper without any color or thickness.
        /// </summary>
        private Rectangle selectRealRectangle = new Rectangle();
        private Rectangle selectReciprocalRectangle = new Rectangle();

        /// <summary>
        /// A new MatrixTransform holds the identity matrix, so nothing is transformed until it is
        /// set. The real and reciprocal panes each hold a separate instance, so changing one matrix
        /// leaves the other untouched.
        /// </summary>
        private MatrixTransform realMatrixTransform { get; set; } = new MatrixTransform();

        private MatrixTransform recMatrixTransform { get; set; } = new MatrixTransform();

        /// <summary>
        /// Both scale factors start at 1, a factor that leaves lengths unchanged.
        /// </summary>
        private double scaleReal = 1;

        private double scaleRec = 1;

        /// <summary>
        /// Undo and redo history kept as two stacks of UndoVectorModel entries. A stack is last-in
        /// first-out, so the most recently pushed entry is the first one popped.
        /// </summary>
        private Stack<UndoVectorModel> undoStack = new Stack<UndoVectorModel>();
        private Stack<UndoVectorModel> redoStack = new Stack<UndoVectorModel>();

        private int undoCount = 1;

        /// <summary>
        /// Two more rectangles, again one per pane, each set up by its own helper in the
        /// constructor.
        /// </summary>
        private Rectangle realSelectedRectangle = new Rectangle();

        private Rectangle reciprocalSelectedRectangleSquare = new Rectangle();

        /// <summary>
        /// Real-space arrows. realA1sArrow and realA2sArrow get the substrate labels a₁ and a₂.
        /// realA1Arrow and realA2Arrow get the superlattice labels s₁ and s₂.
        /// </summary>
        private Polyline realA1sArrow = new Polyline();

        private Polyline realA2sArrow = new Polyline();

        private Polyline realA1Arrow = new Polyline();

        private Polyline realA2Arrow = new Polyline();

        /// <summary>
        /// Reciprocal arrows come in pairs. The s-suffixed pair belongs to the substrate, then one
        /// B1/B2 pair follows for each superlattice set A to F. These six sets line up with the six
        /// reciprocal superlattice unit cells above.
        /// </summary>
        private Polyline reciprocalB1sArrow = new Polyline();

        private Polyline reciprocalB2sArrow = new Polyline();

        private Polyline reciprocalB1ArrowA = new Polyline();

        private Polyline reciprocalB2ArrowA = new Polyline();

        private Polyline reciprocalB1ArrowB = new Polyline();

        private Polyline reciprocalB2ArrowB = new Polyline();

        private Polyline reciprocalB1ArrowC = new Polyline();

        private Polyline reciprocalB2ArrowC = new Polyline();

        private Polyline reciprocalB1ArrowD = new Polyline();

        private Polyline reciprocalB2ArrowD = new Polyline();

        private Polyline reciprocalB1ArrowE = new Polyline();

        private Polyline reciprocalB2ArrowE = new Polyline();

        private Polyline reciprocalB1ArrowF = new Polyline();

        private Polyline reciprocalB2ArrowF = new Polyline();

        /// <summary>
        /// Identity transform for the diffraction image. It is kept separate from the real and
        /// reciprocal transforms, so setting it does not move the lattice drawings.
        /// </summary>
        private MatrixTransform diffImageTransform { get; set; } = new MatrixTransform();

        /// <summary>
        /// RenderTransformOrigin is relative to the element's own size, so (0.5, 0.5) makes any
        /// RenderTransform scale or mirror the image about its center rather than its top-left
        /// corner.
        /// </summary>
        private Image diffractionImage = new Image()
        {
            RenderTransformOrigin = new Point(0.5, 0.5)
        };
        /// <summary>
        /// Width and height start at 1 rather than 0.
        /// </summary>
        private double initialImageWidth = 1;

        private double initialImageHeight = 1;

        /// <summary>
        /// WPF opacity runs from 0 (invisible) to 1 (opaque), so 0.5 makes the image half
        /// transparent.
        /// </summary>
        private double imageOpacity = 0.5;

        /// <summary>
        /// Each of the eleven cursors reads a .cur file from the application's resources through
        /// GetResourceStream while the fields are initialized. That happens every time a view model
        /// is created, before the constructor body runs. If any cursor cannot be read, the
        /// construction itself throws, not a later mouse action.
        /// </summary>
        private Cursor selectRectangleCursor { get; set; } = new Cursor(Application.GetResourceStream(
            new Uri("Model\\Cursors\\select_rectangle.cur", UriKind.Relative)).Stream);

        private Cursor selectEllipseCursor { get; set; } = new Cursor(Application.GetResourceStream(
            new Uri("Model\\Cursors\\select_ellipse.cur", UriKind.Relative)).Stream);

        private Cursor selectUnitCellCursor { get; set; } = new Cursor(Application.GetResourceStream(
            new Uri("Model\\Cursors\\select_unitcell.cur", UriKind.Relative)).Stream);

        private Cursor selectArrowCursor { get; set; } = new Cursor(Application.GetResourceStream(
            new Uri("Model\\Cursors\\select_arrow.cur", UriKind.Relative)).Stream);

        private Cursor selectGridCursor { get; set; } = new Cursor(Application.GetResourceStream(
            new Uri("Model\\Cursors\\select_grid.cur", UriKind.Relative)).Stream);

        private Cursor moveHoverCursor { get; set; } = new Cursor(Application.GetResourceStream(
            new Uri("Model\\Cursors\\move_hover.cur", UriKind.Relative)).Stream);

        private Cursor movePressedCursor { get; set; } = new Cursor(Application.GetResourceStream(
            new Uri("Model\\Cursors\\move_pressed.cur", UriKind.Relative)).Stream);

        private Cursor zoomCursor { get; set; } = new Cursor(Application.GetResourceStream(
            new Uri("Model\\Cursors\\zoom.cur", UriKind.Relative)).Stream);

        private Cursor panHoverCursor { get; set; } = new Cursor(Application.GetResourceStream(
            new Uri("Model\\Cursors\\pan_hover.cur", UriKind.Relative)).Stream);

        private Cursor panPressedCursor { get; set; } = new Cursor(Application.GetResourceStream(
            new Uri("Model\\Cursors\\pan_pressed.cur", UriKind.Relative)).Stream);

        private Cursor selectImageCursor { get; set; } = new Cursor(Application.GetResourceStream(
            new Uri("Model\\Cursors\\select_image.cur", UriKind.Relative)).Stream);

        /// <summary>
        /// Two scale-bar lines, one for the lattice pane and one for the diffraction pane. The
        /// constructor pairs each with its own label.
        /// </summary>
        private Line latticeScaleBar { get; set; } = new Line();

        private Line diffractionScaleBar { get; set; } = new Line();

        /// <summary>
        /// The Label type is fully qualified, so these fields are always WPF controls.
        /// </summary>
        private System.Windows.Controls.Label latticeScaleBarLabel { get; set; } = new System.Windows.Controls.Label();

        private System.Windows.Controls.Label diffractionScaleBarLabel { get; set; } = new System.Windows.Controls.Label();

        /// <summary>
        /// Eight arrow labels. a1, a2, s1 and s2 go to the four real arrows. The Rec versions go to
        /// the reciprocal substrate pair and the set A pair. Sets B to F get no label field.
        /// </summary>
        private System.Windows.Controls.Label a1ArrowLabel { get; set; } = new System.Windows.Controls.Label();

        private System.Windows.Controls.Label a2ArrowLabel { get; set; } = new System.Windows.Controls.Label();

        private System.Windows.Controls.Label s1ArrowLabel { get; set; } = new System.Windows.Controls.Label();

        private System.Windows.Controls.Label s2ArrowLabel { get; set; } = new System.Windows.Controls.Label();

        private System.Windows.Controls.Label a1ArrowRecLabel { get; set; } = new System.Windows.Controls.Label();

        private System.Windows.Controls.Label a2ArrowRecLabel { get; set; } = new System.Windows.Controls.Label();

        private System.Windows.Controls.Label s1ArrowRecLabel { get; set; } = new System.Windows.Controls.Label();

        private System.Windows.Controls.Label s2ArrowRecLabel { get; set; } = new System.Windows.Controls.Label();

        /// <summary>
        /// Both values default to 10.
        /// </summary>
        private int outerMarginSize = 10;

        private int windowRadius = 10;

        /// <summary>  
        /// Constructor  
        /// </summary>
        public HexagonalViewModel()
        {

            // Every command property gets a CommandBase built from its action method. All of them
            // are assigned before the constructor returns, so a view that binds to this object
            // finds them already set.
            WindowLoadedCommand = new CommandBase(WindowLoadedAction);
            LoadNewModelCommand = new CommandBase(LoadNewModelAction);
            MouseMoveRealCommand = new CommandBase(MouseMoveRealAction);
            MouseClickRealCommand = new CommandBase(MouseClickRealAction);
            MousePreviewClickRealCommand = new CommandBase(MousePreviewClickRealAction);
            MousePreviewClickRecCommand = new CommandBase(MousePreviewClickRecAction);
            MouseWheelRealCommand = new CommandBase(MouseWheelRealAction);
            MouseMoveRecCommand = new CommandBase(MouseMoveRecAction);
            MouseClickRecCommand = new CommandBase(MouseClickRecAction);
            MouseWheelRecCommand = new CommandBase(MouseWheelRecAction);
            MouseUpRealCommand = new CommandBase(MouseUpRealAction);
            MouseUpRecCommand = new CommandBase(MouseUpRecAction);
            MouseLeaveCommand = new CommandBase(MouseLeaveAction);
            ShowSubstrateUnitCellsCommand = new CommandBase(ShowSubstrateUnitCellsAction);
            HideSubstrateUnitCellsCommand = new CommandBase(HideSubstrateUnitCellsAction);
            ShowSubstrateArrowsCommand = new CommandBase(ShowSubstrateArrowsAction);
            HideSubstrateArrowsCommand = new CommandBase(HideSubstrateArrowsAction);
            ShowSuperlatticeUnitCellsCommand = new CommandBase(ShowSuperlatticeUnitCellsAction);
            HideSuperlatticeUnitCellsCommand = new CommandBase(HideSuperlatticeUnitCellsAction);
            ShowSuperlatticeArrowsCommand = new CommandBase(ShowSuperlatticeArrowsAction);
            HideSuperlatticeArrowsCommand = new CommandBase(HideSuperlatticeArrowsAction);
            // Edit commands for vectors, matrix entries, lengths and angles. Each one is wired the
            // same way and differs only in the action it wraps.
            UpdateA1sXCommand = new CommandBase(UpdateA1sXAction);
            UpdateA1XCommand = new CommandBase(UpdateA1XAction);
            UpdateA1YCommand = new CommandBase(UpdateA1YAction);
            UpdateA2XCommand = new CommandBase(UpdateA2XAction);
            UpdateA2YCommand = new CommandBase(UpdateA2YAction);
            UpdateM1Command = new CommandBase(UpdateM1Action);
            UpdateM2Command = new CommandBase(UpdateM2Action);
            UpdateM3Command = new CommandBase(UpdateM3Action);
            UpdateM4Command = new CommandBase(UpdateM4Action);
            UpdateA1sLengthCommand = new CommandBase(UpdateA1sLengthAction);
            UpdateA2sLengthCommand = new CommandBase(UpdateA2sLengthAction);
            UpdateA1sAngleCommand = new CommandBase(UpdateA1sAngleAction);
            UpdateA2sAngleCommand = new CommandBase(UpdateA2sAngleAction);
            UpdateAsAngleCommand = new CommandBase(UpdateAsAngleAction);
            UpdateB1sLengthCommand = new CommandBase(UpdateB1sLengthAction);
            UpdateB2sLengthCommand = new CommandBase(UpdateB2sLengthAction);
            UpdateB1sAngleCommand = new CommandBase(UpdateB1sAngleAction);
            UpdateB2sAngleCommand = new CommandBase(UpdateB2sAngleAction);
            UpdateBsAngleCommand = new CommandBase(UpdateBsAngleAction);
            UpdateA1LengthCommand = new CommandBase(UpdateA1LengthAction);
            UpdateA2LengthCommand = new CommandBase(UpdateA2LengthAction);
            UpdateA1AngleCommand = new CommandBase(UpdateA1AngleAction);
            UpdateA2AngleCommand = new CommandBase(UpdateA2AngleAction);
            UpdateAAngleCommand = new CommandBase(UpdateAAngleAction);
            UpdateB1LengthCommand = new CommandBase(UpdateB1LengthAction);
            UpdateB2LengthCommand = new CommandBase(UpdateB2LengthAction);
            UpdateB1AngleCommand = new CommandBase(UpdateB1AngleAction);
            UpdateB2AngleCommand = new CommandBase(UpdateB2AngleAction);
            UpdateBAngleCommand = new CommandBase(UpdateBAngleAction);
            // Commands that restore the default lattice and diffraction views and switch the
            // diffraction color scheme: dark, bright or colored.
            LatticeOriginalCommand = new CommandBase(LatticeOriginalAction);
            DiffractionOriginalCommand = new CommandBase(DiffractionOriginalAction);
            DarkDiffractionCommand = new CommandBase(DarkDiffractionAction);
            BrightDiffractionCommand = new CommandBase(BrightDiffractionAction);
            ColoredDiffractionCommand = new CommandBase(ColoredDiffractionAction);
            // One export command per pane and per format (SVG, PNG, JPEG, TIFF, BMP), ten in all.
            // Real and reciprocal variants sit side by side.
            ExportRealToSVGCommand = new CommandBase(ExportRealToSVGAction);
            ExportReciprocalToSVGCommand = new CommandBase(ExportReciprocalToSVGAction);
            ExportRealToPNGCommand = new CommandBase(ExportRealToPNGAction);
            ExportReciprocalToPNGCommand = new CommandBase(ExportReciprocalToPNGAction);
            ExportRealToJPEGCommand = new CommandBase(ExportRealToJPEGAction);
            ExportReciprocalToJPEGCommand = new CommandBase(ExportReciprocalToJPEGAction);
            ExportRealToTIFFCommand = new CommandBase(ExportRealToTIFFAction);
            ExportReciprocalToTIFFCommand = new CommandBase(ExportReciprocalToTIFFAction);
            ExportRealToBMPCommand = new CommandBase(ExportRealToBMPAction);
            ExportReciprocalToBMPCommand = new CommandBase(ExportReciprocalToBMPAction);
            // Commands for undo, redo, opening, saving, file drop and the image controls: upload,
            // remove, original view, and flipping in either direction.
            UndoCommand = new CommandBase(UndoAction);
            RedoCommand = new CommandBase(RedoAction);
            OpenCommand = new CommandBase(OpenAction);
            SaveCommand = new CommandBase(SaveAction);
            FileDropCommand = new CommandBase(FileDropAction);
            UploadImageCommand = new CommandBase(UploadImageAction);
            RemoveImageCommand = new CommandBase(RemoveImageAction);
            OriginalImageViewCommand = new CommandBase(OriginalImageViewAction);
            ImageFlipVerticallyCommand = new CommandBase(ImageFlipVerticallyAction);
            ImageFlipHorizontallyCommand = new CommandBase(ImageFlipHorizontallyAction);
            OriginalScaleBarLatticeCommand = new CommandBase(OriginalScaleBarLatticeAction);
            OriginalScaleBarDiffractionCommand = new CommandBase(OriginalScaleBarDiffractionAction);
            // Right-button-up handlers for each pane, then the window commands: minimize,
            // maximize, close, state change, exit and closed. The help entries follow.
            MouseRightButtonUpRealCommand = new CommandBase(MouseRightButtonUpRealAction);
            MouseRightButtonUpRecCommand = new CommandBase(MouseRightButtonUpRecAction);
            MinimizeCommand = new CommandBase(MinimizeAction);
            MaximizeCommand = new CommandBase(MaximizeAction);
            CloseCommand = new CommandBase(CloseAction);
            StateChangedCommand = new CommandBase(StateChangedAction);
            ExitApplicationCommand = new CommandBase(ExitApplicationAction);
            ClosedCommand = new CommandBase(ClosedAction);
            HelpAboutCommand = new CommandBase(HelpAboutAction);
            HowToCiteCommand = new CommandBase(HowToCiteAction);


            // Each unit-cell polygon is styled with its fill color, outline color and outline
            // thickness. The polygon fields were already created by their initializers, so each
            // helper receives a live object rather than null.
            RealSubstrateUnitCell.Initialize(realSubstrateUnitCell, realSubstrateUnitCellColor, outlineRealSubstrateUnitCellColor, OutlineUnitCellRealSubstrateThickness);

            RealSuperlatticeUnitCell.Initialize(realSuperlatticeUnitCell, realSuperlatticeUnitCellColor, outlineRealSuperlatticeUnitCellColor, outlineUnitCellRealSuperlatticeThickness);

            ReciprocalSubstrateUnitCell.Initialize(reciprocalSubstrateUnitCell, reciprocalSubstrateUnitCellColor, outlineReciprocalSubstrateUnitCellColor, outlineUnitCellReciprocalSubstrateThickness);

            // The six reciprocal superlattice cells A to F each use their own fill color, outline
            // color and thickness, so the sets can be told apart on screen.
            ReciprocalSuperlatticeAUnitCell.Initialize(reciprocalSuperlatticeAUnitCell, reciprocalSuperlatticeAUnitCellColor, outlineReciprocalSuperlatticeAUnitCellColor, outlineUnitCellReciprocalSuperlatticeAThickness);

            ReciprocalSuperlatticeBUnitCell.Initialize(reciprocalSuperlatticeBUnitCell, reciprocalSuperlatticeBUnitCellColor, outlineReciprocalSuperlatticeBUnitCellColor, outlineUnitCellReciprocalSuperlatticeBThickness);

            ReciprocalSuperlatticeCUnitCell.Initialize(reciprocalSuperlatticeCUnitCell, reciprocalSuperlatticeCUnitCellColor, outlineReciprocalSuperlatticeCUnitCellColor, outlineUnitCellReciprocalSuperlatticeCThickness);

            ReciprocalSuperlatticeDUnitCell.Initialize(reciprocalSuperlatticeDUnitCell, reciprocalSuperlatticeDUnitCellColor, outlineReciprocalSuperlatticeDUnitCellColor, outlineUnitCellReciprocalSuperlatticeDThickness);

            ReciprocalSuperlatticeEUnitCell.Initialize(reciprocalSuperlatticeEUnitCell, reciprocalSuperlatticeEUnitCellColor, outlineReciprocalSuperlatticeEUnitCellColor, outlineUnitCellReciprocalSuperlatticeEThickness);

            ReciprocalSuperlatticeFUnitCell.Initialize(reciprocalSuperlatticeFUnitCell, reciprocalSuperlatticeFUnitCellColor, outlineReciprocalSuperlatticeFUnitCellColor, outlineUnitCellReciprocalSuperlatticeFThickness);

            // The four rectangles are set up by four separate helpers. These calls pass no styling
            // values.
            RealRectangle.Initialize(selectRealRectangle);

            ReciprocalRectangle.Initialize(selectReciprocalRectangle);

            RealSelectedRectangle.Initialize(realSelectedRectangle);

            ReciprocalSelectedRectangleSquare.Initialize(reciprocalSelectedRectangleSquare);

            // Each real arrow gets a color, a descriptive name, a thickness, a label control, the
            // label text and a label category. Both substrate arrows use ArrowA1sColor and
            // A1sArrowThickness, and both superlattice arrows use ArrowA1Color and
            // A1ArrowThickness, so each pair is drawn alike.
            RealArrow.Initialize(realA1sArrow, ArrowA1sColor, "Substrate a₁ arrow", A1sArrowThickness, a1ArrowLabel,
                                                        "a₁", "Substrate arrow label");

            RealArrow.Initialize(realA2sArrow, ArrowA1sColor, "Substrate a₂ arrow", A1sArrowThickness, a2ArrowLabel,
                                                        "a₂", "Substrate arrow label");

            RealArrow.Initialize(realA1Arrow, ArrowA1Color, "Superlattice s₁ arrow", A1ArrowThickness, s1ArrowLabel,
                "s₁", "Superlattice arrow label");

            RealArrow.Initialize(realA2Arrow, ArrowA1Color, "Superlattice s₂ arrow", A1ArrowThickness, s2ArrowLabel,
                "s₂", "Superlattice arrow label");

            // The substrate pair and the set A pair of reciprocal arrows each take a label control
            // and an ArrowEnum value (a1, a2, s1, s2). Each pair shares one color and one
            // thickness.
            ReciprocalArrow.Initialize(reciprocalB1sArrow, ArrowB1sColor, B1sArrowThickness, a1ArrowRecLabel,
                                                        ArrowEnum.a1);

            ReciprocalArrow.Initialize(reciprocalB2sArrow, ArrowB1sColor, B1sArrowThickness, a2ArrowRecLabel,
                                                        ArrowEnum.a2);

            ReciprocalArrow.Initialize(reciprocalB1ArrowA, ArrowB1ColorA, B1ArrowThicknessA, s1ArrowRecLabel,
                ArrowEnum.s1);

            ReciprocalArrow.Initialize(reciprocalB2ArrowA, ArrowB1ColorA, B1ArrowThicknessA, s2ArrowRecLabel,
                ArrowEnum.s2);

            // Sets B to F use a different overload. It takes a descriptive name in place of a
            // label control and ArrowEnum, so these arrows carry no text label. Each pair shares
            // the color and thickness of its set.
            ReciprocalArrow.Initialize(reciprocalB1ArrowB, ArrowB1ColorB, "Superlattice s₁* arrow, B",
                                                        B1ArrowThicknessB);

            ReciprocalArrow.Initialize(reciprocalB2ArrowB, ArrowB1ColorB, "Superlattice s₂* arrow, B",
                                                        B1ArrowThicknessB);

            ReciprocalArrow.Initialize(reciprocalB1ArrowC, ArrowB1ColorC, "Superlattice s₁* arrow, C",
                                                        B1ArrowThicknessC);

            ReciprocalArrow.Initialize(reciprocalB2ArrowC, ArrowB1ColorC, "Superlattice s₂* arrow, C",
                                                        B1ArrowThicknessC);

            ReciprocalArrow.Initialize(reciprocalB1ArrowD, ArrowB1ColorD, "Superlattice s₁* arrow, D",
                                                        B1ArrowThicknessD);

            ReciprocalArrow.Initialize(reciprocalB2ArrowD, ArrowB1ColorD, "Superlattice s₂* arrow, D",
                                                        B1ArrowThicknessD);

            ReciprocalArrow.Initialize(reciprocalB1ArrowE, ArrowB1ColorE, "Superlattice s₁* arrow, E",
                                                        B1ArrowThicknessE);

            ReciprocalArrow.Initialize(reciprocalB2ArrowE, ArrowB1ColorE, "Superlattice s₂* arrow, E",
                                                        B1ArrowThicknessE);

            ReciprocalArrow.Initialize(reciprocalB1ArrowF, ArrowB1ColorF, "Superlattice s₁* arrow, F",
                                                        B1ArrowThicknessF);

            ReciprocalArrow.Initialize(reciprocalB2ArrowF, ArrowB1ColorF, "Superlattice s₂* arrow, F",
                                                        B1ArrowThicknessF);

            // Each scale-bar line is initialized together with its label control, so line and
            // label are set up by the same call.
            LatticeScaleBar.Initialize(latticeScaleBar, latticeScaleBarLabel);

            DiffractionScaleBar.Initialize(diffractionScaleBar, diffractionScaleBarLabel);

            // The main window is read once, at construction. The stored reference is whatever
            // window the application holds as main at that moment, and a later change to
            // Application.Current.MainWindow is not picked up here.
            mWindow = Application.Current.MainWindow;
        }


    }
}

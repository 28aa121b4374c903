/*
 * Holds the state of a view model that draws real-space and reciprocal-space lattices in WPF:
 * unit-cell polygons, vector arrows with labels, selection rectangles, scale bars, a diffraction
 * image, cursors and undo/redo stacks. The field initializers create every shape, label and cursor
 * first; the constructor body then runs in three steps. It binds each command property to its
 * action method through CommandBase, hands the shapes with their colors and thicknesses to the
 * Initialize methods of the matching models, and finally stores the application's main window.
 * Because field initializers run before the constructor body, every object passed to Initialize
 * already exists.
 */
using Microsoft.Win32;
using ProLEED.Model;
using ProLEED.Model.Rectangles;
using ProLEED.ViewModel.Commands;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ProLEED.ViewModel
{
    partial class SquareViewModel : ViewModelBase
    {
        #region Fields
        #region Windows Launch
        //Window Launch
        public int ResizeBorder { get; set; } = 4;
        /// <summary>
        /// The window starts with a 4-unit resize border and a 26-unit title height; both are
        /// public and settable, unlike the private fields below.
        /// </summary>
        public int TitleHeight { get; set; } = 26;
        #endregion Windows Launch
        #region Real space
        //Real space Polygon representing unit cells
        Polygon realSuperlatticeUnitCell = new Polygon();
        /// <summary>
        /// Each real-space polygon is created empty and gets its fill, outline color and outline
        /// thickness in the constructor, where RealSubstrateUnitCell.Initialize and
        /// RealSuperlatticeUnitCell.Initialize receive it.
        /// </summary>
        Polygon realSubstrateUnitCell = new Polygon();
        //Reccorded transofrmations to the real space lattice
        MatrixTransform realMatrixTransform { get; set; } = new MatrixTransform();
        #endregion Real space

        #region Reciprocal Space
        //Reciprocal Space Polygons representing the unit cells
        Polygon reciprocalSubstrateUnitCell = new Polygon();
        /// <summary>
        /// Reciprocal space keeps four separate superlattice cells, A to D, next to the single
        /// substrate cell. Each is passed in the constructor to its own Initialize call with its
        /// own fill, outline color and thickness, so the four can be styled apart.
        /// </summary>
        Polygon reciprocalSuperlatticeAUnitCell = new Polygon();
        Polygon reciprocalSuperlatticeBUnitCell = new Polygon();
        Polygon reciprocalSuperlatticeCUnitCell = new Polygon();
        Polygon reciprocalSuperlatticeDUnitCell = new Polygon();
        //Recorded transformations to the reciprocal space lattice
        MatrixTransform recMatrixTransform { get; set; } = new MatrixTransform();
        #endregion Reciprocal Space

        #region Selection, Undo/Redo
        //Selection Rectangles representing the user selection of vectors needed to construct unit cells
        Rectangle selectRealRectangle = new Rectangle();
        /// <summary>
        /// The two selection rectangles are handed to RealRectangle.Initialize and
        /// ReciprocalRectangle.Initialize, one per space, so a selection in one view never draws
        /// into the other.
        /// </summary>
        Rectangle selectReciprocalRectangle = new Rectangle();
        //Image of the diffration pattern
        MatrixTransform diffImageTransform { get; set; } = new MatrixTransform();
        //Stacks of vectors generated during usage
        Stack<UndoVectorModel> undoStack = new Stack<UndoVectorModel>();
        /// <summary>
        /// Undo and redo states are stacks, so the last UndoVectorModel pushed is the first one
        /// popped; redo is a separate stack from undo.
        /// </summary>
        Stack<UndoVectorModel> redoStack = new Stack<UndoVectorModel>();
        //Selection Rectangles indicating the users selection to split unit cells
        Rectangle realSelectedRectangle = new Rectangle();
        /// <summary>
        /// The second pair of rectangles is separate from the selection rectangles above and goes
        /// to RealSelectedRectangle and ReciprocalSelectedRectangleSquare in the constructor.
        /// </summary>
        Rectangle reciprocalSelectedRectangleSquare = new Rectangle();
        #endregion Selection, Undo/Redo

        #region Arrows Real
        //Arrows for the Real space lattice indicating a1s, a2s, a1, and a2-vectors
        Polyline realA1sArrow = new Polyline();
        /// <summary>
        /// The substrate a₂ arrow shares the a₁ substrate color and thickness (ArrowA1sColor,
        /// A1sArrowThickness) in the constructor, and the two superlattice arrows likewise share
        /// ArrowA1Color and A1ArrowThickness, so changing one of these values restyles both arrows
        /// of a pair.
        /// </summary>
        Polyline realA2sArrow = new Polyline();
        Polyline realA1Arrow = new Polyline();
        Polyline realA2Arrow = new Polyline();
        #endregion Arrows Real

        #region Arrows Reciprocal
        //Arrows for the Reciprocal space indicating b1s, b2s, b1, and b2-vectors
        Polyline reciprocalB1sArrow = new Polyline();
        Polyline reciprocalB2sArrow = new Polyline();
        /// <summary>
        /// The superlattice arrows come in pairs for each of the four reciprocal cells A to D. Only
        /// the A pair, with the substrate pair, is given a label and an ArrowEnum value in the
        /// constructor; the B, C and D pairs get only a descriptive name, a color and a thickness.
        /// </summary>
        Polyline reciprocalB1ArrowA = new Polyline();
        Polyline reciprocalB2ArrowA = new Polyline();
        Polyline reciprocalB1ArrowB = new Polyline();
        Polyline reciprocalB2ArrowB = new Polyline();
        Polyline reciprocalB1ArrowC = new Polyline();
        Polyline reciprocalB2ArrowC = new Polyline();
        Polyline reciprocalB1ArrowD = new Polyline();
        Polyline reciprocalB2ArrowD = new Polyline();
        #endregion Arrows Reciprocal

        #region Image Diffraction
        //Diffraction Image
        Image diffractionImage = new Image { RenderTransformOrigin = new Point(0.5, 0.5) };
        /// <summary>
        /// RenderTransformOrigin at (0.5, 0.5) makes WPF apply any render transform, such as a flip
        /// or a scale, about the image's center rather than its top-left corner; a horizontal flip
        /// therefore keeps the image in place. The stored initial width and height start at 1, not
        /// 0.
        /// </summary>
        double initialImageWidth = 1;
        double initialImageHeight = 1;
        #endregion Image Diffraction

        #region Cursors
        //Cursor styles for ease of use
        Cursor selectRectangleCursor { get; set; } = new Cursor(Application.GetResourceStream(new Uri(@"Model\Cursors\select_rectangle.cur", UriKind.Relative)).Stream);
        /// <summary>
        /// Every cursor is read from a .cur resource stream packaged with the application when the
        /// view model is constructed, so all eleven are loaded up front, before any of them is
        /// shown.
        /// </summary>
        Cursor selectEllipseCursor { get; set; } = new Cursor(Application.GetResourceStream(new Uri(@"Model\Cursors\select_ellipse.cur", UriKind.Relative)).Stream);
        Cursor selectUnitCellCursor { get; set; } = new Cursor(Application.GetResourceStream(new Uri(@"Model\Cursors\select_unitcell.cur", UriKind.Relative)).Stream);
        Cursor selectArrowCursor { get; set; } = new Cursor(Application.GetResourceStream(new Uri(@"Model\Cursors\select_arrow.cur", UriKind.Relative)).Stream);
        Cursor selectGridCursor { get; set; } = new Cursor(Application.GetResourceStream(new Uri(@"Model\Cursors\select_grid.cur", UriKind.Relative)).Stream);
        Cursor moveHoverCursor { get; set; } = new Cursor(Application.GetResourceStream(new Uri(@"Model\Cursors\move_hover.cur", UriKind.Relative)).Stream);
        Cursor movePressedCursor { get; set; } = new Cursor(Application.GetResourceStream(new Uri(@"Model\Cursors\move_pressed.cur", UriKind.Relative)).Stream);
        Cursor zoomCursor { get; set; } = new Cursor(Application.GetResourceStream(new Uri(@"Model\Cursors\zoom.cur", UriKind.Relative)).Stream);
        Cursor panHoverCursor { get; set; } = new Cursor(Application.GetResourceStream(new Uri(@"Model\Cursors\pan_hover.cur", UriKind.Relative)).Stream);
        Cursor panPressedCursor { get; set; } = new Cursor(Application.GetResourceStream(new Uri(@"Model\Cursors\pan_pressed.cur", UriKind.Relative)).Stream);
        Cursor selectImageCursor { get; set; } = new Cursor(Application.GetResourceStream(new Uri(@"Model\Cursors\select_image.cur", UriKind.Relative)).Stream);
        #endregion Cursors

        #region Scale Bars and Labels
        /// <summary>
        /// Each scale bar line is paired in the constructor with the label below it:
        /// latticeScaleBar with latticeScaleBarLabel and diffractionScaleBar with
        /// diffractionScaleBarLabel.
        /// </summary>
        Line latticeScaleBar { get; set; } = new Line();
        Line diffractionScaleBar { get; set; } = new Line();

        Label latticeScaleBarLabel { get; set; } = new Label();
        Label diffractionScaleBarLabel { get; set; } = new Label();

        /// <summary>
        /// These four labels belong to the real-space arrows; the constructor attaches the texts
        /// a₁, a₂, s₁ and s₂ to them together with the arrow each one belongs to.
        /// </summary>
        Label a1ArrowLabel { get; set; } = new Label();
        Label a2ArrowLabel { get; set; } = new Label();
        Label s1ArrowLabel { get; set; } = new Label();
        Label s2ArrowLabel { get; set; } = new Label();

        /// <summary>
        /// The reciprocal labels go only to the substrate arrows and to the A pair of superlattice
        /// arrows, each identified by an ArrowEnum value; the B, C and D arrows have no label.
        /// </summary>
        Label a1ArrowRecLabel { get; set; } = new Label();
        Label a2ArrowRecLabel { get; set; } = new Label();
        Label s1ArrowRecLabel { get; set; } = new Label();
        Label s2ArrowRecLabel { get; set; } = new Label();
        #endregion Scale Bars

        #region Default Setter Fields
        //Initial Values
        int outerMarginSize = 10;
        int windowRadius = 10;

        /// <summary>
        /// The real and reciprocal scales are kept apart and both start at 1.
        /// </summary>
        double scaleReal = 1;
        double scaleRec = 1;

        /// <summary>
        /// The image starts marked as flipped horizontally and at opacity 0.5, which in WPF means
        /// half transparent.
        /// </summary>
        bool isImageFlippedHorizontally = true;
        double imageOpacity = 0.5;
        #endregion Default Setter Fields
        #endregion Fields

        #region Constructor
        /// <summary>
        /// The order of steps matters: commands are created first, then the models are initialized
        /// with the shapes from the field initializers, and last the main window is stored.
        /// </summary>
        public SquareViewModel()
        {
            //Put all Commands defined previously into one project for better and unified access in the XAML
            WindowLoadedCommand = new CommandBase(WindowLoadedAction);
            // Each CommandBase wraps one action method. The command property is set here once, so
            // the same command object serves the view for the life of this view model.
            LoadNewModelCommand = new CommandBase(LoadNewModelAction);
            MouseMoveRealCommand = new CommandBase(MouseMoveRealAction);
            MouseClickRealCommand = new CommandBase(MouseClickRealAction);
            // Besides the plain click commands, each space also has a preview-click command, so
            // mouse presses can be handled before and after the normal click.
            MousePreviewClickRealCommand = new CommandBase(MousePreviewClickRealAction);
            MousePreviewClickRecCommand = new CommandBase(MousePreviewClickRecAction);
            MouseWheelRealCommand = new CommandBase(MouseWheelRealAction);
            MouseMoveRecCommand = new CommandBase(MouseMoveRecAction);
            MouseClickRecCommand = new CommandBase(MouseClickRecAction);
            KeyDownCommand = new CommandBase(KeyDownAction);
            KeyUpCommand = new CommandBase(KeyUpAction);
            MouseWheelRecCommand = new CommandBase(MouseWheelRecAction);
            MouseUpRealCommand = new CommandBase(MouseUpRealAction);
            MouseUpRecCommand = new CommandBase(MouseUpRecAction);
            MouseLeaveCommand = new CommandBase(MouseLeaveAction);

            // Visibility is controlled by separate show and hide commands for substrate cells,
            // substrate arrows, superlattice cells and superlattice arrows, rather than one toggle
            // per item.
            ShowSubstrateUnitCellsCommand = new CommandBase(ShowSubstrateUnitCellsAction);
            HideSubstrateUnitCellsCommand = new CommandBase(HideSubstrateUnitCellsAction);

            ShowSubstrateArrowsCommand = new CommandBase(ShowSubstrateArrowsAction);
            HideSubstrateArrowsCommand = new CommandBase(HideSubstrateArrowsAction);

            ShowSuperlatticeUnitCellsCommand = new CommandBase(ShowSuperlatticeUnitCellsAction);
            HideSuperlatticeUnitCellsCommand = new CommandBase(HideSuperlatticeUnitCellsAction);

            ShowSuperlatticeArrowsCommand = new CommandBase(ShowSuperlatticeArrowsAction);
            HideSuperlatticeArrowsCommand = new CommandBase(HideSuperlatticeArrowsAction);

            // The update commands cover substrate vector lengths and angles (a₁s, a₂s, b₁s, b₂s),
            // superlattice vector lengths and angles (a₁, a₂, b₁, b₂), the angle between each
            // vector pair, and the x and y components of a₁ and a₂; the only s-suffixed component
            // command is the x value of a₁s.
            UpdateA1sXCommand = new CommandBase(UpdateA1sXAction);
            UpdateA1XCommand = new CommandBase(UpdateA1XAction);
            UpdateA1YCommand = new CommandBase(UpdateA1YAction);

            UpdateA2XCommand = new CommandBase(UpdateA2XAction);
            UpdateA2YCommand = new CommandBase(UpdateA2YAction);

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

            // One update command exists for each of the four entries M1 to M4, which are bound
            // individually.
            UpdateM1Command = new CommandBase(UpdateM1Action);
            UpdateM2Command = new CommandBase(UpdateM2Action);
            UpdateM3Command = new CommandBase(UpdateM3Action);
            UpdateM4Command = new CommandBase(UpdateM4Action);

            // Each space has its own command to return its view to the original setting, so
            // resetting one leaves the other as it is.
            LatticeOriginalCommand = new CommandBase(LatticeOriginalAction);
            DiffractionOriginalCommand = new CommandBase(DiffractionOriginalAction);

            // The diffraction pattern has three display modes, each bound to its own command:
            // dark, bright and colored.
            DarkDiffractionCommand = new CommandBase(DarkDiffractionAction);
            BrightDiffractionCommand = new CommandBase(BrightDiffractionAction);
            ColoredDiffractionCommand = new CommandBase(ColoredDiffractionAction);

            // Export commands are listed for every format and both spaces: SVG, PNG, JPEG, TIFF
            // and BMP, each once for the real view and once for the reciprocal view, ten commands
            // in all.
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

            // Undo and redo act on the two UndoVectorModel stacks declared above.
            UndoCommand = new CommandBase(UndoAction);
            RedoCommand = new CommandBase(RedoAction);

            OpenCommand = new CommandBase(OpenAction);
            SaveCommand = new CommandBase(SaveAction);

            // An image can reach the view either by dropping a file or through the upload command;
            // the other image commands remove it, restore its original view or flip it on either
            // axis.
            FileDropCommand = new CommandBase(FileDropAction);
            UploadImageCommand = new CommandBase(UploadImageAction);
            RemoveImageCommand = new CommandBase(RemoveImageAction);
            OriginalImageViewCommand = new CommandBase(OriginalImageViewAction);
            ImageFlipVerticallyCommand = new CommandBase(ImageFlipVerticallyAction);
            ImageFlipHorizontallyCommand = new CommandBase(ImageFlipHorizontallyAction);

            // Each scale bar has its own command for returning to its original setting.
            OriginalScaleBarLatticeCommand = new CommandBase(OriginalScaleBarLatticeAction);
            OriginalScaleBarDiffractionCommand = new CommandBase(OriginalScaleBarDiffractionAction);

            // Right-button release is bound separately for the real and reciprocal views, apart
            // from the general mouse-up commands.
            MouseRightButtonUpRealCommand = new CommandBase(MouseRightButtonUpRealAction);
            MouseRightButtonUpRecCommand = new CommandBase(MouseRightButtonUpRecAction);

            // Window handling is done through commands: minimize, maximize, close, the
            // state-change event, closing the application and the closed event.
            MinimizeCommand = new CommandBase(MinimizeAction);
            MaximizeCommand = new CommandBase(MaximizeAction);
            CloseCommand = new CommandBase(CloseAction);
            StateChangedCommand = new CommandBase(StateChangedAction);
            ExitApplicationCommand = new CommandBase(ExitApplicationAction);
            ClosedCommand = new CommandBase(ClosedAction);

            // The last two commands serve the help menu.
            HelpAboutCommand = new CommandBase(HelpAboutAction);
            HowToCiteCommand = new CommandBase(HowToCiteAction);

            //Initialize the model of every defined polygon
            RealSubstrateUnitCell.Initialize(realSubstrateUnitCell, realSubstrateUnitCellColor, outlineRealSubstrateUnitCellColor, OutlineUnitCellRealSubstrateThickness);
            // Each polygon field is passed with its fill color, outline color and outline
            // thickness, so the model keeps a reference to the very shape drawn on screen rather
            // than to a new one.
            RealSuperlatticeUnitCell.Initialize(realSuperlatticeUnitCell, realSuperlatticeUnitCellColor, outlineRealSuperlatticeUnitCellColor, outlineUnitCellRealSuperlatticeThickness);

            // The reciprocal substrate cell and each of the four superlattice cells A to D get
            // their own Initialize call, matching the four separate fields and their separate
            // colors.
            ReciprocalSubstrateUnitCell.Initialize(reciprocalSubstrateUnitCell, reciprocalSubstrateUnitCellColor, outlineReciprocalSubstrateUnitCellColor, outlineUnitCellReciprocalSubstrateThickness);
            ReciprocalSuperlatticeAUnitCell.Initialize(reciprocalSuperlatticeAUnitCell, reciprocalSuperlatticeAUnitCellColor, outlineReciprocalSuperlatticeAUnitCellColor, outlineUnitCellReciprocalSuperlatticeAThickness);
            ReciprocalSuperlatticeBUnitCell.Initialize(reciprocalSuperlatticeBUnitCell, reciprocalSuperlatticeBUnitCellColor, outlineReciprocalSuperlatticeBUnitCellColor, outlineUnitCellReciprocalSuperlatticeBThickness);
            ReciprocalSuperlatticeCUnitCell.Initialize(reciprocalSuperlatticeCUnitCell, reciprocalSuperlatticeCUnitCellColor, outlineReciprocalSuperlatticeCUnitCellColor, outlineUnitCellReciprocalSuperlatticeCThickness);
            ReciprocalSuperlatticeDUnitCell.Initialize(reciprocalSuperlatticeDUnitCell, reciprocalSuperlatticeDUnitCellColor, outlineReciprocalSuperlatticeDUnitCellColor, outlineUnitCellReciprocalSuperlatticeDThickness);

            //Arrow and Scalebar MVVMs

            RealRectangle.Initialize(selectRealRectangle);
            // The selection rectangles get only the shape; no color or thickness is passed here.
            ReciprocalRectangle.Initialize(selectReciprocalRectangle);

            RealSelectedRectangle.Initialize(realSelectedRectangle);
            // The reciprocal selected rectangle goes to a model whose name ends in Square, unlike
            // its real-space counterpart.
            ReciprocalSelectedRectangleSquare.Initialize(reciprocalSelectedRectangleSquare);

            // Each real arrow is given its polyline, a color, a descriptive name, a thickness, its
            // label, the label text and a label name. The substrate pair and the superlattice pair
            // each reuse one color and one thickness.
            RealArrow.Initialize(realA1sArrow, ArrowA1sColor, "Substrate a₁ arrow", A1sArrowThickness, a1ArrowLabel, "a₁", "Substrate arrow label");
            RealArrow.Initialize(realA2sArrow, ArrowA1sColor, "Substrate a₂ arrow", A1sArrowThickness, a2ArrowLabel, "a₂", "Substrate arrow label");
            RealArrow.Initialize(realA1Arrow, ArrowA1Color, "Superlattice s₁ arrow", A1ArrowThickness, s1ArrowLabel, "s₁", "Superlattice arrow label");
            RealArrow.Initialize(realA2Arrow, ArrowA1Color, "Superlattice s₂ arrow", A1ArrowThickness, s2ArrowLabel, "s₂", "Superlattice arrow label");

            // The labeled reciprocal arrows use the overload that takes a label and an ArrowEnum
            // value instead of text, so the substrate pair and the A superlattice pair carry
            // labels.
            ReciprocalArrow.Initialize(reciprocalB1sArrow, ArrowB1sColor, B1sArrowThickness, a1ArrowRecLabel, ArrowEnum.a1);
            ReciprocalArrow.Initialize(reciprocalB2sArrow, ArrowB1sColor, B1sArrowThickness, a2ArrowRecLabel, ArrowEnum.a2);
            ReciprocalArrow.Initialize(reciprocalB1ArrowA, ArrowB1ColorA, B1ArrowThicknessA, s1ArrowRecLabel, ArrowEnum.s1);
            ReciprocalArrow.Initialize(reciprocalB2ArrowA, ArrowB1ColorA, B1ArrowThicknessA, s2ArrowRecLabel, ArrowEnum.s2);
            // The B, C and D arrows use the shorter overload with a name string and no label, each
            // pair sharing its cell's color and thickness.
            ReciprocalArrow.Initialize(reciprocalB1ArrowB, ArrowB1ColorB, "Superlattice s₁* arrow, B", B1ArrowThicknessB);
            ReciprocalArrow.Initialize(reciprocalB2ArrowB, ArrowB1ColorB, "Superlattice s₂* arrow, B", B1ArrowThicknessB);
            ReciprocalArrow.Initialize(reciprocalB1ArrowC, ArrowB1ColorC, "Superlattice s₁* arrow, C", B1ArrowThicknessC);
            ReciprocalArrow.Initialize(reciprocalB2ArrowC, ArrowB1ColorC, "Superlattice s₂* arrow, C", B1ArrowThicknessC);
            ReciprocalArrow.Initialize(reciprocalB1ArrowD, ArrowB1ColorD, "Superlattice s₁* arrow, D", B1ArrowThicknessD);
            ReciprocalArrow.Initialize(reciprocalB2ArrowD, ArrowB1ColorD, "Superlattice s₂* arrow, D", B1ArrowThicknessD);

            // Each scale bar model gets its line and its label together, so the two are drawn as
            // one unit.
            LatticeScaleBar.Initialize(latticeScaleBar, latticeScaleBarLabel);
            DiffractionScaleBar.Initialize(diffractionScaleBar, diffractionScaleBarLabel);

            // The main window is read once, at construction; this code does not refresh it later,
            // so it stays the window that was the application's main window at that moment.
            mWindow = Application.Current.MainWindow;
        }
        #endregion Constructor
    }
}

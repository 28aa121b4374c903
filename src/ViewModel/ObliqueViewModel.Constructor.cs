/*
 * Holds the shared drawing state of the oblique view model and the constructor that connects it.
 * Field initializers create, once, every WPF shape, transform, label, cursor and undo/redo stack.
 * The constructor then binds each public command to its action method and passes each shape, with
 * its colors and thicknesses, to a static Initialize helper. The same objects are reused
 * afterwards, so all later code in the partial class works on these instances. C# runs field
 * initializers before the constructor body, so every Initialize call gets a shape that already
 * exists.
 */
using ProLEED.Model;
using ProLEED.Model.Rectangles;
using ProLEED.ViewModel.Commands;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.IO;
using Microsoft.Win32;
using System.Windows.Controls;
using System;
using System.Windows.Input;
using ProLEED.View;


namespace ProLEED.ViewModel
{
	partial class ObliqueViewModel : ViewModelBase
	{
		#region Public Fields
		/// <summary>
		/// Public auto-properties with fixed defaults of 4 and 26. Being public, they can be read
		/// or bound from outside the class.
		/// </summary>
		public int ResizeBorder { get; set; } = 4;
		public int TitleHeight { get; set; } = 26;
		#endregion Public Fields
		#region Private Fields
		// canvases in real space and in reciprocal space
		private Polygon realSuperlatticeUnitCell = new Polygon();
		/// <summary>
		/// There is one Polygon per unit cell. The constructor passes each one to its matching
		/// Initialize helper, so these instances must not be swapped for new objects without
		/// running that set-up again.
		/// </summary>
		private Polygon realSubstrateUnitCell = new Polygon();
		private Polygon reciprocalSubstrateUnitCell = new Polygon();
		/// <summary>
		/// The four reciprocal superlattice cells, A to D, are separate polygons, and each gets its
		/// own fill color, outline color and thickness in the constructor.
		/// </summary>
		private Polygon reciprocalSuperlatticeAUnitCell = new Polygon();
		private Polygon reciprocalSuperlatticeBUnitCell = new Polygon();
		private Polygon reciprocalSuperlatticeCUnitCell = new Polygon();
		private Polygon reciprocalSuperlatticeDUnitCell = new Polygon();

		/// <summary>
		/// These two rectangles get only their shape set up, through RealRectangle.Initialize and
		/// ReciprocalRectangle.Initialize, with no color or thickness arguments.
		/// </summary>
		private Rectangle selectRealRectangle = new Rectangle();
		private Rectangle selectReciprocalRectangle = new Rectangle();
		// Matrices are used for zooming and panning
		private MatrixTransform realMatrixTransform { get; set; } = new MatrixTransform();
		/// <summary>
		/// Real space, reciprocal space and the diffraction image each have their own transform.
		/// Zooming or panning one of them therefore leaves the other two unchanged.
		/// </summary>
		private MatrixTransform recMatrixTransform { get; set; } = new MatrixTransform();
		private MatrixTransform diffImageTransform { get; set; } = new MatrixTransform();
		// Stack for ctr-z
		private Stack<UndoVectorModel> undoStack = new Stack<UndoVectorModel>();
		/// <summary>
		/// Undo and redo keep separate stacks of UndoVectorModel entries, so the last entry pushed
		/// is the first one popped.
		/// </summary>
		private Stack<UndoVectorModel> redoStack = new Stack<UndoVectorModel>();
		// movable rectangles in real and reciprocal space (selecting)
		private Rectangle realSelectedRectangle = new Rectangle();
		/// <summary>
		/// Set up through RealSelectedRectangle.Initialize and
		/// ReciprocalSelectedRectangleSquare.Initialize, separately from the two selection
		/// rectangles above.
		/// </summary>
		private Rectangle reciprocalSelectedRectangleSquare = new Rectangle();
		// canvases for arrows (substrate a1 and a2, added superlattice arrows s1 and s2)
		private Polyline realA1sArrow = new Polyline();
		/// <summary>
		/// Judging by the Initialize calls below, the fields ending in "s" carry the substrate
		/// labels a₁ and a₂. The fields without it carry the superlattice labels s₁ and s₂, which
		/// is the reverse of what the names suggest.
		/// </summary>
		private Polyline realA2sArrow = new Polyline();
		private Polyline realA1Arrow = new Polyline();
		private Polyline realA2Arrow = new Polyline();
		private Polyline reciprocalB1sArrow = new Polyline();
		private Polyline reciprocalB2sArrow = new Polyline();
		/// <summary>
		/// Only the A set of reciprocal superlattice arrows gets labels and ArrowEnum values. The
		/// B, C and D sets are set up with a name string and no label.
		/// </summary>
		private Polyline reciprocalB1ArrowA = new Polyline();
		private Polyline reciprocalB2ArrowA = new Polyline();
		private Polyline reciprocalB1ArrowB = new Polyline();
		private Polyline reciprocalB2ArrowB = new Polyline();
		private Polyline reciprocalB1ArrowC = new Polyline();
		private Polyline reciprocalB2ArrowC = new Polyline();
		private Polyline reciprocalB1ArrowD = new Polyline();
		private Polyline reciprocalB2ArrowD = new Polyline();
		// diffraction Image
		private Image diffractionImage = new Image { RenderTransformOrigin = new Point(0.5, 0.5) };
		/// <summary>
		/// Both sizes start at 1 and keep that value until code elsewhere assigns them.
		/// </summary>
		private double initialImageWidth = 1;
		private double initialImageHeight = 1;
		// cursors
		Cursor selectRectangleCursor { get; set; } = new Cursor(System.Windows.Application.GetResourceStream(new Uri("Model\\Cursors\\select_rectangle.cur", UriKind.Relative)).Stream);
		Cursor selectEllipseCursor { get; set; } = new Cursor(System.Windows.Application.GetResourceStream(new Uri("Model\\Cursors\\select_ellipse.cur", UriKind.Relative)).Stream);
		Cursor selectUnitCellCursor { get; set; } = new Cursor(System.Windows.Application.GetResourceStream(new Uri("Model\\Cursors\\select_unitcell.cur", UriKind.Relative)).Stream);
		Cursor selectArrowCursor { get; set; } = new Cursor(System.Windows.Application.GetResourceStream(new Uri("Model\\Cursors\\select_arrow.cur", UriKind.Relative)).Stream);
		Cursor selectGridCursor { get; set; } = new Cursor(System.Windows.Application.GetResourceStream(new Uri("Model\\Cursors\\select_grid.cur", UriKind.Relative)).Stream);
		/// <summary>
		/// Move and pan each have separate hover and pressed cursors, so the pointer can change
		/// when a button goes down without any other state changing.
		/// </summary>
		Cursor moveHoverCursor { get; set; } = new Cursor(System.Windows.Application.GetResourceStream(new Uri("Model\\Cursors\\move_hover.cur", UriKind.Relative)).Stream);
		Cursor movePressedCursor { get; set; } = new Cursor(System.Windows.Application.GetResourceStream(new Uri("Model\\Cursors\\move_pressed.cur", UriKind.Relative)).Stream);
		Cursor zoomCursor { get; set; } = new Cursor(System.Windows.Application.GetResourceStream(new Uri("Model\\Cursors\\zoom.cur", UriKind.Relative)).Stream);
		Cursor panHoverCursor { get; set; } = new Cursor(System.Windows.Application.GetResourceStream(new Uri("Model\\Cursors\\pan_hover.cur", UriKind.Relative)).Stream);
		Cursor panPressedCursor { get; set; } = new Cursor(System.Windows.Application.GetResourceStream(new Uri("Model\\Cursors\\pan_pressed.cur", UriKind.Relative)).Stream);
		Cursor selectImageCursor { get; set; } = new Cursor(System.Windows.Application.GetResourceStream(new Uri("Model\\Cursors\\select_image.cur", UriKind.Relative)).Stream);
		// display settings, which can be toggled
		private Line latticeScaleBar { get; set; } = new Line();
		private Line diffractionScaleBar { get; set; } = new Line();
		private Label latticeScaleBarLabel { get; set; } = new Label();
		private Label diffractionScaleBarLabel { get; set; } = new Label();
		/// <summary>
		/// RealArrow.Initialize receives these four labels together with their arrows. The four
		/// "Rec" labels below go only to the labeled reciprocal arrows.
		/// </summary>
		private Label a1ArrowLabel { get; set; } = new Label();
		private Label a2ArrowLabel { get; set; } = new Label();
		private Label s1ArrowLabel { get; set; } = new Label();
		private Label s2ArrowLabel { get; set; } = new Label();
		private Label a1ArrowRecLabel { get; set; } = new Label();
		private Label a2ArrowRecLabel { get; set; } = new Label();
		private Label s1ArrowRecLabel { get; set; } = new Label();
		private Label s2ArrowRecLabel { get; set; } = new Label();
		/// <summary>
		/// Plain integer defaults of 10 each. Nothing in this part of the class changes them.
		/// </summary>
		private int outerMarginSize = 10;
		private int windowRadius = 10;
		/// <summary>
		/// A scale of 1.0 is the identity, so both views start unscaled.
		/// </summary>
		private double scaleReal = 1.0;
		private double scaleRec = 1.0;
		/// <summary>
		/// The image begins in the horizontally flipped state.
		/// </summary>
		private bool isImageFlippedHorizontally = true;
		/// <summary>
		/// An opacity of 0.5 draws the diffraction image half transparent over whatever lies
		/// beneath it.
		/// </summary>
		private double imageOpacity = 0.5;
		#endregion Private Fields
		/// <summary>
		/// Wires all commands first and initializes the drawing objects second. Neither step
		/// depends on the other, but both rely on the field initializers above having already
		/// created the objects.
		/// </summary>
		public ObliqueViewModel()
		{
			// link all Commands to their underlying functions
			WindowLoadedCommand = new CommandBase(WindowLoadedAction);
			LoadNewModelCommand = new CommandBase(LoadNewModelAction);
			MouseMoveRealCommand = new CommandBase(MouseMoveRealAction);
			MouseClickRealCommand = new CommandBase(MouseClickRealAction);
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
			// Show and hide get separate commands for substrate and superlattice, for both unit
			// cells and arrows, instead of one toggle each.
			ShowSubstrateUnitCellsCommand = new CommandBase(ShowSubstrateUnitCellsAction);
			HideSubstrateUnitCellsCommand = new CommandBase(HideSubstrateUnitCellsAction);
			ShowSubstrateArrowsCommand = new CommandBase(ShowSubstrateArrowsAction);
			HideSubstrateArrowsCommand = new CommandBase(HideSubstrateArrowsAction);
			ShowSuperlatticeUnitCellsCommand = new CommandBase(ShowSuperlatticeUnitCellsAction);
			HideSuperlatticeUnitCellsCommand = new CommandBase(HideSuperlatticeUnitCellsAction);
			ShowSuperlatticeArrowsCommand = new CommandBase(ShowSuperlatticeArrowsAction);
			HideSuperlatticeArrowsCommand = new CommandBase(HideSuperlatticeArrowsAction);
			// There is one update command per single vector component, length or angle. Editing
			// any single value therefore goes through its own action.
			UpdateA1sXCommand = new CommandBase(UpdateA1sXAction);
			UpdateA1sYCommand = new CommandBase(UpdateA1sYAction);
			UpdateA2sXCommand = new CommandBase(UpdateA2sXAction);
			UpdateA2sYCommand = new CommandBase(UpdateA2sYAction);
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
			// UpdateM1 to UpdateM4 follow the same one-command-per-value pattern.
			UpdateM1Command = new CommandBase(UpdateM1Action);
			UpdateM2Command = new CommandBase(UpdateM2Action);
			UpdateM3Command = new CommandBase(UpdateM3Action);
			UpdateM4Command = new CommandBase(UpdateM4Action);
			LatticeOriginalCommand = new CommandBase(LatticeOriginalAction);
			DiffractionOriginalCommand = new CommandBase(DiffractionOriginalAction);
			DarkDiffractionCommand = new CommandBase(DarkDiffractionAction);
			BrightDiffractionCommand = new CommandBase(BrightDiffractionAction);
			ColoredDiffractionCommand = new CommandBase(ColoredDiffractionAction);
			// Export has one command for each pairing of space (real or reciprocal) and format
			// (SVG, PNG, JPEG, TIFF, BMP), ten in all.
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
			// Undo and Redo are bound here. Their actions work against undoStack and redoStack
			// declared above.
			UndoCommand = new CommandBase(UndoAction);
			RedoCommand = new CommandBase(RedoAction);
			OpenCommand = new CommandBase(OpenAction);
			SaveCommand = new CommandBase(SaveAction);
			FileDropCommand = new CommandBase(FileDropAction);
			// Upload and remove image, original view and the two flips make up the command set for
			// the diffraction image.
			UploadImageCommand = new CommandBase(UploadImageAction);
			RemoveImageCommand = new CommandBase(RemoveImageAction);
			OriginalImageViewCommand = new CommandBase(OriginalImageViewAction);
			ImageFlipVerticallyCommand = new CommandBase(ImageFlipVerticallyAction);
			ImageFlipHorizontallyCommand = new CommandBase(ImageFlipHorizontallyAction);
			OriginalScaleBarLatticeCommand = new CommandBase(OriginalScaleBarLatticeAction);
			OriginalScaleBarDiffractionCommand = new CommandBase(OriginalScaleBarDiffractionAction);
			MouseRightButtonUpRealCommand = new CommandBase(MouseRightButtonUpRealAction);
			MouseRightButtonUpRecCommand = new CommandBase(MouseRightButtonUpRecAction);
			// Minimize, maximize, close and state change give the window's own title-bar buttons
			// their behavior.
			MinimizeCommand = new CommandBase(MinimizeAction);
			MaximizeCommand = new CommandBase(MaximizeAction);
			CloseCommand = new CommandBase(CloseAction);
			StateChangedCommand = new CommandBase(StateChangedAction);
			ExitApplicationCommand = new CommandBase(ExitApplicationAction);
			ClosedCommand = new CommandBase(ClosedAction);
			HelpAboutCommand = new CommandBase(HelpAboutAction);
			HowToCiteCommand = new CommandBase(HowToCiteAction);
			// initialize all relevant components
			RealSubstrateUnitCell.Initialize(realSubstrateUnitCell,
				realSubstrateUnitCellColor, outlineRealSubstrateUnitCellColor,
				OutlineUnitCellRealSubstrateThickness);
			// Each unit-cell Initialize call receives the polygon field, a fill color, an outline
			// color and an outline thickness. These values come from members declared elsewhere in
			// this partial class.
			RealSuperlatticeUnitCell.Initialize(realSuperlatticeUnitCell,
				realSuperlatticeUnitCellColor, outlineRealSuperlatticeUnitCellColor,
				outlineUnitCellRealSuperlatticeThickness);
			ReciprocalSubstrateUnitCell.Initialize(reciprocalSubstrateUnitCell,
				reciprocalSubstrateUnitCellColor, outlineReciprocalSubstrateUnitCellColor,
				outlineUnitCellReciprocalSubstrateThickness);
			// The four reciprocal superlattice cells, A to D, follow the same pattern, each with
			// its own set of color and thickness members.
			ReciprocalSuperlatticeAUnitCell.Initialize(reciprocalSuperlatticeAUnitCell,
				reciprocalSuperlatticeAUnitCellColor, outlineReciprocalSuperlatticeAUnitCellColor,
				outlineUnitCellReciprocalSuperlatticeAThickness);
			ReciprocalSuperlatticeBUnitCell.Initialize(reciprocalSuperlatticeBUnitCell,
				reciprocalSuperlatticeBUnitCellColor, outlineReciprocalSuperlatticeBUnitCellColor,
				outlineUnitCellReciprocalSuperlatticeBThickness);
			ReciprocalSuperlatticeCUnitCell.Initialize(reciprocalSuperlatticeCUnitCell,
				reciprocalSuperlatticeCUnitCellColor, outlineReciprocalSuperlatticeCUnitCellColor,
				outlineUnitCellReciprocalSuperlatticeCThickness);
			ReciprocalSuperlatticeDUnitCell.Initialize(reciprocalSuperlatticeDUnitCell,
				reciprocalSuperlatticeDUnitCellColor, outlineReciprocalSuperlatticeDUnitCellColor,
				outlineUnitCellReciprocalSuperlatticeDThickness);
			// The rectangle helpers take only the shape, so how these rectangles look is decided
			// inside those helpers.
			RealRectangle.Initialize(selectRealRectangle);
			ReciprocalRectangle.Initialize(selectReciprocalRectangle);
			RealSelectedRectangle.Initialize(realSelectedRectangle);
			ReciprocalSelectedRectangleSquare.Initialize(reciprocalSelectedRectangleSquare);
			// Both substrate arrows share ArrowA1sColor and A1sArrowThickness, and both
			// superlattice arrows share ArrowA1Color and A1ArrowThickness. Each pair therefore
			// always draws in one shared style.
			RealArrow.Initialize(realA1sArrow, ArrowA1sColor, "Substrate a₁ arrow", A1sArrowThickness,
				a1ArrowLabel, "a₁", "Substrate arrow label");
			RealArrow.Initialize(realA2sArrow, ArrowA1sColor, "Substrate a₂ arrow", A1sArrowThickness,
				a2ArrowLabel, "a₂", "Substrate arrow label");
			// These calls pass a display name, the label control, its text and a label name, with
			// the same layout as the substrate calls above.
			RealArrow.Initialize(realA1Arrow, ArrowA1Color, "Superlattice s₁ arrow", A1ArrowThickness,
				s1ArrowLabel, "s₁", "Superlattice arrow label");
			RealArrow.Initialize(realA2Arrow, ArrowA1Color, "Superlattice s₂ arrow", A1ArrowThickness,
				s2ArrowLabel, "s₂", "Superlattice arrow label");
			// This reciprocal overload takes a label and an ArrowEnum in place of a name string.
			// It is used for the substrate pair, a1 and a2, and for superlattice set A, s1 and s2.
			ReciprocalArrow.Initialize(reciprocalB1sArrow, ArrowB1sColor, B1sArrowThickness,
				a1ArrowRecLabel, ArrowEnum.a1);
			ReciprocalArrow.Initialize(reciprocalB2sArrow, ArrowB1sColor, B1sArrowThickness,
				a2ArrowRecLabel, ArrowEnum.a2);
			ReciprocalArrow.Initialize(reciprocalB1ArrowA, ArrowB1ColorA, B1ArrowThicknessA,
				s1ArrowRecLabel, ArrowEnum.s1);
			ReciprocalArrow.Initialize(reciprocalB2ArrowA, ArrowB1ColorA, B1ArrowThicknessA,
				s2ArrowRecLabel, ArrowEnum.s2);
			// Sets B, C and D use the overload with a display name and no label. Each set shares
			// its own color and thickness between its two arrows.
			ReciprocalArrow.Initialize(reciprocalB1ArrowB, ArrowB1ColorB, "Superlattice s₁* arrow, B", B1ArrowThicknessB);
			ReciprocalArrow.Initialize(reciprocalB2ArrowB, ArrowB1ColorB, "Superlattice s₂* arrow, B", B1ArrowThicknessB);
			ReciprocalArrow.Initialize(reciprocalB1ArrowC, ArrowB1ColorC, "Superlattice s₁* arrow, C", B1ArrowThicknessC);
			ReciprocalArrow.Initialize(reciprocalB2ArrowC, ArrowB1ColorC, "Superlattice s₂* arrow, C", B1ArrowThicknessC);
			ReciprocalArrow.Initialize(reciprocalB1ArrowD, ArrowB1ColorD, "Superlattice s₁* arrow, D", B1ArrowThicknessD);
			ReciprocalArrow.Initialize(reciprocalB2ArrowD, ArrowB1ColorD, "Superlattice s₂* arrow, D", B1ArrowThicknessD);
			// Each scale bar Initialize call gets its Line together with its Label.
			LatticeScaleBar.Initialize(latticeScaleBar, latticeScaleBarLabel);
			DiffractionScaleBar.Initialize(diffractionScaleBar, diffractionScaleBarLabel);
			// Stores whatever window Application.Current.MainWindow refers to at the moment the
			// constructor runs. Later changes to MainWindow are not reflected in mWindow.
			mWindow = Application.Current.MainWindow;
		}
	}
}

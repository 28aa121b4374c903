/*
 * Handles mouse interaction and window-frame bindings for the hexagonal lattice view, on both the
 * real-space canvas and the reciprocal canvas. The click handlers set IsMouseDown, the selected
 * canvas, the hit lattice point or scale bar, and the pressed cursor. The move handlers act only
 * while isMouseDown is set, and they read that selection. While a button is held, a move pans,
 * draws a zoom rectangle, drags a lattice point or scale bar, or shifts the diffraction image,
 * depending on SelectedMenu. A held middle button always pans. Panning and image shifting measure
 * the drag from MousePosition against the stored MousePreviewPosition.
 */
using ProLEED.Model;
using ProLEED.Model.Rectangles;
using ProLEED.View;
using ProLEED.ViewModel.Commands;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;
using ProLEED.Model.DiffractionImage;
using static ProLEED.View.HowToCiteWindow;

namespace ProLEED.ViewModel
{
    internal partial class HexagonalViewModel : ViewModelBase
    {
        /// <summary>
        /// When IsRatioFixed is true, the width follows the height at the initial aspect ratio. The
        /// getter returns the stored field unchanged.
        /// </summary>
        public double ImageHeight
        {
            get
            {
                return imageHeight;
            }
            set
            {
                imageHeight = value;
                if (IsRatioFixed)
                {
                    // Keeps the initial width-to-height ratio. For example, an initial 400x300
                    // image set to height 600 gets width 600*400/300 = 800. The field is written
                    // directly, so ImageWidth's change is raised here by hand.
                    imageWidth = ImageHeight * initialImageWidth/initialImageHeight;
                    OnPropertyChanged(nameof(ImageWidth));
                }

                // The image transform is rebuilt from the current angle, scales, offsets and flip
                // flags.
                diffImageTransform.Matrix = DiffractionTransform.Matrix(ImageAngle,
                ImageScaleX,
                ImageScaleY,
                ImageXOff,
                ImageYOff,
                IsImageFlippedHorizontally,
                IsImageFlippedVertically);
                OnPropertyChanged(nameof(ImageHeight));

            }
        }

        /// <summary>
        /// Only stores the flag and notifies. The flip takes effect the next time
        /// DiffractionTransform.Matrix is rebuilt, as in the ImageHeight setter or
        /// ShiftImageMethod.
        /// </summary>
        public bool IsImageFlippedHorizontally
        {
            get => isImageFlippedHorizontally;
            set
            {
                isImageFlippedHorizontally = value;
                OnPropertyChanged(nameof(IsImageFlippedHorizontally));
            }
        }
        public bool IsImageFlippedVertically
        {
            get => isImageFlippedVertically;
            set
            {
                isImageFlippedVertically = value;
                OnPropertyChanged(nameof(IsImageFlippedVertically));
            }
        }
        /// <summary>
        /// The value is pushed straight onto the diffractionImage element as well as raised for
        /// bindings.
        /// </summary>
        public double ImageOpacity
        {
            get => imageOpacity;

            set
            {
                imageOpacity = value;
                diffractionImage.Opacity = imageOpacity;
                OnPropertyChanged(nameof(ImageOpacity));

            }
        }
        /// <summary>
        /// The stored value is kept while maximized and comes back in the getter once the window is
        /// restored. The setter raises a change only for this property, not for the Thickness
        /// properties built from it.
        /// </summary>
        public int OuterMarginSize
        {
            // If it is maximized - always 0.
            get
            {
                return mWindow.WindowState == WindowState.Maximized
                        ? 0
                        : outerMarginSize;
            }
            set
            {
                outerMarginSize = value;
                OnPropertyChanged(nameof(OuterMarginSize));

            }
        }
        /// <summary>
        /// Uses the same pattern as OuterMarginSize. The getter checks the window state on every
        /// read, and WindowCornerRadius is built from it.
        /// </summary>
        public int WindowRadius
        {
            // If it is maximized - radius = 0.
            get
            {
                return mWindow.WindowState == WindowState.Maximized
                        ? 0
                        : windowRadius;
            }
            set
            {
                windowRadius = value;
                OnPropertyChanged(nameof(WindowRadius));
            }
        }
        /// <summary>
        /// A uniform border of ResizeBorder plus the outer margin. For example, ResizeBorder 6 with
        /// margin 10 gives 16 on every side, and 6 when maximized, because the margin then reads as
        /// 0.
        /// </summary>
        public Thickness ResizeBorderThickness
        {
            get
            {
                return new Thickness(ResizeBorder + OuterMarginSize);
            }
        }
        /// <summary>
        /// Returns zero thickness while maximized, because OuterMarginSize then reads as 0.
        /// </summary>
        public Thickness OuterMarginSizeThickness
        {
            get
            {
                return new Thickness(OuterMarginSize);
            }
        }
        public CornerRadius WindowCornerRadius
        {
            get
            {
                return new CornerRadius(WindowRadius);
            }
        }
        /// <summary>
        /// The title row's height includes the resize border, so the top grab area does not shrink
        /// the title bar.
        /// </summary>
        public GridLength TitleHeightGridLength
        {
            get
            {
                return new GridLength(TitleHeight + ResizeBorder);
            }
        }

        public Thickness InnerContentPadding
        {
            get
            {
                // If the window is not maximized add a bottom padding.
                return mWindow.WindowState == WindowState.Maximized
                        ? new Thickness(0)
                        : new Thickness(0, 0, 0, 8);
            }
        }

        /// <summary>
        /// Commands bound from the view. The setters are private from here through
        /// MouseUpRecCommand and public from MouseLeaveCommand onward.
        /// </summary>
        public CommandBase WindowLoadedCommand { get; private set; }

        public CommandBase LoadNewModelCommand { get; private set; }

        /// <summary>
        /// The Real and Rec variants serve the real-space canvas (realCanvas) and the reciprocal
        /// canvas (reciprocalCanvas) respectively.
        /// </summary>
        public CommandBase MouseMoveRealCommand { get; private set; }

        public CommandBase MouseMoveRecCommand { get; private set; }

        public CommandBase MouseClickRealCommand { get; private set; }


        public CommandBase MousePreviewClickRealCommand { get; private set; }

        public CommandBase MousePreviewClickRecCommand { get; private set; }


        public CommandBase MouseClickRecCommand { get; private set; }


        public CommandBase KeyDownCommand { get; private set; }

        public CommandBase KeyUpCommand { get; private set; }

        public CommandBase MouseWheelRealCommand { get; private set; }

        public CommandBase MouseWheelRecCommand { get; private set; }

        public CommandBase MouseUpRealCommand { get; private set; }

        public CommandBase MouseUpRecCommand { get; private set; }

        public CommandBase MouseLeaveCommand { get; set; }

        public CommandBase ShowSubstrateUnitCellsCommand { get; set; }

        public CommandBase HideSubstrateUnitCellsCommand { get; set; }

        public CommandBase ShowSubstrateArrowsCommand { get; set; }

        public CommandBase HideSubstrateArrowsCommand { get; set; }

        public CommandBase ShowSuperlatticeUnitCellsCommand { get; set; }

        public CommandBase HideSuperlatticeUnitCellsCommand { get; set; }

        public CommandBase ShowSuperlatticeArrowsCommand { get; set; }

        public CommandBase HideSuperlatticeArrowsCommand { get; set; }

        public CommandBase UpdateA1sXCommand { get; set; }

        public CommandBase UpdateA1XCommand { get; set; }

        public CommandBase UpdateA1YCommand { get; set; }

        public CommandBase UpdateA2XCommand { get; set; }

        public CommandBase UpdateA2YCommand { get; set; }

        public CommandBase UpdateM1Command { get; set; }

        public CommandBase UpdateM2Command { get; set; }

        public CommandBase UpdateM3Command { get; set; }

        public CommandBase UpdateM4Command { get; set; }

        public CommandBase UpdateA1sLengthCommand { get; set; }

        public CommandBase UpdateA2sLengthCommand { get; set; }

        public CommandBase UpdateA1sAngleCommand { get; set; }

        public CommandBase UpdateA2sAngleCommand { get; set; }

        public CommandBase UpdateAsAngleCommand { get; set; }

        public CommandBase UpdateB1sLengthCommand { get; set; }

        public CommandBase UpdateB2sLengthCommand { get; set; }

        public CommandBase UpdateB1sAngleCommand { get; set; }

        public CommandBase UpdateB2sAngleCommand { get; set; }

        public CommandBase UpdateBsAngleCommand { get; set; }

        public CommandBase UpdateA1LengthCommand { get; set; }

        public CommandBase UpdateA2LengthCommand { get; set; }

        public CommandBase UpdateA1AngleCommand { get; set; }

        public CommandBase UpdateA2AngleCommand { get; set; }

        public CommandBase UpdateAAngleCommand { get; set; }

        public CommandBase UpdateB1LengthCommand { get; set; }

        public CommandBase UpdateB2LengthCommand { get; set; }

        public CommandBase UpdateB1AngleCommand { get; set; }

        public CommandBase UpdateB2AngleCommand { get; set; }

        public CommandBase UpdateBAngleCommand { get; set; }

        public CommandBase LatticeOriginalCommand { get; set; }

        public CommandBase DiffractionOriginalCommand { get; set; }

        public CommandBase BrightDiffractionCommand { get; set; }

        public CommandBase DarkDiffractionCommand { get; set; }

        public CommandBase ColoredDiffractionCommand { get; set; }

        /// <summary>
        /// One export command exists per canvas for each of five formats, SVG, PNG, JPEG, TIFF and
        /// BMP, ten in total.
        /// </summary>
        public CommandBase ExportRealToSVGCommand { get; set; }

        public CommandBase ExportReciprocalToSVGCommand { get; set; }

        public CommandBase ExportRealToPNGCommand { get; set; }

        public CommandBase ExportReciprocalToPNGCommand { get; set; }

        public CommandBase ExportRealToJPEGCommand { get; set; }

        public CommandBase ExportReciprocalToJPEGCommand { get; set; }

        public CommandBase ExportRealToTIFFCommand { get; set; }

        public CommandBase ExportReciprocalToTIFFCommand { get; set; }
        public CommandBase ExportRealToBMPCommand { get; set; }

        public CommandBase ExportReciprocalToBMPCommand { get; set; }

        public CommandBase UndoCommand { get; set; }

        public CommandBase RedoCommand { get; set; }

        public CommandBase OpenCommand { get; set; }

        public CommandBase SaveCommand { get; set; }

        public CommandBase FileDropCommand { get; set; }

        public CommandBase UploadImageCommand { get; set; }

        public CommandBase RemoveImageCommand { get; set; }

        public CommandBase OriginalImageViewCommand { get; set; }

        public CommandBase ImageFlipVerticallyCommand { get; set; }
        public CommandBase ImageFlipHorizontallyCommand { get; set; }

        public CommandBase OriginalScaleBarLatticeCommand { get; set; }

        public CommandBase OriginalScaleBarDiffractionCommand { get; set; }

        public CommandBase MouseRightButtonUpRealCommand { get; set; }
        public CommandBase MouseRightButtonUpRecCommand { get; set; }

        public CommandBase MinimizeCommand { get; set; }

        public CommandBase MaximizeCommand { get; set; }

        public CommandBase CloseCommand { get; set; }

        public CommandBase StateChangedCommand { get; set; }

        public CommandBase ExitApplicationCommand { get; set; }

        public CommandBase ClosedCommand { get; set; }
        public CommandBase HelpAboutCommand { get; set; }
        public CommandBase HowToCiteCommand { get; set; }

        /*******************************  MOVE - REAL  ******************************************/
        private void MouseMoveRealAction(object obj)
        {

            // Arguments of any other type are ignored. The position is taken relative to
            // realCanvas through GetCenteredPosition, and the element under the cursor is kept as
            // HoverElement.
            if (obj is MouseEventArgs mouseArgs)
            {
                MousePosition = mouseArgs.GetCenteredPosition(realCanvas);
                HoverElement = (IInputElement)mouseArgs.Source;

                // With no button held, only the position and hover element are updated. A held
                // middle button pans whatever tool is chosen, and the Select tool does nothing
                // while dragging.
                if (isMouseDown)
                {
                    if (mouseArgs.MiddleButton == MouseButtonState.Pressed)
                    {
                        PanRealMethod();
                    }
                    else
                    {
                        switch (SelectedMenu)
                        {
                            case SelectMenu.Select:
                                break;
                            case SelectMenu.Move:
                                MoveRealMethod();
                                break;
                            case SelectMenu.Zoom:
                                ZoomRealMethod();
                                break;
                            case SelectMenu.Pan:
                                PanRealMethod();
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Both drag targets are checked in turn. A scale bar is a Line or Label, never a lattice
        /// point, so at most one branch acts.
        /// </summary>
        private void MoveRealMethod()
        {
            // The scale bar is identified by its Tag text. The line and its label both move the
            // bar so that its position is the cursor position.
            if (SelectedObject is Line line && line.Tag.ToString() == "Lattice scalebar" ||
                SelectedObject is Label label && label.Tag.ToString() == "Lattice scalebar label")
            {
                ScaleBarLatticeXPos = MousePosition.X;
                ScaleBarLatticeYPos = MousePosition.Y;
                LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel, ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);
            }

            // A superlattice point (RealEllipse) and a substrate point (RealSubstrate) are handled
            // separately. MouseClickRealAction leaves at most one of the two selected.
            if (SelectedObject is RealSubstrate || SelectedObject is RealEllipse)
            {
                if (selectedRealEllipse != null)
                {
                    // Dragging the origin point (0,0) changes nothing.
                    if (SelectedRealEllipse.I == 0 && SelectedRealEllipse.J == 0)
                        return;
                    // UpdateA1, given IsA1Fixed, decides whether this point rewrites A1 or A2. The
                    // other vector is passed in unchanged, so only one lattice vector moves per
                    // drag.
                    bool isA1Selected = SelectedRealEllipse.UpdateA1(IsA1Fixed);
                    if (isA1Selected)
                    {
                        // In commensurate mode the substrate vectors A1s and A2s are also passed
                        // when computing the new vector.
                        if (IsCommensurate)
                            A1 = SelectedRealEllipse.UpdateCommA1Vector(A1s, A2s, A2, MousePosition);
                        else
                            A1 = SelectedRealEllipse.UpdateA1Vector(A2, MousePosition);
                    }
                    else
                    {
                        if (IsCommensurate)
                            A2 = SelectedRealEllipse.UpdateCommA2Vector(A1s, A2s, A1, MousePosition);
                        else
                            A2 = SelectedRealEllipse.UpdateA2Vector(A1, MousePosition);
                    }
                    
                    // Moves the selection rectangle along with the dragged superlattice point.
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, SelectedRealEllipse);

                }
                else
                {
                    if (SelectedRealSubstrate.I == 0 && SelectedRealSubstrate.J == 0)
                        return;

                    // The larger index in magnitude picks the update routine. For example, I=2,
                    // J=1 uses the X-based routine, while I=1, J=1 ties and takes the other
                    // branch. Both branches store their result in A1s.
                    if (Math.Abs(SelectedRealSubstrate.I) > Math.Abs(SelectedRealSubstrate.J))
                    {
                        A1s = SelectedRealSubstrate.UpdateHexagonalA1sVectorX(MousePosition);
                        // A2s is derived from A1s.X alone, which keeps the substrate hexagonal.
                        // For example, A1s.X = 2 gives A2s = (-1, 1.732), the same length at 120
                        // degrees to the x axis.
                        A2s = new Vector(-.5 * A1s.X, Math.Sqrt(3.0) / 2.0 * A1s.X);
                    }
                    else
                    {
                        A1s = SelectedRealSubstrate.UpdateHexagonalA2sVectorY(MousePosition);
                        A2s = new Vector(-.5 * A1s.X, Math.Sqrt(3.0) / 2.0 * A1s.X);
                    }
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, SelectedRealSubstrate);

                }
            }
        }
        /// <summary>
        /// While the right button is held, no zoom rectangle is drawn. The rectangle spans from the
        /// press position MousePreviewPosition to the cursor.
        /// </summary>
        private void ZoomRealMethod()
        {
            if (!IsRightMouseDown)
                RealRectangle.Update(selectRealRectangle, realCanvas, MousePosition, MousePreviewPosition);
        }

        /// <summary>
        /// The X change is added and the Y change is subtracted from the offsets. The offsets are
        /// stored unscaled and multiplied by ScaleReal in the translation. For example, scale 2 and
        /// OffXReal 10 translate by 20.
        /// </summary>
        private void PanRealMethod()
        {
            OffXReal += MousePosition.X - MousePreviewPosition.X;
            OffYReal += (-MousePosition.Y) + MousePreviewPosition.Y;
            realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
            // The matrix is set and the transform reassigned to the canvas on each pan step.
            realCanvas.RenderTransform = realMatrixTransform;

        }
        /// <summary>
        /// Mirrors MoveRealMethod for the reciprocal canvas, using the B vectors. There is no
        /// commensurate branch here.
        /// </summary>
        private void MoveRecMethod()
        {
            if (SelectedObject is Line line && line.Tag.ToString() == "Diffraction scalebar" ||
                SelectedObject is Label label && label.Tag.ToString() == "Diffraction scalebar label")
            {
                ScaleBarDiffractionXPos = MousePosition.X;
                ScaleBarDiffractionYPos = MousePosition.Y;
                DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel, ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);
            }

            if (SelectedObject is ReciprocalSubstrate || SelectedObject is ReciprocalEllipseHex)
            {
                if (SelectedReciprocalEllipse != null)
                {
                    // The reciprocal origin point (0,0) is ignored, as in real space.
                    if (SelectedReciprocalEllipse.I == 0 && SelectedReciprocalEllipse.J == 0)
                        return;
                    // The same IsA1Fixed flag picks between B1 and B2, passing the other vector
                    // through unchanged.
                    if (SelectedReciprocalEllipse.UpdateB1(IsA1Fixed))
                        B1 = SelectedReciprocalEllipse.UpdateB1Vector(B2, MousePosition);
                    else
                        B2 = SelectedReciprocalEllipse.UpdateB2Vector(B1, MousePosition);
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, SelectedReciprocalEllipse);

                }
                else
                {
                    if (SelectedReciprocalSubstrate.I == 0 && SelectedReciprocalSubstrate.J == 0)
                        return;

                    // Both branches write B2s. The larger index in magnitude picks the X-based or
                    // Y-based update, and a tie goes to Y.
                    if (Math.Abs(SelectedReciprocalSubstrate.I) > Math.Abs(SelectedReciprocalSubstrate.J))
                    {
                        B2s = SelectedReciprocalSubstrate.UpdateHexagonalB2sVectorX(MousePosition);
                        // B1s is derived from B2s.Y alone, which keeps the reciprocal substrate
                        // hexagonal. For example, B2s.Y = 2 gives B1s = (1.732, 1).
                        B1s = new Vector(Math.Sqrt(3.0) / 2.0 * B2s.Y, .5 * B2s.Y);
                    }
                    else
                    {
                        B2s = SelectedReciprocalSubstrate.UpdateHexagonalB2sVectorY(MousePosition);
                        B1s = new Vector(Math.Sqrt(3.0) / 2.0 * B2s.Y, .5 * B2s.Y);
                    }
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, SelectedReciprocalSubstrate);

                }
            }


        }
        /// <summary>
        /// Draws the reciprocal zoom rectangle, suppressed while the right button is down.
        /// </summary>
        private void ZoomRecMethod()
        {
            if (!IsRightMouseDown)
                ReciprocalRectangle.Update(selectReciprocalRectangle, reciprocalCanvas, MousePosition, MousePreviewPosition);
        }
        /// <summary>
        /// Same offset rule as PanRealMethod, but on the reciprocal offsets and ScaleRec.
        /// </summary>
        private void PanRecMethod()
        {
            OffXRec += MousePosition.X - MousePreviewPosition.X;
            OffYRec += (-MousePosition.Y) + MousePreviewPosition.Y;
            recMatrixTransform.Matrix = new Matrix(ScaleRec, 0, 0, ScaleRec, OffXRec * ScaleRec, OffYRec * ScaleRec);
            reciprocalCanvas.RenderTransform = recMatrixTransform;
        }
        private void MouseMoveRecAction(object obj)
        {

            // Same flow as the real-space handler, with one extra ShiftImage case, because the
            // diffraction image sits on the reciprocal canvas.
            if (obj is MouseEventArgs mouseArgs)
            {
                MousePosition = mouseArgs.GetCenteredPosition(reciprocalCanvas);

                HoverElement = (IInputElement)mouseArgs.Source;


                if (isMouseDown)
                {
                    if (mouseArgs.MiddleButton == MouseButtonState.Pressed)
                    {
                        PanRecMethod();
                    }
                    else
                    {
                        switch (SelectedMenu)
                        {
                            case SelectMenu.Select:
                                break;
                            case SelectMenu.Move:
                                MoveRecMethod();
                                break;
                            case SelectMenu.Zoom:
                                ZoomRecMethod();
                                break;
                            case SelectMenu.Pan:
                                PanRecMethod();
                                break;
                            // Only the reciprocal handler dispatches to ShiftImageMethod.
                            case SelectMenu.ShiftImage:
                                ShiftImageMethod();
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the clicked object is an Image.
        /// </summary>
        private void ShiftImageMethod()
        {
            if (SelectedObject is System.Windows.Controls.Image)
            {
                // Unlike panning, the offset is the baseline imageXOffPreview plus the whole drag
                // since MousePreviewPosition. Repeated move events therefore do not accumulate. Y
                // is not inverted here.
                ImageXOff = imageXOffPreview + MousePosition.X - MousePreviewPosition.X;
                ImageYOff = imageYOffPreview + MousePosition.Y - MousePreviewPosition.Y;
                // The transform is rebuilt with the new offsets and the current flip flags, which
                // is where flip changes take effect.
                diffImageTransform.Matrix = DiffractionTransform.Matrix(ImageAngle,
                    ImageScaleX,
                    ImageScaleY,
                    ImageXOff,
                    ImageYOff,
                    IsImageFlippedHorizontally,
                    IsImageFlippedVertically);
            }
        }
        /// <summary>
        /// Runs on press. It sets the state that the move handlers read: the mouse-down flag, the
        /// active canvas, the selected lattice point and the selected object.
        /// </summary>
        private void MouseClickRealAction(object obj)
        {

            MouseEventArgs mouseArgs = obj as MouseEventArgs;
            IsMouseDown = true;
            SelectedCanvas = realCanvas;


            // Keeps at most one of the substrate and superlattice selections non-null, so
            // MoveRealMethod can branch on the superlattice point.
            if (mouseArgs.Source is RealSubstrate rs)
            {
                SelectedRealSubstrate = rs;
                SelectedRealEllipse = null;
            }
            else if (mouseArgs.Source is RealEllipse re)
            {
                SelectedRealEllipse = re;
                SelectedRealSubstrate = null;
            }
            else
            {
                SelectedRealSubstrate = null;
                SelectedRealEllipse = null;
            }
            // SelectedObject is the raw event source. The move handlers use it for scale bar and
            // image hits too.
            SelectedObject = mouseArgs.Source;


            // With the Move tool, the pressed cursor appears only for draggable targets, meaning
            // lattice points or the lattice scale bar and its label.
            if (SelectedMenu == SelectMenu.Move)
            {
                if (SelectedObject is RealSubstrate || SelectedObject is RealEllipse)
                {
                    ActualCursor = movePressedCursor;
                }
                else if (SelectedObject is Line line && line.Tag.ToString() == "Lattice scalebar" ||
                    SelectedObject is Label label && label.Tag.ToString() == "Lattice scalebar label")
                {
                    ActualCursor = movePressedCursor;
                }
            }
            if (SelectedMenu == SelectMenu.Pan)
            {
                ActualCursor = panPressedCursor;
            }

            // The middle button overrides any earlier cursor choice, matching the move handler's
            // rule that middle drag always pans.
            if (mouseArgs.MiddleButton == MouseButtonState.Pressed)
            {
                ActualCursor = panPressedCursor;
                IsMiddleMouseDown = true;
            }

            // IsRightMouseDown stops the zoom rectangle from being drawn during the drag.
            if (mouseArgs.RightButton == MouseButtonState.Pressed)
            {
                IsRightMouseDown = true;
            }
        }

        /// <summary>
        /// Reciprocal counterpart of MouseClickRealAction. It selects ReciprocalSubstrate or
        /// ReciprocalEllipseHex points and the diffraction scale bar.
        /// </summary>
        private void MouseClickRecAction(object obj)
        {
            MouseEventArgs mouseArgs = obj as MouseEventArgs;
            IsMouseDown = true;
            SelectedCanvas = reciprocalCanvas;

            // Keeps at most one of the reciprocal substrate and superlattice selections non-null,
            // so MoveRecMethod can branch on the superlattice point.
            if (mouseArgs.Source is ReciprocalSubstrate)
            {
                SelectedReciprocalSubstrate = mouseArgs.Source as ReciprocalSubstrate;
                SelectedReciprocalEllipse = null;
            }

            else if (mouseArgs.Source is ReciprocalEllipseHex)
            {
                SelectedReciprocalEllipse = mouseArgs.Source as ReciprocalEllipseHex;
                SelectedReciprocalSubstrate = null;
            }

            else
            {
                SelectedReciprocalEllipse = null;
                SelectedReciprocalSubstrate = null;
            }

            SelectedObject = mouseArgs.Source;


            // With the Move tool, the pressed cursor appears only for reciprocal lattice points or
            // the diffraction scale bar and its label.
            if (SelectedMenu == SelectMenu.Move)
            {
                if (SelectedObject is ReciprocalSubstrate || SelectedObject is ReciprocalEllipseHex)
                {
                    ActualCursor = movePressedCursor;
                }
                else if (SelectedObject is Line line && line.Tag.ToString() == "Diffraction scalebar" ||
                    SelectedObject is Label label && label.Tag.ToString() == "Diffraction scalebar label")
                {
                    ActualCursor = movePressedCursor;
                }
            }

            if (SelectedMenu == SelectMenu.Pan)
            {
                ActualCursor = panPressedCursor;
            }

            // A held middle button sets the pan cursor regardless of tool and sets
            // IsMiddleMouseDown.
            if (mouseArgs.MiddleButton == MouseButtonState.Pressed)
            {
                ActualCursor = panPressedCursor;
                IsMiddleMouseDown = true;
            }

            if (mouseArgs.RightButton == MouseButtonState.Pressed)
            {
                IsRightMouseDown = true;
            }
        }


    }
}

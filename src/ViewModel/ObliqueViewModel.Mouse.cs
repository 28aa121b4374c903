/*
 * Handles mouse input for two canvases: the real-space lattice canvas (realCanvas) and the
 * reciprocal canvas (reciprocalCanvas), which also holds the diffraction image. A press is handled
 * in two steps. The preview handler records the press position, and on the reciprocal canvas also
 * the image offset. The click handler then sets the selection, the button flags and the cursor.
 * Move handlers dispatch on SelectedMenu to move, zoom-rectangle, pan or image-shift methods, and
 * any middle-button drag pans. The wheel zooms the view with Ctrl held, or otherwise resizes the
 * element under the pointer. Mouse up applies a pending zoom rectangle, clears the flags, restores
 * the cursor and pushes an undo snapshot.
 */
using ProLEED.Model;
using ProLEED.Model.DiffractionImage;
using ProLEED.Model.Rectangles;
using ProLEED.ViewModel.Commands;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ProLEED.ViewModel
{
    partial class ObliqueViewModel : ViewModelBase
    {
        #region commands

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
        #endregion commands

        #region keyboard events
        private void KeyUpAction(object obj)
        {
        }

        private void KeyDownAction(object obj)
        {
        }
        #endregion keyboard events
        
        #region mouse events
        /// <summary>
        /// Real-canvas move handler. It updates the pointer position and the hover target on every
        /// move, even with no button pressed. Editing runs only while IsMouseDown is true;
        /// MouseClickRealAction sets it, and MouseUpRealAction or MouseLeaveAction clears it.
        /// </summary>
        private void MouseMoveRealAction(object obj)
        {
            if (obj is MouseEventArgs e)
            {
                // The position is taken relative to realCanvas. Every drag method below reads it
                // together with MousePreviewPosition, which was recorded at the press.
                MousePosition = e.GetCenteredPosition(realCanvas);

                HoverElement = e.Source as IInputElement;

                if (!IsMouseDown)
                    return;

                // A middle-button drag pans whatever tool is selected. The early return stops the
                // selected tool's own drag action from also running on the same move.
                if (e.MiddleButton == MouseButtonState.Pressed)
                {
                    PanRealMethod();
                    return;
                }

                // The Select tool has no drag action. Move edits vectors or the scalebar, Zoom
                // draws the selection rectangle, and Pan shifts the view. ShiftImage has no case
                // here, so on this canvas a drag does nothing in that mode.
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

        /// <summary>
        /// Works on SelectedObject and on the pair SelectedRealEllipse / SelectedRealSubstrate, all
        /// set at the press by MouseClickRealAction. A scalebar drag is handled first; a lattice
        /// point then changes exactly one of A1, A2, A1s or A2s.
        /// </summary>
        private void MoveRealMethod()
        {
            // move lattice scalebar
            if ((SelectedObject is Line line && line.Tag.ToString() == "Lattice scalebar") ||
                    (SelectedObject is Label label && label.Tag.ToString() == "Lattice scalebar label"))
            {
                // The scalebar anchor follows the pointer directly. Update then redraws the line
                // and its label from all the current scalebar settings, so width, height and font
                // size are kept.
                ScaleBarLatticeXPos = MousePosition.X;
                ScaleBarLatticeYPos = MousePosition.Y;
                LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel, ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);
            }
            // Any object other than a substrate point or superlattice spot ends the method here,
            // including a scalebar that was just moved.
            if (!(SelectedObject is RealSubstrate) && !(SelectedObject is RealEllipse))
            {
                // mouse is not hovering above lattice elements
                return;
            }
            // mouse is hovering above lattice elements and is dragged
            if (selectedRealEllipse != null)
            {
                // The spot with indices (0,0) is skipped, so dragging it changes no vector.
                if (SelectedRealEllipse.I == 0 && SelectedRealEllipse.J == 0)
                    return;
                // UpdateA1, given IsA1Fixed, decides whether this spot drives A1 or A2. The other
                // superlattice vector is passed in unchanged, so only one vector moves per drag.
                if (SelectedRealEllipse.UpdateA1(IsA1Fixed))
                {
                    // In commensurate mode the substrate vectors A1s and A2s are also handed to
                    // the update. Otherwise only the other superlattice vector and the pointer are
                    // used.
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
                // The highlight rectangle is moved to the dragged spot after its vector has
                // changed, so it stays on the spot.
                RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, SelectedRealEllipse);
            }
            // mouse is hovering above substrate unit cell and is dragged
            else
            {
                // As with spots, the substrate point at the origin (0,0) is ignored while
                // dragging.
                if (SelectedRealSubstrate.I == 0 && SelectedRealSubstrate.J == 0)
                    return;
                // The index with the larger magnitude picks the vector: I=2, J=1 updates A1s, and
                // I=1, J=2 updates A2s. Because the comparison is strict, a tie such as I=1, J=-1
                // goes to A2s.
                if (Math.Abs(SelectedRealSubstrate.I) > Math.Abs(SelectedRealSubstrate.J))
                {
                    A1s = SelectedRealSubstrate.UpdateA1sVector(A2s, MousePosition);
                }
                else
                {
                    A2s = SelectedRealSubstrate.UpdateA2sVector(A1s, MousePosition);
                }
                // Keeps the substrate highlight rectangle on the dragged point after A1s or A2s
                // changed.
                RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, SelectedRealSubstrate);
            }
        }


        /// <summary>
        /// Adds the distance between the current pointer and the press position to the pan offsets:
        /// X directly, Y negated. Example: MousePosition (10,5) and MousePreviewPosition (4,2) give
        /// OffXReal += 6 and OffYReal += -3.
        /// </summary>
        private void PanRealMethod()
        {
            OffXReal += (MousePosition.X - MousePreviewPosition.X);
            OffYReal += (-MousePosition.Y + MousePreviewPosition.Y);
            // Uniform scale with a translation of offset times scale; ScaleReal 2 and OffXReal 10
            // give a horizontal translation of 20. The wheel zoom and the zoom rectangle build the
            // same matrix, so the offsets are kept in unscaled units.
            realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
            realCanvas.RenderTransform = realMatrixTransform;
        }

        /// <summary>
        /// While dragging in Zoom mode, the selection rectangle is redrawn between the press point
        /// and the pointer. With the right button held it is not redrawn, and MouseUpRealAction
        /// will not zoom either.
        /// </summary>
        private void ZoomRealMethod()
        {
            // check for rightclick
            if (IsRightMouseDown)
                return;
            RealRectangle.Update(selectRealRectangle, realCanvas, MousePosition, MousePreviewPosition);
        }

        /// <summary>
        /// Reciprocal-canvas version of MoveRealMethod, working on B1, B2, B1s and B2s and the
        /// diffraction scalebar. There is no commensurate branch, so spot drags use only the other
        /// superlattice vector.
        /// </summary>
        private void MoveRecMethod()
        {
            // move diffraction scalebar
            if ((SelectedObject is Line line && line.Tag.ToString() == "Diffraction scalebar") ||
                    (SelectedObject is Label label && label.Tag.ToString() == "Diffraction scalebar label"))
            {
                ScaleBarDiffractionXPos = MousePosition.X;
                ScaleBarDiffractionYPos = MousePosition.Y;
                DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel, ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);
            }
            if (!(SelectedObject is ReciprocalSubstrate) && !(SelectedObject is ReciprocalEllipseSquare))
            {
                // mouse is not hovering above substrate grid or spot
                return;
            }
            // MouseClickRecAction sets the spot and substrate selections so that at most one is
            // set. Once SelectedObject is a ReciprocalSubstrate, this null check therefore sends
            // the drag to the substrate branch.
            if (SelectedReciprocalEllipse != null)
            {// mouse is hovering above superlattice spot and is dragged
                if (SelectedReciprocalEllipse.I == 0 && SelectedReciprocalEllipse.J == 0)
                    return;
                // Uses the same IsA1Fixed flag as the real canvas to choose between B1 and B2 for
                // the dragged spot.
                if (SelectedReciprocalEllipse.UpdateB1(IsA1Fixed))
                {
                    B1 = SelectedReciprocalEllipse.UpdateB1Vector(B2, MousePosition);
                }
                else
                {
                    B2 = SelectedReciprocalEllipse.UpdateB2Vector(B1, MousePosition);
                }
                ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, SelectedReciprocalEllipse);
            }
            else
            {// mouse is hovering above substrate grid and is dragged
                if (SelectedReciprocalSubstrate.I == 0 && SelectedReciprocalSubstrate.J == 0)
                    return;
                // Same index rule as on the real canvas: a larger |I| moves B1s, otherwise B2s,
                // and ties go to B2s.
                if (Math.Abs(SelectedReciprocalSubstrate.I) > Math.Abs(SelectedReciprocalSubstrate.J))
                {
                    B1s = SelectedReciprocalSubstrate.UpdateB1sVector(B2s, MousePosition);
                }
                else
                {
                    B2s = SelectedReciprocalSubstrate.UpdateB2sVector(B1s, MousePosition);
                }
                ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, SelectedReciprocalSubstrate);
            }
        }

        /// <summary>
        /// Same rule as ZoomRealMethod: holding the right button suppresses drawing the selection
        /// rectangle.
        /// </summary>
        private void ZoomRecMethod()
        {
            // check for rightclick
            if (IsRightMouseDown)
                return;
            ReciprocalRectangle.Update(selectReciprocalRectangle, reciprocalCanvas, MousePosition, MousePreviewPosition);
        }

        /// <summary>
        /// Same pan arithmetic as PanRealMethod, using ScaleRec, OffXRec and OffYRec, with the Y
        /// displacement negated.
        /// </summary>
        private void PanRecMethod()
        {
            OffXRec += (MousePosition.X - MousePreviewPosition.X);
            OffYRec += (-MousePosition.Y + MousePreviewPosition.Y);
            recMatrixTransform.Matrix = new Matrix(ScaleRec, 0, 0, ScaleRec, OffXRec * ScaleRec, OffYRec * ScaleRec);
            reciprocalCanvas.RenderTransform = recMatrixTransform;
        }

        /// <summary>
        /// Reciprocal-canvas move handler. It follows the same flow as MouseMoveRealAction, and
        /// ShiftImage is an extra drag mode here.
        /// </summary>
        private void MouseMoveRecAction(object obj)
        {
            if (obj is MouseEventArgs e)
            {
                MousePosition = e.GetCenteredPosition(reciprocalCanvas);

                HoverElement = e.Source as IInputElement;

                if (!IsMouseDown)
                    return;

                if (e.MiddleButton == MouseButtonState.Pressed)
                {
                    PanRecMethod();
                    return;
                }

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
                    case SelectMenu.ShiftImage:
                        ShiftImageMethod();
                        break;
                }
            }
        }

        /// <summary>
        /// Moves the diffraction image only when the press was on an Image. The new offset is the
        /// offset at the press plus the pointer displacement; for example, imageXOffPreview 5 and a
        /// pointer moved from x=10 to x=13 give ImageXOff 8. Because each move recomputes from the
        /// press snapshot, the values do not build up, and unlike panning, Y is not negated.
        /// </summary>
        private void ShiftImageMethod()
        {
            if (!(SelectedObject is Image))
                return;
            ImageXOff = imageXOffPreview + MousePosition.X - MousePreviewPosition.X;
            ImageYOff = imageYOffPreview + MousePosition.Y - MousePreviewPosition.Y;
            // The whole image transform is rebuilt from the angle, both scales, both offsets and
            // both flip flags, so the other settings are kept while shifting.
            diffImageTransform.Matrix = DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);
        }

        /// <summary>
        /// Press on the real canvas. It marks a drag as active, records which canvas and element
        /// were hit, and picks the cursor.
        /// </summary>
        private void MouseClickRealAction(object obj)
        {
            var e = obj as MouseEventArgs;
            IsMouseDown = true;

            SelectedCanvas = realCanvas;

            // At most one of SelectedRealSubstrate and SelectedRealEllipse is set, and both are
            // cleared when neither was hit. MoveRealMethod relies on this to choose its branch.
            if (e.Source is RealSubstrate realSubstrate)
            {
                SelectedRealSubstrate = realSubstrate;
                SelectedRealEllipse = null;
            }
            else if (e.Source is RealEllipse realEllipse)
            {
                SelectedRealEllipse = realEllipse;
                SelectedRealSubstrate = null;
            }
            else
            {
                SelectedRealSubstrate = null;
                SelectedRealEllipse = null;
            }

            // SelectedObject is whichever element raised the event, including scalebar lines,
            // labels, arrows and grid lines. The wheel handler later uses it to decide what to
            // resize.
            SelectedObject = e.Source; 



            // The pressed move cursor is shown only over elements that MoveRealMethod can drag.
            if (SelectedMenu == SelectMenu.Move)
            {
                // 3 conditions for both A1 and A2 vector selection
                if (SelectedObject is RealSubstrate || SelectedObject is RealEllipse ||
                    (SelectedObject is Line line && line.Tag.ToString() == "Lattice scalebar") ||
                    (SelectedObject is Label label && label.Tag.ToString() == "Lattice scalebar label"))
                {
                    ActualCursor = movePressedCursor;
                }
            }
            if (SelectedMenu == SelectMenu.Pan)
                ActualCursor = panPressedCursor;

            // A middle press overrides any cursor chosen above with the pan cursor. Its flag also
            // stops MouseUpRealAction from applying a zoom rectangle.
            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                ActualCursor = panPressedCursor;
                IsMiddleMouseDown = true;
            }
            // The right-button flag stops the zoom rectangle from being drawn while dragging and
            // from being applied on release.
            if (e.RightButton == MouseButtonState.Pressed)
            {
                IsRightMouseDown = true;
            }
        }

        /// <summary>
        /// Press on the reciprocal canvas, with the same rules as MouseClickRealAction but for
        /// reciprocal substrate points, spots and the diffraction scalebar.
        /// </summary>
        private void MouseClickRecAction(object obj)
        {
            var e = obj as MouseEventArgs;
            IsMouseDown = true;

            SelectedCanvas = reciprocalCanvas;
            if (e.Source is ReciprocalSubstrate recSubstrate)
            {
                SelectedReciprocalSubstrate = recSubstrate;
                SelectedReciprocalEllipse = null;
            }
            else if (e.Source is ReciprocalEllipseSquare recEllipse)
            {
                SelectedReciprocalEllipse = recEllipse;
                SelectedReciprocalSubstrate = null;
            }
            else
            {
                SelectedReciprocalEllipse = null;
                SelectedReciprocalSubstrate = null;
            }
            SelectedObject = e.Source;

            if (SelectedMenu == SelectMenu.Move)
            {
                // 3 conditions for both B1 and B2 vector selection
                if (SelectedObject is ReciprocalSubstrate || SelectedObject is ReciprocalEllipseSquare ||
                    (SelectedObject is Line line && line.Tag.ToString() == "Diffraction scalebar") ||
                    (SelectedObject is Label label && label.Tag.ToString() == "Diffraction scalebar label"))
                {
                    ActualCursor = movePressedCursor;
                }
            }
            if (SelectedMenu == SelectMenu.Pan)
                ActualCursor = panPressedCursor;

            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                ActualCursor = panPressedCursor;
                IsMiddleMouseDown = true;
            }
            if (e.RightButton == MouseButtonState.Pressed)
            {
                IsRightMouseDown = true;
            }
        }

        /// <summary>
        /// Wheel on the real canvas. With left Ctrl held it zooms the view; otherwise it resizes
        /// the element last pressed, which is SelectedObject.
        /// </summary>
        private void MouseWheelRealAction(object obj)
        {
            var e = obj as MouseWheelEventArgs;
           
            if (e != null)
            {
                // Only the left Ctrl key is checked; right Ctrl falls through to resizing.
                if (Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    if (e.Delta > 0)
                    {
                        // The zoom changes in steps of 0.5 at each wheel event, not in proportion
                        // to Delta; one notch up from 1.0 gives 1.5.
                        ScaleReal += 0.5;
                        realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
                        realCanvas.RenderTransform = realMatrixTransform;
                    }
                    else
                    {
                        // Scale is reduced only while above 0.5. Starting from 1.0, one notch
                        // gives 0.5 and further notches do nothing, so the scale never reaches
                        // zero or below.
                        if (ScaleReal > 0.5)
                        {
                            ScaleReal -= 0.5;
                            realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
                            realCanvas.RenderTransform = realMatrixTransform;
                        }
                    }
                }
                else
                {
                    // Sizes grow by a factor of 1.1 and fonts by 1.05 per notch, and the other
                    // direction divides by the same factor. One notch up and one down therefore
                    // return to the original value, give or take rounding.
                    if (e.Delta > 0)
                    {
                        switch (SelectedObject)
                        {
                            case RealSubstrate _:
                                RealSubstrateWidth *= 1.1;
                                break;
                            case RealEllipse _:
                                RealSuperlatticeWidth *= 1.1;
                                break;
                            // Line tags are compared in full. A line whose tag matches none of the
                            // three is left unchanged.
                            case Line line:
                                if (line.Tag.ToString() == "Lattice scalebar")
                                {
                                    ScaleBarLatticeHeight *= 1.1;
                                }
                                else if (line.Tag.ToString() == "Substrate grid")
                                {
                                    GridSubstrateThickness *= 1.1;
                                }
                                else if (line.Tag.ToString() == "Superlattice grid")
                                {
                                    GridSuperlatticeThickness *= 1.1;
                                }
                                break;
                            // Label tags are matched in full for the scalebar. Otherwise only the
                            // first space-separated word of the tag is checked, so any "Substrate
                            // ..." or "Superlattice ..." label changes its group's arrow font.
                            case Label label:
                                if (label.Tag.ToString() == "Lattice scalebar label")
                                {
                                    this.ScaleBarLatticeFontSize *= 1.05;
                                }
                                else if (label.Tag.ToString().Split(' ')[0] == "Substrate")
                                {
                                    ArrowRealSubstrateFontSize *= 1.05;
                                }
                                else if (label.Tag.ToString().Split(' ')[0] == "Superlattice")
                                {
                                    ArrowRealSuperlatticeFontSize *= 1.05;
                                }
                                break;
                            // Every substrate arrow changes A1sArrowThickness and every
                            // superlattice arrow changes A1ArrowThickness, chosen by the first
                            // word of the tag.
                            case Polyline polyline:
                                if (polyline.Tag.ToString().Split(' ')[0] == "Substrate")
                                {
                                    A1sArrowThickness *= 1.1;
                                }
                                else if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice")
                                {
                                    A1ArrowThickness *= 1.1;
                                }
                                break;
                        }
                    }
                    else
                    {
                        switch (SelectedObject)
                        {
                            case RealSubstrate _:
                                RealSubstrateWidth /= 1.1;
                                break;
                            case RealEllipse _:
                                RealSuperlatticeWidth /= 1.1;
                                break;
                             case Line line:
                                if (line.Tag.ToString() == "Lattice scalebar")
                                {
                                    ScaleBarLatticeHeight /= 1.1;
                                }
                                else if (line.Tag.ToString() == "Substrate grid")
                                {
                                    GridSubstrateThickness /= 1.1;
                                }
                                else if (line.Tag.ToString() == "Superlattice grid")
                                {
                                    GridSuperlatticeThickness /= 1.1;
                                }
                                break;
                            case Label label:
                                if (label.Tag.ToString() == "Lattice scalebar label")
                                {
                                    this.ScaleBarLatticeFontSize /= 1.05;
                                }
                                else if (label.Tag.ToString().Split(' ')[0] == "Substrate")
                                {
                                    ArrowRealSubstrateFontSize /= 1.05;
                                }
                                else if(label.Tag.ToString().Split(' ')[0] == "Superlattice")
                                {
                                    ArrowRealSuperlatticeFontSize /= 1.05;
                                }
                                break;
                            case Polyline polyline:
                                if (polyline.Tag.ToString().Split(' ')[0] == "Substrate")
                                {
                                    A1sArrowThickness /= 1.1;
                                }
                                else if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice")
                                {
                                    A1ArrowThickness /= 1.1;
                                }
                                break;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Wheel on the reciprocal canvas. It follows the same Ctrl zoom and resize rules as
        /// MouseWheelRealAction, with ScaleRec and the reciprocal element sizes.
        /// </summary>
        private void MouseWheelRecAction(object obj)
        {
            var e = obj as MouseWheelEventArgs;
            if (e != null)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    if (e.Delta > 0)
                    {
                        ScaleRec += 0.5;
                        recMatrixTransform.Matrix = new Matrix(ScaleRec, 0, 0, ScaleRec, OffXRec * ScaleRec, OffYRec * ScaleRec);
                        reciprocalCanvas.RenderTransform = recMatrixTransform;
                    }
                    else
                    {
                        if (ScaleRec > 0.5)
                        {
                            ScaleRec -= 0.5;
                            recMatrixTransform.Matrix = new Matrix(ScaleRec, 0, 0, ScaleRec, OffXRec * ScaleRec, OffYRec * ScaleRec);
                            reciprocalCanvas.RenderTransform = recMatrixTransform;
                        }
                    }
                }
                else
                {
                    if (e.Delta > 0)
                    {
                        switch (SelectedObject)
                        {
                            case ReciprocalSubstrate _:
                                ReciprocalSubstrateWidth *= 1.1;
                                break;
                            case ReciprocalEllipseSquare _:
                                ReciprocalSuperlatticeWidth *= 1.1;
                                break;  
                            // Here any Line changes the diffraction scalebar height, and its tag
                            // is not checked.
                            case Line _:
                                ScaleBarDiffractionHeight *= 1.1;
                                break;  
                            case Label label:
                                if (label.Tag.ToString() == "Diffraction scalebar label")
                                {
                                    this.ScaleBarDiffractionFontSize *= 1.05;
                                }
                                else if (label.Tag.ToString().Split(' ')[0] == "Substrate"){
                                    ArrowRecSubstrateFontSize *= 1.05;
                                }
                                else if (label.Tag.ToString().Split(' ')[0] == "Superlattice")
                                {
                                    ArrowRecSuperlatticeFontSize *= 1.05;
                                }
                                break;  
                            // Superlattice arrows are told apart by the last character of the tag,
                            // A to D, and each letter has its own thickness. A superlattice tag
                            // ending in any other character leaves all four unchanged.
                            case Polyline polyline:
                                if (polyline.Tag.ToString().Split(' ')[0] == "Substrate")
                                {
                                    B1sArrowThickness *= 1.1;
                                }
                                else if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'A')
                                {
                                    B1ArrowThicknessA *= 1.1;
                                }
                                else if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'B')
                                {
                                    B1ArrowThicknessB *= 1.1;
                                }
                                else if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'C')
                                {
                                    B1ArrowThicknessC *= 1.1;
                                }
                                else if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'D')
                                {
                                    B1ArrowThicknessD *= 1.1;
                                }
                                break;
                            // The diffraction image gets larger or smaller by a factor of 1.1 per
                            // notch through ImageWidth.
                            case Image _:
                               ImageWidth *= 1.1;
                                break;
                        }
                    }
                    else
                    {
                        switch (SelectedObject)
                        {
                            case ReciprocalSubstrate _:
                                ReciprocalSubstrateWidth /= 1.1;
                                break;
                            case ReciprocalEllipseSquare _:
                                ReciprocalSuperlatticeWidth /= 1.1;
                                break;
                            case Line _:
                                ScaleBarDiffractionHeight /= 1.1;
                                break;
                            case Label label:
                                if (label.Tag.ToString() == "Diffraction scalebar label")
                                {
                                    this.ScaleBarDiffractionFontSize /= 1.05;
                                }
                                else if (label.Tag.ToString().Split(' ')[0] == "Substrate")
                                {
                                    ArrowRecSubstrateFontSize /= 1.05;
                                }
                                else if (label.Tag.ToString().Split(' ')[0] == "Superlattice")
                                {
                                    ArrowRecSuperlatticeFontSize /= 1.05;
                                }
                                break;
                            case Polyline polyline:
                                if (polyline.Tag.ToString().Split(' ')[0] == "Substrate")
                                {
                                    B1sArrowThickness /= 1.1;
                                }
                                else if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'A')
                                {
                                    B1ArrowThicknessA /= 1.1;
                                }
                                else if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'B')
                                {
                                    B1ArrowThicknessB /= 1.1;
                                }
                                else if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'C')
                                {
                                    B1ArrowThicknessC /= 1.1;
                                }
                                else if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'D')
                                {
                                    B1ArrowThicknessD /= 1.1;
                                }
                                break;
                            case Image _:
                                ImageWidth /= 1.1;
                                break;
                        }
                    }
                }
 
            }
        }

        /// <summary>
        /// Release on the real canvas. It ends the drag started by MouseClickRealAction.
        /// </summary>
        private void MouseUpRealAction(object obj)
        {
            // The zoom rectangle is applied only after a plain drag in Zoom mode: no middle or
            // right button, and the rectangle still visible. RealRectangle.Zoom returns the new
            // scale and offsets, which are then used to rebuild the matrix.
            if(SelectedMenu == SelectMenu.Zoom && !IsMiddleMouseDown && !IsRightMouseDown && selectRealRectangle.Visibility == Visibility.Visible)
            {
                (ScaleReal, OffXReal, OffYReal) = RealRectangle.Zoom(selectRealRectangle, realCanvas, MousePosition, MousePreviewPosition, ScaleReal, OffXReal, OffYReal);

                realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
                realCanvas.RenderTransform = realMatrixTransform;
            }
            // All button flags are cleared on each release, so the next move event does no editing
            // until a new press.
            IsMouseDown = false;
            IsMiddleMouseDown = false;
            IsRightMouseDown = false;
            // Assigning HoverElement to itself runs any setter logic again now that the button
            // flags are cleared.
            HoverElement = HoverElement;
            if (SelectedMenu == SelectMenu.Move)
                ActualCursor = moveHoverCursor;
            if (SelectedMenu == SelectMenu.Pan)
                ActualCursor = panHoverCursor;
            if (SelectedMenu == SelectMenu.Zoom)
                ActualCursor = zoomCursor;

            // An undo snapshot of the four real-space vectors is pushed on every release,
            // including after pans and zooms. Insert is called on the top entry and returns the
            // value stored in UndoCount.
            UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
        }

        private void MouseUpRecAction(object obj)
        {
            // Same zoom-rectangle condition as MouseUpRealAction, using the reciprocal rectangle,
            // canvas, scale and offsets.
            if (SelectedMenu == SelectMenu.Zoom && !IsMiddleMouseDown && !IsRightMouseDown && selectReciprocalRectangle.Visibility == Visibility.Visible)
            {
                (ScaleRec, OffXRec, OffYRec) = ReciprocalRectangle.Zoom(selectReciprocalRectangle, reciprocalCanvas, MousePosition, MousePreviewPosition, ScaleRec, OffXRec, OffYRec);

                recMatrixTransform.Matrix = new Matrix(ScaleRec, 0, 0, ScaleRec, OffXRec * ScaleRec, OffYRec * ScaleRec);
                reciprocalCanvas.RenderTransform = recMatrixTransform;
            }
            IsMouseDown = false;
            IsMiddleMouseDown = false;
            IsRightMouseDown = false;
            HoverElement = HoverElement;
            if (SelectedMenu == SelectMenu.Move)
                ActualCursor = moveHoverCursor;
            if (SelectedMenu == SelectMenu.Pan)
                ActualCursor = panHoverCursor;
            if (SelectedMenu == SelectMenu.Zoom)
                ActualCursor = zoomCursor;

            // On the reciprocal canvas too, the snapshot holds the real-space vectors A1s, A2s, A1
            // and A2; B1, B2, B1s and B2s are not part of it.
            UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
        }

        /// <summary>
        /// Used for both canvases. Leaving ends any drag, so later moves do no editing. In Zoom
        /// mode both selection rectangles are hidden, and since MouseUp requires a visible
        /// rectangle, a half-drawn zoom is then never applied. No undo snapshot is taken here.
        /// </summary>
        private void MouseLeaveAction(object obj)
        {
            if(IsMouseDown)
            {
                IsMouseDown = false;
                IsMiddleMouseDown = false;
                IsRightMouseDown = false;
            }
            if (SelectedMenu == SelectMenu.Zoom)
            {
                selectRealRectangle.Visibility = Visibility.Collapsed;
                selectReciprocalRectangle.Visibility = Visibility.Collapsed;
            }
            if (SelectedMenu == SelectMenu.Move)
                ActualCursor = moveHoverCursor;
            if (SelectedMenu == SelectMenu.Pan)
                ActualCursor = panHoverCursor;
            if (SelectedMenu == SelectMenu.Zoom)
                ActualCursor = zoomCursor;
        }


        /// <summary>
        /// Records the press point on the real canvas. Pan, the zoom rectangle and the zoom on
        /// release all measure from it.
        /// </summary>
        private void MousePreviewClickRealAction(object obj)
        {
            if (obj is MouseEventArgs e)
            {
                MousePreviewPosition = e.GetCenteredPosition(realCanvas);
            }
        }

        /// <summary>
        /// Besides the press point, this copies the current image offsets into imageXOffPreview and
        /// imageYOffPreview. ShiftImageMethod then computes each new offset from the state at the
        /// press.
        /// </summary>
        private void MousePreviewClickRecAction(object obj)
        {
            if (obj is MouseEventArgs e)
            {
                MousePreviewPosition = e.GetCenteredPosition(reciprocalCanvas);
                imageXOffPreview = imageXOff;
                imageYOffPreview = imageYOff;
            }
        }

        #endregion mouse events

    }
}

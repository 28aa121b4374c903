using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Linq;

using ProLEED.Model;
using ProLEED.Model.Rectangles;

using ProLEED.ViewModel.Commands;

namespace ProLEED.ViewModel
{
    internal partial class SquareViewModel : ViewModelBase
    {
        #region Commands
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
        #endregion

        #region Methods

        #region Key Down & Up events
        /// <summary>
        /// Method to register Key Up actions
        /// </summary>
        /// <param name="obj">Should be a KeyEventsArgs value</param>
        private void KeyUpAction(object obj) { }

        /// <summary>
        /// Method to register Key Down actions
        /// </summary>
        /// <param name="obj">Should be a KeyEventsArgs value</param>
        private void KeyDownAction(object obj) { }
        #endregion

        #region Mouse events
        /// <summary>
        /// Method to register Mouse Move actions for the real Canvas
        /// </summary>
        /// <param name="obj">Should be a MouseEventsArgs value</param>
        private void MouseMoveRealAction(object obj)
        {
            MouseEventArgs mouseEventArgs = obj as MouseEventArgs;

            // Other payload types are ignored, so the handler tolerates arguments that are not
            // mouse events.
            if (mouseEventArgs != null)
            {
                // Updates the current mouse position, so it can be used by all methods
                MousePosition = mouseEventArgs.GetCenteredPosition(realCanvas);

                // Registers which element is below the mouse
                HoverElement = (IInputElement)mouseEventArgs.Source;

                // Keeps moving while the left/middle mouse button is clicked
                if (isMouseDown)
                {
                    // Pan if the middle mouse button is clicked
                    if (mouseEventArgs.MiddleButton == MouseButtonState.Pressed)
                    {
                        // A middle-button drag pans whatever tool is selected.
                        PanRealMethod();
                    }
                    else // Executes the function from the right menu
                    {
                        // The Select tool does nothing on a drag.
                        switch (SelectedMenu)
                        {
                            case (SelectMenu.Select):
                                break;
                            case (SelectMenu.Move):
                                MoveRealMethod();
                                break;
                            case (SelectMenu.Zoom):
                                ZoomRealMethod();
                                break;
                            case (SelectMenu.Pan):
                                PanRealMethod();
                                break;
                        }
                    }
                }
            }
        }

        ///<summary>
        /// Method to Move elements
        ///</summary>

        private void MoveRealMethod()
        {
            // Move the scale bar
            if (((SelectedObject is Line line) && (line.Tag.ToString() == "Lattice scalebar")) ||
                ((SelectedObject is Label label) && (label.Tag.ToString() == "Lattice scalebar label")))
            {
                ScaleBarLatticeXPos = MousePosition.X;
                ScaleBarLatticeYPos = MousePosition.Y;
                LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel, ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);
            }

            // Move the unit cell (substrate and superlattice ellipses)
            if ((SelectedObject is RealSubstrate) || (SelectedObject is RealEllipse))
            {
                // When clicking on the superlattice, move it and move the substrate automatically
                if (selectedRealEllipse != null)
                {
                    // The origin point (0, 0) cannot define a lattice vector. Dragging it returns
                    // before any vector or the selection rectangle is updated.
                    if ((SelectedRealEllipse.I == 0) && (SelectedRealEllipse.J == 0)) return;

                    // UpdateA1 decides from IsA1Fixed whether this drag recalculates A1 or A2. The
                    // other vector is passed in as the fixed partner.
                    if (SelectedRealEllipse.UpdateA1(IsA1Fixed))
                    {
                        if (IsCommensurate)
                        {
                            // In commensurate mode, the substrate vectors A1s and A2s also go into
                            // the calculation of A1.
                            A1 = SelectedRealEllipse.UpdateCommA1Vector(A1s, A2s, A2, MousePosition);
                        }
                        else
                        {
                            A1 = SelectedRealEllipse.UpdateA1Vector(A2, MousePosition);
                        }
                    }
                    else
                    {
                        if (IsCommensurate)
                        {
                            // In commensurate mode, the new A2 is computed from the substrate
                            // vectors, with A1 held.
                            A2 = SelectedRealEllipse.UpdateCommA2Vector(A1s, A2s, A1, MousePosition);
                        }
                        else
                        {
                            A2 = SelectedRealEllipse.UpdateA2Vector(A1, MousePosition);
                        }
                    }
                    // The selection rectangle is redrawn only after A1 or A2 has been assigned, so
                    // it reflects the new vector.
                    realSelectedRectangle.UpdateSuperlattice(SelectedRealEllipse);
                }
                // When clicking on the substrate, move it
                else
                {
                    // Dragging the substrate origin is ignored for the same reason, so
                    // UpdateSubstrate is not called.
                    if ((SelectedRealSubstrate.I == 0) && (SelectedRealSubstrate.J == 0)) return;

                    // The index with the larger magnitude decides which substrate vector the drag
                    // recalculates. When |I| equals |J|, A2s is recalculated.
                    if(Math.Abs(SelectedRealSubstrate.I) > Math.Abs(SelectedRealSubstrate.J))
                    {
                        A1s = SelectedRealSubstrate.UpdateSquareA1sVector(A2s, MousePosition);
                        // A square substrate keeps both vectors the same length by swapping the
                        // components of the dragged one. For example, A1s (3, 1) gives A2s (1, 3).
                        A2s = new Vector(A1s.Y, A1s.X);
                    }
                    else
                    {
                        A2s = SelectedRealSubstrate.UpdateSquareA2sVector(A1s, MousePosition);
                        // This is the mirror case of the swap above. A2s (2, 5) gives A1s (5, 2).
                        A1s = new Vector(A2s.Y, A2s.X);
                    }

                    realSelectedRectangle.UpdateSubstrate(SelectedRealSubstrate);
                }
            }
        }

        /// <summary>
        /// Method for Pan for the real Canvas
        /// </summary>
        private void PanRealMethod()
        {
            // Move elements for specified offset
            OffXReal += MousePosition.X - MousePreviewPosition.X;
            // The vertical difference is taken with the opposite sign to the horizontal one. For
            // example, a move from (10, 20) to (15, 30) adds 5 to OffXReal and -10 to OffYReal.
            OffYReal += -MousePosition.Y + MousePreviewPosition.Y;

            // Apply transformations
            realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
            realCanvas.RenderTransform = realMatrixTransform;
        }

        /// <summary>
        /// Method for Zoom tool for the real Canvas
        /// </summary>
        private void ZoomRealMethod()
        {
            // Zoom has no effect if the right mouse button is held
            if (IsRightMouseDown) return;

            // The zoom rectangle spans from the press position to the current position, and it is
            // redrawn on every move.
            selectRealRectangle.Update(realCanvas, MousePosition, MousePreviewPosition);
        }

        /// <summary>
        /// Method to register Mouse Move actions for the reciprocal Canvas
        /// </summary>
        /// <param name="obj">Should be a MouseEventsArgs value</param>
        private void MouseMoveRecAction(object obj)
        {
            MouseEventArgs mouseEventArgs = obj as MouseEventArgs;

            if (mouseEventArgs != null)
            {
                // Updates the current mouse position, so it can be used by all methods
                MousePosition = mouseEventArgs.GetCenteredPosition(reciprocalCanvas);

                // Registers which element is below the mouse
                HoverElement = (IInputElement)mouseEventArgs.Source;

                // Keeps moving while the left mouse button is clicked
                if (isMouseDown)
                {
                    // Pan if the middle mouse button is clicked
                    if (mouseEventArgs.MiddleButton == MouseButtonState.Pressed)
                    {
                        PanRecMethod();
                    }
                    else // Executes the function from the right menu
                    {
                        switch (SelectedMenu)
                        {
                            case (SelectMenu.Select):
                                break;
                            case (SelectMenu.Move):
                                MoveRecMethod();
                                break;
                            case (SelectMenu.Zoom):
                                ZoomRecMethod();
                                break;
                            case (SelectMenu.Pan):
                                PanRecMethod();
                                break;
                            // The ShiftImage tool exists only on the reciprocal canvas, where the
                            // diffraction image is.
                            case (SelectMenu.ShiftImage):
                                ShiftImageMethod();
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to Move elements
        /// </summary>
        private void MoveRecMethod()
        {
            // Move the scale bar
            if (((SelectedObject is Line line) && (line.Tag.ToString() == "Diffraction scalebar")) ||
                ((SelectedObject is Label label) && (label.Tag.ToString() == "Diffraction scalebar label")))
            {
                ScaleBarDiffractionXPos = MousePosition.X;
                ScaleBarDiffractionYPos = MousePosition.Y;
                DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel, ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);
            }

            // Move the diffraction (substrate and superlattice ellipses)
            if ((SelectedObject is ReciprocalSubstrate) || (SelectedObject is ReciprocalEllipseSquare))
            {
                // When clicking on the superlattice, move it and move the substrate automatically
                if (SelectedReciprocalEllipse != null)
                {
                    // Dragging the reciprocal origin leaves B1 and B2 unchanged.
                    if ((SelectedReciprocalEllipse.I == 0) && (SelectedReciprocalEllipse.J == 0)) return;

                    // UpdateB1 uses the same IsA1Fixed flag as real space to choose between B1 and
                    // B2.
                    if (SelectedReciprocalEllipse.UpdateB1(IsA1Fixed))
                    {
                        B1 = SelectedReciprocalEllipse.UpdateB1Vector(B2, MousePosition);
                    }
                    else
                    {
                        B2 = SelectedReciprocalEllipse.UpdateB2Vector(B1, MousePosition);
                    }
                    reciprocalSelectedRectangleSquare.UpdateSuperlattice(SelectedReciprocalEllipse);
                }
                // When clicking on the substrate, move it
                else
                {
                    // Dragging the reciprocal substrate origin is ignored.
                    if ((SelectedReciprocalSubstrate.I == 0) && (SelectedReciprocalSubstrate.J == 0)) return;

                    // As on the real canvas, the larger index magnitude picks the recalculated
                    // vector, and a tie goes to B2s.
                    if (Math.Abs(SelectedReciprocalSubstrate.I) > Math.Abs(SelectedReciprocalSubstrate.J))
                    {
                        B1s = SelectedReciprocalSubstrate.UpdateSquareB1sVector(B2s, MousePosition);
                        // The swap keeps the reciprocal substrate square. B1s (4, 0) gives B2s (0,
                        // 4).
                        B2s = new Vector(B1s.Y, B1s.X);
                    }
                    else
                    {
                        B2s = SelectedReciprocalSubstrate.UpdateSquareB2sVector(B1s, MousePosition);
                        B1s = new Vector(B2s.Y, B2s.X);
                    }

                    reciprocalSelectedRectangleSquare.UpdateSubstrate(SelectedReciprocalSubstrate);
                }
            }
        }


        /// <summary>
        /// Method for Zoom tool for the reciprocal Canvas
        /// </summary>
        private void ZoomRecMethod()
        {
            // Zoom has no effect if the right mouse button is held
            if (IsRightMouseDown) return;

            selectReciprocalRectangle.Update(reciprocalCanvas, MousePosition, MousePreviewPosition);
        }


        /// <summary>
        /// Method for Pan for the reciprocal Canvas
        /// </summary>
        private void PanRecMethod()
        {
            // Move elements for specified offset
            OffXRec += MousePosition.X - MousePreviewPosition.X;
            // The sign convention matches PanRealMethod: the horizontal difference is added and
            // the vertical difference is subtracted.
            OffYRec += -MousePosition.Y + MousePreviewPosition.Y;

            // Apply transformations
            recMatrixTransform.Matrix = new Matrix(ScaleRec, 0, 0, ScaleRec, OffXRec * ScaleRec, OffYRec * ScaleRec);
            reciprocalCanvas.RenderTransform = recMatrixTransform;
        }

        /// <summary>
        /// Method to shift the diffraction image
        /// </summary>
        private void ShiftImageMethod()
        {
            // Only an Image selection is shifted, and other selections are ignored in this tool.
            if (SelectedObject is Image)
            {
                // The image offset is measured from the offset saved in imageXOffPreview plus the
                // drag distance since the press. Repeated move events therefore do not compound.
                // Starting at 10 and dragging 7 gives 17 on every event at that point.
                ImageXOff = imageXOffPreview + MousePosition.X - MousePreviewPosition.X;
                ImageYOff = imageYOffPreview + MousePosition.Y - MousePreviewPosition.Y;

                // Apply transformations
                diffImageTransform.Matrix = DiffractionImage.DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);
            }
        }

        /// <summary>
        /// Method to register Mouse Left Button Down actions for the real Canvas
        /// </summary>
        /// <param name="obj">Should be a MouseEventsArgs value</param>
        private void MouseClickRealAction(object obj)
        {
            MouseEventArgs mouseEventArgs = obj as MouseEventArgs;

            // Keeps track whether the left, middle, or right mouse button is held
            IsMouseDown = true;
            // SelectedCanvas records which of the two canvases received the press.
            SelectedCanvas = realCanvas;

            // Registers which element to move
            if (mouseEventArgs.Source is RealSubstrate realSubstrate) // Case of substrate
            {
                SelectedRealSubstrate = realSubstrate;
                // MoveRealMethod picks the substrate branch only when the ellipse selection is
                // null, so it is cleared here.
                SelectedRealEllipse = null; // To update the substrate without moving the ellipse
            }
            else if (mouseEventArgs.Source is RealEllipse realEllipse) // Case of superlattice
            {
                SelectedRealEllipse = realEllipse;
                // Clearing the substrate selection keeps the two selections mutually exclusive.
                SelectedRealSubstrate = null; // To update the superlattice without moving the substrate
            }
            else
            {
                // When neither is hit, both are cleared so that a later Move does not act on an
                // earlier selection.
                SelectedRealSubstrate = null;
                SelectedRealEllipse = null;
            }
            // SelectedObject is stored for every source, including lines, labels and images. This
            // lets Move, ShiftImage and the wheel act on it.
            SelectedObject = mouseEventArgs.Source;

            // Set hovering cursor for Move tool when holding mouse
            if (SelectedMenu == SelectMenu.Move)
            {
                if ((SelectedObject is RealSubstrate) || (SelectedObject is RealEllipse)
                    || ((SelectedObject is Line line) && (line.Tag.ToString() == "Lattice scalebar"))
                    || ((SelectedObject is Label label) && (label.Tag.ToString() == "Lattice scalebar label")))
                {
                    ActualCursor = movePressedCursor;
                }
            }

            // Set hovering cursor for Pan tool when holding mouse
            if (SelectedMenu == SelectMenu.Pan)
            {
                ActualCursor = panPressedCursor;
            }

            // Set hovering cursor for Pan tool when holding down the middle mouse button
            if (mouseEventArgs.MiddleButton == MouseButtonState.Pressed)
            {
                ActualCursor = panPressedCursor;
                IsMiddleMouseDown = true;
            }

            // Indicate if right mouse button was pressed
            if (mouseEventArgs.RightButton == MouseButtonState.Pressed) IsRightMouseDown = true;
        }

        /// <summary>
        /// Method to register Mouse Left Button Down actions for the reciprocal Canvas
        /// </summary>
        /// <param name="obj">Should be a MouseEventsArgs value</param>
        private void MouseClickRecAction(object obj)
        {
            MouseEventArgs mouseEventArgs = obj as MouseEventArgs;

            // Keeps track whether the left, middle, or right mouse button is held
            IsMouseDown = true;
            SelectedCanvas = reciprocalCanvas;

            // Registers which element to move
            if (mouseEventArgs.Source is ReciprocalSubstrate reciprocalSubstrate) // Case of substrate
            {
                SelectedReciprocalSubstrate = reciprocalSubstrate;
                // MoveRecMethod tests SelectedReciprocalEllipse for null to choose the substrate
                // branch.
                SelectedReciprocalEllipse = null; // To update the substrate without moving the ellipse
            }
            else if (mouseEventArgs.Source is ReciprocalEllipseSquare reciprocalEllipse) // Case of superlattice
            {
                SelectedReciprocalEllipse = reciprocalEllipse;
                SelectedReciprocalSubstrate = null; // To update the superlattice without moving the substrate
            }
            else
            {
                SelectedReciprocalEllipse = null;
                SelectedReciprocalSubstrate = null;
            }
            SelectedObject = mouseEventArgs.Source;

            // Set hovering cursor for Move tool when holding mouse
            if (SelectedMenu == SelectMenu.Move)
            {
                if ((SelectedObject is ReciprocalSubstrate) || (SelectedObject is ReciprocalEllipseSquare)
                    || ((SelectedObject is Line line) && (line.Tag.ToString() == "Diffraction scalebar"))
                    || ((SelectedObject is Label label) && (label.Tag.ToString() == "Diffraction scalebar label")))
                {
                    ActualCursor = movePressedCursor;
                }
            }

            // Set hovering cursor for Pan tool when holding down the left mouse button
            if (SelectedMenu == SelectMenu.Pan)
            {
                ActualCursor = panPressedCursor;
            }

            // Set hovering cursor for Pan tool when holding down the middle mouse button
            if (mouseEventArgs.MiddleButton == MouseButtonState.Pressed)
            {
                ActualCursor = panPressedCursor;
                IsMiddleMouseDown = true;
            }

            // Indicate if right mouse button was pressed
            if (mouseEventArgs.RightButton == MouseButtonState.Pressed) IsRightMouseDown = true;
        }

        /// <summary>
        /// Method to register Mouse Wheel actions for the real Canvas
        /// </summary>
        /// <param name="obj">Should be a MouseWheelEventsArgs value</param>
        private void MouseWheelRealAction(object obj)
        {
            MouseWheelEventArgs mouseEventArgs = obj as MouseWheelEventArgs;

            if (mouseEventArgs != null)
            {
                // Only the left Ctrl key switches the wheel from resizing to zooming.
                if (Keyboard.IsKeyDown(Key.LeftCtrl)) // Zoom in & out
                {
                    // Invert values for an inverted scroll wheel
                    if (mouseEventArgs.Delta > 0)
                    {
                        // The zoom step is 0.5 in either direction, for example 1.0, 1.5, 2.0.
                        ScaleReal += 0.5;

                        // Apply transformations
                        realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
                        realCanvas.RenderTransform = realMatrixTransform;
                    }
                    else
                    {
                        // The scale stops at 0.5. From 1.0, one step down gives 0.5 and further
                        // steps return early, so the scale never reaches 0 or goes negative.
                        if (ScaleReal <= 0.5) return;
                        ScaleReal -= 0.5;

                        // Apply transformations
                        realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
                        realCanvas.RenderTransform = realMatrixTransform;
                    }
                }
                else // Increase/decrease object size
                {
                    if(mouseEventArgs.Delta > 0) // Increase size
                    {
                        switch (SelectedObject)
                        {
                            case RealSubstrate realSubstrate:
                                // Growing multiplies by 1.1 and shrinking divides by 1.1, so one
                                // step up and one down return the width to its previous value, up
                                // to rounding.
                                RealSubstrateWidth *= 1.1;
                                break;
                            case RealEllipse realEllipse:
                                RealSuperlatticeWidth *= 1.1;
                                break;
                            case Line line:
                                // Line tags must match in full. A line with another tag is left
                                // unchanged.
                                switch (line.Tag.ToString())
                                {
                                    case "Lattice scalebar":
                                        ScaleBarLatticeHeight *= 1.1;
                                        break;
                                    case "Substrate grid":
                                        GridSubstrateThickness *= 1.1;
                                        break;
                                    case "Superlattice grid":
                                        GridSuperlatticeThickness *= 1.1;
                                        break;
                                }
                                break;
                            case Label label:
                                switch (label.Tag.ToString())
                                {
                                    case "Lattice scalebar label":
                                        // Font sizes change by a gentler factor of 1.05 per wheel
                                        // step than the 1.1 used for widths and thicknesses.
                                        ScaleBarLatticeFontSize *= 1.05;
                                        break;
                                    default:
                                        // Label tags other than the scale bar label are matched by
                                        // their first space-separated word only. For example, a
                                        // tag starting with "Substrate" resizes the substrate
                                        // arrow font.
                                        switch (label.Tag.ToString().Split(' ')[0])
                                        {
                                            case "Substrate":
                                                ArrowRealSubstrateFontSize *= 1.05;
                                                break;
                                            case "Superlattice":
                                                ArrowRealSuperlatticeFontSize *= 1.05;
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case Polyline polyline:
                                // Polyline tags are matched by their first word. Any superlattice
                                // arrow changes A1ArrowThickness.
                                switch (polyline.Tag.ToString().Split(' ')[0])
                                {
                                    case "Substrate":
                                        A1sArrowThickness *= 1.1;
                                        break;
                                    case "Superlattice":
                                        A1ArrowThickness *= 1.1;
                                        break;
                                }
                                break;
                        }
                    }
                    else // Decrease size
                    {
                        switch (SelectedObject)
                        {
                            case RealSubstrate realSubstrate:
                                RealSubstrateWidth /= 1.1;
                                break;
                            case RealEllipse realEllipse:
                                RealSuperlatticeWidth /= 1.1;
                                break;
                            case Line line:
                                switch (line.Tag.ToString())
                                {
                                    case "Lattice scalebar":
                                        ScaleBarLatticeHeight /= 1.1;
                                        break;
                                    case "Substrate grid":
                                        GridSubstrateThickness /= 1.1;
                                        break;
                                    case "Superlattice grid":
                                        GridSuperlatticeThickness /= 1.1;
                                        break;
                                }
                                break;
                            case Label label:
                                switch (label.Tag.ToString())
                                {
                                    case "Lattice scalebar label":
                                        ScaleBarLatticeFontSize /= 1.05;
                                        break;
                                    default:
                                        switch (label.Tag.ToString().Split(' ')[0])
                                        {
                                            case "Substrate":
                                                ArrowRealSubstrateFontSize /= 1.05;
                                                break;
                                            case "Superlattice":
                                                ArrowRealSuperlatticeFontSize /= 1.05;
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case Polyline polyline:
                                switch (polyline.Tag.ToString().Split(' ')[0])
                                {
                                    case "Substrate":
                                        A1sArrowThickness /= 1.1;
                                        break;
                                    case "Superlattice":
                                        A1ArrowThickness /= 1.1;
                                        break;
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to register Mouse Wheel actions for the reciprocal Canvas
        /// </summary>
        /// <param name="obj">Should be a MouseWheelEventsArgs value</param>
        private void MouseWheelRecAction(object obj)
        {
            MouseWheelEventArgs mouseEventArgs = obj as MouseWheelEventArgs;

            if (mouseEventArgs != null)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl)) // Zoom in & out
                {
                    // Invert values for an inverted scroll wheel
                    if (mouseEventArgs.Delta > 0)
                    {
                        ScaleRec += 0.5;

                        // Apply transformations
                        recMatrixTransform.Matrix = new Matrix(ScaleRec, 0, 0, ScaleRec, OffXRec * ScaleRec, OffYRec * ScaleRec);
                        reciprocalCanvas.RenderTransform = recMatrixTransform;
                    }
                    else
                    {
                        // This is the same 0.5 floor as the real canvas. A zero scale would
                        // collapse every offset in the matrix.
                        if (ScaleRec <= 0.5) return;
                        ScaleRec -= 0.5;

                        // Apply transformations
                        recMatrixTransform.Matrix = new Matrix(ScaleRec, 0, 0, ScaleRec, OffXRec * ScaleRec, OffYRec * ScaleRec);
                        reciprocalCanvas.RenderTransform = recMatrixTransform;
                    }
                }
                else // Increase/decrease object size
                {
                    if(mouseEventArgs.Delta > 0) // Increase size
                    {
                        switch (SelectedObject)
                        {
                            // ReciprocalEllipseSquare is tested before ReciprocalSubstrate, so the
                            // first matching pattern wins if a type matches both.
                            case ReciprocalEllipseSquare reciprocalEllipse:
                                ReciprocalSuperlatticeWidth *= 1.1;
                                break;
                            case ReciprocalSubstrate reciprocalSubstrate:
                                ReciprocalSubstrateWidth *= 1.1;
                                break;
                            case Line line:
                                // Every Line on the reciprocal canvas changes the scale bar
                                // height, whatever its tag.
                                ScaleBarDiffractionHeight *= 1.1;
                                break;
                            case Label label:
                                switch (label.Tag.ToString())
                                {
                                    case "Diffraction scalebar label":
                                        ScaleBarDiffractionFontSize *= 1.05;
                                        break;
                                    default:
                                        switch (label.Tag.ToString().Split(' ')[0])
                                        {
                                            case "Substrate":
                                                ArrowRecSubstrateFontSize *= 1.05;
                                                break;
                                            case "Superlattice":
                                                ArrowRecSuperlatticeFontSize *= 1.05;
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case Polyline polyline:
                                switch (polyline.Tag.ToString().Split(' ')[0])
                                {
                                    case "Substrate":
                                        B1sArrowThickness *= 1.1;
                                        break;
                                    case "Superlattice":
                                        // The last character of a superlattice arrow tag selects
                                        // one of four thicknesses, A to D. Any other final
                                        // character changes nothing.
                                        if(polyline.Tag.ToString().Last()=='A')
                                        {
                                            B1ArrowThicknessA *= 1.1;
                                        }
                                        else if (polyline.Tag.ToString().Last() == 'B')
                                        {
                                            B1ArrowThicknessB *= 1.1;
                                        }
                                        else if (polyline.Tag.ToString().Last() == 'C')
                                        {
                                            B1ArrowThicknessC *= 1.1;
                                        }
                                        else if (polyline.Tag.ToString().Last() == 'D')
                                        {
                                            B1ArrowThicknessD *= 1.1;
                                        }
                                        break;
                                }
                                break;
                            case Image image:
                                // The image width is also stepped by a factor of 1.1.
                                ImageWidth *= 1.1;
                                break;
                        }
                    }
                    else // Decrease size
                    {
                        switch (SelectedObject)
                        {
                            case ReciprocalEllipseSquare reciprocalEllipse:
                                ReciprocalSuperlatticeWidth /= 1.1;
                                break;
                            case ReciprocalSubstrate reciprocalSubstrate:
                                ReciprocalSubstrateWidth /= 1.1;
                                break;
                            case Line line:
                                ScaleBarDiffractionHeight /= 1.1;
                                break;
                            case Label label:
                                switch (label.Tag.ToString())
                                {
                                    case "Diffraction scalebar label":
                                        ScaleBarDiffractionFontSize /= 1.05;
                                        break;
                                    default:
                                        switch (label.Tag.ToString().Split(' ')[0])
                                        {
                                            case "Substrate":
                                                ArrowRecSubstrateFontSize /= 1.05;
                                                break;
                                            case "Superlattice":
                                                ArrowRecSuperlatticeFontSize /= 1.05;
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case Polyline polyline:
                                switch (polyline.Tag.ToString().Split(' ')[0])
                                {
                                    case "Substrate":
                                        B1sArrowThickness /= 1.1;
                                        break;
                                    case "Superlattice":
                                        if (polyline.Tag.ToString().Last() == 'A')
                                        {
                                            B1ArrowThicknessA /= 1.1;
                                        }
                                        else if (polyline.Tag.ToString().Last() == 'B')
                                        {
                                            B1ArrowThicknessB /= 1.1;
                                        }
                                        else if (polyline.Tag.ToString().Last() == 'C')
                                        {
                                            B1ArrowThicknessC /= 1.1;
                                        }
                                        else if (polyline.Tag.ToString().Last() == 'D')
                                        {
                                            B1ArrowThicknessD /= 1.1;
                                        }
                                        break;
                                }
                                break;
                            case Image image:
                                ImageWidth /= 1.1;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to register Mouse Left Button Up actions for the real Canvas
        /// </summary>
        /// <param name="obj">Should be a MouseEventsArgs value</param>
        private void MouseUpRealAction(object obj)
        {
            // Apply zooming
            if (SelectedMenu == SelectMenu.Zoom && !IsMiddleMouseDown && !IsRightMouseDown
                && selectRealRectangle.Visibility == Visibility.Visible)
            {
                // Get new scale and offset values
                (double scale, double offX, double offY) =
                    RealRectangle.Zoom(selectRealRectangle, realCanvas, MousePosition,
                        MousePreviewPosition, ScaleReal, OffXReal, OffYReal);
                // The new scale and offsets replace the old ones rather than adding to them.
                ScaleReal = scale;
                OffXReal = offX;
                OffYReal = offY;
                // Apply transformations
                realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
                realCanvas.RenderTransform = realMatrixTransform;
            }

            // Reset some variables
            IsMouseDown = false;
            IsMiddleMouseDown = false;
            IsRightMouseDown = false;

            //Set hovering cursor again
            HoverElement = HoverElement;

            // Set hovering cursor for Move tool after releasing the mouse
            if (SelectedMenu == SelectMenu.Move)
            {
                ActualCursor = moveHoverCursor;
            }

            // Set hovering cursor for Pan tool after releasing the mouse
            if (SelectedMenu == SelectMenu.Pan)
            {
                ActualCursor = panHoverCursor;
            }

            // Set hovering cursor for Zoom tool after releasing the mouse
            if (SelectedMenu == SelectMenu.Zoom)
            {
                ActualCursor = zoomCursor;
            }

            // Push new vectors to undo stack (after processeing mouse up which applyies/updates transformations)
            UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
        }

        /// <summary>
        /// Method to register Mouse Left Button Up actions for the reciprocal Canvas
        /// </summary>
        /// <param name="obj">Should be a MouseEventsArgs value</param>
        private void MouseUpRecAction(object obj)
        {
            // Apply zooming
            if (SelectedMenu == SelectMenu.Zoom && !IsMiddleMouseDown && !IsRightMouseDown
                && selectReciprocalRectangle.Visibility == Visibility.Visible)
            {
                // Get new scale and offset values
                (double scale, double offX, double offY) zoom =
                    ReciprocalRectangle.Zoom(selectReciprocalRectangle, reciprocalCanvas, MousePosition,
                        MousePreviewPosition, ScaleRec, OffXRec, OffYRec);
                ScaleRec = zoom.scale;
                OffXRec = zoom.offX;
                OffYRec = zoom.offY;
                // Apply transformations
                recMatrixTransform.Matrix = new Matrix(ScaleRec, 0, 0, ScaleRec, OffXRec * ScaleRec, OffYRec * ScaleRec);
                reciprocalCanvas.RenderTransform = recMatrixTransform;
            }

            // Reset some variables
            IsMouseDown = false;
            IsMiddleMouseDown = false;
            IsRightMouseDown = false;
            
            //Set hovering cursor again
            HoverElement = HoverElement;

            // Set hovering cursor for Move tool after releasing the mouse
            if (SelectedMenu == SelectMenu.Move)
            {
                ActualCursor = moveHoverCursor;
            }

            // Set hovering cursor for Pan tool after releasing the mouse
            if (SelectedMenu == SelectMenu.Pan)
            {
                ActualCursor = panHoverCursor;
            }

            // Set hovering cursor for Zoom tool after releasing the mouse
            if (SelectedMenu == SelectMenu.Zoom)
            {
                ActualCursor = zoomCursor;
            }

            // Push new vectors to undo stack (after processeing mouse up which applyies/updates transformations)
            UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
        }

        /// <summary>
        /// Method to register Mouse Leave Canvas actions
        /// </summary>
        /// <param name="obj">Should be a MouseEventsArgs</param>
        private void MouseLeaveAction(object obj)
        {
            // Reset some variables to prevent moving while mouse not inside Canvas
            if (IsMouseDown)
            {
                // The flags are cleared so that a drag does not resume if the mouse returns with
                // the button still held.
                IsMouseDown = false;
                IsMiddleMouseDown = false;
                IsRightMouseDown = false;
            }

            // Reset select rectangle if it should still be visible
            if (SelectedMenu == SelectMenu.Zoom)
            {
                // Both rectangles are hidden, because the handler does not know which canvas was
                // left. This also stops the mouse-up zoom from firing.
                selectRealRectangle.Visibility = Visibility.Hidden;
                selectReciprocalRectangle.Visibility = Visibility.Hidden;
            }

            // Set hovering cursor for Move tool after releasing the mouse
            if (SelectedMenu == SelectMenu.Move)
            {
                ActualCursor = moveHoverCursor;
            }

            // Set hovering cursor for Pan tool after releasing the mouse
            if (SelectedMenu == SelectMenu.Pan)
            {
                ActualCursor = panHoverCursor;
            }

            // Set hovering cursor for Zoom tool after releasing the mouse
            if (SelectedMenu == SelectMenu.Zoom)
            {
                ActualCursor = zoomCursor;
            }
        }

        /// <summary>
        /// Method to register the mouse for preview when clicking
        /// </summary>
        /// <param name="obj"></param>
        private void MousePreviewClickRealAction(object obj)
        {
            MouseEventArgs mouseEventArgs = obj as MouseEventArgs;

            if (mouseEventArgs != null)
            {
                // The press point stored here is the start for pan deltas, the zoom rectangle and
                // the image shift.
                MousePreviewPosition = mouseEventArgs.GetCenteredPosition(realCanvas);
            }
        }
        #endregion
        #endregion
    }
}

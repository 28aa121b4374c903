using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using ProLEED.Model;
using ProLEED.Model.Rectangles;

namespace ProLEED.ViewModel
{
    internal partial class HexagonalViewModel : ViewModelBase
    {
        /// <summary>
        /// Method that implements the scrolling with the mouse wheel in the Lattice canvas in Hexagonal system
        /// </summary>
        private void MouseWheelRealAction(object obj)
        {
            // Any argument that is not a MouseWheelEventArgs leaves the method with nothing
            // changed.
            MouseWheelEventArgs e = obj as MouseWheelEventArgs;
            if (e != null)
            {
                // Only the left Ctrl key turns the wheel into a zoom; without it the wheel resizes
                // the selected object.
                if (Keyboard.IsKeyDown(Key.LeftCtrl))                                           //Zooming in and out of the canvas with Ctrl + mouse wheel up/down
                {
                    if (e.Delta > 0)                                                            //Mouse wheel up
                    {
                        ScaleReal += .5;
                        // OffXReal and OffYReal are kept in unscaled canvas units, so the
                        // translation is multiplied by the scale. For example, ScaleReal 2 and
                        // OffXReal 10 give a horizontal translation of 20.
                        realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
                        realCanvas.RenderTransform = realMatrixTransform;
                    }
                    else                                                                        //Mouse wheel down
                    {
                        // The scale moves in steps of 0.5 and never drops below 0.5. From 1 it can
                        // go down to 0.5 but no further, so it never reaches zero or becomes
                        // negative, where the canvas would collapse or flip.
                        if (ScaleReal <= 0.5)
                        {
                            return;
                        }
                        else
                        {
                            ScaleReal -= .5;
                            realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
                            realCanvas.RenderTransform = realMatrixTransform;
                        }
                    }
                }
                else                                                                            //Resize the selected Lattice object with mouse wheel up/down
                {
                    if (e.Delta > 0)                                                            //Mouse wheel up
                    {
                        // Each case changes a bound property rather than the shape itself. A wheel
                        // step up multiplies by 1.1 (1.05 for fonts), and a step down divides by
                        // the same factor, so one step up and one step down return the original
                        // value. For example, 10 becomes 11 and then 10 again.
                        switch (SelectedObject)
                        {
                            case RealSubstrate substrate:
                                {
                                    // The substrate and superlattice marker widths are shared by
                                    // all markers of that kind, so resizing one resizes all of
                                    // them.
                                    RealSubstrateWidth *= 1.1;
                                    break;
                                }
                            case RealEllipse ellipse:
                                {
                                    RealSuperlatticeWidth *= 1.1;
                                    break;
                                }
                            // Each break inside an if leaves the whole switch, so only the first
                            // matching tag is resized. Tags here must match the whole string
                            // exactly.
                            case Line line:
                                // Tag is converted with ToString, so a Line without a Tag cannot
                                // be handled here.
                                if (line.Tag.ToString() == "Lattice scalebar")
                                {
                                    ScaleBarLatticeHeight *= 1.1;
                                    break;
                                }

                                if (line.Tag.ToString() == "Substrate grid")
                                {
                                    GridSubstrateThickness *= 1.1;
                                    break;
                                }

                                if (line.Tag.ToString() == "Superlattice grid")
                                {
                                    GridSuperlatticeThickness *= 1.1;
                                    break;
                                }

                                break;
                            // The scalebar label is checked before the first-word tests, because
                            // its tag is matched as the full string. Other labels are matched only
                            // by the first word of their tag, such as "Substrate ..." or
                            // "Superlattice ...".
                            case Label label:
                                if (label.Tag.ToString() == "Lattice scalebar label")
                                {
                                    ScaleBarLatticeFontSize *= 1.05;
                                    break;
                                }

                                // Split(' ')[0] is the text before the first space, or the whole
                                // tag if it has no space.
                                if (label.Tag.ToString().Split(' ')[0] == "Substrate")
                                {
                                    ArrowRealSubstrateFontSize *= 1.05;
                                    break;
                                }

                                if (label.Tag.ToString().Split(' ')[0] == "Superlattice")
                                {
                                    ArrowRealSuperlatticeFontSize *= 1.05;
                                }

                                break;
                            // Real-space arrows share one thickness per lattice, so every
                            // superlattice arrow polyline changes A1ArrowThickness, whatever its
                            // tag ends with.
                            case Polyline polyline:
                                if (polyline.Tag.ToString().Split(' ')[0] == "Substrate")
                                {
                                    A1sArrowThickness *= 1.1;
                                    break;
                                }

                                if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice")
                                {
                                    A1ArrowThickness *= 1.1;
                                }

                                break;
                        }
                    }
                    else                                                                        //Mouse wheel down
                    {
                        // This mirrors the wheel-up switch, dividing by the same factors so the
                        // two stay inverse. Any case added above needs a matching case here.
                        switch (SelectedObject)
                        {
                            case RealSubstrate substrate:
                                {
                                    RealSubstrateWidth /= 1.1;
                                    break;
                                }
                            case RealEllipse ellipse:
                                {
                                    RealSuperlatticeWidth /= 1.1;
                                    break;
                                }
                            case Line line:
                                if (line.Tag.ToString() == "Lattice scalebar")
                                {
                                    ScaleBarLatticeHeight /= 1.1;
                                    break;
                                }

                                if (line.Tag.ToString() == "Substrate grid")
                                {
                                    GridSubstrateThickness /= 1.1;
                                    break;
                                }

                                if (line.Tag.ToString() == "Superlattice grid")
                                {
                                    GridSuperlatticeThickness /= 1.1;
                                    break;
                                }

                                break;
                            case Label label:
                                if (label.Tag.ToString() == "Lattice scalebar label")
                                {
                                    ScaleBarLatticeFontSize /= 1.05;
                                    break;
                                }

                                if (label.Tag.ToString().Split(' ')[0] == "Substrate")
                                {
                                    ArrowRealSubstrateFontSize /= 1.05;
                                    break;
                                }

                                if (label.Tag.ToString().Split(' ')[0] == "Superlattice")
                                {
                                    ArrowRealSuperlatticeFontSize /= 1.05;
                                }

                                break;
                            case Polyline polyline:
                                if (polyline.Tag.ToString().Split(' ')[0] == "Substrate")
                                {
                                    A1sArrowThickness /= 1.1;
                                    break;
                                }

                                if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice")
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
		/// Method that implements the scrolling with the mouse wheel in the reciprocal canvas in Hexagonal system
		/// </summary>
        private void MouseWheelRecAction(object obj)
        {
            // This mirrors the real-space handler, but for the reciprocal canvas and its own scale
            // and offsets.
            MouseWheelEventArgs e = obj as MouseWheelEventArgs;
            if (e != null)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl))                                           //Zooming in and out of the canvas with Ctrl + mouse wheel up/down
                {
                    if (e.Delta > 0)                                                            //Mouse wheel up
                    {
                        ScaleRec += .5;
                        // The translation is the stored offset times the scale, as on the real
                        // canvas. ScaleRec 1.5 and OffYRec -20 give a vertical translation of -30.
                        recMatrixTransform.Matrix = new Matrix(ScaleRec, 0, 0, ScaleRec, OffXRec * ScaleRec, OffYRec * ScaleRec);
                        reciprocalCanvas.RenderTransform = recMatrixTransform;
                    }
                    else                                                                        //Mouse wheel down
                    {
                        // The reciprocal scale has the same floor of 0.5 as the real scale.
                        if (ScaleRec <= 0.5)
                        {
                            return;
                        }
                        else
                        {
                            ScaleRec -= .5;
                            recMatrixTransform.Matrix = new Matrix(ScaleRec, 0, 0, ScaleRec, OffXRec * ScaleRec, OffYRec * ScaleRec);
                            reciprocalCanvas.RenderTransform = recMatrixTransform;
                        }
                    }
                }
                else                                                                            //Resize the selected reciprocal object with mouse wheel up/down
                {
                    if (e.Delta > 0)                                                            //Mouse wheel up
                    {
                        switch (SelectedObject)
                        {
                            case ReciprocalEllipseHex _:
                                {
                                    ReciprocalSuperlatticeWidth *= 1.1;
                                    break;
                                }
                            case ReciprocalSubstrate substrate:
                                {
                                    ReciprocalSubstrateWidth *= 1.1;
                                    break;
                                }
                            // Every Line on the reciprocal canvas is treated as the diffraction
                            // scalebar, with no check of its tag.
                            case Line line:
                                {
                                    ScaleBarDiffractionHeight *= 1.1;
                                    break;
                                }
                            case Label label:
                                if (label.Tag.ToString() == "Diffraction scalebar label")
                                {
                                    ScaleBarDiffractionFontSize *= 1.05;
                                    break;
                                }

                                if (label.Tag.ToString().Split(' ')[0] == "Substrate")
                                {
                                    ArrowRecSubstrateFontSize *= 1.05;
                                    break;
                                }

                                if (label.Tag.ToString().Split(' ')[0] == "Superlattice")
                                {
                                    ArrowRecSuperlatticeFontSize *= 1.05;
                                }
                                break;
                            // Superlattice arrows in reciprocal space have one thickness per
                            // domain. The last character of the tag, A to F, picks the domain, so
                            // a tag such as "Superlattice ... C" changes B1ArrowThicknessC.
                            case Polyline polyline:
                                if (polyline.Tag.ToString().Split(' ')[0] == "Substrate")
                                {
                                    B1sArrowThickness *= 1.1;
                                    break;
                                }

                                // A superlattice tag ending in any other character matches none of
                                // the six tests and is left unchanged.
                                if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'A')
                                {
                                    B1ArrowThicknessA *= 1.1;
                                    break;
                                }

                                if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'B')
                                {
                                    B1ArrowThicknessB *= 1.1;
                                    break;
                                }

                                if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'C')
                                {
                                    B1ArrowThicknessC *= 1.1;
                                    break;
                                }

                                if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'D')
                                {
                                    B1ArrowThicknessD *= 1.1;
                                    break;
                                }

                                if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'E')
                                {
                                    B1ArrowThicknessE *= 1.1;
                                    break;
                                }

                                if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'F')
                                {
                                    B1ArrowThicknessF *= 1.1;
                                    break;
                                }
                                break;
                            // The selected background image is resized by its width only.
                            case Image image:
                                {
                                    ImageWidth *= 1.1;
                                    break;
                                }
                        }
                    }
                    else                                                                        //Mouse wheel down
                    {
                        // This is the inverse of the wheel-up switch above. Keep the two case
                        // lists in step.
                        switch (SelectedObject)
                        {
                            case ReciprocalEllipseHex _:
                                {
                                    ReciprocalSuperlatticeWidth /= 1.1;
                                    break;
                                }
                            case ReciprocalSubstrate substrate:
                                {
                                    ReciprocalSubstrateWidth /= 1.1;
                                    break;
                                }
                            case Line line:
                                {
                                    ScaleBarDiffractionHeight /= 1.1;
                                    break;
                                }
                            case Label label:
                                if (label.Tag.ToString() == "Diffraction scalebar label")
                                {
                                    ScaleBarDiffractionFontSize /= 1.05;
                                    break;
                                }

                                if (label.Tag.ToString().Split(' ')[0] == "Substrate")
                                {
                                    ArrowRecSubstrateFontSize /= 1.05;
                                    break;
                                }

                                if (label.Tag.ToString().Split(' ')[0] == "Superlattice")
                                {
                                    ArrowRecSuperlatticeFontSize /= 1.05;
                                }
                                break;
                            case Polyline polyline:
                                if (polyline.Tag.ToString().Split(' ')[0] == "Substrate")
                                {
                                    B1sArrowThickness /= 1.1;
                                    break;
                                }

                                if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'A')
                                {
                                    B1ArrowThicknessA /= 1.1;
                                    break;
                                }

                                if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'B')
                                {
                                    B1ArrowThicknessB /= 1.1;
                                    break;
                                }

                                if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'C')
                                {
                                    B1ArrowThicknessC /= 1.1;
                                    break;
                                }

                                if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'D')
                                {
                                    B1ArrowThicknessD /= 1.1;
                                    break;
                                }

                                if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'E')
                                {
                                    B1ArrowThicknessE /= 1.1;
                                    break;
                                }

                                if (polyline.Tag.ToString().Split(' ')[0] == "Superlattice" && polyline.Tag.ToString().Last() == 'F')
                                {
                                    B1ArrowThicknessF /= 1.1;
                                    break;
                                }
                                break;
                            case Image image:
                                {
                                    ImageWidth /= 1.1;
                                    break;
                                }
                        }
                    }
                }
            }
        }


        /// <summary>
		/// Method that implements what happens when a mouse is released from a mouse click within the Lattice canvas in Hexagonal system
		/// </summary>
        private void MouseUpRealAction(object obj)
        {
            // Zoom is applied only for a left-button drag in zoom mode that left the selection
            // rectangle showing. Middle and right drags are excluded, so a pan in zoom mode does
            // not also zoom.
            if (SelectedMenu == SelectMenu.Zoom && !IsMiddleMouseDown && !IsRightMouseDown && selectRealRectangle.Visibility == Visibility.Visible)
            {
                (ScaleReal, OffXReal, OffYReal) = RealRectangle.Zoom(selectRealRectangle, realCanvas, MousePosition, MousePreviewPosition, ScaleReal, OffXReal, OffYReal);
                realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
                realCanvas.RenderTransform = realMatrixTransform;
            }

            // All button flags are cleared on release whatever the menu, so no drag state carries
            // over into the next click.
            IsMouseDown = false;
            IsMiddleMouseDown = false;
            IsRightMouseDown = false;
            // Assigning HoverElement to itself runs its setter again, so whatever the setter does
            // happens once more for the element under the cursor.
            HoverElement = HoverElement;
            // The cursor goes back to the hover cursor of the active tool, since the pressed-state
            // cursor no longer applies.
            if (SelectedMenu == SelectMenu.Move) ActualCursor = moveHoverCursor;
            if (SelectedMenu == SelectMenu.Pan) ActualCursor = panHoverCursor;
            if (SelectedMenu == SelectMenu.Zoom) ActualCursor = zoomCursor;

            // A release always records the current substrate and superlattice vectors in the undo
            // stack, so a drag that moved a vector becomes one undo step. Peek requires the stack
            // to hold at least one entry.
            UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
        }

        /// <summary>
		/// Method that implements what happens when a mouse is released from a mouse click within the reciprocal canvas in Hexagonal system
		/// </summary>
        private void MouseUpRecAction(object obj)
        {
            // This is the same release logic as on the real canvas, using the reciprocal
            // rectangle, scale and offsets.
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
            if (SelectedMenu == SelectMenu.Move) ActualCursor = moveHoverCursor;
            if (SelectedMenu == SelectMenu.Pan) ActualCursor = panHoverCursor;
            if (SelectedMenu == SelectMenu.Zoom) ActualCursor = zoomCursor;

            // The undo entry holds the real-space vectors A1s, A2s, A1 and A2 here too.
            UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));
        }

        /// <summary>
		/// Method that implements what happens when a mouse cursor leaves a canvas in Hexagonal system
		/// </summary>
        private void MouseLeaveAction(object obj)
        {
            // The middle-button flag is cleared only together with the left flag, and the
            // right-button flag is left as it is.
            if (IsMouseDown)
            {
                IsMouseDown = false;
                IsMiddleMouseDown = false;
            }

            // Leaving either canvas hides both selection rectangles, so the zoom in MouseUp, which
            // needs a visible rectangle, cannot fire after the cursor has left.
            if (SelectedMenu == SelectMenu.Zoom)
            {
                selectRealRectangle.Visibility = Visibility.Hidden;
                selectReciprocalRectangle.Visibility = Visibility.Hidden;
            }

            if (SelectedMenu == SelectMenu.Move) ActualCursor = moveHoverCursor;
            if (SelectedMenu == SelectMenu.Pan) ActualCursor = panHoverCursor;
            if (SelectedMenu == SelectMenu.Zoom) ActualCursor = zoomCursor;
        }

        /// <summary>
		/// Method that implements the visibility of all superlattices in Hexagonal System
		/// </summary>
        private void ShowSuperlatticeAction(object obj)
        {
            // The command parameter must be a bool; any other value makes the cast throw. The
            // domain flags are passed so that hidden domains are taken into account.
            HideSuperlattice.HideAllHex(realCanvas, reciprocalCanvas, (bool)obj, showDomainA, showDomainB, ShowDomainC, ShowDomainD, ShowDomainE, ShowDomainF);
        }

        /// <summary>
        /// Method that implements the reciprocal canvas view to show the original view
        /// </summary>
        private void DiffractionOriginalAction(object obj)
        {
            // Scale 1 and zero offsets give the identity matrix, which shows the canvas
            // untransformed.
            ScaleRec = 1;
            OffXRec = 0;
            OffYRec = 0;
            recMatrixTransform.Matrix = new Matrix(ScaleRec, 0, 0, ScaleRec, OffXRec * ScaleRec, OffYRec * ScaleRec);
            reciprocalCanvas.RenderTransform = recMatrixTransform;
        }

        /// <summary>
        /// Method that implements the lattice canvas view to show the original view
        /// </summary>
        private void LatticeOriginalAction(object obj)
        {
            // Resetting restores the identity transform on the lattice canvas. The scale then
            // steps in 0.5 from 1 again.
            ScaleReal = 1;
            OffXReal = 0;
            OffYReal = 0;
            realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
            realCanvas.RenderTransform = realMatrixTransform;
        }

        /// <summary>
        /// Method that stores the position of the mouse press within the lattice canvas
        /// </summary>
        private void MousePreviewClickRealAction(Object obj)
        {
            MouseEventArgs e = obj as MouseEventArgs;
            if (e != null)
            {
                // The press position is stored relative to the canvas centre. MouseUp later pairs
                // it with MousePosition to span the zoom rectangle.
                MousePreviewPosition = e.GetCenteredPosition(realCanvas);
            }
        }

        /// <summary>
        /// Method that stores the position of the mouse press and the image offset within the reciprocal canvas
        /// </summary>
        private void MousePreviewClickRecAction(Object obj)
        {
            MouseEventArgs e = obj as MouseEventArgs;
            if (e != null)
            {
                MousePreviewPosition = e.GetCenteredPosition(reciprocalCanvas);
                // The image offset at the moment of the press is kept, so later moves can be
                // measured from where the image was when the press started.
                imageXOffPreview = imageXOff;
                imageYOffPreview = imageYOff;
            }
        }

        /// <summary>
        /// Updates substrate according the A1s(x) in the textbox in the properties window
        /// </summary>
        private void UpdateA1sXAction(object obj)
        {
            double ai;
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                // TryParse uses the invariant culture, so the decimal separator is always a point.
                // Text that fails to parse leaves ai at 0.
                double.TryParse((e.OriginalSource as TextBox).Text, NumberStyles.Float, CultureInfo.InvariantCulture, out ai);
                // A zero, NaN or unparsable entry changes nothing, so the substrate never gets a zero
                // length.
                if (ai != 0 && !double.IsNaN(ai))                                                           //To Cover up the problem with the changes of textbins while the model is in one of the workflow
                {                                                                          //is done on initizing the substrate in the other methods that handle
                    // The model stores values ×1000, while the box shows them ÷1000, rounded to
                    // two decimals. If the text has no more than two decimals and equals the shown
                    // value, the change came from the display and is ignored. For example, A1s.X
                    // 2551.3 shows as 2.55, and "2.55" returns here, while "2.553" is applied.
                    if (Math.Round(ai * 100, 8) % 1 == 0)                           //that exact workflow
                    {
                        if (ai == Math.Round(A1s.X / 1000, 2))
                        {
                            return;
                        }
                    }
                    // Typed values are in display units and stored ×1000. A1s lies along x.
                    A1s = new Vector(ai * 1000, 0);
                    // A2s is A1s turned by 120°, which keeps the substrate hexagonal with equal
                    // lengths. For example, ai 2.5 gives A1s (2500, 0) and A2s (-1250, 2165.06).
                    A2s = new Vector(-0.5 * ai * 1000, Math.Sqrt(3) / 2 * ai * 1000);
                    // The undo entry is written only after both vectors are set, so it holds a
                    // matching pair.
                    UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                    // The selection frame around the chosen substrate is redrawn to fit the new
                    // vectors.
                    if (SelectedObject is RealSubstrate selectedSubstrate)
                    {
                        RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, selectedSubstrate);
                    }

                    if (SelectedObject is ReciprocalSubstrate substrate)
                    {
                        ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, substrate);
                    }
                }
            }
        }

        /// <summary>
        /// Updates superlattice according the A1(x) in the textbox in the properties window
        /// </summary>
        private void UpdateA1XAction(object obj)
        {
            double ai;
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                if (!double.TryParse((e.OriginalSource as TextBox).Text, NumberStyles.Float, CultureInfo.InvariantCulture, out ai) || double.IsNaN(ai))
                    return;
                // Unlike the substrate handler, this has no zero check, so 0 is a valid component.
                if (Math.Round(ai * 100, 8) % 1 == 0)                           //To Cover up the problem with the changes of textbins while the model is in one of the workflow
                {                                                                                           //is done on initizing the substrate in the other methods that handle
                    if (ai == Math.Round(A1.X / 1000, 2))                            //that exact workflow
                    {
                        return;
                    }
                }
                // Only the x component changes, and the y component of A1 is kept.
                A1 = new Vector(ai * 1000, A1.Y);
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                if (SelectedObject is RealEllipse ellipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, ellipse);
                }

                // Only ReciprocalEllipseHex selections refresh the reciprocal frame here.
                if (SelectedObject is ReciprocalEllipseHex reciprocalEllipseHex)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }

        /// <summary>
        /// Updates superlattice according the A1(y) in the textbox in the properties window
        /// </summary>
        private void UpdateA1YAction(object obj)
        {
            double ai;
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                if (!double.TryParse((e.OriginalSource as TextBox).Text, NumberStyles.Float, CultureInfo.InvariantCulture, out ai) || double.IsNaN(ai))
                    return;
                // The same rule as for x applies: two-decimal text equal to the shown value of
                // A1.Y is taken as coming from the display and ignored.
                if (Math.Round(ai * 100, 8) % 1 == 0)                           //To Cover up the problem with the changes of textbins while the model is in one of the workflow
                {                                                                                           //is done on initizing the substrate in the other methods that handle
                    if (ai == Math.Round(A1.Y / 1000, 2))                            //that exact workflow
                    {
                        return;
                    }
                }
                // Only the y component changes. A2 is not adjusted, so the superlattice may stop
                // being hexagonal.
                A1 = new Vector(A1.X, ai * 1000);
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                if (SelectedObject is RealEllipse ellipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, ellipse);
                }

                if (SelectedObject is ReciprocalEllipseHex reciprocalEllipseHex)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }

        /// <summary>
        /// Updates superlattice according the A2(x) in the textbox in the properties window
        /// </summary>
        private void UpdateA2XAction(object obj)
        {
            double ai;
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                if (!double.TryParse((e.OriginalSource as TextBox).Text, NumberStyles.Float, CultureInfo.InvariantCulture, out ai) || double.IsNaN(ai))
                    return;
                // Text equal to the shown A2.X at two decimals is ignored, as for A1.
                if (Math.Round(ai * 100, 8) % 1 == 0)                           //To Cover up the problem with the changes of textbins while the model is in one of the workflow
                {                                                                                           //is done on initizing the substrate in the other methods that handle
                    if (ai == Math.Round(A2.X / 1000, 2))                            //that exact workflow
                    {
                        return;
                    }
                }

                // The y component of A2 is kept.
                A2 = new Vector(ai * 1000, A2.Y);
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                if (SelectedObject is RealEllipse ellipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, ellipse);
                }

                if (SelectedObject is ReciprocalEllipseHex reciprocalEllipseHex)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }
        /// <summary>
        /// Updates superlattice according the A2(y) in the textbox in the properties window
        /// </summary>
        private void UpdateA2YAction(object obj)
        {
            double ai;
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                if (!double.TryParse((e.OriginalSource as TextBox).Text, NumberStyles.Float, CultureInfo.InvariantCulture, out ai) || double.IsNaN(ai))
                    return;
                // Text equal to the shown A2.Y at two decimals is ignored, as for the other
                // components.
                if (Math.Round(ai * 100, 8) % 1 == 0)                           //To Cover up the problem with the changes of textbins while the model is in one of the workflow
                {                                                                                           //is done on initizing the substrate in the other methods that handle
                    if (ai == Math.Round(A2.Y / 1000, 2))                            //that exact workflow
                    {
                        return;
                    }
                }
                // Only the y component of A2 changes, and the x component is kept.
                A2 = new Vector(A2.X, ai * 1000);
                UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                if (SelectedObject is RealEllipse ellipse)
                {
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, ellipse);
                }

                if (SelectedObject is ReciprocalEllipseHex reciprocalEllipseHex)
                {
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                }
            }
        }
        /// <summary>
        /// Updates substrate according the A1s(length) in the textbox in the properties window
        /// </summary>
        private void UpdateA1sLengthAction(object obj)
        {
            double ai;
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                double.TryParse((e.OriginalSource as TextBox).Text, NumberStyles.Float, CultureInfo.InvariantCulture, out ai);
                // The invariant culture parses "NaN", which would spread through the division
                // below, so it is rejected.
                if (double.IsNaN(ai))
                {
                    return;
                }
                else
                {
                    if (ai != 0)                                                                            //To Cover up the problem with the changes of textbins while the model is in one of the workflow
                    {                                                                           //is done on initizing the substrate in the other methods that handle
                        // The length is shown ÷1000 at two decimals. Equal two-decimal text is
                        // taken as coming from the display and ignored.
                        if (Math.Round(ai * 100, 8) % 1 == 0)                       //that exact workflow
                        {
                            if (ai == Math.Round(A1s.Length / 1000, 2))
                            {
                                return;
                            }
                        }
                        // Scaling by the new length over the old one keeps the direction. For
                        // example, an old length of 2500 with ai 3 gives 3000. A1s.Length is read
                        // on the right before A1s is replaced.
                        A1s = new Vector(A1s.X, A1s.Y) * 1000 * ai / A1s.Length;
                        // A2s is set to the same length as A1s, so both substrate vectors stay
                        // equal, as a hexagonal lattice needs, even if they differed before.
                        A2s = new Vector(A2s.X, A2s.Y) * 1000 * ai / A2s.Length;
                        UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                        if (SelectedObject is RealSubstrate selectedSubstrate)
                        {
                            RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, selectedSubstrate);
                        }

                        if (SelectedObject is ReciprocalSubstrate substrate)
                        {
                            ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, substrate);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handler for the A2s(length) textbox in the properties window
        /// </summary>
        private void UpdateA2sLengthAction(object obj)
        {
        }
        /// <summary>
        /// Handler for the angle of A1s textbox in the properties window
        /// </summary>
        private void UpdateA1sAngleAction(object obj)
        {
        }

        /// <summary>
        /// Handler for the angle of A2s textbox in the properties window
        /// </summary>
        private void UpdateA2sAngleAction(object obj)
        {
        }

        /// <summary>
        /// Handler for the angle of As textbox in the properties window
        /// </summary>
        private void UpdateAsAngleAction(object obj)
        {
        }

        /// <summary>
        /// Updates diffraction according the B1s(length) in the textbox in the properties window
        /// </summary>
        private void UpdateB1sLengthAction(object obj)
        {
            double ai;
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                double.TryParse((e.OriginalSource as TextBox).Text, NumberStyles.Float, CultureInfo.InvariantCulture, out ai);
                if (double.IsNaN(ai))
                {
                    return;
                }
                else
                {
                    if (ai != 0)                                                                        //To Cover up the problem with the changes of textbins while the model is in one of the workflow
                    {                                                                       //is done on initizing the substrate in the other methods that handle
                        // Reciprocal lengths are stored ×10000 and shown at three decimals, so the
                        // test uses ai×1000. For example, B1s.Length 25000 shows as 2.5, and "2.5"
                        // is ignored.
                        if (Math.Round(ai * 1000, 8) % 1 == 0)                      //that exact workflow
                        {
                            if (ai == Math.Round(B1s.Length / 10000, 3))
                            {
                                return;
                            }
                        }
                        // B1s and B2s are scaled to the same length with their directions kept. An
                        // old length of 25000 with ai 3 gives 30000.
                        B1s = new Vector(B1s.X, B1s.Y) * 10000 * ai / B1s.Length;
                        B2s = new Vector(B2s.X, B2s.Y) * 10000 * ai / B2s.Length;
                        // The undo entry holds the real-space vectors only.
                        UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                        if (SelectedObject is RealSubstrate selectedSubstrate)
                        {
                            RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, selectedSubstrate);
                        }

                        if (SelectedObject is ReciprocalSubstrate substrate)
                        {
                            ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, substrate);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handler for the B2s(length) textbox in the properties window
        /// </summary>
        private void UpdateB2sLengthAction(object obj)
        {
        }
        /// <summary>
        /// Handler for the angle of B1s textbox in the properties window
        /// </summary>
        private void UpdateB1sAngleAction(object obj)
        {
        }

        /// <summary>
        /// Handler for the angle of B2s textbox in the properties window
        /// </summary>
        private void UpdateB2sAngleAction(object obj)
        {
        }

        /// <summary>
        /// Handler for the angle of Bs textbox in the properties window
        /// </summary>
        private void UpdateBsAngleAction(object obj)
        {
        }

        /// <summary>
        /// Updates superlattices according the A1(length) in the textbox in the properties window
        /// </summary>
        private void UpdateA1LengthAction(object obj)
        {
            double ai;
            RoutedEventArgs e = obj as RoutedEventArgs;
            if (e != null)
            {
                double.TryParse((e.OriginalSource as TextBox).Text, NumberStyles.Float, CultureInfo.InvariantCulture, out ai);
                if (double.IsNaN(ai))
                {
                    return;
                }
                else
                {
                    // Zero or unparsable text leaves A1 unchanged.
                    if (ai != 0)                                                                                        //To Cover up the problem with the changes of textbins while the model is in one of the workflow
                    {                                                                                   //is done on initizing the substrate in the other methods that handle
                        // A1.Length is shown ÷1000 at two decimals. Equal two-decimal text is
                        // ignored.
                        if (Math.Round(ai * 100, 8) % 1 == 0)                               //that exact workflow
                        {
                            if (ai == Math.Round(A1.Length / 1000, 2))
                            {
                                return;
                            }
                        }
                        // Only A1 is rescaled and A2 is left as it is. For example, a length of
                        // 2000 with ai 2.4 gives 2400 in the same direction.
                        A1 = new Vector(A1.X, A1.Y) * 1000 * ai / A1.Length;
                        UndoCount = undoStack.Peek().Insert(undoStack, new UndoVectorModel(A1s, A2s, A1, A2));

                        if (SelectedObject is RealEllipse ellipse)
                        {
                            RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, ellipse);
                        }

                        if (SelectedObject is ReciprocalEllipseHex reciprocalEllipseHex)
                        {
                            ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipseHex);
                        }
                    }
                }
            }
        }
    }
}

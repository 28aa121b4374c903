/*
 * Holds the display settings of a real-space canvas and a reciprocal canvas whose superlattice
 * spots come in domains A to D. Most setters store their backing field, push the value onto shapes
 * already drawn through static helpers, and then raise a change notification. In width and height
 * pairs with IsRatioFixed set, the partner's backing field is written directly, so its setter does
 * not redraw a second time. SelectedObject picks the highlight rectangle and seeds the reciprocal
 * size fields. HoverElement and SelectedMenu pick the cursor, and the order properties rebuild a
 * canvas through UpdateRealOrder or UpdateReciprocalOrder.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Win32;
using ProLEED.Model;
using ProLEED.Model.Rectangles;

#endregion

namespace ProLEED.ViewModel
{
    internal partial class SquareViewModel : ViewModelBase
    {
        #region Properties

        // Offset

        public double OriginXOffsetSubstrate
        {
            get => originXOffsetSubstrate;

            set
            {
                // The field is written before UpdateSubstrateOrigin reads both offsets back
                // through their getters, so the call receives the new X together with the
                // unchanged Y.
                originXOffsetSubstrate = value;
                // Both offsets are passed, so the other coordinate keeps its current value.
                realCanvas.UpdateSubstrateOrigin(OriginXOffsetSubstrate, OriginYOffsetSubstrate);
                // Notification comes after the canvas update, so anything bound to this property
                // sees a value that is already drawn.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Mirror of the X offset: the new Y is stored first and both offsets go to
        /// UpdateSubstrateOrigin, which leaves X at its current value.
        /// </summary>
        public double OriginYOffsetSubstrate
        {
            get => originYOffsetSubstrate;

            set
            {
                originYOffsetSubstrate = value;
                realCanvas.UpdateSubstrateOrigin(OriginXOffsetSubstrate, OriginYOffsetSubstrate);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Moves the superlattice points instead of the substrate ones; as with the substrate pair,
        /// both setters send the full pair so one coordinate can change alone.
        /// </summary>
        public double OriginXOffsetSuperlattice
        {
            get => originXOffsetSuperlattice;

            set
            {
                originXOffsetSuperlattice = value;
                // Reads both superlattice offsets back through the properties, after the field
                // above has been updated.
                realCanvas.UpdateSuperlatticeOrigin(OriginXOffsetSuperlattice, OriginYOffsetSuperlattice);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same pattern for the superlattice Y offset: store, send both offsets, notify.
        /// </summary>
        public double OriginYOffsetSuperlattice
        {
            get => originYOffsetSuperlattice;

            set
            {
                originYOffsetSuperlattice = value;
                realCanvas.UpdateSuperlatticeOrigin(OriginXOffsetSuperlattice, OriginYOffsetSuperlattice);
                OnPropertyChanged();
            }
        }

        // Thickness

        public double OutlineSubstrateThickness
        {
            get => outlineSubstrateThickness;

            set
            {
                // Only the substrate points already on the real canvas change here; after a
                // rebuild UpdateRealOrder calls ChangeSubstrateOutlineThickness again with this
                // stored value.
                outlineSubstrateThickness = value;
                realCanvas.ChangeSubstrateOutlineThickness(OutlineSubstrateThickness);
                OnPropertyChanged();
            }
        }

        public double OutlineSuperlatticeThickness
        {
            get => outlineSuperlatticeThickness;

            set
            {
                // Applied to the superlattice points on the real canvas; UpdateRealOrder reapplies
                // this value through ChangeSuperlatticeOutlineThickness after each rebuild.
                outlineSuperlatticeThickness = value;
                realCanvas.ChangeSuperlatticeOutlineThickness(OutlineSuperlatticeThickness);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// With the ratio fixed the other backing field is written directly, so the partner setter
        /// does not run and resize the spots a second time.
        /// </summary>
        public double ReciprocalSubstrateWidth
        {
            get => reciprocalSubstrateWidth;

            set
            {
                // The width is kept whether or not a substrate spot is selected;
                // SelectedReciprocalSubstrate and the current mode go to UpdateSpotSizes together.
                reciprocalSubstrateWidth = value;
                if (IsRatioFixed)
                {
                    // Example: with the ratio fixed, entering 40 stores 40 in both fields, and
                    // UpdateSubstrate receives a 40 by 40 size.
                    reciprocalSubstrateHeight = value;
                    OnPropertyChanged(nameof(ReciprocalSubstrateHeight));
                }
                // The mode decides which substrate spots are resized.
                UpdateSpotSizes.UpdateSubstrate(SpotSizesSubstrateMode, reciprocalCanvas, ReciprocalSubstrateWidth, ReciprocalSubstrateHeight, SelectedReciprocalSubstrate);
                // The width itself is announced after the spots were resized; the height was
                // already announced inside the ratio branch.
                OnPropertyChanged();

                // The highlight is refitted only when SelectedObject holds a reciprocal substrate
                // spot, so its frame matches the spot's new size.
                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
            }
        }

        public double ReciprocalSubstrateHeight
        {
            get => reciprocalSubstrateHeight;

            set
            {
                // Mirror of the width setter: with the ratio fixed the width field follows, then
                // the spots are resized with the final pair.
                reciprocalSubstrateHeight = value;
                if (IsRatioFixed)
                {
                    reciprocalSubstrateWidth = value;
                    OnPropertyChanged(nameof(ReciprocalSubstrateWidth));
                }
                UpdateSpotSizes.UpdateSubstrate(SpotSizesSubstrateMode, reciprocalCanvas, ReciprocalSubstrateWidth, ReciprocalSubstrateHeight, SelectedReciprocalSubstrate);
                OnPropertyChanged();

                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
            }
        }

        /// <summary>
        /// The value is taken only while a superlattice spot is selected; otherwise it is dropped.
        /// </summary>
        public double ReciprocalSuperlatticeWidth
        {
            get => reciprocalSuperlatticeWidth;

            set
            {
                // With no superlattice spot selected the whole setter is skipped: the field keeps
                // its old value, no spot is resized and nothing is announced.
                if (SelectedObject is ReciprocalEllipseSquare reciprocalEllipse)
                {
                    // Selecting a spot through SelectedObject copied its size into these fields,
                    // so a change here starts from that spot's size.
                    reciprocalSuperlatticeWidth = value;
                    if (IsRatioFixed)
                    {
                        reciprocalSuperlatticeHeight = value;
                        OnPropertyChanged(nameof(ReciprocalSuperlatticeHeight));
                    }
                    // The selected ellipse and SpotSizesMode are both handed over, so the mode
                    // decides which superlattice spots take the new size.
                    UpdateSpotSizes.UpdateSuperlattice(SpotSizesMode, reciprocalCanvas, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight, reciprocalEllipse);
                    OnPropertyChanged();
                    // Refits the highlight rectangle around the selected ellipse after the resize.
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipse);
                }
            }
        }

        public double ReciprocalSuperlatticeHeight
        {
            get => reciprocalSuperlatticeHeight;

            set
            {
                // Same guard as the width: only a selected reciprocal superlattice spot lets the
                // height through.
                if (SelectedObject is ReciprocalEllipseSquare reciprocalEllipse)
                {
                    reciprocalSuperlatticeHeight = value;
                    if (IsRatioFixed)
                    {
                        // With the ratio fixed the width field is written directly, so the width
                        // setter and its second resize do not run.
                        reciprocalSuperlatticeWidth = value;
                        OnPropertyChanged(nameof(ReciprocalSuperlatticeWidth));
                    }
                    UpdateSpotSizes.UpdateSuperlattice(SpotSizesMode, reciprocalCanvas, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight, reciprocalEllipse);
                    OnPropertyChanged();
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipse);
                }
            }
        }

        /// <summary>
        /// Real-space sizes apply to the whole lattice, whatever is selected.
        /// </summary>
        public double RealSuperlatticeWidth
        {
            get => realSuperlatticeWidth;

            set
            {
                // Stored before the ratio step so the sizes passed below are the final pair;
                // UpdateLatticeSizes then resizes the superlattice points on the real canvas.
                realSuperlatticeWidth = value;
                if (IsRatioFixed)
                {
                    realSuperlatticeHeight = value;
                    OnPropertyChanged(nameof(RealSuperlatticeHeight));
                }
                UpdateLatticeSizes.UpdateSuperlattice(realCanvas, RealSuperlatticeWidth, RealSuperlatticeHeight);
                OnPropertyChanged();

                // Uses SelectedRealEllipse, not SelectedObject, to decide whether the highlight
                // rectangle needs refitting.
                if (SelectedRealEllipse != null)
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, SelectedRealEllipse);
            }
        }

        public double RealSuperlatticeHeight
        {
            get => realSuperlatticeHeight;

            set
            {
                // Mirror of the width: the width field follows under a fixed ratio, then the
                // superlattice points get the final width and height.
                realSuperlatticeHeight = value;
                if (IsRatioFixed)
                {
                    realSuperlatticeWidth = value;
                    OnPropertyChanged(nameof(RealSuperlatticeWidth));
                }
                UpdateLatticeSizes.UpdateSuperlattice(realCanvas, RealSuperlatticeWidth, RealSuperlatticeHeight);
                OnPropertyChanged();

                if (SelectedRealEllipse != null)
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, SelectedRealEllipse);
            }
        }

        public double RealSubstrateWidth
        {
            get => realSubstrateWidth;

            set
            {
                // Resizes the substrate points on the real canvas through UpdateLatticeSizes, with
                // the width and height as they stand after the ratio step.
                realSubstrateWidth = value;
                if (IsRatioFixed)
                {
                    realSubstrateHeight = value;
                    OnPropertyChanged(nameof(RealSubstrateHeight));
                }
                UpdateLatticeSizes.UpdateSubstrate(realCanvas, RealSubstrateWidth, RealSubstrateHeight);
                OnPropertyChanged();

                // Refits the highlight only while SelectedRealSubstrate holds a point.
                if (SelectedRealSubstrate != null)
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, SelectedRealSubstrate);
            }
        }

        public double RealSubstrateHeight
        {
            get => realSubstrateHeight;

            set
            {
                // Mirror of the width setter for the real substrate points.
                realSubstrateHeight = value;
                if (IsRatioFixed)
                {
                    realSubstrateWidth = value;
                    OnPropertyChanged(nameof(RealSubstrateWidth));
                }
                UpdateLatticeSizes.UpdateSubstrate(realCanvas, RealSubstrateWidth, RealSubstrateHeight);
                OnPropertyChanged();

                if (SelectedRealSubstrate != null)
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, SelectedRealSubstrate);
            }
        }

        /// <summary>
        /// The angle is absolute: each point gets a new RotateTransform.
        /// </summary>
        public double RealSubstrateAngle
        {
            get => realSubstrateAngle;

            set
            {
                realSubstrateAngle = value;
                // OfType skips grids, arrows and cells, so only RealSubstrate points turn. Because
                // a fresh transform replaces the old one, setting 30 twice leaves them at 30
                // degrees, not 60.
                foreach (RealSubstrate realSubstrate in realCanvas.Children.OfType<RealSubstrate>())
                    realSubstrate.RenderTransform = new RotateTransform(RealSubstrateAngle);
                OnPropertyChanged();
            }
        }

        public double RealSuperlatticeAngle
        {
            get => realSuperlatticeAngle;

            set
            {
                realSuperlatticeAngle = value;
                // Only RealEllipse children are rotated; each ellipse gets its own RotateTransform
                // built from the stored angle.
                foreach (RealEllipse realEllipse in realCanvas.Children.OfType<RealEllipse>())
                    realEllipse.RenderTransform = new RotateTransform(RealSuperlatticeAngle);
                OnPropertyChanged();
            }
        }

        public double GridSubstrateThickness
        {
            get => gridSubstrateThickness;

            set
            {
                gridSubstrateThickness = value;
                // The grid lines on the real canvas take the new thickness; UpdateRealOrder passes
                // this stored value when it rebuilds the grid.
                realCanvas.UpdateSubstrateGridThickness(GridSubstrateThickness);
                OnPropertyChanged();
            }
        }

        public double GridSuperlatticeThickness
        {
            get => gridSuperlatticeThickness;

            set
            {
                gridSuperlatticeThickness = value;
                // Superlattice grid lines take the new thickness; the rebuild in UpdateRealOrder
                // also draws them with this stored value.
                realCanvas.UpdateSuperlatticeGridThickness(GridSuperlatticeThickness);
                OnPropertyChanged();
            }
        }

        public double OutlineUnitCellRealSubstrateThickness
        {
            get => outlineUnitCellRealSubstrateThickness;

            set
            {
                outlineUnitCellRealSubstrateThickness = value;
                // The unit cell is a single shape held in a field and re-added after each rebuild,
                // so a thickness set here stays through order changes.
                realSubstrateUnitCell.StrokeThickness = OutlineUnitCellRealSubstrateThickness;
                OnPropertyChanged();
            }
        }

        public double OutlineUnitCellRealSuperlatticeThickness
        {
            get => outlineUnitCellRealSuperlatticeThickness;

            set
            {
                outlineUnitCellRealSuperlatticeThickness = value;
                // Same for the superlattice unit cell on the real canvas: the field keeps the
                // shape, so the thickness survives UpdateRealOrder.
                realSuperlatticeUnitCell.StrokeThickness = OutlineUnitCellRealSuperlatticeThickness;
                OnPropertyChanged();
            }
        }

        public double OutlineUnitCellReciprocalSubstrateThickness
        {
            get => outlineUnitCellReciprocalSubstrateThickness;

            set
            {
                outlineUnitCellReciprocalSubstrateThickness = value;
                // UpdateReciprocalOrder re-adds the reciprocal substrate cell as the same object,
                // so this thickness is kept across rebuilds.
                reciprocalSubstrateUnitCell.StrokeThickness = OutlineUnitCellReciprocalSubstrateThickness;
                OnPropertyChanged();
            }
        }

        public double OutlineUnitCellReciprocalSuperlatticeAThickness
        {
            get => outlineUnitCellReciprocalSuperlatticeAThickness;

            set
            {
                outlineUnitCellReciprocalSuperlatticeAThickness = value;
                // Each domain has its own unit-cell shape and its own thickness; this one touches
                // only the domain A cell.
                reciprocalSuperlatticeAUnitCell.StrokeThickness = OutlineUnitCellReciprocalSuperlatticeAThickness;
                OnPropertyChanged();
            }
        }

        public double OutlineUnitCellReciprocalSuperlatticeBThickness
        {
            get => outlineUnitCellReciprocalSuperlatticeBThickness;

            set
            {
                outlineUnitCellReciprocalSuperlatticeBThickness = value;
                // Only the domain B cell takes this thickness.
                reciprocalSuperlatticeBUnitCell.StrokeThickness = OutlineUnitCellReciprocalSuperlatticeBThickness;
                OnPropertyChanged();
            }
        }

        public double OutlineUnitCellReciprocalSuperlatticeCThickness
        {
            get => outlineUnitCellReciprocalSuperlatticeCThickness;

            set
            {
                outlineUnitCellReciprocalSuperlatticeCThickness = value;
                // Only the domain C cell takes this thickness.
                reciprocalSuperlatticeCUnitCell.StrokeThickness = OutlineUnitCellReciprocalSuperlatticeCThickness;
                OnPropertyChanged();
            }
        }

        public double OutlineUnitCellReciprocalSuperlatticeDThickness
        {
            get => outlineUnitCellReciprocalSuperlatticeDThickness;

            set
            {
                outlineUnitCellReciprocalSuperlatticeDThickness = value;
                // Only the domain D cell takes this thickness.
                reciprocalSuperlatticeDUnitCell.StrokeThickness = OutlineUnitCellReciprocalSuperlatticeDThickness;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each arrow thickness is shared by both arrows of its pair.
        /// </summary>
        public double A1sArrowThickness
        {
            get => a1sArrowThickness;

            set
            {
                // Both real substrate arrows, realA1sArrow and realA2sArrow, take this value;
                // there is no separate A2s thickness.
                a1sArrowThickness = value;
                realA1sArrow.StrokeThickness = A1sArrowThickness;
                realA2sArrow.StrokeThickness = A1sArrowThickness;
                OnPropertyChanged();
            }
        }

        public double A1ArrowThickness
        {
            get => a1ArrowThickness;

            set
            {
                a1ArrowThickness = value;
                // The real superlattice pair shares this thickness the same way: realA1Arrow and
                // realA2Arrow.
                realA1Arrow.StrokeThickness = A1ArrowThickness;
                realA2Arrow.StrokeThickness = A1ArrowThickness;
                OnPropertyChanged();
            }
        }

        public double B1sArrowThickness
        {
            get => b1sArrowThickness;

            set
            {
                b1sArrowThickness = value;
                // Both reciprocal substrate arrows take the value.
                reciprocalB1sArrow.StrokeThickness = B1sArrowThickness;
                reciprocalB2sArrow.StrokeThickness = B1sArrowThickness;
                OnPropertyChanged();
            }
        }

        public double B1ArrowThicknessA
        {
            get => b1ArrowThicknessA;

            set
            {
                b1ArrowThicknessA = value;
                // Each domain has its own arrow pair and one thickness for both arrows; this
                // setter covers domain A, and the next three cover B, C and D.
                reciprocalB1ArrowA.StrokeThickness = B1ArrowThicknessA;
                reciprocalB2ArrowA.StrokeThickness = B1ArrowThicknessA;
                OnPropertyChanged();
            }
        }

        public double B1ArrowThicknessB
        {
            get => b1ArrowThicknessB;

            set
            {
                b1ArrowThicknessB = value;
                // Domain B pair.
                reciprocalB1ArrowB.StrokeThickness = B1ArrowThicknessB;
                reciprocalB2ArrowB.StrokeThickness = B1ArrowThicknessB;
                OnPropertyChanged();
            }
        }

        public double B1ArrowThicknessC
        {
            get => b1ArrowThicknessC;

            set
            {
                b1ArrowThicknessC = value;
                // Domain C pair.
                reciprocalB1ArrowC.StrokeThickness = B1ArrowThicknessC;
                reciprocalB2ArrowC.StrokeThickness = B1ArrowThicknessC;
                OnPropertyChanged();
            }
        }

        public double B1ArrowThicknessD
        {
            get => b1ArrowThicknessD;

            set
            {
                b1ArrowThicknessD = value;
                // Domain D pair.
                reciprocalB1ArrowD.StrokeThickness = B1ArrowThicknessD;
                reciprocalB2ArrowD.StrokeThickness = B1ArrowThicknessD;
                OnPropertyChanged();
            }
        }

        // Font size

        public double ArrowRealSubstrateFontSize
        {
            get => arrowRealSubstrateFontSize;

            set
            {
                arrowRealSubstrateFontSize = value;
                // Each arrow is redrawn with its vector, the real canvas and its label, so the
                // label is laid out again at the new size.
                RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel, ArrowRealSubstrateFontSize);
                RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel, ArrowRealSubstrateFontSize);
                OnPropertyChanged();
            }
        }

        public double ArrowRealSuperlatticeFontSize
        {
            get => arrowRealSuperlatticeFontSize;

            set
            {
                arrowRealSuperlatticeFontSize = value;
                // The superlattice arrows carry the s1 and s2 labels and are drawn from A1 and A2.
                RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel, ArrowRealSuperlatticeFontSize);
                RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel, ArrowRealSuperlatticeFontSize);
                OnPropertyChanged();
            }
        }

        public double ArrowRecSubstrateFontSize
        {
            get => arrowRecSubstrateFontSize;

            set
            {
                arrowRecSubstrateFontSize = value;
                // The reciprocal substrate arrows are drawn with Domain.A and the a1 and a2
                // reciprocal labels.
                ReciprocalArrow.Update(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A, a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A, a2ArrowRecLabel, ArrowRecSubstrateFontSize);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only the domain A superlattice arrows carry labels, so only they are redrawn.
        /// </summary>
        public double ArrowRecSuperlatticeFontSize
        {
            get => arrowRecSuperlatticeFontSize;

            set
            {
                arrowRecSuperlatticeFontSize = value;
                ReciprocalArrow.Update(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                OnPropertyChanged();
            }
        }

        // Canvas size

        /// <summary>
        /// Resizing the real canvas redraws the positions, cells, arrows, grids and scale bar.
        /// With the ratio fixed the other backing field is written directly, so its setter does
        /// not run.
        /// </summary>
        public double RealCanvasWidth
        {
            get => realCanvasWidth;

            set
            {
                // Order matters: the fields and the canvas size are set first, because the redraws
                // below work against the canvas.
                realCanvasWidth = value;
                if (IsRatioFixed)
                {
                    // The canvas element is resized here too, since only the width of realCanvas
                    // is set outside this branch.
                    realCanvasHeight = value;
                    realCanvas.Height = value;
                    OnPropertyChanged(nameof(RealCanvasHeight));
                }
                realCanvas.Width = value;
                // Both canvases and all substrate and superlattice vectors go to the position
                // updates, even though only the real canvas changed size.
                Calculations.UpdateSubstratePositions(realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);
                Calculations.UpdateSuperlatticePositionsSquare(realCanvas, reciprocalCanvas, A1, A2, B1, B2);
                // Cells and arrows are redrawn from the same vectors against the new canvas size.
                RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);
                RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel, ArrowRealSubstrateFontSize);
                RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel, ArrowRealSubstrateFontSize);
                RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel, ArrowRealSuperlatticeFontSize);
                RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel, ArrowRealSuperlatticeFontSize);
                // Grid lines use the current orders, so the number of lines is unchanged and only
                // their placement follows the canvas.
                Calculations.UpdateSubstrateGridPositions(realCanvas, RealSubstrateOrder, A1s, A2s);
                Calculations.UpdateSuperlatticeGridPositions(realCanvas, RealSuperlatticeOrder, A1, A2);
                // The scale bar is redrawn with its stored size, position and font size.
                LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel, ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);
                OnPropertyChanged();

                // At most one of these two checks can match, since SelectedObject holds a single
                // object.
                if (SelectedObject is RealSubstrate realSubstrate)
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, realSubstrate);
                if (SelectedObject is RealEllipse realEllipse)
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
            }
        }

        public double RealCanvasHeight
        {
            get => realCanvasHeight;

            set
            {
                // Mirror of the width setter; with the ratio fixed the width field and the canvas
                // width follow the height.
                realCanvasHeight = value;
                if (IsRatioFixed)
                {
                    realCanvasWidth = value;
                    realCanvas.Width = value;
                    OnPropertyChanged(nameof(RealCanvasWidth));
                }
                realCanvas.Height = value;
                Calculations.UpdateSubstratePositions(realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);
                Calculations.UpdateSuperlatticePositionsSquare(realCanvas, reciprocalCanvas, A1, A2, B1, B2);
                RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);
                RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel, ArrowRealSubstrateFontSize);
                RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel, ArrowRealSubstrateFontSize);
                RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel, ArrowRealSuperlatticeFontSize);
                RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel, ArrowRealSuperlatticeFontSize);
                Calculations.UpdateSubstrateGridPositions(realCanvas, RealSubstrateOrder, A1s, A2s);
                Calculations.UpdateSuperlatticeGridPositions(realCanvas, RealSuperlatticeOrder, A1, A2);
                LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel, ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);
                OnPropertyChanged();

                if (SelectedObject is RealSubstrate realSubstrate)
                    RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, realSubstrate);
                if (SelectedObject is RealEllipse realEllipse)
                    RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, realEllipse);
            }
        }

        /// <summary>
        /// The diffraction image is moved by half the change in size, so it stays centred.
        /// </summary>
        public double ReciprocalCanvasWidth
        {
            get => reciprocalCanvasWidth;

            set
            {
                // The old width is kept because the field is overwritten on the next line and the
                // shift below needs the difference.
                double oldWidth = reciprocalCanvasWidth;
                reciprocalCanvasWidth = value;

                // Example: growing from 800 to 1000 adds 100 to ImageXOff, half of the 200 gained,
                // so the image keeps its place relative to the centre.
                ImageXOff = ImageXOff + (value - oldWidth) / 2;
                // With the ratio fixed, this branch runs only when the new width equals the
                // current height; the vertical shift then uses the width change.
                if (isRatioFixed && ReciprocalCanvasWidth == ReciprocalCanvasHeight)
                    ImageYOff = ImageYOff + (value - oldWidth) / 2;
                // The height is about to follow the width, so the shift is measured from it.
                if (isRatioFixed && ReciprocalCanvasWidth != ReciprocalCanvasHeight)
                    ImageYOff = ImageYOff + (value - ReciprocalCanvasHeight) / 2;
                // The whole transform matrix is rebuilt from angle, scale, offsets and flips, so
                // the offset changes take effect at once.
                diffImageTransform.Matrix = DiffractionImage.DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);

                // The height follows only now, because the offset step above had to read the
                // height before it changed.
                if (IsRatioFixed)
                {
                    reciprocalCanvasHeight = value;
                    reciprocalCanvas.Height = value;
                    OnPropertyChanged(nameof(ReciprocalCanvasHeight));
                }
                reciprocalCanvas.Width = value;
                // The same position updates as on the real canvas run here, again with both
                // canvases.
                Calculations.UpdateSubstratePositions(realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);
                Calculations.UpdateSuperlatticePositionsSquare(realCanvas, reciprocalCanvas, A1, A2, B1, B2);
                // The four domain cells are all drawn from B1 and B2, each through its own update
                // helper.
                ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
                ReciprocalSuperlatticeAUnitCell.Update(reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeBUnitCell.Update(reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeCUnitCell.Update(reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeDUnitCell.Update(reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                // Only the substrate arrows and the domain A superlattice arrows take labels and
                // font sizes.
                ReciprocalArrow.Update(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A, a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A, a2ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                // The arrows of domains B, C and D are redrawn without labels, each with its own
                // domain.
                ReciprocalArrow.Update(reciprocalB1ArrowB, B1, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB2ArrowB, B2, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB1ArrowC, B1, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB2ArrowC, B2, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB1ArrowD, B1, reciprocalCanvas, Domain.D);
                ReciprocalArrow.Update(reciprocalB2ArrowD, B2, reciprocalCanvas, Domain.D);
                // The diffraction scale bar is redrawn with its stored settings against the new
                // canvas size.
                DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel, ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);
                OnPropertyChanged();

                // The highlight rectangle is refitted for whichever reciprocal spot is selected;
                // real-space selections are left alone.
                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                if (SelectedObject is ReciprocalEllipseSquare reciprocalEllipse)
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipse);
            }
        }

        public double ReciprocalCanvasHeight
        {
            get => reciprocalCanvasHeight;

            set
            {
                // The old height is kept so the image shift can use the change in size.
                double oldHeight = reciprocalCanvasHeight;
                reciprocalCanvasHeight = value;

                // With the ratio fixed, this branch runs only when the new height equals the
                // current width; the horizontal shift then uses the height change.
                if (isRatioFixed && ReciprocalCanvasWidth == ReciprocalCanvasHeight)
                    ImageXOff = ImageXOff + (value - oldHeight) / 2;
                // The width is about to follow the height, so the shift is measured from it.
                if (isRatioFixed && ReciprocalCanvasWidth != ReciprocalCanvasHeight)
                    ImageXOff = ImageXOff + (value - ReciprocalCanvasWidth) / 2;
                // Example: growing from 600 to 700 adds 50 to ImageYOff.
                ImageYOff = ImageYOff + (value - oldHeight) / 2;
                diffImageTransform.Matrix = DiffractionImage.DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);

                // The width follows only after the offsets, which needed the width before it
                // changed.
                if (IsRatioFixed)
                {
                    reciprocalCanvasWidth = value;
                    reciprocalCanvas.Width = value;
                    OnPropertyChanged(nameof(ReciprocalCanvasWidth));
                }
                reciprocalCanvas.Height = value;
                Calculations.UpdateSubstratePositions(realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);
                Calculations.UpdateSuperlatticePositionsSquare(realCanvas, reciprocalCanvas, A1, A2, B1, B2);
                ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
                ReciprocalSuperlatticeAUnitCell.Update(reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeBUnitCell.Update(reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeCUnitCell.Update(reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeDUnitCell.Update(reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalArrow.Update(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A, a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A, a2ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowB, B1, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB2ArrowB, B2, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB1ArrowC, B1, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB2ArrowC, B2, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB1ArrowD, B1, reciprocalCanvas, Domain.D);
                ReciprocalArrow.Update(reciprocalB2ArrowD, B2, reciprocalCanvas, Domain.D);
                DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel, ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);
                OnPropertyChanged();

                if (SelectedObject is ReciprocalSubstrate reciprocalSubstrate)
                    ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                if (SelectedObject is ReciprocalEllipseSquare reciprocalEllipse)
                    ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciprocalEllipse);
            }
        }

        // Visibility

        /// <summary>
        /// Turning the superlattice on shows domain A alone; turning it off hides every domain.
        /// </summary>
        public bool ShowSuperlattice
        {
            get => showSuperlattice;

            set
            {
                // ShowDomainA is set through its property, so it holds the new value before
                // HideAllSquare reads it.
                showSuperlattice = value;
                ShowDomainA = ShowSuperlattice;
                ShowDomainB = false;
                ShowDomainC = false;
                ShowDomainD = false;
                // The four domain flags go to HideAllSquare after being reset; showDomainE and
                // showDomainF are passed from their fields without being changed here.
                HideSuperlattice.HideAllSquare(realCanvas, reciprocalCanvas, ShowSuperlattice, ShowDomainA, ShowDomainB, ShowDomainC, ShowDomainD, showDomainE, showDomainF);
                OnPropertyChanged();
            }
        }

        // Angle

        public double A2sAngle
        {
            get => a2sAngle;

            set
            {
                // A2sAngle and AsAngle are only stored and announced; nothing on a canvas is
                // redrawn from them here.
                a2sAngle = value;
                OnPropertyChanged();
            }
        }

        public double AsAngle
        {
            get => asAngle;

            set
            {
                asAngle = value;
                OnPropertyChanged();
            }
        }

        public double B1sLength
        {
            get => b1sLength;

            set
            {
                // The angles are recomputed from the vectors B1s and B2s, not from this length.
                // AngleBetween gives the signed angle in degrees from its first to its second
                // vector, so the minus sign yields the angle from the x axis to the vector: B1s =
                // (0, 1) gives B1sAngle 90.
                b1sLength = value;
                B1sAngle = -Vector.AngleBetween(B1s, new Vector(1, 0));
                B2sAngle = -Vector.AngleBetween(B2s, new Vector(1, 0));
                // BsAngle is the signed angle from B1s to B2s, for example 90 for B1s = (1, 0) and
                // B2s = (0, 1).
                BsAngle = Vector.AngleBetween(B1s, B2s);
                OnPropertyChanged();
            }
        }

        public double B2sLength
        {
            get => b2sLength;

            set
            {
                // Same recomputation as the B1s length, so either length refreshes all three
                // substrate angles.
                b2sLength = value;
                B1sAngle = -Vector.AngleBetween(B1s, new Vector(1, 0));
                B2sAngle = -Vector.AngleBetween(B2s, new Vector(1, 0));
                BsAngle = Vector.AngleBetween(B1s, B2s);
                OnPropertyChanged();
            }
        }

        public double B1sAngle
        {
            get => b1sAngle;

            set
            {
                // The angle setters only store and announce; the length setters write them, and
                // they do not move any vector.
                b1sAngle = value;
                OnPropertyChanged();
            }
        }

        public double B2sAngle
        {
            get => b2sAngle;

            set
            {
                b2sAngle = value;
                OnPropertyChanged();
            }
        }

        public double BsAngle
        {
            get => bsAngle;

            set
            {
                bsAngle = value;
                OnPropertyChanged();
            }
        }

        public double A1Length
        {
            get => a1Length;

            set
            {
                // The superlattice angles come from A1 and A2 the same way: A1 = (1, 0) gives
                // A1Angle 0, and with A2 = (0, 1) AAngle is 90.
                a1Length = value;
                A1Angle = -Vector.AngleBetween(A1, new Vector(1, 0));
                A2Angle = -Vector.AngleBetween(A2, new Vector(1, 0));
                AAngle = Vector.AngleBetween(A1, A2);
                OnPropertyChanged();
            }
        }

        public double A2Length
        {
            get => a2Length;

            set
            {
                // Either superlattice length refreshes all three angles.
                a2Length = value;
                A1Angle = -Vector.AngleBetween(A1, new Vector(1, 0));
                A2Angle = -Vector.AngleBetween(A2, new Vector(1, 0));
                AAngle = Vector.AngleBetween(A1, A2);
                OnPropertyChanged();
            }
        }

        public double A1Angle
        {
            get => a1Angle;

            set
            {
                a1Angle = value;
                OnPropertyChanged();
            }
        }

        public double A2Angle
        {
            get => a2Angle;

            set
            {
                a2Angle = value;
                OnPropertyChanged();
            }
        }

        public double AAngle
        {
            get => aAngle;

            set
            {
                aAngle = value;
                OnPropertyChanged();
            }
        }

        public double B1Length
        {
            get => b1Length;

            set
            {
                // Reciprocal superlattice angles come from B1 and B2 and are recomputed as for the
                // substrate.
                b1Length = value;
                B1Angle = -Vector.AngleBetween(B1, new Vector(1, 0));
                B2Angle = -Vector.AngleBetween(B2, new Vector(1, 0));
                BAngle = Vector.AngleBetween(B1, B2);
                OnPropertyChanged();
            }
        }

        public double B2Length
        {
            get => b2Length;

            set
            {
                // Either length refreshes B1Angle, B2Angle and BAngle.
                b2Length = value;
                B1Angle = -Vector.AngleBetween(B1, new Vector(1, 0));
                B2Angle = -Vector.AngleBetween(B2, new Vector(1, 0));
                BAngle = Vector.AngleBetween(B1, B2);
                OnPropertyChanged();
            }
        }

        public double B1Angle
        {
            get => b1Angle;

            set
            {
                b1Angle = value;
                OnPropertyChanged();
            }
        }

        public double B2Angle
        {
            get => b2Angle;

            set
            {
                b2Angle = value;
                OnPropertyChanged();
            }
        }

        public double BAngle
        {
            get => bAngle;

            set
            {
                bAngle = value;
                OnPropertyChanged();
            }
        }

        // Selected

        public object SelectedObject
        {
            get => selectedObject;

            set
            {
                // Assigning the object already selected does nothing, so the size fields are not
                // reseeded and no notification is raised.
                if (selectedObject != value)
                {
                    selectedObject = value;

                    switch (SelectedObject)
                    {
                        // Selecting a real-space point shows the real highlight around it and
                        // hides the reciprocal one, so only one highlight is visible.
                        case RealSubstrate realSubstrate:
                            RealSelectedRectangle.MakeSubstrateVisible(realSelectedRectangle, realSubstrate);
                            ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
                            break;
                        case RealEllipse realEllipse:
                            RealSelectedRectangle.MakeSuperlatticeVisible(realSelectedRectangle, realEllipse);
                            ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
                            break;

                        case ReciprocalSubstrate reciprocalSubstrate:
                            // The fields are written directly, not through the properties, so
                            // selecting a spot resizes nothing; the two names are then announced
                            // so the size boxes show the spot's own size.
                            reciprocalSubstrateWidth = reciprocalSubstrate.Width;
                            reciprocalSubstrateHeight = reciprocalSubstrate.Height;
                            OnPropertyChanged("ReciprocalSubstrateWidth");
                            OnPropertyChanged("ReciprocalSubstrateHeight");
                            ReciprocalSelectedRectangleSquare.MakeSubstrateVisible(reciprocalSelectedRectangleSquare, reciprocalSubstrate);
                            RealSelectedRectangle.Hide(realSelectedRectangle);
                            break;

                        case ReciprocalEllipseSquare reciprocalEllipse:
                            // Same seeding for a superlattice spot. It also lets the superlattice
                            // size setters act, because they check that SelectedObject is a
                            // ReciprocalEllipseSquare.
                            reciprocalSuperlatticeWidth = reciprocalEllipse.Width;
                            reciprocalSuperlatticeHeight = reciprocalEllipse.Height;
                            OnPropertyChanged("ReciprocalSuperlatticeWidth");
                            OnPropertyChanged("ReciprocalSuperlatticeHeight");
                            ReciprocalSelectedRectangleSquare.MakeSuperlatticeVisible(reciprocalSelectedRectangleSquare, reciprocalEllipse);
                            RealSelectedRectangle.Hide(realSelectedRectangle);
                            break;

                        // Selecting an image sets the main window's tab control named
                        // ColorTabControl to SelectedIndex 5; the element is looked up by name on
                        // each such selection.
                        case Image _:
                            ((TabControl)Application.Current.MainWindow.FindName("ColorTabControl")).SelectedIndex = 5;
                            RealSelectedRectangle.Hide(realSelectedRectangle);
                            ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
                            break;

                        // Null and any other object hide both highlight rectangles.
                        default:
                            RealSelectedRectangle.Hide(realSelectedRectangle);
                            ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
                            break;
                    }

                    OnPropertyChanged();
                }
            }
        }

        public object HoverElement
        {
            get => hoverElement;

            set
            {
                // The element is stored before any early return, so it is kept even while panning.
                hoverElement = value;

                // While the middle button is held the pressed pan cursor wins, and the return also
                // skips the notification at the end.
                if (IsMiddleMouseDown)
                {
                    ActualCursor = panPressedCursor;
                    return;
                }

                // Hover cursors change only in the Select and ShiftImage menus; in the others the
                // cursor chosen by SelectedMenu stays.
                if (SelectedMenu == SelectMenu.Select || SelectedMenu == SelectMenu.ShiftImage)
                    switch (hoverElement)
                    {
                        // All four spot types share selectEllipseCursor.
                        case RealSubstrate _:
                            ActualCursor = selectEllipseCursor;
                            break;

                        case RealEllipse _:
                            ActualCursor = selectEllipseCursor;
                            break;

                        case ReciprocalSubstrate _:
                            ActualCursor = selectEllipseCursor;
                            break;

                        case ReciprocalEllipseSquare _:
                            ActualCursor = selectEllipseCursor;
                            break;

                        // Hovering the bare canvas shows the rectangle-selection cursor, the same
                        // one SelectedMenu sets for Select.
                        case Canvas _:
                            ActualCursor = selectRectangleCursor;
                            break;

                        // Polygon, Polyline and Line children each map to their own cursor.
                        case Polygon _:
                            ActualCursor = selectUnitCellCursor;
                            break;

                        case Polyline _:
                            ActualCursor = selectArrowCursor;
                            break;

                        case Line _:
                            ActualCursor = selectGridCursor;
                            break;

                        case Image _:
                            // Over an image the cursor depends on the menu: a move cursor in
                            // ShiftImage, the image-selection cursor in Select.
                            if (SelectedMenu == SelectMenu.ShiftImage)
                                ActualCursor = moveHoverCursor;
                            if (SelectedMenu == SelectMenu.Select)
                                ActualCursor = selectImageCursor;

                            break;

                        // Any other element leaves the current cursor unchanged.
                        default:
                            break;
                    }

                OnPropertyChanged();
            }
        }

        public RealSubstrate SelectedRealSubstrate
        {
            get => selectedRealSubstrate;

            set
            {
                // These selection properties are plain stores that change neither SelectedObject
                // nor a highlight, though the size setters read SelectedRealSubstrate,
                // SelectedRealEllipse and SelectedReciprocalSubstrate.
                selectedRealSubstrate = value;
                OnPropertyChanged();
            }
        }

        public RealEllipse SelectedRealEllipse
        {
            get => selectedRealEllipse;

            set
            {
                selectedRealEllipse = value;
                OnPropertyChanged();
            }
        }

        public ReciprocalEllipseSquare SelectedReciprocalEllipse
        {
            get => selectedReciprocalEllipse;

            set
            {
                selectedReciprocalEllipse = value;
                OnPropertyChanged();
            }
        }

        public ReciprocalSubstrate SelectedReciprocalSubstrate
        {
            get => selectedReciprocalSubstrate;

            set
            {
                selectedReciprocalSubstrate = value;
                OnPropertyChanged();
            }
        }

        public Canvas SelectedCanvas
        {
            get => selectedCanvas;

            set
            {
                selectedCanvas = value;
                OnPropertyChanged();
            }
        }

        public SelectMenu SelectedMenu
        {
            get => selectedMenu;

            set
            {
                // Each menu sets its idle cursor at once; ShiftImage sets none and leaves the
                // cursor to HoverElement.
                selectedMenu = value;

                switch (SelectedMenu)
                {
                    case SelectMenu.Select:
                        // Select shows the rectangle-selection cursor until a hover changes it.
                        ActualCursor = selectRectangleCursor;
                        break;

                    case SelectMenu.Move:
                        ActualCursor = moveHoverCursor;
                        break;

                    case SelectMenu.Zoom:
                        ActualCursor = zoomCursor;
                        break;

                    case SelectMenu.Pan:
                        ActualCursor = panHoverCursor;
                        break;

                    case SelectMenu.ShiftImage:
                        break;

                    default:
                        break;
                }

                OnPropertyChanged();
            }
        }

        // Mouse

        public Point MousePosition
        {
            get => mousePosition;

            set
            {
                // The mouse state setters store and announce only.
                mousePosition = value;
                OnPropertyChanged();
            }
        }

        public Point MousePreviewPosition
        {
            get => mousePreviewPosition;

            set
            {
                mousePreviewPosition = value;
                OnPropertyChanged();
            }
        }

        public bool IsMouseDown
        {
            get => isMouseDown;

            set
            {
                isMouseDown = value;
                OnPropertyChanged();
            }
        }

        public bool IsMiddleMouseDown
        {
            get => isMiddleMouseDown;

            set
            {
                isMiddleMouseDown = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Unlike the other mouse flags, this one raises no change notification.
        /// </summary>
        public bool IsRightMouseDown { get => isRightMouseDown; set => isRightMouseDown = value; }

        public Cursor ActualCursor
        {
            get => actualCursor;

            set
            {
                actualCursor = value;
                OnPropertyChanged();
            }
        }

        // Order

        public int RealSubstrateOrder
        {
            get => realSubstrateOrder;

            set
            {
                // An unchanged order is ignored, which avoids a full clear and redraw of the real
                // canvas.
                if (realSubstrateOrder != value)
                {
                    realSubstrateOrder = value;
                    // The field is set before the call because UpdateRealOrder reads both orders
                    // through their properties.
                    UpdateRealOrder();
                    OnPropertyChanged();
                }
            }
        }

        public int RealSuperlatticeOrder
        {
            get => realSuperlatticeOrder;

            set
            {
                if (realSuperlatticeOrder != value)
                {
                    realSuperlatticeOrder = value;
                    UpdateRealOrder();
                    OnPropertyChanged();
                }
            }
        }

        public int ReciprocalSubstrateOrder
        {
            get => reciprocalSubstrateOrder;

            set
            {
                if (reciprocalSubstrateOrder != value)
                {
                    // The old order is kept for UpdateReciprocalOrder, which needs it to map spot
                    // sizes from the old grid to the new one.
                    var oldReciprocalSubstrateOrder = reciprocalSubstrateOrder;
                    reciprocalSubstrateOrder = value;

                    // The superlattice order is passed as both new and previous, so it raises no
                    // prompt and its branch copies each superlattice size to the same index with
                    // an offset of zero.
                    UpdateReciprocalOrder(
                        ReciprocalSubstrateOrder,
                        oldReciprocalSubstrateOrder,
                        ReciprocalSuperlatticeOrder,
                        ReciprocalSuperlatticeOrder);

                    OnPropertyChanged();
                }
            }
        }

        public int ReciprocalSuperlatticeOrder
        {
            get => reciprocalSuperlatticeOrder;

            set
            {
                if (reciprocalSuperlatticeOrder != value)
                {
                    // The substrate order is unchanged here, so its old and new values match and
                    // substrate sizes are copied one to one.
                    var oldReciprocalSubstrateOrder = reciprocalSubstrateOrder;
                    var oldReciprocalSuperlatticeOrder = reciprocalSuperlatticeOrder;
                    reciprocalSuperlatticeOrder = value;

                    UpdateReciprocalOrder(
                        ReciprocalSubstrateOrder,
                        oldReciprocalSubstrateOrder,
                        ReciprocalSuperlatticeOrder,
                        oldReciprocalSuperlatticeOrder);

                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The modes only choose which spots the size setters resize; nothing is redrawn here.
        /// </summary>
        public SpotSizesSubstrate SpotSizesSubstrateMode
        {
            get => spotSizesSubstrateMode;

            set
            {
                // Stored only; UpdateSpotSizes reads the mode the next time a reciprocal substrate
                // size is set.
                spotSizesSubstrateMode = value;
                OnPropertyChanged();
            }
        }

        public SpotSizes SpotSizesMode
        {
            get => spotSizesMode;

            set
            {
                // Stored only; the reciprocal superlattice size setters read it.
                spotSizesMode = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the real canvas for the current orders. Children go in drawing order: grids and
        /// points first, then unit cells, selection rectangles, arrows, labels and scale bar, so
        /// later ones draw on top.
        /// </summary>
        private void UpdateRealOrder()
        {
            // Both orders are checked on each call, so changing one order while the other is above
            // 79 asks about that other one again. Answering No returns before anything is cleared,
            // so the existing drawing stays.
            if (RealSubstrateOrder > 79)
            {
                var proceed = MessageBox.Show(string.Format("High orders are resource demanding. Do you want to proceed with {0}?", RealSubstrateOrder), string.Format("Substrate order: {0}", RealSubstrateOrder), MessageBoxButton.YesNo);
                if (proceed == MessageBoxResult.No)
                    return;
            }

            if (RealSuperlatticeOrder > 79)
            {
                var proceed = MessageBox.Show(string.Format("High orders are resource demanding. Do you want to proceed with {0}?", RealSuperlatticeOrder), string.Format("Superlattice order: {0}", RealSuperlatticeOrder), MessageBoxButton.YesNo);
                if (proceed == MessageBoxResult.No)
                    return;
            }

            // Clear removes every child, including shapes held in fields; those are added back
            // below as the same objects.
            realCanvas.Children?.Clear();

            // The grid is added before the points so it draws beneath them.
            realCanvas.AddSubstrateGrid(RealSubstrateOrder, A1s, A2s, GridSubstrateColor, GridSubstrateThickness);
            // The points are built from the stored sizes, offsets, colours and outline settings,
            // so the rebuild reproduces the current look.
            realCanvas.AddSubstrateLattice(
                RealSubstrateOrder,
                A1s,
                A2s,
                realSubstrateColorIn,
                RealSubstrateColorOut,
                RealSubstrateWidth,
                RealSubstrateHeight,
                OriginXOffsetSubstrate,
                OriginYOffsetSubstrate,
                OutlineSubstrateColor,
                OutlineSubstrateThickness);

            // The superlattice grid and ellipses come after the substrate ones and so draw above
            // them.
            realCanvas.AddSuperlatticeGrid(RealSuperlatticeOrder, A1, A2, GridSuperlatticeColor, GridSuperlatticeThickness);
            realCanvas.AddRealEllipses(
                RealSuperlatticeOrder,
                A1,
                A2,
                realSuperlatticeColorIn,
                RealSuperlatticeColorOut,
                RealSuperlatticeWidth,
                RealSuperlatticeHeight,
                OriginXOffsetSuperlattice,
                OriginYOffsetSuperlattice,
                OutlineSuperlatticeColor,
                OutlineSubstrateThickness);

            // Each angle is assigned to itself so its setter rotates the points just drawn.
            RealSubstrateAngle = RealSubstrateAngle;
            RealSuperlatticeAngle = RealSuperlatticeAngle;

            // Re-adding these field-held shapes keeps their thickness, colour and geometry; they
            // are not rebuilt.
            realCanvas.Children.Add(realSuperlatticeUnitCell);
            realCanvas.Children.Add(realSubstrateUnitCell);
            realCanvas.Children.Add(selectRealRectangle);
            realCanvas.Children.Add(realSelectedRectangle);
            realCanvas.Children.Add(realA1sArrow);
            realCanvas.Children.Add(realA2sArrow);
            realCanvas.Children.Add(realA1Arrow);
            realCanvas.Children.Add(realA2Arrow);
            realCanvas.Children.Add(a1ArrowLabel);
            realCanvas.Children.Add(a2ArrowLabel);
            realCanvas.Children.Add(s1ArrowLabel);
            realCanvas.Children.Add(s2ArrowLabel);
            realCanvas.Children.Add(latticeScaleBar);
            realCanvas.Children.Add(latticeScaleBarLabel);

            // Outline colours and thicknesses are applied again to the new points through the
            // canvas helpers.
            realCanvas.UpdateSubstrateOutlineColor(OutlineSubstrateColor);
            realCanvas.UpdateSuperlatticeSquareOutlineColor(OutlineSuperlatticeColor);
            realCanvas.ChangeSubstrateOutlineThickness(OutlineSubstrateThickness);
            realCanvas.ChangeSuperlatticeOutlineThickness(OutlineSuperlatticeThickness);

            // The new grids appear only if their show flags are set.
            if (ShowSubstrateGrid)
                realCanvas.ShowSubstrateGrid();
            if (ShowSuperlatticeGrid)
                realCanvas.ShowSuperlatticeGrid();
            // With the superlattice switched off, HideReal hides its newly drawn real-space parts.
            if (!ShowSuperlattice)
                HideSuperlattice.HideReal(realCanvas, ShowSuperlattice);
        }

        /// <summary>
        /// Rebuilds the reciprocal canvas for new orders and keeps the size of every spot that is
        /// still drawn. An order N gives a (2N+1) by (2N+1) grid of spots, and the smaller grid sits
        /// centred in the larger one.
        /// </summary>
        private void UpdateReciprocalOrder(int newSubstrateOrder, int previousSubstrateOrder, int newSuperlatticeOrder, int previousSuperlatticeOrder)
        {
            // Orders above 49 ask for confirmation first; answering No leaves the canvas as it is.
            if (newSubstrateOrder != previousSubstrateOrder && newSubstrateOrder > 49)
            {
                var proceed = MessageBox.Show(string.Format("High orders are resource demanding. Do you want to proceed with {0}?", newSubstrateOrder), string.Format("Substrate order: {0}", newSubstrateOrder), MessageBoxButton.YesNo);
                if (proceed == MessageBoxResult.No)
                    return;
            }

            // Only an order that actually changed can prompt, unlike the real-space rebuild, which
            // checks both orders each time.
            if (newSuperlatticeOrder != previousSuperlatticeOrder && newSuperlatticeOrder > 49)
            {
                var proceed = MessageBox.Show(string.Format("High orders are resource demanding. Do you want to proceed with {0}?", newSuperlatticeOrder), string.Format("Superlattice order: {0}", newSuperlatticeOrder), MessageBoxButton.YesNo);
                if (proceed == MessageBoxResult.No)
                    return;
            }

            // The spot sizes are taken before the canvas is cleared.
            var exportData = PopulateExportData();
            // Every child is removed, including shapes kept in fields, which are added back below.
            reciprocalCanvas.Children?.Clear();

            // New spots start at the size of the first old spot, or 300 when there was none.
            double substrateWidth = 300;
            double substrateHeight = 300;
            // Example: if the first old substrate spot was 20 by 30, the new spots start at 20 by
            // 30; an empty list leaves 300 by 300.
            if (exportData.ReciprocalEllipsesSubstrateExported.Count > 0)
            {
                substrateWidth = exportData.ReciprocalEllipsesSubstrateExported[0].Width;
                substrateHeight = exportData.ReciprocalEllipsesSubstrateExported[0].Height;
            }

            // All substrate spots are added with Domain.A.
            reciprocalCanvas.AddSubstrateSpots(newSubstrateOrder, B1s, B2s, Domain.A, SpotsColorSubstrate, substrateWidth, substrateHeight);

            double superlatticeWidth = 300;
            double superlatticeHeight = 300;
            // The start size for all four domains is taken from the first spot of domain A.
            if (exportData.ReciprocalEllipsesSquareAExported.Count > 0)
            {
                superlatticeWidth = exportData.ReciprocalEllipsesSquareAExported[0].Width;
                superlatticeHeight = exportData.ReciprocalEllipsesSquareAExported[0].Height;
            }

            // Domains are added D, C, B, A, so domain A draws on top.
            reciprocalCanvas.AddReciprocalEllipsesSquare(newSuperlatticeOrder, B1, B2, Domain.D, SpotsColorD, superlatticeWidth, superlatticeHeight);
            reciprocalCanvas.AddReciprocalEllipsesSquare(newSuperlatticeOrder, B1, B2, Domain.C, SpotsColorC, superlatticeWidth, superlatticeHeight);
            reciprocalCanvas.AddReciprocalEllipsesSquare(newSuperlatticeOrder, B1, B2, Domain.B, SpotsColorB, superlatticeWidth, superlatticeHeight);
            reciprocalCanvas.AddReciprocalEllipsesSquare(newSuperlatticeOrder, B1, B2, Domain.A, SpotsColorA, superlatticeWidth, superlatticeHeight);

            // The unit cells go in after the spots, domain A last, followed by the selection and
            // highlight rectangles.
            reciprocalCanvas.Children.Add(reciprocalSubstrateUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeDUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeCUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeBUnitCell);
            reciprocalCanvas.Children.Add(reciprocalSuperlatticeAUnitCell);
            reciprocalCanvas.Children.Add(selectReciprocalRectangle);
            reciprocalCanvas.Children.Add(reciprocalSelectedRectangleSquare);

            // The new spots are visible, so hidden domains are hidden again.
            reciprocalCanvas.HideSquare(Domain.D, ShowDomainD);
            reciprocalCanvas.HideSquare(Domain.C, ShowDomainC);
            reciprocalCanvas.HideSquare(Domain.B, ShowDomainB);
            reciprocalCanvas.HideSquare(Domain.A, ShowDomainA);

            // Each list follows the order of the canvas children, and the index arithmetic below
            // treats it as rows of 2N+1 spots.
            List<ReciprocalSubstrate> substrates = reciprocalCanvas.Children.OfType<ReciprocalSubstrate>().ToList();
            List<ReciprocalEllipseSquare> spotSquareD = reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>().Where(x => x.SelectedDomain == Domain.D).ToList();
            List<ReciprocalEllipseSquare> spotSquareC = reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>().Where(x => x.SelectedDomain == Domain.C).ToList();
            List<ReciprocalEllipseSquare> spotSquareB = reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>().Where(x => x.SelectedDomain == Domain.B).ToList();
            List<ReciprocalEllipseSquare> spotSquareA = reciprocalCanvas.Children.OfType<ReciprocalEllipseSquare>().Where(x => x.SelectedDomain == Domain.A).ToList();

            // The old grid maps into the middle of the new one, or is cropped to its middle. The
            // offset (N-P)*(2N+2) skips N-P full rows of 2N+1 spots plus N-P columns.
            if (previousSubstrateOrder < newSubstrateOrder)
            {
                // Example, old order 1 and new order 2: the old 3 by 3 grid lands in the 5 by 5
                // grid from index 6. Its rows start at 6, 11 and 16, and its last spot is index
                // 18. Spots outside keep the start size.
                int oldIndex = 0;
                for (int j = 0; j < 2 * previousSubstrateOrder + 1; j++)
                {
                    for (int i = 0; i < 2 * previousSubstrateOrder + 1; i++)
                    {
                        int index = (newSubstrateOrder - previousSubstrateOrder) * (2 * newSubstrateOrder + 2) + (2 * newSubstrateOrder + 1) * j + i;
                        substrates[index].Width = exportData.ReciprocalEllipsesSubstrateExported[oldIndex].Width;
                        substrates[index].Height = exportData.ReciprocalEllipsesSubstrateExported[oldIndex].Height;
                        oldIndex++;
                    }
                }
            }
            else
            {
                // This branch also covers equal orders, where the offset is zero and each size is
                // copied to the same index. Example, old order 2 and new order 1: the new spots
                // take old indices 6 to 8, 11 to 13 and 16 to 18, and the outer ring is dropped.
                int newIndex = 0;
                for (int j = 0; j < 2 * newSubstrateOrder + 1; j++)
                {
                    for (int i = 0; i < 2 * newSubstrateOrder + 1; i++)
                    {
                        int index = (previousSubstrateOrder - newSubstrateOrder) * (2 * previousSubstrateOrder + 2) + (2 * previousSubstrateOrder + 1) * j + i;
                        substrates[newIndex].Width = exportData.ReciprocalEllipsesSubstrateExported[index].Width;
                        substrates[newIndex].Height = exportData.ReciprocalEllipsesSubstrateExported[index].Height;
                        newIndex++;
                    }
                }
            }

            // All four domains hold the same number of spots, so one mapping serves them all.
            if (previousSuperlatticeOrder < newSuperlatticeOrder)
            {
                // Each domain's list is filled from its own exported list at the same index.
                int oldIndex = 0;
                for (int j = 0; j < 2 * previousSuperlatticeOrder + 1; j++)
                {
                    for (int i = 0; i < 2 * previousSuperlatticeOrder + 1; i++)
                    {
                        int index = (newSuperlatticeOrder - previousSuperlatticeOrder) * (2 * newSuperlatticeOrder + 2) + (2 * newSuperlatticeOrder + 1) * j + i;
                        spotSquareD[index].Width = exportData.ReciprocalEllipsesSquareDExported[oldIndex].Width;
                        spotSquareD[index].Height = exportData.ReciprocalEllipsesSquareDExported[oldIndex].Height;
                        spotSquareC[index].Width = exportData.ReciprocalEllipsesSquareCExported[oldIndex].Width;
                        spotSquareC[index].Height = exportData.ReciprocalEllipsesSquareCExported[oldIndex].Height;
                        spotSquareB[index].Width = exportData.ReciprocalEllipsesSquareBExported[oldIndex].Width;
                        spotSquareB[index].Height = exportData.ReciprocalEllipsesSquareBExported[oldIndex].Height;
                        spotSquareA[index].Width = exportData.ReciprocalEllipsesSquareAExported[oldIndex].Width;
                        spotSquareA[index].Height = exportData.ReciprocalEllipsesSquareAExported[oldIndex].Height;
                        oldIndex++;
                    }
                }
            }
            else
            {
                // Shrinking crops each domain's old grid to its middle, as for the substrate.
                int newIndex = 0;
                for (int j = 0; j < 2 * newSuperlatticeOrder + 1; j++)
                {
                    for (int i = 0; i < 2 * newSuperlatticeOrder + 1; i++)
                    {
                        int index = (previousSuperlatticeOrder - newSuperlatticeOrder) * (2 * previousSuperlatticeOrder + 2) + (2 * previousSuperlatticeOrder + 1) * j + i;
                        spotSquareD[newIndex].Width = exportData.ReciprocalEllipsesSquareDExported[index].Width;
                        spotSquareD[newIndex].Height = exportData.ReciprocalEllipsesSquareDExported[index].Height;
                        spotSquareC[newIndex].Width = exportData.ReciprocalEllipsesSquareCExported[index].Width;
                        spotSquareC[newIndex].Height = exportData.ReciprocalEllipsesSquareCExported[index].Height;
                        spotSquareB[newIndex].Width = exportData.ReciprocalEllipsesSquareBExported[index].Width;
                        spotSquareB[newIndex].Height = exportData.ReciprocalEllipsesSquareBExported[index].Height;
                        spotSquareA[newIndex].Width = exportData.ReciprocalEllipsesSquareAExported[index].Width;
                        spotSquareA[newIndex].Height = exportData.ReciprocalEllipsesSquareAExported[index].Height;
                        newIndex++;
                    }
                }
            }

            // Arrows, labels and the scale bar are added last so they draw above the spots.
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
            reciprocalCanvas.Children.Add(a1ArrowRecLabel);
            reciprocalCanvas.Children.Add(a2ArrowRecLabel);
            reciprocalCanvas.Children.Add(s1ArrowRecLabel);
            reciprocalCanvas.Children.Add(s2ArrowRecLabel);
            // The scale bar and its label are the last fixed children added.
            reciprocalCanvas.Children.Add(diffractionScaleBar);
            reciprocalCanvas.Children.Add(diffractionScaleBarLabel);

            // A loaded diffraction image goes back on top.
            if (ImageSrc != null)
                reciprocalCanvas.Children.Add(diffractionImage);
        }

        #endregion
    }
}

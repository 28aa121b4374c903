/*
 * Holds the display settings of the hexagonal lattice model and carries each change straight onto
 * the real and reciprocal canvases. Almost every setter stores its backing field, passes the value
 * to a static drawing helper or to the canvas itself, and then raises PropertyChanged. Paired
 * switches (both cells, both arrow groups, both scale bars, all six domains) set their members
 * through the member properties, while each member writes the paired backing field directly and
 * raises it, so a member never re-enters the paired setter. Canvas size setters redraw a whole
 * canvas through UpdateReciprocalDrawing or UpdateRealDrawing. Image offsets, view offsets and
 * scale-bar positions only store their values, which take effect at the next rebuild.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ProLEED.Model;
using ProLEED.Model.DiffractionImage;

namespace ProLEED.ViewModel
{
    /// <summary>
    /// View settings of the hexagonal model: sizes, thicknesses, visibility switches, image and
    /// scale bars.
    /// </summary>
    partial class HexagonalViewModel : ViewModelBase
    {
        #region Spot size modes and offsets

        /// <summary>
        /// Only stored; UpdateSpotSizes.UpdateSubstrate reads it the next time the substrate spot
        /// width or height is set, so changing the mode alone resizes nothing.
        /// </summary>
        public SpotSizesSubstrate SpotSizesSubstrateMode
        {
            get { return spotSizesSubstrateMode; }
            set
            {
                spotSizesSubstrateMode = value;
                OnPropertyChanged("SpotSizesSubstrateMode");
            }
        }

        /// <summary>
        /// Only stored; it reaches the canvas as an argument to UpdateSpotSizes.UpdateSuperlattice
        /// when a superlattice spot size is next set.
        /// </summary>
        public SpotSizes SpotSizesMode
        {
            get { return spotSizesMode; }
            set
            {
                spotSizesMode = value;
                OnPropertyChanged("SpotSizesMode");
            }
        }

        /// <summary>
        /// Both origin offsets are passed on every change, so setting one keeps the other.
        /// </summary>
        public double OriginXOffsetSubstrate
        {
            get { return originXOffsetSubstrate; }
            set
            {
                originXOffsetSubstrate = value;
                // The field is written before the call, so the OriginXOffsetSubstrate getter
                // already returns the new value and the canvas gets the new X with the current Y.
                realCanvas.UpdateSubstrateOrigin(OriginXOffsetSubstrate, OriginYOffsetSubstrate);
                OnPropertyChanged("OriginXOffsetSubstrate");
            }
        }

        public double OriginYOffsetSubstrate
        {
            get { return originYOffsetSubstrate; }
            set
            {
                originYOffsetSubstrate = value;
                // Same order as the X setter: the Y field is written first, so the canvas gets the
                // current X and the new Y.
                realCanvas.UpdateSubstrateOrigin(OriginXOffsetSubstrate, OriginYOffsetSubstrate);
                OnPropertyChanged("OriginYOffsetSubstrate");
            }
        }

        public double OriginXOffsetSuperlattice
        {
            get { return originXOffsetSuperlattice; }
            set
            {
                originXOffsetSuperlattice = value;
                // The superlattice origin is moved through its own canvas call, so changing it
                // leaves the substrate origin where it was.
                realCanvas.UpdateSuperlatticeOrigin(OriginXOffsetSuperlattice, OriginYOffsetSuperlattice);
                OnPropertyChanged("OriginXOffsetSuperlattice");
            }
        }

        public double OriginYOffsetSuperlattice
        {
            get { return originYOffsetSuperlattice; }
            set
            {
                originYOffsetSuperlattice = value;
                // The Y field is written first, so the new Y travels with the current superlattice
                // X.
                realCanvas.UpdateSuperlatticeOrigin(OriginXOffsetSuperlattice, OriginYOffsetSuperlattice);
                OnPropertyChanged("OriginYOffsetSuperlattice");
            }
        }

        #endregion

        #region Thicknesses

        public double OutlineUnitCellRealSubstrateThickness
        {
            get { return outlineUnitCellRealSubstrateThickness; }
            set
            {
                outlineUnitCellRealSubstrateThickness = value;
                // Only the stroke of the existing cell shape changes; its geometry is not
                // recomputed, so no redraw is needed.
                realSubstrateUnitCell.StrokeThickness = OutlineUnitCellRealSubstrateThickness;
                OnPropertyChanged("OutlineUnitCellRealSubstrateThickness");
            }
        }

        public double OutlineUnitCellRealSuperlatticeThickness
        {
            get { return outlineUnitCellRealSuperlatticeThickness; }
            set
            {
                outlineUnitCellRealSuperlatticeThickness = value;
                // Same as the substrate cell: the thickness goes onto the real superlattice cell
                // shape without a redraw.
                realSuperlatticeUnitCell.StrokeThickness = OutlineUnitCellRealSuperlatticeThickness;
                OnPropertyChanged("OutlineUnitCellRealSuperlatticeThickness");
            }
        }

        public double OutlineUnitCellReciprocalSubstrateThickness
        {
            get { return outlineUnitCellReciprocalSubstrateThickness; }
            set
            {
                outlineUnitCellReciprocalSubstrateThickness = value;
                // The reciprocal substrate cell is a single shape, so setting its stroke is
                // enough.
                reciprocalSubstrateUnitCell.StrokeThickness = OutlineUnitCellReciprocalSubstrateThickness;
                OnPropertyChanged("OutlineUnitCellReciprocalSubstrateThickness");
            }
        }

        /// <summary>
        /// Each domain A to F has its own outline thickness for its reciprocal unit cell.
        /// </summary>
        public double OutlineUnitCellReciprocalSuperlatticeAThickness
        {
            get { return outlineUnitCellReciprocalSuperlatticeAThickness; }
            set
            {
                outlineUnitCellReciprocalSuperlatticeAThickness = value;
                // Only domain A's cell gets this thickness; cells B to F keep their own values.
                reciprocalSuperlatticeAUnitCell.StrokeThickness = OutlineUnitCellReciprocalSuperlatticeAThickness;
                OnPropertyChanged("OutlineUnitCellReciprocalSuperlatticeAThickness");
            }
        }

        public double OutlineUnitCellReciprocalSuperlatticeBThickness
        {
            get { return outlineUnitCellReciprocalSuperlatticeBThickness; }
            set
            {
                outlineUnitCellReciprocalSuperlatticeBThickness = value;
                // Applies to the domain B cell only.
                reciprocalSuperlatticeBUnitCell.StrokeThickness = OutlineUnitCellReciprocalSuperlatticeBThickness;
                OnPropertyChanged("OutlineUnitCellReciprocalSuperlatticeBThickness");
            }
        }

        public double OutlineUnitCellReciprocalSuperlatticeCThickness
        {
            get { return outlineUnitCellReciprocalSuperlatticeCThickness; }
            set
            {
                outlineUnitCellReciprocalSuperlatticeCThickness = value;
                // Applies to the domain C cell only.
                reciprocalSuperlatticeCUnitCell.StrokeThickness = OutlineUnitCellReciprocalSuperlatticeCThickness;
                OnPropertyChanged("OutlineUnitCellReciprocalSuperlatticeCThickness");
            }
        }

        public double OutlineUnitCellReciprocalSuperlatticeDThickness
        {
            get { return outlineUnitCellReciprocalSuperlatticeDThickness; }
            set
            {
                outlineUnitCellReciprocalSuperlatticeDThickness = value;
                // Applies to the domain D cell only.
                reciprocalSuperlatticeDUnitCell.StrokeThickness = OutlineUnitCellReciprocalSuperlatticeDThickness;
                OnPropertyChanged("OutlineUnitCellReciprocalSuperlatticeDThickness");
            }
        }

        public double OutlineUnitCellReciprocalSuperlatticeEThickness
        {
            get { return outlineUnitCellReciprocalSuperlatticeEThickness; }
            set
            {
                outlineUnitCellReciprocalSuperlatticeEThickness = value;
                // Applies to the domain E cell only.
                reciprocalSuperlatticeEUnitCell.StrokeThickness = OutlineUnitCellReciprocalSuperlatticeEThickness;
                OnPropertyChanged("OutlineUnitCellReciprocalSuperlatticeEThickness");
            }
        }

        public double OutlineUnitCellReciprocalSuperlatticeFThickness
        {
            get { return outlineUnitCellReciprocalSuperlatticeFThickness; }
            set
            {
                outlineUnitCellReciprocalSuperlatticeFThickness = value;
                // Applies to the domain F cell only.
                reciprocalSuperlatticeFUnitCell.StrokeThickness = OutlineUnitCellReciprocalSuperlatticeFThickness;
                OnPropertyChanged("OutlineUnitCellReciprocalSuperlatticeFThickness");
            }
        }

        public double OutlineSubstrateThickness
        {
            get { return outlineSubstrateThickness; }
            set
            {
                outlineSubstrateThickness = value;
                // Unlike the unit cells, the substrate outline is not held as one shape field
                // here, so the thickness is handed to the real canvas to apply.
                realCanvas.ChangeSubstrateOutlineThickness(OutlineSubstrateThickness);
                OnPropertyChanged("OutlineSubstrateThickness");
            }
        }

        public double OutlineSuperlatticeThickness
        {
            get { return outlineSuperlatticeThickness; }
            set
            {
                outlineSuperlatticeThickness = value;
                // The superlattice outline thickness goes to the canvas through its own call,
                // separate from the substrate outline.
                realCanvas.ChangeSuperlatticeOutlineThickness(OutlineSuperlatticeThickness);
                OnPropertyChanged("OutlineSuperlatticeThickness");
            }
        }

        /// <summary>
        /// Both real substrate arrows share this thickness.
        /// </summary>
        public double A1sArrowThickness
        {
            get { return a1sArrowThickness; }
            set
            {
                a1sArrowThickness = value;
                // A2s has no thickness property of its own, so this setter must write both arrows;
                // the field is read directly, which gives the same value as the property.
                realA1sArrow.StrokeThickness = a1sArrowThickness;
                realA2sArrow.StrokeThickness = a1sArrowThickness;
                OnPropertyChanged("A1sArrowThickness");
            }
        }

        /// <summary>
        /// Both real superlattice arrows share this thickness.
        /// </summary>
        public double A1ArrowThickness
        {
            get { return a1ArrowThickness; }
            set
            {
                a1ArrowThickness = value;
                // The two superlattice arrows are written together for the same reason as the
                // substrate pair.
                realA1Arrow.StrokeThickness = a1ArrowThickness;
                realA2Arrow.StrokeThickness = a1ArrowThickness;
                OnPropertyChanged("A1ArrowThickness");
            }
        }

        /// <summary>
        /// Both reciprocal substrate arrows share this thickness.
        /// </summary>
        public double B1sArrowThickness
        {
            get { return b1sArrowThickness; }
            set
            {
                b1sArrowThickness = value;
                // Both reciprocal substrate arrows take this one value; there is no separate b2
                // thickness.
                reciprocalB1sArrow.StrokeThickness = b1sArrowThickness;
                reciprocalB2sArrow.StrokeThickness = b1sArrowThickness;
                OnPropertyChanged("B1sArrowThickness");
            }
        }

        /// <summary>
        /// One thickness per domain A to F, used for both its b1 and b2 arrows.
        /// </summary>
        public double B1ArrowThicknessA
        {
            get { return b1ArrowThicknessA; }
            set
            {
                b1ArrowThicknessA = value;
                // Each domain has its own arrow pair; this setter touches only domain A's b1 and
                // b2.
                reciprocalB1ArrowA.StrokeThickness = b1ArrowThicknessA;
                reciprocalB2ArrowA.StrokeThickness = b1ArrowThicknessA;
                OnPropertyChanged("B1ArrowThicknessA");
            }
        }

        public double B1ArrowThicknessB
        {
            get { return b1ArrowThicknessB; }
            set
            {
                b1ArrowThicknessB = value;
                // Touches only domain B's pair.
                reciprocalB1ArrowB.StrokeThickness = b1ArrowThicknessB;
                reciprocalB2ArrowB.StrokeThickness = b1ArrowThicknessB;
                OnPropertyChanged("B1ArrowThicknessB");
            }
        }

        public double B1ArrowThicknessC
        {
            get { return b1ArrowThicknessC; }
            set
            {
                b1ArrowThicknessC = value;
                // Touches only domain C's pair.
                reciprocalB1ArrowC.StrokeThickness = b1ArrowThicknessC;
                reciprocalB2ArrowC.StrokeThickness = b1ArrowThicknessC;
                OnPropertyChanged("B1ArrowThicknessC");
            }
        }

        public double B1ArrowThicknessD
        {
            get { return b1ArrowThicknessD; }
            set
            {
                b1ArrowThicknessD = value;
                // Touches only domain D's pair.
                reciprocalB1ArrowD.StrokeThickness = b1ArrowThicknessD;
                reciprocalB2ArrowD.StrokeThickness = b1ArrowThicknessD;
                OnPropertyChanged("B1ArrowThicknessD");
            }
        }

        public double B1ArrowThicknessE
        {
            get { return b1ArrowThicknessE; }
            set
            {
                b1ArrowThicknessE = value;
                // Touches only domain E's pair.
                reciprocalB1ArrowE.StrokeThickness = b1ArrowThicknessE;
                reciprocalB2ArrowE.StrokeThickness = b1ArrowThicknessE;
                OnPropertyChanged("B1ArrowThicknessE");
            }
        }

        public double B1ArrowThicknessF
        {
            get { return b1ArrowThicknessF; }
            set
            {
                b1ArrowThicknessF = value;
                // Touches only domain F's pair.
                reciprocalB1ArrowF.StrokeThickness = b1ArrowThicknessF;
                reciprocalB2ArrowF.StrokeThickness = b1ArrowThicknessF;
                OnPropertyChanged("B1ArrowThicknessF");
            }
        }

        public double GridSubstrateThickness
        {
            get { return gridSubstrateThickness; }
            set
            {
                gridSubstrateThickness = value;
                // Only the line thickness of the substrate grid changes; where the grid lines lie
                // is set by UpdateSubstrateGridPositions during a real redraw.
                realCanvas.UpdateSubstrateGridThickness(GridSubstrateThickness);
                OnPropertyChanged("GridSubstrateThickness");
            }
        }

        public double GridSuperlatticeThickness
        {
            get { return gridSuperlatticeThickness; }
            set
            {
                gridSuperlatticeThickness = value;
                // The superlattice grid thickness is passed to the canvas separately from the
                // substrate grid.
                realCanvas.UpdateSuperlatticeGridThickness(GridSuperlatticeThickness);
                OnPropertyChanged("GridSuperlatticeThickness");
            }
        }

        /// <summary>
        /// The arrow font sizes redraw only the arrows whose labels use them.
        /// </summary>
        public double ArrowRealSubstrateFontSize
        {
            get { return arrowRealSubstrateFontSize; }
            set
            {
                arrowRealSubstrateFontSize = value;
                // Each arrow is redrawn from its vector with the new font size, so its label is
                // placed for the new text size; a1ArrowLabel goes with A1s and a2ArrowLabel with
                // A2s.
                RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel, ArrowRealSubstrateFontSize);
                RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel, ArrowRealSubstrateFontSize);
                OnPropertyChanged("ArrowRealSubstrateFontSize");
            }
        }

        public double ArrowRealSuperlatticeFontSize
        {
            get { return arrowRealSuperlatticeFontSize; }
            set
            {
                arrowRealSuperlatticeFontSize = value;
                // The superlattice arrows carry the s1 and s2 labels, which are distinct from the
                // substrate a1 and a2 labels.
                RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel, ArrowRealSuperlatticeFontSize);
                RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel, ArrowRealSuperlatticeFontSize);
                OnPropertyChanged("ArrowRealSuperlatticeFontSize");
            }
        }

        public double ArrowRecSubstrateFontSize
        {
            get { return arrowRecSubstrateFontSize; }
            set
            {
                arrowRecSubstrateFontSize = value;
                // The reciprocal substrate arrows are drawn with Domain.A, the same domain
                // argument used in UpdateReciprocalDrawing and ShowReciprocalSubstrateArrows.
                ReciprocalArrow.UpdateHex(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A, a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.UpdateHex(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A, a2ArrowRecLabel, ArrowRecSubstrateFontSize);
                OnPropertyChanged("ArrowRecSubstrateFontSize");
            }
        }

        /// <summary>
        /// Only the domain A superlattice arrows carry labels, so only they are redrawn.
        /// </summary>
        public double ArrowRecSuperlatticeFontSize
        {
            get { return arrowRecSuperlatticeFontSize; }
            set
            {
                arrowRecSuperlatticeFontSize = value;
                // Arrows of domains B to F are drawn without label or font size, so a font change
                // does not need to touch them.
                ReciprocalArrow.UpdateHex(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.UpdateHex(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                OnPropertyChanged("ArrowRecSuperlatticeFontSize");
            }
        }

        #endregion

        #region Spot and canvas sizes

        /// <summary>
        /// With a fixed ratio the height field follows the width directly, so the height setter
        /// does not run the spot update a second time.
        /// </summary>
        public double ReciprocalSubstrateWidth
        {
            get { return reciprocalSubstrateWidth; }
            set
            {
                // Example: with a fixed ratio, setting the width to 12 writes 12 into both fields
                // and calls UpdateSubstrate once with 12 by 12.
                reciprocalSubstrateWidth = value;
                if (IsRatioFixed)
                {
                    reciprocalSubstrateHeight = value;
                    OnPropertyChanged("ReciprocalSubstrateHeight");
                }
                // The spot-size mode and the selected substrate spot go to UpdateSpotSizes, which
                // applies the size to the reciprocal canvas; both fields are already final here.
                UpdateSpotSizes.UpdateSubstrate(SpotSizesSubstrateMode, reciprocalCanvas, ReciprocalSubstrateWidth, ReciprocalSubstrateHeight, SelectedReciprocalSubstrate);
                OnPropertyChanged("ReciprocalSubstrateWidth");

                // The selection rectangle is refitted only while a substrate spot is the selected
                // object, so it keeps framing that spot at its new size.
                if (SelectedObject is ReciprocalSubstrate reciSub)
                {
                    Rectangles.ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciSub);
                }
            }
        }

        public double ReciprocalSubstrateHeight
        {
            get { return reciprocalSubstrateHeight; }
            set
            {
                // Mirror of the width setter: the width field is written directly when the ratio
                // is fixed, so only one spot update runs.
                reciprocalSubstrateHeight = value;
                if (IsRatioFixed)
                {
                    reciprocalSubstrateWidth = value;
                    OnPropertyChanged("ReciprocalSubstrateWidth");
                }
                // Runs once with both fields final, whether or not the ratio is fixed.
                UpdateSpotSizes.UpdateSubstrate(SpotSizesSubstrateMode, reciprocalCanvas, ReciprocalSubstrateWidth, ReciprocalSubstrateHeight, SelectedReciprocalSubstrate);
                OnPropertyChanged("ReciprocalSubstrateHeight");

                // Refit only applies when the selected object is a substrate spot.
                if (SelectedObject is ReciprocalSubstrate reciSub)
                {
                    Rectangles.ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, reciSub);
                }
            }
        }

        /// <summary>
        /// The superlattice spot size is taken only while a hexagonal spot is selected; the spot
        /// size mode decides which spots of the six domains are resized with it.
        /// </summary>
        public double ReciprocalSuperlatticeWidth
        {
            get { return reciprocalSuperlatticeWidth; }
            set
            {
                // With any other selection the value is dropped: neither field nor canvas changes
                // and no change is raised.
                if (SelectedObject is ReciprocalEllipseHex reciEllipse)
                {
                    reciprocalSuperlatticeWidth = value;
                    if (IsRatioFixed)
                    {
                        reciprocalSuperlatticeHeight = value;
                        OnPropertyChanged("ReciprocalSuperlatticeHeight");
                    }
                    // The selected ellipse is passed so the update can start from that spot;
                    // SpotSizesMode decides how far the size spreads.
                    UpdateSpotSizes.UpdateSuperlattice(SpotSizesMode, reciprocalCanvas, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight, reciEllipse);
                    OnPropertyChanged("ReciprocalSuperlatticeWidth");

                    // No further type check is needed here; the outer test already guarantees a
                    // hexagonal spot is selected.
                    Rectangles.ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciEllipse);
                }
            }
        }

        public double ReciprocalSuperlatticeHeight
        {
            get { return reciprocalSuperlatticeHeight; }
            set
            {
                // Same guard as the width: without a selected hexagonal spot the height is
                // ignored.
                if (SelectedObject is ReciprocalEllipseHex reciEllipse)
                {
                    reciprocalSuperlatticeHeight = value;
                    if (IsRatioFixed)
                    {
                        // Writing the width field directly keeps the width setter, and its second
                        // spot update, from running.
                        reciprocalSuperlatticeWidth = value;
                        OnPropertyChanged("ReciprocalSuperlatticeWidth");
                    }
                    UpdateSpotSizes.UpdateSuperlattice(SpotSizesMode, reciprocalCanvas, ReciprocalSuperlatticeWidth, ReciprocalSuperlatticeHeight, reciEllipse);
                    OnPropertyChanged("ReciprocalSuperlatticeHeight");

                    // The rectangle follows the spot after its height changed.
                    Rectangles.ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, reciEllipse);
                }
            }
        }

        /// <summary>
        /// Real-space sizes apply to the whole lattice; a fixed ratio keeps width and height equal.
        /// </summary>
        public double RealSubstrateWidth
        {
            get { return realSubstrateWidth; }
            set
            {
                // Example: with a fixed ratio, a width of 8 sets both fields to 8 and
                // UpdateLatticeSizes resizes every substrate point to 8 by 8.
                realSubstrateWidth = value;
                if (IsRatioFixed)
                {
                    realSubstrateHeight = value;
                    OnPropertyChanged("RealSubstrateHeight");
                }
                // The lattice-wide update runs whatever is selected; only the selection rectangle
                // below depends on a selection.
                UpdateLatticeSizes.UpdateSubstrate(realCanvas, RealSubstrateWidth, RealSubstrateHeight);
                OnPropertyChanged("RealSubstrateWidth");

                // Without a selected substrate point there is no rectangle to refit.
                if (SelectedRealSubstrate != null)
                {
                    Rectangles.RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, SelectedRealSubstrate);
                }
            }
        }

        public double RealSubstrateHeight
        {
            get { return realSubstrateHeight; }
            set
            {
                // Mirror of the width setter, with the width field following when the ratio is
                // fixed.
                realSubstrateHeight = value;
                if (IsRatioFixed)
                {
                    realSubstrateWidth = value;
                    OnPropertyChanged("RealSubstrateWidth");
                }
                // One lattice update with both fields already final.
                UpdateLatticeSizes.UpdateSubstrate(realCanvas, RealSubstrateWidth, RealSubstrateHeight);
                OnPropertyChanged("RealSubstrateHeight");

                if (SelectedRealSubstrate != null)
                {
                    Rectangles.RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, SelectedRealSubstrate);
                }
            }
        }

        public double RealSuperlatticeWidth
        {
            get { return realSuperlatticeWidth; }
            set
            {
                // Superlattice points are resized separately from the substrate points.
                realSuperlatticeWidth = value;
                if (IsRatioFixed)
                {
                    realSuperlatticeHeight = value;
                    OnPropertyChanged("RealSuperlatticeHeight");
                }
                // Applies to every superlattice point on the real canvas.
                UpdateLatticeSizes.UpdateSuperlattice(realCanvas, RealSuperlatticeWidth, RealSuperlatticeHeight);
                OnPropertyChanged("RealSuperlatticeWidth");

                // The rectangle is refitted only while a superlattice point is selected.
                if (SelectedRealEllipse != null)
                {
                    Rectangles.RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, SelectedRealEllipse);
                }
            }
        }

        public double RealSuperlatticeHeight
        {
            get { return realSuperlatticeHeight; }
            set
            {
                // Mirror of the superlattice width setter.
                realSuperlatticeHeight = value;
                if (IsRatioFixed)
                {
                    realSuperlatticeWidth = value;
                    OnPropertyChanged("RealSuperlatticeWidth");
                }
                // One update with both sizes final.
                UpdateLatticeSizes.UpdateSuperlattice(realCanvas, RealSuperlatticeWidth, RealSuperlatticeHeight);
                OnPropertyChanged("RealSuperlatticeHeight");

                if (SelectedRealEllipse != null)
                {
                    Rectangles.RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, SelectedRealEllipse);
                }
            }
        }

        /// <summary>
        /// The angle is absolute: every substrate point gets a new rotation by this angle.
        /// </summary>
        public double RealSubstrateAngle
        {
            get { return realSubstrateAngle; }
            set
            {
                realSubstrateAngle = value;
                // OfType picks only the substrate points, so ellipses, arrows and other canvas
                // children keep their transforms. Each point's earlier RenderTransform is
                // replaced, so setting 30 and then 45 leaves 45, not 75.
                foreach (RealSubstrate realSubstrate in realCanvas.Children.OfType<RealSubstrate>())
                {
                    realSubstrate.RenderTransform = new RotateTransform(RealSubstrateAngle);
                }
                OnPropertyChanged("RealSubstrateAngle");
            }
        }

        public double RealSuperlatticeAngle
        {
            get { return realSuperlatticeAngle; }
            set
            {
                realSuperlatticeAngle = value;
                // Only RealEllipse children are rotated; the substrate points keep their own
                // angle.
                foreach (RealEllipse realEllipse in realCanvas.Children.OfType<RealEllipse>())
                {
                    realEllipse.RenderTransform = new RotateTransform(RealSuperlatticeAngle);
                }
                OnPropertyChanged("RealSuperlatticeAngle");
            }
        }

        /// <summary>
        /// The diffraction image is moved by half the size change so it stays centred. With a
        /// fixed ratio the width field follows, then the whole reciprocal drawing of the six
        /// domains is placed again for the new size.
        /// </summary>
        public double ReciprocalCanvasHeight
        {
            get { return reciprocalCanvasHeight; }
            set
            {
                // The old height is needed to know how far the canvas grows, since the field is
                // overwritten on the next line.
                double oldHeight = reciprocalCanvasHeight;
                reciprocalCanvasHeight = value;

                // These tests run after the height field was written, so they compare the current
                // width with the new height. Example: width 500, height 400 set to 500 with a
                // fixed ratio takes this branch and adds (500 - 400) / 2 = 50 to the X offset.
                if (isRatioFixed && ReciprocalCanvasWidth == ReciprocalCanvasHeight)
                {
                    ImageXOff = ImageXOff + (value - oldHeight) / 2;
                }
                // Example: a fixed-ratio 500 by 500 canvas set to 600 leaves width 500 against
                // height 600, so this branch adds (600 - 500) / 2 = 50 to the X offset, matching
                // the width growth to come.
                if (isRatioFixed && ReciprocalCanvasWidth != ReciprocalCanvasHeight)
                {
                    ImageXOff = ImageXOff + (value - ReciprocalCanvasWidth) / 2;
                }
                // Applied whether or not the ratio is fixed. Example: a height going from 400 to
                // 600 moves the image down by 100.
                ImageYOff = ImageYOff + (value - oldHeight) / 2;
                // The offset setters only store values, so the image matrix has to be rebuilt here
                // for the new offsets to show.
                diffImageTransform.Matrix = DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);

                // The width field and canvas width are written directly, not through
                // ReciprocalCanvasWidth, so the offsets are not shifted a second time and the
                // drawing is not redone twice.
                if (IsRatioFixed)
                {
                    reciprocalCanvasWidth = value;
                    reciprocalCanvas.Width = value;
                    OnPropertyChanged("ReciprocalCanvasWidth");
                }
                reciprocalCanvas.Height = value;
                // Called once, after both sides have their final size, so every spot, cell, arrow
                // and the scale bar is placed for the new canvas.
                UpdateReciprocalDrawing();

                OnPropertyChanged("ReciprocalCanvasHeight");
            }
        }

        public double ReciprocalCanvasWidth
        {
            get { return reciprocalCanvasWidth; }
            set
            {
                // Kept before overwriting so the X shift can be computed from the growth.
                double oldWidth = reciprocalCanvasWidth;
                reciprocalCanvasWidth = value;

                // Always applied. Example: a width going from 500 to 700 moves the image right by
                // 100.
                ImageXOff = ImageXOff + (value - oldWidth) / 2;
                // The comparison sees the new width against the current height. Example: width
                // 400, height 500 set to 500 adds (500 - 400) / 2 = 50 to the Y offset.
                if (isRatioFixed && ReciprocalCanvasWidth == ReciprocalCanvasHeight)
                {
                    ImageYOff = ImageYOff + (value - oldWidth) / 2;
                }
                // Example: a fixed-ratio 500 by 500 canvas set to 600 adds (600 - 500) / 2 = 50 to
                // the Y offset, matching the height growth to come.
                if (isRatioFixed && ReciprocalCanvasWidth != ReciprocalCanvasHeight)
                {
                    ImageYOff = ImageYOff + (value - ReciprocalCanvasHeight) / 2;
                }
                // Rebuilt so the shifted offsets reach the image.
                diffImageTransform.Matrix = DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);

                // The height is written through its field and the canvas directly, so the height
                // setter's offset shifts and redraw do not run as well.
                if (IsRatioFixed)
                {
                    reciprocalCanvasHeight = value;
                    reciprocalCanvas.Height = value;
                    OnPropertyChanged("ReciprocalCanvasHeight");
                }
                reciprocalCanvas.Width = value;
                // One redraw after both sides are final.
                UpdateReciprocalDrawing();

                OnPropertyChanged("ReciprocalCanvasWidth");
            }
        }

        /// <summary>
        /// The real canvas has no image; with a fixed ratio the width field follows the height.
        /// </summary>
        public double RealCanvasHeight
        {
            get { return realCanvasHeight; }
            set
            {
                // The real canvas has no image, so no offsets are shifted when it is resized.
                realCanvasHeight = value;
                if (IsRatioFixed)
                {
                    // Field and canvas are set directly, keeping the width setter from running a
                    // second redraw.
                    realCanvasWidth = value;
                    realCanvas.Width = value;
                    OnPropertyChanged("RealCanvasWidth");
                }
                realCanvas.Height = value;
                // Called once with both sides final.
                UpdateRealDrawing();

                OnPropertyChanged("RealCanvasHeight");
            }
        }

        public double RealCanvasWidth
        {
            get { return realCanvasWidth; }
            set
            {
                realCanvasWidth = value;
                if (IsRatioFixed)
                {
                    // Mirror of the height setter: the height follows through its field.
                    realCanvasHeight = value;
                    realCanvas.Height = value;
                    OnPropertyChanged("RealCanvasHeight");
                }
                realCanvas.Width = value;
                // One redraw for the new size.
                UpdateRealDrawing();

                OnPropertyChanged("RealCanvasWidth");
            }
        }

        /// <summary>
        /// Places spots, unit cells, arrows and scale bar of the reciprocal canvas for its current
        /// size, and refits the selection rectangle.
        /// </summary>
        private void UpdateReciprocalDrawing()
        {
            // Positions are recomputed first and take both canvases with all eight vectors, so the
            // spots exist at their new places before the cells, arrows and selection rectangle
            // below are fitted.
            Calculations.UpdateSubstratePositions(realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);
            Calculations.UpdateSuperlatticePositionsHex(realCanvas, reciprocalCanvas, A1, A2, B1, B2);
            ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
            // Each domain has its own unit-cell helper type, all given the same B1 and B2.
            ReciprocalSuperlatticeAUnitCell.UpdateHex(reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
            ReciprocalSuperlatticeBUnitCell.UpdateHex(reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
            ReciprocalSuperlatticeCUnitCell.UpdateHex(reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
            ReciprocalSuperlatticeDUnitCell.UpdateHex(reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
            ReciprocalSuperlatticeEUnitCell.UpdateHex(reciprocalSuperlatticeEUnitCell, reciprocalCanvas, B1, B2);
            ReciprocalSuperlatticeFUnitCell.UpdateHex(reciprocalSuperlatticeFUnitCell, reciprocalCanvas, B1, B2);
            // Only the substrate arrows and the domain A superlattice arrows are given labels and
            // font sizes; the calls for B to F below pass neither.
            ReciprocalArrow.UpdateHex(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A, a1ArrowRecLabel, ArrowRecSubstrateFontSize);
            ReciprocalArrow.UpdateHex(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A, a2ArrowRecLabel, ArrowRecSubstrateFontSize);
            ReciprocalArrow.UpdateHex(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
            ReciprocalArrow.UpdateHex(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
            ReciprocalArrow.UpdateHex(reciprocalB1ArrowB, B1, reciprocalCanvas, Domain.B);
            ReciprocalArrow.UpdateHex(reciprocalB2ArrowB, B2, reciprocalCanvas, Domain.B);
            ReciprocalArrow.UpdateHex(reciprocalB1ArrowC, B1, reciprocalCanvas, Domain.C);
            ReciprocalArrow.UpdateHex(reciprocalB2ArrowC, B2, reciprocalCanvas, Domain.C);
            ReciprocalArrow.UpdateHex(reciprocalB1ArrowD, B1, reciprocalCanvas, Domain.D);
            ReciprocalArrow.UpdateHex(reciprocalB2ArrowD, B2, reciprocalCanvas, Domain.D);
            ReciprocalArrow.UpdateHex(reciprocalB1ArrowE, B1, reciprocalCanvas, Domain.E);
            ReciprocalArrow.UpdateHex(reciprocalB2ArrowE, B2, reciprocalCanvas, Domain.E);
            ReciprocalArrow.UpdateHex(reciprocalB1ArrowF, B1, reciprocalCanvas, Domain.F);
            ReciprocalArrow.UpdateHex(reciprocalB2ArrowF, B2, reciprocalCanvas, Domain.F);
            // The bar is drawn with its stored position, so position changes made through the X
            // and Y position setters show up here.
            DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel,
                ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionXPos,
                ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);

            // A substrate spot gets the substrate refit.
            if (SelectedObject is ReciprocalSubstrate substrate)
            {
                Rectangles.ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, substrate);
            }
            // A hexagonal superlattice spot gets the superlattice refit; with any other selection
            // the rectangle is left alone.
            if (SelectedObject is ReciprocalEllipseHex superlattice)
            {
                Rectangles.ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, superlattice);
            }
        }

        /// <summary>
        /// Places points, unit cells, arrows, grids and scale bar of the real canvas for its
        /// current size, and refits the selection rectangle.
        /// </summary>
        private void UpdateRealDrawing()
        {
            // The same two position calls as in UpdateReciprocalDrawing, so both canvases are
            // placed again whichever canvas was resized.
            Calculations.UpdateSubstratePositions(realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);
            Calculations.UpdateSuperlatticePositionsHex(realCanvas, reciprocalCanvas, A1, A2, B1, B2);
            // The real cells are built from the real vectors, A1s and A2s for the substrate and A1
            // and A2 for the superlattice.
            RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
            RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);
            // All four real arrows are redrawn with their labels and the stored font sizes.
            RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel, ArrowRealSubstrateFontSize);
            RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel, ArrowRealSubstrateFontSize);
            RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel, ArrowRealSuperlatticeFontSize);
            RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel, ArrowRealSuperlatticeFontSize);
            // The grids are rebuilt from the stored order and the vectors of their lattice.
            Calculations.UpdateSubstrateGridPositions(realCanvas, RealSubstrateOrder, A1s, A2s);
            Calculations.UpdateSuperlatticeGridPositions(realCanvas, RealSuperlatticeOrder, A1, A2);
            // Redrawn with its stored size, position and font, which also applies a position set
            // earlier through the position setters.
            LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel,
                ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeXPos,
                ScaleBarLatticeYPos, ScaleBarLatticeFontSize);

            // The selected substrate point gets its rectangle refitted.
            if (SelectedObject is RealSubstrate substrate)
            {
                Rectangles.RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, substrate);
            }
            // The selected superlattice point gets its rectangle refitted; any other selection
            // leaves the rectangle as it is.
            if (SelectedObject is RealEllipse superlattice)
            {
                Rectangles.RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice);
            }
        }

        #endregion

        #region View state

        /// <summary>
        /// The offsets are kept in unscaled canvas units and multiplied by the scale, so set the
        /// offsets before the scale.
        /// </summary>
        public double ScaleReal
        {
            get { return scaleReal; }
            set
            {
                scaleReal = value;
                // A uniform scale with the stored offsets multiplied in. Example: scale 2 with
                // offsets 10 and -5 gives a translation of 20 and -10.
                realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
                // The same transform object is assigned again after its matrix is replaced.
                realCanvas.RenderTransform = realMatrixTransform;
                OnPropertyChanged("ScaleReal");
            }
        }

        public double OffXReal
        {
            get { return offXReal; }
            set
            {
                // No transform is built here; the new X offset shows only when ScaleReal is next
                // set.
                offXReal = value;
                OnPropertyChanged("OffXReal");
            }
        }

        public double OffYReal
        {
            get { return offYReal; }
            set
            {
                // Stored only, like the X offset.
                offYReal = value;
                OnPropertyChanged("OffYReal");
            }
        }

        public double ScaleRec
        {
            get { return scaleRec; }
            set
            {
                scaleRec = value;
                // Same construction as the real canvas. Example: scale 0.5 with offset X 40 gives
                // a translation of 20.
                recMatrixTransform.Matrix = new Matrix(ScaleRec, 0, 0, ScaleRec, OffXRec * ScaleRec, OffYRec * ScaleRec);
                reciprocalCanvas.RenderTransform = recMatrixTransform;
                OnPropertyChanged("ScaleRec");
            }
        }

        public double OffXRec
        {
            get { return offXRec; }
            set
            {
                // Stored only; it reaches the canvas when ScaleRec is next set.
                offXRec = value;
                OnPropertyChanged("OffXRec");
            }
        }

        public double OffYRec
        {
            get { return offYRec; }
            set
            {
                // Stored only, like the X offset.
                offYRec = value;
                OnPropertyChanged("OffYRec");
            }
        }

        public int UndoCount
        {
            get { return undoCount; }
            set
            {
                // Stores and raises only; nothing on the canvases changes.
                undoCount = value;
                OnPropertyChanged("UndoCount");
            }
        }

        public int RedoCount
        {
            get { return redoCount; }
            set
            {
                // Stores and raises only.
                redoCount = value;
                OnPropertyChanged("RedoCount");
            }
        }

        /// <summary>
        /// Only stores the flag; the size setters read it.
        /// </summary>
        public bool IsRatioFixed
        {
            get { return isRatioFixed; }
            set
            {
                isRatioFixed = value;
                OnPropertyChanged("IsRatioFixed");
            }
        }

        public bool IsA1Fixed
        {
            get { return isA1Fixed; }
            set
            {
                // Stores and raises the flag only; no setter in this part reads it.
                isA1Fixed = value;
                OnPropertyChanged("IsA1Fixed");
            }
        }

        public bool IsCommensurate
        {
            get { return isCommensurate; }
            set
            {
                // Stores and raises the flag only.
                isCommensurate = value;
                OnPropertyChanged("IsCommensurate");
            }
        }

        #endregion

        #region Visibility of superlattice and domains

        /// <summary>
        /// Turning the superlattice on shows domain A alone; turning it off hides all six domains.
        /// </summary>
        public bool ShowSuperlattice
        {
            get { return showSuperlattice; }
            set
            {
                showSuperlattice = value;
                // The real-space superlattice is shown or hidden as a whole; the reciprocal side
                // is handled domain by domain below.
                HideSuperlattice.HideReal(realCanvas, ShowSuperlattice);

                // The domain properties are used, not their fields, so each domain's reciprocal
                // elements are hidden or shown. Trace for turning on: A becomes true, then B set
                // to false clears the ShowAllDomains field, so afterwards all domains count as not
                // shown.
                ShowDomainA = ShowSuperlattice;
                ShowDomainB = false;
                ShowDomainC = false;
                ShowDomainD = false;
                ShowDomainE = false;
                ShowDomainF = false;

                OnPropertyChanged("ShowSuperlattice");
            }
        }

        /// <summary>
        /// Sets the six domains A to F together. Each domain setter rewrites the backing field of
        /// this flag, which is raised afterwards.
        /// </summary>
        public bool ShowAllDomains
        {
            get { return showAllDomains; }
            set
            {
                showAllDomains = value;
                // Trace for true: the domain setters A to E each see at least one domain still off
                // and leave the field at true; F completes the set and confirms it. For false, the
                // first domain setter clears the field. Either way the field ends equal to value.
                ShowDomainA = value;
                ShowDomainB = value;
                ShowDomainC = value;
                ShowDomainD = value;
                ShowDomainE = value;
                ShowDomainF = value;
                OnPropertyChanged("ShowAllDomains");
            }
        }

        /// <summary>
        /// All domains count as shown once the other five are on too; hiding one clears that flag.
        /// </summary>
        public bool ShowDomainA
        {
            get { return showDomainA; }
            set
            {
                showDomainA = value;
                // Only domain A's reciprocal elements are hidden or shown.
                HideSuperlattice.HideHex(reciprocalCanvas, Domain.A, ShowDomainA);
                UpdateShowAllDomains(value);
                OnPropertyChanged("ShowDomainA");
            }
        }

        public bool ShowDomainB
        {
            get { return showDomainB; }
            set
            {
                showDomainB = value;
                // Only domain B's reciprocal elements.
                HideSuperlattice.HideHex(reciprocalCanvas, Domain.B, ShowDomainB);
                UpdateShowAllDomains(value);
                OnPropertyChanged("ShowDomainB");
            }
        }

        public bool ShowDomainC
        {
            get { return showDomainC; }
            set
            {
                showDomainC = value;
                // Only domain C's reciprocal elements.
                HideSuperlattice.HideHex(reciprocalCanvas, Domain.C, ShowDomainC);
                UpdateShowAllDomains(value);
                OnPropertyChanged("ShowDomainC");
            }
        }

        public bool ShowDomainD
        {
            get { return showDomainD; }
            set
            {
                showDomainD = value;
                // Only domain D's reciprocal elements.
                HideSuperlattice.HideHex(reciprocalCanvas, Domain.D, ShowDomainD);
                UpdateShowAllDomains(value);
                OnPropertyChanged("ShowDomainD");
            }
        }

        public bool ShowDomainE
        {
            get { return showDomainE; }
            set
            {
                showDomainE = value;
                // Only domain E's reciprocal elements.
                HideSuperlattice.HideHex(reciprocalCanvas, Domain.E, ShowDomainE);
                UpdateShowAllDomains(value);
                OnPropertyChanged("ShowDomainE");
            }
        }

        public bool ShowDomainF
        {
            get { return showDomainF; }
            set
            {
                showDomainF = value;
                // Only domain F's reciprocal elements.
                HideSuperlattice.HideHex(reciprocalCanvas, Domain.F, ShowDomainF);
                UpdateShowAllDomains(value);
                OnPropertyChanged("ShowDomainF");
            }
        }

        /// <summary>
        /// Writes the backing field of ShowAllDomains after one domain changed, so no domain
        /// setter cascades into the others.
        /// </summary>
        private void UpdateShowAllDomains(bool value)
        {
            // Example: with A to E already shown, showing F makes all six true and sets the field.
            if (value && ShowDomainA && ShowDomainB && ShowDomainC && ShowDomainD && ShowDomainE && ShowDomainF)
            {
                showAllDomains = true;
            }
            else if (!value)
            {
                showAllDomains = false;
            }
            // Raised on every call, even when the field did not change.
            OnPropertyChanged("ShowAllDomains");
        }

        #endregion

        #region Visibility of unit cells

        /// <summary>
        /// Sets both substrate cells through their properties.
        /// </summary>
        public bool ShowBothSubstrateUnitCells
        {
            get { return showBothSubstrateUnitCells; }
            set
            {
                showBothSubstrateUnitCells = value;
                // The member properties are used so each cell is also redrawn and made visible or
                // hidden. Each member writes the combined field and raises it, and the line after
                // raises it once more.
                ShowRealSubstrateUnitCell = value;
                ShowReciprocalSubstrateUnitCell = value;
                OnPropertyChanged("ShowBothSubstrateUnitCells");
            }
        }

        /// <summary>
        /// The combined superlattice switch covers the real cell and the domain A cell only.
        /// </summary>
        public bool ShowBothSuperlatticeUnitCells
        {
            get { return showBothSuperlatticeUnitCells; }
            set
            {
                showBothSuperlatticeUnitCells = value;
                ShowRealSuperlatticeUnitCell = value;
                // The real superlattice cell is paired with the domain A cell; cells B to F are
                // not switched here.
                ShowReciprocalSuperlatticeAUnitCell = value;
                OnPropertyChanged("ShowBothSuperlatticeUnitCells");
            }
        }

        /// <summary>
        /// A cell is redrawn before it is shown. The combined flag is true while either cell of its
        /// pair is shown.
        /// </summary>
        public bool ShowRealSubstrateUnitCell
        {
            get { return showRealSubstrateUnitCell; }
            set
            {
                showRealSubstrateUnitCell = value;
                if (value)
                {
                    // The cell is placed from the current A1s and A2s before it becomes visible.
                    RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                    realSubstrateUnitCell.Visibility = Visibility.Visible;
                    // Written through the field so the combined setter, which would switch both
                    // cells, is not re-entered.
                    showBothSubstrateUnitCells = true;
                }
                else
                {
                    realSubstrateUnitCell.Visibility = Visibility.Hidden;
                    // Example: with both cells shown, hiding the real one keeps the combined flag
                    // true; hiding the reciprocal one afterwards clears it.
                    if (!ShowReciprocalSubstrateUnitCell)
                    {
                        showBothSubstrateUnitCells = false;
                    }
                }
                // Raised in both branches, so the combined switch shows the right state after any
                // change.
                OnPropertyChanged("ShowBothSubstrateUnitCells");
                OnPropertyChanged("ShowRealSubstrateUnitCell");
            }
        }

        public bool ShowReciprocalSubstrateUnitCell
        {
            get { return showReciprocalSubstrateUnitCell; }
            set
            {
                showReciprocalSubstrateUnitCell = value;
                if (value)
                {
                    // The cell is placed from the current B1s and B2s before it is shown.
                    ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
                    reciprocalSubstrateUnitCell.Visibility = Visibility.Visible;
                    showBothSubstrateUnitCells = true;
                }
                else
                {
                    reciprocalSubstrateUnitCell.Visibility = Visibility.Hidden;
                    // The combined flag is cleared only when the real partner is hidden too.
                    if (!ShowRealSubstrateUnitCell)
                    {
                        showBothSubstrateUnitCells = false;
                    }
                }
                OnPropertyChanged("ShowBothSubstrateUnitCells");
                OnPropertyChanged("ShowReciprocalSubstrateUnitCell");
            }
        }

        public bool ShowRealSuperlatticeUnitCell
        {
            get { return showRealSuperlatticeUnitCell; }
            set
            {
                showRealSuperlatticeUnitCell = value;
                if (value)
                {
                    // Placed from the current A1 and A2 before becoming visible.
                    RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);
                    realSuperlatticeUnitCell.Visibility = Visibility.Visible;
                    showBothSuperlatticeUnitCells = true;
                }
                else
                {
                    realSuperlatticeUnitCell.Visibility = Visibility.Hidden;
                    // The partner of the real superlattice cell is the domain A reciprocal cell.
                    if (!ShowReciprocalSuperlatticeAUnitCell)
                    {
                        showBothSuperlatticeUnitCells = false;
                    }
                }
                OnPropertyChanged("ShowBothSuperlatticeUnitCells");
                OnPropertyChanged("ShowRealSuperlatticeUnitCell");
            }
        }

        public bool ShowReciprocalSuperlatticeAUnitCell
        {
            get { return showReciprocalSuperlatticeAUnitCell; }
            set
            {
                showReciprocalSuperlatticeAUnitCell = value;
                if (value)
                {
                    // Placed from B1 and B2 for domain A before becoming visible.
                    ReciprocalSuperlatticeAUnitCell.UpdateHex(reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                    reciprocalSuperlatticeAUnitCell.Visibility = Visibility.Visible;
                    showBothSuperlatticeUnitCells = true;
                }
                else
                {
                    reciprocalSuperlatticeAUnitCell.Visibility = Visibility.Hidden;
                    // Cleared only when the real superlattice cell is hidden too.
                    if (!ShowRealSuperlatticeUnitCell)
                    {
                        showBothSuperlatticeUnitCells = false;
                    }
                }
                OnPropertyChanged("ShowBothSuperlatticeUnitCells");
                OnPropertyChanged("ShowReciprocalSuperlatticeAUnitCell");
            }
        }

        /// <summary>
        /// Cells B to F have no combined flag; each is redrawn for its domain before it is shown.
        /// </summary>
        public bool ShowReciprocalSuperlatticeBUnitCell
        {
            get { return showReciprocalSuperlatticeBUnitCell; }
            set
            {
                showReciprocalSuperlatticeBUnitCell = value;
                if (value)
                {
                    // Placed from B1 and B2 through the domain B helper before becoming visible.
                    ReciprocalSuperlatticeBUnitCell.UpdateHex(reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
                    reciprocalSuperlatticeBUnitCell.Visibility = Visibility.Visible;
                }
                else
                {
                    reciprocalSuperlatticeBUnitCell.Visibility = Visibility.Hidden;
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeBUnitCell");
            }
        }

        public bool ShowReciprocalSuperlatticeCUnitCell
        {
            get { return showReciprocalSuperlatticeCUnitCell; }
            set
            {
                showReciprocalSuperlatticeCUnitCell = value;
                if (value)
                {
                    // Placed through the domain C helper before becoming visible.
                    ReciprocalSuperlatticeCUnitCell.UpdateHex(reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
                    reciprocalSuperlatticeCUnitCell.Visibility = Visibility.Visible;
                }
                else
                {
                    reciprocalSuperlatticeCUnitCell.Visibility = Visibility.Hidden;
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeCUnitCell");
            }
        }

        public bool ShowReciprocalSuperlatticeDUnitCell
        {
            get { return showReciprocalSuperlatticeDUnitCell; }
            set
            {
                showReciprocalSuperlatticeDUnitCell = value;
                if (value)
                {
                    // Placed through the domain D helper before becoming visible.
                    ReciprocalSuperlatticeDUnitCell.UpdateHex(reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                    reciprocalSuperlatticeDUnitCell.Visibility = Visibility.Visible;
                }
                else
                {
                    reciprocalSuperlatticeDUnitCell.Visibility = Visibility.Hidden;
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeDUnitCell");
            }
        }

        public bool ShowReciprocalSuperlatticeEUnitCell
        {
            get { return showReciprocalSuperlatticeEUnitCell; }
            set
            {
                showReciprocalSuperlatticeEUnitCell = value;
                if (value)
                {
                    // Placed through the domain E helper before becoming visible.
                    ReciprocalSuperlatticeEUnitCell.UpdateHex(reciprocalSuperlatticeEUnitCell, reciprocalCanvas, B1, B2);
                    reciprocalSuperlatticeEUnitCell.Visibility = Visibility.Visible;
                }
                else
                {
                    reciprocalSuperlatticeEUnitCell.Visibility = Visibility.Hidden;
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeEUnitCell");
            }
        }

        public bool ShowReciprocalSuperlatticeFUnitCell
        {
            get { return showReciprocalSuperlatticeFUnitCell; }
            set
            {
                showReciprocalSuperlatticeFUnitCell = value;
                if (value)
                {
                    // Placed through the domain F helper before becoming visible.
                    ReciprocalSuperlatticeFUnitCell.UpdateHex(reciprocalSuperlatticeFUnitCell, reciprocalCanvas, B1, B2);
                    reciprocalSuperlatticeFUnitCell.Visibility = Visibility.Visible;
                }
                else
                {
                    reciprocalSuperlatticeFUnitCell.Visibility = Visibility.Hidden;
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeFUnitCell");
            }
        }

        #endregion

        #region Visibility of arrows, labels and grids

        /// <summary>
        /// Sets both substrate arrow groups through their properties.
        /// </summary>
        public bool ShowBothSubstrateArrows
        {
            get { return showBothSubstrateArrows; }
            set
            {
                showBothSubstrateArrows = value;
                // Through the properties, so both groups are redrawn and their labels follow their
                // label flags; each member raises the combined flag itself.
                ShowRealSubstrateArrows = value;
                ShowReciprocalSubstrateArrows = value;
                OnPropertyChanged("ShowBothSubstrateArrows");
            }
        }

        /// <summary>
        /// The combined superlattice switch covers the real arrows and the domain A arrows only.
        /// </summary>
        public bool ShowBothSuperlatticeArrows
        {
            get { return showBothSuperlatticeArrows; }
            set
            {
                showBothSuperlatticeArrows = value;
                // The real superlattice arrows are paired with the domain A arrows; the arrows of
                // B to F are not switched here.
                ShowRealSuperlatticeArrows = value;
                ShowReciprocalSuperlatticeArrowsA = value;
                OnPropertyChanged("ShowBothSuperlatticeArrows");
            }
        }

        /// <summary>
        /// Arrows are redrawn before they are shown, with their labels if those are switched on.
        /// The combined flag is true while either arrow group of its pair is shown.
        /// </summary>
        public bool ShowRealSubstrateArrows
        {
            get { return showRealSubstrateArrows; }
            set
            {
                showRealSubstrateArrows = value;
                if (value)
                {
                    // Both arrows are redrawn from A1s and A2s with their labels before they are
                    // shown.
                    RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel, ArrowRealSubstrateFontSize);
                    RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel, ArrowRealSubstrateFontSize);
                    // The label flag is passed along, so the labels appear only if
                    // ShowRealSubstrateArrowsLabel is on.
                    RealArrow.ShowArrows(realA1sArrow, realA2sArrow, a1ArrowLabel, a2ArrowLabel, ShowRealSubstrateArrowsLabel);
                    // Written through the field so the combined setter is not re-entered.
                    showBothSubstrateArrows = true;
                }
                else
                {
                    // The labels are hidden together with the arrows; the label flag itself keeps
                    // its value for when the arrows return.
                    RealArrow.HideArrows(realA1sArrow, realA2sArrow, a1ArrowLabel, a2ArrowLabel);
                    // Example: with both groups shown, hiding the real arrows keeps the combined
                    // flag true; hiding the reciprocal ones then clears it.
                    if (!ShowReciprocalSubstrateArrows)
                    {
                        showBothSubstrateArrows = false;
                    }
                }
                OnPropertyChanged("ShowBothSubstrateArrows");
                OnPropertyChanged("ShowRealSubstrateArrows");
            }
        }

        public bool ShowRealSuperlatticeArrows
        {
            get { return showRealSuperlatticeArrows; }
            set
            {
                showRealSuperlatticeArrows = value;
                if (value)
                {
                    // Redrawn from A1 and A2 with the s1 and s2 labels before being shown.
                    RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel, ArrowRealSuperlatticeFontSize);
                    RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel, ArrowRealSuperlatticeFontSize);
                    // Labels appear only if ShowRealSuperlatticeArrowsLabel is on.
                    RealArrow.ShowArrows(realA1Arrow, realA2Arrow, s1ArrowLabel, s2ArrowLabel, ShowRealSuperlatticeArrowsLabel);
                    showBothSuperlatticeArrows = true;
                }
                else
                {
                    RealArrow.HideArrows(realA1Arrow, realA2Arrow, s1ArrowLabel, s2ArrowLabel);
                    // Cleared only when the domain A arrows are hidden as well.
                    if (!ShowReciprocalSuperlatticeArrowsA)
                    {
                        showBothSuperlatticeArrows = false;
                    }
                }
                OnPropertyChanged("ShowBothSuperlatticeArrows");
                OnPropertyChanged("ShowRealSuperlatticeArrows");
            }
        }

        public bool ShowReciprocalSubstrateArrows
        {
            get { return showReciprocalSubstrateArrows; }
            set
            {
                showReciprocalSubstrateArrows = value;
                if (value)
                {
                    // Redrawn from B1s and B2s before they are shown.
                    ReciprocalArrow.UpdateHex(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A, a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                    ReciprocalArrow.UpdateHex(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A, a2ArrowRecLabel, ArrowRecSubstrateFontSize);
                    // Labels appear only if ShowRecSubstrateArrowsLabel is on.
                    ReciprocalArrow.ShowArrows(reciprocalB1sArrow, reciprocalB2sArrow, a1ArrowRecLabel, a2ArrowRecLabel, ShowRecSubstrateArrowsLabel);
                    showBothSubstrateArrows = true;
                }
                else
                {
                    ReciprocalArrow.HideArrows(reciprocalB1sArrow, reciprocalB2sArrow, a1ArrowRecLabel, a2ArrowRecLabel);
                    // Cleared only when the real substrate arrows are hidden too.
                    if (!ShowRealSubstrateArrows)
                    {
                        showBothSubstrateArrows = false;
                    }
                }
                OnPropertyChanged("ShowBothSubstrateArrows");
                OnPropertyChanged("ShowReciprocalSubstrateArrows");
            }
        }

        /// <summary>
        /// Domain A is the only domain whose arrows carry labels and feed the combined flag.
        /// </summary>
        public bool ShowReciprocalSuperlatticeArrowsA
        {
            get { return showReciprocalSuperlatticeArrowsA; }
            set
            {
                showReciprocalSuperlatticeArrowsA = value;
                if (value)
                {
                    // Redrawn from B1 and B2 for domain A with the s1 and s2 reciprocal labels.
                    ReciprocalArrow.UpdateHex(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                    ReciprocalArrow.UpdateHex(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                    // Labels appear only if ShowRecSuperlatticeArrowsLabel is on.
                    ReciprocalArrow.ShowArrows(reciprocalB1ArrowA, reciprocalB2ArrowA, s1ArrowRecLabel, s2ArrowRecLabel, ShowRecSuperlatticeArrowsLabel);
                    showBothSuperlatticeArrows = true;
                }
                else
                {
                    ReciprocalArrow.HideArrows(reciprocalB1ArrowA, reciprocalB2ArrowA, s1ArrowRecLabel, s2ArrowRecLabel);
                    // Cleared only when the real superlattice arrows are hidden too.
                    if (!ShowRealSuperlatticeArrows)
                    {
                        showBothSuperlatticeArrows = false;
                    }
                }
                OnPropertyChanged("ShowBothSuperlatticeArrows");
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsA");
            }
        }

        /// <summary>
        /// The arrows of domains B to F have no labels and are only shown or hidden.
        /// </summary>
        public bool ShowReciprocalSuperlatticeArrowsB
        {
            get { return showReciprocalSuperlatticeArrowsB; }
            set
            {
                showReciprocalSuperlatticeArrowsB = value;
                if (value)
                {
                    // Not redrawn here, so they appear where the last redraw, such as
                    // UpdateReciprocalDrawing, placed them.
                    ReciprocalArrow.ShowArrows(reciprocalB1ArrowB, reciprocalB2ArrowB);
                }
                else
                {
                    // Hiding touches only domain B's pair.
                    ReciprocalArrow.HideArrows(reciprocalB1ArrowB, reciprocalB2ArrowB);
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsB");
            }
        }

        public bool ShowReciprocalSuperlatticeArrowsC
        {
            get { return showReciprocalSuperlatticeArrowsC; }
            set
            {
                showReciprocalSuperlatticeArrowsC = value;
                if (value)
                {
                    // Shown where the last redraw placed them.
                    ReciprocalArrow.ShowArrows(reciprocalB1ArrowC, reciprocalB2ArrowC);
                }
                else
                {
                    ReciprocalArrow.HideArrows(reciprocalB1ArrowC, reciprocalB2ArrowC);
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsC");
            }
        }

        public bool ShowReciprocalSuperlatticeArrowsD
        {
            get { return showReciprocalSuperlatticeArrowsD; }
            set
            {
                showReciprocalSuperlatticeArrowsD = value;
                if (value)
                {
                    // Shown where the last redraw placed them.
                    ReciprocalArrow.ShowArrows(reciprocalB1ArrowD, reciprocalB2ArrowD);
                }
                else
                {
                    ReciprocalArrow.HideArrows(reciprocalB1ArrowD, reciprocalB2ArrowD);
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsD");
            }
        }

        public bool ShowReciprocalSuperlatticeArrowsE
        {
            get { return showReciprocalSuperlatticeArrowsE; }
            set
            {
                showReciprocalSuperlatticeArrowsE = value;
                if (value)
                {
                    // Shown where the last redraw placed them.
                    ReciprocalArrow.ShowArrows(reciprocalB1ArrowE, reciprocalB2ArrowE);
                }
                else
                {
                    ReciprocalArrow.HideArrows(reciprocalB1ArrowE, reciprocalB2ArrowE);
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsE");
            }
        }

        public bool ShowReciprocalSuperlatticeArrowsF
        {
            get { return showReciprocalSuperlatticeArrowsF; }
            set
            {
                showReciprocalSuperlatticeArrowsF = value;
                if (value)
                {
                    // Shown where the last redraw placed them.
                    ReciprocalArrow.ShowArrows(reciprocalB1ArrowF, reciprocalB2ArrowF);
                }
                else
                {
                    ReciprocalArrow.HideArrows(reciprocalB1ArrowF, reciprocalB2ArrowF);
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsF");
            }
        }

        /// <summary>
        /// A label is shown only while its arrows are shown; the flag keeps the choice for when
        /// the arrows come back.
        /// </summary>
        public bool ShowRealSubstrateArrowsLabel
        {
            get { return showRealSubstrateArrowsLabel; }
            set
            {
                showRealSubstrateArrowsLabel = value;
                // Example: turning the label on while the arrows are hidden keeps the label
                // hidden; ShowRealSubstrateArrows later passes this flag to ShowArrows, which
                // brings it back.
                if (value && ShowRealSubstrateArrows)
                {
                    RealArrow.ShowArrowsLabel(a1ArrowLabel, a2ArrowLabel);
                }
                else
                {
                    // Reached both when the flag is off and when the arrows are hidden.
                    RealArrow.HideArrowsLabel(a1ArrowLabel, a2ArrowLabel);
                }
                OnPropertyChanged("ShowRealSubstrateArrowsLabel");
            }
        }

        public bool ShowRealSuperlatticeArrowsLabel
        {
            get { return showRealSuperlatticeArrowsLabel; }
            set
            {
                showRealSuperlatticeArrowsLabel = value;
                // Shown only while the real superlattice arrows are shown.
                if (value && ShowRealSuperlatticeArrows)
                {
                    RealArrow.ShowArrowsLabel(s1ArrowLabel, s2ArrowLabel);
                }
                else
                {
                    RealArrow.HideArrowsLabel(s1ArrowLabel, s2ArrowLabel);
                }
                OnPropertyChanged("ShowRealSuperlatticeArrowsLabel");
            }
        }

        public bool ShowRecSubstrateArrowsLabel
        {
            get { return showRecSubstrateArrowsLabel; }
            set
            {
                showRecSubstrateArrowsLabel = value;
                // Shown only while the reciprocal substrate arrows are shown.
                if (value && ShowReciprocalSubstrateArrows)
                {
                    ReciprocalArrow.ShowArrowsLabel(a1ArrowRecLabel, a2ArrowRecLabel);
                }
                else
                {
                    ReciprocalArrow.HideArrowsLabel(a1ArrowRecLabel, a2ArrowRecLabel);
                }
                OnPropertyChanged("ShowRecSubstrateArrowsLabel");
            }
        }

        /// <summary>
        /// The reciprocal superlattice labels belong to the domain A arrows.
        /// </summary>
        public bool ShowRecSuperlatticeArrowsLabel
        {
            get { return showRecSuperlatticeArrowsLabel; }
            set
            {
                showRecSuperlatticeArrowsLabel = value;
                // Tied to the domain A arrows, the only superlattice arrows with labels.
                if (value && ShowReciprocalSuperlatticeArrowsA)
                {
                    ReciprocalArrow.ShowArrowsLabel(s1ArrowRecLabel, s2ArrowRecLabel);
                }
                else
                {
                    ReciprocalArrow.HideArrowsLabel(s1ArrowRecLabel, s2ArrowRecLabel);
                }
                OnPropertyChanged("ShowRecSuperlatticeArrowsLabel");
            }
        }

        public bool ShowSubstrateGrid
        {
            get { return showSubstrateGrid; }
            set
            {
                showSubstrateGrid = value;
                if (value)
                {
                    // Only visibility changes; grid positions and thickness come from their own
                    // calls.
                    realCanvas.ShowSubstrateGrid();
                }
                else
                {
                    realCanvas.HideSubstrateGrid();
                }
                OnPropertyChanged("ShowSubstrateGrid");
            }
        }

        public bool ShowSuperlatticeGrid
        {
            get { return showSuperlatticeGrid; }
            set
            {
                showSuperlatticeGrid = value;
                if (value)
                {
                    // Only visibility changes, separately from the substrate grid.
                    realCanvas.ShowSuperlatticeGrid();
                }
                else
                {
                    realCanvas.HideSuperlatticeGrid();
                }
                OnPropertyChanged("ShowSuperlatticeGrid");
            }
        }

        #endregion

        #region Image

        public ImageSource ImageSrc
        {
            get { return imageSrc; }
            set
            {
                imageSrc = value;
                // Put straight onto the image element; the image transform is not rebuilt here.
                diffractionImage.Source = value;
                OnPropertyChanged("ImageSrc");
            }
        }

        /// <summary>
        /// With a fixed ratio the height follows the width in the proportions of the loaded image.
        /// </summary>
        public double ImageWidth
        {
            get { return imageWidth; }
            set
            {
                imageWidth = value;
                if (IsRatioFixed)
                {
                    // Example: an image loaded at 800 by 600 set to width 400 gets height 400 *
                    // 600 / 800 = 300.
                    imageHeight = ImageWidth * initialImageHeight / initialImageWidth;
                    OnPropertyChanged(nameof(ImageHeight));
                }
                // The matrix is built from angle, scales, offsets and flips; the width itself is
                // not one of its arguments.
                diffImageTransform.Matrix = DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);
                OnPropertyChanged(nameof(ImageWidth));
            }
        }

        /// <summary>
        /// The image matrix is rebuilt from angle, scale, offsets and flips together.
        /// </summary>
        public double ImageAngle
        {
            get { return imageAngle; }
            set
            {
                imageAngle = value;
                // All current values are passed, so offsets stored earlier through their setters
                // take effect now as well.
                diffImageTransform.Matrix = DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);
                OnPropertyChanged("ImageAngle");
            }
        }

        /// <summary>
        /// Only stores the offset; it reaches the image when the matrix is next rebuilt.
        /// </summary>
        public double ImageXOff
        {
            get { return imageXOff; }
            set
            {
                // Stored only; ImageAngle, ImageWidth and the reciprocal canvas size setters
                // rebuild the matrix with it.
                imageXOff = value;
                OnPropertyChanged("ImageXOff");
            }
        }

        public double ImageYOff
        {
            get { return imageYOff; }
            set
            {
                // Stored only, like the X offset.
                imageYOff = value;
                OnPropertyChanged("ImageYOff");
            }
        }

        /// <summary>
        /// A Z-index of 1 or -1 puts the image above or below the diffraction pattern.
        /// </summary>
        public bool IsImageOnTop
        {
            get { return isImageOnTop; }
            set
            {
                isImageOnTop = value;
                // Children left at the default Z-index of 0 end up below the image at 1 and above
                // it at -1.
                Panel.SetZIndex(diffractionImage, IsImageOnTop ? 1 : -1);
                OnPropertyChanged("IsImageOnTop");
            }
        }

        public bool IsImageVisible
        {
            get { return isImageVisible; }
            set
            {
                isImageVisible = value;
                // Hidden rather than collapsed, with the source and transform kept, so showing it
                // again restores it as it was.
                diffractionImage.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                OnPropertyChanged("IsImageVisible");
            }
        }

        #endregion

        #region Scale bars

        /// <summary>
        /// Sets both bars through their properties; each then keeps this flag true while either
        /// bar is shown.
        /// </summary>
        public bool ShowBothScalebars
        {
            get { return showBothScalebars; }
            set
            {
                showBothScalebars = value;
                // Through the properties, so each bar is redrawn before it is shown and the
                // combined flag is maintained by the members.
                ShowLatticeScale = value;
                ShowDiffractionScale = value;
                OnPropertyChanged("ShowBothScalebars");
            }
        }

        /// <summary>
        /// The bar is redrawn from its size, position and font before it is shown.
        /// </summary>
        public bool ShowLatticeScale
        {
            get { return showLatticeScale; }
            set
            {
                showLatticeScale = value;
                if (value)
                {
                    // Redrawn with its stored size, position and font before it is shown, so
                    // position changes made while it was hidden appear.
                    LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel, ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);
                    LatticeScaleBar.Show(latticeScaleBar, latticeScaleBarLabel);
                    // Written through the field so the combined setter is not re-entered.
                    showBothScalebars = true;
                }
                else
                {
                    LatticeScaleBar.Hide(latticeScaleBar, latticeScaleBarLabel);
                    // Example: with both bars shown, hiding this one keeps the combined flag true;
                    // hiding the diffraction bar then clears it.
                    if (!ShowDiffractionScale)
                    {
                        showBothScalebars = false;
                    }
                }
                OnPropertyChanged("ShowBothScalebars");
                OnPropertyChanged("ShowLatticeScale");
            }
        }

        public bool ShowDiffractionScale
        {
            get { return showDiffractionScale; }
            set
            {
                showDiffractionScale = value;
                if (value)
                {
                    // Redrawn with its stored size, position and font before it is shown.
                    DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel, ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);
                    DiffractionScaleBar.Show(diffractionScaleBar, diffractionScaleBarLabel);
                    showBothScalebars = true;
                }
                else
                {
                    DiffractionScaleBar.Hide(diffractionScaleBar, diffractionScaleBarLabel);
                    // Cleared only when the lattice bar is hidden too.
                    if (!ShowLatticeScale)
                    {
                        showBothScalebars = false;
                    }
                }
                OnPropertyChanged("ShowBothScalebars");
                OnPropertyChanged("ShowDiffractionScale");
            }
        }

        /// <summary>
        /// Size and font setters redraw the bar at once; the position setters only store.
        /// </summary>
        public double ScaleBarLatticeWidth
        {
            get { return scaleBarLatticeWidth; }
            set
            {
                scaleBarLatticeWidth = value;
                // Redrawn at once with the stored position, so a position set earlier also takes
                // effect now.
                LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel, ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);
                OnPropertyChanged("ScaleBarLatticeWidth");
            }
        }

        public double ScaleBarLatticeHeight
        {
            get { return scaleBarLatticeHeight; }
            set
            {
                scaleBarLatticeHeight = value;
                // Same redraw as for the width.
                LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel, ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);
                OnPropertyChanged("ScaleBarLatticeHeight");
            }
        }

        public double ScaleBarLatticeFontSize
        {
            get { return scaleBarLatticeFontSize; }
            set
            {
                scaleBarLatticeFontSize = value;
                // Redrawn so the label is laid out at the new font size.
                LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel, ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);
                OnPropertyChanged("ScaleBarLatticeFontSize");
            }
        }

        public double ScaleBarLatticeXPos
        {
            get { return scaleBarLatticeXPos; }
            set
            {
                // Stored only; the bar moves at its next redraw, such as a size or font change,
                // showing it, or a real canvas resize.
                scaleBarLatticeXPos = value;
                OnPropertyChanged("ScaleBarLatticeXPos");
            }
        }

        public double ScaleBarLatticeYPos
        {
            get { return scaleBarLatticeYPos; }
            set
            {
                // Stored only, like the X position.
                scaleBarLatticeYPos = value;
                OnPropertyChanged("ScaleBarLatticeYPos");
            }
        }

        public double ScaleBarDiffractionWidth
        {
            get { return scaleBarDiffractionWidth; }
            set
            {
                scaleBarDiffractionWidth = value;
                // Redrawn on the reciprocal canvas with the stored position.
                DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel, ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);
                OnPropertyChanged("ScaleBarDiffractionWidth");
            }
        }

        public double ScaleBarDiffractionHeight
        {
            get { return scaleBarDiffractionHeight; }
            set
            {
                scaleBarDiffractionHeight = value;
                // Same redraw as for the width.
                DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel, ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);
                OnPropertyChanged("ScaleBarDiffractionHeight");
            }
        }

        public double ScaleBarDiffractionFontSize
        {
            get { return scaleBarDiffractionFontSize; }
            set
            {
                scaleBarDiffractionFontSize = value;
                // Redrawn so the label takes the new font size.
                DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel, ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);
                OnPropertyChanged("ScaleBarDiffractionFontSize");
            }
        }

        public double ScaleBarDiffractionXPos
        {
            get { return scaleBarDiffractionXPos; }
            set
            {
                // Stored only; the bar moves at its next redraw, including UpdateReciprocalDrawing
                // after a reciprocal canvas resize.
                scaleBarDiffractionXPos = value;
                OnPropertyChanged("ScaleBarDiffractionXPos");
            }
        }

        public double ScaleBarDiffractionYPos
        {
            get { return scaleBarDiffractionYPos; }
            set
            {
                // Stored only, like the X position.
                scaleBarDiffractionYPos = value;
                OnPropertyChanged("ScaleBarDiffractionYPos");
            }
        }

        #endregion
    }
}

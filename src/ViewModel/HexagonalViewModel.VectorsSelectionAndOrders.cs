/*
 * Property setters keep the hexagonal view model's real and reciprocal canvases, its selection and
 * cursor state, and its lattice orders in step with what the user edits. Setting B1 or B2 is the
 * main path. It recomputes the a1 and a2 fields from both vectors and the M values from A1s, A2s,
 * A1 and A2. It then redraws the real unit cell and the reciprocal unit cells and arrows for
 * domains A to F, raises change notifications, and finally sets the length properties, whose
 * setters recompute the angles. SelectedObject and HoverElement switch on the runtime type of the
 * object to show or hide the selection rectangles and to pick a cursor. Order changes either
 * rebuild the real canvas through UpdateRealOrder, which clears it and re-adds the kept elements
 * in a fixed order, or pass old and new values to UpdateReciprocalOrder.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Win32;
using System.Xml.Serialization;
using ProLEED.Model;
using ProLEED.Model.Rectangles;
using MaterialDesignThemes.Wpf;

namespace ProLEED.ViewModel
{
    /// <summary>
    /// ViewModel for hexagonal unit cells
    /// </summary>
    partial class HexagonalViewModel : ViewModelBase
    {
        #region public variables

        #region unitcells and arrows
        /// <summary>
        /// Assigning B1 redraws almost everything on both canvases, so it should not be set in a
        /// tight loop; the steps below must keep their order because each one reads values written
        /// by the ones before it.
        /// </summary>
        public Vector B1
        {
            get { return b1; }
            set
            {
                // The field is written first so that every later read of B1 through the property
                // already sees the new vector.
                b1 = value;

                // a1 and a2 are written as fields, so no A1 or A2 setter runs and no notification
                // is raised here; both depend on B1 and on B2, so changing either one moves both
                // real vectors, and the 1e7 factor scales the result into the units used for
                // drawing.
                a1 = Calculations.GetRealA1(B1, B2) * 1e7;
                a2 = Calculations.GetRealA2(B1, B2) * 1e7;

                //manually update of M, because it gets away from 2 decimals even so its already rounded (resulting in a falsly disabled update, since difference is 0)
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);

                // The real superlattice unit cell is redrawn only after a1 and a2 hold their new
                // values, since it is built from A1 and A2.
                RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);

                // The six reciprocal superlattice unit cells, one per domain letter A to F, all
                // take the same B1 and B2; any per-domain difference comes from the UpdateHex call
                // on each, not from the arguments.
                ReciprocalSuperlatticeAUnitCell.UpdateHex(reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeBUnitCell.UpdateHex(reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeCUnitCell.UpdateHex(reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeDUnitCell.UpdateHex(reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeEUnitCell.UpdateHex(reciprocalSuperlatticeEUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeFUnitCell.UpdateHex(reciprocalSuperlatticeFUnitCell, reciprocalCanvas, B1, B2);

                //update Arrows
                RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel, ArrowRealSuperlatticeFontSize);
                // The real arrows get the s1 and s2 labels and the real superlattice font size, so
                // their text follows the new A1 and A2.
                RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel, ArrowRealSuperlatticeFontSize);
                // Only the domain A reciprocal arrows are given labels and a font size.
                ReciprocalArrow.UpdateHex(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.UpdateHex(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);

                // The arrows for domains B to F are updated without labels, so only domain A shows
                // the s1 and s2 reciprocal labels.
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

                // Notifications are raised by hand because a1, a2 and m1 to m4 were written
                // straight to fields, which skips their setters; without these calls the bound
                // views would keep showing stale A and M values.
                OnPropertyChanged("B1");
                OnPropertyChanged("A1");
                OnPropertyChanged("A2");

                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");

                // The superlattice spot positions on both canvases are recomputed from all four
                // vectors, after the unit cells and arrows.
                Calculations.UpdateSuperlatticePositionsHex(realCanvas, reciprocalCanvas, A1, A2, B1, B2);

                //update superlattice grid
                Calculations.UpdateSuperlatticeGridPositions(realCanvas, RealSuperlatticeOrder, A1, A2);

                //get length for scalebar
                A1Length = A1.Length / 1000;
                A2Length = A2.Length / 1000;
                // Assigning the length properties last runs their setters, which recompute
                // B1Angle, B2Angle and BAngle (or the A angles) from the vectors as they now
                // stand; B uses 10000 as divisor while A uses 1000, and this setter refreshes only
                // B1Length, not B2Length.
                B1Length = B1.Length / 10000;
            }
        }
        /// <summary>
        /// B2 mirrors B1 step for step, and the only difference is that at the end it refreshes
        /// B2Length instead of B1Length.
        /// </summary>
        public Vector B2
        {
            get { return b2; }
            set
            {
                // The field is stored before anything else reads B2.
                b2 = value;

                // Both real vectors depend on B1 and B2, so both are recomputed here as well,
                // again as fields without notifications.
                a1 = Calculations.GetRealA1(B1, B2) * 1e7;
                a2 = Calculations.GetRealA2(B1, B2) * 1e7;

                //manually update of M, because it gets away from 2 decimals even so its already rounded (resulting in a falsly disabled update, since difference is 0)
                (m1, m2, m3, m4) = Calculations.GetM(A1s, A2s, A1, A2);

                // The real unit cell follows the new A1 and A2 just as it does in the B1 setter.
                RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);

                // The six domain unit cells are redrawn from the same B1 and B2 pair.
                ReciprocalSuperlatticeAUnitCell.UpdateHex(reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeBUnitCell.UpdateHex(reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeCUnitCell.UpdateHex(reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeDUnitCell.UpdateHex(reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeEUnitCell.UpdateHex(reciprocalSuperlatticeEUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeFUnitCell.UpdateHex(reciprocalSuperlatticeFUnitCell, reciprocalCanvas, B1, B2);


                //update Arrows
                RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel, ArrowRealSuperlatticeFontSize);
                // The real arrow labels are refreshed here too, because changing B2 alters A1 and
                // A2.
                RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel, ArrowRealSuperlatticeFontSize);
                // Again only the domain A arrows carry labels.
                ReciprocalArrow.UpdateHex(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.UpdateHex(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);

                // The domains B to F arrows are updated without labels.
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

                // These are the same manual notifications as in B1, needed because the fields were
                // set directly.
                OnPropertyChanged("B2");
                OnPropertyChanged("A1");
                OnPropertyChanged("A2");

                OnPropertyChanged("M1");
                OnPropertyChanged("M2");
                OnPropertyChanged("M3");
                OnPropertyChanged("M4");

                // The spot positions on both canvases are refreshed from the new vectors.
                Calculations.UpdateSuperlatticePositionsHex(realCanvas, reciprocalCanvas, A1, A2, B1, B2);

                //update superlattice grid
                Calculations.UpdateSuperlatticeGridPositions(realCanvas, RealSuperlatticeOrder, A1, A2);

                //get length for scalebar
                A1Length = A1.Length / 1000;
                A2Length = A2.Length / 1000;
                // Setting B2Length runs its setter, which recomputes all three reciprocal angles,
                // so BAngle stays current even though B1Length is not touched.
                B2Length = B2.Length / 10000;
            }
        }

        /// <summary>
        /// M1 to M4 only store their value and notify; the B1 and B2 setters never go through them,
        /// because they fill m1 to m4 from Calculations.GetM directly.
        /// </summary>
        public double M1
        {
            get { return m1; }
            set
            {
                // Setting M1 does not recompute any vector or redraw anything.
                m1 = value;
                OnPropertyChanged("M1");
            }
        }
        public double M2
        {
            get { return m2; }
            set
            {
                m2 = value;
                OnPropertyChanged("M2");
            }
        }
        public double M3
        {
            get { return m3; }
            set
            {
                m3 = value;
                OnPropertyChanged("M3");
            }
        }
        public double M4
        {
            get { return m4; }
            set
            {
                m4 = value;
                OnPropertyChanged("M4");
            }
        }

        /// <summary>
        /// A1sLength and A2sLength each store the given length, then recompute the three substrate
        /// angles from the A1s and A2s vectors; the angles come from the vectors, not from the
        /// length that was passed in.
        /// </summary>
        public double A1sLength
        {
            get { return a1sLength; }
            set
            {
                a1sLength = value;
                // Vector.AngleBetween returns the angle in degrees from the first vector to the
                // second, so negating it gives the direction of A1s measured from the x axis; for
                // example, A1s = (0, 1) gives AngleBetween = -90, and so 90.
                A1sAngle = -Vector.AngleBetween(A1s, new Vector(1, 0));
                A2sAngle = -Vector.AngleBetween(A2s, new Vector(1, 0));
                // This is the angle from A1s to A2s; for A1s = (1, 0) and A2s = (-0.5, 0.866) it
                // is about 120.
                AsAngle = Vector.AngleBetween(A1s, A2s);
                OnPropertyChanged("A1sLength");
            }
        }
        public double A2sLength
        {
            get { return a2sLength; }
            set
            {
                // As in A1sLength, all three angles are recomputed, so setting both lengths one
                // after the other computes them twice with the same result.
                a2sLength = value;
                A1sAngle = -Vector.AngleBetween(A1s, new Vector(1, 0));
                A2sAngle = -Vector.AngleBetween(A2s, new Vector(1, 0));
                AsAngle = Vector.AngleBetween(A1s, A2s);
                OnPropertyChanged("A2sLength");
            }
        }
        /// <summary>
        /// A1sAngle, A2sAngle and AsAngle are plain stored values; they are filled by the length
        /// setters above and do not rotate any vector when assigned.
        /// </summary>
        public double A1sAngle
        {
            get { return a1sAngle; }
            set
            {
                a1sAngle = value;
                OnPropertyChanged("A1sAngle");
            }
        }
        public double A2sAngle
        {
            get { return a2sAngle; }
            set
            {
                a2sAngle = value;
                OnPropertyChanged("A2sAngle");
            }
        }
        public double AsAngle
        {
            get { return asAngle; }
            set
            {
                asAngle = value;
                OnPropertyChanged("AsAngle");
            }
        }

        /// <summary>
        /// B1sLength and B2sLength follow the same pattern as the A pair, deriving B1sAngle,
        /// B2sAngle and BsAngle from the B1s and B2s vectors.
        /// </summary>
        public double B1sLength
        {
            get { return b1sLength; }
            set
            {
                b1sLength = value;
                // The result is the direction of B1s from the x axis in degrees, within
                // AngleBetween's range of -180 to 180.
                B1sAngle = -Vector.AngleBetween(B1s, new Vector(1, 0));
                B2sAngle = -Vector.AngleBetween(B2s, new Vector(1, 0));
                BsAngle = Vector.AngleBetween(B1s, B2s);
                OnPropertyChanged("B1sLength");
            }
        }
        public double B2sLength
        {
            get { return b2sLength; }
            set
            {
                // All three B angles are refreshed here as well, not only the B2 one.
                b2sLength = value;
                B1sAngle = -Vector.AngleBetween(B1s, new Vector(1, 0));
                B2sAngle = -Vector.AngleBetween(B2s, new Vector(1, 0));
                BsAngle = Vector.AngleBetween(B1s, B2s);
                OnPropertyChanged("B2sLength");
            }
        }
        /// <summary>
        /// This is a plain stored angle, filled by the B length setters.
        /// </summary>
        public double B1sAngle
        {
            get { return b1sAngle; }
            set
            {
                b1sAngle = value;
                OnPropertyChanged("B1sAngle");
            }
        }
        public double B2sAngle
        {
            get { return b2sAngle; }
            set
            {
                b2sAngle = value;
                OnPropertyChanged("B2sAngle");
            }
        }
        public double BsAngle
        {
            get { return bsAngle; }
            set
            {
                bsAngle = value;
                OnPropertyChanged("BsAngle");
            }
        }

        /// <summary>
        /// A1Length and A2Length are assigned at the end of the B1 and B2 setters; each stores the
        /// scalebar length and recomputes A1Angle, A2Angle and AAngle from the current A1 and A2.
        /// </summary>
        public double A1Length
        {
            get { return a1Length; }
            set
            {
                a1Length = value;
                // The negated angle from A1 to the x axis gives the direction of A1 in degrees.
                A1Angle = -Vector.AngleBetween(A1, new Vector(1, 0));
                A2Angle = -Vector.AngleBetween(A2, new Vector(1, 0));
                AAngle = Vector.AngleBetween(A1, A2);
                OnPropertyChanged("A1Length");
            }
        }
        public double A2Length
        {
            get { return a2Length; }
            set
            {
                // Assigning A2Length recomputes the same three angles as A1Length.
                a2Length = value;
                A1Angle = -Vector.AngleBetween(A1, new Vector(1, 0));
                A2Angle = -Vector.AngleBetween(A2, new Vector(1, 0));
                AAngle = Vector.AngleBetween(A1, A2);
                OnPropertyChanged("A2Length");
            }
        }
        /// <summary>
        /// This is a stored angle only; the length setters fill it.
        /// </summary>
        public double A1Angle
        {
            get { return a1Angle; }
            set
            {
                a1Angle = value;
                OnPropertyChanged("A1Angle");
            }
        }
        public double A2Angle
        {
            get { return a2Angle; }
            set
            {
                a2Angle = value;
                OnPropertyChanged("A2Angle");
            }
        }
        public double AAngle
        {
            get { return aAngle; }
            set
            {
                aAngle = value;
                OnPropertyChanged("AAngle");
            }
        }

        /// <summary>
        /// B1Length and B2Length recompute B1Angle, B2Angle and BAngle from the current B1 and B2
        /// each time either length is set.
        /// </summary>
        public double B1Length
        {
            get { return b1Length; }
            set
            {
                b1Length = value;
                // The direction of B1 from the x axis is computed the same way as for A1.
                B1Angle = -Vector.AngleBetween(B1, new Vector(1, 0));
                B2Angle = -Vector.AngleBetween(B2, new Vector(1, 0));
                BAngle = Vector.AngleBetween(B1, B2);
                OnPropertyChanged("B1Length");
            }
        }
        public double B2Length
        {
            get { return b2Length; }
            set
            {
                // Assigning B2Length refreshes all three reciprocal angles.
                b2Length = value;
                B1Angle = -Vector.AngleBetween(B1, new Vector(1, 0));
                B2Angle = -Vector.AngleBetween(B2, new Vector(1, 0));
                BAngle = Vector.AngleBetween(B1, B2);
                OnPropertyChanged("B2Length");
            }
        }
        /// <summary>
        /// This is a stored angle, filled by the B length setters.
        /// </summary>
        public double B1Angle
        {
            get { return b1Angle; }
            set
            {
                b1Angle = value;
                OnPropertyChanged("B1Angle");
            }
        }
        public double B2Angle
        {
            get { return b2Angle; }
            set
            {
                b2Angle = value;
                OnPropertyChanged("B2Angle");
            }
        }
        public double BAngle
        {
            get { return bAngle; }
            set
            {
                bAngle = value;
                OnPropertyChanged("BAngle");
            }
        }
        #endregion

        #region mouse keys
        /// <summary>
        /// selected object
        /// </summary>
        public object SelectedObject
        {
            get { return selectedObject; }
            set
            {
                // The == here compares object references, so selecting the object that is already
                // selected returns at once, with no rectangle update and no notification.
                if (selectedObject == value)
                    return;

                selectedObject = value;

                // The first matching case wins, so the order of the cases decides the outcome for
                // any object that matches more than one pattern; whichever canvas did not get the
                // selection has its selection rectangle hidden.
                switch (SelectedObject)
                {
                    case RealSubstrate rs:
                        RealSelectedRectangle.MakeSubstrateVisible(realSelectedRectangle, rs);
                        ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
                        break;
                    case RealEllipse re:
                        RealSelectedRectangle.MakeSuperlatticeVisible(realSelectedRectangle, re);
                        ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
                        break;
                    case ReciprocalSubstrate res:
                        // The fields are written directly and only the notifications are raised,
                        // so the width and height controls show the selected spot's size without
                        // running those properties' setters.
                        reciprocalSubstrateWidth = res.Width;
                        reciprocalSubstrateHeight = res.Height;
                        OnPropertyChanged("ReciprocalSubstrateWidth");
                        OnPropertyChanged("ReciprocalSubstrateHeight");
                        ReciprocalSelectedRectangleSquare.MakeSubstrateVisible(reciprocalSelectedRectangleSquare, res);
                        RealSelectedRectangle.Hide(realSelectedRectangle);
                        break;
                    case ReciprocalEllipseHex rei:
                        // The reciprocal superlattice spot's size is copied to the superlattice
                        // width and height fields in the same way.
                        reciprocalSuperlatticeWidth = rei.Width;
                        reciprocalSuperlatticeHeight = rei.Height;
                        OnPropertyChanged("ReciprocalSuperlatticeWidth");
                        OnPropertyChanged("ReciprocalSuperlatticeHeight");
                        ReciprocalSelectedRectangleSquare.MakeSuperlatticeVisible(reciprocalSelectedRectangleSquare, rei);
                        RealSelectedRectangle.Hide(realSelectedRectangle);
                        break;
                    // When an image is selected, the main window's ColorTabControl switches to tab
                    // index 5 and both selection rectangles are hidden.
                    case Image _:
                        ((TabControl)Application.Current.MainWindow.FindName("ColorTabControl")).SelectedIndex = 5; //change to color collection
                        RealSelectedRectangle.Hide(realSelectedRectangle);
                        ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
                        break;
                    default:
                        // A null selection, or any type not listed above, clears both selection
                        // rectangles.
                        RealSelectedRectangle.Hide(realSelectedRectangle);
                        ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
                        break;
                }
                
                OnPropertyChanged("SelectedObject");
            }
        }

        /// <summary>
        /// element on which the mouse hovers
        /// </summary>
        public object HoverElement
        {
            get { return hoverElement; }
            set
            {
                // The hover element is stored before any check, so it is current even when the
                // cursor logic below returns early.
                hoverElement = value;

                // While the middle button is held, the pan-pressed cursor wins and the method
                // returns before the notification, so bindings are not told about the new hover
                // element in that state.
                if (IsMiddleMouseDown)
                {
                    ActualCursor = panPressedCursor;
                    return;
                }
                // Hover only changes the cursor in the Select and ShiftImage menus; in the other
                // menus the cursor set by SelectedMenu stays.
                if (SelectedMenu == SelectMenu.Select || SelectedMenu == SelectMenu.ShiftImage)
                {
                    // All four spot types share the ellipse cursor; the shape cases below tell
                    // apart the square, unit cells, arrows and grid lines by their WPF type.
                    switch (hoverElement)
                    {
                        case RealSubstrate rs:
                            ActualCursor = selectEllipseCursor;
                            break;
                        case RealEllipse se:
                            ActualCursor = selectEllipseCursor;
                            break;
                        case ReciprocalSubstrate res:
                            ActualCursor = selectEllipseCursor;
                            break;
                        case ReciprocalEllipseHex rei:
                            ActualCursor = selectEllipseCursor;
                            break;
                        //inner square
                        case Canvas c:
                            ActualCursor = selectRectangleCursor;
                            break;
                        //unit cell
                        case Polygon p:
                            ActualCursor = selectUnitCellCursor;
                            break;
                        //arrow
                        case Polyline l:
                            ActualCursor = selectArrowCursor;
                            break;
                        //substrate lattice
                        case Line l:
                            ActualCursor = selectGridCursor;
                            break;
                        // For an image, the cursor depends on the menu, which is always one of the
                        // two checked above at this point.
                        case Image i:
                            if (SelectedMenu == SelectMenu.ShiftImage)
                                ActualCursor = moveHoverCursor;
                            if (SelectedMenu == SelectMenu.Select)
                                ActualCursor = selectImageCursor;
                            break;
                        // Any other element leaves the cursor as the previous hover set it.
                        default:
                            break;
                    }
                }
                
                OnPropertyChanged("HoverElement");
            }
        }

        /// <summary>
        /// RealSubstrate that is selected
        /// </summary>
        public RealSubstrate SelectedRealSubstrate
        {
            get { return selectedRealSubstrate; }
            set
            {
                selectedRealSubstrate = value;
                OnPropertyChanged("SelectedRealSubstrate");
            }
        }

        /// <summary>
        /// RealEllipse that is selected
        /// </summary>
        public RealEllipse SelectedRealEllipse
        {
            get { return selectedRealEllipse; }
            set
            {
                selectedRealEllipse = value;
                OnPropertyChanged("SelectedRealEllipse");
            }
        }

        /// <summary>
        /// ReciprocalEllipse that is selected
        /// </summary>
        public ReciprocalEllipseHex SelectedReciprocalEllipse
        {
            get { return selectedReciprocalEllipse; }
            set
            {
                selectedReciprocalEllipse = value;
                OnPropertyChanged("SelectedReciprocalEllipse");
            }
        }

        /// <summary>
        /// ReciprocalSubstrate that is selected
        /// </summary>
        public ReciprocalSubstrate SelectedReciprocalSubstrate
        {
            get { return selectedReciprocalSubstrate; }
            set
            {
                selectedReciprocalSubstrate = value;
                OnPropertyChanged("SelectedReciprocalSubstrate");
            }
        }

        public Canvas SelectedCanvas
        {
            get { return selectedCanvas; }
            set
            {
                selectedCanvas = value;
                OnPropertyChanged("SelectedCanvas");
            }
        }

        /// <summary>
        /// A new outer colour is applied to every spot of the selected kind on the real canvas, not
        /// only to the selected one.
        /// </summary>
        public Color SelectedOuterColor
        {
            get { return selectedOuterColor; }
            set
            {
                selectedOuterColor = value;
                // The cast assumes each Fill is a RadialGradientBrush with at least two stops, and
                // index 1 is the outer stop that is changed.
                if (SelectedObject is RealSubstrate)
                {
                    foreach (RealSubstrate rs in realCanvas.Children.OfType<RealSubstrate>())
                    {
                        ((RadialGradientBrush)rs.Fill).GradientStops[1].Color = SelectedOuterColor;
                    }
                }
                else if (SelectedObject is RealEllipse)
                {
                    foreach (RealEllipse realEllipse in realCanvas.Children.OfType<RealEllipse>())
                    {
                        ((RadialGradientBrush)realEllipse.Fill).GradientStops[1].Color = SelectedOuterColor;
                    }
                }
                // If the selection is neither a real substrate nor a real ellipse, the colour is
                // only stored and announced, and no spot is recoloured.
                OnPropertyChanged("SelectedOuterColor");
            }
        }
        #endregion

        #region cursor and mouse position
        public SelectMenu SelectedMenu
        {
            get { return selectedMenu; }
            set
            {
                selectedMenu = value;
                // Each menu sets its default cursor; ShiftImage and any other value leave the
                // cursor unchanged until HoverElement sets one.
                switch (SelectedMenu)
                {
                    case SelectMenu.Select:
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
                OnPropertyChanged("SelectedMenu");
            }
        }

        /// <summary>
        /// cursor actually used
        /// </summary>
        public Cursor ActualCursor
        {
            get { return actualCursor; }
            set
            {
                actualCursor = value;
                OnPropertyChanged("ActualCursor");
            }
        }

        public Point MousePosition
        {
            get { return mousePosition; }
            set
            {
                mousePosition = value;
                OnPropertyChanged("MousePosition");
            }
        }
        public Point MousePreviewPosition
        {
            get { return mousePreviewPosition; }
            set
            {
                mousePreviewPosition = value;
                OnPropertyChanged("MousePreviewPosition");
            }
        }
        public bool IsMouseDown
        {
            get { return isMouseDown; }
            set
            {
                isMouseDown = value;
                OnPropertyChanged("IsMouseDown");
            }
        }
        public bool IsMiddleMouseDown
        {
            get { return isMiddleMouseDown; }
            set
            {
                isMiddleMouseDown = value;
                OnPropertyChanged("IsMiddleMouseDown");
            }
        }
        /// <summary>
        /// Unlike the other mouse flags, this setter raises no change notification, so any binding
        /// to IsRightMouseDown does not update.
        /// </summary>
        public bool IsRightMouseDown
        {
            get { return isRightMouseDown; }
            set
            {
                isRightMouseDown = value;
            }
        }
        #endregion

        #region order changed
        public int RealSubstrateOrder
        {
            get { return realSubstrateOrder; }
            set
            {
                // The inequality guard means that assigning the same order does not rebuild the
                // canvas.
                if (realSubstrateOrder != value)
                {
                    realSubstrateOrder = value;
                    // The field is updated before the rebuild, and it stays updated and is
                    // announced even if UpdateRealOrder returns early after a No answer, in which
                    // case the canvas keeps the old drawing.
                    UpdateRealOrder();
                    OnPropertyChanged("RealSubstrateOrder");
                }
            }
        }
        public int RealSuperlatticeOrder
        {
            get { return realSuperlatticeOrder; }
            set
            {
                if (realSuperlatticeOrder != value)
                {
                    realSuperlatticeOrder = value;
                    UpdateRealOrder();
                    OnPropertyChanged("RealSuperlatticeOrder");
                }
            }
        }

        public int ReciprocalSubstrateOrder
        {
            get { return reciprocalSubstrateOrder; }
            set
            {
                // Unlike the real orders, the reciprocal orders go to UpdateReciprocalOrder with
                // both the new and the old values.
                if (reciprocalSubstrateOrder != value)
                {
                    // The old substrate order must be saved before the field is overwritten; the
                    // superlattice order has not changed, so its current value is passed as both
                    // new and old.
                    int oldRecSubstrateOrder = reciprocalSubstrateOrder;
                    reciprocalSubstrateOrder = value;
                    UpdateReciprocalOrder(ReciprocalSubstrateOrder, oldRecSubstrateOrder, ReciprocalSuperlatticeOrder, ReciprocalSuperlatticeOrder);
                    OnPropertyChanged("ReciprocalSubstrateOrder");
                }
            }
        }        
        public int ReciprocalSuperlatticeOrder
        {
            get { return reciprocalSuperlatticeOrder; }
            set
            {
                if (reciprocalSuperlatticeOrder != value)
                {
                    // The substrate order has not changed, so oldRecSubstrateOrder equals the
                    // current value and is passed only to fill the parameter order: new substrate,
                    // old substrate, new superlattice, old superlattice.
                    int oldRecSubstrateOrder = reciprocalSubstrateOrder;
                    int oldRecSuperlatticeOrder = reciprocalSuperlatticeOrder;
                    reciprocalSuperlatticeOrder = value;
                    UpdateReciprocalOrder(ReciprocalSubstrateOrder, oldRecSubstrateOrder, ReciprocalSuperlatticeOrder, oldRecSuperlatticeOrder);
                    OnPropertyChanged("ReciprocalSuperlatticeOrder");
                }
            }
        }
        #endregion
        #endregion public variables

        #region private functions

        /// <summary>
        /// UpdateRealOrder rebuilds the real canvas from scratch: after optional confirmation it
        /// clears every child, draws the substrate and superlattice grids and lattices for the
        /// current orders, then re-adds the shared elements kept in fields and re-applies outline
        /// and visibility settings.
        /// </summary>
        private void UpdateRealOrder()
        {
            //message box if you want to change the order with higher value
            if (RealSubstrateOrder > 79)
            {
                if (MessageBox.Show($"High orders are resource demanding. Do you want to proceed with {RealSubstrateOrder}?", $"Substrate order: {RealSubstrateOrder}", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    return;
            }
            // Both orders are checked one after the other, so a Yes for the substrate followed by
            // a No for the superlattice still skips the whole rebuild.
            if (RealSuperlatticeOrder > 79)
            {
                if (MessageBox.Show($"High orders are resource demanding. Do you want to proceed with {RealSuperlatticeOrder}?", $"Superlattice order: {RealSuperlatticeOrder}", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    return;
            }
            //clear old grid/ellipes
            realCanvas.Children?.Clear();

            //draw substrate grid and lattice
            realCanvas.AddSubstrateGrid(RealSubstrateOrder, A1s, A2s, GridSubstrateColor, GridSubstrateThickness);
            // The substrate lattice goes on after its grid, and both use A1s and A2s while the
            // superlattice uses A1 and A2.
            realCanvas.AddSubstrateLattice(RealSubstrateOrder, A1s, A2s, realSubstrateColorIn, RealSubstrateColorOut, RealSubstrateWidth, RealSubstrateHeight, OriginXOffsetSubstrate, OriginYOffsetSubstrate, OutlineSubstrateColor, OutlineSubstrateThickness);

            //draw superlattice grid and lattice
            realCanvas.AddSuperlatticeGrid(RealSuperlatticeOrder, A1, A2, GridSuperlatticeColor, GridSuperlatticeThickness);
            realCanvas.AddRealEllipses(RealSuperlatticeOrder, A1, A2, realSuperlatticeColorIn, RealSuperlatticeColorOut, RealSuperlatticeWidth, RealSuperlatticeHeight, OriginXOffsetSuperlattice, OriginYOffsetSuperlattice, OutlineSuperlatticeColor, OutlineSubstrateThickness);

            //update angle, so lattice are calculated correctly
            RealSubstrateAngle = RealSubstrateAngle;
            // These self-assignments do nothing but run the angle setters again, and they must
            // come after the lattices are added so that those setters act on the new elements.
            RealSuperlatticeAngle = RealSuperlatticeAngle;

            //add Hide, Select, Arrows, UnitCells and ScaleBar again. (Superlattice first due to the visible square behind substrate)
            realCanvas.Children.Add(realSuperlatticeUnitCell);
            // Canvas children added later are drawn above earlier ones when the ZIndex values are
            // equal, so the arrows, labels and scale bar added after the unit cells sit on top;
            // the same field instances are reused, so their state survives the Clear.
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

            //update property for outline color and gridline thickness
            realCanvas.UpdateSubstrateOutlineColor(OutlineSubstrateColor);
            // The outline colour and thickness are re-applied to the freshly created spots, after
            // they have been added.
            realCanvas.UpdateSuperlatticeSquareOutlineColor(OutlineSuperlatticeColor);
            realCanvas.ChangeSubstrateOutlineThickness(OutlineSubstrateThickness);
            realCanvas.ChangeSuperlatticeOutlineThickness(OutlineSuperlatticeThickness);

            //if substrate grid or lattice were visible beforehand, make them visible already
            if (ShowSubstrateGrid)
                realCanvas.ShowSubstrateGrid();
            // The grids are re-created, so the stored show flags are applied again to keep what
            // the user had visible.
            if (ShowSuperlatticeGrid)
                realCanvas.ShowSuperlatticeGrid();
            // The superlattice is hidden only when ShowSuperlattice is false, and that false value
            // is passed on to HideReal.
            if (!ShowSuperlattice)
                HideSuperlattice.HideReal(realCanvas, ShowSuperlattice);
        }
        #endregion private functions
    }
}

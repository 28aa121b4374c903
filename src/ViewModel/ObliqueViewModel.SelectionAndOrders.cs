/*
 * Holds the bindable state of ObliqueViewModel: lattice vector lengths and angles, selection and
 * hover targets, the active tool, mouse buttons, and the substrate and superlattice orders. Each
 * property stores its backing field and raises OnPropertyChanged. The length setters recompute the
 * dependent angle properties, so changing a length also notifies the matching angle bindings. The
 * selection, hover and menu setters decide which highlight rectangle is shown and which cursor
 * ActualCursor holds. The real order setters rebuild every shape on realCanvas through
 * UpdateRealOrder, while the reciprocal order setters pass current and previous orders to
 * UpdateReciprocalOrder.
 */
using ProLEED.Model;
using ProLEED.Model.Rectangles;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace ProLEED.ViewModel
{
    partial class ObliqueViewModel : ViewModelBase
    {
        #region Properties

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

        public double B1sLength
        {
            get { return b1sLength; }
            set
            {
                b1sLength = value;
                // Vector.AngleBetween returns a signed angle in degrees between -180 and 180.
                // Negating the angle from B1s to the x axis gives the angle from the x axis to
                // B1s: for B1s = (0, 1), AngleBetween gives -90 and B1sAngle becomes 90. B1s and
                // B2s are read after the field is stored, and each angle setter raises its own
                // notification.
                B1sAngle = -Vector.AngleBetween(B1s, new Vector(1, 0));
                B2sAngle = -Vector.AngleBetween(B2s, new Vector(1, 0));
                // Angle measured from B1s to B2s rather than against the x axis, so its sign flips
                // if the two vectors are swapped.
                BsAngle = Vector.AngleBetween(B1s, B2s);

                OnPropertyChanged("B1sLength");
            }
        }

        public double B2sLength
        {
            get { return b2sLength; }
            set
            {
                b2sLength = value;
                // Same recomputation as in B1sLength; a change to either length refreshes all
                // three angles.
                B1sAngle = -Vector.AngleBetween(B1s, new Vector(1, 0));
                B2sAngle = -Vector.AngleBetween(B2s, new Vector(1, 0));
                BsAngle = Vector.AngleBetween(B1s, B2s);

                OnPropertyChanged("B2sLength");
            }
        }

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

        public double A1Length
        {
            get { return a1Length; }
            set
            {
                a1Length = value;
                // Same pattern for A1 and A2: the x-axis angle of each vector plus AAngle,
                // measured from A1 to A2, refreshed whenever either length changes.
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
                a2Length = value;
                A1Angle = -Vector.AngleBetween(A1, new Vector(1, 0));
                A2Angle = -Vector.AngleBetween(A2, new Vector(1, 0));
                AAngle = Vector.AngleBetween(A1, A2);

                OnPropertyChanged("A2Length");
            }
        }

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

        public double B1Length
        {
            get { return b1Length; }
            set
            {
                b1Length = value;
                // Likewise for B1 and B2, refreshing B1Angle, B2Angle and BAngle through their
                // setters so each raises its notification.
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
                b2Length = value;
                B1Angle = -Vector.AngleBetween(B1, new Vector(1, 0));
                B2Angle = -Vector.AngleBetween(B2, new Vector(1, 0));
                BAngle = Vector.AngleBetween(B1, B2);

                OnPropertyChanged("B2Length");
            }
        }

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

        public object SelectedObject
        {
            get { return selectedObject; }
            set
            {
                // With the declared type object, == compares references, so re-selecting the
                // current object returns here without touching the highlight rectangles or raising
                // SelectedObject.
                if (selectedObject == value)
                {
                    return;
                }

                selectedObject = value;

                // In this type-pattern switch the first matching case wins, and at most one of the
                // two highlight rectangles ends up visible; a null or unrecognised selection falls
                // to default and hides both.
                switch (SelectedObject)
                {
                    case RealSubstrate realSelectedSubstrate:

                        RealSelectedRectangle.MakeSubstrateVisible(realSelectedRectangle, realSelectedSubstrate);
                        ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);

                        break;

                    case RealEllipse realSelectedEllipse:

                        RealSelectedRectangle.MakeSuperlatticeVisible(realSelectedRectangle, realSelectedEllipse);
                        ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);

                        break;

                    case ReciprocalSubstrate reciprocalSelectedSubstrate:

                        // Writes the backing fields directly and raises the notifications by hand,
                        // so the public ReciprocalSubstrateWidth and ReciprocalSubstrateHeight
                        // setters and any work they do are not run; bindings still refresh to the
                        // selected substrate's size.
                        reciprocalSubstrateWidth = reciprocalSelectedSubstrate.Width;
                        reciprocalSubstrateHeight = reciprocalSelectedSubstrate.Height;

                        OnPropertyChanged("ReciprocalSubstrateWidth");
                        OnPropertyChanged("ReciprocalSubstrateHeight");

                        ReciprocalSelectedRectangleSquare.MakeSubstrateVisible(reciprocalSelectedRectangleSquare, reciprocalSelectedSubstrate);
                        RealSelectedRectangle.Hide(realSelectedRectangle);

                        break;

                    case ReciprocalEllipseSquare reciprocalSelectedEllipse:

                        // Same direct write as in the substrate case, copying the selected
                        // ellipse's size into the superlattice width and height seen by bindings.
                        reciprocalSuperlatticeWidth = reciprocalSelectedEllipse.Width;
                        reciprocalSuperlatticeHeight = reciprocalSelectedEllipse.Height;

                        OnPropertyChanged("ReciprocalSuperlatticeWidth");
                        OnPropertyChanged("ReciprocalSuperlatticeHeight");

                        ReciprocalSelectedRectangleSquare.MakeSuperlatticeVisible(reciprocalSelectedRectangleSquare, reciprocalSelectedEllipse);
                        RealSelectedRectangle.Hide(realSelectedRectangle);

                        break;

                    case Image _:
                        // Requires the main window to hold an element named ColorTabControl that
                        // is a TabControl. An element of a different type makes the cast throw,
                        // and a missing name makes FindName return null, so the next line throws.
                        // Selecting an image switches that control to the tab at index 5.
                        var tabControl = (TabControl)Application.Current.MainWindow.FindName("ColorTabControl");
                        tabControl.SelectedIndex = 5;

                        RealSelectedRectangle.Hide(realSelectedRectangle);
                        ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);

                        break;

                    default:

                        RealSelectedRectangle.Hide(realSelectedRectangle);
                        ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);

                        break;
                }

                // Raised after the rectangles are updated, so listeners see the new selection with
                // the highlights already in place.
                OnPropertyChanged("SelectedObject");
            }
        }

        public object HoverElement
        {
            get { return hoverElement; }
            set
            {
                // The field is stored before any early return, so HoverElement holds the latest
                // element even while panning.
                hoverElement = value;

                // A held middle button overrides every tool and element type with the pressed-pan
                // cursor. Because of the return, HoverElement is not announced in that case.
                if (IsMiddleMouseDown)
                {
                    ActualCursor = panPressedCursor;
                    return;
                }

                // Hover cursors change only in the Select and ShiftImage tools; in Move, Zoom or
                // Pan the cursor set by SelectedMenu stays.
                if (SelectedMenu == SelectMenu.Select || SelectedMenu == SelectMenu.ShiftImage)
                {
                    // All four lattice point types share one cursor; an element matching no case,
                    // including null, leaves ActualCursor as it was.
                    switch (hoverElement)
                    {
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

                        case Canvas _:
                            ActualCursor = selectRectangleCursor;
                            break;

                        case Polygon _:
                            ActualCursor = selectUnitCellCursor;
                            break;

                        case Polyline _:
                            ActualCursor = selectArrowCursor;
                            break;

                        case Line _:
                            ActualCursor = selectGridCursor;
                            break;

                        // The outer test already limits SelectedMenu to these two values, so
                        // exactly one of the branches below runs for an image.
                        case Image _:
                            if (SelectedMenu == SelectMenu.ShiftImage)
                            {
                                ActualCursor = moveHoverCursor;
                            }

                            if (SelectedMenu == SelectMenu.Select)
                            {
                                ActualCursor = selectImageCursor;
                            }

                            break;
                    }
                }

                OnPropertyChanged("HoverElement");
            }
        }

        public RealSubstrate SelectedRealSubstrate
        {
            get { return selectedRealSubstrate; }
            set
            {
                selectedRealSubstrate = value;

                OnPropertyChanged("SelectedRealSubstrate");
            }
        }

        public RealEllipse SelectedRealEllipse
        {
            get { return selectedRealEllipse; }
            set
            {
                selectedRealEllipse = value;

                OnPropertyChanged("SelectedRealEllipse");
            }
        }

        public ReciprocalEllipseSquare SelectedReciprocalEllipse
        {
            get { return selectedReciprocalEllipse; }
            set
            {
                selectedReciprocalEllipse = value;

                OnPropertyChanged("SelectedReciprocalEllipse");
            }
        }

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

        public SelectMenu SelectedMenu
        {
            get { return selectedMenu; }
            set
            {
                selectedMenu = value;

                // Only these four tools set a cursor here; ShiftImage and any other value keep the
                // previous ActualCursor until a hover changes it.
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
                }

                OnPropertyChanged("SelectedMenu");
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

        public bool IsRightMouseDown
        {
            get { return isRightMouseDown; }
            set
            {
                isRightMouseDown = value;
            }
        }

        /// <summary>
        /// Single cursor value written by both the HoverElement and SelectedMenu setters; whichever
        /// ran last decides what is shown.
        /// </summary>
        public Cursor ActualCursor
        {
            get { return actualCursor; }
            set
            {
                actualCursor = value;

                OnPropertyChanged(nameof(ActualCursor));
            }
        }

        public int RealSubstrateOrder
        {
            get { return realSubstrateOrder; }
            set
            {
                // The equality guard means that writing back the same value does not rebuild the
                // canvas or show the high-order prompt again.
                if (realSubstrateOrder != value)
                {
                    realSubstrateOrder = value;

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
                if (reciprocalSubstrateOrder != value)
                {
                    // The previous order is kept so that UpdateReciprocalOrder receives both old
                    // and new values. The superlattice order has not changed, so it is passed as
                    // both its current and its previous value.
                    var reciprocalSubstrateOrderLast = reciprocalSubstrateOrder;

                    reciprocalSubstrateOrder = value;

                    UpdateReciprocalOrder(ReciprocalSubstrateOrder, reciprocalSubstrateOrderLast,
                                                   ReciprocalSuperlatticeOrder, ReciprocalSuperlatticeOrder);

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
                    // The substrate order is unchanged in this setter, so its "last" copy equals
                    // the current value; only the superlattice pair differs.
                    var reciprocalSubstrateOrderLast = reciprocalSubstrateOrder;
                    var reciprocalSuperlatticeOrderLast = reciprocalSuperlatticeOrder;

                    reciprocalSuperlatticeOrder = value;

                    UpdateReciprocalOrder(ReciprocalSubstrateOrder, reciprocalSubstrateOrderLast, ReciprocalSuperlatticeOrder, reciprocalSuperlatticeOrderLast);

                    OnPropertyChanged("ReciprocalSuperlatticeOrder");
                }
            }
        }

        #endregion Properties

        /// <summary>
        /// Rebuilds realCanvas from the current orders and lattice vectors after confirming high
        /// orders with the user. It then re-attaches the overlay elements and reapplies outline
        /// colours, thicknesses and visibility flags.
        /// </summary>
        private void UpdateRealOrder()
        {
            // Orders of 80 and above ask for confirmation, and answering No returns before the
            // canvas is cleared, so the existing drawing stays on screen. Both checks run in turn,
            // so with both orders at 80 or more the user can be asked twice.
            if (RealSubstrateOrder > 79)
            {
                if (MessageBox.Show(String.Format("High orders are resource demanding. Do you want to proceed with {0}?", RealSubstrateOrder), String.Format("Substrate order: {0}", RealSubstrateOrder), MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return;
                }
            }

            if (RealSuperlatticeOrder > 79)
            {
                if (MessageBox.Show(String.Format("High orders are resource demanding. Do you want to proceed with {0}?", RealSuperlatticeOrder), String.Format("Superlattice order: {0}", RealSuperlatticeOrder), MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return;
                }
            }

            // From here the canvas is rebuilt from scratch: every child, including the reused
            // overlay shapes, is removed before new grids and lattice points are generated.
            realCanvas.Children?.Clear();

            // Generated shapes go in first. At equal ZIndex later children draw above earlier
            // ones, so grids lie below lattice points and the overlays added further down lie on
            // top of everything.
            ExtensionMethods.AddSubstrateGrid(realCanvas, RealSubstrateOrder, A1s, A2s, GridSubstrateColor, GridSubstrateThickness);

            ExtensionMethods.AddSubstrateLattice(realCanvas, RealSubstrateOrder, A1s, A2s, realSubstrateColorIn, RealSubstrateColorOut, RealSubstrateWidth, RealSubstrateHeight, OriginXOffsetSubstrate, OriginYOffsetSubstrate, OutlineSubstrateColor, OutlineSubstrateThickness);

            ExtensionMethods.AddSuperlatticeGrid(realCanvas, RealSuperlatticeOrder, A1, A2, GridSuperlatticeColor, GridSuperlatticeThickness);

            ExtensionMethods.AddRealEllipses(realCanvas, RealSuperlatticeOrder, A1, A2, realSuperlatticeColorIn, RealSuperlatticeColorOut, RealSuperlatticeWidth, RealSuperlatticeHeight, OriginXOffsetSuperlattice, OriginYOffsetSuperlattice, OutlineSuperlatticeColor, OutlineSubstrateThickness);

            // The self-assignment re-runs the property setters with their current values, so
            // whatever they apply is applied again to the newly generated shapes.
            RealSubstrateAngle = RealSubstrateAngle;
            RealSuperlatticeAngle = RealSuperlatticeAngle;

            // These overlay elements are long-lived fields. The Clear above detached them from
            // realCanvas, which allows them to be added again, since a WPF element can have only
            // one parent at a time.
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

            // The colour and thickness passes run after all children exist, so they reach both the
            // generated shapes and the re-added ones.
            ExtensionMethods.UpdateSubstrateOutlineColor(realCanvas, OutlineSubstrateColor);
            ExtensionMethods.UpdateSuperlatticeSquareOutlineColor(realCanvas, OutlineSuperlatticeColor);

            ExtensionMethods.ChangeSubstrateOutlineThickness(realCanvas, OutlineSubstrateThickness);
            ExtensionMethods.ChangeSuperlatticeOutlineThickness(realCanvas, OutlineSuperlatticeThickness);

            // Grid visibility is applied only when the flag is set; nothing is done here when it
            // is false.
            if (ShowSubstrateGrid)
            {
                ExtensionMethods.ShowSubstrateGrid(realCanvas);
            }

            if (ShowSuperlatticeGrid)
            {
                ExtensionMethods.ShowSuperlatticeGrid(realCanvas);
            }

            // Hiding runs only when the superlattice is switched off, so the ShowSuperlattice
            // value passed in is always false at this call.
            if (!ShowSuperlattice)
            {
                HideSuperlattice.HideReal(realCanvas, ShowSuperlattice);
            }
        }
    }
}

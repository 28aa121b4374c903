#region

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
        #region Fields

        // Canvas

        private Canvas realCanvas;

        // Color

        private Color realSubstrateColorIn;
        private Color realSuperlatticeColorIn;

        // Angle

        private double a2sAngle;
        private double asAngle;
        private double b1sLength;
        private double b2sLength;
        private double b1sAngle;
        private double b2sAngle;
        private double bsAngle;
        private double a1Length;
        private double a2Length;
        private double a1Angle;
        private double a2Angle;
        private double aAngle;
        private double b1Length;
        private double b2Length;
        private double b1Angle;
        private double b2Angle;
        private double bAngle;

        // Selected

        private object selectedObject;
        private object hoverElement;
        private RealSubstrate selectedRealSubstrate;
        private RealEllipse selectedRealEllipse;
        private ReciprocalSubstrate selectedReciprocalSubstrate;
        private ReciprocalEllipseSquare selectedReciprocalEllipse;
        private Canvas selectedCanvas;
        private SelectMenu selectedMenu;

        // Mouse

        private Cursor actualCursor;

        private Point mousePosition;
        private Point mousePreviewPosition;
        private bool isMouseDown;
        private bool isMiddleMouseDown;
        private bool isRightMouseDown;

        // Order

        private int realSubstrateOrder;
        private int realSuperlatticeOrder;
        private int reciprocalSubstrateOrder;
        private int reciprocalSuperlatticeOrder;
        private double reciprocalSubstrateWidth;
        private double reciprocalSubstrateHeight;
        private double reciprocalSuperlatticeWidth;
        private double reciprocalSuperlatticeHeight;

        // Elements

        private Polygon realSuperlatticeUnitCell;
        private Polygon realSubstrateUnitCell;
        private Rectangle selectRealRectangle;
        private Rectangle realSelectedRectangle;
        private Rectangle reciprocalSelectedRectangleSquare;
        private Polyline realA1sArrow;
        private Polyline realA2sArrow;
        private Polyline realA1Arrow;
        private Polyline realA2Arrow;

        #endregion

        #region Properties

        // Color

        public Color RealSubstrateColorOut { get; set; }
        public Color RealSuperlatticeColorOut { get; set; }
        public Color OutlineSubstrateColor { get; set; }
        public Color OutlineSuperlatticeColor { get; set; }
        public Color GridSubstrateColor { get; set; }
        public Color GridSuperlatticeColor { get; set; }

        // Vector

        public Vector A1s { get; set; }
        public Vector A2s { get; set; }
        public Vector B1s { get; set; }
        public Vector B2s { get; set; }
        public Vector A1 { get; set; }
        public Vector A2 { get; set; }
        public Vector B1 { get; set; }
        public Vector B2 { get; set; }

        // Offset

        public double OriginXOffsetSubstrate { get; set; }
        public double OriginYOffsetSubstrate { get; set; }
        public double OriginXOffsetSuperlattice { get; set; }
        public double OriginYOffsetSuperlattice { get; set; }

        // Thickness

        public double OutlineSubstrateThickness { get; set; }
        public double OutlineSuperlatticeThickness { get; set; }
        public double ReciprocalSubstrateWidth { get; set; }
        public double ReciprocalSubstrateHeight { get; set; }
        public double ReciprocalSuperlatticeWidth { get; set; }
        public double ReciprocalSuperlatticeHeight { get; set; }
        public double RealSuperlatticeWidth { get; set; }
        public double RealSuperlatticeHeight { get; set; }
        public double RealSubstrateWidth { get; set; }
        public double RealSubstrateHeight { get; set; }
        public double RealSubstrateAngle { get; set; }
        public double RealSuperlatticeAngle { get; set; }
        public double GridSubstrateThickness { get; set; }
        public double GridSuperlatticeThickness { get; set; }

        // Visibility

        public bool ShowSuperlattice { get; set; }
        public bool ShowSubstrateGrid { get; set; }
        public bool ShowSuperlatticeGrid { get; set; }

        // Angle

        public double A2sAngle
        {
            get => a2sAngle;

            set
            {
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
                b1sLength = value;
                // The angles are recomputed from the B1s and B2s vectors, not from the new length,
                // so B1s/B2s must already hold the updated vectors before this length is set or
                // the angles stay stale.
                B1sAngle = -Vector.AngleBetween(B1s, new Vector(1, 0));
                // The sign is flipped so that the angle reads counterclockwise on screen; WPF's y
                // axis points down, so AngleBetween alone would give the mirror value. Example:
                // B2s = (0, -1) points up on screen and gives 90.
                B2sAngle = -Vector.AngleBetween(B2s, new Vector(1, 0));
                // AngleBetween returns degrees in the range -180 to 180, signed by turning
                // direction from B1s to B2s.
                BsAngle = Vector.AngleBetween(B1s, B2s);
                OnPropertyChanged();
            }
        }

        public double B2sLength
        {
            get => b2sLength;

            set
            {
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
                a1Length = value;
                // Same rule as the B1s/B2s lengths: A1 and A2 must be assigned before this setter
                // runs, because the angles are derived from the vectors and the length value
                // itself is not used.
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
                b1Length = value;
                // B1 and B2 must be set before this length, since only the vectors feed the angle
                // calculation.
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
                // The guard keeps a repeated click on the same element from re-running the
                // highlight logic and raising a second change notification.
                if (selectedObject != value)
                {
                    selectedObject = value;

                    // Each branch shows the highlight on the side (real or reciprocal) that owns
                    // the selection and hides the other one, so at most one selection rectangle is
                    // visible.
                    switch (SelectedObject)
                    {
                        case RealSubstrate _:
                            RealSelectedRectangle.MakeSubstrateVisible(realSelectedRectangle, (RealSubstrate)SelectedObject);
                            ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
                            break;
                        case RealEllipse _:
                            RealSelectedRectangle.MakeSuperlatticeVisible(realSelectedRectangle, (RealEllipse)SelectedObject);
                            ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
                            break;

                        case ReciprocalSubstrate _:
                            // The backing fields are written directly, so only the reciprocal
                            // width/height fields are updated; the notifications that follow let
                            // bindings re-read the new values.
                            reciprocalSubstrateWidth = ((ReciprocalSubstrate)SelectedObject).Width;
                            reciprocalSubstrateHeight = ((ReciprocalSubstrate)SelectedObject).Height;
                            OnPropertyChanged("ReciprocalSubstrateWidth");
                            OnPropertyChanged("ReciprocalSubstrateHeight");
                            ReciprocalSelectedRectangleSquare.MakeSubstrateVisible(reciprocalSelectedRectangleSquare, (ReciprocalSubstrate)SelectedObject);
                            RealSelectedRectangle.Hide(realSelectedRectangle);
                            break;

                        case ReciprocalEllipseSquare _:
                            reciprocalSuperlatticeWidth = ((ReciprocalEllipseSquare)SelectedObject).Width;
                            reciprocalSuperlatticeHeight = ((ReciprocalEllipseSquare)SelectedObject).Height;
                            OnPropertyChanged("ReciprocalSuperlatticeWidth");
                            OnPropertyChanged("ReciprocalSuperlatticeHeight");
                            ReciprocalSelectedRectangleSquare.MakeSuperlatticeVisible(reciprocalSelectedRectangleSquare, (ReciprocalEllipseSquare)SelectedObject);
                            RealSelectedRectangle.Hide(realSelectedRectangle);
                            break;

                        case Image _:
                            ((TabControl)Application.Current.MainWindow.FindName("ColorTabControl")).SelectedIndex = 5;
                            RealSelectedRectangle.Hide(realSelectedRectangle);
                            ReciprocalSelectedRectangleSquare.Hide(reciprocalSelectedRectangleSquare);
                            break;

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
                hoverElement = value;

                // Panning with the middle button takes priority over every hover cursor; returning
                // early also skips the change notification for HoverElement.
                if (IsMiddleMouseDown)
                {
                    ActualCursor = panPressedCursor;
                    return;
                }

                // Hover cursors change only in Select and ShiftImage modes; in other modes the
                // cursor set by SelectedMenu stays in place.
                if (SelectedMenu == SelectMenu.Select || SelectedMenu == SelectMenu.ShiftImage)
                    switch (hoverElement)
                    {
                        // All four lattice point types share one cursor; the separate cases keep
                        // room for distinct cursors per type.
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

                        // Case order matters: a hovered element is matched by its first fitting
                        // type, so a more general type listed earlier would hide the cases below
                        // it.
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

                        case Image _:
                            // The image cursor depends on the mode: ShiftImage shows the move
                            // cursor, Select shows the image-select cursor.
                            if (SelectedMenu == SelectMenu.ShiftImage)
                                ActualCursor = moveHoverCursor;
                            if (SelectedMenu == SelectMenu.Select)
                                ActualCursor = selectImageCursor;

                            break;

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
                selectedMenu = value;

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

                    // ShiftImage leaves the current cursor unchanged; the hover logic sets the
                    // cursor once the pointer is over an image.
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
        /// Unlike the other mouse flags this property raises no change notification, so bindings to
        /// it do not refresh.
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
                // The equality check avoids a full canvas rebuild, and possibly a confirmation
                // dialog, when the order is set to its current value.
                if (realSubstrateOrder != value)
                {
                    realSubstrateOrder = value;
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
                    // The previous order is captured before the field is overwritten so
                    // UpdateReciprocalOrder can compare old and new values.
                    var oldReciprocalSubstrateOrder = reciprocalSubstrateOrder;
                    reciprocalSubstrateOrder = value;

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
                    // The substrate order is unchanged here; the captured value equals the current
                    // one and is passed as both its new and old value.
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

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the whole real-space canvas from scratch: grids and lattice points first, then
        /// the overlay elements, then outline and visibility settings. Later children draw above
        /// earlier ones, so this order places unit cells, selection rectangles, arrows and labels
        /// above the lattice.
        /// </summary>
        private void UpdateRealOrder()
        {
            // Orders of 80 or more ask for confirmation first. Answering No returns before the
            // canvas is cleared, so the old drawing stays while the order property still holds the
            // new value.
            if (RealSubstrateOrder > 79)
            {
                var closingProject = MessageBox.Show(string.Format("High orders are resource demanding. Do you want to proceed with {0}?", RealSubstrateOrder), string.Format("Substrate order: {0}", RealSubstrateOrder), MessageBoxButton.YesNo);
                if (closingProject == MessageBoxResult.No)
                    return;
            }

            if (RealSuperlatticeOrder > 79)
            {
                var closingProject = MessageBox.Show(string.Format("High orders are resource demanding. Do you want to proceed with {0}?", RealSuperlatticeOrder), string.Format("Superlattice order: {0}", RealSuperlatticeOrder), MessageBoxButton.YesNo);
                if (closingProject == MessageBoxResult.No)
                    return;
            }

            // Clearing removes the overlay elements too; they are re-added below so the same
            // instances come back and keep their state.
            realCanvas.Children?.Clear();

            realCanvas.AddSubstrateGrid(RealSubstrateOrder, A1s, A2s, GridSubstrateColor, GridSubstrateThickness);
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

            // The superlattice grid is added after the substrate lattice so it draws above the
            // substrate points.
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

            // Each angle is assigned to itself, which leaves the value as it was; these are plain
            // auto-properties with no setter logic in this class.
            RealSubstrateAngle = RealSubstrateAngle;
            RealSuperlatticeAngle = RealSuperlatticeAngle;

            // These shapes are single instances kept between rebuilds; an element can have only
            // one parent, so they must be off the canvas (done by the Clear above) before they are
            // added again.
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

            // Outline color and thickness are applied again after the rebuild so the new shapes
            // follow the current settings.
            realCanvas.UpdateSubstrateOutlineColor(OutlineSubstrateColor);
            realCanvas.UpdateSuperlatticeSquareOutlineColor(OutlineSuperlatticeColor);
            realCanvas.ChangeSubstrateOutlineThickness(OutlineSubstrateThickness);
            realCanvas.ChangeSuperlatticeOutlineThickness(OutlineSuperlatticeThickness);

            // New grids are added before their visibility is known, so they are shown here only
            // when the matching flag is set.
            if (ShowSubstrateGrid)
                realCanvas.ShowSubstrateGrid();
            if (ShowSuperlatticeGrid)
                realCanvas.ShowSuperlatticeGrid();
            // The superlattice is always drawn in the rebuild above and is then hidden here when
            // it is switched off.
            if (!ShowSuperlattice)
                HideSuperlattice.HideReal(realCanvas, ShowSuperlattice);
        }

        #endregion
    }
}

/*
 * Declares the private state of a WPF view model that draws onto two canvases, one named real and
 * one named reciprocal. The state covers drawing colours, line thicknesses, font sizes, visibility
 * switches, vectors with their lengths and angles, mouse and selection tracking, scale bar
 * geometry, undo and redo counters and an overlay image. The class is partial and derives from
 * ViewModelBase, so every member of the class shares these fields. The only members here that
 * compute anything are the two image scale properties at the end, which divide the current image
 * size by its initial size.
 */
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using System.Timers;
using System.Windows.Controls;
using ProLEED.Model;
using MaterialDesignThemes.Wpf;
using ProLEED.View;
using System.ComponentModel.DataAnnotations;
using System.Windows.Threading;

namespace ProLEED.ViewModel
{
    internal partial class SquareViewModel : ViewModelBase
    {
        #region private properties
        /// <summary>
        /// Both canvas references are nullable and start as null, so any code that draws onto them
        /// has to handle the case where no canvas has been assigned yet.
        /// </summary>
        private Canvas? realCanvas;
        private Canvas? reciprocalCanvas;
        private Window? mWindow;

        /// <summary>
        /// These preview offsets are separate fields from imageXOff and imageYOff further down, so
        /// writing one pair does not change the other.
        /// </summary>
        private double imageXOffPreview;
        private double imageYOffPreview;

        /// <summary>
        /// Color is a struct, so each colour field starts as default(Color), which has every
        /// channel at zero, including alpha, until it is assigned.
        /// </summary>
        private Color realSubstrateColorOut;
        private Color realSubstrateColorIn;
        private Color realSuperlatticeColorOut;
        private Color realSuperlatticeColorIn;
        private Color spotsColorSubstrate;
        private Color spotsColorA;
        private Color spotsColorB;
        private Color spotsColorC;
        private Color spotsColorD;

        private Color realSubstrateUnitCellColor;
        private Color realSuperlatticeUnitCellColor;
        private Color reciprocalSubstrateUnitCellColor;
        private Color reciprocalSuperlatticeAUnitCellColor;
        private Color reciprocalSuperlatticeBUnitCellColor;
        private Color reciprocalSuperlatticeCUnitCellColor;
        private Color reciprocalSuperlatticeDUnitCellColor;

        private Color outlineSubstrateColor;
        private Color outlineSuperlatticeColor;
        private Color outlineRealSubstrateUnitCellColor;
        private Color outlineRealSuperlatticeUnitCellColor;
        private Color outlineReciprocalSubstrateUnitCellColor;
        private Color outlineReciprocalSuperlatticeAUnitCellColor;
        private Color outlineReciprocalSuperlatticeBUnitCellColor;
        private Color outlineReciprocalSuperlatticeCUnitCellColor;
        private Color outlineReciprocalSuperlatticeDUnitCellColor;

        private Color arrowRealSubstrateLabelColor;
        private Color arrowRealSuperlatticeLabelColor;
        private Color arrowRecSubstrateLabelColor;
        private Color arrowRecSuperlatticeLabelColor;

        /// <summary>
        /// The arrow colours follow the same per-domain split as the unit cell colours above: one
        /// substrate entry, one real superlattice entry, and separate A to D entries for the
        /// reciprocal superlattice.
        /// </summary>
        private Color arrowA1sColor;
        private Color arrowA1Color;
        private Color arrowB1sColor;
        private Color arrowB1ColorA;
        private Color arrowB1ColorB;
        private Color arrowB1ColorC;
        private Color arrowB1ColorD;

        private Color realCanvasColor;
        private Color reciprocalCanvasColor;

        private Color gridSubstrateColor;
        private Color gridSuperlatticeColor;

        private Color scaleBarLatticeColor;
        private Color scaleBarDiffractionColor;

        /// <summary>
        /// Vector is a struct, so each of these vectors starts at (0, 0) until it is assigned.
        /// </summary>
        private Vector a1s;
        private Vector a2s;
        private Vector b1s;
        private Vector b2s;

        private Vector a1;
        private Vector a2;
        private Vector b1;
        private Vector b2;

        private double m1;
        private double m2;
        private double m3;
        private double m4;

        /// <summary>
        /// Lengths and angles are stored in their own fields rather than read from the Vector
        /// fields, so changing a vector does not update them until they are written again.
        /// </summary>
        private double a1sLength;
        private double a2sLength;
        private double a1sAngle;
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

        /// <summary>
        /// These two fields are typed as object so they can hold any kind of element, and code that
        /// reads them needs a type check or cast first.
        /// </summary>
        private object? selectedObject;
        private object? hoverElement;

        /// <summary>
        /// Each of the four typed selections is nullable, and null means nothing of that kind is
        /// selected.
        /// </summary>
        private RealSubstrate? selectedRealSubstrate;
        private RealEllipse? selectedRealEllipse;
        private ReciprocalSubstrate? selectedReciprocalSubstrate;
        private ReciprocalEllipseSquare? selectedReciprocalEllipse;

        private Canvas? selectedCanvas;
        private SelectMenu selectedMenu;

        private Cursor actualCursor;

        private Point mousePosition;

        private Point mousePreviewPosition;

        /// <summary>
        /// Each mouse button has its own flag, so the state of one button is tracked independently
        /// of the others.
        /// </summary>
        private bool isMouseDown = false;
        private bool isMiddleMouseDown = false;
        private bool isRightMouseDown = false;

        /// <summary>
        /// These orders are ints without an initializer, so each one begins at zero.
        /// </summary>
        private int realSubstrateOrder;
        private int realSuperlatticeOrder;
        private int reciprocalSubstrateOrder;
        private int reciprocalSuperlatticeOrder;
        private SpotSizesSubstrate spotSizesSubstrateMode;
        private SpotSizes spotSizesMode;

        /// <summary>
        /// Substrate and superlattice keep separate origin offsets, so either lattice can be
        /// shifted without moving the other.
        /// </summary>
        private double originXOffsetSubstrate;
        private double originYOffsetSubstrate;
        private double originXOffsetSuperlattice;
        private double originYOffsetSuperlattice;
        private double outlineUnitCellRealSubstrateThickness;
        private double outlineUnitCellRealSuperlatticeThickness;
        private double outlineUnitCellReciprocalSubstrateThickness;
        private double outlineUnitCellReciprocalSuperlatticeAThickness;
        private double outlineUnitCellReciprocalSuperlatticeBThickness;
        private double outlineUnitCellReciprocalSuperlatticeCThickness;
        private double outlineUnitCellReciprocalSuperlatticeDThickness;
        private double outlineSubstrateThickness;
        private double outlineSuperlatticeThickness;

        /// <summary>
        /// The real and reciprocal canvas sizes are stored separately because the two canvases can
        /// have different dimensions.
        /// </summary>
        private double realCanvasWidth;
        private double realCanvasHeight;
        private double reciprocalCanvasWidth;
        private double reciprocalCanvasHeight;

        private double realSubstrateWidth;
        private double realSubstrateHeight;
        private double realSubstrateAngle;

        private double realSuperlatticeWidth;
        private double realSuperlatticeHeight;
        private double realSuperlatticeAngle;

        private double reciprocalSubstrateWidth;
        private double reciprocalSubstrateHeight;
        private double reciprocalSuperlatticeWidth;
        private double reciprocalSuperlatticeHeight;

        private double a1sArrowThickness;
        private double a1ArrowThickness;
        private double b1sArrowThickness;
        private double b1ArrowThicknessA;
        private double b1ArrowThicknessB;
        private double b1ArrowThicknessC;
        private double b1ArrowThicknessD;

        private double gridSubstrateThickness;
        private double gridSuperlatticeThickness;

        private double arrowRealSubstrateFontSize;
        private double arrowRealSuperlatticeFontSize;
        private double arrowRecSubstrateFontSize;
        private double arrowRecSuperlatticeFontSize;

        /// <summary>
        /// None of these flags has an initializer, so each one begins as false.
        /// </summary>
        private bool isRatioFixed;
        private bool isA1Fixed;
        private bool showSuperlattice;

        private bool showAllDomains;
        private bool showDomainA;
        private bool showDomainB;
        private bool showDomainC;
        private bool showDomainD;
        private bool showDomainE;
        private bool showDomainF;
        private bool isCommensurate;

        /// <summary>
        /// Each group keeps a combined "both" switch next to the per-item switches, and the
        /// combined switch is stored as its own field rather than computed from the others.
        /// </summary>
        private bool showBothSubstrateUnitCells;
        private bool showBothSuperlatticeUnitCells;
        private bool showRealSubstrateUnitCell;
        private bool showRealSuperlatticeUnitCell;
        private bool showReciprocalSubstrateUnitCell;
        private bool showReciprocalSuperlatticeAUnitCell;
        private bool showReciprocalSuperlatticeBUnitCell;
        private bool showReciprocalSuperlatticeCUnitCell;
        private bool showReciprocalSuperlatticeDUnitCell;

        private bool showBothSubstrateArrows;
        private bool showBothSuperlatticeArrows;
        private bool showRealSubstrateArrowsLabel;
        private bool showRealSuperlatticeArrowsLabel;
        private bool showRecSubstrateArrowsLabel;
        private bool showRecSuperlatticeArrowsLabel;
        private bool showRealSubstrateArrows;
        private bool showRealSuperlatticeArrows;
        private bool showReciprocalSubstrateArrows;
        private bool showReciprocalSuperlatticeArrowsA;
        private bool showReciprocalSuperlatticeArrowsB;
        private bool showReciprocalSuperlatticeArrowsC;
        private bool showReciprocalSuperlatticeArrowsD;
        private bool showReciprocalSuperlatticeArrowsE;
        private bool showReciprocalSuperlatticeArrowsF;

        private bool showSubstrateGrid;
        private bool showSuperlatticeGrid;

        private bool isImageVisible;
        private bool isImageOnTop;

        private bool showBothScalebars;
        private bool showLatticeScale;
        private bool showDiffractionScale;

        /// <summary>
        /// The real and reciprocal views each have their own pair of X and Y offsets.
        /// </summary>
        private double offXReal;
        private double offYReal;
        private double offXRec;
        private double offYRec;

        private double scaleBarLatticeWidth;
        private double scaleBarLatticeHeight;
        private double scaleBarLatticeFontSize;
        private double scaleBarDiffractionWidth;
        private double scaleBarDiffractionHeight;
        private double scaleBarDiffractionFontSize;

        /// <summary>
        /// Scale bar positions are kept apart from the bar sizes above, so a bar can be moved
        /// without changing its dimensions.
        /// </summary>
        private double scaleBarLatticeXPos;
        private double scaleBarLatticeYPos;
        private double scaleBarDiffractionXPos;
        private double scaleBarDiffractionYPos;

        /// <summary>
        /// The undo and redo counts are plain ints that start at zero.
        /// </summary>
        private int undoCount;
        private int redoCount;

        /// <summary>
        /// imageSrc is nullable and stays null until an image source is assigned.
        /// </summary>
        private ImageSource? imageSrc;
        private double imageAngle;
        private double imageXOff;
        private double imageYOff;
        private double imageWidth;
        private double imageHeight;
        private bool isImageFlippedVertically;
        #endregion

        #region public properties
        /// <summary>
        /// This gives the horizontal scale of the overlay image as its current width divided by its
        /// initial width, for example 600 / 400 = 1.5.
        /// </summary>
        private double ImageScaleX => ImageWidth / initialImageWidth;

        /// <summary>
        /// This does the same for height, and the result is independent of ImageScaleX, so the two
        /// differ whenever the image has been stretched unevenly.
        /// </summary>
        private double ImageScaleY => ImageHeight / initialImageHeight;

        #endregion
    }
}

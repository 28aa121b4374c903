/*
 * Holds the state of a WPF view model for a hexagonal lattice display. This includes the two
 * canvases it draws on and the substrate and superlattice vectors with their lengths and angles.
 * It also includes the colors, thicknesses, sizes, offsets and visibility flags for unit cells,
 * arrows, labels, grids, spots, scale bars and a background image. The only logic is in the two
 * image scale properties, which divide the current image size by the initial one. Every member is
 * private, so only code within this partial class can read or set them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ProLEED.ViewModel
{
    /// <summary>
    /// Class <c>HexagonalViewModel</c> models as a <c>ViewModel</c> of the GUI.
    /// </summary>
    internal partial class HexagonalViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Two separate canvases keep the real-space and reciprocal-space drawings apart; each also
        /// has its own width, height and background color field further down.
        /// </summary>
        private Canvas realCanvas, reciprocalCanvas;
        private Window mWindow;
        /*Declaration of global variables concerning the visualisation*/

        private double imageXOffPreview, imageYOffPreview;

        //colors
        private Color realSubstrateColorOut, realSubstrateColorIn;
        private Color realSuperlatticeColorOut, realSuperlatticeColorIn;
        /// <summary>
        /// The six spot colors lettered A to F match the reciprocal superlattice unit cell colors,
        /// outline colors, arrow colors, arrow thicknesses and visibility flags with the same
        /// letters, one set per domain, while the substrate gets a single spot color.
        /// </summary>
        private Color spotsColorAHex, spotsColorBHex, spotsColorCHex, spotsColorDHex, spotsColorEHex, spotsColorFHex, spotsColorSubstrate;
        private Color realSubstrateUnitCellColor, realSuperlatticeUnitCellColor, reciprocalSubstrateUnitCellColor, reciprocalSuperlatticeAUnitCellColor, reciprocalSuperlatticeBUnitCellColor;
        private Color reciprocalSuperlatticeCUnitCellColor, reciprocalSuperlatticeDUnitCellColor, reciprocalSuperlatticeEUnitCellColor, reciprocalSuperlatticeFUnitCellColor;
        private Color outlineSubstrateColor, outlineSuperlatticeColor;
        private Color outlineRealSubstrateUnitCellColor;
        private Color outlineRealSuperlatticeUnitCellColor, outlineReciprocalSubstrateUnitCellColor, outlineReciprocalSuperlatticeAUnitCellColor;
        private Color outlineReciprocalSuperlatticeBUnitCellColor, outlineReciprocalSuperlatticeCUnitCellColor, outlineReciprocalSuperlatticeDUnitCellColor;
        private Color outlineReciprocalSuperlatticeEUnitCellColor, outlineReciprocalSuperlatticeFUnitCellColor;
        private Color arrowRealSubstrateLabelColor, arrowRealSuperlatticeLabelColor, arrowRecSubstrateLabelColor, arrowRecSuperlatticeLabelColor;
        /// <summary>
        /// a1s, a1 and b1s each have one arrow color, while b1 has six, one for each domain letter,
        /// matching b1ArrowThicknessA to F below.
        /// </summary>
        private Color arrowA1sColor, arrowA1Color, arrowB1sColor, arrowB1ColorA, arrowB1ColorB, arrowB1ColorC, arrowB1ColorD, arrowB1ColorE, arrowB1ColorF;
        private Color realCanvasColor, reciprocalCanvasColor, gridSubstrateColor, gridSuperlatticeColor;
        private Color scaleBarLatticeColor, scaleBarDiffractionColor; 
        
        //vectors
        private Vector a1s, a2s, b1s, b2s, a1, a2, b1, b2;

        //paramters
        private double m1, m2, m3, m4;

        //derived values
        private double a1sLength, a2sLength, a1sAngle, a2sAngle, asAngle;
        /// <summary>
        /// Each vector has its own length and angle, and each row adds one more unsuffixed angle
        /// for the pair, so every row holds five values.
        /// </summary>
        private double b1sLength, b2sLength, b1sAngle, b2sAngle, bsAngle;
        private double a1Length, a2Length, a1Angle, a2Angle, aAngle;
        private double b1Length, b2Length, b1Angle, b2Angle, bAngle;

        /// <summary>
        /// Both are typed as object, so any element kind fits, and code that uses them has to test
        /// the runtime type before casting.
        /// </summary>
        private object selectedObject;
        private object hoverElement;

        /// <summary>
        /// Four separately typed selection slots, so a selected real substrate, real ellipse,
        /// reciprocal substrate and reciprocal ellipse can each be held at once.
        /// </summary>
        private ProLEED.Model.RealSubstrate selectedRealSubstrate;
        private ProLEED.Model.RealEllipse selectedRealEllipse;
        private ProLEED.Model.ReciprocalSubstrate selectedReciprocalSubstrate;
        private ProLEED.Model.ReciprocalEllipseHex selectedReciprocalEllipse;

        private Canvas selectedCanvas;
        private Color selectedOuterColor;

        private ProLEED.Model.SelectMenu selectedMenu;

        private Cursor actualCursor;
        private Point mousePosition, mousePreviewPosition;
        /// <summary>
        /// Three independent flags, one per mouse button, so more than one can be true at the same
        /// time.
        /// </summary>
        private bool isMouseDown, isMiddleMouseDown, isRightMouseDown;

        //ordering of objects in the canvas affect which objects are drawn over others
        private int realSubstrateOrder, realSuperlatticeOrder;
        private int reciprocalSubstrateOrder, reciprocalSuperlatticeOrder;

        //spotsSizeModes
        private ProLEED.Model.SpotSizesSubstrate spotSizesSubstrateMode;
        private ProLEED.Model.SpotSizes spotSizesMode;

        //offsets
        private double originXOffsetSubstrate, originYOffsetSubstrate;
        private double originXOffsetSuperlattice, originYOffsetSuperlattice;

        //thicknesses
        private double outlineUnitCellRealSubstrateThickness, outlineUnitCellRealSuperlatticeThickness;
        /// <summary>
        /// Superlattice outlines come in seven thicknesses, one real and six reciprocal lettered A
        /// to F, while the substrate has only one real and one reciprocal.
        /// </summary>
        private double outlineUnitCellReciprocalSubstrateThickness, outlineUnitCellReciprocalSuperlatticeAThickness;
        private double outlineUnitCellReciprocalSuperlatticeBThickness, outlineUnitCellReciprocalSuperlatticeCThickness, outlineUnitCellReciprocalSuperlatticeDThickness;
        private double outlineUnitCellReciprocalSuperlatticeEThickness, outlineUnitCellReciprocalSuperlatticeFThickness;
        private double outlineSubstrateThickness, outlineSuperlatticeThickness;

        //canvas sizes
        private double realCanvasWidth, realCanvasHeight, reciprocalCanvasWidth, reciprocalCanvasHeight;
        //unit cell sizes
        private double realSubstrateWidth, realSubstrateHeight, realSubstrateAngle;
        /// <summary>
        /// Real unit cells store a width, a height and an angle, but the reciprocal ones on the
        /// next two lines store only a width and a height.
        /// </summary>
        private double realSuperlatticeWidth, realSuperlatticeHeight, realSuperlatticeAngle;
        private double reciprocalSubstrateWidth, reciprocalSubstrateHeight;
        private double reciprocalSuperlatticeWidth, reciprocalSuperlatticeHeight;

        //arrow and grid thicknesses
        private double a1sArrowThickness, a1ArrowThickness;
        /// <summary>
        /// The b1 arrow thickness is split into six values by domain letter, in the same way as its
        /// colors.
        /// </summary>
        private double b1sArrowThickness, b1ArrowThicknessA, b1ArrowThicknessB, b1ArrowThicknessC, b1ArrowThicknessD, b1ArrowThicknessE, b1ArrowThicknessF;
        private double gridSubstrateThickness, gridSuperlatticeThickness;

        //labels
        private double arrowRealSubstrateFontSize, arrowRealSuperlatticeFontSize,
            arrowRecSubstrateFontSize, arrowRecSuperlatticeFontSize;

        private bool isRatioFixed;
        private bool isA1Fixed;

        //visibility of objects
        private bool showSuperlattice;

        /// <summary>
        /// showAllDomains and the six lettered flags are separate fields, so each keeps its own
        /// value, and any link between them has to be kept by the code that sets them.
        /// </summary>
        private bool showAllDomains;
        private bool showDomainA;
        private bool showDomainB;
        private bool showDomainC;
        private bool showDomainD;
        private bool showDomainE;
        private bool showDomainF;
        private bool isCommensurate;
        
        /// <summary>
        /// The showBoth flags are stored alongside the individual real and reciprocal flags rather
        /// than derived from them, so both kinds can disagree unless they are updated together.
        /// </summary>
        private bool showBothSubstrateUnitCells, showBothSuperlatticeUnitCells;
        private bool showRealSubstrateUnitCell, showRealSuperlatticeUnitCell;
        private bool showReciprocalSubstrateUnitCell;
        private bool showReciprocalSuperlatticeAUnitCell, showReciprocalSuperlatticeBUnitCell, showReciprocalSuperlatticeCUnitCell;
        private bool showReciprocalSuperlatticeDUnitCell, showReciprocalSuperlatticeEUnitCell, showReciprocalSuperlatticeFUnitCell;
        
        /// <summary>
        /// The same pattern as above applies to arrows, with one reciprocal superlattice arrow flag
        /// per domain letter and separate label flags for each of the four arrow groups.
        /// </summary>
        private bool showBothSubstrateArrows, showBothSuperlatticeArrows;
        private bool showRealSubstrateArrowsLabel, showRealSuperlatticeArrowsLabel, showRecSubstrateArrowsLabel, showRecSuperlatticeArrowsLabel;
        private bool showRealSubstrateArrows, showRealSuperlatticeArrows;
        private bool showReciprocalSubstrateArrows;
        private bool showReciprocalSuperlatticeArrowsA, showReciprocalSuperlatticeArrowsB, showReciprocalSuperlatticeArrowsC;
        private bool showReciprocalSuperlatticeArrowsD, showReciprocalSuperlatticeArrowsE, showReciprocalSuperlatticeArrowsF;

        private bool showSubstrateGrid;
        private bool showSuperlatticeGrid;
        private bool isImageVisible, isImageOnTop;

        //scale bars
        private bool showBothScalebars;
        /// <summary>
        /// Each of the two scale bars has its own visibility flag, width, height, font size and x
        /// and y position.
        /// </summary>
        private bool showLatticeScale, showDiffractionScale;
        /// <summary>
        /// One x and y offset pair is kept for real space and one for reciprocal space.
        /// </summary>
        private double offXReal, offYReal, offXRec, offYRec;
        private double scaleBarLatticeWidth, scaleBarLatticeHeight, scaleBarLatticeFontSize;
        private double scaleBarDiffractionWidth, scaleBarDiffractionHeight, scaleBarDiffractionFontSize;
        private double scaleBarLatticeXPos, scaleBarLatticeYPos;
        private double scaleBarDiffractionXPos, scaleBarDiffractionYPos;

        private int redoCount;

        //image
        private ImageSource imageSrc;
        /// <summary>
        /// The angle, the offsets and the two flip flags below describe how the background image is
        /// placed, and imageXOffPreview and imageYOffPreview near the top hold a second offset
        /// pair.
        /// </summary>
        private double imageAngle;
        private double imageXOff, imageYOff;
        /// <summary>
        /// Member <c>isImageFlippedHorizontally</c> determines whether the background image is drawn in a horizontally flipped way.
        /// </summary>
        private bool isImageFlippedHorizontally;
        /// <summary>
        /// Member <c>isImageFlippedVertically</c> determines whether the background image is drawn in a vertically flipped way.
        /// </summary>
        private bool isImageFlippedVertically;
        private double imageWidth, imageHeight;
        /// <summary>
        /// <c>ImageScaleX</c> stores the factor by which the background image is scaled in width.
        /// </summary>
        private double ImageScaleX
        {
            // Divides the current ImageWidth by initialImageWidth, so 600 over 400 gives 1.5;
            // because this is double division, a zero initial width gives infinity, or NaN when
            // both are zero, rather than an exception.
            get { return ImageWidth / initialImageWidth; }
        }
        /// <summary>
        /// <c>ImageScaleY</c> stores the factor by which the background image is scaled in height.
        /// </summary>
        private double ImageScaleY
        {
            // Works the same way for height, for example 300 over 400 gives 0.75; the two factors
            // are computed independently, so the image can be scaled unevenly in its two
            // directions.
            get { return ImageHeight / initialImageHeight; }
        }

        #endregion Fields
    }
}

/*
 * Declares the backing state for a partial view-model class that serves two WPF canvases, a
 * real-space one and a reciprocal one. The state covers their colors, lattice vectors and derived
 * lengths and angles, selection and mouse state, draw order, spot-size modes, offsets, line
 * thicknesses, display toggles, scale bars, undo and redo counts, and an overlay image. Apart from
 * ImageScaleX and ImageScaleY, which derive a stretch factor from the image's current size, the
 * members here are plain fields with no logic.
 */
using Microsoft.Win32;
using ProLEED.Model;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ProLEED.ViewModel
{
    partial class ObliqueViewModel : ViewModelBase
    {
        #region ----------- Declarations -----------

        /// <summary>
        /// The real-space drawing has its own Canvas, and reciprocalCanvas holds the second one.
        /// Each view also gets its own width, height and color fields further down.
        /// </summary>
        Canvas realCanvas;

        Canvas reciprocalCanvas;

        Window mWindow;

        /// <summary>
        /// These preview offsets are separate fields from imageXOff and imageYOff in the Image
        /// region, so the two pairs never share storage.
        /// </summary>
        double imageXOffPreview;

        double imageYOffPreview;

        #region ---- Colors ----

        /// <summary>
        /// Each real lattice gets an Out and an In color. Color is a struct, so assigning one of
        /// these fields copies the value and does not share it.
        /// </summary>
        Color realSubstrateColorOut;
        Color realSubstrateColorIn;
              
        Color realSuperlatticeColorOut;
        Color realSuperlatticeColorIn;
              
        /// <summary>
        /// Spot colors are one substrate color plus four lettered ones, A to D. The same A to D
        /// lettering repeats in the reciprocal unit cell, outline, arrow color and arrow thickness
        /// fields below.
        /// </summary>
        Color spotsColorSubstrate;
        Color spotsColorA;
        Color spotsColorB;
        Color spotsColorC;
        Color spotsColorD;
              
        Color realSubstrateUnitCellColor;
        Color realSuperlatticeUnitCellColor;
        
        Color reciprocalSubstrateUnitCellColor;
        Color reciprocalSuperlatticeAUnitCellColor;
        Color reciprocalSuperlatticeBUnitCellColor;
        Color reciprocalSuperlatticeCUnitCellColor;
        Color reciprocalSuperlatticeDUnitCellColor;
        
        Color outlineSubstrateColor;
        Color outlineSuperlatticeColor;
        
        Color outlineRealSubstrateUnitCellColor;
        Color outlineRealSuperlatticeUnitCellColor;
        
        Color outlineReciprocalSubstrateUnitCellColor;
        Color outlineReciprocalSuperlatticeAUnitCellColor;
        Color outlineReciprocalSuperlatticeBUnitCellColor;
        Color outlineReciprocalSuperlatticeCUnitCellColor;
        Color outlineReciprocalSuperlatticeDUnitCellColor;
              
        Color arrowRealSubstrateLabelColor;
        Color arrowRealSuperlatticeLabelColor;
        Color arrowRecSubstrateLabelColor;
        Color arrowRecSuperlatticeLabelColor;
        
        /// <summary>
        /// The arrow colors follow the vectors: one each for a1s, a1 and b1s, and four lettered
        /// variants for b1.
        /// </summary>
        Color arrowA1sColor;
        Color arrowA1Color;
        Color arrowB1sColor;
        Color arrowB1ColorA;
        Color arrowB1ColorB;
        Color arrowB1ColorC;
        Color arrowB1ColorD;
              
        Color realCanvasColor;
        Color reciprocalCanvasColor;
              
        Color gridSubstrateColor;
        Color gridSuperlatticeColor;
              
        Color scaleBarLatticeColor;
        Color scaleBarDiffractionColor;

        #endregion

        #region ---- Vectors ----

        /// <summary>
        /// Vector is a value struct holding two doubles, so copying one of these fields into
        /// another copies its X and Y components.
        /// </summary>
        Vector a1s;
        Vector a2s;
        Vector b1s;
        Vector b2s;

        Vector a1;
        Vector a2;
        Vector b1;
        Vector b2;

        double m1;
        double m2;
        double m3;
        double m4;
        
        /// <summary>
        /// Each vector pair keeps a length and an angle for each vector, plus one more angle for
        /// the pair, such as asAngle beside a1sAngle and a2sAngle. Nothing in these declarations
        /// keeps them in step with the Vector fields above.
        /// </summary>
        double a1sLength;
        double a2sLength;
        
        double a1sAngle;
        double a2sAngle;
        double asAngle;
        
        double b1sLength;
        double b2sLength;
        
        double b1sAngle;
        double b2sAngle;
        double bsAngle;
        
        double a1Length;
        double a2Length;
        
        double a1Angle;
        double a2Angle;
        double aAngle;
        
        double b1Length;
        double b2Length;
        
        double b1Angle;
        double b2Angle;
        double bAngle;

        #endregion

        #region ---- Coordinates ----

        /// <summary>
        /// Both fields are typed as object, so they can hold any element. Code that reads them must
        /// type-test before using member access.
        /// </summary>
        object selectedObject;

        object hoverElement;
        
        /// <summary>
        /// Real and reciprocal selections are held in separate typed fields, so selecting in one
        /// view does not overwrite the other's reference.
        /// </summary>
        RealSubstrate selectedRealSubstrate;
        RealEllipse selectedRealEllipse;

        ReciprocalSubstrate selectedReciprocalSubstrate;
        ReciprocalEllipseSquare selectedReciprocalEllipse;

        Canvas selectedCanvas;

        SelectMenu selectedMenu;

        Cursor actualCursor;

        /// <summary>
        /// The current and preview mouse positions are kept as two separate Point values. Both
        /// default to (0,0) until assigned.
        /// </summary>
        Point mousePosition;

        Point mousePreviewPosition;

        #endregion

        #region ---- MouseEvents ----

        /// <summary>
        /// The left, middle and right buttons each have their own flag, all false by default.
        /// Holding several buttons at once can therefore set more than one flag.
        /// </summary>
        bool isMouseDown;

        bool isMiddleMouseDown;

        bool isRightMouseDown;

        #endregion

        #region ---- Orderings ----

        /// <summary>
        /// The draw-order values are plain ints that start at 0 until something assigns them.
        /// </summary>
        int realSubstrateOrder;

        int realSuperlatticeOrder;

        int reciprocalSubstrateOrder;

        int reciprocalSuperlatticeOrder;

        #endregion

        #region ---- Spot Size Modes ----

        /// <summary>
        /// The substrate spot-size mode uses its own enum type, SpotSizesSubstrate, separate from
        /// the SpotSizes enum used for the other spots.
        /// </summary>
        SpotSizesSubstrate spotSizesSubstrateMode;

        SpotSizes spotSizesMode;

        #endregion

        #region ---- Offsets ----

        /// <summary>
        /// The substrate and superlattice each have their own X and Y origin offset, so one lattice
        /// can be shifted without moving the other.
        /// </summary>
        double originXOffsetSubstrate;

        double originYOffsetSubstrate;
        
        double originXOffsetSuperlattice;

        double originYOffsetSuperlattice;

        #endregion

        #region ---- Thicknesses ----

        double outlineUnitCellRealSubstrateThickness;

        double outlineUnitCellRealSuperlatticeThickness;

        double outlineUnitCellReciprocalSubstrateThickness;

        double outlineUnitCellReciprocalSuperlatticeAThickness;

        double outlineUnitCellReciprocalSuperlatticeBThickness;

        double outlineUnitCellReciprocalSuperlatticeCThickness;

        double outlineUnitCellReciprocalSuperlatticeDThickness;

        double outlineSubstrateThickness;

        double outlineSuperlatticeThickness;

        #endregion

        #region ---- Widths and Heights ----

        /// <summary>
        /// The canvas sizes and the lattice widths, heights and angles are stored per view, so the
        /// real and reciprocal views can differ in size.
        /// </summary>
        double realCanvasWidth;

        double realCanvasHeight;
        
        double reciprocalCanvasWidth;

        double reciprocalCanvasHeight;
        
        double realSubstrateWidth;

        double realSubstrateHeight;

        double realSubstrateAngle;
        
        double realSuperlatticeWidth;

        double realSuperlatticeHeight;

        double realSuperlatticeAngle;

        double reciprocalSubstrateWidth;

        double reciprocalSubstrateHeight;
        
        double reciprocalSuperlatticeWidth;

        double reciprocalSuperlatticeHeight;

        double a1sArrowThickness;

        double a1ArrowThickness;

        double b1sArrowThickness;

        double b1ArrowThicknessA;

        double b1ArrowThicknessB;

        double b1ArrowThicknessC;

        double b1ArrowThicknessD;

        double gridSubstrateThickness;

        double gridSuperlatticeThickness;

        double arrowRealSubstrateFontSize;

        double arrowRealSuperlatticeFontSize;

        double arrowRecSubstrateFontSize;

        double arrowRecSuperlatticeFontSize;

        #endregion

        #region ---- Booleans ----

        /// <summary>
        /// All toggles start false. Domain visibility has six flags, A to F, in contrast to the
        /// four lettered A to D color and thickness sets.
        /// </summary>
        bool isRatioFixed;

        bool isA1Fixed;

        bool showSuperlattice;

        bool showAllDomains;

        bool showDomainA;

        bool showDomainB;

        bool showDomainC;

        bool showDomainD;

        bool showDomainE;

        bool showDomainF;

        bool isCommensurate;

        bool showBothSubstrateUnitCells;

        bool showBothSuperlatticeUnitCells;

        bool showRealSubstrateUnitCell;

        bool showRealSuperlatticeUnitCell;

        bool showReciprocalSubstrateUnitCell;

        bool showReciprocalSuperlatticeAUnitCell;

        bool showReciprocalSuperlatticeBUnitCell;

        bool showReciprocalSuperlatticeCUnitCell;

        bool showReciprocalSuperlatticeDUnitCell;

        bool showBothSubstrateArrows;

        bool showBothSuperlatticeArrows;

        bool showRealSubstrateArrowsLabel;

        bool showRealSuperlatticeArrowsLabel;

        bool showRecSubstrateArrowsLabel;

        bool showRecSuperlatticeArrowsLabel;

        bool showRealSubstrateArrows;

        bool showRealSuperlatticeArrows;

        bool showReciprocalSubstrateArrows;

        bool showReciprocalSuperlatticeArrowsA;

        bool showReciprocalSuperlatticeArrowsB;

        bool showReciprocalSuperlatticeArrowsC;

        bool showReciprocalSuperlatticeArrowsD;

        bool showReciprocalSuperlatticeArrowsE;

        bool showReciprocalSuperlatticeArrowsF;

        bool showSubstrateGrid;

        bool showSuperlatticeGrid;

        bool isImageVisible;

        bool isImageOnTop;

        #endregion

        #region ---- Scalebar ----

        /// <summary>
        /// Each scale bar has its own width, height, font size and position. The lattice bar and
        /// the diffraction bar are sized and placed independently.
        /// </summary>
        bool showBothScalebars;

        bool showLatticeScale;

        bool showDiffractionScale;

        double offXReal;

        double offYReal;

        double offXRec;

        double offYRec;

        double scaleBarLatticeWidth;

        double scaleBarLatticeHeight;

        double scaleBarLatticeFontSize;

        double scaleBarDiffractionWidth;

        double scaleBarDiffractionHeight;

        double scaleBarDiffractionFontSize;

        double scaleBarLatticeXPos;

        double scaleBarLatticeYPos;

        double scaleBarDiffractionXPos;

        double scaleBarDiffractionYPos;

        #endregion

        #region ---- Undo-Redo ----

        /// <summary>
        /// The undo and redo counts start at 0 and are plain ints, with no bound set in these
        /// declarations.
        /// </summary>
        int undoCount;

        int redoCount;

        #endregion

        #region ---- Image ----

        /// <summary>
        /// imageSrc is null until an image is assigned, and the size, angle and offset fields
        /// default to 0.
        /// </summary>
        ImageSource imageSrc;

        double imageAngle;

        double imageXOff;

        double imageYOff;

        double imageWidth;

        double imageHeight;

        /// <summary>
        /// The vertical flip is a single boolean. No horizontal flip field is declared in this
        /// region.
        /// </summary>
        bool isImageFlippedVertically;

        /// <summary>
        /// The horizontal stretch is the current ImageWidth divided by initialImageWidth. For
        /// example, a current width of 600 over an initial width of 400 yields 1.5.
        /// </summary>
        private double ImageScaleX
        {
            get
            {
                return ImageWidth / initialImageWidth;
            }
        }

        /// <summary>
        /// This is the same ratio for height. Keeping it separate from ImageScaleX lets the two
        /// axes report different stretch factors.
        /// </summary>
        private double ImageScaleY
        {
            get
            {
                return ImageHeight / initialImageHeight;
            }
        }

        #endregion

        #endregion
    }
}

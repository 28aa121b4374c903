/*
 * Keeps the oblique view's two drawing canvases and their display toggles in step with bound UI
 * settings. Resizing either canvas stores the new size and, when the aspect ratio is locked,
 * copies it to the other dimension. It then redraws every position, unit cell, arrow, grid and
 * scale bar that depends on that canvas, and refits the selection rectangle. The reciprocal
 * setters also shift the diffraction image offsets so the image stays centred. An aggregate
 * visibility flag drives its member toggles through their setters, while members write the
 * aggregate's backing field directly, so the change never flows back.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Microsoft.Win32;
using System.Runtime.CompilerServices;

using ProLEED.Model;
using ProLEED.Model.DiffractionImage;

namespace ProLEED.ViewModel
{
    partial class ObliqueViewModel : ViewModelBase
    {
        #region ViewSettings      
        /// <summary>
        /// Height of the reciprocal canvas. Setting it shifts the diffraction image offsets,
        /// resizes the canvas and redraws all reciprocal-space overlays. With IsRatioFixed the
        /// width takes the same value.
        /// </summary>
        public double ReciprocalCanvasHeight
        {
            get => reciprocalCanvasHeight;
            set
            {
                // The old height is kept so the vertical shift can be half the growth. Going from
                // 400 to 500 adds 50 to ImageYOff, which keeps the image centred in the taller
                // canvas.
                double oldHeight = reciprocalCanvasHeight;
                reciprocalCanvasHeight = value;

                if (isRatioFixed && ReciprocalCanvasWidth == ReciprocalCanvasHeight)
                {
                    ImageXOff = ImageXOff + (value - oldHeight) / 2;
                }
                // The field already holds the new height, so this compares the current width with
                // it. With a locked ratio the width is about to become value, so ImageXOff moves
                // by half of that coming width change. Example: width and height 400, new height
                // 500, gives +50 on X here and +50 on Y below.
                if (isRatioFixed && ReciprocalCanvasWidth != ReciprocalCanvasHeight)
                {
                    ImageXOff = ImageXOff + (value - ReciprocalCanvasWidth) / 2;
                }
                ImageYOff = ImageYOff + (value - oldHeight) / 2;
                // Rebuilds the diffraction image transform from the shifted offsets together with
                // the current angle, scales and flip flags.
                diffImageTransform.Matrix = DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);


                if (IsRatioFixed)
                {
                    // Writes the backing field rather than ReciprocalCanvasWidth, so the width
                    // setter's offset shift and full redraw do not run a second time. The
                    // notification still updates bound controls.
                    reciprocalCanvasWidth = value;
                    reciprocalCanvas.Width = value;
                    OnPropertyChanged("ReciprocalCanvasWidth");
                }
                reciprocalCanvas.Height = value;
                // The overlays are recomputed only after the canvas dimensions are set, since each
                // update receives the canvas itself. The substrate uses B1s/B2s, while the
                // superlattice domains A–D all share B1 and B2.
                Calculations.UpdateSubstratePositions(realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);
                Calculations.UpdateSuperlatticePositionsSquare(realCanvas, reciprocalCanvas, A1, A2, B1, B2);
                ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas,
                    B1s, B2s);
                ReciprocalSuperlatticeAUnitCell.Update(reciprocalSuperlatticeAUnitCell, reciprocalCanvas,
                    B1, B2);
                ReciprocalSuperlatticeBUnitCell.Update(reciprocalSuperlatticeBUnitCell, reciprocalCanvas,
                    B1, B2);
                ReciprocalSuperlatticeCUnitCell.Update(reciprocalSuperlatticeCUnitCell, reciprocalCanvas,
                    B1, B2);
                ReciprocalSuperlatticeDUnitCell.Update(reciprocalSuperlatticeDUnitCell, reciprocalCanvas,
                    B1, B2);
                // Only the substrate arrows and the domain A superlattice arrows carry labels and
                // font sizes. The arrows of domains B, C and D are drawn without labels.
                ReciprocalArrow.Update(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A,
                    a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A,
                    a2ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A,
                    s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A,
                    s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowB, B1, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB2ArrowB, B2, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB1ArrowC, B1, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB2ArrowC, B2, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB1ArrowD, B1, reciprocalCanvas, Domain.D);
                ReciprocalArrow.Update(reciprocalB2ArrowD, B2, reciprocalCanvas, Domain.D);

                DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel,
                    ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionXPos,
                    ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);

                // Raised after the redraw, so listeners reacting to it see overlays already
                // recomputed for the new size.
                OnPropertyChanged("ReciprocalCanvasHeight");

                // Refits the selection rectangle to the selected reciprocal object. Nothing
                // happens when the selection is null or belongs to the real canvas, because the
                // type tests fail.
                if (SelectedObject is ReciprocalSubstrate substrate)
                {
                    Rectangles.ReciprocalSelectedRectangleSquare.
                        UpdateSubstrate(reciprocalSelectedRectangleSquare, substrate);
                }
                if (SelectedObject is ReciprocalEllipseSquare superlattice)
                {
                    Rectangles.ReciprocalSelectedRectangleSquare.
                        UpdateSuperlattice(reciprocalSelectedRectangleSquare, superlattice);
                }
            }
        }


        /// <summary>
        /// Width counterpart of ReciprocalCanvasHeight with the axes swapped. ImageXOff always
        /// shifts by half the width change, and ImageYOff shifts only when the ratio is locked.
        /// </summary>
        public double ReciprocalCanvasWidth
        {
            get => reciprocalCanvasWidth;
            set
            {
                double oldWidth = reciprocalCanvasWidth;
                reciprocalCanvasWidth = value;

                // Example: width going from 600 to 500 subtracts 50 from ImageXOff, pulling the
                // image back to the middle of the narrower canvas.
                ImageXOff = ImageXOff + (value - oldWidth) / 2;
                if (isRatioFixed && ReciprocalCanvasWidth == ReciprocalCanvasHeight)
                {
                    ImageYOff = ImageYOff + (value - oldWidth) / 2;
                }
                // The field already holds the new width, so this compares it with the height that
                // is about to be overwritten. The Y shift is half of the change the height will
                // undergo below.
                if (isRatioFixed && ReciprocalCanvasWidth != ReciprocalCanvasHeight)
                {
                    ImageYOff = ImageYOff + (value - ReciprocalCanvasHeight) / 2;
                }
                diffImageTransform.Matrix = DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);


                if (IsRatioFixed)
                {
                    // Writes the backing field so the height setter is not re-entered and
                    // ImageYOff is not shifted twice.
                    reciprocalCanvasHeight = value;
                    reciprocalCanvas.Height = value;
                    OnPropertyChanged("ReciprocalCanvasHeight");
                }
                reciprocalCanvas.Width = value;
                Calculations.UpdateSubstratePositions(realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);
                Calculations.UpdateSuperlatticePositionsSquare(realCanvas, reciprocalCanvas, A1, A2, B1, B2);
                ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
                ReciprocalSuperlatticeAUnitCell.Update(reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeBUnitCell.Update(reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeCUnitCell.Update(reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalSuperlatticeDUnitCell.Update(reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                ReciprocalArrow.Update(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A,
                    a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A,
                    a2ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A,
                    s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A,
                    s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB1ArrowB, B1, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB2ArrowB, B2, reciprocalCanvas, Domain.B);
                ReciprocalArrow.Update(reciprocalB1ArrowC, B1, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB2ArrowC, B2, reciprocalCanvas, Domain.C);
                ReciprocalArrow.Update(reciprocalB1ArrowD, B1, reciprocalCanvas, Domain.D);
                ReciprocalArrow.Update(reciprocalB2ArrowD, B2, reciprocalCanvas, Domain.D);

                DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel,
                    ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, ScaleBarDiffractionXPos,
                    ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);

                OnPropertyChanged("ReciprocalCanvasWidth");

                // Same refit of the reciprocal selection rectangle as in the height setter.
                if (SelectedObject is ReciprocalSubstrate substrate)
                {
                    Rectangles.ReciprocalSelectedRectangleSquare.UpdateSubstrate(reciprocalSelectedRectangleSquare, substrate);
                }
                if (SelectedObject is ReciprocalEllipseSquare superlattice)
                {
                    Rectangles.ReciprocalSelectedRectangleSquare.UpdateSuperlattice(reciprocalSelectedRectangleSquare, superlattice);
                }
            }
        }

        /// <summary>
        /// Height of the real-space canvas. No image transform is attached here, so there is no
        /// offset correction. The setter resizes the canvas, then redraws unit cells, arrows, grids
        /// and the lattice scale bar, and refits the real selection rectangle.
        /// </summary>
        public double RealCanvasHeight
        {
            get => realCanvasHeight;
            set
            {
                realCanvasHeight = value;

                if (IsRatioFixed)
                {
                    realCanvasWidth = value;
                    realCanvas.Width = value;
                    OnPropertyChanged("RealCanvasWidth");
                }
                realCanvas.Height = value;
                // These position updates receive both canvases and are also called from the
                // reciprocal size setters. Here they run after realCanvas has its new height.
                Calculations.UpdateSubstratePositions(realCanvas, reciprocalCanvas, A1s, A2s, B1s, B2s);
                Calculations.UpdateSuperlatticePositionsSquare(realCanvas, reciprocalCanvas, A1, A2, B1, B2);
                RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);
                RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel, ArrowRealSubstrateFontSize);
                RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel, ArrowRealSubstrateFontSize);
                RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel, ArrowRealSuperlatticeFontSize);
                RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel, ArrowRealSuperlatticeFontSize);
                // Grid positions depend on RealSubstrateOrder and RealSuperlatticeOrder as well as
                // on the canvas, so both grids are rebuilt after every resize.
                Calculations.UpdateSubstrateGridPositions(realCanvas, RealSubstrateOrder, A1s, A2s);
                Calculations.UpdateSuperlatticeGridPositions(realCanvas, RealSuperlatticeOrder, A1, A2);
                LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel,
                    ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeXPos,
                    ScaleBarLatticeYPos, ScaleBarLatticeFontSize);

                OnPropertyChanged("RealCanvasHeight");

                // Refits the real selection rectangle only when a real substrate point or
                // superlattice ellipse is selected. Reciprocal selections and a null selection are
                // left alone.
                if (SelectedObject is RealSubstrate substrate)
                {
                    Rectangles.RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, substrate);
                }
                if (SelectedObject is RealEllipse superlattice)
                {
                    Rectangles.RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice);
                }
            }
        }

        /// <summary>
        /// Width counterpart of RealCanvasHeight. With IsRatioFixed the height field and
        /// realCanvas.Height take the same value, so the canvas ends up square.
        /// </summary>
        public double RealCanvasWidth
        {
            get => realCanvasWidth;
            set
            {
                realCanvasWidth = value;


                if (IsRatioFixed)
                {
                    // Field rather than property, so the height setter does not redraw everything
                    // a second time.
                    realCanvasHeight = value;
                    realCanvas.Height = value;
                    OnPropertyChanged("RealCanvasHeight");
                }
                realCanvas.Width = value;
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
                LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel,
                    ScaleBarLatticeWidth, ScaleBarLatticeHeight, ScaleBarLatticeXPos,
                    ScaleBarLatticeYPos, ScaleBarLatticeFontSize);

                OnPropertyChanged("RealCanvasWidth");

                if (SelectedObject is RealSubstrate substrate)
                {
                    Rectangles.RealSelectedRectangle.UpdateSubstrate(realSelectedRectangle, substrate);
                }
                if (SelectedObject is RealEllipse superlattice)
                {
                    Rectangles.RealSelectedRectangle.UpdateSuperlattice(realSelectedRectangle, superlattice);
                }
            }
        }

        /// <summary>
        /// Applies the new stroke thickness to the substrate grid lines on realCanvas. Their
        /// positions are not recomputed.
        /// </summary>
        public double GridSubstrateThickness
        {
            get => gridSubstrateThickness;
            set
            {
                gridSubstrateThickness = value;
                ExtensionMethods.UpdateSubstrateGridThickness(realCanvas, GridSubstrateThickness);
                OnPropertyChanged("GridSubstrateThickness");
            }
        }

        /// <summary>
        /// Applies the new stroke thickness to the superlattice grid lines on realCanvas, without
        /// moving them.
        /// </summary>
        public double GridSuperlatticeThickness
        {
            get => gridSuperlatticeThickness;
            set
            {
                gridSuperlatticeThickness = value;
                ExtensionMethods.UpdateSuperlatticeGridThickness(realCanvas, GridSuperlatticeThickness);
                OnPropertyChanged("GridSuperlatticeThickness");
            }
        }

        /// <summary>
        /// Redraws only the two real substrate arrows, whose labels use this font size.
        /// </summary>
        public double ArrowRealSubstrateFontSize
        {
            get => arrowRealSubstrateFontSize;
            set
            {
                arrowRealSubstrateFontSize = value;
                RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel, ArrowRealSubstrateFontSize);
                RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel, ArrowRealSubstrateFontSize);
                OnPropertyChanged("ArrowRealSubstrateFontSize");
            }
        }
        /// <summary>
        /// Redraws only the two real superlattice arrows, whose labels use this font size.
        /// </summary>
        public double ArrowRealSuperlatticeFontSize
        {
            get => arrowRealSuperlatticeFontSize;
            set
            {
                arrowRealSuperlatticeFontSize = value;
                RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel, ArrowRealSuperlatticeFontSize);
                RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel, ArrowRealSuperlatticeFontSize);
                OnPropertyChanged("ArrowRealSuperlatticeFontSize");
            }
        }
        /// <summary>
        /// Redraws the two labelled reciprocal substrate arrows, which are drawn under Domain.A.
        /// </summary>
        public double ArrowRecSubstrateFontSize
        {
            get => arrowRecSubstrateFontSize;
            set
            {
                arrowRecSubstrateFontSize = value;
                ReciprocalArrow.Update(reciprocalB1sArrow, B1s, reciprocalCanvas, Domain.A, a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                ReciprocalArrow.Update(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A, a2ArrowRecLabel, ArrowRecSubstrateFontSize);
                OnPropertyChanged("ArrowRecSubstrateFontSize");
            }
        }
        /// <summary>
        /// Only the domain A superlattice arrows carry labels, so only they are redrawn. The arrows
        /// of domains B to D are unaffected.
        /// </summary>
        public double ArrowRecSuperlatticeFontSize
        {
            get => arrowRecSuperlatticeFontSize;
            set
            {
                arrowRecSuperlatticeFontSize = value;
                ReciprocalArrow.Update(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                ReciprocalArrow.Update(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                OnPropertyChanged("ArrowRecSuperlatticeFontSize");
            }
        }
        /// <summary>
        /// Only a flag read by the canvas size setters. Toggling it does not equalise the current
        /// width and height; that happens at the next resize.
        /// </summary>
        public bool IsRatioFixed
        {
            get => isRatioFixed;
            set
            {
                isRatioFixed = value;
                OnPropertyChanged("IsRatioFixed");
            }
        }
        public bool IsA1Fixed
        {
            get => isA1Fixed;
            set
            {
                isA1Fixed = value;
                OnPropertyChanged("IsA1Fixed");
            }
        }

        /// <summary>
        /// Shows or hides the real superlattice and resets the reciprocal domains: domain A follows
        /// the new value and B, C and D are turned off. Because B to D go through their setters,
        /// the showAllDomains field ends up false either way.
        /// </summary>
        public bool ShowSuperlattice
        {
            get => showSuperlattice;
            set
            {
                showSuperlattice = value;
                HideSuperlattice.HideReal(realCanvas, ShowSuperlattice);

                ShowDomainA = ShowSuperlattice;
                ShowDomainB = false;
                ShowDomainC = false;
                ShowDomainD = false;

                OnPropertyChanged("ShowSuperlattice");
            }
        }

        /// <summary>
        /// Drives the four domain setters A to D. Each recomputes showAllDomains, so when turning
        /// all on, the D setter sees A, B and C already on and leaves the field true. Domains E and
        /// F are not touched.
        /// </summary>
        public bool ShowAllDomains
        {
            get => showAllDomains;
            set
            {
                showAllDomains = value;
                if (value)
                {
                    ShowDomainA = true;
                    ShowDomainB = true;
                    ShowDomainC = true;
                    ShowDomainD = true;
                }
                else
                {
                    ShowDomainA = false;
                    ShowDomainB = false;
                    ShowDomainC = false;
                    ShowDomainD = false;
                }
                OnPropertyChanged("ShowAllDomains");
            }
        }

        /// <summary>
        /// Shows or hides domain A on the reciprocal canvas and keeps the aggregate consistent. It
        /// becomes true only when this domain and B, C and D are all on, becomes false whenever
        /// this one is turned off, and otherwise keeps its value.
        /// </summary>
        public bool ShowDomainA
        {
            get => showDomainA;
            set
            {
                showDomainA = value;
                HideSuperlattice.HideSquare(reciprocalCanvas, Domain.A, ShowDomainA);

                // The backing field is written, not ShowAllDomains, because that setter would
                // force all four domains to one value.
                if (value && ShowDomainB && ShowDomainC && ShowDomainD)
                {
                    showAllDomains = true;
                }
                else if (!value)
                {
                    showAllDomains = false;
                }
                // ShowAllDomains is notified on every change here, even when its field kept its
                // value.
                OnPropertyChanged("ShowAllDomains");
                OnPropertyChanged("ShowDomainA");
            }
        }

        /// <summary>
        /// Same rule as ShowDomainA, with B as the domain being toggled and A, C and D checked.
        /// </summary>
        public bool ShowDomainB
        {
            get => showDomainB;
            set
            {
                showDomainB = value;
                HideSuperlattice.HideSquare(reciprocalCanvas, Domain.B, ShowDomainB);

                if (value && ShowDomainA && ShowDomainC && ShowDomainD)
                {
                    showAllDomains = true;
                }
                else if (!value)
                {
                    showAllDomains = false;
                }
                OnPropertyChanged("ShowAllDomains");
                OnPropertyChanged("ShowDomainB");
            }
        }

        /// <summary>
        /// Same rule as ShowDomainA, with C as the domain being toggled and A, B and D checked.
        /// </summary>
        public bool ShowDomainC
        {
            get => showDomainC;
            set
            {
                showDomainC = value;
                HideSuperlattice.HideSquare(reciprocalCanvas, Domain.C, ShowDomainC);

                if (value && ShowDomainA && ShowDomainB && ShowDomainD)
                {
                    showAllDomains = true;
                }
                else if (!value)
                {
                    showAllDomains = false;
                }
                OnPropertyChanged("ShowAllDomains");
                OnPropertyChanged("ShowDomainC");
            }
        }

        /// <summary>
        /// Same rule as ShowDomainA, with D as the domain being toggled and A, B and C checked.
        /// </summary>
        public bool ShowDomainD
        {
            get => showDomainD;
            set
            {
                showDomainD = value;
                HideSuperlattice.HideSquare(reciprocalCanvas, Domain.D, ShowDomainD);

                if (value && ShowDomainA && ShowDomainB && ShowDomainC)
                {
                    showAllDomains = true;
                }
                else if (!value)
                {
                    showAllDomains = false;
                }
                OnPropertyChanged("ShowAllDomains");
                OnPropertyChanged("ShowDomainD");
            }
        }

        /// <summary>
        /// Domains E and F are toggled on their own and do not feed into ShowAllDomains.
        /// </summary>
        public bool ShowDomainE
        {
            get => showDomainE;
            set
            {
                showDomainE = value;
                HideSuperlattice.HideSquare(reciprocalCanvas, Domain.E, ShowDomainE);
                OnPropertyChanged("ShowDomainE");
            }
        }

        public bool ShowDomainF
        {
            get => showDomainF;
            set
            {
                showDomainF = value;
                HideSuperlattice.HideSquare(reciprocalCanvas, Domain.F, ShowDomainF);
                OnPropertyChanged("ShowDomainF");
            }
        }

        /// <summary>
        /// Plain flag; setting it triggers no redraw.
        /// </summary>
        public bool IsCommensurate
        {
            get => isCommensurate;
            set
            {
                isCommensurate = value;
                OnPropertyChanged("IsCommensurate");
            }
        }

        /// <summary>
        /// Drives both substrate unit cell toggles through their setters. Those setters also write
        /// this field, so showing either cell later sets it back to true.
        /// </summary>
        public bool ShowBothSubstrateUnitCells
        {
            get => showBothSubstrateUnitCells;
            set
            {
                showBothSubstrateUnitCells = value;
                if (value)
                {
                    ShowRealSubstrateUnitCell = true;
                    ShowReciprocalSubstrateUnitCell = true;

                }
                else
                {
                    ShowRealSubstrateUnitCell = false;
                    ShowReciprocalSubstrateUnitCell = false;
                }
                OnPropertyChanged("ShowBothSubstrateUnitCells");
            }
        }

        /// <summary>
        /// Links only the real superlattice cell and the domain A reciprocal cell. The B, C and D
        /// cells have their own toggles and keep their state.
        /// </summary>
        public bool ShowBothSuperlatticeUnitCells
        {
            get => showBothSuperlatticeUnitCells;
            set
            {
                showBothSuperlatticeUnitCells = value;
                if (value)
                {
                    ShowRealSuperlatticeUnitCell = true;
                    ShowReciprocalSuperlatticeAUnitCell = true;
                }
                else
                {
                    ShowRealSuperlatticeUnitCell = false;
                    ShowReciprocalSuperlatticeAUnitCell = false;
                }
                OnPropertyChanged("ShowBothSuperlatticeUnitCells");
            }
        }

        /// <summary>
        /// When shown, the cell is first recomputed from the current A1s and A2s and then made
        /// visible. When hidden, Visibility.Hidden stops it being drawn while it keeps its layout
        /// space.
        /// </summary>
        public bool ShowRealSubstrateUnitCell
        {
            get => showRealSubstrateUnitCell;
            set
            {
                showRealSubstrateUnitCell = value;
                if (value)
                {
                    RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                    realSubstrateUnitCell.Visibility = Visibility.Visible;

                    // The aggregate counts as on when at least one of the two cells is shown. It
                    // is set true here and cleared below only if the reciprocal cell is also
                    // hidden. Example: real off and reciprocal on leaves it true.
                    showBothSubstrateUnitCells = true;

                }
                else
                {
                    realSubstrateUnitCell.Visibility = Visibility.Hidden;

                    if (!ShowReciprocalSubstrateUnitCell)
                    {
                        showBothSubstrateUnitCells = false;
                    }
                }
                OnPropertyChanged("ShowBothSubstrateUnitCells");
                OnPropertyChanged("ShowRealSubstrateUnitCell");
            }
        }

        /// <summary>
        /// Mirror of ShowRealSubstrateUnitCell for the reciprocal canvas, recomputing from B1s and
        /// B2s before showing. The aggregate clears only when the real cell is also hidden.
        /// </summary>
        public bool ShowReciprocalSubstrateUnitCell
        {
            get => showReciprocalSubstrateUnitCell;
            set
            {
                showReciprocalSubstrateUnitCell = value;
                if (value)
                {
                    ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas,
                        B1s, B2s);
                    reciprocalSubstrateUnitCell.Visibility = Visibility.Visible;

                    showBothSubstrateUnitCells = true;

                }
                else
                {
                    reciprocalSubstrateUnitCell.Visibility = Visibility.Hidden;

                    if (!ShowRealSubstrateUnitCell)
                    {
                        showBothSubstrateUnitCells = false;
                    }
                }
                OnPropertyChanged("ShowBothSubstrateUnitCells");
                OnPropertyChanged("ShowReciprocalSubstrateUnitCell");
            }
        }

        /// <summary>
        /// Same scheme as the substrate toggles, recomputing from A1 and A2. It is paired with
        /// ShowReciprocalSuperlatticeAUnitCell under ShowBothSuperlatticeUnitCells.
        /// </summary>
        public bool ShowRealSuperlatticeUnitCell
        {
            get => showRealSuperlatticeUnitCell;
            set
            {
                showRealSuperlatticeUnitCell = value;
                if (value)
                {
                    RealSuperlatticeUnitCell.Update(realSuperlatticeUnitCell, realCanvas, A1, A2);
                    realSuperlatticeUnitCell.Visibility = Visibility.Visible;

                    showBothSuperlatticeUnitCells = true;
                }
                else
                {
                    realSuperlatticeUnitCell.Visibility = Visibility.Hidden;

                    if (!ShowReciprocalSuperlatticeAUnitCell)
                    {
                        showBothSuperlatticeUnitCells = false;
                    }
                }
                OnPropertyChanged("ShowBothSuperlatticeUnitCells");
                OnPropertyChanged("ShowRealSuperlatticeUnitCell");
            }
        }

        /// <summary>
        /// Reciprocal half of the superlattice pair, recomputed from B1 and B2 before showing. It
        /// clears the aggregate only when the real superlattice cell is hidden too.
        /// </summary>
        public bool ShowReciprocalSuperlatticeAUnitCell
        {
            get => showReciprocalSuperlatticeAUnitCell;
            set
            {
                showReciprocalSuperlatticeAUnitCell = value;
                if (value)
                {
                    ReciprocalSuperlatticeAUnitCell.Update(reciprocalSuperlatticeAUnitCell, reciprocalCanvas, B1, B2);
                    reciprocalSuperlatticeAUnitCell.Visibility = Visibility.Visible;

                    showBothSuperlatticeUnitCells = true;
                }
                else
                {
                    reciprocalSuperlatticeAUnitCell.Visibility = Visibility.Hidden;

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
        /// Toggle for the domain B cell, with no aggregate flag. The cell is recomputed from B1 and
        /// B2 before being shown; the C and D toggles below follow the same pattern.
        /// </summary>
        public bool ShowReciprocalSuperlatticeBUnitCell
        {
            get => showReciprocalSuperlatticeBUnitCell;
            set
            {
                showReciprocalSuperlatticeBUnitCell = value;
                if (value)
                {
                    ReciprocalSuperlatticeBUnitCell.Update(reciprocalSuperlatticeBUnitCell, reciprocalCanvas, B1, B2);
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
            get => showReciprocalSuperlatticeCUnitCell;
            set
            {
                showReciprocalSuperlatticeCUnitCell = value;
                if (value)
                {
                    ReciprocalSuperlatticeCUnitCell.Update(reciprocalSuperlatticeCUnitCell, reciprocalCanvas, B1, B2);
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
            get => showReciprocalSuperlatticeDUnitCell;
            set
            {
                showReciprocalSuperlatticeDUnitCell = value;
                if (value)
                {
                    ReciprocalSuperlatticeDUnitCell.Update(reciprocalSuperlatticeDUnitCell, reciprocalCanvas, B1, B2);
                    reciprocalSuperlatticeDUnitCell.Visibility = Visibility.Visible;

                }
                else
                {
                    reciprocalSuperlatticeDUnitCell.Visibility = Visibility.Hidden;
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeDUnitCell");
            }
        }

        /// <summary>
        /// Sets the real and reciprocal substrate arrow toggles to the same value through their
        /// setters.
        /// </summary>
        public bool ShowBothSubstrateArrows
        {
            get => showBothSubstrateArrows;
            set
            {
                showBothSubstrateArrows = value;
                if (value)
                {
                    ShowRealSubstrateArrows = true;
                    ShowReciprocalSubstrateArrows = true;
                }
                else
                {
                    ShowRealSubstrateArrows = false;
                    ShowReciprocalSubstrateArrows = false;
                }
                OnPropertyChanged("ShowBothSubstrateArrows");
            }
        }

        /// <summary>
        /// Pairs the real superlattice arrows with the domain A reciprocal arrows; the other
        /// domains' arrows are untouched.
        /// </summary>
        public bool ShowBothSuperlatticeArrows
        {
            get => showBothSuperlatticeArrows;
            set
            {
                showBothSuperlatticeArrows = value;
                if (value)
                {
                    ShowRealSuperlatticeArrows = true;
                    ShowReciprocalSuperlatticeArrowsA = true;
                }
                else
                {
                    ShowRealSuperlatticeArrows = false;
                    ShowReciprocalSuperlatticeArrowsA = false;
                }
                OnPropertyChanged("ShowBothSuperlatticeArrows");
            }
        }

        /// <summary>
        /// Labels appear only when both this flag and ShowRealSubstrateArrows are on. Turning this
        /// on while the arrows are off keeps the labels hidden.
        /// </summary>
        public bool ShowRealSubstrateArrowsLabel
        {
            get => showRealSubstrateArrowsLabel;
            set
            {
                showRealSubstrateArrowsLabel = value;
                if (value && ShowRealSubstrateArrows)
                {
                    RealArrow.ShowArrowsLabel(a1ArrowLabel, a2ArrowLabel);
                }
                else
                {
                    RealArrow.HideArrowsLabel(a1ArrowLabel, a2ArrowLabel);
                }
                OnPropertyChanged("ShowRealSubstrateArrowsLabel");
            }
        }

        /// <summary>
        /// Same rule for the superlattice labels, gated on ShowRealSuperlatticeArrows.
        /// </summary>
        public bool ShowRealSuperlatticeArrowsLabel
        {
            get => showRealSuperlatticeArrowsLabel;
            set
            {
                showRealSuperlatticeArrowsLabel = value;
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
        #endregion
    }
}

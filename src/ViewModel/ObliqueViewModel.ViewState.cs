/*
 * Holds the display state of the real-space and reciprocal-space canvases and pushes each change
 * straight onto the WPF elements. It covers arrows, grids, scale bars, zoom, the diffraction image
 * overlay and the window chrome metrics. Most setters store a backing field, call a Model helper
 * (RealArrow, ReciprocalArrow, LatticeScaleBar, DiffractionScaleBar, DiffractionTransform) or a
 * canvas method to redraw, then raise OnPropertyChanged. The combined flags
 * showBothSubstrateArrows, showBothSuperlatticeArrows and showBothScalebars are written as raw
 * fields by the individual setters, so they track whether at least one member of their group is
 * visible. Only the scale setters rebuild the canvas matrices, and only ImageAngle, ImageWidth and
 * ImageHeight rebuild the image matrix, so offsets and flips must be set before one of those runs.
 * The canvases, arrows, labels and image these setters touch must already exist.
 */
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using MaterialDesignThemes.Wpf;

using ProLEED.Model;
using ProLEED.ViewModel.Commands;

namespace ProLEED.ViewModel
{
    partial class ObliqueViewModel : ViewModelBase
    {
        /// <summary>
        /// Labels appear only when this flag is true and the reciprocal substrate arrows are
        /// visible; otherwise they are hidden. The flag is still stored when the arrows are off,
        /// and ShowReciprocalSubstrateArrows hands it to ShowArrows later, so the labels appear
        /// when the arrows are next turned on.
        /// </summary>
        public bool ShowRecSubstrateArrowsLabel
        {
            get { return this.showRecSubstrateArrowsLabel; }
            set
            {
                showRecSubstrateArrowsLabel = value;
                // Example: value true with arrows hidden takes the else branch, so the labels stay
                // hidden although the property now reads true.
                if (value && this.ShowReciprocalSubstrateArrows)
                {
                    Model.ReciprocalArrow.ShowArrowsLabel(this.a1ArrowRecLabel, this.a2ArrowRecLabel);
                }
                else
                {
                    Model.ReciprocalArrow.HideArrowsLabel(this.a1ArrowRecLabel, this.a2ArrowRecLabel);
                }
                OnPropertyChanged("ShowRecSubstrateArrowsLabel");
            }
        }

        /// <summary>
        /// Label visibility here is gated only on domain A of the reciprocal superlattice arrows.
        /// Changes to the B–F arrow flags never affect these labels.
        /// </summary>
        public bool ShowRecSuperlatticeArrowsLabel
        {
            get { return this.showRecSuperlatticeArrowsLabel; }
            set
            {
                // The field is stored before the branch, so the getter already reports the new
                // value even when the labels are being hidden.
                showRecSuperlatticeArrowsLabel = value;
                if (value && this.ShowReciprocalSuperlatticeArrowsA)
                {
                    Model.RealArrow.ShowArrowsLabel(this.s1ArrowRecLabel, this.s2ArrowRecLabel);
                }
                else
                {
                    Model.RealArrow.HideArrowsLabel(this.s1ArrowRecLabel, this.s2ArrowRecLabel);
                }
                OnPropertyChanged("ShowRecSuperlatticeArrowsLabel");
            }
        }

        /// <summary>
        /// Turning the real substrate arrows on first recomputes both arrows from the current A1s
        /// and A2s vectors and the current font size, then shows them. Arrows drawn while hidden
        /// therefore never go stale. Turning them off hides arrows and labels together.
        /// </summary>
        public bool ShowRealSubstrateArrows
        {
            get { return this.showRealSubstrateArrows; }
            set
            {
                this.showRealSubstrateArrows = value;
                if (value == true)
                {
                    // Update runs before ShowArrows so the arrows become visible already at their
                    // new geometry, not at the geometry of the last time they were shown.
                    Model.RealArrow.Update(realA1sArrow, this.A1s, this.realCanvas, this.a1ArrowLabel, this.ArrowRealSubstrateFontSize);
                    Model.RealArrow.Update(realA2sArrow, this.A2s, this.realCanvas, this.a2ArrowLabel, this.ArrowRealSubstrateFontSize);
                    // The label flag is passed through, so the labels follow
                    // ShowRealSubstrateArrowsLabel rather than always appearing with the arrows.
                    Model.RealArrow.ShowArrows(this.realA1sArrow, this.realA2sArrow, this.a1ArrowLabel, this.a2ArrowLabel, this.ShowRealSubstrateArrowsLabel);
                    // Writing the raw field marks the substrate group as partly visible without
                    // running any other setter; bindings learn of it only from the notification
                    // below.
                    this.showBothSubstrateArrows = true;
                }
                else
                {
                    RealArrow.HideArrows(this.realA1sArrow, this.realA2sArrow, this.a1ArrowLabel, this.a2ArrowLabel);
                    // The combined flag is cleared only when the reciprocal substrate arrows are
                    // also off. Example: real on, reciprocal off, then real set false gives false;
                    // with reciprocal still on it stays true.
                    if (!this.ShowReciprocalSubstrateArrows)
                    {
                        this.showBothSubstrateArrows = false;
                    }
                }
                // Both names are raised every time, even when the combined flag did not change, so
                // anything bound to the group toggle re-reads it.
                OnPropertyChanged("ShowBothSubstrateArrows");
                OnPropertyChanged("ShowRealSubstrateArrows");
            }
        }

        /// <summary>
        /// Same pattern as the substrate arrows, driven by the superlattice vectors A1 and A2 and
        /// the s1/s2 labels on the real canvas.
        /// </summary>
        public bool ShowRealSuperlatticeArrows
        {
            get { return this.showRealSuperlatticeArrows; }
            set
            {
                this.showRealSuperlatticeArrows = value;
                if (value == true)
                {
                    Model.RealArrow.Update(realA1Arrow, this.A1, this.realCanvas, this.s1ArrowLabel, this.ArrowRealSuperlatticeFontSize);
                    Model.RealArrow.Update(realA2Arrow, this.A2, this.realCanvas, this.s2ArrowLabel, this.ArrowRealSuperlatticeFontSize);
                    Model.RealArrow.ShowArrows(this.realA1Arrow, this.realA2Arrow, this.s1ArrowLabel, this.s2ArrowLabel, this.ShowRealSuperlatticeArrowsLabel);
                    this.showBothSuperlatticeArrows = true;
                }
                else
                {
                    RealArrow.HideArrows(this.realA1Arrow, this.realA2Arrow, this.s1ArrowLabel, this.s2ArrowLabel);
                    // Only domain A of the reciprocal superlattice arrows counts toward the
                    // combined superlattice flag; domains B–F never keep it set.
                    if (!this.ShowReciprocalSuperlatticeArrowsA)
                    {
                        this.showBothSuperlatticeArrows = false;
                    }
                }
                OnPropertyChanged("ShowBothSuperlatticeArrows");
                OnPropertyChanged("ShowRealSuperlatticeArrows");
            }
        }

        /// <summary>
        /// Reciprocal substrate arrows are rebuilt from B1s and B2s on the reciprocal canvas before
        /// showing, always in domain A, with the reciprocal substrate font size.
        /// </summary>
        public bool ShowReciprocalSubstrateArrows
        {
            get { return this.showReciprocalSubstrateArrows; }
            set
            {
                this.showReciprocalSubstrateArrows = value;
                if (value == true)
                {
                    // Domain.A is passed for both substrate vectors.
                    Model.ReciprocalArrow.Update(this.reciprocalB1sArrow, this.B1s, this.reciprocalCanvas, Domain.A, this.a1ArrowRecLabel, this.ArrowRecSubstrateFontSize);
                    Model.ReciprocalArrow.Update(this.reciprocalB2sArrow, this.B2s, this.reciprocalCanvas, Domain.A, this.a2ArrowRecLabel, this.ArrowRecSubstrateFontSize);
                    Model.ReciprocalArrow.ShowArrows(this.reciprocalB1sArrow, this.reciprocalB2sArrow, this.a1ArrowRecLabel, this.a2ArrowRecLabel, this.ShowRecSubstrateArrowsLabel);
                    this.showBothSubstrateArrows = true;
                }
                else
                {
                    ReciprocalArrow.HideArrows(this.reciprocalB1sArrow, this.reciprocalB2sArrow, this.a1ArrowRecLabel, this.a2ArrowRecLabel);
                    // Mirrors the real-space setter: the combined substrate flag stays set while
                    // the real substrate arrows remain visible.
                    if (!this.ShowRealSubstrateArrows)
                    {
                        this.showBothSubstrateArrows = false;
                    }
                }
                OnPropertyChanged("ShowBothSubstrateArrows");
                OnPropertyChanged("ShowReciprocalSubstrateArrows");
            }
        }

        /// <summary>
        /// Domain A superlattice arrows are the only reciprocal superlattice set that is recomputed
        /// from B1 and B2, carries labels and takes part in the combined superlattice flag.
        /// </summary>
        public bool ShowReciprocalSuperlatticeArrowsA
        {
            get { return this.showReciprocalSuperlatticeArrowsA; }
            set
            {
                this.showReciprocalSuperlatticeArrowsA = value;
                if (value == true)
                {
                    // Both arrows are updated before showing so their length and direction match
                    // the current B1 and B2.
                    Model.ReciprocalArrow.Update(this.reciprocalB1ArrowA, this.B1, this.reciprocalCanvas, Domain.A, this.s1ArrowRecLabel, this.ArrowRecSuperlatticeFontSize);
                    Model.ReciprocalArrow.Update(this.reciprocalB2ArrowA, this.B2, this.reciprocalCanvas, Domain.A, this.s2ArrowRecLabel, this.ArrowRecSuperlatticeFontSize);
                    Model.ReciprocalArrow.ShowArrows(this.reciprocalB1ArrowA, this.reciprocalB2ArrowA, this.s1ArrowRecLabel, this.s2ArrowRecLabel, this.ShowRecSuperlatticeArrowsLabel);
                    this.showBothSuperlatticeArrows = true;
                }
                else
                {
                    ReciprocalArrow.HideArrows(this.reciprocalB1ArrowA, this.reciprocalB2ArrowA, this.s1ArrowRecLabel, this.s2ArrowRecLabel);
                    if (!this.ShowRealSuperlatticeArrows)
                    {
                        this.showBothSuperlatticeArrows = false;
                    }
                }
                OnPropertyChanged("ShowBothSuperlatticeArrows");
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsA");
            }
        }

        /// <summary>
        /// Domain B arrows are only shown or hidden here, with no Update call and no labels. Their
        /// geometry comes from whatever last drew them, not from this setter.
        /// </summary>
        public bool ShowReciprocalSuperlatticeArrowsB
        {
            get { return this.showReciprocalSuperlatticeArrowsB; }
            set
            {
                this.showReciprocalSuperlatticeArrowsB = value;
                if (value == true)
                {
                    Model.ReciprocalArrow.ShowArrows(this.reciprocalB1ArrowB, this.reciprocalB2ArrowB);
                }
                else
                {
                    Model.ReciprocalArrow.HideArrows(this.reciprocalB1ArrowB, this.reciprocalB2ArrowB);
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsB");
            }
        }

        /// <summary>
        /// Same show/hide-only behaviour as domain B, for the domain C arrow pair.
        /// </summary>
        public bool ShowReciprocalSuperlatticeArrowsC
        {
            get { return this.showReciprocalSuperlatticeArrowsC; }
            set
            {
                this.showReciprocalSuperlatticeArrowsC = value;
                if (value == true)
                {
                    Model.ReciprocalArrow.ShowArrows(this.reciprocalB1ArrowC, this.reciprocalB2ArrowC);
                }
                else
                {
                    Model.ReciprocalArrow.HideArrows(this.reciprocalB1ArrowC, this.reciprocalB2ArrowC);
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsC");
            }
        }

        /// <summary>
        /// Same show/hide-only behaviour as domain B, for the domain D arrow pair.
        /// </summary>
        public bool ShowReciprocalSuperlatticeArrowsD
        {
            get { return this.showReciprocalSuperlatticeArrowsD; }
            set
            {
                this.showReciprocalSuperlatticeArrowsD = value;
                if (value == true)
                {
                    Model.ReciprocalArrow.ShowArrows(this.reciprocalB1ArrowD, this.reciprocalB2ArrowD);
                }
                else
                {
                    Model.ReciprocalArrow.HideArrows(this.reciprocalB1ArrowD, this.reciprocalB2ArrowD);
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsD");
            }
        }

        /// <summary>
        /// Only stores and notifies; this setter draws, shows and hides nothing, so any visual
        /// effect depends on a binding or on other code reading the flag.
        /// </summary>
        public bool ShowReciprocalSuperlatticeArrowsE
        {
            get { return this.showReciprocalSuperlatticeArrowsE; }
            set
            {
                this.showReciprocalSuperlatticeArrowsE = value;
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsE");
            }
        }

        /// <summary>
        /// Like domain E, a plain notifying flag with no drawing here.
        /// </summary>
        public bool ShowReciprocalSuperlatticeArrowsF
        {
            get { return this.showReciprocalSuperlatticeArrowsF; }
            set
            {
                this.showReciprocalSuperlatticeArrowsF = value;
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsF");
            }
        }

        /// <summary>
        /// Grid drawing is left entirely to the real canvas; the flag only selects which canvas
        /// method runs.
        /// </summary>
        public bool ShowSubstrateGrid
        {
            get { return this.showSubstrateGrid; }
            set
            {
                this.showSubstrateGrid = value;
                if (value == true)
                {
                    this.realCanvas.ShowSubstrateGrid();
                }
                else
                {
                    this.realCanvas.HideSubstrateGrid();
                }
                OnPropertyChanged("ShowSubstrateGrid");
            }
        }

        /// <summary>
        /// The superlattice grid is also drawn on the real canvas, independently of the substrate
        /// grid.
        /// </summary>
        public bool ShowSuperlatticeGrid
        {
            get { return this.showSuperlatticeGrid; }
            set
            {
                this.showSuperlatticeGrid = value;
                if (value == true)
                {
                    this.realCanvas.ShowSuperlatticeGrid();
                }
                else
                {
                    this.realCanvas.HideSuperlatticeGrid();
                }
                OnPropertyChanged("ShowSuperlatticeGrid");
            }
        }

        /// <summary>
        /// Z-index 1 puts the diffraction image above siblings at the default 0 in the same panel,
        /// and -1 below them.
        /// </summary>
        public bool IsImageOnTop
        {
            get { return this.isImageOnTop; }
            set
            {
                this.isImageOnTop = value;
                // The property is read back right after the field is written, so it holds the new
                // value.
                if (this.IsImageOnTop == true)
                {
                    Panel.SetZIndex(this.diffractionImage, 1);
                }
                else
                {
                    Panel.SetZIndex(this.diffractionImage, -1);
                }
                OnPropertyChanged("IsImageOnTop");
            }
        }

        /// <summary>
        /// Hidden rather than Collapsed keeps the image's layout slot, so neighbouring elements do
        /// not shift when it is toggled.
        /// </summary>
        public bool IsImageVisible
        {
            get { return this.isImageVisible; }
            set
            {
                this.isImageVisible = value;
                if (value == true)
                {
                    this.diffractionImage.Visibility = Visibility.Visible;
                }
                else
                {
                    this.diffractionImage.Visibility = Visibility.Hidden;
                }
                OnPropertyChanged("IsImageVisible");
            }
        }

        /// <summary>
        /// Goes through the individual scale-bar properties so each one redraws and shows or hides
        /// its own bar.
        /// </summary>
        public bool ShowBothScalebars
        {
            get { return this.showBothScalebars; }
            set
            {
                this.showBothScalebars = value;
                if (value == true)
                {
                    // Each of these setters also writes showBothScalebars and raises its
                    // notification. Example: setting false stores false; ShowLatticeScale=false
                    // leaves the field alone because the diffraction bar is still on;
                    // ShowDiffractionScale=false then writes false again.
                    ShowLatticeScale = true;
                    ShowDiffractionScale = true;
                }
                else
                {
                    ShowLatticeScale = false;
                    ShowDiffractionScale = false;
                }
                OnPropertyChanged("ShowBothScalebars");
            }
        }

        /// <summary>
        /// Showing the lattice bar recomputes it from the stored width, height, position and font
        /// size, so position changes made while it was hidden are picked up here.
        /// </summary>
        public bool ShowLatticeScale
        {
            get { return this.showLatticeScale; }
            set
            {
                this.showLatticeScale = value;
                if (value)
                {
                    Model.LatticeScaleBar.Update(this.latticeScaleBar, this.realCanvas, this.latticeScaleBarLabel, this.ScaleBarLatticeWidth, this.ScaleBarLatticeHeight, this.ScaleBarLatticeXPos, this.ScaleBarLatticeYPos, this.ScaleBarLatticeFontSize);
                    Model.LatticeScaleBar.Show(this.latticeScaleBar, this.latticeScaleBarLabel);
                    this.showBothScalebars = true;
                }
                else
                {
                    Model.LatticeScaleBar.Hide(this.latticeScaleBar, this.latticeScaleBarLabel);
                    // The combined flag is cleared only once the diffraction bar is also hidden.
                    if (!this.ShowDiffractionScale)
                    {
                        this.showBothScalebars = false;
                    }
                }
                OnPropertyChanged("ShowBothScalebars");
                OnPropertyChanged("ShowLatticeScale");
            }
        }

        /// <summary>
        /// Reciprocal-canvas counterpart of ShowLatticeScale, using the diffraction scale-bar
        /// dimensions.
        /// </summary>
        public bool ShowDiffractionScale
        {
            get { return this.showDiffractionScale; }
            set
            {
                this.showDiffractionScale = value;
                if (value)
                {
                    Model.DiffractionScaleBar.Update(this.diffractionScaleBar, this.reciprocalCanvas, this.diffractionScaleBarLabel, this.ScaleBarDiffractionWidth, this.ScaleBarDiffractionHeight, this.ScaleBarDiffractionXPos, this.ScaleBarDiffractionYPos, this.ScaleBarDiffractionFontSize);
                    Model.DiffractionScaleBar.Show(this.diffractionScaleBar, this.diffractionScaleBarLabel);
                    this.showBothScalebars = true;
                }
                else
                {
                    Model.DiffractionScaleBar.Hide(this.diffractionScaleBar, this.diffractionScaleBarLabel);
                    if (!this.ShowLatticeScale)
                    {
                        this.showBothScalebars = false;
                    }
                }
                OnPropertyChanged("ShowBothScalebars");
                OnPropertyChanged("ShowDiffractionScale");
            }
        }

        /// <summary>
        /// Builds a uniform scale matrix whose translation is the offset multiplied by the scale,
        /// so offsets are in unscaled canvas units. Example: ScaleReal 2 with OffXReal 10 gives
        /// translation 20.
        /// </summary>
        public double ScaleReal
        {
            get { return this.scaleReal; }
            set
            {
                this.scaleReal = value;
                // This is the only place the real canvas matrix is rebuilt; setting OffXReal or
                // OffYReal alone does not move the canvas until ScaleReal is set again.
                this.realMatrixTransform.Matrix = new Matrix(this.ScaleReal, 0, 0, this.ScaleReal, this.OffXReal * this.ScaleReal, this.OffYReal * this.ScaleReal);
                this.realCanvas.RenderTransform = this.realMatrixTransform;
                OnPropertyChanged("ScaleReal");
            }
        }

        /// <summary>
        /// Stored only; it takes effect the next time ScaleReal is assigned.
        /// </summary>
        public double OffXReal
        {
            get { return this.offXReal; }
            set
            {
                this.offXReal = value;
                OnPropertyChanged("OffXReal");
            }
        }

        /// <summary>
        /// Stored only; it takes effect the next time ScaleReal is assigned.
        /// </summary>
        public double OffYReal
        {
            get { return this.offYReal; }
            set
            {
                this.offYReal = value;
                OnPropertyChanged("OffYReal");
            }
        }

        /// <summary>
        /// Same transform rule as ScaleReal, applied to the reciprocal canvas with OffXRec and
        /// OffYRec.
        /// </summary>
        public double ScaleRec
        {
            get { return this.scaleRec; }
            set
            {
                this.scaleRec = value;
                this.recMatrixTransform.Matrix = new Matrix(this.ScaleRec, 0, 0, this.ScaleRec, this.OffXRec * this.ScaleRec, this.OffYRec * this.ScaleRec);
                this.reciprocalCanvas.RenderTransform = this.recMatrixTransform;
                OnPropertyChanged("ScaleRec");
            }
        }

        /// <summary>
        /// Stored only; it takes effect the next time ScaleRec is assigned.
        /// </summary>
        public double OffXRec
        {
            get { return this.offXRec; }
            set
            {
                this.offXRec = value;
                OnPropertyChanged("OffXRec");
            }
        }

        /// <summary>
        /// Stored only; it takes effect the next time ScaleRec is assigned.
        /// </summary>
        public double OffYRec
        {
            get { return this.offYRec; }
            set
            {
                this.offYRec = value;
                OnPropertyChanged("OffYRec");
            }
        }

        /// <summary>
        /// Redraws the lattice bar with the full current parameter set whether or not it is
        /// visible; visibility is controlled only by ShowLatticeScale.
        /// </summary>
        public double ScaleBarLatticeWidth
        {
            get { return this.scaleBarLatticeWidth; }
            set
            {
                this.scaleBarLatticeWidth = value;
                // The property getters are read after the field is written, so the new width is
                // used together with the other stored values.
                Model.LatticeScaleBar.Update(this.latticeScaleBar, this.realCanvas, this.latticeScaleBarLabel, this.ScaleBarLatticeWidth, this.ScaleBarLatticeHeight, this.ScaleBarLatticeXPos, this.ScaleBarLatticeYPos, this.ScaleBarLatticeFontSize);
                OnPropertyChanged("ScaleBarLatticeWidth");
            }
        }

        /// <summary>
        /// Same immediate redraw as the width setter, for the bar height.
        /// </summary>
        public double ScaleBarLatticeHeight
        {
            get { return this.scaleBarLatticeHeight; }
            set
            {
                this.scaleBarLatticeHeight = value;
                Model.LatticeScaleBar.Update(this.latticeScaleBar, this.realCanvas, this.latticeScaleBarLabel, this.ScaleBarLatticeWidth, this.ScaleBarLatticeHeight, this.ScaleBarLatticeXPos, this.ScaleBarLatticeYPos, this.ScaleBarLatticeFontSize);
                OnPropertyChanged("ScaleBarLatticeHeight");
            }
        }

        /// <summary>
        /// Same immediate redraw as the width setter, for the label font size.
        /// </summary>
        public double ScaleBarLatticeFontSize
        {
            get { return this.scaleBarLatticeFontSize; }
            set
            {
                this.scaleBarLatticeFontSize = value;
                Model.LatticeScaleBar.Update(this.latticeScaleBar, this.realCanvas, this.latticeScaleBarLabel, this.ScaleBarLatticeWidth, this.ScaleBarLatticeHeight, this.ScaleBarLatticeXPos, this.ScaleBarLatticeYPos, this.ScaleBarLatticeFontSize);
                OnPropertyChanged("ScaleBarLatticeFontSize");
            }
        }

        /// <summary>
        /// Redraws the diffraction bar on the reciprocal canvas with all current parameters,
        /// independent of its visibility.
        /// </summary>
        public double ScaleBarDiffractionWidth
        {
            get { return this.scaleBarDiffractionWidth; }
            set
            {
                this.scaleBarDiffractionWidth = value;
                Model.DiffractionScaleBar.Update(this.diffractionScaleBar, this.reciprocalCanvas, this.diffractionScaleBarLabel, this.ScaleBarDiffractionWidth, this.ScaleBarDiffractionHeight, this.ScaleBarDiffractionXPos, this.ScaleBarDiffractionYPos, this.ScaleBarDiffractionFontSize);
                OnPropertyChanged("ScaleBarDiffractionWidth");
            }
        }

        /// <summary>
        /// Same immediate redraw as the diffraction width setter, for the bar height.
        /// </summary>
        public double ScaleBarDiffractionHeight
        {
            get { return this.scaleBarDiffractionHeight; }
            set
            {
                this.scaleBarDiffractionHeight = value;
                Model.DiffractionScaleBar.Update(this.diffractionScaleBar, this.reciprocalCanvas, this.diffractionScaleBarLabel, this.ScaleBarDiffractionWidth, this.ScaleBarDiffractionHeight, this.ScaleBarDiffractionXPos, this.ScaleBarDiffractionYPos, this.ScaleBarDiffractionFontSize);
                OnPropertyChanged("ScaleBarDiffractionHeight");
            }
        }

        /// <summary>
        /// Same immediate redraw as the diffraction width setter, for the label font size.
        /// </summary>
        public double ScaleBarDiffractionFontSize
        {
            get { return this.scaleBarDiffractionFontSize; }
            set
            {
                this.scaleBarDiffractionFontSize = value;
                Model.DiffractionScaleBar.Update(this.diffractionScaleBar, this.reciprocalCanvas, this.diffractionScaleBarLabel, this.ScaleBarDiffractionWidth, this.ScaleBarDiffractionHeight, this.ScaleBarDiffractionXPos, this.ScaleBarDiffractionYPos, this.ScaleBarDiffractionFontSize);
                OnPropertyChanged("ScaleBarDiffractionFontSize");
            }
        }

        /// <summary>
        /// Position setters do not redraw. A new position appears only on the next Update,
        /// triggered by a width, height or font change or by showing the bar.
        /// </summary>
        public double ScaleBarLatticeXPos
        {
            get { return this.scaleBarLatticeXPos; }
            set
            {
                this.scaleBarLatticeXPos = value;
                OnPropertyChanged("ScaleBarLatticeXPos");
            }
        }

        /// <summary>
        /// Stored only, like ScaleBarLatticeXPos.
        /// </summary>
        public double ScaleBarLatticeYPos
        {
            get { return this.scaleBarLatticeYPos; }
            set
            {
                this.scaleBarLatticeYPos = value;
                OnPropertyChanged("ScaleBarLatticeYPos");
            }
        }

        /// <summary>
        /// Stored only; it applies on the next diffraction bar Update.
        /// </summary>
        public double ScaleBarDiffractionXPos
        {
            get { return this.scaleBarDiffractionXPos; }
            set
            {
                this.scaleBarDiffractionXPos = value;
                OnPropertyChanged("ScaleBarDiffractionXPos");
            }
        }

        /// <summary>
        /// Stored only; it applies on the next diffraction bar Update.
        /// </summary>
        public double ScaleBarDiffractionYPos
        {
            get { return this.scaleBarDiffractionYPos; }
            set
            {
                this.scaleBarDiffractionYPos = value;
                OnPropertyChanged("ScaleBarDiffractionYPos");
            }
        }

        /// <summary>
        /// A plain notifying counter. Nothing here checks it against the undo history, so whoever
        /// changes the history must keep it in step.
        /// </summary>
        public int UndoCount
        {
            get { return this.undoCount; }
            set
            {
                this.undoCount = value;
                OnPropertyChanged("UndoCount");
            }
        }

        /// <summary>
        /// A plain notifying counter, kept in step with the redo history by its callers.
        /// </summary>
        public int RedoCount
        {
            get { return this.redoCount; }
            set
            {
                this.redoCount = value;
                OnPropertyChanged("RedoCount");
            }
        }

        /// <summary>
        /// The same ImageSource is assigned to the diffraction Image element, so changing the
        /// property swaps the picture right away.
        /// </summary>
        public ImageSource ImageSrc
        {
            get { return this.imageSrc; }
            set
            {
                this.imageSrc = value;
                this.diffractionImage.Source = value;
                OnPropertyChanged("ImageSrc");
            }
        }

        /// <summary>
        /// Rebuilds the image matrix from angle, ImageScaleX, ImageScaleY, offsets and both flip
        /// flags. Offset and flip changes made beforehand are applied here too.
        /// </summary>
        public double ImageAngle
        {
            get { return this.imageAngle; }
            set
            {
                this.imageAngle = value;
                this.diffImageTransform.Matrix = DiffractionImage.DiffractionTransform.Matrix(this.ImageAngle, this.ImageScaleX, this.ImageScaleY, this.ImageXOff, this.ImageYOff, this.IsImageFlippedHorizontally, this.IsImageFlippedVertically);
                OnPropertyChanged("ImageAngle");
            }
        }

        /// <summary>
        /// Stored only; the image moves only when ImageAngle, ImageWidth or ImageHeight next
        /// rebuilds the matrix.
        /// </summary>
        public double ImageXOff
        {
            get { return this.imageXOff; }
            set
            {
                this.imageXOff = value;
                OnPropertyChanged("ImageXOff");
            }
        }

        /// <summary>
        /// Stored only, like ImageXOff.
        /// </summary>
        public double ImageYOff
        {
            get { return this.imageYOff; }
            set
            {
                this.imageYOff = value;
                OnPropertyChanged("ImageYOff");
            }
        }

        /// <summary>
        /// With the ratio fixed, height follows the initial aspect ratio. Example: initial 800×600,
        /// width set to 400, height becomes 400*600/800 = 300.
        /// </summary>
        public double ImageWidth
        {
            get { return this.imageWidth; }
            set
            {
                this.imageWidth = value;
                if (this.IsRatioFixed)
                {
                    // The height field is written directly, so the ImageHeight setter does not run
                    // and the two setters cannot call each other. A zero initialImageWidth yields
                    // Infinity or NaN, since double division does not throw.
                    this.imageHeight = this.ImageWidth * this.initialImageHeight / this.initialImageWidth;
                    OnPropertyChanged("ImageHeight");
                }
                // The matrix uses ImageScaleX and ImageScaleY, not ImageWidth or ImageHeight
                // directly, so the width affects the image only through those properties.
                this.diffImageTransform.Matrix = DiffractionImage.DiffractionTransform.Matrix(this.ImageAngle, this.ImageScaleX, this.ImageScaleY, this.ImageXOff, this.ImageYOff, this.IsImageFlippedHorizontally, this.IsImageFlippedVertically);
                OnPropertyChanged("ImageWidth");
            }
        }

        /// <summary>
        /// Inverse of ImageWidth under a fixed ratio. Example: initial 800×600, height set to 300,
        /// width becomes 300*800/600 = 400.
        /// </summary>
        public double ImageHeight
        {
            get { return this.imageHeight; }
            set
            {
                this.imageHeight = value;
                if (this.IsRatioFixed)
                {
                    // Writes the width field directly for the same reason as in ImageWidth; a zero
                    // initialImageHeight gives Infinity or NaN.
                    this.imageWidth = this.ImageHeight * this.initialImageWidth / this.initialImageHeight;
                    OnPropertyChanged("ImageWidth");
                }
                this.diffImageTransform.Matrix = DiffractionImage.DiffractionTransform.Matrix(this.ImageAngle, this.ImageScaleX, this.ImageScaleY, this.ImageXOff, this.ImageYOff, this.IsImageFlippedHorizontally, this.IsImageFlippedVertically);
                OnPropertyChanged("ImageHeight");
            }
        }

        /// <summary>
        /// The flip is stored only; it shows on the next angle, width or height change.
        /// </summary>
        public bool IsImageFlippedHorizontally
        {
            get { return this.isImageFlippedHorizontally; }
            set
            {
                this.isImageFlippedHorizontally = value;
                OnPropertyChanged("IsImageFlippedHorizontally");
            }
        }

        /// <summary>
        /// Stored only, like the horizontal flip.
        /// </summary>
        public bool IsImageFlippedVertically
        {
            get { return this.isImageFlippedVertically; }
            set
            {
                this.isImageFlippedVertically = value;
                OnPropertyChanged("IsImageFlippedVertically");
            }
        }

        /// <summary>
        /// Opacity is applied to the Image element right away, with no clamping here.
        /// </summary>
        public double ImageOpacity
        {
            get { return this.imageOpacity; }
            set
            {
                this.imageOpacity = value;
                this.diffractionImage.Opacity = this.imageOpacity;
                OnPropertyChanged("ImageOpacity");
            }
        }

        /// <summary>
        /// The stored margin is kept while maximised, so the getter returns it again after restore.
        /// This setter raises no notification when the window state itself changes.
        /// </summary>
        public int OuterMarginSize
        {
            // If the window is maximised then the margin should be set to zero
            get
            {
                return mWindow.WindowState == WindowState.Maximized ? 0 : this.outerMarginSize;
            }
            set
            {
                this.outerMarginSize = value;
                OnPropertyChanged("OuterMarginSize");
            }
        }

        /// <summary>
        /// Like OuterMarginSize, the stored radius survives maximising and is returned again
        /// afterwards.
        /// </summary>
        public int WindowRadius
        {
            // If the window is maximised then the radius shoould be set to zero
            get
            {
                return mWindow.WindowState == WindowState.Maximized ? 0 : this.windowRadius;
            }
            set
            {
                this.windowRadius = value;
                OnPropertyChanged("WindowRadius");
            }
        }

        /// <summary>
        /// Combines ResizeBorder with the state-dependent outer margin, so the resize border
        /// shrinks to ResizeBorder alone when maximised. These computed getters raise no change
        /// notification of their own.
        /// </summary>
        public Thickness ResizeBorderThickness
        {
            get { return new Thickness(ResizeBorder + OuterMarginSize); }
        }

        /// <summary>
        /// Wraps OuterMarginSize, so it is zero on every side while maximised.
        /// </summary>
        public Thickness OuterMarginSizeThickness
        {
            get { return new Thickness(OuterMarginSize); }
        }

        /// <summary>
        /// Wraps WindowRadius, so the corners are square while maximised.
        /// </summary>
        public CornerRadius WindowCornerRadius
        {
            get { return new CornerRadius(WindowRadius); }
        }

        /// <summary>
        /// Title row height includes ResizeBorder on top of TitleHeight.
        /// </summary>
        public GridLength TitleHeightGridLength
        {
            get { return new GridLength(this.TitleHeight + ResizeBorder); }
        }

        public Thickness InnerContentPadding
        {
            // If the window is maximised then the padding should be set to zero
            get
            {
                // When not maximised, only the bottom gets 8 units of padding.
                return mWindow.WindowState == WindowState.Maximized ? new Thickness(0) : new Thickness(0, 0, 0, 8);
            }
        }

        /// <summary>
        /// The window, mouse and key commands below have private setters, so only this class can
        /// assign them; the later commands have public setters. None of them raise change
        /// notifications, so each must be assigned before the view's bindings first read it.
        /// </summary>
        public CommandBase WindowLoadedCommand { get; private set; }
        public CommandBase LoadNewModelCommand { get; private set; }
        public CommandBase MouseMoveRealCommand { get; private set; }
        public CommandBase MouseMoveRecCommand { get; private set; }
        public CommandBase MouseClickRealCommand { get; private set; }
        public CommandBase MousePreviewClickRealCommand { get; private set; }
        public CommandBase MousePreviewClickRecCommand { get; private set; }
        public CommandBase MouseClickRecCommand { get; private set; }
        public CommandBase KeyDownCommand { get; private set; }
        public CommandBase KeyUpCommand { get; private set; }
        public CommandBase MouseWheelRealCommand { get; private set; }
        public CommandBase MouseWheelRecCommand { get; private set; }
        public CommandBase MouseUpRealCommand { get; private set; }
        public CommandBase MouseUpRecCommand { get; private set; }
        public CommandBase MouseLeaveCommand { get; set; }
        public CommandBase ShowSubstrateUnitCellsCommand { get; set; }
        public CommandBase HideSubstrateUnitCellsCommand { get; set; }
        public CommandBase ShowSubstrateArrowsCommand { get; set; }
        public CommandBase HideSubstrateArrowsCommand { get; set; }
        public CommandBase ShowSuperlatticeUnitCellsCommand { get; set; }
        public CommandBase HideSuperlatticeUnitCellsCommand { get; set; }
        public CommandBase ShowSuperlatticeArrowsCommand { get; set; }
        public CommandBase HideSuperlatticeArrowsCommand { get; set; }
        public CommandBase UpdateA1sXCommand { get; set; }
        public CommandBase UpdateA1sYCommand { get; set; }
        public CommandBase UpdateA2sXCommand { get; set; }
        public CommandBase UpdateA2sYCommand { get; set; }
        public CommandBase UpdateA1XCommand { get; set; }
        public CommandBase UpdateA1YCommand { get; set; }
        public CommandBase UpdateA2XCommand { get; set; }
        public CommandBase UpdateA2YCommand { get; set; }
        public CommandBase UpdateM1Command { get; set; }
        public CommandBase UpdateM2Command { get; set; }
        public CommandBase UpdateM3Command { get; set; }
        public CommandBase UpdateM4Command { get; set; }
        public CommandBase UpdateA1sLengthCommand { get; set; }
        public CommandBase UpdateA2sLengthCommand { get; set; }
        public CommandBase UpdateA1sAngleCommand { get; set; }
        public CommandBase UpdateA2sAngleCommand { get; set; }
        public CommandBase UpdateAsAngleCommand { get; set; }
        public CommandBase UpdateB1sLengthCommand { get; set; }
        public CommandBase UpdateB2sLengthCommand { get; set; }
        public CommandBase UpdateB1sAngleCommand { get; set; }
        public CommandBase UpdateB2sAngleCommand { get; set; }
        public CommandBase UpdateBsAngleCommand { get; set; }
        public CommandBase UpdateA1LengthCommand { get; set; }
        public CommandBase UpdateA2LengthCommand { get; set; }
        public CommandBase UpdateA1AngleCommand { get; set; }
        public CommandBase UpdateA2AngleCommand { get; set; }
        public CommandBase UpdateAAngleCommand { get; set; }
        public CommandBase UpdateB1LengthCommand { get; set; }
        public CommandBase UpdateB2LengthCommand { get; set; }
        public CommandBase UpdateB1AngleCommand { get; set; }
        public CommandBase UpdateB2AngleCommand { get; set; }
        public CommandBase UpdateBAngleCommand { get; set; }
        public CommandBase LatticeOriginalCommand { get; set; }
        public CommandBase DiffractionOriginalCommand { get; set; }
        public CommandBase BrightDiffractionCommand { get; set; }
        public CommandBase DarkDiffractionCommand { get; set; }
        public CommandBase ColoredDiffractionCommand { get; set; }
        public CommandBase ExportRealToSVGCommand { get; set; }
        public CommandBase ExportReciprocalToSVGCommand { get; set; }
        public CommandBase ExportRealToPNGCommand { get; set; }
        public CommandBase ExportReciprocalToPNGCommand { get; set; }
        public CommandBase ExportRealToJPEGCommand { get; set; }
        public CommandBase ExportReciprocalToJPEGCommand { get; set; }
        public CommandBase ExportRealToTIFFCommand { get; set; }
        public CommandBase ExportReciprocalToTIFFCommand { get; set; }
        public CommandBase ExportRealToBMPCommand { get; set; }
        public CommandBase ExportReciprocalToBMPCommand { get; set; }
        public CommandBase UndoCommand { get; set; }
        public CommandBase RedoCommand { get; set; }
        public CommandBase OpenCommand { get; set; }
        public CommandBase SaveCommand { get; set; }
        public CommandBase FileDropCommand { get; set; }
        public CommandBase UploadImageCommand { get; set; }
        public CommandBase RemoveImageCommand { get; set; }
        public CommandBase OriginalImageViewCommand { get; set; }
        public CommandBase ImageFlipVerticallyCommand { get; set; }
    }
}

/*
 * Backs the display switches and view settings of a view model that draws a real-space lattice
 * canvas and a reciprocal canvas. Each boolean setter stores its flag, then redraws, shows or
 * hides the matching arrows, unit cells, grids, scale bars, domain spots or diffraction image, and
 * raises change notices by property name. Related switches share a "both" or "all" flag. The
 * single setters write that flag through its field, while the combined setter pushes its value
 * through the single setters, which work the field out again. Zoom, scale-bar size and
 * image-geometry setters rebuild transforms or redraw at once, while offset, position and flip
 * setters only store values that the next rebuild reads. The window-chrome getters derive margins
 * from the window state, and the command properties expose the actions the view binds to.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ProLEED.Model;
using IOPath = System.IO.Path;
using Point = System.Windows.Point;
using System.Windows.Shapes;
using ProLEED.View;
using ProLEED.ViewModel.Commands;
using Microsoft.Win32;

namespace ProLEED.ViewModel
{
    internal partial class SquareViewModel : ViewModelBase
    {
        // variables that help to show/hide arrow labels 
        /// <summary>
        /// Labels are shown only while the reciprocal substrate arrows are also shown. Otherwise
        /// they are hidden, so a true value here can still leave them invisible.
        /// </summary>
        public bool ShowRecSubstrateArrowsLabel
        {
            get { return showRecSubstrateArrowsLabel; }
            // The flag is stored first, so the check below reads the new value. The reciprocal
            // substrate arrow setter also hands this flag to ShowArrows, so turning those arrows
            // on later still consults it.
            set
            {
                showRecSubstrateArrowsLabel = value;
                if (value && ShowReciprocalSubstrateArrows)
                {
                    ReciprocalArrow.ShowArrowsLabel(a1ArrowRecLabel, a2ArrowRecLabel);
                }
                else
                {
                    ReciprocalArrow.HideArrowsLabel(a1ArrowRecLabel, a2ArrowRecLabel);
                }
                // The notice is raised in both branches, so bound controls always see the stored
                // flag rather than whether the labels are actually visible on the canvas.
                OnPropertyChanged("ShowRecSubstrateArrowsLabel");
            }
        }

        /// <summary>
        /// Same pattern as the substrate label switch, but gated on the domain A reciprocal
        /// superlattice arrows; its show and hide calls go through RealArrow with the reciprocal
        /// label pair s1ArrowRecLabel and s2ArrowRecLabel.
        /// </summary>
        public bool ShowRecSuperlatticeArrowsLabel { get => showRecSuperlatticeArrowsLabel; 
            set
            {
                // Stored before the check; the domain A reciprocal superlattice setter passes this
                // value to ShowArrows whenever those arrows are shown again.
                showRecSuperlatticeArrowsLabel = value;
                if (value && ShowReciprocalSuperlatticeArrowsA) // show labels only if superlattice arrows are being shown
                {
                    RealArrow.ShowArrowsLabel(s1ArrowRecLabel, s2ArrowRecLabel);
                }
                else // otherwise hide the labels
                {
                    RealArrow.HideArrowsLabel(s1ArrowRecLabel, s2ArrowRecLabel);
                }
                OnPropertyChanged("ShowRecSuperlatticeArrowsLabel");
            }
        }
        /// <summary>
        /// A label is shown only while its arrows are shown; otherwise it stays hidden.
        /// </summary>
        public bool ShowRealSubstrateArrowsLabel
        {
            get { return showRealSubstrateArrowsLabel; }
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
        /// Controls the s1 and s2 labels of the real superlattice arrows; while
        /// ShowRealSuperlatticeArrows is false the labels are hidden whatever value is stored here.
        /// </summary>
        public bool ShowRealSuperlatticeArrowsLabel
        {
            get { return showRealSuperlatticeArrowsLabel; }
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
        /// <summary>
        /// Switches the two real substrate arrows and keeps the shared substrate flag in step with
        /// the reciprocal substrate switch.
        /// </summary>
        public bool ShowRealSubstrateArrows
        {
            get
            {
                return showRealSubstrateArrows;
            }
            set
            {
                showRealSubstrateArrows = value;
                if (value)
                {
                    // Update runs before ShowArrows, so the arrows appear drawn from the current
                    // A1s and A2s and the current label font size rather than from whatever
                    // geometry they had when last hidden.
                    RealArrow.Update(realA1sArrow, A1s, realCanvas, a1ArrowLabel, ArrowRealSubstrateFontSize); 
                    RealArrow.Update(realA2sArrow, A2s, realCanvas, a2ArrowLabel, ArrowRealSubstrateFontSize);
                    // The label flag travels with the call instead of being checked here, so
                    // arrows and labels are shown in one step.
                    RealArrow.ShowArrows(realA1sArrow, realA2sArrow, a1ArrowLabel, a2ArrowLabel, ShowRealSubstrateArrowsLabel);
                    // Written through the field, not ShowBothSubstrateArrows, because that setter
                    // calls this one; going through the property would re-enter this setter
                    // without end.
                    showBothSubstrateArrows = true;
                }
                else
                {
                    // hide the arrows when not selected
                    RealArrow.HideArrows(realA1sArrow, realA2sArrow, a1ArrowLabel, a2ArrowLabel);
                    
                    // The shared flag drops only when both substrate switches are off; for
                    // example, hiding the real arrows while the reciprocal ones are shown leaves
                    // it true.
                    if (!ShowReciprocalSubstrateArrows)
                    {
                        showBothSubstrateArrows = false;
                    }
                }
                // Both notices are raised on every set, because either branch may have changed the
                // shared flag.
                OnPropertyChanged("ShowBothSubstrateArrows");
                OnPropertyChanged("ShowRealSubstrateArrows");
            }
        }
        /// <summary>
        /// Mirror of the real substrate switch for the superlattice vectors A1 and A2, drawn with
        /// the superlattice font size and the s1 and s2 labels.
        /// </summary>
        public bool ShowRealSuperlatticeArrows
        {
            get
            {
                return showRealSuperlatticeArrows;
            }
            set
            {
                showRealSuperlatticeArrows = value;
                if (value)
                {
                    RealArrow.Update(realA1Arrow, A1, realCanvas, s1ArrowLabel, ArrowRealSuperlatticeFontSize);
                    RealArrow.Update(realA2Arrow, A2, realCanvas, s2ArrowLabel, ArrowRealSuperlatticeFontSize);
                    RealArrow.ShowArrows(realA1Arrow, realA2Arrow, s1ArrowLabel, s2ArrowLabel, ShowRealSuperlatticeArrowsLabel);
                    showBothSuperlatticeArrows = true;
                }
                else
                {
                    RealArrow.HideArrows(realA1Arrow, realA2Arrow, s1ArrowLabel, s2ArrowLabel);

                    // Only the domain A reciprocal arrows count here; hiding the real superlattice
                    // arrows while just the domain B pair is on still clears the shared flag.
                    if (!ShowReciprocalSuperlatticeArrowsA)
                    {
                        showBothSuperlatticeArrows = false;
                    }
                }

                
                OnPropertyChanged("ShowBothSuperlatticeArrows");
                OnPropertyChanged("ShowRealSuperlatticeArrows");
            }
        }
        /// <summary>
        /// Reciprocal substrate arrows drawn on the reciprocal canvas from B1s and B2s, with
        /// Domain.A passed to each Update call.
        /// </summary>
        public bool ShowReciprocalSubstrateArrows
        {
            get
            {
                return showReciprocalSubstrateArrows;
            }
            set
            {
                showReciprocalSubstrateArrows = value;
                if (value)
                {
                    ReciprocalArrow.Update(reciprocalB1sArrow,B1s, reciprocalCanvas, Domain.A, a1ArrowRecLabel, ArrowRecSubstrateFontSize);
                    ReciprocalArrow.Update(reciprocalB2sArrow, B2s, reciprocalCanvas, Domain.A, a2ArrowRecLabel, ArrowRecSubstrateFontSize);
                    ReciprocalArrow.ShowArrows(reciprocalB1sArrow, reciprocalB2sArrow, a1ArrowRecLabel, a2ArrowRecLabel, ShowRecSubstrateArrowsLabel);
                    // Set through the field for the same reason as in the real substrate setter:
                    // the combined setter calls this one.
                    showBothSubstrateArrows = true;
                }
                else
                {
                    // Arrows and their labels are hidden together whatever the label switch holds;
                    // that flag is left as it was and is passed again on the next show.
                    ReciprocalArrow.HideArrows(reciprocalB1sArrow, reciprocalB2sArrow, a1ArrowRecLabel, a2ArrowRecLabel);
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
        /// Domain A reciprocal superlattice arrows. Unlike the B to D switches, this one redraws
        /// from B1 and B2 before showing, carries labels and takes part in the shared superlattice
        /// flag.
        /// </summary>
        public bool ShowReciprocalSuperlatticeArrowsA
        { 
            get
            {
                return showReciprocalSuperlatticeArrowsA;
            }
            set
            {
                showReciprocalSuperlatticeArrowsA = value;
                if(value)
                {
                    ReciprocalArrow.Update(reciprocalB1ArrowA, B1, reciprocalCanvas, Domain.A, s1ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                    ReciprocalArrow.Update(reciprocalB2ArrowA, B2, reciprocalCanvas, Domain.A, s2ArrowRecLabel, ArrowRecSuperlatticeFontSize);
                    ReciprocalArrow.ShowArrows(reciprocalB1ArrowA, reciprocalB2ArrowA, s1ArrowRecLabel, s2ArrowRecLabel, ShowRecSuperlatticeArrowsLabel);
                    showBothSuperlatticeArrows = true;
                }
                else
                {
                    ReciprocalArrow.HideArrows(reciprocalB1ArrowA, reciprocalB2ArrowA, s1ArrowRecLabel, s2ArrowRecLabel);
                    // The shared superlattice flag stays true while the real superlattice arrows
                    // are still on.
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
        /// Only shows or hides the domain B pair through the two-argument overload: there is no
        /// redraw from B1 and B2, no label, and no effect on the shared superlattice flag.
        /// </summary>
        public bool ShowReciprocalSuperlatticeArrowsB
        { 
            get
            {
                return showReciprocalSuperlatticeArrowsB;
            }
            set
            {
                showReciprocalSuperlatticeArrowsB = value;
                if (value)
                {
                    ReciprocalArrow.ShowArrows(reciprocalB1ArrowB, reciprocalB2ArrowB);
                }
                else
                {
                    ReciprocalArrow.HideArrows(reciprocalB1ArrowB, reciprocalB2ArrowB);
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsB");
            }
        }
        /// <summary>
        /// Same as the domain B switch for the C pair; showing it does not redraw the arrows first,
        /// so they keep their last drawn geometry.
        /// </summary>
        public bool ShowReciprocalSuperlatticeArrowsC
        { 
            get
            {
                return showReciprocalSuperlatticeArrowsC;
            }
            set
            {
                showReciprocalSuperlatticeArrowsC = value;
                if (value)
                {
                    ReciprocalArrow.ShowArrows(reciprocalB1ArrowC, reciprocalB2ArrowC);
                }
                else
                {
                    ReciprocalArrow.HideArrows(reciprocalB1ArrowC, reciprocalB2ArrowC);
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsC");
            }
        }

        /// <summary>
        /// Same for the D pair: visibility only, with no redraw and no shared flag.
        /// </summary>
        public bool ShowReciprocalSuperlatticeArrowsD
        {
            get
            {
                return showReciprocalSuperlatticeArrowsD;
            }
            set
            {
                showReciprocalSuperlatticeArrowsD = value;
                if (value)
                {
                    ReciprocalArrow.ShowArrows(reciprocalB1ArrowD, reciprocalB2ArrowD);
                }
                else
                {
                    ReciprocalArrow.HideArrows(reciprocalB1ArrowD, reciprocalB2ArrowD);
                }
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsD");
            }
        }

        /// <summary>
        /// Stores and announces the flag only; nothing in this setter touches a canvas element.
        /// </summary>
        public bool ShowReciprocalSuperlatticeArrowsE
        {
            get
            {
                return showReciprocalSuperlatticeArrowsE;
            }
            set
            {
                showReciprocalSuperlatticeArrowsE = value;
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsE");
            }
        }
        /// <summary>
        /// Like the E switch, the setter changes no visible element.
        /// </summary>
        public bool ShowReciprocalSuperlatticeArrowsF
        {
            get
            {
                return showReciprocalSuperlatticeArrowsF;
            }
            set
            {
                showReciprocalSuperlatticeArrowsF = value;
                OnPropertyChanged("ShowReciprocalSuperlatticeArrowsF");
            }
        }

        /// <summary>
        /// Grid visibility on the real canvas is delegated to the extension helpers; this setter
        /// does not rebuild the grid lines.
        /// </summary>
        public bool ShowSubstrateGrid
        { 
            get
            {
                return showSubstrateGrid;
            }
            set
            {
                showSubstrateGrid = value;
                if (value)
                {
                    ExtensionMethods.ShowSubstrateGrid(realCanvas);
                }
                else
                {
                    ExtensionMethods.HideSubstrateGrid(realCanvas);
                }
                OnPropertyChanged("ShowSubstrateGrid");
            }
        }
        /// <summary>
        /// Same pattern for the superlattice grid, also on the real canvas.
        /// </summary>
        public bool ShowSuperlatticeGrid
        {
            get
            {
                return showSuperlatticeGrid;
            }
            set
            {
                showSuperlatticeGrid = value;
                if (value)
                {
                    ExtensionMethods.ShowSuperlatticeGrid(realCanvas);
                }
                else
                {
                    ExtensionMethods.HideSuperlatticeGrid(realCanvas);
                }
                OnPropertyChanged("ShowSuperlatticeGrid");
            }
        }

        /// <summary>
        /// Sets both arrow groups through their own setters.
        /// </summary>
        public bool ShowBothSubstrateArrows
        {
            get { return showBothSubstrateArrows; }
            set
            {
                // The two setters below overwrite this field as they run. Each sets it true, or
                // with value false clears it once both are off, so the final value equals value.
                // This property's notice fires three times per set.
                showBothSubstrateArrows = value;
                ShowRealSubstrateArrows = value;
                ShowReciprocalSubstrateArrows = value;
                OnPropertyChanged("ShowBothSubstrateArrows");
            }
        }
        /// <summary>
        /// Only the domain A reciprocal arrows are linked to this switch.
        /// </summary>
        public bool ShowBothSuperlatticeArrows
        {
            get { return showBothSuperlatticeArrows; }
            set
            {
                // Each inner setter also raises this property's notice, and the second one sees
                // the first already set, so turning the switch off ends with the field false.
                showBothSuperlatticeArrows = value;
                ShowRealSuperlatticeArrows = value;
                ShowReciprocalSuperlatticeArrowsA = value;
                OnPropertyChanged("ShowBothSuperlatticeArrows");
            }
        }

        /// <summary>
        /// Sets both substrate cells through their own setters.
        /// </summary>
        public bool ShowBothSubstrateUnitCells
        {
            get { return showBothSubstrateUnitCells; }
            set
            {
                // The two cell setters re-derive this field. When value is true each one also
                // redraws its cell before showing it, so the cells match the current vectors.
                showBothSubstrateUnitCells = value;
                ShowRealSubstrateUnitCell = value;
                ShowReciprocalSubstrateUnitCell = value;
                OnPropertyChanged("ShowBothSubstrateUnitCells");
            }
        }
        /// <summary>
        /// Only the domain A reciprocal cell is linked to this switch.
        /// </summary>
        public bool ShowBothSuperlatticeUnitCells
        {
            get { return showBothSuperlatticeUnitCells; }
            set
            {
                // Turning this off hides the real superlattice cell and the domain A reciprocal
                // cell. The field ends false because the second setter finds the first cell
                // already hidden.
                showBothSuperlatticeUnitCells = value;
                ShowRealSuperlatticeUnitCell = value;
                ShowReciprocalSuperlatticeAUnitCell = value;
                OnPropertyChanged("ShowBothSuperlatticeUnitCells");
            }
        }
        /// <summary>
        /// The cell is redrawn from the current vectors before it is shown. The shared "both" flag
        /// is written through its field and drops to false only when the other cell is hidden too.
        /// </summary>
        public bool ShowRealSubstrateUnitCell
        {
            get { return showRealSubstrateUnitCell; }
            set
            {
                showRealSubstrateUnitCell = value;
                if (value)
                {
                    RealSubstrateUnitCell.Update(realSubstrateUnitCell, realCanvas, A1s, A2s);
                    realSubstrateUnitCell.Visibility = Visibility.Visible;
                    // Written through the field to avoid re-entering ShowBothSubstrateUnitCells,
                    // whose setter calls this one.
                    showBothSubstrateUnitCells = true;
                }
                else
                {
                    // Hidden rather than removed: the element stays in the canvas with its last
                    // geometry, and the next show redraws it anyway.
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
        /// Reciprocal counterpart drawn on the reciprocal canvas from B1s and B2s. It pairs with
        /// the real cell for the shared flag exactly as the real setter pairs with it.
        /// </summary>
        public bool ShowReciprocalSubstrateUnitCell
        {
            get { return showReciprocalSubstrateUnitCell; }
            set
            {
                showReciprocalSubstrateUnitCell = value;
                if (value)
                {
                    ReciprocalSubstrateUnitCell.Update(reciprocalSubstrateUnitCell, reciprocalCanvas, B1s, B2s);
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
        /// Superlattice cell on the real canvas from A1 and A2; its partner for the shared flag is
        /// the domain A reciprocal cell only.
        /// </summary>
        public bool ShowRealSuperlatticeUnitCell
        {
            get { return showRealSuperlatticeUnitCell; }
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
                    // With the domain A reciprocal cell still visible, hiding this cell leaves the
                    // shared flag true, so the combined switch keeps reading as on.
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
        /// Domain A reciprocal superlattice cell, drawn from B1 and B2 on the reciprocal canvas.
        /// </summary>
        public bool ShowReciprocalSuperlatticeAUnitCell
        {
            get { return showReciprocalSuperlatticeAUnitCell; }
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
        /// Cells B to D have no shared flag; each is redrawn before it is shown.
        /// </summary>
        public bool ShowReciprocalSuperlatticeBUnitCell
        {
            get { return showReciprocalSuperlatticeBUnitCell; }
            set
            {
                // Cells B, C and D all receive the same B1 and B2. Any difference between domains
                // therefore comes from each cell's own helper type, not from the arguments.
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
        /// <summary>
        /// Same pattern for domain C, with its own cell element and helper type.
        /// </summary>
        public bool ShowReciprocalSuperlatticeCUnitCell
        {
            get { return showReciprocalSuperlatticeCUnitCell; }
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
        /// <summary>
        /// Same pattern for domain D; hiding it changes no other flag.
        /// </summary>
        public bool ShowReciprocalSuperlatticeDUnitCell
        {
            get { return showReciprocalSuperlatticeDUnitCell; }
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
        /// Sets all four domains through their own setters.
        /// </summary>
        public bool ShowAllDomains
        {
            get { return showAllDomains; }
            set
            {
                // Each domain setter below works out this field again. Switching all on, A to C
                // see others still off and take neither branch, so the true written here survives
                // until D confirms it.
                showAllDomains = value;
                ShowDomainA = value;
                ShowDomainB = value;
                ShowDomainC = value;
                ShowDomainD = value;
                // The notice fires once here and once from each of the four domain setters.
                OnPropertyChanged("ShowAllDomains");
            }
        }
        /// <summary>
        /// Shows or hides the spots of domain A. The "all" flag is written through its field: it
        /// is set once all four domains are on and cleared when any is turned off.
        /// </summary>
        public bool ShowDomainA
        {
            get { return showDomainA; }
            set
            {
                showDomainA = value;
                // HideSquare receives the new flag right after it is stored, so the canvas and the
                // property agree before the all flag is worked out.
                HideSuperlattice.HideSquare(reciprocalCanvas, Domain.A, ShowDomainA);
                // Turning a domain on sets the all flag only if the other three are already on.
                // Otherwise neither branch runs and the field keeps its old value. Example: with
                // B, C and D on, turning A on gives true; with C off, it stays false.
                if (value && ShowDomainB && ShowDomainC && ShowDomainD)
                {
                    showAllDomains = true;
                }
                else if (!value)
                {
                    showAllDomains = false;
                }
                OnPropertyChanged("ShowAllDomains");
                OnPropertyChanged("ShowDomainA");
            }
        }
        public bool ShowDomainB
        {
            get { return showDomainB; }
            set
            {
                // Same rule as domain A, applied to the domain B spots.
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
        public bool ShowDomainC
        {
            get { return showDomainC; }
            set
            {
                // Same rule for domain C; turning it off always clears the all flag.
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
        public bool ShowDomainD
        {
            get { return showDomainD; }
            set
            {
                // Same rule for domain D, checked against A, B and C.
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
        /// These switches only store their flag; the size setters and the drag handlers read them.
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
                isA1Fixed = value;
                OnPropertyChanged("IsA1Fixed");
            }
        }
        public bool IsCommensurate
        {
            get { return isCommensurate; }
            set
            {
                isCommensurate = value;
                OnPropertyChanged("IsCommensurate");
            }
        }

        public bool IsImageOnTop
        {
            get
            {
                return isImageOnTop;
            }
            set
            {
                isImageOnTop = value;
                // Panel.SetZIndex orders siblings in the same panel, with higher values drawn on
                // top. Children default to 0, so 1 lifts the image above siblings left at 0 and -1
                // sends it behind them.
                if (IsImageOnTop)
                {
                    Panel.SetZIndex(diffractionImage, 1);
                }
                else
                {
                    Panel.SetZIndex(diffractionImage, -1);
                }

                OnPropertyChanged("IsImageOnTop");
            }
        }
        public bool IsImageVisible
        {
            get
            {
                return isImageVisible;
            }
            set
            {
                isImageVisible = value;
                // Hidden keeps the image element in layout; its source, opacity and transform are
                // untouched, so showing it again restores the same view.
                if (value)
                {
                    diffractionImage.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    diffractionImage.Visibility = System.Windows.Visibility.Hidden;
                }
                OnPropertyChanged("IsImageVisible");
            }
        }
        // variable that helps to show/hide both scalebars
        public bool ShowBothScalebars
        {
            get
            {
                return showBothScalebars;
            }
            set
            {
                showBothScalebars = value;
                // Goes through the two scale-bar setters, which redraw or hide each bar and set
                // this field themselves; with value false the field is cleared again once the
                // second bar is hidden.
                if (value)
                {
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
        public bool ShowLatticeScale
        {
            get
            {
                return showLatticeScale;
            }
            set
            {
                showLatticeScale = value;
                if (value)
                {
                    // The bar is redrawn from the current width, height, position and font size
                    // before it is shown. Positions stored since the last redraw take effect here,
                    // because their own setters do not redraw.
                    LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel,
                        ScaleBarLatticeWidth, ScaleBarLatticeHeight,
                        ScaleBarLatticeXPos, ScaleBarLatticeYPos, 
                        ScaleBarLatticeFontSize);
                    LatticeScaleBar.Show(latticeScaleBar, latticeScaleBarLabel);
                    showBothScalebars = true;
                }
                else
                {
                    LatticeScaleBar.Hide(latticeScaleBar, latticeScaleBarLabel);
                    // Either bar on keeps the shared scale-bar flag true; it is cleared only when
                    // the diffraction bar is off as well.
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
            get
            {
                return showDiffractionScale;
            }
            set
            {
                showDiffractionScale = value;
                if (value)
                {
                    // Same redraw-then-show order for the diffraction bar, placed on the
                    // reciprocal canvas.
                    DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel,
                        ScaleBarDiffractionWidth, ScaleBarDiffractionHeight,
                        ScaleBarDiffractionXPos, ScaleBarDiffractionYPos,
                        ScaleBarDiffractionFontSize);
                    DiffractionScaleBar.Show(diffractionScaleBar, diffractionScaleBarLabel);
                    showBothScalebars = true;
                }
                else
                {
                    DiffractionScaleBar.Hide(diffractionScaleBar, diffractionScaleBarLabel);
                    if (!ShowLatticeScale)
                    {
                        showBothScalebars = false;
                    }
                }
                OnPropertyChanged("ShowBothScalebars");
                OnPropertyChanged("ShowDiffractionScale");
            }

        }

        public double ScaleReal
        {
            get { return scaleReal; }
            set
            {
                scaleReal = value;
                // The matrix scales x and y equally and translates by offset times scale. For
                // example, ScaleReal 2 with OffXReal 10 and OffYReal -5 gives a translation of
                // (20, -10).
                realMatrixTransform.Matrix = new Matrix(ScaleReal, 0, 0, ScaleReal, OffXReal * ScaleReal, OffYReal * ScaleReal);
                // The canvas gets the same transform object each time; the new Matrix value
                // assigned just above is what changes the rendering.
                realCanvas.RenderTransform = realMatrixTransform;
                OnPropertyChanged("ScaleReal");
            }
        }

        public double OffXReal
        {
            get { return offXReal; }
            set
            {
                // Stored only; ScaleReal's setter folds the offset into the transform, so the view
                // shifts on the next scale change.
                offXReal = value;
                OnPropertyChanged("OffXReal");
            }
        }

        public double OffYReal
        {
            get { return offYReal; }
            set
            {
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
                // Same construction for the reciprocal canvas; for example, ScaleRec 0.5 with
                // OffXRec 40 translates by 20.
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
                // Stored only, like the real-canvas offsets; it reaches the canvas through
                // ScaleRec's setter.
                offXRec = value;
                OnPropertyChanged("OffXRec");
            }
        }

        public double OffYRec
        {
            get { return offYRec; }
            set
            {
                offYRec = value;
                OnPropertyChanged("OffYRec");
            }
        }

        public double ScaleBarLatticeWidth { get => scaleBarLatticeWidth; 
            set
            {
                // Every size or font change redraws the bar through Update whether
                // ShowLatticeScale is on or off; the setter itself does not change visibility.
                scaleBarLatticeWidth = value;
                LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel,
                    ScaleBarLatticeWidth, ScaleBarLatticeHeight, 
                    ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);
                OnPropertyChanged("ScaleBarLatticeWidth");
            }
        }
        public double ScaleBarLatticeHeight { get => scaleBarLatticeHeight; 
            set
            {
                // Same immediate redraw, with the new height.
                scaleBarLatticeHeight = value;
                LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel,
                    ScaleBarLatticeWidth, ScaleBarLatticeHeight, 
                    ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);
                OnPropertyChanged("ScaleBarLatticeHeight");
            }
        }
        public double ScaleBarLatticeFontSize { 
            get => scaleBarLatticeFontSize; 
            set
            {
                // Same immediate redraw, with the new label font size.
                scaleBarLatticeFontSize = value;
                LatticeScaleBar.Update(latticeScaleBar, realCanvas, latticeScaleBarLabel,
                    ScaleBarLatticeWidth, ScaleBarLatticeHeight,
                    ScaleBarLatticeXPos, ScaleBarLatticeYPos, ScaleBarLatticeFontSize);                
                OnPropertyChanged("ScaleBarLatticeFontSize");
            }
        }
        public double ScaleBarDiffractionWidth { 
            get => scaleBarDiffractionWidth; 
            set
            {
                // Diffraction bar counterpart, redrawn on the reciprocal canvas at once.
                scaleBarDiffractionWidth = value;
                DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel,
                    ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, 
                    ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);
                OnPropertyChanged("ScaleBarDiffractionWidth");
            }
        }
        public double ScaleBarDiffractionHeight { 
            get => scaleBarDiffractionHeight; 
            set
            {
                scaleBarDiffractionHeight = value;
                DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel,
                    ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, 
                    ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);
                OnPropertyChanged("ScaleBarDiffractionHeight");
            }
        }
        public double ScaleBarDiffractionFontSize { 
            get => scaleBarDiffractionFontSize; 
            set
            {
                scaleBarDiffractionFontSize = value;
                DiffractionScaleBar.Update(diffractionScaleBar, reciprocalCanvas, diffractionScaleBarLabel,
                    ScaleBarDiffractionWidth, ScaleBarDiffractionHeight, 
                    ScaleBarDiffractionXPos, ScaleBarDiffractionYPos, ScaleBarDiffractionFontSize);
                OnPropertyChanged("ScaleBarDiffractionFontSize");
            }
        }
        public double ScaleBarLatticeXPos
        {
            get => scaleBarLatticeXPos;
            set
            {
                // Stored only; the new X position reaches the bar through the next Update call
                // from a size, font or show setter.
                scaleBarLatticeXPos = value;
                OnPropertyChanged("ScaleBarLatticeXPos");
            }
        }
        public double ScaleBarLatticeYPos
        {
            get => scaleBarLatticeYPos;
            set
            {
                // Stored only, like the X position.
                scaleBarLatticeYPos = value;
                OnPropertyChanged("ScaleBarLatticeYPos");
            }
        }
        public double ScaleBarDiffractionXPos { 
            get => scaleBarDiffractionXPos; 
            set
            {
                // Stored only; the diffraction bar moves on its next redraw.
                scaleBarDiffractionXPos = value;
                OnPropertyChanged("ScaleBarDiffractionXPos");
            }
        }
        public double ScaleBarDiffractionYPos { 
            get => scaleBarDiffractionYPos; 
            set
            {
                // Stored only, like the diffraction X position.
                scaleBarDiffractionYPos = value;
                OnPropertyChanged("ScaleBarDiffractionYPos");
            }
        }

        public int UndoCount { get => undoCount; 
            set
            {
                // Only stores the count and raises its notice, so bound controls update; the count
                // is not derived here.
                undoCount = value;
                OnPropertyChanged("UndoCount");
            }
        }

        public int RedoCount
        {
            get => redoCount;
            set
            {
                redoCount = value;
                OnPropertyChanged("RedoCount");
            }

        }

        public ImageSource ImageSrc { get => imageSrc;
            set
            {
                imageSrc = value;
                // The element's Source is set together with the field, so a null value leaves the
                // image element showing nothing.
                diffractionImage.Source = value;
                OnPropertyChanged("ImageSrc");
            } 
        }

        public double ImageAngle { get => imageAngle; 
            set
            {
                imageAngle = value;
                // Rebuilds the whole image matrix from the angle, scale factors, offsets and both
                // flip flags. Offsets and flips set on their own reach the image only on the next
                // angle, width or height change.
                diffImageTransform.Matrix = DiffractionImage.DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);
                OnPropertyChanged("ImageAngle");
            }
        }
        public double ImageXOff { get => imageXOff; 
            set
            {
                // Stored only; see ImageAngle for when it reaches the transform.
                imageXOff = value;
                OnPropertyChanged("ImageXOff");
            }
        }
        public double ImageYOff { get => imageYOff; 
            set
            {
                // Stored only, like the X offset.
                imageYOff = value;
                OnPropertyChanged("ImageYOff");
            }
        }

        public double ImageWidth { get => imageWidth;
            set
            {
                imageWidth = value;
                // With the ratio fixed, the height follows by the initial aspect ratio: an 800 by
                // 600 image set to width 400 gets 400 * 600 / 800 = 300. The field is written, not
                // the property, so ImageHeight's setter does not run and recompute the width.
                if (IsRatioFixed)
                {
                    // If initialImageWidth is 0 this double division gives infinity or NaN rather
                    // than throwing.
                    imageHeight = ImageWidth * initialImageHeight / initialImageWidth;
                    OnPropertyChanged("ImageHeight");
                }
                // The matrix call takes ImageScaleX and ImageScaleY, not the width and height
                // fields, so a new size reaches the image only through those values.
                diffImageTransform.Matrix = DiffractionImage.DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);
                OnPropertyChanged("ImageWidth");
            }
        }
        public double ImageHeight { get => imageHeight; 
            set
            {
                imageHeight = value;
                if (IsRatioFixed)
                {
                    // Inverse of the width rule: height 300 on an 800 by 600 start gives 300 * 800
                    // / 600 = 400.
                    imageWidth = ImageHeight * initialImageWidth / initialImageHeight;
                    OnPropertyChanged("ImageWidth");
                }
                diffImageTransform.Matrix = DiffractionImage.DiffractionTransform.Matrix(ImageAngle, ImageScaleX, ImageScaleY, ImageXOff, ImageYOff, IsImageFlippedHorizontally, IsImageFlippedVertically);
                OnPropertyChanged("ImageHeight");
            }
        }
        public bool IsImageFlippedHorizontally { get => isImageFlippedHorizontally; 
            set
            {
                // Stored only; the flip reaches the transform on the next angle, width or height
                // change.
                isImageFlippedHorizontally = value;
                OnPropertyChanged("IsImageFlippedHorizontally");
            }
        }
        public bool IsImageFlippedVertically { get => isImageFlippedVertically; 
            set
            {
                // Stored only, like the horizontal flip.
                isImageFlippedVertically = value;
                OnPropertyChanged("IsImageFlippedVertically");
            }
        }

        public double ImageOpacity { 
            get => imageOpacity; 
            set
            {
                imageOpacity = value;
                // Copied straight to the element, where WPF treats 0 as fully transparent and 1 as
                // opaque.
                diffractionImage.Opacity = imageOpacity;
                OnPropertyChanged("ImageOpacity");
            } 
        }
        public int OuterMarginSize
        {
            // If it is maximized, we dont have a margin
            get { return mWindow.WindowState == WindowState.Maximized ? 0 : outerMarginSize; }
            set
            {
                // The getter reports 0 while the window is maximized, but the stored size is kept
                // and returned again once it is not.
                outerMarginSize = value;
                OnPropertyChanged("OuterMarginSize");
            }
        }
        public int WindowRadius
        {
            // If it is maximized, we dont have round edges
            get { return mWindow.WindowState == WindowState.Maximized ? 0 : windowRadius; }
            set
            {
                // Same rule as the outer margin: the stored radius survives maximizing.
                windowRadius = value;
                OnPropertyChanged("WindowRadius");
            }
        }

        /// <summary>
        /// Adds the resize border to the current outer margin; for example, ResizeBorder 6 with
        /// margin 10 gives 16 on every side, and 6 while maximized. These derived values raise no
        /// notice of their own in this class.
        /// </summary>
        public Thickness ResizeBorderThickness
        { get { return new Thickness(ResizeBorder + OuterMarginSize); } }


        public Thickness OuterMarginSizeThickness
        { get { return new Thickness(OuterMarginSize); } }


        /// <summary>
        /// Uniform radius on all four corners, which is 0 while maximized.
        /// </summary>
        public CornerRadius WindowCornerRadius
        { get { return new CornerRadius(WindowRadius); } }


        /// <summary>
        /// The one-argument GridLength is a pixel length: the title height plus the resize border.
        /// </summary>
        public GridLength TitleHeightGridLength
        { get { return new GridLength(TitleHeight + ResizeBorder); } }


        public Thickness InnerContentPadding
        {
            // If it is maximized, we dont have a padding of 8
            get
            {
                // Only the bottom edge gets 8 when the window is not maximized.
                return mWindow.WindowState == WindowState.Maximized 
                    ? new Thickness(0) 
                    : new Thickness(0, 0, 0, 8);
            }
        }

        /// <summary>
        /// Commands with a private setter can be assigned only inside this class; those with a
        /// public setter can be replaced from outside.
        /// </summary>
        public CommandBase WindowLoadedCommand { get; private set;}    // Window loaded command

        public CommandBase LoadNewModelCommand { get; private set;}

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
        /// <summary>
        /// Unlike the mouse commands above it, this one has a public setter.
        /// </summary>
        public CommandBase MouseLeaveCommand { get; set; }

        public CommandBase ShowSubstrateUnitCellsCommand { get; set; }
        public CommandBase HideSubstrateUnitCellsCommand { get; set; }
        public CommandBase ShowSubstrateArrowsCommand { get; set; }
        public CommandBase HideSubstrateArrowsCommand { get; set; }
        public CommandBase ShowSuperlatticeUnitCellsCommand { get; set; }
        public CommandBase HideSuperlatticeUnitCellsCommand { get; set; }
        public CommandBase ShowSuperlatticeArrowsCommand { get; set; }
        public CommandBase HideSuperlatticeArrowsCommand { get; set; }
        // Update Direct Lattice Parameters on MouseClick
        public CommandBase UpdateA1sXCommand { get; set; }
        public CommandBase UpdateA1XCommand { get; set; }
        public CommandBase UpdateA1YCommand { get; set; }
        public CommandBase UpdateA2XCommand { get; set; }
        public CommandBase UpdateA2YCommand { get; set; }
        public CommandBase UpdateM1Command { get; set; }
        public CommandBase UpdateM2Command { get; set; }
        public CommandBase UpdateM3Command { get; set; }
        public CommandBase UpdateM4Command { get; set; }
        // Update Direct Lattice Parameters on KeyboardInput
        public CommandBase UpdateA1sLengthCommand { get; set; }
        public CommandBase UpdateA2sLengthCommand { get; set; }
        public CommandBase UpdateA1sAngleCommand { get; set; }
        public CommandBase UpdateA2sAngleCommand { get; set; }
        public CommandBase UpdateAsAngleCommand { get; set; }
        // Update Reciprocal Lattice Parameters on KeyboardInput
        public CommandBase UpdateB1sLengthCommand { get; set; }
        public CommandBase UpdateB2sLengthCommand { get; set; }
        public CommandBase UpdateB1sAngleCommand { get; set; }
        public CommandBase UpdateB2sAngleCommand { get; set; }
        public CommandBase UpdateBsAngleCommand { get; set; }
        
        /// <summary>
        /// Superlattice counterparts of the substrate length and angle commands above.
        /// </summary>
        public CommandBase UpdateA1LengthCommand { get; set; }
        public CommandBase UpdateA2LengthCommand { get; set; }
        public CommandBase UpdateA1AngleCommand { get; set; }
        public CommandBase UpdateA2AngleCommand { get; set; }
        public CommandBase UpdateAAngleCommand { get; set; }
        // Update Reciprocal Lattice Parameters on KeyboardInput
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

        /// <summary>
        /// One export command per canvas and format: five formats, each for the real and the
        /// reciprocal canvas.
        /// </summary>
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

        /// <summary>
        /// Image commands for dropping or uploading a file, removing the image and returning to its
        /// original view.
        /// </summary>
        public CommandBase FileDropCommand { get; set; }
        public CommandBase UploadImageCommand { get; set; }
        public CommandBase RemoveImageCommand {  get; set; }
        public CommandBase OriginalImageViewCommand { get; set; }

        public CommandBase ImageFlipVerticallyCommand { get; set; }
        public CommandBase ImageFlipHorizontallyCommand { get; set; }
        public CommandBase OriginalScaleBarLatticeCommand { get; set; }

    }
}

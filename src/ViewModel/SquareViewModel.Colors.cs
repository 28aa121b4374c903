/*
 * Holds the color properties of the square-lattice view model. Each setter stores the new color in
 * its backing field, pushes it onto the shapes already drawn, then raises a change notification
 * under the property's own name. Gradient-filled real-space shapes keep their brush: the setter
 * changes only one gradient stop, where stop 0 is the inner color and stop 1 is the outer color.
 * Reciprocal spots have their solid brush's Color changed in place, and each superlattice domain
 * is recolored on its own. Unit cells and arrow labels are given a new SolidColorBrush instead.
 * None of the setters compares the new value with the old one, so every assignment recolors the
 * shapes and notifies, even when the color is unchanged.
 */
using MaterialDesignThemes.Wpf;
using ProLEED.Model;
using ProLEED.Model.Rectangles;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ProLEED.ViewModel
{
    internal partial class SquareViewModel : ViewModelBase
    {
        #region MAIN
        /// <summary>
        /// Outer color of the substrate shapes on the real canvas. The setter rewrites gradient
        /// stop 1 of each existing RealSubstrate brush. Each shape's Fill must be a
        /// RadialGradientBrush with at least two stops, or the cast or the index throws. Shapes
        /// created later read the field instead, because LoadNewModelAction passes
        /// realSubstrateColorOut to AddSubstrateLattice.
        /// </summary>
        public Color RealSubstrateColorOut
        {
            get { return realSubstrateColorOut; }
            set
            {
                // find all children with name prefix RealSubstrate and recolor the gradientStop

                realSubstrateColorOut = value;

                // Before a canvas exists only the field is stored, and the notification below
                // still fires.
                if (realCanvas != null)
                {
                    // OfType picks out only substrate shapes, so grids, arrows, labels and
                    // ellipses sharing the canvas are left alone.
                    var children = realCanvas.Children.OfType<RealSubstrate>();

                    foreach (RealSubstrate child in children)
                    {
                        // The existing brush is changed rather than replaced, so the other
                        // gradient stop keeps its color.
                        var backgroundBrush = (RadialGradientBrush)child.Fill!;
                        backgroundBrush.GradientStops[1].Color = value;
                    }
                }

                // Fires after the shapes are recolored, so anything reacting to the notification
                // sees the canvas already updated.
                OnPropertyChanged("RealSubstrateColorOut");
            }
        }
        /// <summary>
        /// Inner counterpart of RealSubstrateColorOut. It writes gradient stop 0 of each
        /// RealSubstrate brush and leaves stop 1 untouched.
        /// </summary>
        public Color RealSubstrateColorIn
        {
            get { return realSubstrateColorIn; }
            set
            {
                // find all children with name prefix RealSubstrate and recolor the gradientStop

                realSubstrateColorIn = value;

                // Same guard as the outer color: with no canvas, only the field changes.
                if (realCanvas != null)
                {
                    var children = realCanvas.Children.OfType<RealSubstrate>();

                    foreach (RealSubstrate child in children)
                    {
                        var backgroundBrush = (RadialGradientBrush)child.Fill!;
                        // Index 0 is the inner stop. The shapes need the same two-stop
                        // RadialGradientBrush layout that RealSubstrateColorOut relies on.
                        backgroundBrush.GradientStops[0].Color = value;
                    }
                }

                OnPropertyChanged("RealSubstrateColorIn");
            }
        }
        /// <summary>
        /// Outer color of the superlattice ellipses on the real canvas. It rewrites stop 1 of each
        /// RealEllipse gradient, mirroring the substrate pair. LoadNewModelAction passes
        /// realSuperlatticeColorOut when it creates the ellipses.
        /// </summary>
        public Color RealSuperlatticeColorOut
        {
            get { return realSuperlatticeColorOut; }
            set
            {
                // find all children with name prefix RealEllipse and recolor the gradientStop

                realSuperlatticeColorOut = value;

                if (realCanvas != null)
                {
                    // Only RealEllipse children are touched, so substrate shapes keep their own
                    // gradient.
                    var children = realCanvas.Children.OfType<RealEllipse>();

                    foreach (RealEllipse child in children)
                    {
                        var backgroundBrush = (RadialGradientBrush)child.Fill!;
                        backgroundBrush.GradientStops[1].Color = value;
                    }
                }

                OnPropertyChanged("RealSuperlatticeColorOut");
            }
        }
        /// <summary>
        /// Inner color of the superlattice ellipses, written to gradient stop 0 of each RealEllipse
        /// brush.
        /// </summary>
        public Color RealSuperlatticeColorIn
        {
            get { return realSuperlatticeColorIn; }
            set
            {
                // find all children with name prefix RealEllipse and recolor the gradientStop

                realSuperlatticeColorIn = value;

                if (realCanvas != null)
                {
                    var children = realCanvas.Children.OfType<RealEllipse>();

                    foreach (RealEllipse child in children)
                    {
                        var backgroundBrush = (RadialGradientBrush)child.Fill!;
                        // A Fill that is not a RadialGradientBrush, or has fewer than one stop,
                        // would throw here.
                        backgroundBrush.GradientStops[0].Color = value;
                    }
                }

                OnPropertyChanged("RealSuperlatticeColorIn");
            }
        }
        /// <summary>
        /// Fill color of the substrate spots on the reciprocal canvas. These spots use solid
        /// brushes, so the brush's single Color is overwritten rather than a gradient stop.
        /// </summary>
        public Color SpotsColorSubstrate
        {
            get { return spotsColorSubstrate; }
            set
            {
                // find all children with name prefix ReciprocalSubstrate and recolor the fill

                spotsColorSubstrate = value;

                if (reciprocalCanvas != null)
                {
                    // Selects children by type alone, so every ReciprocalSubstrate child on the
                    // canvas is recolored.
                    var children = reciprocalCanvas.Children.OfType<ReciprocalSubstrate>();

                    foreach (ReciprocalSubstrate child in children)
                    {
                        // The cast requires each spot's Fill to be a SolidColorBrush; any other
                        // brush type throws InvalidCastException.
                        var backgroundBrush = (SolidColorBrush)child.Fill!;
                        backgroundBrush.Color = value;
                    }
                }

                OnPropertyChanged("SpotsColorSubstrate");
            }
        }
        /// <summary>
        /// Fill color of the domain A superlattice spots. GetReciprocalEllipses(Domain.A) limits
        /// the change to that domain, so spots of domains B, C and D keep their colors.
        /// </summary>
        public Color SpotsColorA
        {
            get { return spotsColorA; }
            set
            {
                // find all children with name prefix ReciprocalEllipseA and recolor the fill

                spotsColorA = value;

                if (reciprocalCanvas != null)
                {
                    var children = reciprocalCanvas.GetReciprocalEllipses(Domain.A);

                    // The explicit element type in foreach casts each returned item, so a
                    // non-ReciprocalEllipseSquare item would throw.
                    foreach (ReciprocalEllipseSquare child in children)
                    {
                        var backgroundBrush = (SolidColorBrush)child.Fill!;
                        backgroundBrush.Color = value;
                    }
                }

                OnPropertyChanged("SpotsColorA");
            }
        }
        /// <summary>
        /// Domain B version of SpotsColorA: only spots returned for Domain.B are recolored.
        /// </summary>
        public Color SpotsColorB
        {
            get { return spotsColorB; }
            set
            {
                // find all children with name prefix ReciprocalEllipseB and recolor the fill

                spotsColorB = value;

                if (reciprocalCanvas != null)
                {
                    var children = reciprocalCanvas.GetReciprocalEllipses(Domain.B);

                    foreach (ReciprocalEllipseSquare child in children)
                    {
                        var backgroundBrush = (SolidColorBrush)child.Fill!;
                        backgroundBrush.Color = value;
                    }
                }

                OnPropertyChanged("SpotsColorB");
            }
        }
        /// <summary>
        /// Domain C version of SpotsColorA, filtered through GetReciprocalEllipses(Domain.C).
        /// </summary>
        public Color SpotsColorC
        {
            get { return spotsColorC; }
            set
            {
                // find all children with name prefix ReciprocalEllipseC and recolor the fill

                spotsColorC = value;

                if (reciprocalCanvas != null)
                {
                    var children = reciprocalCanvas.GetReciprocalEllipses(Domain.C);

                    foreach (ReciprocalEllipseSquare child in children)
                    {
                        var backgroundBrush = (SolidColorBrush)child.Fill!;
                        backgroundBrush.Color = value;
                    }
                }

                OnPropertyChanged("SpotsColorC");
            }
        }
        /// <summary>
        /// Domain D version of SpotsColorA, filtered through GetReciprocalEllipses(Domain.D).
        /// </summary>
        public Color SpotsColorD
        {
            get { return spotsColorD; }
            set
            {
                // find all children with name prefix ReciprocalEllipseD and recolor the fill

                spotsColorD = value;

                if (reciprocalCanvas != null)
                {
                    var children = reciprocalCanvas.GetReciprocalEllipses(Domain.D);

                    foreach (ReciprocalEllipseSquare child in children)
                    {
                        var backgroundBrush = (SolidColorBrush)child.Fill!;
                        backgroundBrush.Color = value;
                    }
                }

                OnPropertyChanged("SpotsColorD");
            }
        }
        /// <summary>
        /// Unit-cell fill setters work on a single shape field rather than searching a canvas, and
        /// they assign a brand-new SolidColorBrush. Unlike the canvas loops there is no null guard:
        /// the null-forgiving operator only silences the compiler, so the unit cell object must
        /// exist before the first assignment or a NullReferenceException is thrown.
        /// </summary>
        public Color RealSubstrateUnitCellColor
        {
            get { return realSubstrateUnitCellColor; }
            set { realSubstrateUnitCellColor = value; realSubstrateUnitCell!.Fill = new SolidColorBrush(RealSubstrateUnitCellColor); OnPropertyChanged("RealSubstrateUnitCellColor"); }
        }
        /// <summary>
        /// Same pattern for the real superlattice unit cell: the Fill is replaced, not changed in
        /// place.
        /// </summary>
        public Color RealSuperlatticeUnitCellColor
        {
            get { return realSuperlatticeUnitCellColor; }
            set { realSuperlatticeUnitCellColor = value; realSuperlatticeUnitCell!.Fill = new SolidColorBrush(RealSuperlatticeUnitCellColor); OnPropertyChanged("RealSuperlatticeUnitCellColor"); }
        }
        /// <summary>
        /// Fill of the reciprocal substrate unit cell; the shape must be constructed before this
        /// setter runs.
        /// </summary>
        public Color ReciprocalSubstrateUnitCellColor
        {
            get { return reciprocalSubstrateUnitCellColor; }
            set { reciprocalSubstrateUnitCellColor = value; reciprocalSubstrateUnitCell!.Fill = new SolidColorBrush(ReciprocalSubstrateUnitCellColor); OnPropertyChanged("ReciprocalSubstrateUnitCellColor"); }
        }
        /// <summary>
        /// The reciprocal superlattice has one unit cell per domain, A to D, and each has its own
        /// fill color property.
        /// </summary>
        public Color ReciprocalSuperlatticeAUnitCellColor
        {
            get { return reciprocalSuperlatticeAUnitCellColor; }
            set { reciprocalSuperlatticeAUnitCellColor = value; reciprocalSuperlatticeAUnitCell!.Fill = new SolidColorBrush(ReciprocalSuperlatticeAUnitCellColor); OnPropertyChanged("ReciprocalSuperlatticeAUnitCellColor"); }
        }
        public Color ReciprocalSuperlatticeBUnitCellColor
        {
            get { return reciprocalSuperlatticeBUnitCellColor; }
            set { reciprocalSuperlatticeBUnitCellColor = value; reciprocalSuperlatticeBUnitCell!.Fill = new SolidColorBrush(ReciprocalSuperlatticeBUnitCellColor); OnPropertyChanged("ReciprocalSuperlatticeBUnitCellColor"); }
        }
        public Color ReciprocalSuperlatticeCUnitCellColor
        {
            get { return reciprocalSuperlatticeCUnitCellColor; }
            set { reciprocalSuperlatticeCUnitCellColor = value; reciprocalSuperlatticeCUnitCell!.Fill = new SolidColorBrush(ReciprocalSuperlatticeCUnitCellColor); OnPropertyChanged("ReciprocalSuperlatticeCUnitCellColor"); }
        }
        public Color ReciprocalSuperlatticeDUnitCellColor
        {
            get { return reciprocalSuperlatticeDUnitCellColor; }
            set { reciprocalSuperlatticeDUnitCellColor = value; reciprocalSuperlatticeDUnitCell!.Fill = new SolidColorBrush(ReciprocalSuperlatticeDUnitCellColor); OnPropertyChanged("ReciprocalSuperlatticeDUnitCellColor"); }
        }
        /// <summary>
        /// Outline color for the real substrate shapes. The recoloring is delegated to
        /// realCanvas.UpdateSubstrateOutlineColor. There is no null check here, so realCanvas must
        /// be set before the first assignment.
        /// </summary>
        public Color OutlineSubstrateColor
        {
            get { return outlineSubstrateColor; }
            set
            {
                // find all substrate children and recolor the outline

                outlineSubstrateColor = value;

                realCanvas.UpdateSubstrateOutlineColor(OutlineSubstrateColor);

                OnPropertyChanged("OutlineSubstrateColor");
            }
        }
        /// <summary>
        /// Outline color for the real superlattice shapes, applied through
        /// realCanvas.UpdateSuperlatticeSquareOutlineColor with the same requirement that
        /// realCanvas already exists.
        /// </summary>
        public Color OutlineSuperlatticeColor
        {
            get { return outlineSuperlatticeColor; }
            set
            {
                // find all children with name prefix Superlattice and recolor the outline

                outlineSuperlatticeColor = value;

                realCanvas.UpdateSuperlatticeSquareOutlineColor(OutlineSuperlatticeColor);

                OnPropertyChanged("OutlineSuperlatticeColor");
            }
        }
        /// <summary>
        /// Outline setters for unit cells replace the shape's Stroke with a new SolidColorBrush and
        /// leave its Fill untouched.
        /// </summary>
        public Color OutlineRealSubstrateUnitCellColor
        {
            get { return outlineRealSubstrateUnitCellColor; }
            set { outlineRealSubstrateUnitCellColor = value; realSubstrateUnitCell!.Stroke = new SolidColorBrush(OutlineRealSubstrateUnitCellColor); OnPropertyChanged("OutlineRealSubstrateUnitCellColor"); }
        }
        public Color OutlineRealSuperlatticeUnitCellColor
        {
            get { return outlineRealSuperlatticeUnitCellColor; }
            set { outlineRealSuperlatticeUnitCellColor = value; realSuperlatticeUnitCell!.Stroke = new SolidColorBrush(OutlineRealSuperlatticeUnitCellColor); OnPropertyChanged("OutlineRealSuperlatticeUnitCellColor"); }
        }
        public Color OutlineReciprocalSubstrateUnitCellColor
        {
            get { return outlineReciprocalSubstrateUnitCellColor; }
            set { outlineReciprocalSubstrateUnitCellColor = value; reciprocalSubstrateUnitCell!.Stroke = new SolidColorBrush(OutlineReciprocalSubstrateUnitCellColor); OnPropertyChanged("OutlineReciprocalSubstrateUnitCellColor"); }
        }
        /// <summary>
        /// Domain A reciprocal unit cell outline; the B, C and D setters below follow the same
        /// pattern on their own shapes.
        /// </summary>
        public Color OutlineReciprocalSuperlatticeAUnitCellColor
        {
            get { return outlineReciprocalSuperlatticeAUnitCellColor; }
            set { outlineReciprocalSuperlatticeAUnitCellColor = value; reciprocalSuperlatticeAUnitCell!.Stroke = new SolidColorBrush(OutlineReciprocalSuperlatticeAUnitCellColor); OnPropertyChanged("OutlineReciprocalSuperlatticeAUnitCellColor"); }
        }
        public Color OutlineReciprocalSuperlatticeBUnitCellColor
        {
            get { return outlineReciprocalSuperlatticeBUnitCellColor; }
            set { outlineReciprocalSuperlatticeBUnitCellColor = value; reciprocalSuperlatticeBUnitCell!.Stroke = new SolidColorBrush(OutlineReciprocalSuperlatticeBUnitCellColor); OnPropertyChanged("OutlineReciprocalSuperlatticeBUnitCellColor"); }
        }
        public Color OutlineReciprocalSuperlatticeCUnitCellColor
        {
            get { return outlineReciprocalSuperlatticeCUnitCellColor; }
            set { outlineReciprocalSuperlatticeCUnitCellColor = value; reciprocalSuperlatticeCUnitCell!.Stroke = new SolidColorBrush(OutlineReciprocalSuperlatticeCUnitCellColor); OnPropertyChanged("OutlineReciprocalSuperlatticeCUnitCellColor"); }
        }
        public Color OutlineReciprocalSuperlatticeDUnitCellColor
        {
            get { return outlineReciprocalSuperlatticeDUnitCellColor; }
            set { outlineReciprocalSuperlatticeDUnitCellColor = value; reciprocalSuperlatticeDUnitCell!.Stroke = new SolidColorBrush(OutlineReciprocalSuperlatticeDUnitCellColor); OnPropertyChanged("OutlineReciprocalSuperlatticeDUnitCellColor"); }
        }
        /// <summary>
        /// One color drives both substrate arrow labels. Each label gets its own SolidColorBrush
        /// instance, and both labels must already exist.
        /// </summary>
        public Color ArrowRealSubstrateLabelColor
        {
            get { return arrowRealSubstrateLabelColor; }
            set { arrowRealSubstrateLabelColor = value; a1ArrowLabel!.Foreground = new SolidColorBrush(ArrowRealSubstrateLabelColor); a2ArrowLabel!.Foreground = new SolidColorBrush(ArrowRealSubstrateLabelColor); OnPropertyChanged("ArrowRealSubstrateLabelColor"); }
        }
        /// <summary>
        /// Superlattice arrow labels s1 and s2 on the real canvas share this color.
        /// </summary>
        public Color ArrowRealSuperlatticeLabelColor
        {
            get { return arrowRealSuperlatticeLabelColor; }
            set { arrowRealSuperlatticeLabelColor = value; s1ArrowLabel!.Foreground = new SolidColorBrush(ArrowRealSuperlatticeLabelColor); s2ArrowLabel!.Foreground = new SolidColorBrush(ArrowRealSuperlatticeLabelColor); OnPropertyChanged("ArrowRealSuperlatticeLabelColor"); }
        }
        /// <summary>
        /// Substrate arrow labels on the reciprocal canvas, set the same way as their real-space
        /// counterparts.
        /// </summary>
        public Color ArrowRecSubstrateLabelColor
        {
            get { return arrowRecSubstrateLabelColor; }
            set { arrowRecSubstrateLabelColor = value; a1ArrowRecLabel!.Foreground = new SolidColorBrush(ArrowRecSubstrateLabelColor); a2ArrowRecLabel!.Foreground = new SolidColorBrush(ArrowRecSubstrateLabelColor); OnPropertyChanged("ArrowRecSubstrateLabelColor"); }
        }
        #endregion
    }
}

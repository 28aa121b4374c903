using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace ProLEED.Model
{
    /// <summary>
    /// Common base for diffraction spots. Subclasses define how I, J, b1 and b2 map to a canvas
    /// position and how a drag solves back for b1 or b2.
    /// </summary>
    public abstract class ReciprocalEllipseBase : Shape
    {
        // An ellipse is a point in reciprocal (k) space.
        public int I { get; set; }
        public int J { get; set; }

        public Domain SelectedDomain { get; set; }

        // This method differs for square and hexagonal unit cells.
        protected abstract void SetPosition(Canvas canvas, Vector b1, Vector b2);

        // This method differs for square and hexagonal unit cells.
        public abstract Vector UpdateB1Vector(Vector b2, Point mousePosition);

        // This method differs for square and hexagonal unit cells.
        public abstract Vector UpdateB2Vector(Vector b1, Point mousePosition);
    }
}

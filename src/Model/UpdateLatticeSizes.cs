/*
 * Gives every real-space superlattice point returned by GetRealEllipses, or every RealSubstrate
 * child of the real canvas, the same width and height in one pass.
 */
using System.Linq;
using System.Windows.Controls;

namespace ProLEED.Model
{
    internal static class UpdateLatticeSizes
    {
        public static void UpdateSuperlattice(Canvas realCanvas, double width, double height)
        {
            foreach (var ellipse in realCanvas.GetRealEllipses())
            {
                ellipse.Width = width;
                ellipse.Height = height;
            }
        }

        public static void UpdateSubstrate(Canvas realCanvas, double width, double height)
        {
            foreach (var substratePoint in realCanvas.Children.OfType<RealSubstrate>())
            {
                substratePoint.Width = width;
                substratePoint.Height = height;
            }
        }
    }
}

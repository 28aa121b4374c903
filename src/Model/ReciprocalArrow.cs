using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ProLEED.Model
{
    /// <summary>
    /// Defines a class used to generate and update reciprocal lattice vectors in the reciprocalCanvas.
    /// </summary>
    internal class ReciprocalArrow
    {
        /// <summary>
        /// Initializes the polyline "arrow" shape that has been generated from XAML, by specifying some default parameters.
        /// </summary>
        /// <param name="arrowPolyline">The arrow that will be associated to the reciprocal lattice vector</param>
        /// <param name="color">The color of the arrow</param>
        /// <param name="thickness">The arrow thickeness</param>
        /// <param name="arrowRecLabel">The arrow label</param>
        /// <param name="arrowType">The type of arrow we seek to initaialize: whether it corresponds to a substrate or superlattice vector</param>
        public static void Initialize(Polyline arrowPolyline, Color color, double thickness,
            Label arrowRecLabel, ArrowEnum arrowType)
        {
            // The point count must stay at five: origin, tip, first barb, tip again, second barb.
            // The Update methods write Points[0] to Points[4] by index, so this method must run
            // before any of them.
            var arrowPointCollection = new PointCollection()
        {
            new Point(0, 0),
            new Point(0, 0),
            new Point(0, 0),
            new Point(0, 0),
            new Point(0, 0)
        };

            // A new brush is created for each arrow, so changing one arrow's stroke never affects
            // another.
            arrowPolyline.Stroke = new SolidColorBrush(color);
            arrowPolyline.StrokeThickness = thickness;
            arrowPolyline.StrokeEndLineCap = PenLineCap.Round;
            arrowPolyline.StrokeStartLineCap = PenLineCap.Round;
            arrowPolyline.StrokeLineJoin = PenLineJoin.Round;
            // Arrows and labels start hidden. They appear only when ShowArrows or ShowArrowsLabel
            // is called.
            arrowPolyline.Visibility = Visibility.Hidden;
            arrowPolyline.Points = arrowPointCollection;

            arrowRecLabel.Background = Brushes.Transparent;
            // This is only a starting size; Update overwrites it on every call.
            arrowRecLabel.FontSize = 1000;
            arrowRecLabel.FontFamily = new FontFamily("Mongolian Baiti, Cambria, Times New Roman");
            // This mirrors the label vertically about its own origin. The vertical offset in
            // Update depends on this flip, so changing it means changing that offset too.
            arrowRecLabel.RenderTransform = new MatrixTransform(1, 0, 0, -1, 0, 0);

            arrowRecLabel.Visibility = Visibility.Hidden;
            switch (arrowType)
            {
                case ArrowEnum.a1:
                    // The polyline tag and the label tag identify these elements on the canvas.
                    // Both a₁* and a₂* labels share the same label tag.
                    arrowPolyline.Tag = "Substrate a₁* arrow";
                    arrowRecLabel.Tag = "Substrate a arrow label";
                    var gridContent = new Grid();
                    var stackpanelContent = new StackPanel();
                    stackpanelContent.Orientation = Orientation.Horizontal;
                    // Hit testing is turned off on the label content so clicks pass through the
                    // text.
                    gridContent.IsHitTestVisible = false;
                    var subscriptTextBlock = new TextBlock();
                    var supscriptTextBlock = new TextBlock();
                    var symbolTextBlock = new TextBlock();
                    subscriptTextBlock.Text = "a₁";
                    supscriptTextBlock.Text = "a";
                    symbolTextBlock.Text = "*";
                    // The transparent letter takes up the width of the base letter. That pushes
                    // the "*" right so it sits after the letter, while the subscripted text below
                    // it in the grid shows through.
                    supscriptTextBlock.Foreground = Brushes.Transparent;
                    gridContent.Children.Add(subscriptTextBlock);
                    stackpanelContent.Children.Add(supscriptTextBlock);
                    stackpanelContent.Children.Add(symbolTextBlock);
                    gridContent.Children.Add(stackpanelContent);
                    arrowRecLabel.Content = gridContent;
                    return;
                case ArrowEnum.a2:
                    arrowPolyline.Tag = "Substrate a₂* arrow";
                    arrowRecLabel.Tag = "Substrate a arrow label";
                    var gridContent1 = new Grid();
                    var stackpanelContent1 = new StackPanel();
                    stackpanelContent1.Orientation = Orientation.Horizontal;
                    gridContent1.IsHitTestVisible = false;
                    var subscriptTextBlock1 = new TextBlock();
                    var supscriptTextBlock3 = new TextBlock();
                    var symbolTextBlock1 = new TextBlock();
                    subscriptTextBlock1.Text = "a₂";
                    supscriptTextBlock3.Text = "a";
                    symbolTextBlock1.Text = "*";
                    supscriptTextBlock3.Foreground = Brushes.Transparent;
                    gridContent1.Children.Add(subscriptTextBlock1);
                    stackpanelContent1.Children.Add(supscriptTextBlock3);
                    stackpanelContent1.Children.Add(symbolTextBlock1);
                    gridContent1.Children.Add(stackpanelContent1);
                    arrowRecLabel.Content = gridContent1;
                    return;
                case ArrowEnum.s1:
                    arrowPolyline.Tag = "Superlattice s₁* arrow, A";
                    arrowRecLabel.Tag = "Superlattice s arrow label";
                    var gridContent2 = new Grid();
                    var stackpanelContent2 = new StackPanel();
                    stackpanelContent2.Orientation = Orientation.Horizontal;
                    gridContent2.IsHitTestVisible = false;
                    var subscriptTextBlock2 = new TextBlock();
                    var supscriptTextBlock4 = new TextBlock();
                    var symbolTextBlock2 = new TextBlock();
                    subscriptTextBlock2.Text = "s₁";
                    supscriptTextBlock4.Text = "s";
                    symbolTextBlock2.Text = "*";
                    supscriptTextBlock4.Foreground = Brushes.Transparent;
                    gridContent2.Children.Add(subscriptTextBlock2);
                    stackpanelContent2.Children.Add(supscriptTextBlock4);
                    stackpanelContent2.Children.Add(symbolTextBlock2);
                    gridContent2.Children.Add(stackpanelContent2);
                    arrowRecLabel.Content = gridContent2;
                    return;
                case ArrowEnum.s2:
                    arrowPolyline.Tag = "Superlattice s₂* arrow, A";
                    arrowRecLabel.Tag = "Superlattice s arrow label";
                    var gridContent3 = new Grid();
                    var stackpanelContent3 = new StackPanel();
                    stackpanelContent3.Orientation = Orientation.Horizontal;
                    gridContent3.IsHitTestVisible = false;
                    var subscriptTextBlock3 = new TextBlock();
                    var supscriptTextBlock5 = new TextBlock();
                    var symbolTextBlock3 = new TextBlock();
                    subscriptTextBlock3.Text = "s₂";
                    supscriptTextBlock5.Text = "s";
                    symbolTextBlock3.Text = "*";
                    supscriptTextBlock5.Foreground = Brushes.Transparent;
                    gridContent3.Children.Add(subscriptTextBlock3);
                    stackpanelContent3.Children.Add(supscriptTextBlock5);
                    stackpanelContent3.Children.Add(symbolTextBlock3);
                    gridContent3.Children.Add(stackpanelContent3);
                    arrowRecLabel.Content = gridContent3;
                    return;
            }
        }

        /// <summary>
        /// Updates the substrate arrow, with each superlattice vector specified (Rectangular, Square, Centered Rectangular or Oblique superlattices).
        /// </summary>
        /// <param name="arrowPolyline">The arrow to be updated</param>
        /// <param name="specifiedVector">The new arrow end location</param>
        /// <param name="reciprocalCanvas">The canvas the arrow will be drawn in</param>
        /// <param name="domain">The superlattice vector the arrow is referring to (out of four domains, A, B, C and D)</param>
        /// <param name="arrowRecLabel">The arrow label to be associated to the arrow</param>
        /// <param name="fontSize">The arrow label's font size</param>
        public static void Update(Polyline arrowPolyline, Vector specifiedVector, Canvas reciprocalCanvas, Domain domain, Label arrowRecLabel, double fontSize)
        {
            // The centre comes from Width and Height, not ActualWidth and ActualHeight, so the
            // canvas needs both set explicitly or the arrow lands at NaN.
            double cx = reciprocalCanvas.Width / 2;
            double cy = reciprocalCanvas.Height / 2;

            double arrowAngle = Math.Atan2(specifiedVector.Y, specifiedVector.X);
            // Each barb is 2500 canvas units long and lies 30° off the shaft. For a vector along
            // +X (angle 0) the barbs end at (X − 2165, Y − 1250) and (X − 2165, Y + 1250).
            double x1 = specifiedVector.X - 2500 * Math.Sin(Math.PI / 3 - arrowAngle);
            double y1 = specifiedVector.Y - 2500 * Math.Cos(Math.PI / 3 - arrowAngle);
            double x2 = specifiedVector.X - 2500 * Math.Sin((2 * Math.PI) / 3 - arrowAngle);
            double y2 = specifiedVector.Y - 2500 * Math.Cos((2 * Math.PI) / 3 - arrowAngle);
            arrowPolyline.Points[0] = new Point(cx, cy);
            arrowPolyline.Points[1] = new Point(cx + specifiedVector.X, cy + specifiedVector.Y);
            arrowPolyline.Points[2] = new Point(cx + x1, cy + y1);
            arrowPolyline.Points[3] = new Point(cx + specifiedVector.X, cy + specifiedVector.Y);
            arrowPolyline.Points[4] = new Point(cx + x2, cy + y2);

            // WPF rejects a font size of zero, so a near-zero size stands in for it to keep the
            // label effectively invisible.
            if (fontSize == 0.0)
                arrowRecLabel.FontSize = 0.1;
            else
            {
                // WPF throws for font sizes above about 35791. Sizes at or above 35000 leave the
                // previous font size in place.
                if (fontSize < 35000.0)
                    arrowRecLabel.FontSize = fontSize;
            }
            // This forces a layout pass so that ActualWidth and ActualHeight reflect the font size
            // just set. Without it the label would be placed using its old size.
            arrowRecLabel.UpdateLayout();
            double halfWidth = arrowRecLabel.ActualWidth / 2.0;
            double halfHeight = arrowRecLabel.ActualHeight / 2.0;
            // R is 95% of the label's half-diagonal, so the label's centre sits roughly one
            // half-diagonal from the arrow. For a 400 × 300 label, R = 0.95 × 250 = 237.5.
            double R = 0.95 * Math.Sqrt((halfWidth * halfWidth) + (halfHeight * halfHeight));
            // The label is centred on the arrow's midpoint and moved by R perpendicular to the
            // shaft. Since cos(π/2 − θ) = sin θ and sin(π/2 − θ) = cos θ, the offset is (R·sin θ,
            // −R·cos θ), which is at right angles to (cos θ, sin θ).
            Canvas.SetLeft(arrowRecLabel, cx + (specifiedVector.X / 2.0) + (R * Math.Cos(Math.PI / 2 - arrowAngle)) - halfWidth);
            // The extra 1.3 × halfHeight is applied together with the vertical flip of the label's
            // RenderTransform.
            Canvas.SetTop(arrowRecLabel, cy + (specifiedVector.Y / 2.0) - (R * Math.Sin(Math.PI / 2 - arrowAngle)) + (1.3 * halfHeight));
        }

        /// <summary>
        /// Updates the substrate arrows with each superlattice vector specified (Oblique or Hexagonal superlattices).
        /// </summary>
        /// <param name="arrowPolyline">The arrow to be updated</param>
        /// <param name="specifiedVector">The new arrow end location</param>
        /// <param name="reciprocalCanvas">The canvas the arrow will be drawn in</param>
        /// <param name="domain">The superlattice domain the arrow is referring to (out of four domains A, B, C and D)</param>
        /// <param name="arrowRecLabel">The arrow label to be associated to the arrow</param>
        /// <param name="fontSize">The arrow label's font size</param>
        public static void UpdateHex(Polyline arrowPolyline, Vector specifiedVector, Canvas reciprocalCanvas, Domain domain, Label arrowRecLabel, double fontSize)
        {
            double cx = reciprocalCanvas.Width / 2;
            double cy = reciprocalCanvas.Height / 2;
            double arrowAngle = Math.Atan2(specifiedVector.Y, specifiedVector.X);
            double x1 = specifiedVector.X - 2500 * Math.Sin(Math.PI / 3 - arrowAngle);
            double y1 = specifiedVector.Y - 2500 * Math.Cos(Math.PI / 3 - arrowAngle);
            double x2 = specifiedVector.X - 2500 * Math.Sin((2 * Math.PI) / 3 - arrowAngle);
            double y2 = specifiedVector.Y - 2500 * Math.Cos((2 * Math.PI) / 3 - arrowAngle);
            arrowPolyline.Points[0] = new Point(cx, cy);
            arrowPolyline.Points[1] = new Point(cx + specifiedVector.X, cy + specifiedVector.Y);
            arrowPolyline.Points[2] = new Point(cx + x1, cy + y1);
            arrowPolyline.Points[3] = new Point(cx + specifiedVector.X, cy + specifiedVector.Y);
            arrowPolyline.Points[4] = new Point(cx + x2, cy + y2);
            // Unlike Update, this method passes any non-zero size straight through, so callers
            // must keep it within WPF's font size range.
            if (fontSize == 0.0)
                arrowRecLabel.FontSize = 0.1;
            else
                arrowRecLabel.FontSize = fontSize;
            arrowRecLabel.UpdateLayout();
            double halfWidth = arrowRecLabel.ActualWidth / 2.0;
            double halfHeight = arrowRecLabel.ActualHeight / 2.0;
            double R = 0.95 * Math.Sqrt((halfWidth * halfWidth) + (halfHeight * halfHeight));
            Canvas.SetLeft(arrowRecLabel, cx + (specifiedVector.X / 2.0) + (R * Math.Cos(Math.PI / 2 - arrowAngle)) - halfWidth);
            Canvas.SetTop(arrowRecLabel, cy + (specifiedVector.Y / 2.0) - (R * Math.Sin(Math.PI / 2 - arrowAngle)) + (1.3 * halfHeight));
        }

        /// <summary>
        /// Initializes the polyline "arrow" shape that has been generated from XAML, by specifying some default parameters.
        /// </summary>
        /// <param name="arrowPolyline">The arrow that will be associated to the reciprocal lattice vector</param>
        /// <param name="color">The color of the arrow</param>
        /// <param name="tag">The arrow tag: parameter to identify the arrow in the reciprocalCanvas</param>
        /// <param name="thickness">The arrow thickeness</param>
        public static void Initialize(Polyline arrowPolyline, Color color, string tag, double thickness)
        {

            // There must be exactly five points, for the same reason as in the labelled overload:
            // Update writes them by index.
            PointCollection arrowPointCollection = new PointCollection {
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0),
                new Point(0, 0)
            };

            arrowPolyline.Stroke = new SolidColorBrush(color);
            arrowPolyline.StrokeThickness = thickness;
            arrowPolyline.StrokeEndLineCap = PenLineCap.Round;
            arrowPolyline.StrokeStartLineCap = PenLineCap.Round;
            arrowPolyline.StrokeLineJoin = PenLineJoin.Round;
            // The tag identifies this arrow among the other children of the canvas.
            arrowPolyline.Tag = tag;
            arrowPolyline.Visibility = Visibility.Hidden;
            arrowPolyline.Points = arrowPointCollection;
        }

        /// <summary>
        /// Updates the superlattice arrows with each superlattice vector specified (Rectangular, Square, Centered Rectangular or Oblique superlattices).
        /// </summary>
        /// <param name="arrowPolyline">The arrow to be updated</param>
        /// <param name="specifiedVector">The new arrow end location</param>
        /// <param name="reciprocalCanvas">The canvas the arrow will be drawn in</param>
        /// <param name="domain">The superlattice domain the arrow is referring to (out of four domains A, B, C and D)</param>
        public static void Update(Polyline arrowPolyline, Vector specifiedVector, Canvas reciprocalCanvas, Domain domain)
        {
            double cx = reciprocalCanvas.Width / 2;
            double cy = reciprocalCanvas.Height / 2;
            // Domains other than A to D match no case. In that situation the arrow keeps whatever
            // points it had before.
            switch (domain)
            {
                case Domain.A:
                    UpdateArrow(arrowPolyline, cx, cy, specifiedVector);
                    break;
                case Domain.B:
                    // Domain B is domain A rotated by 90°: (x, y) becomes (−y, x). For example,
                    // (1, 0) becomes (0, 1).
                    specifiedVector = new Vector(-specifiedVector.Y, specifiedVector.X);
                    UpdateArrow(arrowPolyline, cx, cy, specifiedVector);
                    break;
                case Domain.C:
                    // Domain C mirrors domain A across the vertical axis, so only x changes sign.
                    specifiedVector = new Vector(-specifiedVector.X, specifiedVector.Y);
                    UpdateArrow(arrowPolyline, cx, cy, specifiedVector);
                    break;
                case Domain.D:
                    // Domain D mirrors domain A across the line y = −x: (x, y) becomes (−y, −x).
                    specifiedVector = new Vector(-specifiedVector.Y, -specifiedVector.X);
                    UpdateArrow(arrowPolyline, cx, cy, specifiedVector);
                    break;
            }
        }

        /// <summary>
        /// Updates the superlattice arrows with each superlattice vector specified (Oblique or Hexagonal superlattices).
        /// </summary>
        /// <param name="arrowPolyline">The arrow to be updated</param>
        /// <param name="specifiedVector">The new arrow end location</param>
        /// <param name="reciprocalCanvas">The canvas the arrow will be drawn in</param>
        /// <param name="domain">The superlattice domain the arrow is referring to (out of four domains A, B, C and D)</param>
        public static void UpdateHex(Polyline arrowPolyline, Vector specifiedVector, Canvas reciprocalCanvas, Domain domain)
        {
            double cx = reciprocalCanvas.Width / 2;
            double cy = reciprocalCanvas.Height / 2;
            // Domains that match no case leave the arrow unchanged.
            switch (domain)
            {
                case Domain.A:
                    UpdateArrow(arrowPolyline, cx, cy, specifiedVector);
                    break;
                case Domain.B:
                    // This rotates by 120° using cos 120° = −0.5 and sin 120° = √3/2. For example,
                    // (1, 0) becomes (−0.5, 0.866).
                    specifiedVector = new Vector((-0.5 * specifiedVector.X) - (Math.Sqrt(3.0) / 2.0 * specifiedVector.Y), (Math.Sqrt(3.0) / 2.0 * specifiedVector.X) - (0.5 * specifiedVector.Y));
                    UpdateArrow(arrowPolyline, cx, cy, specifiedVector);
                    break;
                case Domain.C:
                    // This rotates by 240°, the inverse of the domain B rotation. For example, (1,
                    // 0) becomes (−0.5, −0.866).
                    specifiedVector = new Vector((-0.5 * specifiedVector.X) + (Math.Sqrt(3.0) / 2.0 * specifiedVector.Y), (-Math.Sqrt(3.0) / 2.0 * specifiedVector.X) - (0.5 * specifiedVector.Y));
                    UpdateArrow(arrowPolyline, cx, cy, specifiedVector);
                    break;
                case Domain.D:
                    // This matrix has determinant −1, so it is a reflection rather than a
                    // rotation. For example, (1, 0) becomes (0.5, 0.866).
                    specifiedVector = new Vector((0.5 * specifiedVector.X) + (Math.Sqrt(3.0) / 2.0 * specifiedVector.Y), (Math.Sqrt(3.0) / 2.0 * specifiedVector.X) - (0.5 * specifiedVector.Y));
                    UpdateArrow(arrowPolyline, cx, cy, specifiedVector);
                    break;
                case Domain.E:
                    // Domain E is computed in two steps: the domain B rotation first, then the
                    // domain F reflection applied to that result. The order matters because a
                    // rotation and a reflection do not commute.
                    Vector specifiedVector2 = new Vector((-0.5 * specifiedVector.X) - (Math.Sqrt(3.0) / 2.0 * specifiedVector.Y), (Math.Sqrt(3.0) / 2.0 * specifiedVector.X) - (0.5 * specifiedVector.Y));
                    specifiedVector = new Vector((0.5 * specifiedVector2.X) - (Math.Sqrt(3.0) / 2.0 * specifiedVector2.Y), (-Math.Sqrt(3.0) / 2.0 * specifiedVector2.X) - (0.5 * specifiedVector2.Y));
                    UpdateArrow(arrowPolyline, cx, cy, specifiedVector);
                    break;
                case Domain.F:
                    // This is a reflection with determinant −1. For example, (1, 0) becomes (0.5,
                    // −0.866).
                    specifiedVector = new Vector((0.5 * specifiedVector.X) - (Math.Sqrt(3.0) / 2.0 * specifiedVector.Y), (-Math.Sqrt(3.0) / 2.0 * specifiedVector.X) - (0.5 * specifiedVector.Y));
                    UpdateArrow(arrowPolyline, cx, cy, specifiedVector);
                    break;
            }
        }
        /// <summary>
        /// This is shared by the domain-aware overloads. Unlike the label overloads, it only moves
        /// the polyline and never touches a label.
        /// </summary>
        private static void UpdateArrow(Polyline arrowPolyline, double cx, double cy, Vector specifiedVector)
        {
            // Atan2 gives the screen angle of the vector. For a zero vector it returns 0, so the
            // barbs still point in a fixed direction around the centre.
            double arrowAngle = Math.Atan2(specifiedVector.Y, specifiedVector.X);
            double x1 = specifiedVector.X - 2500 * Math.Sin(Math.PI / 3 - arrowAngle);
            double y1 = specifiedVector.Y - 2500 * Math.Cos(Math.PI / 3 - arrowAngle);
            double x2 = specifiedVector.X - 2500 * Math.Sin((2 * Math.PI) / 3 - arrowAngle);
            double y2 = specifiedVector.Y - 2500 * Math.Cos((2 * Math.PI) / 3 - arrowAngle);
            // Point 3 repeats the tip so the open polyline can retrace to the tip and draw the
            // second barb from there.
            arrowPolyline.Points[0] = new Point(cx, cy);
            arrowPolyline.Points[1] = new Point(cx + specifiedVector.X, cy + specifiedVector.Y);
            arrowPolyline.Points[2] = new Point(cx + x1, cy + y1);
            arrowPolyline.Points[3] = new Point(cx + specifiedVector.X, cy + specifiedVector.Y);
            arrowPolyline.Points[4] = new Point(cx + x2, cy + y2);
        }

        /// <summary>
        /// Hides two specified arrows.
        /// </summary>
        /// <param name="arrowPolyline1">Arrow 1</param>
        /// <param name="arrowPolyline2">Arrow 2</param>
        public static void HideArrows(Polyline arrowPolyline1, Polyline arrowPolyline2)
        {
            // Hidden keeps the arrows in layout, unlike Collapsed, so any measured sizes stay
            // valid while they are invisible.
            arrowPolyline1.Visibility = Visibility.Hidden;
            arrowPolyline2.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Hides two specified arrows and their associated arrow labels.
        /// </summary>
        /// <param name="arrowPolyline1">The first arrow</param>
        /// <param name="arrowPolyline2">The second arrow</param>
        /// <param name="arrowLabel1">The first arrow's label</param>
        /// <param name="arrowLabel2">The second arrow's label</param>
        public static void HideArrows(Polyline arrowPolyline1, Polyline arrowPolyline2, Label arrowLabel1, Label arrowLabel2)
        {
            arrowPolyline1.Visibility = Visibility.Hidden;
            arrowPolyline2.Visibility = Visibility.Hidden;
            arrowLabel1.Visibility = Visibility.Hidden;
            arrowLabel2.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Shows two specified arrows.
        /// </summary>
        /// <param name="arrowPolyline1">The first arrow</param>
        /// <param name="arrowPolyline2">The second arrow</param>
        public static void ShowArrows(Polyline arrowPolyline1, Polyline arrowPolyline2)
        {
            arrowPolyline1.Visibility = Visibility.Visible;
            arrowPolyline2.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows two specified arrows and their associated arrow labels.
        /// </summary>
        /// <param name="arrowPolyline1">The first arrow</param>
        /// <param name="arrowPolyline2">The second arrow</param>
        /// <param name="arrowLabel1">The first arrow's label</param>
        /// <param name="arrowLabel2">The second arrow's label</param>
        /// <param name="showArrowLabels">Whether or not to show the associated arrow label</param>
        public static void ShowArrows(Polyline arrowPolyline1, Polyline arrowPolyline2, Label arrowLabel1, Label arrowLabel2, bool showArrowLabels)
        {
            arrowPolyline1.Visibility = Visibility.Visible;
            arrowPolyline2.Visibility = Visibility.Visible;
            // When showArrowLabels is false, the labels keep their current visibility; they are
            // not hidden.
            if (showArrowLabels)
            {
                arrowLabel1.Visibility = Visibility.Visible;
                arrowLabel2.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Hides two specified arrows labels.
        /// </summary>
        /// <param name="arrowLabel1">The first arrow's label</param>
        /// <param name="arrowLabel2">The second arrow's label</param>
        public static void HideArrowsLabel(Label arrowLabel1, Label arrowLabel2)
        {
            arrowLabel1.Visibility = Visibility.Hidden;
            arrowLabel2.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Shows two specified arrows labels.
        /// </summary>
        /// <param name="arrowLabel1">The first arrow's label</param>
        /// <param name="arrowLabel2">The second arrow's label</param>
        public static void ShowArrowsLabel(Label arrowLabel1, Label arrowLabel2)
        {
            arrowLabel1.Visibility = Visibility.Visible;
            arrowLabel2.Visibility = Visibility.Visible;
        }
    }
}

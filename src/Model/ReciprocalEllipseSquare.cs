using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ProLEED.Model
{
  /// <summary>
  /// Square superlattice spot. Its domains are 90 degree rotations or mirrors, which swap or negate
  /// components instead of using sqrt(3) terms.
  /// </summary>
  public class ReciprocalEllipseSquare : ReciprocalEllipseBase
  {
    protected override Geometry DefiningGeometry =>
      new EllipseGeometry(new Point(0, 0), Width / 2, Height / 2);

    public ReciprocalEllipseSquare(Canvas canvas,
                                   int i,
                                   int j, 
                                   Vector b1, 
                                   Vector b2, 
                                   Domain selectedDomain,
                                   Color spotColor,
                                   double width,
                                   double height)
    {
      I = i;
      J = j;
      SelectedDomain = selectedDomain;

      Fill = new SolidColorBrush(spotColor);
      Width = width;
      Height = height;
      ToolTip =
        $"Superlattice spot {(I, J)}, domain: {SelectedDomain}";

      // Must run after I, J and SelectedDomain are assigned, because SetPosition reads them.
      SetPosition(canvas, b1, b2);
    }

    protected override void SetPosition(Canvas canvas, Vector b1, Vector b2)
    {
      switch (SelectedDomain)
      {
        case Domain.A:
          Canvas.SetLeft(this, canvas.Width / 2 + I * b1.X + J * b2.X);
          Canvas.SetTop(this, canvas.Height / 2 + J * b2.Y + I * b1.Y);
          break;
        case Domain.B:
          // Domain B maps (x, y) to (-y, x), a 90 degree rotation. Example: an offset of (10, 0)
          // is drawn at (0, 10) from the centre.
          Canvas.SetLeft(this, canvas.Width / 2 - I * b1.Y - J * b2.Y);
          Canvas.SetTop(this, canvas.Height / 2 + J * b2.X + I * b1.X);
          break;
        case Domain.C:
          // Domain C mirrors the x axis.
          Canvas.SetLeft(this, canvas.Width / 2 - I * b1.X - J * b2.X);
          Canvas.SetTop(this, canvas.Height / 2 + J * b2.Y + I * b1.Y);
          break;
        case Domain.D:
          // Domain D swaps x and y, which is a mirror across the diagonal.
          Canvas.SetLeft(this, canvas.Width / 2 + I * b1.Y + J * b2.Y);
          Canvas.SetTop(this, canvas.Height / 2 + J * b2.X + I * b1.X);
          break;
      }      
    }

    //https://www.iramis.cea.fr/Phocea/Ingenierie/Geotop/basis.php
    /*The a1 and a2 vectors of direct space with ¦a1¦ = ¦a2¦= a
     *can be calculated from 
     *the reciprocal lattice vectors for Domain A as:
     *
     * b1x = 2 * PI / a               b1y = 0
     * b2x = 0                        b2y = 2 * PI / a
     * 
     * a1x = a                        a1y = 0
     * a2x = 0                        a2y = a
     */

    /* with such a basis system the a2 and a1 vectors must be presented 
     * differently for each Domain */
    /* since no spatial rotation is possible, each domain has a 
     * correspondingly rotated basis system:
     * here: 
     * right 90 degree rotation -> mouse position has to be rotated */
    public override Vector UpdateB1Vector(Vector b2, Point mousePosition)
    {
      // mouseX = I * a2_x + J * a1_x + J * a2_x
      // mouseY = I * a2_y + J * a1_y
      // I * a2_y - mouseY = - J * (b1_y a1_x) / b2_y  +  J * (b1_y a2_x) / b2_y
      // I * a2_y +  J * (b1_y a2_x) / b2_y = + mouseY + J * b1_y a_1/b2_y
      // mouseY + J * b1_y a_1/b2_y = I * a + J

      double b1X, b1Y;

      /* if beams with J = 0 are selected the b2 vector plays no part ->
       * rotate gesture according to the domain and calculate backwards */
      if (this.J == 0)
      {
        b1X = mousePosition.X / this.I;
        b1Y = mousePosition.Y / this.I;
        switch (SelectedDomain)
        {
          case Domain.A:
            return new Vector(b1X, b1Y);
          case Domain.B:
            // Domain B returns (y, -x), the inverse of SetPosition's (x, y) -> (-y, x). Example:
            // pointer (0, 10) with I = 1 gives b1 = (10, 0).
            return new Vector(b1Y, -b1X);
          case Domain.C:
            return new Vector(-b1X, b1Y);
          case Domain.D:
            return new Vector(b1Y, b1X);
          default:
            return new Vector(b1X, b1Y);
        }
      }

      // General case: subtract the J*b2 part, then invert the domain map. Each domain applies the
      // same swap and negation pattern as its J == 0 case.
      switch (SelectedDomain)
      {
        case Domain.A:
          b1X = (mousePosition.X - this.J * b2.X) / this.I;
          b1Y = (mousePosition.Y - this.J * b2.Y) / this.I;
          break;
        case Domain.B:
          b1X = (mousePosition.Y - this.J * b2.X) / this.I;
          b1Y = (-mousePosition.X - this.J * b2.Y) / this.I;
          break;
        case Domain.C:
          b1X = (-mousePosition.X - this.J * b2.X) / this.I;
          b1Y = (mousePosition.Y - this.J * b2.Y) / this.I;
          break;
        case Domain.D:
          b1X = (mousePosition.Y - this.J * b2.X) / this.I;
          b1Y = (mousePosition.X - this.J * b2.Y) / this.I;
          break;
        default:
          b1X = 0;
          b1Y = 0;
          break;
      }
      return new Vector(b1X, b1Y);
    }

    public override Vector UpdateB2Vector(Vector b1, Point mousePosition)
    {
      // mouseY = I * a2_y + J (b2_y a1_x) / b1_y + J (b2_y a2_x) / b1_y
      // mouseX = I * a2_x + J a1_x + J a2_x
      // mouseY - I * a2_y - mouseX a2_x * (b2_y / b1_y) = J a1_x b2_y /b1_y
      // mouseY - I * a2_y - mouseX a2_x * b2_y / b1_y = J * a

      double b2X, b2Y;
      /* if beams with I = 0 are selected the b1 vector plays no part ->
       * rotate gesture according to the domain and calculate backwards */
      if (this.I == 0)
      {
        b2X = mousePosition.X / this.J;
        b2Y = mousePosition.Y / this.J;
        switch (SelectedDomain)
        {
          case Domain.A:
            return new Vector(b2X, b2Y);
          case Domain.B:
            return new Vector(b2Y, -b2X);
          case Domain.C:
            return new Vector(-b2X, b2Y);
          case Domain.D:
            return new Vector(b2Y, b2X);
          default:
            // Unlike UpdateB1Vector, whose default here returns the unrotated vector, an unknown
            // domain here yields a zero vector.
            return new Vector(0, 0);
        }
      }

      switch (SelectedDomain)
      {
        case Domain.A:
          b2X = (mousePosition.X - this.I * b1.X) / this.J;
          b2Y = (mousePosition.Y - this.I * b1.Y) / this.J;
          break;
        case Domain.B:
          b2X = (mousePosition.Y - this.I * b1.X) / this.J;
          b2Y = (-mousePosition.X - this.I * b1.Y) / this.J;
          break;
        case Domain.C:
          b2X = (-mousePosition.X - this.I * b1.X) / this.J;
          b2Y = (mousePosition.Y - this.I * b1.Y) / this.J;
          break;
        case Domain.D:
          b2X = (mousePosition.Y - this.I * b1.X) / this.J;
          b2Y = (mousePosition.X - this.I * b1.Y) / this.J;
          break;
        default:
          b2X = 0;
          b2Y = 0;
          break;
      }
      return new Vector(b2X, b2Y);
    }
  }
}

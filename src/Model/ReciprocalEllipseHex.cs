using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ProLEED.Model
{
  /// <summary>
  /// Hexagonal superlattice spot. SetPosition maps (I, J) through one of six domain transforms, and
  /// the Update methods invert that transform to rebuild b1 or b2 from the pointer.
  /// </summary>
  internal class ReciprocalEllipseHex : ReciprocalEllipseBase
  {
    /// <summary>
    /// The ellipse is centred on the element origin, so the Canvas.Left/Top set in SetPosition mark
    /// the spot centre, not its top-left corner.
    /// </summary>
    protected override Geometry DefiningGeometry =>
      new EllipseGeometry(new Point(0, 0), Width / 2, Height / 2);

    public ReciprocalEllipseHex(Canvas canvas, 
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

    /// <summary>
    /// Every domain starts from the Domain A offset I*b1 + J*b2 and adds it to the canvas centre. A
    /// Domain value not listed leaves the spot wherever Canvas last placed it.
    /// </summary>
    protected override void SetPosition(Canvas canvas, Vector b1, Vector b2)
    {
      switch (SelectedDomain)
      {
        case Domain.A:
          Canvas.SetLeft(this, canvas.Width / 2 + I * b1.X + J * b2.X);
          Canvas.SetTop(this, canvas.Height / 2 + J * b2.Y + I * b1.Y);
          break;
        case Domain.B:
          var vecB = new Vector(I * b1.X + J * b2.X, 
                                I * b1.Y + J * b2.Y);
          // Rotation by 120 degrees, with cos = -1/2 and sin = sqrt(3)/2. Example: a vector (1, 0)
          // lands at (-0.5, 0.866).
          var rotatedB = new Vector
          {
            X = -1 / 2.0 * vecB.X - Math.Sqrt(3) / 2.0 * vecB.Y,
            Y = +Math.Sqrt(3) / 2.0 * vecB.X - 1 / 2.0 * vecB.Y
          };
          Canvas.SetLeft(this, canvas.Width / 2 + rotatedB.X);
          Canvas.SetTop(this, canvas.Height / 2 + rotatedB.Y);
          break;
        case Domain.C:
          var vecC = new Vector(I * b1.X + J * b2.X,
                                I * b1.Y + J * b2.Y);
          // Rotation by -120 degrees, the inverse of Domain B. Example: (1, 0) lands at (-0.5,
          // -0.866).
          var rotatedC = new Vector
          {
            X = -1 / 2.0 * vecC.X + Math.Sqrt(3) / 2.0 * vecC.Y,
            Y = -Math.Sqrt(3) / 2.0 * vecC.X - 1 / 2.0 * vecC.Y
          };
          Canvas.SetLeft(this, canvas.Width / 2 + rotatedC.X);
          Canvas.SetTop(this, canvas.Height / 2 + rotatedC.Y);
          break;
        case Domain.D:
          var vecD = new Vector(I * b1.X + J * b2.X,
                                I * b1.Y + J * b2.Y);
          // This matrix has determinant -1, so it is a mirror, not a rotation. Example: (1, 0)
          // maps to (0.5, 0.866).
          var rotatedD = new Vector
          {
            X = 1 / 2.0 * vecD.X + Math.Sqrt(3) / 2.0 * vecD.Y,
            Y = Math.Sqrt(3) / 2.0 * vecD.X - 1 / 2.0 * vecD.Y
          };
          Canvas.SetLeft(this, canvas.Width / 2 + rotatedD.X);
          Canvas.SetTop(this, canvas.Height / 2 + rotatedD.Y);
          break;
        case Domain.E:
          var vecE = new Vector(I * b1.X + J * b2.X,
                                I * b1.Y + J * b2.Y);
          // First the Domain B rotation by 120 degrees.
          var aux = new Vector
          {
            X = -1 / 2.0 * vecE.X - Math.Sqrt(3) / 2.0 * vecE.Y,
            Y = +Math.Sqrt(3) / 2.0 * vecE.X - 1 / 2.0 * vecE.Y
          };
          // Then a mirror with determinant -1, so Domain E is a reflected copy of Domain B.
          var rotatedE = new Vector
          {
            X = +1 / 2.0 * aux.X - Math.Sqrt(3) / 2.0 * aux.Y,
            Y = -Math.Sqrt(3) / 2.0 * aux.X - 1 / 2.0 * aux.Y
          };
          Canvas.SetLeft(this, canvas.Width / 2 + rotatedE.X);
          Canvas.SetTop(this, canvas.Height / 2 + rotatedE.Y);
          break;
        case Domain.F:
          var vecF = new Vector(I * b1.X + J * b2.X,
                                I * b1.Y + J * b2.Y);
          // First the Domain C rotation by -120 degrees.
          var auxF = new Vector
          {
            X = -1 / 2.0 * vecF.X + Math.Sqrt(3) / 2.0 * vecF.Y,
            Y = -Math.Sqrt(3) / 2.0 * vecF.X - 1 / 2.0 * vecF.Y
          };
          // Then the x component is negated, which mirrors the result across the vertical axis.
          var rotatedF = new Vector
          {
            X = -auxF.X,
            Y = auxF.Y
          };
          Canvas.SetLeft(this, canvas.Width / 2 + rotatedF.X);
          Canvas.SetTop(this, canvas.Height / 2 + rotatedF.Y);
          break;
      }
    }

    //https://www.iramis.cea.fr/Phocea/Ingenierie/Geotop/basis3.php
    /*The a1 and a2 vectors of direct space with ¦a1¦ = ¦a2¦=a
     *can be calculated from the reciprocal lattice vectors for Domain A as:
     *
     * a1x = Sqrt(3) * a / (2 * b1x - b2x)  a1y = 0
     * a2x = - a1x/2                        a2y = a1y - (Sqrt(3)/2) * a
     *
     * b1x = 2/Sqrt(3)*a*I                  b1y = b2y = 0
     * b2x = 0                              b2y = (J + 0.5 * I) * a
     */
    /*with such a basis system the a1 and a2 vectors need to be calculated
     *differently for each domain (see PhaLEED - IsInPhaseSpace() function)*/
    public override Vector UpdateB1Vector(Vector b2, Point mousePosition)
    {
      // a1x = Sqrt(3) * a / (2 * b1x - b2x)
      // a1y = 0
      double b1X, b1Y;
      
      /* For beams with J = 0, no b2 contribution is present. 
       * Create a correct b1 vector by rotating mousePosition
       * before calculating the correct vector as defined above. */
      if (this.J == 0)
      {
        b1X = mousePosition.X / this.I;
        b1Y = mousePosition.Y / this.I;

        // Each case applies the inverse of that domain's SetPosition transform, so dragging moves
        // the spot back under the pointer. Domain B uses the -120 degree matrix to undo its +120,
        // and Domain C the reverse. The mirror domains D and F are their own inverses.
        switch (SelectedDomain)
        {
          case Domain.A:
            return new Vector(b1X, b1Y);
          case Domain.B:
            return new Vector(-1 / 2.0 * b1X + Math.Sqrt(3) / 2.0 * b1Y,
                              -Math.Sqrt(3) / 2.0 * b1X - 1 / 2.0 * b1Y);
          case Domain.C:
            return new Vector(-1 / 2.0 * b1X - Math.Sqrt(3) / 2.0 * b1Y,
                              Math.Sqrt(3) / 2.0 * b1X - 1 / 2.0 * b1Y);
          case Domain.D:
            return new Vector(1 / 2.0 * b1X + Math.Sqrt(3) / 2.0 * b1Y,
                              Math.Sqrt(3) / 2.0 * b1X - 1 / 2.0 * b1Y);
          case Domain.E:
            // Domain E undoes its two steps in reverse order: first the mirror, then the -120
            // degree rotation.
            var aux = new Vector(+1 / 2.0 * b1X - Math.Sqrt(3) / 2.0 * b1Y,
                                 -Math.Sqrt(3) / 2.0 * b1X - 1 / 2.0 * b1Y);
            return new Vector
            {
              X = -1 / 2.0 * aux.X + Math.Sqrt(3) / 2.0 * aux.Y,
              Y = -Math.Sqrt(3) / 2.0 * aux.X - 1 / 2.0 * aux.Y
            };
          case Domain.F:
            return new Vector(1 / 2.0 * b1X - Math.Sqrt(3) / 2.0 * b1Y,
                              -Math.Sqrt(3) / 2.0 * b1X - 1 / 2.0 * b1Y);
          default:
            return new Vector(b1X, b1Y);
        }
      }

      // General case: b1 = (R^-1 * pointer - J*b2) / I, where R is the domain transform. The J*b2
      // term is subtracted after un-rotating, because b2 is kept in the Domain A frame.
      switch (SelectedDomain)
      {
        case Domain.A:
          b1X = (mousePosition.X - this.J * b2.X) / this.I;
          b1Y = (mousePosition.Y - this.J * b2.Y) / this.I;
          break;
        case Domain.B:
          b1X = (-1 / 2.0 * mousePosition.X +
               Math.Sqrt(3) / 2.0 * mousePosition.Y - this.J * b2.X) / this.I;
          b1Y = (-Math.Sqrt(3) / 2.0 * mousePosition.X -
               1 / 2.0 * mousePosition.Y - this.J * b2.Y) / this.I;
          break;
        case Domain.C:
          b1X = (-1 / 2.0 * mousePosition.X -
               Math.Sqrt(3) / 2.0 * mousePosition.Y - this.J * b2.X) / this.I;
          b1Y = (Math.Sqrt(3) / 2.0 * mousePosition.X -
               1 / 2.0 * mousePosition.Y - this.J * b2.Y) / this.I;
          break;
        case Domain.D:
          b1X = (1 / 2.0 * mousePosition.X +
               Math.Sqrt(3) / 2.0 * mousePosition.Y - this.J * b2.X) / this.I;
          b1Y = (Math.Sqrt(3) / 2.0 * mousePosition.X -
               1 / 2.0 * mousePosition.Y - this.J * b2.Y) / this.I;
          break;
        case Domain.E:
          // Domain E needs both inverse steps, so the mirrored pointer is computed first and then
          // un-rotated.
          var auxImageB1 = new Vector(
              +1 / 2.0 * mousePosition.X - Math.Sqrt(3) / 2.0 * mousePosition.Y,
              -Math.Sqrt(3) / 2.0 * mousePosition.X - 1 / 2.0 * mousePosition.Y);
          b1X = (-1 / 2.0 * auxImageB1.X + Math.Sqrt(3) / 2.0 * auxImageB1.Y -
               this.J * b2.X) / this.I;
          b1Y = (-Math.Sqrt(3) / 2.0 * auxImageB1.X - 1 / 2.0 * auxImageB1.Y -
               this.J * b2.Y) / this.I;
          break;
        case Domain.F:
          b1X = (1 / 2.0 * mousePosition.X -
               Math.Sqrt(3) / 2.0 * mousePosition.Y - this.J * b2.X) / this.I;
          b1Y = (-Math.Sqrt(3) / 2.0 * mousePosition.X -
               1 / 2.0 * mousePosition.Y - this.J * b2.Y) / this.I;
          break;
        default:
          // Unknown domains yield a zero vector.
          b1X = 0;
          b1Y = 0;
          break;
      }
      return new Vector(b1X, b1Y);
    }

    /*The a1 and a2 vectors of direct space with ¦a1¦ = ¦a2¦=a
     *can be calculated from the reciprocal lattice vectors for Domain A as:
     *
     * a1x = Sqrt(3) * a / (2 * b1x - b2x)  a1y = 0
     * a2x = - a1x/2                        a2y = a1y - (Sqrt(3)/2) * a
     *
     * b1x = 2/Sqrt(3)*a*I                  b1y = b2y = 0
     * b2x = 0                              b2y = (J + 0.5 * I) * a
     */
    /*with such a basis system the a1 and a2 vectors need to be calculated 
     *differently for each domain (see PhaLEED - IsInPhaseSpace() function)*/
    public override Vector UpdateB2Vector(Vector b1, Point mousePosition)
    {
      // b1y + 2/sqrt(3) * b2y = mouseY + 2/sqrt(3) * mouseX
      // b1y + 2/sqrt(3) * b2y = I * a + 2/sqrt(3) * J * a
      // b2y = a * (I + 2/sqrt(3) * J - b1y) / (2/sqrt(3))
      // b2y = 2/sqrt(3) a * (mouseX/a + mouseY / 2a - b1y)
      // b2y = 2/sqrt(3) * mouseX + mouseY - 2/sqrt(3) * a * b1y

      // b2x = b1x 1/2 - mouseY Sqrt(3)/2 + mouseX Sqrt(3)/2
      // b2x = (2 * mouseX - 4 / Sqrt(3) * mouseY + 2/sqrt(3) * a * b1y) / Sqrt(3) * 3

      double b2X, b2Y;

      /* For integral beams (I = 0), no b1 contribution is present. 
       * Create a correct b2 vector by rotating mousePosition
       * before calculating the correct vector as defined above. */
      if (this.I == 0)
      {
        b2X = mousePosition.X / this.J;
        b2Y = mousePosition.Y / this.J;
        switch (SelectedDomain)
        {
          case Domain.A:
            return new Vector(b2X, b2Y);
          case Domain.B:
            return new Vector(-1 / 2.0 * b2X + Math.Sqrt(3) / 2.0 * b2Y,
                              -Math.Sqrt(3) / 2.0 * b2X - 1 / 2.0 * b2Y);
          case Domain.C:
            return new Vector(-1 / 2.0 * b2X - Math.Sqrt(3) / 2.0 * b2Y,
                              Math.Sqrt(3) / 2.0 * b2X - 1 / 2.0 * b2Y);
          case Domain.D:
            return new Vector(1 / 2.0 * b2X + Math.Sqrt(3) / 2.0 * b2Y,
                              Math.Sqrt(3) / 2.0 * b2X - 1 / 2.0 * b2Y);
          case Domain.E:
            var aux = new Vector(+1 / 2.0 * b2X - Math.Sqrt(3) / 2.0 * b2Y,
                                 -Math.Sqrt(3) / 2.0 * b2X - 1 / 2.0 * b2Y);
            return new Vector
            {
              X = -1 / 2.0 * aux.X + Math.Sqrt(3) / 2.0 * aux.Y,
              Y = -Math.Sqrt(3) / 2.0 * aux.X - 1 / 2.0 * aux.Y
            };
          case Domain.F:
            return new Vector(1 / 2.0 * b2X - Math.Sqrt(3) / 2.0 * b2Y,
                              -Math.Sqrt(3) / 2.0 * b2X - 1 / 2.0 * b2Y);
          default:
            // Unlike UpdateB1Vector, whose default here returns the unrotated vector, an unknown
            // domain here yields a zero vector.
            return new Vector(0, 0);
        }
      }

      // General case: b2 = (R^-1 * pointer - I*b1) / J, with R inverted as in UpdateB1Vector.
      switch (SelectedDomain)
      {
        case Domain.A:
          b2X = (mousePosition.X - this.I * b1.X) / this.J;
          b2Y = (mousePosition.Y - this.I * b1.Y) / this.J;
          break;
        case Domain.B:
          b2X = (-1 / 2.0 * mousePosition.X + 
               Math.Sqrt(3) / 2.0 * mousePosition.Y - 
               this.I*b1.X) / this.J;
          b2Y = (-Math.Sqrt(3) / 2.0 * mousePosition.X - 
               1 / 2.0 * mousePosition.Y -
               this.I * b1.Y) / this.J;
          break;
        case Domain.C:
          b2X = (-1 / 2.0 * mousePosition.X -
               Math.Sqrt(3) / 2.0 * mousePosition.Y - 
               this.I * b1.X) / this.J;
          b2Y = (Math.Sqrt(3) / 2.0 * mousePosition.X - 
               1 / 2.0 * mousePosition.Y -
               this.I * b1.Y) / this.J;
          break;
        case Domain.D:
          b2X = (1 / 2.0 * mousePosition.X + 
               Math.Sqrt(3) / 2.0 * mousePosition.Y -
               this.I * b1.X) / this.J;
          b2Y = (Math.Sqrt(3) / 2.0 * mousePosition.X - 
               1 / 2.0 * mousePosition.Y -
               this.I * b1.Y) / this.J;
          break;
        case Domain.E:
          // Same two-step inverse for Domain E as in UpdateB1Vector.
          var auxImageB2 = new Vector(
            +1 / 2.0 * mousePosition.X - Math.Sqrt(3) / 2.0 * mousePosition.Y,
            -Math.Sqrt(3) / 2.0 * mousePosition.X - 1 / 2.0 * mousePosition.Y);
          b2X = (-1 / 2.0 * auxImageB2.X + Math.Sqrt(3) / 2.0 * auxImageB2.Y -
               this.I * b1.X) / this.J;
          b2Y = (-Math.Sqrt(3) / 2.0 * auxImageB2.X - 1 / 2.0 * auxImageB2.Y -
               this.I * b1.Y) / this.J;
          break;
        case Domain.F:
          b2X = (1 / 2.0 * mousePosition.X -
               Math.Sqrt(3) / 2.0 * mousePosition.Y - 
               this.I * b1.X) / this.J;
          b2Y = (-Math.Sqrt(3) / 2.0 * mousePosition.X - 
               1 / 2.0 * mousePosition.Y -
               this.I * b1.Y) / this.J;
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

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ProLEED.Model
{
  /// <summary>
  /// Substrate spot. It is always placed in the Domain A frame: SelectedDomain is stored but never
  /// used for placement.
  /// </summary>
  internal class ReciprocalSubstrate : Shape
  {
    public int I { get; set; }

    public int J { get; set; }

    public Domain SelectedDomain { get; set; }

    protected override Geometry DefiningGeometry => 
      new EllipseGeometry(new Point(0, 0), Width / 2, Height / 2);

    public ReciprocalSubstrate(Canvas canvas, int i, int j,
                               Vector b1s, Vector b2s, 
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
      ToolTip = $"Substrate spot {(I, J)}";

      // Left and Top are the spot centre, because the geometry is centred on the origin.
      Canvas.SetLeft(this, canvas.Width / 2 + I * b1s.X + J * b2s.X);
      Canvas.SetTop(this, canvas.Height / 2 + J * b2s.Y + I * b1s.Y);
    }

    /// <summary>
    /// The square substrate b1s is kept horizontal, so the pointer's y component is ignored.
    /// </summary>
    public Vector UpdateSquareB1sVector(Vector b2s, Point mousePosition)
    {
      if (J == 0)
      {
        return new Vector(mousePosition.X / this.I, 0);
      }
      else
        return new Vector((mousePosition.X - this.J * b2s.X) / this.I, 0);
    }
    
    /// <summary>
    /// The square substrate b2s is kept vertical, so only the pointer's y component is used.
    /// </summary>
    public Vector UpdateSquareB2sVector(Vector b1s, Point mousePosition)
    {
      if (this.I == 0)
      {
        var b2sY = mousePosition.Y / this.J;
        return new Vector(0, b2sY);
      }
      else
      {
        var b2sY = (mousePosition.Y - this.I * b1s.Y) / this.J;
        return new Vector(0, b2sY);
      }
    }

    public Vector UpdateHexagonalB2sVectorX(Point mousePosition)
    {
      // The horizontal pointer position is scaled by 2/sqrt(3) per index step and returned as a
      // vertical vector. Example: pointer x = sqrt(3) with I = 1 gives (0, 2).
      var b2sY = 2 / Math.Sqrt(3) * mousePosition.X / this.I;
      return new Vector(0, b2sY);
    }

    /// <summary>
    /// Inverts b2y = (J + 0.5*I) * a from the comment below. Example: I = 2 and J = 1 give a
    /// divisor of 2. A divisor of 0, such as I = -2 with J = 1, yields Infinity or NaN.
    /// </summary>
    public Vector UpdateHexagonalB2sVectorY(Point mousePosition) =>
      new Vector(0, mousePosition.Y / (this.J + 0.5 * this.I));

    // https://www.iramis.cea.fr/Phocea/Ingenierie/Geotop/basis3.php
    /*The a1 and a2 vectors of direct space with ¦a1¦ = ¦a2¦=a
     *can be calculated from the reciprocal lattice vectors for Domain A as:
     *
     * a1x = Sqrt(3) * a / (2 * b1x - b2x)  a1y = 0
     * a2x = - a1x/2                        a2y = a1y - (Sqrt(3)/2) * a
     *
     * b1x = 2/Sqrt(3)*a*I                  b1y = b2y = 0
     * b2x = 0                              b2y = (J + 0.5 * I) * a
     */
    /*with such a basis system the a2 and a1 vectors must be of different 
     * magnitude and presented differently for each Domain 
     * (see PhaLEED - IsInPhaseSpace() function)*/
    public Vector UpdateB1sVector(Vector b2s, Point mousePosition)
    {
      // mousePosition.X = b1s.X + J b2s.X
      // mousePosition.Y = b2s.Y + J b2s.Y

      if (J == 0)
        return new Vector(mousePosition.X / this.I, mousePosition.Y / this.I);
      else
        return new Vector((mousePosition.X - this.J * b2s.X) / this.I,
                          (mousePosition.Y - this.J * b2s.Y) / this.I);
    }

    /// <summary>
    /// Solves pointer = I*b1s + J*b2s for b2s, the counterpart of UpdateB1sVector with no domain
    /// transform.
    /// </summary>
    public Vector UpdateB2sVector(Vector b1s, Point mousePosition)
    {
      if (I == 0)
        return new Vector(mousePosition.X / this.J, mousePosition.Y / this.J);
      else
        return new Vector((mousePosition.X - this.I * b1s.X) / this.J, 
                          (mousePosition.Y - this.I * b1s.Y) / this.J);
    }
  }
}

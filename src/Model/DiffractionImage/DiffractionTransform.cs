/*
 * Builds the affine matrix that places the diffraction image, combining rotation by an angle in
 * degrees, per-axis scaling, optional mirroring and a translation.
 */
using System;
using System.Windows.Media;

namespace ProLEED.Model.DiffractionImage
{
  static class DiffractionTransform
  {
    public static Matrix Matrix(double angle, double scaleX, double scaleY, double offX, double offY, bool flipHorizontally, bool flipVertically)
    {
      double angleToRad = angle * Math.PI / 180;
      if (!flipHorizontally && !flipVertically)
      {
        // WPF maps (x, y) to (x·M11 + y·M21 + OffsetX, x·M12 + y·M22 + OffsetY). With angle 0 and
        // both scales 1 this gives M22 = -1, so y is inverted even without flips.
        return new Matrix(
          scaleX * Math.Cos(angleToRad), scaleX * Math.Sin(angleToRad),
          scaleY * Math.Sin(angleToRad), -scaleY * Math.Cos(angleToRad),
          offX, offY);
      }
      else if (flipHorizontally && !flipVertically)
      {
        // A horizontal flip negates the first row, mirroring where the x axis lands; a vertical
        // flip negates the second row.
        return new Matrix(
          -scaleX * Math.Cos(angleToRad), -scaleX * Math.Sin(angleToRad),
          scaleY * Math.Sin(angleToRad), -scaleY * Math.Cos(angleToRad),
          offX, offY);
      }
      else if (!flipHorizontally && flipVertically)
      {
        return new Matrix(
          scaleX * Math.Cos(angleToRad), scaleX * Math.Sin(angleToRad),
          -scaleY * Math.Sin(angleToRad), scaleY * Math.Cos(angleToRad),
          offX, offY);
      }
      else
      {
        return new Matrix(
          -scaleX * Math.Cos(angleToRad), -scaleX * Math.Sin(angleToRad),
          -scaleY * Math.Sin(angleToRad), scaleY * Math.Cos(angleToRad),
          offX, offY);
      }
    }
  }
}

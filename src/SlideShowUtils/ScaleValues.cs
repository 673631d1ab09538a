/*
 * Computes the scale factors that map a design-size frame onto its parent. StretchToFrame scales
 * each axis on its own. FitToFrame uses one factor for both axes. Any other mode keeps 1.0.
 */
using System.Windows;

namespace SlideShowUtils {
public struct ScaleValues {
  public double ScaleX;
  public double ScaleY;

  public static ScaleValues Calc(
      Size DesignSize, Size ParentSize, FrameFillMode FrameFillMode) {
    ScaleValues RetV = new ScaleValues();
    RetV.ScaleX = 1.0;
    RetV.ScaleY = 1.0;
    switch (FrameFillMode) {
      case FrameFillMode.StretchToFrame: {
        RetV.ScaleX = ParentSize.Width / DesignSize.Width;
        RetV.ScaleY = ParentSize.Height / DesignSize.Height;
        break;
      }
      // Example: design 800x600 in a 1600x900 parent gives a width factor of 2. 600 x 2 = 1200 is
      // taller than 900, so both factors become 900/600 = 1.5.
      case FrameFillMode.FitToFrame: {
        RetV.ScaleX = ParentSize.Width / DesignSize.Width;
        RetV.ScaleY = RetV.ScaleX;
        if (DesignSize.Height * RetV.ScaleY > ParentSize.Height) {
          RetV.ScaleY = ParentSize.Height / DesignSize.Height;
          RetV.ScaleX = RetV.ScaleY;
        }
        break;
      }
    }
    return RetV;
  }
}
}

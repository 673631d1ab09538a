/*
 * Turns motion-effect settings into one concrete MotionEffectItem. Either each position component
 * is drawn at random from RandomRange, or one entry is picked at random from a MotionEffectList.
 * Both rely on Utils.RandomFromRange.
 */
using BraraVel;
using System;
using System.Collections.Generic;
using System.Linq;
using SlideShowProject;
using System.Windows;

namespace SlideShowUtils {
public static class SlideShowUtils {

  public static MotionEffectItem CreateMotionItemFromRandomRange(
      MotionEffectRandomRange RandomRange) {
    // Each of the eight components is drawn on its own between its from and to bounds. Duration is
    // left at zero and DurationType is Default, so the caller decides the real length.
    MotionEffectItem RetV = new MotionEffectItem {
      StartingPosition = new MotionEffectPosition(
        Utils.RandomFromRange(
          RandomRange.StartingFromPosition.Zoom, RandomRange.StartingToPosition.Zoom),
        Utils.RandomFromRange(
          RandomRange.StartingFromPosition.PanHorz, RandomRange.StartingToPosition.PanHorz),
        Utils.RandomFromRange(
          RandomRange.StartingFromPosition.PanVert, RandomRange.StartingToPosition.PanVert),
        Utils.RandomFromRange(
          RandomRange.StartingFromPosition.RotateAngle,
          RandomRange.StartingToPosition.RotateAngle)
      ),
      EndingPosition = new MotionEffectPosition(
        Utils.RandomFromRange(
          RandomRange.EndingFromPosition.Zoom, RandomRange.EndingToPosition.Zoom),
        Utils.RandomFromRange(
          RandomRange.EndingFromPosition.PanHorz, RandomRange.EndingToPosition.PanHorz),
        Utils.RandomFromRange(
          RandomRange.EndingFromPosition.PanVert, RandomRange.EndingToPosition.PanVert),
        Utils.RandomFromRange(
          RandomRange.EndingFromPosition.RotateAngle, RandomRange.EndingToPosition.RotateAngle)
      ),
      DurationType = MotionEffectDurationType.Default
    };
    return RetV;
  }

  public static MotionEffectItem GetRandomMotionItemFromList(
      MotionEffectList List) {
    // A random value in 0..Count-1 is rounded to an index; for three items that is 0, 1 or 2.
    int Index =
      (int)Math.Round(Utils.RandomFromRange(0.0, List.Count-1));
    // For an empty list the range is 0..-1, and whatever index results cannot be below Count 0, so
    // the default item is returned.
    if (Index >= 0 && Index < List.Count)
      return List[Index];
    else 
      return new MotionEffectItem();
  }
}
} // namespace SlideShowUtils 

/*
 * Holds the settings for a picture's motion effect: a type selector, one custom start/end item, a
 * list of items, and a random range that bounds the start and end positions. Init resets
 * everything to type None, an all-zero custom item, an empty list and the default range. The
 * four-argument constructor runs Init and then switches to Custom. SlideShowUtils turns
 * RandomRange into a concrete item and picks entries from EffectList.
 */
using System;
using System.Collections.Generic;

namespace SlideShowProject {

public struct MotionEffectItem {
  public MotionEffectPosition StartingPosition;
  public MotionEffectPosition EndingPosition;
  public TimeSpan Duration;
  public MotionEffectDurationType DurationType;

  public MotionEffectItem(
      MotionEffectPosition AStartingPosition,
      MotionEffectPosition AEndingPosition,
      TimeSpan ADuration,
      MotionEffectDurationType ADurationType) {
    StartingPosition = AStartingPosition;
    EndingPosition = AEndingPosition;
    Duration = ADuration;
    DurationType = ADurationType;
  }
}

public struct MotionEffectRandomRange {
  public MotionEffectPosition StartingFromPosition;
  public MotionEffectPosition StartingToPosition;
  public MotionEffectPosition EndingFromPosition;
  public MotionEffectPosition EndingToPosition;

  public MotionEffectRandomRange(
      MotionEffectPosition AStartingFromPosition,
      MotionEffectPosition AStartingToPosition,
      MotionEffectPosition AEndingFromPosition,
      MotionEffectPosition AEndingToPosition) {
    StartingFromPosition = AStartingFromPosition;
    StartingToPosition = AStartingToPosition;
    EndingFromPosition = AEndingFromPosition;
    EndingToPosition = AEndingToPosition;
  }
}

public class MotionEffectList : List<MotionEffectItem> {
}

public class MotionEffectProperties {
  static public readonly TimeSpan DefaultDuration = TimeSpan.FromSeconds(3);
  /// <summary>
  /// MotionEffectPosition takes Zoom, PanHorz, PanVert and RotateAngle in that order, so the
  /// default range is zoom 1.5 to 2.3, horizontal pan -0.15 to 0.15, vertical pan -0.1 to 0.1, and
  /// no rotation.
  /// </summary>
  static public readonly MotionEffectPosition DefaultRangeFromPosition =
    new MotionEffectPosition(1.5, -0.15, -0.1, 0);
  static public readonly MotionEffectPosition DefaultRangeToPosition =
    new MotionEffectPosition(2.3, 0.15, 0.1, 0);

  public MotionEffectType EffectType;
  public MotionEffectItem CustomItem;
  public MotionEffectList EffectList;
  public MotionEffectRandomRange RandomRange;

  public MotionEffectProperties() {
    Init();
  }

  public MotionEffectProperties(
      MotionEffectPosition AStartingPosition,
      MotionEffectPosition AEndingPosition,
      TimeSpan ADuration,
      MotionEffectDurationType ADurationType) {
    // Init must run first: calling it after these assignments would put EffectType back to None
    // and wipe CustomItem.
    Init();
    EffectType = MotionEffectType.Custom;
    CustomItem = new MotionEffectItem(
      AStartingPosition, AEndingPosition, ADuration, ADurationType);
  }

  public void Init() {
    EffectType = MotionEffectType.None;
    // The default struct has zeroed positions, a zero Duration and the zero value of the duration
    // type.
    CustomItem = new MotionEffectItem();
    EffectList = new MotionEffectList();
    // The same default bounds are used for the starting and the ending position, so both ends of
    // the motion are drawn from the same window.
    RandomRange = new MotionEffectRandomRange(
      DefaultRangeFromPosition, DefaultRangeToPosition,
      DefaultRangeFromPosition, DefaultRangeToPosition);
  }
}

} // namespace SlideShowProject

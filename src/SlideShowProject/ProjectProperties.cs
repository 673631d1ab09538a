/*
 * Holds project-wide presentation settings: the toolbar's visibility, placement and commands, the
 * thumbnail panel, repeat, shuffle, captions and common slide settings. Each class builds its
 * sub-objects in its constructor and then calls Init. Init puts every value back to its Default
 * constant and resets the existing sub-objects in place.
 */
using System.Windows;

namespace SlideShowProject {
public class ProjectProperties {
    public const bool DefaultShowToolbar = true;
    public const HorizontalAlignment DefaultToolbarHorzAlignment = HorizontalAlignment.Right;
    public const VerticalAlignment DefaultToolbarVertAlignment = VerticalAlignment.Top;
    /// <summary>
    /// This is a bit combination, so FullScreenCommandsHelper.HasFlag can test each command
    /// separately.
    /// </summary>
    public const FullScreenCommands DefaultToolbarCommands =
      FullScreenCommands.fcNext | FullScreenCommands.fcPrev | FullScreenCommands.fcPause;
    public const bool DefaultAutoRepeat = true;
    public const bool DefaultAutoShuffle = true;
    public const bool DefaultShowCaptions = true;

    public ProjectProperties() {
      // The sub-objects must exist before Init runs, because Init calls their own Init and would
      // throw NullReferenceException on a null reference.
      ThumbPanelProperties = new ThumbPanelProperties();
      CommonSlideProperties = new CommonSlideProperties();
      Init();
    }

    /// <summary>
    /// Init keeps the current sub-object instances and resets them in place, so references held
    /// elsewhere stay valid.
    /// </summary>
    public void Init() {
      ShowToolbar = DefaultShowToolbar;
      ToolbarHorzAlignment = DefaultToolbarHorzAlignment;
      ToolbarVertAlignment = DefaultToolbarVertAlignment;
      ToolbarCommands = DefaultToolbarCommands;
      ThumbPanelProperties.Init();
      AutoRepeat = DefaultAutoRepeat;
      AutoShuffle = DefaultAutoShuffle;
      ShowCaptions = DefaultShowCaptions;
      CommonSlideProperties.Init();
    }

    public bool ShowToolbar { get; set; }
    public HorizontalAlignment ToolbarHorzAlignment { get; set; }
    public VerticalAlignment ToolbarVertAlignment { get; set; }
    public FullScreenCommands ToolbarCommands { get; set; }
    public ThumbPanelProperties ThumbPanelProperties { get; set; }
    public bool AutoRepeat { get; set; }
    public bool AutoShuffle { get; set; }
    public bool ShowCaptions { get; set; }
    public CommonSlideProperties CommonSlideProperties { get; set; }
}

public class CommonSlideProperties {
  public CommonSlideProperties() {
    // As in ProjectProperties, the child is created before Init, which only forwards the reset to
    // it.
    BackgroundProperties = new BackgroundProperties();
    Init();
  }

  public void Init() {
    BackgroundProperties.Init();
  }

  public BackgroundProperties BackgroundProperties { get; set; }
}
} // namespace SlideShowProject

/*
 * Holds the visibility flags for the thumbnail and navigation panels. Init, also called from
 * ProjectProperties.Init, shows thumbnails and hides navigation.
 */
namespace SlideShowProject {
  public class ThumbPanelProperties {
    public const bool DefaultShowThumbPanel = true;
    public const bool DefaultShowNavPanel = false;

    public ThumbPanelProperties() {
      Init();
    }

    public void Init() {
      ShowThumbPanel = DefaultShowThumbPanel;
      ShowNavPanel = DefaultShowNavPanel;
    }

    public bool ShowThumbPanel { get; set; }
    public bool ShowNavPanel { get; set; }
  }
}

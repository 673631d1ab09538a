/*
 * Builds and styles WPF elements for slides. A caption is a Grid holding a Border that wraps a
 * TextBlock, styled from CaptionProperties. The slide border takes margin, padding, border and
 * background from the adornment settings. Captions and slides share CreateDropShadowEffect to get
 * an optional shadow.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace SlideShowUtils {
public static class SlideHelper {
  /// <summary>
  /// SetupSlideAdornments compares against this to decide whether padding needs a painted
  /// background.
  /// </summary>
  static readonly Thickness NullPadding = new Thickness(0);

  public static FrameworkElement CreateCaptionContent(String Caption, 
      SlideShowProject.CaptionProperties CaptionProperties, int ScreenPixelsPerInch) {
    // An empty caption gives no element, so callers must be ready for null.
    if (Caption == "")
      return null;
    Grid CaptionPanel = new Grid();
    Border CaptionBorder = new Border();
    TextBlock CaptionTextElement = new TextBlock();
    CaptionPanel.Children.Add(CaptionBorder);
    CaptionBorder.Child = CaptionTextElement;
    CaptionTextElement.Text = Caption;

    // This method is public apart from creation, so existing caption elements can be restyled in
    // place.
    SetupCaptionElements(CaptionProperties, ScreenPixelsPerInch, 
      CaptionPanel, CaptionBorder, CaptionTextElement);

    return CaptionPanel;
  }

  public static void SetupCaptionElements(SlideShowProject.CaptionProperties CaptionProperties,
      int ScreenPixelsPerInch,
      Grid CaptionPanel, Border CaptionBorder, TextBlock CaptionTextElement) {

      CaptionPanel.HorizontalAlignment = CaptionProperties.HorzAlignment; 
      CaptionPanel.VerticalAlignment = CaptionProperties.VertAlignment;
      CaptionPanel.Margin = CaptionProperties.Margin;

      CaptionTextElement.FontFamily = new System.Windows.Media.FontFamily(
        CaptionProperties.TextProperties.FontName);
      // The font size is scaled by the DPI ratio to 96; at 144 DPI, 12 becomes 12 x 1.5 = 18.
      CaptionTextElement.FontSize =
        CaptionProperties.TextProperties.FontSize
        *(ScreenPixelsPerInch / 96.0);
      CaptionTextElement.FontWeight = CaptionProperties.TextProperties.FontWeight;
      CaptionTextElement.FontStyle = CaptionProperties.TextProperties.FontStyle;
      CaptionTextElement.Foreground = 
        new SolidColorBrush(CaptionProperties.TextProperties.ForeColor);
      CaptionTextElement.TextAlignment = CaptionProperties.TextAlignment;
      CaptionTextElement.TextWrapping = CaptionProperties.TextWrapping;
      // The gap between the text and its border is fixed at 8 on every side and does not come from
      // CaptionProperties.
      CaptionTextElement.Margin = new Thickness(8);
      CaptionTextElement.Effect = CreateDropShadowEffect(CaptionProperties.ShadowProperties);

      SetupCaptionBorder(CaptionProperties.ShapeProperties, CaptionBorder);
    }

  public static void SetupCaptionBorder(
      SlideShowProject.ShapeProperties ShapeProperties, Border CaptionBorder) {
    // When no shape is drawn, only the background and thickness are cleared; BorderBrush and
    // CornerRadius keep their earlier values but cannot show at zero thickness.
    if (ShapeProperties.DrawShape) {
      CaptionBorder.Background = ShapeProperties.FillBrush;
      CaptionBorder.BorderBrush = ShapeProperties.LineBrush;
      CaptionBorder.BorderThickness = new Thickness(ShapeProperties.LineThickness);
      CaptionBorder.CornerRadius = new CornerRadius(ShapeProperties.CornerRadius);
    } else {
      CaptionBorder.Background = null;
      CaptionBorder.BorderThickness = new Thickness(0);
    }
  }

  public static void SetupSlideAdornments(
      SlideShowProject.PictureAdornmentProperties Properties, Border SlideBorder) {
    SlideBorder.Margin = Properties.Margin;
    SlideBorder.Padding = Properties.Padding;
    SlideBorder.BorderThickness = Properties.BorderThickness;
    SlideBorder.BorderBrush = Properties.BorderBrush;
    // Thickness equality compares all four sides, so the padding brush is painted whenever any
    // side has padding.
    SlideBorder.Background = 
      Properties.Padding == NullPadding ? null : Properties.PaddingBrush;
    SlideBorder.Effect = CreateDropShadowEffect(Properties.ShadowProperties);
  }

  /// <summary>
  /// Opacity comes from the colour's alpha: A = 128 gives 128/255, about 0.5. Returning null when
  /// DropShadow is off clears any effect already set on the element it is assigned to.
  /// </summary>
  public static Effect CreateDropShadowEffect(SlideShowProject.ShadowProperties Properties) {
    if (Properties.DropShadow) {
      return new DropShadowEffect{ShadowDepth = Properties.Depth,
        Direction = Properties.Direction,
        BlurRadius = Properties.BlurRadius, Color = Properties.Color,
        Opacity = Properties.Color.A/255.0};
    } else {
      return null;
    }
  }
}
}

/*
 * Settings objects that describe how a slide looks: background fill, picture border, padding and
 * shadow, caption text, caption box and placement, plus a value type for a motion pose. Each class
 * fills its properties from its own Default constants in Init, which its constructor calls, so a
 * new object is always populated and Init can restore the defaults later. Assign copies values
 * field by field, and brushes are copied as references, so two objects can share one brush. Nested
 * settings are copied into the existing child or replaced outright, depending on the class.
 */
using System.Windows;
using System.Windows.Media;

namespace SlideShowProject
{
    //  Base for all properties structures //

    public abstract class BaseProperties
    {
        /// <summary>
        /// Restores defaults; each subclass constructor calls it, so a new object starts out
        /// initialized.
        /// </summary>
        public abstract void Init();
    }

    public class BackgroundProperties : BaseProperties
    {
        public static readonly Color DefaultFillColor = Colors.Black;
        public static readonly Brush DefaultFillBrush = new SolidColorBrush(DefaultFillColor);
        public const PictureViewMode DefaultPictureViewMode = PictureViewMode.Stretch;
        public static readonly Color DefaultGradientBeginColor = Colors.Black;
        public static readonly Color DefaultGradientEndColor = Colors.Blue;
        public static readonly double DefaultGradientAngle = 0;

        public BackgroundProperties()
        {
            Init();
        }

        public override void Init()
        {
            // A new or reset background has no brush; the viewer assigns that null to a
            // Background, which draws nothing.
            FillBrush = null;
        }

        public Brush FillBrush { get; set; }
    }

    public class ShadowProperties : BaseProperties
    {
        public static readonly Color DefaultColor = Colors.Black;
        public const bool DefaultDropShadow = false;
        public const double DefaultDepth = 3;
        public const double DefaultDirection = 315;
        public const double DefaultBlurRadius = 5;

        public ShadowProperties()
        {
            Init();
        }

        /// <summary>
        /// All five values are set even though DropShadow starts false, so each property always
        /// holds a defined value.
        /// </summary>
        public override void Init()
        {
            DropShadow = DefaultDropShadow;
            Depth = DefaultDepth;
            Direction = ShadowProperties.DefaultDirection;
            Color = DefaultColor;
            BlurRadius = DefaultBlurRadius;
        }

        /// <summary>
        /// All five values are copied; Color is a struct, so this copy is independent of Source.
        /// </summary>
        public void Assign(ShadowProperties Source)
        {
            DropShadow = Source.DropShadow;
            Depth = Source.Depth;
            Direction = Source.Direction;
            Color = Source.Color;
            BlurRadius = Source.BlurRadius;
        }

        public bool DropShadow { get; set; }

        public double Depth { get; set; }

        public double Direction { get; set; }

        public Color Color { get; set; }

        public double BlurRadius { get; set; }
    }

    public class PictureAdornmentProperties : BaseProperties
    {
        public static readonly Color DefaultBorderColor = Color.FromArgb(255, 95, 158, 160);
        /// <summary>
        /// A single static brush that Init hands to every instance, so all defaulted adornments
        /// share one brush object.
        /// </summary>
        public static readonly Brush DefaultBorderBrush = new SolidColorBrush(DefaultBorderColor);
        public static readonly Color DefaultPaddingColor = Color.FromArgb(160, 255, 255, 255);
        public static readonly Brush DefaultPaddingBrush = new SolidColorBrush(DefaultPaddingColor);
        public const double DefaultMarginSize = 20;
        public const double DefaultPaddingSize = 20;
        public const double DefaultBorderSize = 1;

        public PictureAdornmentProperties()
        {
            // Must exist before Init, which reaches it through the ShadowProperties getter.
            shadowProperties = new ShadowProperties();
            Init();
        }

        public override void Init()
        {
            // Margin, padding and border each get one uniform width on all four sides, e.g. 20 on
            // every side for Margin.
            Margin = new Thickness(DefaultMarginSize);
            Padding = new Thickness(DefaultPaddingSize);
            BorderThickness = new Thickness(DefaultBorderSize);
            BorderBrush = DefaultBorderBrush;
            PaddingBrush = DefaultPaddingBrush;
            ShadowProperties.Init();
        }

        public void Assign(PictureAdornmentProperties Source)
        {
            Margin = Source.Margin;
            Padding = Source.Padding;
            BorderThickness = Source.BorderThickness;
            BorderBrush = Source.BorderBrush;
            PaddingBrush = Source.PaddingBrush;
            // This goes through the setter below, which copies the shadow values into this
            // object's own shadow rather than sharing Source's; the two brushes, by contrast, end
            // up shared with Source.
            ShadowProperties = Source.ShadowProperties;
        }

        public Thickness Margin { get; set; }

        public Thickness Padding { get; set; }

        public Thickness BorderThickness { get; set; }

        public Brush BorderBrush { get; set; }

        public Brush PaddingBrush { get; set; }

        public ShadowProperties ShadowProperties
        {
            get { return shadowProperties; }
            // The setter never replaces the held object and instead copies value's fields into it,
            // so a reference taken from the getter stays current. A null value throws inside
            // Assign.
            set { shadowProperties.Assign(value); }
        }

        private ShadowProperties shadowProperties;
    }

    public class TextProperties : BaseProperties
    {
        public const string DefaultFontName = "Tahoma";
        public static readonly FontWeight DefaultFontWeight = FontWeights.Bold;
        public static readonly FontStyle DefaultFontStyle = FontStyles.Normal;
        public const double DefaultFontSize = 16;
        public static readonly Color DefaultForeColor = Colors.Yellow;

        public TextProperties()
        {
            Init();
        }

        public override void Init()
        {
            FontName = TextProperties.DefaultFontName;
            FontSize = TextProperties.DefaultFontSize;
            FontWeight = TextProperties.DefaultFontWeight;
            FontStyle = TextProperties.DefaultFontStyle;
            ForeColor = TextProperties.DefaultForeColor;
        }

        /// <summary>
        /// FontWeight, FontStyle and Color are structs, so they are copied, and FontName is an
        /// immutable string.
        /// </summary>
        public void Assign(TextProperties Source)
        {
            FontName = Source.FontName;
            FontSize = Source.FontSize;
            FontWeight = Source.FontWeight;
            FontStyle = Source.FontStyle;
            ForeColor = Source.ForeColor;
        }

        public string FontName { get; set; }

        public double FontSize { get; set; }

        public FontWeight FontWeight { get; set; }

        public FontStyle FontStyle { get; set; }

        public Color ForeColor { get; set; }
    }

    public class ShapeProperties : BaseProperties
    {
        public static readonly Color DefaultFillColor = Color.FromArgb(192, 135, 206, 235);
        public static readonly Color DefaultLineColor = Color.FromArgb(192, 255, 255, 255);
        /// <summary>
        /// Static brushes that Init hands to every ShapeProperties, so defaulted shapes share the
        /// same two brush objects.
        /// </summary>
        public static readonly Brush DefaultFillBrush = new SolidColorBrush(DefaultFillColor);
        public static readonly Brush DefaultLineBrush = new SolidColorBrush(DefaultLineColor);
        public const bool DefaultDrawShape = true;
        public const double DefaultLineThickness = 0;
        public const double DefaultCornerRadius = 5;

        public ShapeProperties()
        {
            Init();
        }

        public override void Init()
        {
            DrawShape = DefaultDrawShape;
            LineThickness = DefaultLineThickness;
            CornerRadius = DefaultCornerRadius;
            FillBrush = DefaultFillBrush;
            LineBrush = DefaultLineBrush;
        }

        public void Assign(ShapeProperties Source)
        {
            DrawShape = Source.DrawShape;
            LineThickness = Source.LineThickness;
            CornerRadius = Source.CornerRadius;
            // Brushes become shared references with Source, so a change to one brush object shows
            // in both.
            FillBrush = Source.FillBrush;
            LineBrush = Source.LineBrush;
        }

        public bool DrawShape { get; set; }

        public double LineThickness { get; set; }

        public double CornerRadius { get; set; }

        public Brush FillBrush { get; set; }

        public Brush LineBrush { get; set;  }
    }

    public class CaptionProperties : BaseProperties
    {
        public const HorizontalAlignment DefaultHorzAlignment = HorizontalAlignment.Center;
        public const VerticalAlignment DefaultVertAlignment = VerticalAlignment.Bottom;
        public const TextAlignment DefaultTextAlignment = TextAlignment.Center;
        public const TextWrapping DefaultTextWrapping = TextWrapping.NoWrap;
        public const double DefaultMarginSize = 10;

        public CaptionProperties()
        {
            Init();
        }

        public override void Init()
        {
            HorzAlignment = DefaultHorzAlignment;
            VertAlignment = DefaultVertAlignment;
            TextAlignment = DefaultTextAlignment;
            TextWrapping = DefaultTextWrapping;
            Margin = new Thickness(DefaultMarginSize);
            // Unlike the Init of PictureAdornmentProperties, this builds new child objects on each
            // call, so references to the old children held elsewhere stop tracking this caption.
            TextProperties = new TextProperties();
            ShadowProperties = new ShadowProperties();
            ShapeProperties = new ShapeProperties();
        }

        public void Assign(CaptionProperties Source)
        {
            HorzAlignment = Source.HorzAlignment;
            VertAlignment = Source.VertAlignment;
            TextAlignment = Source.TextAlignment;
            TextWrapping = Source.TextWrapping;
            Margin = Source.Margin;
            // The children are filled in place, not replaced, so they stay distinct from Source's;
            // this needs non-null children on both sides.
            TextProperties.Assign(Source.TextProperties);
            ShadowProperties.Assign(Source.ShadowProperties);
            ShapeProperties.Assign(Source.ShapeProperties);
        }

        public HorizontalAlignment HorzAlignment { get; set; }

        public VerticalAlignment VertAlignment { get; set; }

        public TextAlignment TextAlignment { get; set; }

        public TextWrapping TextWrapping { get; set; }

        public Thickness Margin { get; set; }

        /// <summary>
        /// Plain settable properties, so a caller can swap in another child or null, unlike the
        /// copying setter on PictureAdornmentProperties.
        /// </summary>
        public TextProperties TextProperties { get; set; }

        public ShadowProperties ShadowProperties { get; set; }

        public ShapeProperties ShapeProperties { get; set; }
    }

    /// <summary>
    /// A value type, so every assignment copies all four numbers, and fields left unset are zero.
    /// </summary>
    public struct MotionEffectPosition
    {
        public MotionEffectPosition(double AZoom, double APanHorz, double APanVert, double ARotateAngle)
        {
            Zoom = AZoom;
            PanHorz = APanHorz;
            PanVert = APanVert;
            RotateAngle = ARotateAngle;
        }
        public double Zoom;
        public double PanHorz;
        public double PanVert;
        public double RotateAngle;
    }
}

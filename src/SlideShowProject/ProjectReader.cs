/*
 * Builds a SlideProject from project XML, given either as text or as a file path, by walking the
 * root's SlideShow element. That walk reads the slides, the synced sound playlist, the project
 * settings and an optional list of on-screen components. String attribute values are turned into
 * enums, flags, colours and numbers through static TypeConverter tables and Parsers helpers, each
 * call passing its own fallback value. Components are dispatched by class name to creator methods
 * that build WPF elements and place them against a design window size. Background settings become
 * brushes that are frozen before they are returned.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Xml.Linq;
using static BraraVel.TypeConverters;
using AnControls;
using SlideShowUtils;
using BraraVel;

namespace SlideShowProject
{
    /// <summary>
    /// All members are static and each entry point builds a new SlideProject, so calls share only
    /// the lookup tables initialised with the class.
    /// </summary>
    public class ProjectReader
    {
        /// <summary>
        /// XDocument.Parse throws XmlException on malformed text before any project object is
        /// created.
        /// </summary>
        public static SlideProject CreateProjectFromString(string ProjectString)
        {
            return CreateSlideProject(XDocument.Parse(ProjectString));
        }
        
        /// <summary>
        /// XDocument.Load throws on a missing file or malformed XML; otherwise the project is built
        /// exactly as from a string.
        /// </summary>
        public static SlideProject CreateProjectFromFile(string ProjectFilePath)
        {
            return CreateSlideProject(XDocument.Load(ProjectFilePath));
        }
        
        private static SlideProject CreateSlideProject(XDocument Document)
        {
            Document.Declaration = new XDeclaration("1.0", "utf-8", "yes");
            
            SlideProject Result = new SlideProject();
            
            SlideItem Item;
            // Slides are read in document order from SlideShow/Items/Items. Each step calls
            // Element, which returns null for a missing child, so a document lacking any of these
            // elements throws NullReferenceException here.
            foreach(XElement SlideElement in Document.Root.Element("SlideShow").Element("Items").Element("Items").Elements()) {
                // Each item comes from Result.CreateSlideItem and is then filled in place.
                // ReadSlideProperties needs the SlideProperties child to be present, because it
                // calls Element on it directly.
                Item = Result.CreateSlideItem();
                Item.ImageFilePath = SlideElement.GetAttr("FilePath");
                Item.Caption = SlideElement.GetAttr("Caption");
                XElement PropertiesElement = SlideElement.Element("SlideProperties");
                Item.SlideProperties = ReadSlideProperties(PropertiesElement);
            }
            
            {
                // Each block scopes its own PropertiesElement. SyncSoundProperties is required
                // here, because ReadSoundProperties calls Element on it.
                XElement PropertiesElement = Document.Root.Element("SlideShow").Element("SyncSoundProperties");
                Result.SyncSoundProperties = ReadSoundProperties(PropertiesElement);
            }
            
            {
                // ReadProjectProperties likewise calls Element on this element, so
                // ProjectProperties must exist.
                XElement PropertiesElement = Document.Root.Element("SlideShow").Element("ProjectProperties");
                Result.ProjectProperties = ReadProjectProperties(PropertiesElement);
            }
            
            {
                // Unlike the sections above, GlobalComponentList may be absent; ReadComponentList
                // then returns an empty list.
                XElement PropertiesElement = Document.Root.Element("SlideShow").Element("GlobalComponentList");
                Result.GlobalComponentList = ReadComponentList(PropertiesElement);
            }
            
            return Result;
        }
        
        /// <summary>
        /// Signature shared by the component factories: they receive the component's
        /// ComponentProperties element and the design window size used for positioning, and return
        /// the element to add, or null.
        /// </summary>
        delegate FrameworkElement ComponentCreator(XElement ComponentPropertiesElement, Size DesignWindowSize);
        
        /// <summary>
        /// Maps the ComponentClassName attribute to a factory. Class names without an entry are
        /// skipped by ReadComponentList, so a new component type needs an entry here plus a method
        /// matching ComponentCreator.
        /// </summary>
        private static Dictionary<string, ComponentCreator> ComponentCreatorDictionary = new Dictionary<string, ComponentCreator>
        {
            { "TSlideLinkLabel", SlideLinkLabelCreator},
            { "TSlideLabel", SlideLabelCreator},
        };
        
        private static FrameworkElementList ReadComponentList(XElement ComponentListElement)
        {
            FrameworkElementList Result = new FrameworkElementList();
            if (ComponentListElement != null) {
                // 1024 by 768 is the fallback passed to ParseSize for the DesignWindowSize
                // attribute. Every component in the list is positioned against this one size.
                Size DesignWindowSize = new Size(1024, 768);
                DesignWindowSize = Parsers.ParseSize(ComponentListElement.GetAttr("DesignWindowSize"), DesignWindowSize);
                XElement ListElement = ComponentListElement.Element("Items");
                if (ListElement != null) {
                    string ClassName;
                    ComponentCreator Creator;
                    XElement PropertiesElement;
                    FrameworkElement Item;
                    // Components are created in document order, so the returned list keeps that
                    // order.
                    foreach(XElement ComponentElement in ListElement.Elements()) {
                        ClassName = ComponentElement.GetAttr("ComponentClassName");
                        Creator = null;
                        // A class name with no entry is skipped without error, and an entry whose
                        // value is null is skipped too.
                        if (ComponentCreatorDictionary.TryGetValue(ClassName, out Creator)  && (Creator != null) ) {
                            PropertiesElement = ComponentElement.Element("ComponentProperties");
                            // Both creators call Element on this value directly, so a component
                            // without a ComponentProperties child throws NullReferenceException
                            // inside the creator.
                            Item = Creator(PropertiesElement, DesignWindowSize);
                            // A creator that produces nothing returns null, and that component is
                            // left out of the list.
                            if (Item != null)
                                Result.Add(Item);
                        }
                    }
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Builds a link: a HyperlinkButton that shows Caption and navigates to Link, wrapped in a
        /// Border that draws the shape and carries the position.
        /// </summary>
        private static FrameworkElement SlideLinkLabelCreator(XElement ComponentPropertiesElement, Size DesignWindowSize)
        {
            HyperlinkButton ButtonControl = new HyperlinkButton();
            
            ButtonControl.Content = ComponentPropertiesElement.GetAttr("Caption");
            // RelativeOrAbsolute accepts both absolute and relative links. A string that can't be
            // parsed either way makes the Uri constructor throw UriFormatException.
            ButtonControl.NavigateUri = new Uri(ComponentPropertiesElement.GetAttr("Link"), UriKind.RelativeOrAbsolute);
            
            // Math.Abs turns a negative Font.Height into a positive size, so "-13" and "13" both
            // give 13.
            ButtonControl.FontSize = Math.Abs(Parsers.ParseDouble(ComponentPropertiesElement.GetAttrByPath("Font.Height"), TextProperties.DefaultFontSize));
            
            ButtonControl.Foreground = new SolidColorBrush(Parsers.ParseColor(ComponentPropertiesElement.GetAttr("TextColor"), TextProperties.DefaultForeColor));
            
            // The drop shadow goes on the button itself, while the shape settings go on the
            // surrounding Border below.
            ShadowProperties ShadowProperties = ReadShadowProperties(ComponentPropertiesElement.Element("Shadow"));
            ButtonControl.Effect = SlideHelper.CreateDropShadowEffect(ShadowProperties);
            
            // Keeps the link out of keyboard Tab navigation.
            ButtonControl.IsTabStop = false;
            
            Border Border = new Border();
            Border.Child = ButtonControl;
            // SetupCaptionBorder is given the wrapping Border, so the Border, not the button, gets
            // the shape styling.
            ShapeProperties ShapeProperties = ReadShapeProperties(ComponentPropertiesElement.Element("Shape"));
            SlideHelper.SetupCaptionBorder(ShapeProperties, Border);

            // Position is applied to the Border because the Border is the element returned and
            // added to the list.
            ProcessComponentLocation(ComponentPropertiesElement, Border, DesignWindowSize);

            return Border;
        }
        
        /// <summary>
        /// Builds a text label by collecting shape, shadow, font, colour and wrapping into a
        /// CaptionProperties and letting SlideHelper.CreateCaptionContent build the element.
        /// </summary>
        private static FrameworkElement SlideLabelCreator(XElement ComponentPropertiesElement, Size DesignWindowSize)
        {
            CaptionProperties CaptionProperties = new CaptionProperties();
            CaptionProperties.ShapeProperties = ReadShapeProperties(ComponentPropertiesElement.Element("Shape"));
            CaptionProperties.ShadowProperties = ReadShadowProperties(ComponentPropertiesElement.Element("Shadow"));
            
            CaptionProperties.TextProperties.FontName = ComponentPropertiesElement.GetAttrByPath("Font.Name");
            CaptionProperties.TextProperties.FontSize = Math.Abs(Parsers.ParseDouble(ComponentPropertiesElement.GetAttrByPath("Font.Height"), TextProperties.DefaultFontSize));
            // Font.Style is a set string such as "fsBold,fsItalic". Only the italic and bold bits
            // are mapped, to WPF font style and font weight.
            DelphiFontStyle Style = ParseFontStyle(ComponentPropertiesElement.GetAttrByPath("Font.Style"));
            CaptionProperties.TextProperties.FontStyle = ((Style & DelphiFontStyle.fsItalic) != 0) ? FontStyles.Italic : FontStyles.Normal;
            CaptionProperties.TextProperties.FontWeight = ((Style & DelphiFontStyle.fsBold) != 0) ? FontWeights.Bold : FontWeights.Normal;

            CaptionProperties.TextProperties.ForeColor = Parsers.ParseColor(ComponentPropertiesElement.GetAttr("TextColor"), TextProperties.DefaultForeColor);

            // WordWrap holds "True" or "False", with NoWrap passed as the fallback.
            CaptionProperties.TextWrapping = TextWrappingStringConverter.Convert(ComponentPropertiesElement.GetAttr("WordWrap"), TextWrapping.NoWrap);

            string Caption = ComponentPropertiesElement.GetAttr("Caption");
            FrameworkElement Result = SlideHelper.CreateCaptionContent(Caption, CaptionProperties, 96);
            
            // When no element was produced, positioning is skipped and the null is passed on, so
            // ReadComponentList drops the component.
            if (Result != null)
                ProcessComponentLocation(ComponentPropertiesElement, Result, DesignWindowSize);

            return Result;
        }

        /// <summary>
        /// Background kinds read from the BackgroundType attribute. ReadBackgroundProperties builds
        /// a brush for Color, Gradient and Picture, while Transparent leaves FillBrush null.
        /// </summary>
        private enum BackgroundType
        {
            Transparent,
            Color,
            Gradient,
            Picture
        };
        
        /// <summary>
        /// Converts a component's design-time Left/Top, measured from the design window's top-left
        /// corner, into an alignment plus a left/top margin computed relative to the chosen edge or
        /// centre.
        /// </summary>
        private static void ProcessComponentLocation(XElement ComponentPropertiesElement, FrameworkElement FrameworkElement, Size DesignWindowSize)
        {
            Point DesignWindowCenter = new Point(DesignWindowSize.Width / 2, DesignWindowSize.Height / 2);
            // Left and Top are parsed as integers, with 0 as the fallback, and widened to double
            // for the margin arithmetic.
            double Left = Parsers.ParseInt32(ComponentPropertiesElement.GetAttr("Left"), 0);
            double Top = Parsers.ParseInt32(ComponentPropertiesElement.GetAttr("Top"), 0);
            HorizontalAlignment HorzAlignment = HorzPositionRelationStringConverter.Convert(ComponentPropertiesElement.GetAttrByPath("PositionRelation.Horizontal"), HorizontalAlignment.Left);
            VerticalAlignment VertAlignment = VertPositionRelationStringConverter.Convert(ComponentPropertiesElement.GetAttrByPath("PositionRelation.Vertical"), VerticalAlignment.Top);
            
            // With a 1024-wide design window, a Center-relative component at Left 600 gets -(512 -
            // 600) = 88, and a Right-relative one at Left 900 gets -(1024 - 900) = -124. Left
            // alignment keeps Left unchanged.
            switch(HorzAlignment) {
                case HorizontalAlignment.Center:
                    Left = -(DesignWindowCenter.X - Left);
                    break;
                case HorizontalAlignment.Right:
                    Left = -(DesignWindowSize.Width - Left);
                    break;
            }
            
            // The vertical axis works the same way: with height 768, Top 500 becomes -(384 - 500)
            // = 116 for Center and -(768 - 500) = -268 for Bottom.
            switch(VertAlignment) {
                case VerticalAlignment.Center:
                    Top = -(DesignWindowCenter.Y - Top);
                    break;
                case VerticalAlignment.Bottom:
                    Top = -(DesignWindowSize.Height - Top);
                    break;
            }
            
            FrameworkElement.HorizontalAlignment = HorzAlignment;
            FrameworkElement.VerticalAlignment = VertAlignment;
            
            // Only the left and top margins carry the offset; right and bottom stay zero.
            FrameworkElement.Margin = new Thickness(Left, Top, 0, 0);
        }

        //* Slide properties *//

        public static SlideProperties ReadSlideProperties(XElement SlidePropertiesElement)
        {
            // The element must be non-null, since Element is called on it. Durations are stored in
            // 100-nanosecond ticks, so DurationTicks 50000000 gives a 5-second slide. AdvanceType
            // falls back to Automatic and PictureViewMode to Fit, while the caption and background
            // readers accept a missing child and return their defaults.
            SlideProperties Result = new SlideProperties();

            //Advance type
            Result.AdvanceType = AdvanceTypeStringConverter.Convert(
                SlidePropertiesElement.GetAttr("AdvanceType"),
                AdvanceType.Automatic);

            //Picture view mode
            Result.PictureViewMode = PictureViewModeStringConverter.Convert(
                SlidePropertiesElement.GetAttr("PictureViewMode"),
                PictureViewMode.Fit);

            //Duration
            Result.Duration = TimeSpan.FromTicks(
                Parsers.ParseInt64(
                    SlidePropertiesElement.GetAttr("DurationTicks"),
                    SlideProperties.DefaultDuration.Ticks
                    )
                );

            //Caption properties
            Result.CaptionProperties = ReadCaptionProperties(SlidePropertiesElement.Element("CaptionProperties"));

            //Background properties
            Result.BackgroundProperties = ReadBackgroundProperties(SlidePropertiesElement.Element("BackgroundProperties"));

            //Photo adornment
            XElement PhotoAdornmentPropertiesElement = SlidePropertiesElement.Element("PictureAdornmentProperties");
            // Adornment, transition and motion settings update objects already held by Result
            // instead of replacing them, and only when their element is present. Otherwise they
            // keep what the SlideProperties constructor set.
            if (PhotoAdornmentPropertiesElement != null)
            {
                ReadPictureAdornmentProperties(Result.PictureAdornmentProperties, PhotoAdornmentPropertiesElement);
            }

            //Transition
            XElement TransitionPropertiesElement = SlidePropertiesElement.Element("TransitionProperties");
            if (TransitionPropertiesElement != null)
            {
                ReadTransitionEffectProperties(Result.TransitionEffectProperties, TransitionPropertiesElement);
            }

            //Motion effect
            XElement MotionEffectPropertiesElement = SlidePropertiesElement.Element("MotionProperties");
            if (MotionEffectPropertiesElement != null)
            {
                ReadMotionEffectProperties(Result.MotionEffectProperties, MotionEffectPropertiesElement);
            }

            return Result;
        }

        /// <summary>
        /// ReadTransitionEffectProperties passes Random, not None, as the fallback to this table.
        /// </summary>
        static TypeConverter<string, TransitionEffectType> TransitionEffectTypeStringConverter = new TypeConverter<string, TransitionEffectType>
        {
            { "tetNone", TransitionEffectType.None },
            { "tetCustom", TransitionEffectType.Custom },
            { "tetRandom", TransitionEffectType.Random },
        };

        static TypeConverter<string, AdvanceType> AdvanceTypeStringConverter = new TypeConverter<string, AdvanceType>
        {
            { "atAutomatic", AdvanceType.Automatic },
            { "atManual", AdvanceType.Manual },
        };
        
        /// <summary>
        /// Shared by slides, which pass Fit as the fallback, and picture backgrounds, which pass
        /// Stretch.
        /// </summary>
        static TypeConverter<string, PictureViewMode> PictureViewModeStringConverter = new TypeConverter<string, PictureViewMode>
        {
            { "vmFit", PictureViewMode.Fit },
            { "vmStretch", PictureViewMode.Stretch },
            { "vmCropToFill", PictureViewMode.CropToFill },
            { "vmTile", PictureViewMode.Tile },
        };
        
        /// <summary>
        /// ReadMotionEffectProperties passes None as the fallback to this table.
        /// </summary>
        static TypeConverter<string, MotionEffectType> MotionEffectTypeStringConverter = new TypeConverter<string, MotionEffectType>
        {
            { "metNone", MotionEffectType.None },
            { "metCustom", MotionEffectType.Custom },
            { "metList", MotionEffectType.List },
            { "metRandomRange", MotionEffectType.RandomRange },
        };
        
        static TypeConverter<string, MotionEffectDurationType> MotionEffectDurationTypeStringConverter = new TypeConverter<string, MotionEffectDurationType>
        {
            { "mdtDefault", MotionEffectDurationType.Default },
            { "mdtCustom", MotionEffectDurationType.Custom },
        };


        //SoundProperties
        private static SoundProperties ReadSoundProperties(XElement SoundPropertiesElement)
        {
            // Both sound flags use false as the fallback, unlike the project flags, which use
            // true. PlaylistCollection must exist, because Element is called on it; only its Items
            // child may be missing, which leaves the list empty.
            SoundProperties Result = new SoundProperties();

            Result.AutoRepeat = BoolStringConverter.Convert(
                SoundPropertiesElement.GetAttr("AutoRepeat"), false);

            Result.AutoShuffle = BoolStringConverter.Convert(
                SoundPropertiesElement.GetAttr("AutoShuffle"), false);

            XElement SoundElement = SoundPropertiesElement.Element("PlaylistCollection").Element("Items");
            if (SoundElement != null)
            {
                SoundItem Item;
                foreach (XElement ItemElement in SoundElement.Elements())
                {
                    // Each SoundItem is constructed with the same list it is then added to.
                    Item = new SoundItem(Result.SoundList);
                    Item.FilePath = ItemElement.GetAttr("FilePath");
                    Result.SoundList.Add(Item);
                }
            }

            return Result;
        }
        /// <summary>
        /// The four playback and display flags use true as the fallback, and the toolbar position
        /// falls back to top-right.
        /// </summary>
        private static ProjectProperties ReadProjectProperties(XElement ProjectPropertiesElement)
        {
            ProjectProperties Result = new ProjectProperties();

            Result.AutoRepeat = BoolStringConverter.Convert(
                ProjectPropertiesElement.GetAttr("AutoRepeat"), true);

            Result.AutoShuffle = BoolStringConverter.Convert(
                ProjectPropertiesElement.GetAttr("AutoShuffle"), true);

            Result.ShowCaptions = BoolStringConverter.Convert(
                ProjectPropertiesElement.GetAttr("ShowCaptions"), true);

            Result.ShowToolbar = BoolStringConverter.Convert(
                ProjectPropertiesElement.GetAttr("ShowToolbar"), true);

            Result.ToolbarHorzAlignment = HorzAligmentStringConverter.Convert(
                ProjectPropertiesElement.GetAttr("ToolbarHorzPosition"), HorizontalAlignment.Right);
            Result.ToolbarVertAlignment = VertAligmentStringConverter.Convert(
                ProjectPropertiesElement.GetAttr("ToolbarVertPosition"), VerticalAlignment.Top);

            // ToolbarCommands is a set string such as "fcNext,fcPause", combined into one flags
            // value.
            Result.ToolbarCommands = ParseFullScreenCommands(ProjectPropertiesElement.GetAttr("ToolbarCommands"));

            // The thumb panel falls back to shown and the navigation panel, read from the NavPanel
            // attribute, to hidden.
            XElement ThumbPanelPropertiesElement = ProjectPropertiesElement.Element("ThumbPanelProperties");
            ThumbPanelProperties ThumbPanelProperties = new ThumbPanelProperties();
            ThumbPanelProperties.ShowThumbPanel = BoolStringConverter.Convert(ThumbPanelPropertiesElement.GetAttr("ShowThumbPanel"), true);
            ThumbPanelProperties.ShowNavPanel = BoolStringConverter.Convert(ThumbPanelPropertiesElement.GetAttr("NavPanel"), false);
            Result.ThumbPanelProperties = ThumbPanelProperties;

            // Only the background of the common slide settings is read, and it is written into the
            // CommonSlideProperties object that ProjectProperties already holds.
            XElement CommonSlidePropertiesElement = ProjectPropertiesElement.Element("CommonSlideProperties");
            if (CommonSlidePropertiesElement != null) {
                XElement BackgroundPropertiesElement = CommonSlidePropertiesElement.Element("BackgroundProperties");
                Result.CommonSlideProperties.BackgroundProperties = ReadBackgroundProperties(BackgroundPropertiesElement);
            }
            
            return Result;
        }
        
        /// <summary>
        /// Fills an existing object. The duration is in ticks, as for slides, and Path is copied as
        /// the raw attribute string.
        /// </summary>
        private static void ReadTransitionEffectProperties(TransitionEffectProperties Properties, XElement Element)
        {
            Properties.Duration = TimeSpan.FromTicks(Parsers.ParseInt64(Element.GetAttr("DurationTicks"), TransitionEffectProperties.DefaultDuration.Ticks));
            Properties.Type = TransitionEffectTypeStringConverter.Convert(Element.GetAttr("EffectType"), TransitionEffectType.Random);
            Properties.Path = Element.GetAttr("Path");
        }
        
        /// <summary>
        /// CustomItem and RandomRange are read only when present. EffectCollection must exist,
        /// because Element("Items") is called on it, but its Items child may be missing. New items
        /// are appended to EffectList without clearing it.
        /// </summary>
        private static void ReadMotionEffectProperties(MotionEffectProperties Properties, XElement MotionEffectPropertiesElement)
        {
            //MotionEffectType
            Properties.EffectType = MotionEffectTypeStringConverter.Convert(MotionEffectPropertiesElement.GetAttr("EffectType"), MotionEffectType.None);
            
            //CustomItem
            XElement CustomItemElement = MotionEffectPropertiesElement.Element("CustomItem");
            if (CustomItemElement != null) {
                Properties.CustomItem = ReadMotionEffectItem(CustomItemElement);
            }

            //RandomRange
            XElement RandomRangeElement = MotionEffectPropertiesElement.Element("RandomRange");
            if (RandomRangeElement != null) {
                // Each of the four bounds goes through ReadMotionEffectPosition, which returns its
                // constructor-built position when the child is missing.
                Properties.RandomRange.StartingFromPosition = ReadMotionEffectPosition(RandomRangeElement.Element("StartingFromPosition"));
                Properties.RandomRange.StartingToPosition = ReadMotionEffectPosition(RandomRangeElement.Element("StartingToPosition"));
                Properties.RandomRange.EndingFromPosition = ReadMotionEffectPosition(RandomRangeElement.Element("EndingFromPosition"));
                Properties.RandomRange.EndingToPosition = ReadMotionEffectPosition(RandomRangeElement.Element("EndingToPosition"));
            }
            
            //MotionEffectList
            XElement List = MotionEffectPropertiesElement.Element("EffectCollection").Element("Items");
            if (List != null) {
                foreach(XElement ItemElement in List.Elements()) {
                    Properties.EffectList.Add(ReadMotionEffectItem(ItemElement));
                }
            }
        }
        
        /// <summary>
        /// Unlike the slide and transition durations, which are in ticks, this Duration is in
        /// milliseconds, so "2500" gives 2.5 seconds. A null element yields an item with only its
        /// constructor values.
        /// </summary>
        private static MotionEffectItem ReadMotionEffectItem(XElement ItemElement)
        {
            MotionEffectItem Item = new MotionEffectItem();
            if (ItemElement != null) {
                Item.Duration = TimeSpan.FromMilliseconds(Parsers.ParseDouble(ItemElement.GetAttr("Duration"), MotionEffectProperties.DefaultDuration.TotalMilliseconds));
                Item.DurationType = MotionEffectDurationTypeStringConverter.Convert(ItemElement.GetAttr("DurationType"), MotionEffectDurationType.Default);
                Item.StartingPosition = ReadMotionEffectPosition(ItemElement.Element("StartingPosition"));
                Item.EndingPosition = ReadMotionEffectPosition(ItemElement.Element("EndingPosition"));
            }

            return Item;
        }
        
        private static MotionEffectPosition ReadMotionEffectPosition(XElement PositionElement)
        {
            // A missing element returns this constructor-built position unchanged. Otherwise
            // percents become fractions: ZoomPercent 150 gives 1.5, PanHorzPercent -25 gives
            // -0.25, and a missing zoom uses 100, giving 1.0.
            MotionEffectPosition Position = new MotionEffectPosition(1, 0, 0, 0);
            if (PositionElement != null) {
                Position.Zoom = Parsers.ParseDouble(PositionElement.GetAttr("ZoomPercent"), 100) / 100;
                Position.PanHorz = Parsers.ParseDouble(PositionElement.GetAttr("PanHorzPercent"), 0) / 100;
                Position.PanVert = Parsers.ParseDouble(PositionElement.GetAttr("PanVertPercent"), 0) / 100;
            }

            return Position;
        }

        /// <summary>
        /// ParseFullScreenCommands ORs the matches together, so each command needs its own bit for
        /// several to survive in one value.
        /// </summary>
        static TypeConverter<string, FullScreenCommands> FullScreenCommandStringConverter = new TypeConverter<string, FullScreenCommands>
        {
            { "fcNext", FullScreenCommands.fcNext },
            { "fcPrev", FullScreenCommands.fcPrev },
            { "fcFirstSlide", FullScreenCommands.fcFirstSlide },
            { "fcLastSlide", FullScreenCommands.fcLastSlide },
            { "fcPause", FullScreenCommands.fcPause },
            { "fcGoto", FullScreenCommands.fcGoto },
            { "fcCopy", FullScreenCommands.fcCopy },
            { "fcSave", FullScreenCommands.fcSave },
            { "fcPrint", FullScreenCommands.fcPrint },
            { "fcRotate", FullScreenCommands.fcRotate },
            { "fcFitImage", FullScreenCommands.fcFitImage },
            { "fcStretchImage", FullScreenCommands.fcStretchImage },
            { "fcShowInfo", FullScreenCommands.fcShowInfo },
            { "fcShowCaptions", FullScreenCommands.fcShowCaptions },
            { "fcMute", FullScreenCommands.fcMute },
            { "fcVolume", FullScreenCommands.fcVolume },
            { "fcClose", FullScreenCommands.fcClose },
        };

        /// <summary>
        /// Each style has its own bit, so "fsBold,fsItalic" combines to 1 | 2 = 3.
        /// </summary>
        [Flags]
        private enum DelphiFontStyle
        {
            fsNone = 0,
            fsBold = 1,
            fsItalic = 2,
            fsUnderline = 4,
            fsStrikeOut = 8,
        }

        /// <summary>
        /// Maps GradientFillStyle to an angle in degrees for EndPointFromAngle: horizontal gives 0,
        /// vertical gives 90.
        /// </summary>
        static TypeConverter<string, double> GradientFillStyleStringConverter = new TypeConverter<string, double>
        {
            { "gfHorz", 0 },
            { "gfVert", 90 },
        };

        static TypeConverter<string, BackgroundType> BackgroundTypeStringConverter = new TypeConverter<string, BackgroundType>()
        {
            { "btTransparent", BackgroundType.Transparent},
            { "btColor", BackgroundType.Color},
            { "btGradient", BackgroundType.Gradient},
            { "btPicture", BackgroundType.Picture}
        };

        static TypeConverter<string, HorizontalAlignment> HorzAligmentStringConverter = new TypeConverter<string, HorizontalAlignment>
        {
            { "hpLeft", HorizontalAlignment.Left },
            { "hpCenter", HorizontalAlignment.Center },
            { "hpRight", HorizontalAlignment.Right },
        };
        
        static TypeConverter<string, VerticalAlignment> VertAligmentStringConverter = new TypeConverter<string, VerticalAlignment>
        {
            { "vpTop", VerticalAlignment.Top },
            { "vpCenter", VerticalAlignment.Center },
            { "vpBottom", VerticalAlignment.Bottom },
        };

        static TypeConverter<string, TextAlignment> TextAligmentStringConverter = new TypeConverter<string, TextAlignment>
        {
            { "taLeftJustify", TextAlignment.Left },
            { "taRightJustify", TextAlignment.Right },
            { "taCenter", TextAlignment.Center },
        };
        

        
        static TypeConverter<string, TextWrapping> TextWrappingStringConverter = new TypeConverter<string, TextWrapping>
        {
            { "False", TextWrapping.NoWrap },
            { "True", TextWrapping.Wrap },
        };
        
        /// <summary>
        /// Used only by ProcessComponentLocation, where the alignment picked here also decides how
        /// Left is recomputed.
        /// </summary>
        static TypeConverter<string, HorizontalAlignment> HorzPositionRelationStringConverter = new TypeConverter<string, HorizontalAlignment>
        {
            { "hrLeft", HorizontalAlignment.Left },
            { "hrCenter", HorizontalAlignment.Center },
            { "hrRight", HorizontalAlignment.Right },
        };
        
        static TypeConverter<string, VerticalAlignment> VertPositionRelationStringConverter = new TypeConverter<string, VerticalAlignment>
        {
            { "vrTop", VerticalAlignment.Top },
            { "vrCenter", VerticalAlignment.Center },
            { "vrBottom", VerticalAlignment.Bottom },
        };

        //Parse like "a,,b,c,d,"
        private static FullScreenCommands ParseFullScreenCommands(string s)
        {
            // Starts from fcNone, splits the set string with Parsers.ParseSet and ORs in the
            // converted value of each entry, passing fcNone as the fallback for entries that don't
            // match.
            FullScreenCommands Result = FullScreenCommands.fcNone;
            string[] List = Parsers.ParseSet(s);
            foreach(string item in List) {
                Result |= FullScreenCommandStringConverter.Convert(item, FullScreenCommands.fcNone);
            }

            return Result;
        }

        //Parse like "a,,b,c,d,"
        private static DelphiFontStyle ParseFontStyle(string s)
        {
            // For "fsBold,,fsItalic," the matched entries give 1 and 2, combined to 3. An entry
            // the table doesn't match gets fsNone, which is 0 and leaves the bits unchanged.
            DelphiFontStyle Result = DelphiFontStyle.fsNone;
            string[] List = Parsers.ParseSet(s);
            foreach(string item in List) {
                Result |= DelphiFontStyleStringConverter.Convert(item, DelphiFontStyle.fsNone);
            }

            return Result;
        }
        
        static TypeConverter<string, DelphiFontStyle> DelphiFontStyleStringConverter = new TypeConverter<string, DelphiFontStyle>
        {
            { "fsBold", DelphiFontStyle.fsBold },
            { "fsItalic", DelphiFontStyle.fsItalic },
            { "fsUnderline", DelphiFontStyle.fsUnderline },
            { "fsStrikeOut", DelphiFontStyle.fsStrikeOut },
        };

        //Caption properties
        private static CaptionProperties ReadCaptionProperties(XElement CaptionPropertiesElement)
        {
            // A missing element yields a CaptionProperties as its constructor built it. The
            // fallbacks place the caption at bottom centre with centred text, no wrapping and
            // DefaultMarginSize margins.
            CaptionProperties Result = new CaptionProperties();

            if (CaptionPropertiesElement == null)
                return Result;

            Result.HorzAlignment = HorzAligmentStringConverter.Convert(CaptionPropertiesElement.GetAttr("HorzPosition"), HorizontalAlignment.Center);
            Result.VertAlignment = VertAligmentStringConverter.Convert(CaptionPropertiesElement.GetAttr("VertPosition"), VerticalAlignment.Bottom);
            Result.TextAlignment = TextAligmentStringConverter.Convert(CaptionPropertiesElement.GetAttr("Alignment"), TextAlignment.Center);
            Result.TextWrapping = TextWrappingStringConverter.Convert(CaptionPropertiesElement.GetAttr("WordWrap"), TextWrapping.NoWrap);
            Result.Margin = ReadMargins(CaptionPropertiesElement, CaptionProperties.DefaultMarginSize);

            XElement TextPropertiesElement = CaptionPropertiesElement.Element("TextProperties");
            if (TextPropertiesElement != null)
            {
                // "Tahoma" is passed to GetAttr as the font fallback. FontSize is taken without
                // Math.Abs, unlike in the component label creators.
                Result.TextProperties.FontName = TextPropertiesElement.GetAttr("FontName", "Tahoma");
                Result.TextProperties.FontSize = Parsers.ParseDouble(TextPropertiesElement.GetAttr("FontSize"), TextProperties.DefaultFontSize);
                DelphiFontStyle Style = ParseFontStyle(TextPropertiesElement.GetAttr("FontStyle"));
                Result.TextProperties.FontStyle = ((Style & DelphiFontStyle.fsItalic) != 0) ? FontStyles.Italic : FontStyles.Normal;
                Result.TextProperties.FontWeight = ((Style & DelphiFontStyle.fsBold) != 0) ? FontWeights.Bold : FontWeights.Normal;
                Result.TextProperties.ForeColor = Parsers.ParseColor(TextPropertiesElement.GetAttr("ForeColor"), TextProperties.DefaultForeColor);
            }

            // Both children are optional; each reader returns a default object for null.
            Result.ShadowProperties = ReadShadowProperties(CaptionPropertiesElement.Element("ShadowProperties"));
            Result.ShapeProperties = ReadShapeProperties(CaptionPropertiesElement.Element("ShapeProperties"));

            return Result;
        }

        private static ShadowProperties ReadShadowProperties(XElement Element)
        {
            // A missing element returns the constructor values. Depth is read from "Depth" here,
            // whereas the picture adornment shadow reads "Distance".
            ShadowProperties Result = new ShadowProperties();

            if (Element != null)
            {
                Result.DropShadow = BoolStringConverter.Convert(Element.GetAttr("DropShadow"), false);
                Result.Depth = Parsers.ParseDouble(Element.GetAttr("Depth"), ShadowProperties.DefaultDepth);
                Result.Direction = Parsers.ParseDouble(Element.GetAttr("Direction"), ShadowProperties.DefaultDirection);
                Result.Color = Parsers.ParseColor(Element.GetAttr("Color"), ShadowProperties.DefaultColor);
            }

            return Result;
        }

        private static ShapeProperties ReadShapeProperties(XElement Element)
        {
            // DrawShape falls back to true. FillBrush and LineBrush are replaced only when their
            // child elements exist; otherwise the constructor's brushes stay.
            ShapeProperties Result = new ShapeProperties();
            
            if (Element != null) {
                Result.DrawShape = BoolStringConverter.Convert(Element.GetAttr("DrawShape"), true);
                Result.LineThickness = Parsers.ParseDouble(Element.GetAttr("LineThickness"), ShapeProperties.DefaultLineThickness);
                Result.CornerRadius = Parsers.ParseDouble(Element.GetAttr("RoundedRectangleRadius"), ShapeProperties.DefaultCornerRadius);

                XElement BrushElement = Element.Element("FillBrushProperties");
                if (BrushElement != null) {
                    Color c = Parsers.ParseColor(BrushElement.GetAttr("SolidColor"), ShapeProperties.DefaultFillColor);
                    Result.FillBrush = new SolidColorBrush(c);
                }

                XElement LinePenElement = Element.Element("LineBrushProperties");
                if (LinePenElement != null) {
                    Color LineColor = Parsers.ParseColor(LinePenElement.GetAttr("SolidColor"), ShapeProperties.DefaultLineColor);
                    Result.LineBrush = new SolidColorBrush(LineColor);
                }
            }

            return Result;
        }
        
        static Point EndPointFromAngle(double angle)
        {
            // Converts degrees to radians and returns the point on the unit circle: 0 gives (1,
            // 0), and 90 gives about (0, 1), since cos(π/2) is a tiny non-zero double.
            angle = (angle / 360) * 2 * Math.PI;
            return new Point(Math.Cos(angle), Math.Sin(angle));
        }

        static GradientStop CreateGradientStop(Color Color, double Offset)
        {
            GradientStop result = new GradientStop();
            result.Color = Color;
            result.Offset = Offset;
            return result;
        }

        static LinearGradientBrush CreateLinearGradientBrush(Color startColor, Color endColor, double angle)
        {
            LinearGradientBrush result = new LinearGradientBrush();
            // Only EndPoint is set, so the gradient runs from the brush's default StartPoint (0,
            // 0) towards the angle's point, with the begin colour at offset 0 and the end colour
            // at 1.
            result.EndPoint = EndPointFromAngle(angle);
            result.GradientStops.Add(CreateGradientStop(startColor, 0));
            result.GradientStops.Add(CreateGradientStop(endColor, 1));
            return result;
        }
        
        public static BackgroundProperties ReadBackgroundProperties(XElement BackgroundPropertiesElement)
        {
            BackgroundProperties Result = new BackgroundProperties();
            if (BackgroundPropertiesElement == null)
                return Result;

            // Starting from null means Transparent, or any type outside the switch, leaves no
            // brush.
            Result.FillBrush = null;
            // Color is passed as the fallback when the BackgroundType attribute doesn't match.
            BackgroundType BgType = BackgroundTypeStringConverter.Convert(BackgroundPropertiesElement.GetAttr("BackgroundType"), BackgroundType.Color);
            switch(BgType) {
                case BackgroundType.Color:
                    Color c = Parsers.ParseColor(BackgroundPropertiesElement.GetAttr("SolidBackColor"), BackgroundProperties.DefaultFillColor);
                    Result.FillBrush = new SolidColorBrush(c);
                    break;
                case BackgroundType.Gradient:
                    Color beginColor = Parsers.ParseColor(BackgroundPropertiesElement.GetAttr("GradientBeginColor"), BackgroundProperties.DefaultGradientBeginColor);
                    Color endColor = Parsers.ParseColor(BackgroundPropertiesElement.GetAttr("GradientEndColor"), BackgroundProperties.DefaultGradientEndColor);
                    double angle = GradientFillStyleStringConverter.Convert(BackgroundPropertiesElement.GetAttr("GradientFillStyle"), BackgroundProperties.DefaultGradientAngle);
                    Result.FillBrush = CreateLinearGradientBrush(beginColor, endColor, angle);
                    break;
                case BackgroundType.Picture:
                    PictureViewMode ViewMode =  PictureViewModeStringConverter.Convert(BackgroundPropertiesElement.GetAttr("PictureViewMode"), PictureViewMode.Stretch);
                    System.Windows.Media.ImageBrush ImageBrush = new System.Windows.Media.ImageBrush();
                    // UniformToFill is set first, so any view mode missing from the switch keeps
                    // it. Fit and Stretch both map to Uniform here.
                    ImageBrush.Stretch = Stretch.UniformToFill;
                    switch(ViewMode) {
                        case PictureViewMode.Tile:
                            ImageBrush.Stretch = Stretch.None;
                            break;
                        case PictureViewMode.Fit:
                            ImageBrush.Stretch = Stretch.Uniform;
                            break;
                        case PictureViewMode.Stretch:
                            ImageBrush.Stretch = Stretch.Uniform;
                            break;
                        case PictureViewMode.CropToFill:
                            ImageBrush.Stretch = Stretch.UniformToFill;
                            break;
                    }
                    
                    string PictureFilePath = BackgroundPropertiesElement.GetAttr("PictureFilePath");
                    // An empty path falls back to a solid brush built from SolidBackColor.
                    if (PictureFilePath != "") {
                        System.Windows.Media.Imaging.BitmapImage image = new System.Windows.Media.Imaging.BitmapImage();
                        image.BeginInit();
                        // OnLoad makes the bitmap decode fully during EndInit, which lets the
                        // stream be disposed right after without losing the image. A missing file
                        // throws from the FileStream constructor.
                        image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                        image.StreamSource = new System.IO.FileStream(
                            PictureFilePath,
                            System.IO.FileMode.Open,
                            System.IO.FileAccess.Read);
                        image.EndInit();
                        image.StreamSource.Dispose();
                        ImageBrush.ImageSource = image;

                        // Tiling uses an absolute viewport the size of the image in
                        // device-independent units, so each tile is drawn at the image's natural
                        // size.
                        if (ViewMode == PictureViewMode.Tile) {
                            ImageBrush.TileMode = TileMode.Tile;
                            ImageBrush.ViewportUnits = BrushMappingMode.Absolute;
                            ImageBrush.Viewport = new Rect(0, 0, image.Width, image.Height);
                        }
                        
                        Result.FillBrush = ImageBrush;
                    }
                    else
                    {
                        Color SolidBackColor = Parsers.ParseColor(BackgroundPropertiesElement.GetAttr("SolidBackColor"), BackgroundProperties.DefaultFillColor);
                        Result.FillBrush = new SolidColorBrush(SolidBackColor);
                    }
                    break;
            }
            
            // Freezing makes the brush read-only, which lets WPF share it across elements and
            // threads.
            if (Result.FillBrush != null)
                Result.FillBrush.Freeze();
            
            return Result;
        }

        private static void ReadPictureAdornmentProperties(PictureAdornmentProperties PictureAdornmentProperties, XElement Element)
        {
            // Margins are read only when UseMargins is true, with 10 as the per-side fallback;
            // otherwise the margin is zero. Border and padding each get a uniform thickness and a
            // solid brush.
            bool UseMargins = BoolStringConverter.Convert(Element.GetAttr("UseMargins"), false);
            if (UseMargins) {
                PictureAdornmentProperties.Margin = ReadMargins(Element, 10);
            } else {
                PictureAdornmentProperties.Margin = new Thickness(0);
            }
            
            Color BorderColor = Parsers.ParseColor(Element.GetAttr("BorderColor"), PictureAdornmentProperties.DefaultBorderColor);
            PictureAdornmentProperties.BorderBrush = new SolidColorBrush(BorderColor);
            double BorderThickness = Parsers.ParseDouble(Element.GetAttr("BorderThickness"), PictureAdornmentProperties.DefaultBorderSize);
            PictureAdornmentProperties.BorderThickness = new Thickness(BorderThickness);
            
            Color PaddingColor = Parsers.ParseColor(Element.GetAttr("PaddingColor"), PictureAdornmentProperties.DefaultPaddingColor);
            PictureAdornmentProperties.PaddingBrush = new SolidColorBrush(PaddingColor);
            double PaddingThickness = Parsers.ParseDouble(Element.GetAttr("PaddingThickness"), PictureAdornmentProperties.DefaultPaddingSize);
            PictureAdornmentProperties.Padding = new Thickness(PaddingThickness);

            XElement ShadowPropertiesElement = Element.Element("ShadowProperties");
            if (ShadowPropertiesElement != null)
            {
                // This shadow is read differently from ReadShadowProperties: depth comes from
                // Distance, direction is fixed to the default, and BlurRadius comes from BlurSize,
                // all written into the existing ShadowProperties.
                PictureAdornmentProperties.ShadowProperties.DropShadow = BoolStringConverter.Convert(ShadowPropertiesElement.GetAttr("DropShadow"), false);
                PictureAdornmentProperties.ShadowProperties.Depth = Parsers.ParseDouble(ShadowPropertiesElement.GetAttr("Distance"), ShadowProperties.DefaultDepth);
                PictureAdornmentProperties.ShadowProperties.Direction = ShadowProperties.DefaultDirection;
                PictureAdornmentProperties.ShadowProperties.Color = Parsers.ParseColor(ShadowPropertiesElement.GetAttr("Color"), ShadowProperties.DefaultColor);
                PictureAdornmentProperties.ShadowProperties.BlurRadius = Parsers.ParseDouble(ShadowPropertiesElement.GetAttr("BlurSize"), ShadowProperties.DefaultBlurRadius);
            }
        }

        private static Thickness ReadMargins(XElement ParentElement, double DefaultMarginSize)
        {
            // Every side starts at DefaultMarginSize, so with a default of 10 and no Margins child
            // the result is 10 on all four sides. Each side present is parsed with that same
            // fallback.
            Thickness Result = new Thickness(DefaultMarginSize);
            XElement MarginsElement = ParentElement.Element("Margins");
            if (MarginsElement != null)
            {
                Result.Left = Parsers.ParseDouble(MarginsElement.GetAttr("Left"), DefaultMarginSize);
                Result.Top = Parsers.ParseDouble(MarginsElement.GetAttr("Top"), DefaultMarginSize);
                Result.Right = Parsers.ParseDouble(MarginsElement.GetAttr("Right"), DefaultMarginSize);
                Result.Bottom = Parsers.ParseDouble(MarginsElement.GetAttr("Bottom"), DefaultMarginSize);
            }

            return Result;
        }

    }
}

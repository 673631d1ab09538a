/*
 * Shows one slide: a host supplies a rendered bitmap, XML with per-slide settings and XML with
 * settings common to all slides, and the control maps them onto its picture, caption, border and
 * background elements. In design-size mode the slide area keeps a fixed design size and is scaled
 * to fit the root grid on every resize. Init replaces the default 800 by 600 design size and 96
 * pixels per inch. Double clicks go to an events object once one is supplied.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SlideViewer
{
    /// <summary>
    /// Interaction logic for SlideViewControl.xaml
    /// </summary>
    public partial class SlideViewControl : UserControl, SlideViewControlInterfaces.ISlideViewer
    {
        public SlideViewControl()
        {
            InitializeComponent();
            // NaN is the WPF Auto value, so the control sizes to its container regardless of any
            // size set in XAML.
            Width = Double.NaN;
            Height = Double.NaN;
        }

        public void Init(Size ADesignSize, int AScreenPixelsPerInch)
        {
            DesignSize = ADesignSize; 
            ScreenPixelsPerInch = AScreenPixelsPerInch;
            // Rescales at once, since the root grid may not resize again to trigger
            // RootGrid_SizeChanged.
            UpdateScale();
        }

        private Size DesignSize = new Size(800, 600);
        private int ScreenPixelsPerInch = 96;
        private bool useDesignSize = true;

        public bool UseDesignSize 
        { 
            get { return useDesignSize; } 
            set { useDesignSize = value; UpdateScale(); }
        }

        private void UpdateScale()
        {
            // In design mode the grid keeps the design size and the transform scales it into the
            // root grid's current size with FitToFrame; otherwise the grid returns to Auto size at
            // scale 1.
            if (UseDesignSize) {
                SlideAreaGrid.Width = DesignSize.Width;
                SlideAreaGrid.Height = DesignSize.Height;
                SlideShowUtils.ScaleValues ScaleValues = 
                     SlideShowUtils.ScaleValues.Calc(DesignSize, 
                         new Size(RootGrid.ActualWidth, RootGrid.ActualHeight), 
                         SlideShowUtils.FrameFillMode.FitToFrame);
                MainScaleTransform.ScaleX = ScaleValues.ScaleX;
                MainScaleTransform.ScaleY = ScaleValues.ScaleY;
            } else {
                SlideAreaGrid.Width = Double.NaN;
                SlideAreaGrid.Height = Double.NaN;
                MainScaleTransform.ScaleX = 1.0f;
                MainScaleTransform.ScaleY = 1.0f;
            }
        }

        private void RootGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the scale in step with every resize of the root grid.
            UpdateScale();
        }

        private void UserControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Ignored until SetSlideViewerEvents has supplied a handler.
            if (SlideViewerEvents != null)
                SlideViewerEvents.OnDblClick();
        }

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, UnmanagedCode=true)]
        public void PutSlideBitmap(BraraVel.BitmapData data)
        {
            // A zero or negative size clears the picture instead of building a bitmap.
            if (data.Width <= 0 || data.Height <= 0) {
                SlideImage.Source = null; return;
            }
            // Reads Bgr32 rows that sit Stride bytes apart at 96 DPI, so the buffer must hold
            // Height times Stride bytes; a 640 by 480 image with Stride 2560 needs 1,228,800.
            BitmapSource Bitmap = BitmapSource.Create(data.Width, data.Height,
                96.0, 96.0, PixelFormats.Bgr32, null, data.Bits, data.Height * data.Stride, data.Stride);
            // Freezing makes the bitmap immutable, which also lets it be used across threads.
            Bitmap.Freeze();
            SlideImage.Source = Bitmap;
        }

        public void Clear()
        {
            SlideImage.Source = null;
            SlideBorder.BorderBrush = null;
            SlideBorder.Background = null;
            SlideBorder.Effect = null;
            SlideBackgroundGrid.Background = null;
            SlideAreaGrid.Background = null;
            // Setting an empty caption also hides the caption panel through the Caption setter.
            Caption = "";
        }

        public void PutSlideItem(string SlideItemXmlStr)
        {
            // Malformed XML throws from Parse, and if the root lacks SlideItem or SlideProperties,
            // the chained Element call throws a NullReferenceException.
            System.Xml.Linq.XDocument Document = System.Xml.Linq.XDocument.Parse(SlideItemXmlStr);
            System.Xml.Linq.XElement SlidePropertiesElement =
                                    Document.Root.Element("SlideItem").Element("SlideProperties");
            SlideShowProject.SlideProperties SlideProps =
                                    SlideShowProject.ProjectReader.ReadSlideProperties(SlidePropertiesElement);

            // Fit only shrinks a picture to fit and never enlarges it. Stretch scales up or down
            // and keeps the aspect ratio. CropToFill fills the area and crops the overflow. Tile
            // shows the picture at its own size.
            switch (SlideProps.PictureViewMode) {
                case SlideShowProject.PictureViewMode.Fit :
                    SlideImage.Stretch = Stretch.Uniform;
                    SlideImage.StretchDirection = StretchDirection.DownOnly;
                    break;
                case SlideShowProject.PictureViewMode.Stretch:
                    SlideImage.Stretch = Stretch.Uniform;
                    SlideImage.StretchDirection = StretchDirection.Both;
                    break;
                case SlideShowProject.PictureViewMode.CropToFill:
                    SlideImage.Stretch = Stretch.UniformToFill;
                    SlideImage.StretchDirection = StretchDirection.Both;
                    break;
                // Only Stretch changes here, and StretchDirection keeps the previous slide's
                // value, which has no effect when nothing is scaled.
                case SlideShowProject.PictureViewMode.Tile:
                    SlideImage.Stretch = Stretch.None;
                    break;
            }

            SlideShowUtils.SlideHelper.SetupCaptionElements(SlideProps.CaptionProperties, ScreenPixelsPerInch,
                                    CaptionPanel, CaptionBorder, CaptionTextBlock);
            // The per-slide background, including null for none, goes on SlideBackgroundGrid,
            // while PutCommonSlideProperties fills SlideAreaGrid, so the two settings sit on
            // separate elements.
            SlideBackgroundGrid.Background = SlideProps.BackgroundProperties.FillBrush;
            SlideShowUtils.SlideHelper.SetupSlideAdornments(SlideProps.PictureAdornmentProperties, SlideBorder);
        }

        public void PutCommonSlideProperties(string CommonSlidePropertiesXmlStr)
        {
            System.Xml.Linq.XDocument Document = System.Xml.Linq.XDocument.Parse(CommonSlidePropertiesXmlStr);
            System.Xml.Linq.XElement BackgroundPropertiesElement =
                                    Document.Root.Element("CommonSlideProperties").Element("BackgroundProperties");
            SlideShowProject.BackgroundProperties BackgroundProps =
                                    SlideShowProject.ProjectReader.ReadBackgroundProperties(BackgroundPropertiesElement);
            SlideAreaGrid.Background = BackgroundProps.FillBrush;
        }

        public string Caption
        {
            get { return CaptionTextBlock.Text; }
            set
            {
                CaptionTextBlock.Text = value;
                // Hidden, unlike Collapsed, keeps the panel's layout space while no caption is
                // shown.
                CaptionPanel.Visibility = string.IsNullOrEmpty(value) ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
            }
        }

        private SlideViewControlInterfaces.ISlideViewerEvents SlideViewerEvents;

        public void SetSlideViewerEvents(SlideViewControlInterfaces.ISlideViewerEvents Events)
        {
            SlideViewerEvents = Events;
        }
    }
}

using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SlideViewControlInterfaces;
using SlideViewLib;

namespace SlideViewHost
{
    /// <summary>
    /// Stands in for the native slide-show editor: it does the host's part for SlideViewAccess,
    /// as that host does through COM.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Args[0] is the picture file, Args[1] the caption.
        /// </summary>
        [STAThread]
        public static void Main(string[] Args)
        {
            Application App = new Application();
            Window HostWindow = new Window { Title = "SlideViewHost", SizeToContent = SizeToContent.WidthAndHeight };
            HostWindow.Content = new System.Windows.Controls.Border { Width = 800, Height = 600 };
            HostWindow.Show();
            IntPtr ParentWnd = new WindowInteropHelper(HostWindow).Handle;

            SlideViewAccess Access = new SlideViewAccess();
            Access.CreateWindow((uint)ParentWnd.ToInt64(), 0, 0, 800, 600);
            Access.Init(800, 600, 96);

            ISlideViewer Viewer = Access.SlideViewer;
            Viewer.SetSlideViewerEvents(new ConsoleSlideViewerEvents());

            string ExampleDir = AppDomain.CurrentDomain.BaseDirectory;
            Viewer.PutCommonSlideProperties(File.ReadAllText(Path.Combine(ExampleDir, "CommonSlideProperties.xml")));
            Viewer.PutSlideItem(File.ReadAllText(Path.Combine(ExampleDir, "SlideItem.xml")));

            BitmapSource Picture = new FormatConvertedBitmap(
                new BitmapImage(new Uri(Path.GetFullPath(Args[0]))), PixelFormats.Bgr32, null, 0);
            BraraVel.BitmapData Data = new BraraVel.BitmapData();
            Data.Width = Picture.PixelWidth;
            Data.Height = Picture.PixelHeight;
            Data.BitsPerPixel = 32;
            Data.Stride = Data.Width * 4;
            Data.Bits = Marshal.AllocHGlobal(Data.Height * Data.Stride);
            try {
                Picture.CopyPixels(Int32Rect.Empty, Data.Bits, Data.Height * Data.Stride, Data.Stride);
                Viewer.PutSlideBitmap(Data);
            } finally {
                // PutSlideBitmap copies the pixels, so the buffer can go at once.
                Marshal.FreeHGlobal(Data.Bits);
            }

            Viewer.Caption = Args[1];
            App.Run(HostWindow);
        }
    }

    /// <summary>
    /// The host's listener: a double-click on the slide view writes a line to the console.
    /// </summary>
    class ConsoleSlideViewerEvents : ISlideViewerEvents
    {
        public void OnDblClick()
        {
            Console.WriteLine("Slide view double-clicked");
        }
    }
}

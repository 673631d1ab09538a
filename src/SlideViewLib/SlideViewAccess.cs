/*
 * Exposes SlideViewControl to native code as a COM class with a fixed GUID. CreateWindow wraps the
 * control in an HwndSource child window of the given parent and returns its handle. Init and
 * SlideViewer use the control created there, so CreateWindow must be called first.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using SlideShowUtils;
using SlideViewer;

namespace SlideViewLib {
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("7a6889ac-994a-40d8-987d-7cac69f70d34")]
  public class SlideViewAccess : IWPFSourceAccess, ISlideViewControl { 
    HwndSource Source;
    SlideViewControl SlideViewControl;

  #region IWPFSourceAccess
    public uint CreateWindow(uint ParentWnd, int X, int Y, int Width, int Height) {
      IntPtr ParentWndPtr = new IntPtr(ParentWnd);
      // 0x50000000 makes a visible child window; the extended style is 0.
      Source = new HwndSource(
        0,
        0x50000000    // WS_CHILD | WS_VISIBLE
        , 0, // styleEx
        X, Y, 
        Width, Height, 
        "SlideViewControlAccess", // Name
        ParentWndPtr
      );

    // Repeated CreateWindow calls reuse the same control but create a new HwndSource each time.
    if (SlideViewControl == null) {
      SlideViewControl = new SlideViewControl();
    }
    Source.RootVisual = SlideViewControl;
    return (uint)(Source.Handle.ToInt32());
    }
  #endregion

  #region ISlideViewControl
    public void Init(uint DesignWidth, uint DesignHeight, int ScreenPixelsPerInch) {
      SlideViewControl.Init(new Size(DesignWidth, DesignHeight), ScreenPixelsPerInch);
    }

    /// <summary>
    /// Before CreateWindow has run this returns null.
    /// </summary>
    public SlideViewControlInterfaces.ISlideViewer SlideViewer {
      get { return SlideViewControl; }
    }
  #endregion
  }
}

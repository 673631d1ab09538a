/*
 * Declares the types exchanged over COM for loading images and for showing slides in a viewer. A
 * control exposes its ISlideViewer through ISlideViewControl. The viewer takes BitmapData structs
 * and XML strings for its content, and reports double-clicks back through an ISlideViewerEvents
 * sink that a caller registers.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;


namespace BraraVel
	{
	/// <summary>
	/// Values are separate bits, so they combine: 3 sets both RemoveEmptyMinutes and
	/// UseSecondHundredths.
	/// </summary>
	[Flags]
	public enum TimerFormatOptions
		{
		None = 0,
		RemoveEmptyMinutes = 0x0001,
		UseSecondHundredths = 0x0002
		}


	/// <summary>
	/// Sequential layout keeps the fields in declared order for native callers. Bits is a bare
	/// pointer with no length field, so the extent of the buffer has to be worked out from Stride
	/// and Height.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct BitmapData
		{
		public int Width;
		public int Height;
		public int BitsPerPixel;
		public IntPtr Bits;
		public int Stride;
		}
	
	
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("309E81BA-6C6C-418e-B434-F38412D65B08")]
	public interface IImageLoader
		{
		IImageBuffer  LoadImage(string ImagePath);
		}


	/// <summary>
	/// It has no members, so callers can only hold it and pass it along.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("5D0C6E43-2A8F-4B61-9C3E-7F1A2B4D8E90")]
	public interface IImageBuffer
		{
		}
	}


namespace SlideViewLib
	{
	/// <summary>
	/// IUnknown-only interfaces have no IDispatch, so late-bound clients cannot call them. Member
	/// order fixes the vtable slots, so reordering breaks binary compatibility.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("871C5AC9-3EB2-43BF-A1C2-71B860FC84EE")]
	public interface ISlideViewControl
		{
		SlideViewControlInterfaces.ISlideViewer SlideViewer {get;}
		void Init(
			uint DesignWidth, 
			uint DesignHeight, 
			int ScreenPixelsPerInch
			);
		}


	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("B3F1A8D2-6E4C-4A9B-8D7F-2C5E9A1B3D64")]
	public interface IWPFSourceAccess
		{
		uint CreateWindow(uint ParentWnd, int X, int Y, int Width, int Height);
		}
	}



namespace SlideViewControlInterfaces
	{
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("7E881CDE-4ABF-44C2-BD0F-2B85B9EF708D")]
	public interface ISlideViewer
		{
		bool UseDesignSize {get; set;}
		void Clear();
		void PutSlideBitmap(BraraVel.BitmapData data);
		void PutSlideItem(string SlideItemXmlStr);
		void PutCommonSlideProperties(string CommonSlidePropertiesXmlStr);
		string Caption {get; set;}
		void SetSlideViewerEvents(ISlideViewerEvents Events);
		}


	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("E6A2C9F4-1B7D-4E3A-A5C8-9D0F4B2E7A13")]
	public interface ISlideViewerEvents
		{
		void OnDblClick();
		}
	}

/*
 * Declares the display, motion, transition and advance modes, plus a flag set of full-screen
 * commands.
 */
using System;


namespace SlideShowUtils
	{
	public enum FrameFillMode {FitToFrame, StretchToFrame}
	}

namespace SlideShowProject
	{
	public enum MotionEffectType {None, Custom, List, RandomRange}
	public enum MotionEffectDurationType {Default, Custom}
	public enum AdvanceType {Automatic, Manual}
	public enum TransitionEffectType {None, Custom, Random}
	public enum PictureViewMode {Fit, Stretch, CropToFill, Tile}
	
	[Flags]
	public enum FullScreenCommands
		{
		/// <summary>
		/// Implicitly zero, meaning no command. fcCopy uses 0x10000, out of numeric order but still
		/// a distinct bit, so every member combines bitwise.
		/// </summary>
		fcNone,
		fcNext = 0x0000001,
		fcPrev = 0x0000002,
		fcFirstSlide = 0x0000004,
		fcLastSlide = 0x0000008,
		fcPause = 0x0000010,
		fcGoto = 0x0000020, 
		fcCopy = 0x0010000,
		fcSave  = 0x0000040,
		fcPrint  = 0x0000080,
		fcRotate  = 0x0000100,
		fcFitImage  = 0x0000200,
		fcStretchImage  = 0x0000400,
		fcShowInfo  = 0x0000800,
		fcShowCaptions  = 0x0001000,
		fcMute  = 0x0002000,
		fcVolume  = 0x0004000,
		fcClose  = 0x0008000,
		}
	}

/*
 * Small static helpers for XML attribute lookups, lenient parsing, a dictionary-based value map,
 * timer strings and packed ARGB colors. Most of them take a default and return it when input is
 * missing or malformed, so callers reading optional settings need no error handling. Doubles are
 * parsed with a fixed en-US culture so stored values read the same under any machine locale.
 */
using System;
using System.Xml.Linq;
using System.IO;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

namespace BraraVel
{
    ///<summary>
    ///  Utility classes and methods
    ///</summary>
    ///
    public static class Utils
    {
        public static string FixPath(string Path)
        {
            return Path.Replace('\\', '/');
        }

        /// <summary>
        /// A fixed en-US culture, so ParseDouble reads "1.5" with a dot as the decimal separator
        /// whatever the user's locale is.
        /// </summary>
        public static IFormatProvider UsCultureFormatter = new CultureInfo("en-US");

        public static Random RandomGen = new Random();

        public static double RandomFromRange(double Start, double End)
        {
            // NextDouble lies in [0, 1), so the result lies in [Start, End); with Start 2 and End
            // 4 a draw of 0.25 gives 2.5.
            return Start + (End - Start) * RandomGen.NextDouble();
        }
    }

    public static class XElementEx
    {
        public static string GetAttr(this XElement Element,
                                     string AttrName, string DefaultValue)
        {
            XAttribute Attribute = Element.Attribute(AttrName);
            if (Attribute != null)
                return Attribute.Value;
            
            return DefaultValue;
        }

        public static string GetAttr(this XElement Element, string AttrName)
        {
            return GetAttr(Element, AttrName, "");
        }

        public static string GetAttrByPath(this XElement Element,
                                           string AttrPath, string DefaultValue)
        {
            if (Element != null) {
                // Every part but the last names a child element, taking the first match, and the
                // last names an attribute. "Caption.Font.Size" reads attribute Size of the
                // Caption/Font child, and a path without dots reads an attribute of Element
                // itself. A null Element or any missing step yields DefaultValue.
                string[] Path = AttrPath.Split('.');
                XElement Child = Element;
                for (int i = 0; i < Path.Length - 1; i++) {
                    Child = Child.Element(Path[i]);
                    if (Child == null)
                        return DefaultValue;
                }
                string AttrName = Path[Path.Length-1];
                XAttribute Attribute = Child.Attribute(AttrName);
                if (Attribute != null)
                    return Attribute.Value;
            }
            return DefaultValue;
        }

        public static string GetAttrByPath(this XElement Element, string AttrPath)
        {
            return GetAttrByPath(Element, AttrPath, "");
        }
    }

    public static class Parsers
    {
        public static double ParseDouble(string S, double DefaultValue)
        {
            double Value;
            // NumberStyles.Float accepts a sign, a decimal point, an exponent and surrounding
            // spaces but no thousands separators; a null S fails TryParse and yields the default.
            if (! double.TryParse(S, NumberStyles.Float, Utils.UsCultureFormatter, out Value))
                Value = DefaultValue;
            return Value;
        }

        public static int ParseInt32(string S, int DefaultValue)
        {
            int Value;
            // Unlike ParseDouble, this uses the current culture's number rules.
            if (! int.TryParse(S, out Value)) 
                Value = DefaultValue;
            return Value;
        }

        public static long ParseInt64(string S, long DefaultValue)
        {
            long Value;
            if (! long.TryParse(S, out Value))
                Value = DefaultValue;
            return Value;
        }

        public static Size ParseSize(string S, Size DefaultSize)
        {
            Size Result = DefaultSize;
            // Expects "width;height", e.g. "800;600". Any other count of parts keeps DefaultSize,
            // a part that fails to parse keeps only that dimension's default, and a null S throws
            // here.
            string[] SSize = S.Split(';');
            if (SSize.Length == 2) {
                Result.Width = ParseDouble(SSize[0], Result.Width);
                Result.Height = ParseDouble(SSize[1], Result.Height);
            }
            return Result;
        }

        public static Color ParseColor(string S, Color DefaultColor)
        {
            // Skips the first character and reads four hex pairs as alpha, red, green and blue, so
            // at least nine characters are needed. A short, null or non-hex string lands in the
            // catch.
            try {
                return Color.FromArgb(
                    Byte.Parse(S.Substring(1, 2), NumberStyles.HexNumber),
                    Byte.Parse(S.Substring(3, 2), NumberStyles.HexNumber),
                    Byte.Parse(S.Substring(5, 2), NumberStyles.HexNumber),
                    Byte.Parse(S.Substring(7, 2), NumberStyles.HexNumber));
            } catch {
                return DefaultColor;
            }
        }

        public static string[] ParseSet(string s)
        {
            // Brackets and commas all act as separators and empty pieces are dropped, so "[a,b]"
            // gives "a" and "b"; spaces are kept, so "[a, b]" gives " b".
            return s.Split(new char[] {'[',']',','}, StringSplitOptions.RemoveEmptyEntries);
        }
    }

    public class TypeConverter<T1, T2> : Dictionary<T1, T2>
    {
        public T2 Convert(T1 Type1Value, T2 DefaultValue)
        {
            T2 Value;
            if (!TryGetValue(Type1Value, out Value))
                Value = DefaultValue;
            return Value;
        }
    }

    public static class TypeConverters
    {
        /// <summary>
        /// Keys compare case-sensitively, so "true" is not found and Convert returns the caller's
        /// default.
        /// </summary>
        public static TypeConverter<string, bool> BoolStringConverter = new TypeConverter<string, bool>
        {
            {"False", false},
            {"True", true}
        };
    }

    public static class FormattingUtils
    {
        private static IFormatProvider UsFormatProvider = CultureInfo.CreateSpecificCulture("en-US");

        public static string FormatTimerStr(double Seconds, TimerFormatOptions Options)
        {
            StringBuilder Builder = new StringBuilder();
            // Example: 3725.5 seconds gives Hours 1, leaving 125.5, then Minutes 2, leaving 5.5,
            // so the result is "01:02:05". D2 sets only a minimum width, so 100 hours prints
            // "100".
            int Hours = (int)Math.Truncate(Seconds) / 3600;
            if (Hours > 0) {
                Builder.AppendFormat("{0:D2}:", Hours);
                Seconds -= Hours * 3600;
            }
            int Minutes = (int)Math.Truncate(Seconds) / 60;
            // Minutes are always written once hours appear; when both are zero they are dropped
            // only if RemoveEmptyMinutes is set, so 42 seconds gives "00:42" by default and "42"
            // with that option.
            if (Hours > 0 || Minutes > 0 || ((Options & TimerFormatOptions.RemoveEmptyMinutes) != TimerFormatOptions.RemoveEmptyMinutes)) {
                Builder.AppendFormat("{0:D2}:", Minutes);
                Seconds -= Minutes * 60;
            }
            if ((Options & TimerFormatOptions.UseSecondHundredths) == TimerFormatOptions.UseSecondHundredths) {
                Builder.Append(Seconds.ToString("00.00", UsFormatProvider));
            } else {
                // Without hundredths the whole seconds are truncated, not rounded, so 59.6 formats
                // as "59".
                Builder.Append(Math.Truncate(Seconds).ToString("00"));
            }
            return Builder.ToString();
        }

        public static string FormatTimerStr(double Seconds)
        {
            return FormatTimerStr(Seconds, TimerFormatOptions.None);
        }
    }

    public class ColorUtils
    {
        public static Color Uint32ToWPFColor(uint argb)
        {
            byte A = (byte)((argb & 0xFF000000) >> 24);
            byte R = (byte)((argb & 0x00FF0000) >> 16);
            byte G = (byte)((argb & 0x0000FF00) >> 8);
            byte B = (byte)(argb & 0x000000FF);
            return Color.FromArgb(A, R, G, B);
        }

        public static uint WPFColorToUInt32(System.Windows.Media.Color c)
        {
            // Packs as 0xAARRGGBB, the inverse of Uint32ToWPFColor; A shifted by 24 goes negative
            // as an int when alpha is 128 or more, but the cast to uint keeps the same bit
            // pattern.
            return (uint)((((c.R << 16) | (c.G << 8) | c.B | (c.A << 24)) & 0xFFFFFFFF));
        }        
    }
}

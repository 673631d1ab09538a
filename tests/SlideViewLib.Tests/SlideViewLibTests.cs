/*
 * Checks helper behaviour with exact expected values: timer-string formatting, reading XML
 * attributes with fallbacks, string parsers and a bool converter, building motion items from a
 * random range or a list, and testing full-screen command flags. Each test calls static helpers
 * directly and shares no state, so the tests can run in any order.
 */
using System.Xml.Linq;
using BraraVel;
using SlideShowProject;
using Xunit;

namespace SlideViewLib.Tests
{
    // WPF does not run on Linux, so these tests touch no WPF type.
    public class FormattingTests
    {
        [Fact]
        public void FormatTimerStrTruncatesWholeSeconds()
        {
            // 3725.5 seconds is 1 hour, 2 minutes and 5.5 seconds; without options the half second
            // is dropped.
            Assert.Equal("01:02:05", FormattingUtils.FormatTimerStr(3725.5));
            // 119.6 gives 01:59, not 02:00, so seconds are truncated, and a zero hour part is left
            // out.
            Assert.Equal("01:59", FormattingUtils.FormatTimerStr(119.6));
            Assert.Equal("01:02:05.50", FormattingUtils.FormatTimerStr(3725.5, TimerFormatOptions.UseSecondHundredths));
            // RemoveEmptyMinutes drops the zero minute part, leaving only the seconds.
            Assert.Equal("07", FormattingUtils.FormatTimerStr(7.2, TimerFormatOptions.RemoveEmptyMinutes));
        }
    }

    public class ReadingTests
    {
        [Fact]
        public void AttributesByNameAndPathFallBackToTheDefault()
        {
            XElement Element = XElement.Parse("<C Empty=\"\"><Font Height=\"-16\" /></C>");
            // An attribute that is present but empty returns the empty string; only a missing one
            // returns the default.
            Assert.Equal("", Element.GetAttr("Empty", "x"));
            Assert.Equal("x", Element.GetAttr("Missing", "x"));
            // The dotted path walks to the child element Font, then reads its Height attribute.
            Assert.Equal("-16", Element.GetAttrByPath("Font.Height"));
            Assert.Equal("d", Element.GetAttrByPath("Shape.Font.Height", "d"));
            // The extension method accepts a null element and returns the default.
            Assert.Equal("d", ((XElement)null).GetAttrByPath("Font.Height", "d"));
        }

        [Fact]
        public void ParsersKeepTheDefaultOnABadValue()
        {
            Assert.Equal(1.5, Parsers.ParseDouble("1.5", 0));
            // A value that fails to parse returns the default unchanged.
            Assert.Equal(7, Parsers.ParseDouble("1,5x", 7));
            Assert.Equal(50000000L, Parsers.ParseInt64("50000000", 0));
            Assert.Equal(3L, Parsers.ParseInt64("", 3));
            // The brackets are stripped and the names are split on commas; "[]" yields no names.
            Assert.Equal(new[] { "fsBold", "fsItalic" }, Parsers.ParseSet("[fsBold,fsItalic]"));
            Assert.Empty(Parsers.ParseSet("[]"));
        }

        [Fact]
        public void TypeConverterFallsBackForAnUnknownKey()
        {
            Assert.True(TypeConverters.BoolStringConverter.Convert("True", false));
            // The lookup is case-sensitive, so "true" misses and returns the default.
            Assert.False(TypeConverters.BoolStringConverter.Convert("true", false));
        }
    }

    public class MotionTests
    {
        [Fact]
        public void RandomRangeDrawsEachValueFromItsOwnBounds()
        {
            // All four bounds are the same position, so any random draw must equal it, which makes
            // the result checkable.
            MotionEffectPosition From = new MotionEffectPosition(1.2, 0, 0.5, 10);
            MotionEffectPosition To = new MotionEffectPosition(1.2, 0, 0.5, 10);
            MotionEffectItem Item = SlideShowUtils.SlideShowUtils.CreateMotionItemFromRandomRange(
                new MotionEffectRandomRange(From, To, To, From));
            foreach (MotionEffectPosition Position in new[] { Item.StartingPosition, Item.EndingPosition }) {
                Assert.Equal(1.2, Position.Zoom, 9);
                Assert.Equal(0, Position.PanHorz, 9);
                Assert.Equal(0.5, Position.PanVert, 9);
                Assert.Equal(10, Position.RotateAngle, 9);
            }
            Assert.Equal(MotionEffectDurationType.Default, Item.DurationType);
        }

        [Fact]
        public void RandomItemFromListComesFromTheListOrIsDefault()
        {
            MotionEffectList List = new MotionEffectList();
            // An empty list yields a default-constructed item.
            Assert.Equal(new MotionEffectItem(), SlideShowUtils.SlideShowUtils.GetRandomMotionItemFromList(List));
            MotionEffectItem Only = new MotionEffectItem(new MotionEffectPosition(2, 0, 0, 0),
                new MotionEffectPosition(1, 0, 0, 0), System.TimeSpan.FromSeconds(3), MotionEffectDurationType.Custom);
            List.Add(Only);
            // With a single entry, every random pick must return it.
            Assert.Equal(Only, SlideShowUtils.SlideShowUtils.GetRandomMotionItemFromList(List));
        }
    }

    public class FullScreenCommandsTests
    {
        [Fact]
        public void HasFlagNeedsEveryQueriedBit()
        {
            FullScreenCommands Commands = FullScreenCommands.fcNext | FullScreenCommands.fcPause;
            Assert.True(FullScreenCommandsHelper.HasFlag(Commands, FullScreenCommands.fcPause));
            // Every queried bit must be set, and fcClose is not.
            Assert.False(FullScreenCommandsHelper.HasFlag(Commands, FullScreenCommands.fcPause | FullScreenCommands.fcClose));
            Assert.True(FullScreenCommandsHelper.HasFlag(Commands, FullScreenCommands.fcNone));
            Assert.False(FullScreenCommandsHelper.HasFlag(FullScreenCommands.fcGoto, FullScreenCommands.fcCopy));
        }
    }
}

/*
 * Holds four integer edges; the Thickness constructor truncates each double toward zero, so 2.9
 * becomes 2 and -1.5 becomes -1.
 */
namespace SlideViewControlInterfaces
{
    public struct Margins
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Margins(int ALeft, int ATop, int ARight, int ABottom)
        {
            Left = ALeft;
            Top = ATop;
            Right = ARight;
            Bottom = ABottom;
        }

        public Margins(System.Windows.Thickness Thickness)
        {
            Left = (int)Thickness.Left;
            Top = (int)Thickness.Top;
            Right = (int)Thickness.Right;
            Bottom = (int)Thickness.Bottom;
        }
    }
}

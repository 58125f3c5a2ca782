// Stand-in for the component library's Types unit: points, rectangles and sizes with their small routines.
namespace Elrevia.Vcl.Types
{
    public struct TPoint
    {
        public int X, Y;
        public TPoint(int X, int Y) { this.X = X; this.Y = Y; }
    }

    public struct TSmallPoint
    {
        public short x, y;
    }

    public struct TSize
    {
        public int cx, cy;
    }

    public struct TRect
    {
        public int Left, Top, Right, Bottom;
        public TRect(int Left, int Top, int Right, int Bottom) { this.Left = Left; this.Top = Top; this.Right = Right; this.Bottom = Bottom; }
        public TPoint TopLeft { get => new TPoint(Left, Top); set { Left = value.X; Top = value.Y; } }
        public TPoint BottomRight { get => new TPoint(Right, Bottom); set { Right = value.X; Bottom = value.Y; } }
        public int Width => Right - Left;
        public int Height => Bottom - Top;
    }

    public partial class Unit
    {
        public static TPoint Point(int X, int Y) => new TPoint(X, Y);
        public static TRect Rect(int Left, int Top, int Right, int Bottom) => new TRect(Left, Top, Right, Bottom);
        public static TRect Bounds(int ALeft, int ATop, int AWidth, int AHeight) => new TRect(ALeft, ATop, ALeft + AWidth, ATop + AHeight);
        public static bool PtInRect(TRect Rect, TPoint P) => P.X >= Rect.Left && P.X < Rect.Right && P.Y >= Rect.Top && P.Y < Rect.Bottom;
        public static bool OffsetRect(ref TRect Rect, int DX, int DY)
        {
            Rect.Left += DX; Rect.Right += DX; Rect.Top += DY; Rect.Bottom += DY;
            return true;
        }
    }
}

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace Elrevia.Together.DiagramBasics.Util{
	public class Win32Drawing
	{
		/// <summary>
		/// Raster operation passed to SetROP2 before every outline is drawn; every helper in this
		/// class draws with the same mode.
		/// </summary>
		static int drawMode = 10;
		public enum Bool
		{
			False = 0,
			True = 1
		}

		/// <summary>
		/// Thin P/Invoke wrappers over GDI; callers pass a device context obtained from
		/// Graphics.GetHdc and must release it before using the Graphics object again.
		/// </summary>
		[DllImport("gdi32.dll", CharSet=CharSet.Auto)]
		public static extern IntPtr SelectObject(
			IntPtr hDC,         // handle to DC
			IntPtr hObject      // handle to object
			);

		[DllImport("gdi32.dll", CharSet=CharSet.Auto)]
		public static extern IntPtr DeleteObject(
			IntPtr hObject   // handle to graphic object
			);
		
		[DllImport("gdi32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern int SetROP2(
			IntPtr hdc,    // handle to DC
			int fnDrawMode // drawing mode
			);

		[DllImport("gdi32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern Bool MoveToEx(
			IntPtr hdc,         // handle to device context
			int x,              // x-coordinate of new current position
			int y,              // y-coordinate of new current position
			IntPtr lastPoint  // address of old current position
			);

		[DllImport("gdi32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern Bool LineTo(
			IntPtr hdc,  // device context handle
			int x,  // x-coordinate of line's ending point
			int y   // y-coordinate of line's ending point
			);
		
		[DllImport("gdi32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern IntPtr CreatePen(
			int type,      // pen style
			int width,     // pen width
			int color  // pen color
			);
		
		/// <summary>
		/// GDI pen style codes: any non-solid System.Drawing dash style collapses to the single
		/// dashed style, so custom dash patterns are lost here.
		/// </summary>
		public static int dashPen  = 1;
		public static int solidPen = 0;
		
		[DllImport("gdi32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern IntPtr CreateSolidBrush(int color);
		
		[ DllImport("gdi32.dll", CharSet=CharSet.Auto, SetLastError=true) ]
		public static extern Bool Rectangle(
			IntPtr hdc,  // handle to device context
			int x1,  // x-coord of upper-left corner of rectangle
			int y1,  // y-coord of upper-left corner of rectangle
			int x2,  // x-coord of lower-right corner of rectangle
			int y2   // y-coord of lower-right corner of rectangle
			);
		
		[DllImport("gdi32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern Bool Ellipse(
			IntPtr hdc,  // handle to DC
			int x1,  // x-coord of bounding rectangle's upper-left corner
			int y1,  // y-coord of bounding rectangle's upper-left corner
			int x2,  // x-coord of bounding rectangle's lower-right corner
			int y2   // y-coord of bounding rectangle's lower-right corner
			);

		[DllImport("gdi32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern Bool Arc(
			IntPtr hdc,     // device context handle
			int x1,         // x-coord of bounding rectangle's upper-left vertex
			int y1,         // u-coord of bounding rectangle's upper-left vertex
			int x2,         // x-coord of bounding rectangle's lower-right vertex
			int y2,         // y-coord of bounding rectangle's lower-right vertex
			int xs,         // x-coord of ray's intersection with to the arc
			int ys,         // y-coord of ray's intersection with to the arc
			int xe,         // x-coord of ray's intersection with to the arc
			int ye  // y-coord of ray's intersection with to the arc
			);
		
		/// <summary>
		/// Each helper creates a GDI pen, selects it, draws, deletes the pen, then releases the DC;
		/// GetHdc locks the Graphics, so no managed drawing may happen in between.
		/// </summary>
		public static void Rectangle( Pen pen, Graphics g, int left, int top, int right, int bottom )
		{
			int type = (pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Solid) ? solidPen : dashPen;
			IntPtr hDC = g.GetHdc();
			// Pen width is truncated to int, so a width of 1.5 becomes 1.
			IntPtr hPen=Win32Drawing.CreatePen(type, (int)pen.Width, ConvertColor( pen.Color ));
			// The previously selected object is restored before the pen is deleted, so the pen is
			// no longer selected in the DC.
			IntPtr hOldPen = SelectObject(hDC, hPen);
			SetROP2(hDC, drawMode);
			Rectangle(hDC, left, top, right, bottom);
			SelectObject(hDC, hOldPen);
			DeleteObject(hPen);
			g.ReleaseHdc(hDC);
		}

		public static void Ellipse( Pen pen, Graphics g, int left, int top, int right, int bottom )
		{
			int type = (pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Solid) ? solidPen : dashPen;
			IntPtr hDC = g.GetHdc();
			IntPtr hPen=Win32Drawing.CreatePen(type, (int)pen.Width, ConvertColor( pen.Color ));
			IntPtr hOldPen = SelectObject(hDC, hPen);
			SetROP2(hDC, drawMode);
			Ellipse(hDC, left, top, right, bottom);
			SelectObject(hDC, hOldPen);
			DeleteObject(hPen);
			g.ReleaseHdc(hDC);
		}
		
		public static void Arc( Pen pen, Graphics g, int left, int top, int right, int bottom, 
			int sx, int sy, int ex, int ey) 
		{
			int type = (pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Solid) ? solidPen : dashPen;
			IntPtr hDC = g.GetHdc();
			IntPtr hPen=Win32Drawing.CreatePen(type, (int)pen.Width, ConvertColor( pen.Color ));
			IntPtr hOldPen = SelectObject(hDC, hPen);
			SetROP2(hDC, drawMode);
			Arc(hDC, left, top, right, bottom, sx, sy, ex, ey);
			SelectObject(hDC, hOldPen);
			DeleteObject(hPen);
			g.ReleaseHdc(hDC);
		}
		
		/// <summary>
		/// Only the brush is replaced; the outline uses whatever pen the DC already holds.
		/// </summary>
		public static void FillRectangle( Color color, Graphics g, int left, int top, int right, int bottom ) 
		{
			IntPtr hDC = g.GetHdc();
			IntPtr hBrush = Win32Drawing.CreateSolidBrush(ConvertColor(color));
			IntPtr hOldBrush = SelectObject(hDC, hBrush);
			SetROP2(hDC, drawMode);
			Rectangle(hDC, left, top, right, bottom);
			SelectObject(hDC, hOldBrush);
			DeleteObject(hBrush);
			g.ReleaseHdc(hDC);
		}
		
		public static void Line( Pen pen, Graphics g, int x1, int y1, int x2, int y2 )
		{
			int type = (pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Solid) ? solidPen : dashPen;
			IntPtr hDC = g.GetHdc();
			IntPtr hPen=Win32Drawing.CreatePen(type, (int)pen.Width, ConvertColor( pen.Color ));
			IntPtr hOldPen = SelectObject(hDC, hPen);
			SetROP2(hDC, drawMode);
			MoveToEx(hDC, x1, y1, IntPtr.Zero);
			LineTo(hDC, x2, y2);
			SelectObject(hDC, hOldPen);
			DeleteObject(hPen);
			g.ReleaseHdc(hDC);
		}
		
		public static void Polygon( Pen pen, Graphics g, Point[] pts )
		{
			int type = (pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Solid) ? solidPen : dashPen;
			IntPtr hDC = g.GetHdc();
			IntPtr hPen=Win32Drawing.CreatePen(type, (int)pen.Width, ConvertColor(pen.Color));
			IntPtr hOldPen = SelectObject(hDC, hPen);
			SetROP2(hDC, drawMode);
			
			// Requires at least one point; an empty array throws. The outline is not closed unless
			// the last point repeats the first.
			MoveToEx(hDC, pts[0].X, pts[0].Y, IntPtr.Zero);
			for ( int i=1; i< pts.Length; i++ ) {
				LineTo(hDC, pts[i].X, pts[i].Y);
			}
			SelectObject(hDC, hOldPen);
			
			DeleteObject(hPen);
			g.ReleaseHdc(hDC);
		}
		
		/// <summary>
		/// GDI expects a COLORREF with red in the low byte, while ToArgb puts blue there; alpha is
		/// forced to zero so only the RGB channels are passed on.
		/// </summary>
		public static int ConvertColor( Color clr )
		{
			return Color.FromArgb( 0, clr.B, clr.G, clr.R ).ToArgb();
		}
		
	}
}

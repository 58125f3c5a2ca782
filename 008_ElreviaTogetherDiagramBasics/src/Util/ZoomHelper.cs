/*
 * Converts between unscaled coordinates and zoomed drawing coordinates for a float zoom factor.
 * scale multiplies and keeps float precision, roundScale and ceilScale multiply and snap to whole
 * pixels, and unscale divides to map zoomed positions back. Overloads for points, sizes,
 * rectangles and arrays apply the int or float overload to each component on its own, so a
 * rectangle's size is rounded separately from its position. Every method is static and returns a
 * new value.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Elrevia.Together.DiagramBasics.Util{
	public class ZoomHelper
	{
		/// <summary>
		/// Divides and rounds with Math.Round's default to-even rule on midpoints: unscale(5, 2f)
		/// gives 2.5 and returns 2, while unscale(7, 2f) gives 3.5 and returns 4.
		/// </summary>
		public static int unscale ( int x, float myScale ) {
			return (int)System.Math.Round(x / myScale);
		}
			
		public static Point unscale ( Point toScale, float myScale ) {
			return new Point(unscale(toScale.X, myScale), unscale(toScale.Y, myScale));
		}

		public static Size unscale ( Size toScale, float myScale ) {
			return new Size(unscale(toScale.Width, myScale), unscale(toScale.Height, myScale));
		}

		public static Rectangle unscale ( Rectangle toScale, float myScale ) {
			return new Rectangle(
				unscale(toScale.X, myScale), unscale(toScale.Y, myScale),
				unscale(toScale.Width, myScale), unscale(toScale.Height, myScale));
		}

		/// <summary>
		/// Rounds the product the same way as unscale, so roundScale(3, 1.5f) gives 4.5 and returns
		/// 4.
		/// </summary>
		public static int roundScale ( int x, float myScale ) {
			return (int)System.Math.Round(x * myScale);
		}

		public static int roundScale ( float x, float myScale ) {
			return (int)System.Math.Round(x * myScale);
		}

		/// <summary>
		/// Always rounds up, so ceilScale(3, 1.5f) returns 5 where roundScale returns 4.
		/// </summary>
		public static int ceilScale ( int x, float myScale ) {
			return (int)System.Math.Ceiling(x * myScale);
		}
			
		public static float scale ( int x, float myScale ) {
			return x * myScale;
		}

		public static float scale ( float x, float myScale ) {
			return x * myScale;
		}

		public static Point roundScale ( Point toScale, float myScale ) {
			return new Point(roundScale(toScale.X, myScale), roundScale(toScale.Y, myScale));
		}
		
		public static Point ceilScale ( Point toScale, float myScale ) {
			return new Point(ceilScale(toScale.X, myScale), ceilScale(toScale.Y, myScale));
		}

		public static PointF scale ( Point toScale, float myScale ) {
			return new PointF(scale(toScale.X, myScale), scale(toScale.Y, myScale));
		}

		public static PointF scale ( PointF toScale, float myScale ) {
			return new PointF(scale(toScale.X, myScale), scale(toScale.Y, myScale));
		}

		public static Size roundScale ( Size toScale, float myScale ) {
			return new Size(roundScale(toScale.Width, myScale), roundScale(toScale.Height, myScale));
		}
		
		public static Size ceilScale ( Size toScale, float myScale ) {
			return new Size(ceilScale(toScale.Width, myScale), ceilScale(toScale.Height, myScale));
		}

		public static SizeF scale ( Size toScale, float myScale ) {
			return new SizeF(scale(toScale.Width, myScale), scale(toScale.Height, myScale));
		}

		public static SizeF scale ( SizeF toScale, float myScale ) {
			return new SizeF(scale(toScale.Width, myScale), scale(toScale.Height, myScale));
		}

		public static Rectangle roundScale ( Rectangle rect, float myScale ) {
			return new Rectangle(
				roundScale(rect.X, myScale), roundScale(rect.Y, myScale),
				roundScale(rect.Width, myScale), roundScale(rect.Height, myScale));
		}

		public static Rectangle roundScale ( RectangleF rect, float myScale ) {
			return new Rectangle(
				roundScale(rect.X, myScale), roundScale(rect.Y, myScale),
				roundScale(rect.Width, myScale), roundScale(rect.Height, myScale));
		}

		/// <summary>
		/// Only width and height are rounded up; X and Y go through roundScale, so the origin snaps
		/// to the nearest pixel while the size keeps its full zoomed extent.
		/// </summary>
		public static Rectangle ceilScale ( Rectangle rect, float myScale ) {
			return new Rectangle(
				roundScale(rect.X, myScale), roundScale(rect.Y, myScale),
				ceilScale(rect.Width, myScale), ceilScale(rect.Height, myScale));
		}

		public static RectangleF scale ( Rectangle rect, float myScale ) {
			return new RectangleF(
				scale(rect.X, myScale), scale(rect.Y, myScale),
				scale(rect.Width, myScale), scale(rect.Height, myScale));
		}

		public static RectangleF scale ( RectangleF rect, float myScale ) {
			return new RectangleF(
				scale(rect.X, myScale), scale(rect.Y, myScale),
				scale(rect.Width, myScale), scale(rect.Height, myScale));
		}
			
		public static PointF[] scale ( Point[] toScale, float myScale ) {
			PointF[] result = new PointF[toScale.Length];
			for (int i = 0; i < toScale.Length; ++i) {
				result[i] = scale(toScale[i], myScale);
			}
			return result;
		}

		public static PointF[] scale ( PointF[] toScale, float myScale ) {
			PointF[] result = new PointF[toScale.Length];
			for (int i = 0; i < toScale.Length; ++i) {
				result[i] = scale(toScale[i], myScale);
			}
			return result;
		}

		/// <summary>
		/// The source Size is multiplied and the result is given in pixels, whatever unit the
		/// source font used.
		/// </summary>
		public static Font scale ( Font toScale, float myScale ) {
			return new Font(toScale.Name, scale(toScale.Size, myScale), toScale.Style, GraphicsUnit.Pixel);
		}
			
		/// <summary>
		/// The width is held at no less than 1, so a small zoom still gives a visible pen. Dash
		/// style and pattern are copied only when the source is not solid, and only color, width
		/// and dash settings carry over.
		/// </summary>
		public static Pen scale ( Pen toScale, float myScale ) {
			float width = scale(toScale.Width, myScale);
			if (width < 1.0f) {
				width = 1.0f;
			} 
			Pen result = new Pen(toScale.Color, width);
			if (toScale.DashStyle != DashStyle.Solid) {
				result.DashStyle = toScale.DashStyle;
				result.DashPattern = toScale.DashPattern;
			}
			return result;
		}

		/// <summary>
		/// X and Y are divided by the factor through unscale, not multiplied, turning a zoomed
		/// position into unscaled coordinates; button, clicks and delta pass through unchanged.
		/// </summary>
		public static System.Windows.Forms.MouseEventArgs scale (System.Windows.Forms.MouseEventArgs toScale, float myScale) {
			return new System.Windows.Forms.MouseEventArgs(toScale.Button, toScale.Clicks, unscale(toScale.X, myScale), unscale(toScale.Y, myScale), toScale.Delta);
		}

		/// <summary>
		/// As with the mouse overload, only X and Y are unscaled; data, key state and effects are
		/// copied.
		/// </summary>
		public static System.Windows.Forms.DragEventArgs scale (System.Windows.Forms.DragEventArgs toScale, float myScale) {
			return new System.Windows.Forms.DragEventArgs(toScale.Data, toScale.KeyState, unscale(toScale.X, myScale), unscale(toScale.Y, myScale), toScale.AllowedEffect, toScale.Effect);
		}
	}
}

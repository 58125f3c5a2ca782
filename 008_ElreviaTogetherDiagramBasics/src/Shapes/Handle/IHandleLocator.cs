using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Common;

namespace Elrevia.Together.DiagramBasics.Shapes.Handle
{
	/// <summary>
	/// Locator interface for Handles
	/// </summary>
	public interface IHandleLocator
	{

		/// <summary>
		/// Return the relative location where this Handle should be
		/// drawn within the space specified by the given Rectangle.
		/// If the bounds are interpreted as absolute coordinates, then
		/// the returned Point also contains absolute coordinates. If the bounds are
		/// interpreted as relative coordinates (e.g. from the origin of a Figure),
		/// a Point relative to that origin returned.
		/// </summary>
		/// <param name="bounds">Containing bounds</param>
		/// <returns>Return the relative location where this Handle should be drawn within the
		///          specified bounds</returns>
		PointF getLocation(Rectangle bounds);


		/// <summary>
		/// Sets the location of this Handle to the given Point. 
		/// If an absolute Point is given, then it should be converted to 
		/// a relative location. If a relative Point is given, its location
		/// should be set directly.
		/// </summary>
		/// <param name="point"></param>
		void setPoint(PointF point);
	}
}

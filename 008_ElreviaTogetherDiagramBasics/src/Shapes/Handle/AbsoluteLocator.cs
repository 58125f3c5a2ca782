using System.Drawing;
using Elrevia.Together.DiagramBasics.Shapes.Handle;
using Elrevia.Together.DiagramBasics.Shapes.Handle.Behaviours;
using Elrevia.Together.DiagramBasics.Shapes.Handle.UI;
using Elrevia.Together.DiagramBasics.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Handle;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.UI.Events;

namespace Elrevia.Together.DiagramBasics.Shapes.Handle 
{ 
	/// <summary>
	/// Locates the handle at an absolute distance relative to the top left corner of the shape's bounds.
	/// </summary>
	public class AbsoluteLocator : IHandleLocator
	{
		/// <summary>
		/// Offset in pixels from the bounds' top-left corner; it does not scale with the bounds
		/// size.
		/// </summary>
		private PointF offset = PointF.Empty;

		public AbsoluteLocator(PointF absPoint)
		{
			setPoint(absPoint);
		}

		public void setPoint(PointF absPoint)
		{
			this.offset = absPoint;
		}

		public PointF getLocation(Rectangle bounds)
		{
			// E.g. bounds at (10,20) with offset (5,3) give (15,23), whatever the width and
			// height.
			return new PointF(bounds.X + offset.X, bounds.Y + offset.Y);
		}
	}
} 

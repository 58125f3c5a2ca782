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
	/// Locates the handle at a relative distance to the top left corner of the shape's bounds. 
	/// 
	/// The relative distance could be any point in the shape's bounds or even outside.
	/// </summary>
	public class RelativeLocator : IHandleLocator
	{
		/// <summary>
		/// Fractions of the bounds' width and height; 0 and 1 mark the edges, and values outside
		/// that range place the handle outside the bounds.
		/// </summary>
		private PointF p = PointF.Empty;
		
		/// <summary> prepared slots for normalized handle coordinates</summary>
		public static RelativeLocator S  = new RelativeLocator(new PointF(0.5f, 1)); //Front
		public static RelativeLocator N  = new RelativeLocator(new PointF(0.5f,0)); //Back
		public static RelativeLocator E  = new RelativeLocator(new PointF(1, 0.5f)); //Right
		public static RelativeLocator W  = new RelativeLocator(new PointF(0, 0.5f)); //Left
		public static RelativeLocator SE = new RelativeLocator(new PointF(1, 1)); //FR
		public static RelativeLocator SW = new RelativeLocator(new PointF(0,1)); //FL
		public static RelativeLocator NE = new RelativeLocator(new PointF(1, 0)); //BR
		public static RelativeLocator NW = new RelativeLocator(new PointF(0, 0)); //BL


		public RelativeLocator(PointF relPoint)
		{
			setPoint(relPoint);
		}

		public void setPoint(PointF relPoint)
		{
			this.p = relPoint;		
		}

		public PointF getLocation(Rectangle bounds)
		{
			// E.g. bounds (10,20,100,40) with p (0.5,1) give (60,60), the bottom-centre point.
			return new PointF(bounds.X + bounds.Width * p.X, bounds.Y + bounds.Height * p.Y);
		}
	}
} 

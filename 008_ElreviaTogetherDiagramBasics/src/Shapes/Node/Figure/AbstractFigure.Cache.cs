using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
	public abstract partial class AbstractFigure
	{
		/// <summary>
		/// Remembers the bounds the geometry was last calculated for (see isBoundsCached).
		/// </summary>
		protected void cacheBounds(Rectangle bounds)
		{
			this.bounds = bounds;
		}
	}
}

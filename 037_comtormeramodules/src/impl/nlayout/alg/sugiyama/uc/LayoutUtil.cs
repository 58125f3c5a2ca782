using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.uc
{
	/// <summary>Shape and moves of a group of vertices and edges, given as two iterators (either may be null).</summary>
	public abstract class LayoutUtil
	{
		/// <summary>The box covering every element, or null when there is none.</summary>
		public static java.awt.Rectangle getGraphElementsCumulativeShape(java.util.Iterator vertices, java.util.Iterator edges)
		{
			java.util.ArrayList bounds = new java.util.ArrayList();
			for (java.util.Iterator elements = vertices; elements != null && elements.hasNext(); )
			{
				bounds.add(((GraphElement) elements.next()).getBounds());
			}
			for (java.util.Iterator elements = edges; elements != null && elements.hasNext(); )
			{
				bounds.add(((GraphElement) elements.next()).getBounds());
			}
			return BoxInfo.joinBoxes(bounds);
		}

		public static void applyParallelTranslation(java.util.Iterator vertices, java.util.Iterator edges, java.awt.Point moveVector)
		{
			for (java.util.Iterator elements = vertices; elements != null && elements.hasNext(); )
			{
				((GraphElement) elements.next()).applyParallelTranslation(moveVector);
			}
			for (java.util.Iterator elements = edges; elements != null && elements.hasNext(); )
			{
				((GraphElement) elements.next()).applyParallelTranslation(moveVector);
			}
		}
	}
}

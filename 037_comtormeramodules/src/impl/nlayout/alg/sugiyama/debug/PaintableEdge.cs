/*
 * Wraps a graph edge so a debug canvas can draw its body in dark gray and learn how far right and
 * down the edge's bounding rectangle reaches.
 */
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.geometry;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.debug
{
	using Edge = com.tormera.modules.nlayout.graph.Edge;
	public class PaintableEdge:Paintable
	{
		private Edge edge;
		
		public PaintableEdge(Edge edge)
		{
			this.edge = edge;
		}
		
		public virtual void  paint(java.awt.Graphics g)
		{
			if (edge == null || edge.bodyIsEmpty())
				return ;
            // Saves the current color and restores it after drawing, so painters that run later
            // keep their own color. A null edge or one with an empty body draws nothing.
            java.awt.Color oldColor = g.getColor();
			g.setColor(com.tormera.modules.impl.nlayout.alg.sugiyama.debug.Const.DARK_GRAY);
			edge.getBody().paint(g);
			g.setColor(oldColor);
		}
		
		public virtual int getPaintableXBound()
		{
			java.awt.Rectangle rect = edge.getBounds();
			return rect.x + rect.width;
		}
		
		public virtual int getPaintableYBound()
		{
			java.awt.Rectangle rect = edge.getBounds();
			return rect.y + rect.height;
		}
	}
}

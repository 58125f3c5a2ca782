/*
 * Draws a graph vertex as a dark gray outline labeled with its id. When the vertex data is an
 * SVertexInfo, that info paints its own extras inside the same color scope. Each bound takes the
 * larger of the rectangle's far edge and the info's reported bound, so a canvas sized from these
 * bounds fits both.
 */
using System;
using com.tormera.modules.nlayout.graph;


using com.tormera.modules.impl.nlayout.alg.sugiyama.structure;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.debug
{
    using Vertex = com.tormera.modules.nlayout.graph.Vertex;
    using SVertexInfo = com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SVertexInfo;
    public class PaintableVertex : Paintable
    {
        private Vertex vertex;

        public PaintableVertex(Vertex vertex)
        {
            this.vertex = vertex;
        }

        public virtual void paint(java.awt.Graphics g)
        {
            if (vertex == null)
                return;
            java.awt.Color oldColor = g.getColor();
            g.setColor(com.tormera.modules.impl.nlayout.alg.sugiyama.debug.Const.DARK_GRAY);
			
            g.drawRect(vertex.getX(), vertex.getY(), vertex.getWidth(), vertex.getHeight());
			// The id sits a quarter of the width and height in from the top-left corner; a 40 by
			// 20 vertex at (0,0) is labeled at (10,5).
			g.drawString("" + vertex.getId(), vertex.getX() + vertex.getWidth() / 4,
				vertex.getY() + vertex.getHeight() / 4);
			SVertexInfo info = getVertexInfo();
			if (info != null)
				info.paint(g);
			g.setColor(oldColor);
		}
		
		/// <summary>
		/// Returns the vertex data only when it is an SVertexInfo. Any other data, or null, yields
		/// null, so painting and the bounds fall back to the rectangle alone.
		/// </summary>
		private SVertexInfo getVertexInfo()
		{
			System.Object infoObject = vertex.getData();
			if (!(infoObject is SVertexInfo))
				return null;
			return ((SVertexInfo) infoObject);
		}
		
		public virtual int getPaintableXBound()
		{
			if (vertex == null)
				return 0;
			SVertexInfo paintableInfo = getVertexInfo();
			if (paintableInfo != null)
				return System.Math.Max(paintableInfo.getPaintableXBound(), vertex.getX() + vertex.getWidth());
			return vertex.getX() + vertex.getWidth();
		}
		
		public virtual int getPaintableYBound()
		{
			if (vertex == null)
				return 0;
			SVertexInfo paintableInfo = getVertexInfo();
			if (paintableInfo != null)
				return System.Math.Max(paintableInfo.getPaintableYBound(), vertex.getY() + vertex.getHeight());
			return vertex.getY() + vertex.getHeight();
		}
	}
}

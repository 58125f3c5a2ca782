/*
 * Marks a point with a tiny filled dot and an optional text label, and reports the point itself as
 * its painting extent. A null point draws nothing and reports 0 for both bounds.
 */
using System;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.debug
{
	public class PaintablePoint:Paintable
	{
		private java.awt.Point p;
		private System.String text;
		
		public PaintablePoint(java.awt.Point p, System.String text)
		{
			this.p = p;
			this.text = text;
		}
		
		public PaintablePoint(java.awt.Point p):this(p, "")
		{
		}
		
		public virtual void  paint(java.awt.Graphics g)
		{
			if (p == null)
				return ;
            // A 2 by 2 oval is centered on p, and the label starts 2 pixels up and left of it.
            g.fillOval(p.x - 1, p.y - 1, 2, 2);
            g.drawString(text, p.x - 2, p.y - 2);
		}
		
		public virtual int getPaintableXBound()
		{
			if (p == null)
				return 0;
			return p.x;
		}
		
		public virtual int getPaintableYBound()
		{
			if (p == null)
				return 0;
			return p.y;
		}
	}
}

using System;
using com.ms.vjsharp.cor;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;
namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	
	
	/// <summary> Class encapsulates the features of building separate line pieces out
	/// of the sequence of points.
	/// 
	/// </summary>
	[JavaFlags(48)]public sealed partial class LineTracer
	{
		/// <summary>The last point added, and the one before it that starts the current line.</summary>
		private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point jm;
		private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point b;
		private LinesManager manager;
		private Edge edge;
		
		public LineTracer()
		{
			manager = null;
			edge = null;
			jm = null;
			b = null;
		}
		
		public void  start(LinesManager linesManager, Edge edge)
		{
			this.manager = linesManager;
			this.edge = edge;
			// Clears points left over from an earlier trace of the same edge before new bends are
			// collected.
			edge.resetPoints();
			this.jm = null;
			b = null;
		}
		
		public void  addPoint(Point p)
		{
			if (jm == null)
			{
				// it was the very first point in layout
				jm = p;
			}
			else if (p.x != jm.x || p.y != jm.y)
			{
				if (b == null)
				{
					// it was a second point in layout
					b = jm;
					jm = p;
				}
				else if (b.x == jm.x && p.x == jm.x || b.y == jm.y && p.y == jm.y)
				{
					// middle point of a line
					jm = p;
				}
				else
				{
					// jm is an endpoint of some line
					// building line
					edge.addPoint((LayoutPoint) b);
					if (manager != null)
					{
						// The first point added is the edge start, not a bend, so only points
						// after it are passed to the manager.
						if (edge.getPointCount() > 1)
						{
							manager.add(b);
						}
						Line line = new Line(b.x, b.y, jm.x, jm.y, (System.Object) edge);
						manager.add(line);
					}
					b = jm;
					jm = p;
				}
			}
		}
		
		public void  finish()
		{
			// Assumes at least two distinct points were added; otherwise b is still null.
			edge.addPoint((LayoutPoint) b);
			edge.addPoint((LayoutPoint) jm);
			if (manager != null)
			{
				// With two or fewer points b is the start point, so it is not registered as a
				// bend.
				if (edge.getPointCount() > 2)
				{
					manager.add(b);
				}
				Line line = new Line(b.x, b.y, jm.x, jm.y, (System.Object) edge);
				manager.add(line);
			}
		}
	}
}

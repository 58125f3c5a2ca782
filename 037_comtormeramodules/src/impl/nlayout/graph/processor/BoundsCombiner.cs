/*
 * For each element that passes the inherited non-null check, records its bounds, skipping elements
 * whose getBounds returns null. getResult merges the gathered rectangles with BoxInfo.joinBoxes.
 * The list keeps growing across runs of the same instance.
 */
using System;
using com.ms.vjsharp.cor;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.graph.processor
{
	public abstract class BoundsCombiner : SequenceTraverser
	{
		[JavaFlags(0)]
		public java.util.ArrayList myBounds;
		
		public abstract override java.util.Iterator elements();
		
		public override void  doAction(GraphElement graphElement)
		{
			java.awt.Rectangle graphElementBounds = graphElement.getBounds();
			if (graphElementBounds != null)
				myBounds.add(graphElementBounds);
		}
		
		public override System.Object getResult()
		{
			return BoxInfo.joinBoxes(myBounds);
		}
		
		public BoundsCombiner()
		{
			myBounds = new java.util.ArrayList();
		}
	}
}

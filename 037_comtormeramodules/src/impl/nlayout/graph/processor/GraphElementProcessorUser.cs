/*
 * Drives a GraphElementProcessor: it walks the processor's own elements and applies doAction to
 * each one that passes checkCondition.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.graph.processor
{
	public abstract class GraphElementProcessorUser
	{
		/// <summary>
		/// Returns at once for a null processor or a null iterator. Elements are visited in
		/// iterator order and cast to GraphElement, so the iterator must yield only graph elements
		/// or null.
		/// </summary>
		public static void  process(GraphElementProcessor graphElementProcessor)
		{
			if (graphElementProcessor == null)
				return ;
			java.util.Iterator iterator = graphElementProcessor.elements();
			if (iterator == null)
				return ;
			while (iterator.hasNext())
			{
				GraphElement graphElement = (GraphElement) iterator.next();
				if (graphElementProcessor.checkCondition(graphElement))
					graphElementProcessor.doAction(graphElement);
			}
		}
		/// <exception cref="java.lang.CloneNotSupportedException"></exception>
		[JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}

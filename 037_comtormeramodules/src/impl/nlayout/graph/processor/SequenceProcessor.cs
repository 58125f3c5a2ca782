/*
 * Base class for walks done only for their side effects: subclasses supply the elements and the
 * action, and getResult returns null.
 */
using System;
using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.graph.processor
{
	public abstract class SequenceProcessor : SequenceTraverser
	{
		public abstract override void  doAction(GraphElement graphElement);
		public abstract override java.util.Iterator elements();
		public override System.Object getResult()
		{
			return null;
		}
	}
}

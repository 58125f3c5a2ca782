/*
 * Base class for processors whose default checkCondition accepts every non-null element. As a
 * result, GraphElementProcessorUser.process skips nulls from elements() unless a subclass
 * overrides the check. Subclasses supply the element source, the action and the result.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.graph.processor
{
	[JavaInterfaces("1;com/tormera/modules/impl/nlayout/graph/processor/GraphElementProcessor;")]
	public abstract class SequenceTraverser : GraphElementProcessor
	{
		public abstract void  doAction(GraphElement graphElement);
		public abstract System.Object getResult();
		public abstract java.util.Iterator elements();
		public virtual bool checkCondition(GraphElement graphElement)
		{
			return !(graphElement == null);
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

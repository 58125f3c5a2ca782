/*
 * Collects into a list every element that passes the subclass's checkCondition. Subclasses supply
 * elements() and the condition; GraphElementProcessorUser.process drives the walk, and getResult
 * hands back the list itself. The list is created once in the constructor and never cleared, so
 * running the same instance twice gathers the elements of both runs.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.graph.processor
{
	[JavaInterfaces("1;com/tormera/modules/impl/nlayout/graph/processor/GraphElementProcessor;")]
	public abstract class ArrayPacker : GraphElementProcessor
	{
		[JavaFlags(4)]
		public java.util.ArrayList myPackedArray;
		public abstract bool checkCondition(GraphElement graphElement);
		public abstract java.util.Iterator elements();
		public virtual void  doAction(GraphElement graphElement)
		{
			myPackedArray.add(graphElement);
		}
		public virtual System.Object getResult()
		{
			return myPackedArray;
		}
		public ArrayPacker()
		{
			myPackedArray = new java.util.ArrayList();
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

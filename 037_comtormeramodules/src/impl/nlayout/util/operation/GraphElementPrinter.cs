/*
 * Prints an object as its graph element id, or "null" for null. Any non-null object must be a
 * GraphElement, because it is cast.
 */
using System;

namespace com.tormera.modules.impl.nlayout.util.operation {

public class GraphElementPrinter : ObjectPrinter
{
	public virtual System.String print(Object obj)
	{
		return (obj != null?new java.lang.StringBuffer().append("").append(((com.tormera.modules.nlayout.graph.GraphElement)obj).getId()).ToString():"null");
	}

	public GraphElementPrinter()
	{
	}
} // GraphElementPrinter
}

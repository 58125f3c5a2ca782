using System;

namespace com.tormera.modules.impl.nlayout.util.operation {

/// <summary> Simple printer, converting object directly into string.</summary>
public class DefaultPrinter : ObjectPrinter
{
	public virtual System.String print(Object obj)
	{
		// Null objects are appended as the StringBuffer form of null.
		return new java.lang.StringBuffer().append("").append(obj).ToString();
	}

	public DefaultPrinter()
	{
	}
} // DefaultPrinter
}

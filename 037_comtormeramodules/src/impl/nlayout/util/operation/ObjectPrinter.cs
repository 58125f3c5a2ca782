using System;

namespace com.tormera.modules.impl.nlayout.util.operation
{
	/// <summary> Interface for classes that are responsible for printing of objects of some collection </summary>
	public interface ObjectPrinter
	{
		/// <summary>
		/// Turns a single element into text for printing.
		/// </summary>
		System.String print(System.Object obj);
	}
}

using System;

namespace com.tormera.modules.nlayout.adjustment
{
	/// <summary>Provides methods to create different types of Layout Option Descriptor objects 
	/// </summary>
	public interface PropertyDescriptorFactory
	{
		/// <summary>
		/// Each call creates a typed descriptor for the given property name.
		/// </summary>
		IntPropertyDescriptor createIntPropertyDescriptor(System.String name);
		DoublePropertyDescriptor createDoublePropertyDescriptor(System.String name);
		BooleanPropertyDescriptor createBooleanPropertyDescriptor(System.String name);
		SelectPropertyDescriptor createSelectPropertyDescriptor(System.String name);
	}
}

/*
 * Lists a module's property descriptors, looks one up by option name, and returns the module name.
 */
using System;

namespace com.tormera.modules.nlayout.adjustment
{
	using System.ComponentModel;
	
	
	public interface ModuleProperties
	{
		java.util.Iterator properties();
		
		PropertyDescriptor getPropertyDescriptor(System.String optionName);
		
		System.String getModuleName();
	}
}

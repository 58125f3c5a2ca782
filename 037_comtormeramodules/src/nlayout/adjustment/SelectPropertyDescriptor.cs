/*
 * Descriptor whose allowed values come from a list; the default is picked by index into that list,
 * and valueIsValid tests a string against it.
 */
namespace com.tormera.modules.nlayout.adjustment
{
	using java.util;
	using System.ComponentModel;
	
	public interface SelectPropertyDescriptor:PropertyDescriptor
	{
		void setValues(java.util.ArrayList values);
		
		java.util.ArrayList getValues();
		string getDefaultValue();
		void setDefaultValueIndex(int index);
		int getDefaultValueIndex();
		bool valueIsValid(string value);
	}
}

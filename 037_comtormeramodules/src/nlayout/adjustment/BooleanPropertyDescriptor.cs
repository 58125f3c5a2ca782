/*
 * Boolean property descriptor that adds a typed default value.
 */
namespace com.tormera.modules.nlayout.adjustment
{
	using System.ComponentModel;
	
	public interface BooleanPropertyDescriptor:PropertyDescriptor
	{
		bool getDefaultValue();
		void setDefaultValue(bool defaultValue);
	}
}

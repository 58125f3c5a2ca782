/*
 * Common contract for typed layout properties: a name, a type code, the default as a string, and
 * validation and parsing of candidate string values.
 */
namespace com.tormera.modules.nlayout.adjustment
{
	using System.ComponentModel;
	
	public interface PropertyDescriptor
	{
		/// <summary>
		/// Type codes; bool, int and double use 0, 1 and 2, while string and select use 4 and 8.
		/// </summary>
		const sbyte LAYOUT_PROPERTY_BOOL_TYPE = 0;
		const sbyte LAYOUT_PROPERTY_INT_TYPE = 1;
		const sbyte LAYOUT_PROPERTY_DOUBLE_TYPE = 2;
		const sbyte LAYOUT_PROPERTY_STRING_TYPE = 4;
		const sbyte LAYOUT_PROPERTY_SELECT_TYPE = 8;
		/// <summary>
		/// Shorter aliases that hold the same values.
		/// </summary>
		const sbyte BOOLEAN_PROPERTY = LAYOUT_PROPERTY_BOOL_TYPE;
		const sbyte INT_PROPERTY = LAYOUT_PROPERTY_INT_TYPE;
		const sbyte DOUBLE_PROPERTY = LAYOUT_PROPERTY_DOUBLE_TYPE;
		const sbyte STRING_PROPERTY = LAYOUT_PROPERTY_STRING_TYPE;
		const sbyte SELECT_PROPERTY = LAYOUT_PROPERTY_SELECT_TYPE;
		
		string getName();
		
		sbyte getType();
		
		bool validateValue(string claimantOptionValue);
		
		string getDefaultValueString();
		
		object parseValue(string claimantOptionValue);
	}
}

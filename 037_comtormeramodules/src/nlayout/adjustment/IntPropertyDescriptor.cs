/*
 * Integer property descriptor with a settable range and default; valueIsInBounds checks a value
 * against the range.
 */
namespace com.tormera.modules.nlayout.adjustment
{
	using System.ComponentModel;
	
	public interface IntPropertyDescriptor:PropertyDescriptor
	{
		
		/// <summary>
		/// The default limits equal int.MaxValue and int.MinValue, the full int range.
		/// </summary>
		const int DEFAULT_MAX_VALUE = 2147483647;
		const int DEFAULT_MIN_VALUE = - 2147483648;
		
		int getMaxValue();
		void setMaxValue(int maxVal);
		int getMinValue();
		void setMinValue(int minVal);
		bool valueIsInBounds(int value);
		int getDefaultValue();
		void setDefaultValue(int defaultValue);
	}
}

/*
 * Double property descriptor with a settable minimum, maximum and default; valueIsInBounds checks
 * a value against that range.
 */
namespace com.tormera.modules.nlayout.adjustment
{
	using System.ComponentModel;
	
	public interface DoublePropertyDescriptor:PropertyDescriptor
	{
		/// <summary>
		/// The default limits span every finite double, from -MaxValue to MaxValue.
		/// </summary>
		public static readonly double DEFAULT_MAX_VALUE = double.MaxValue;
		
		public static readonly double DEFAULT_MIN_VALUE = -double.MaxValue;
		
		double getMaxValue();
		void setMaxValue(double maxVal);
		double getMinValue();
		void setMinValue(double minVal);
		bool valueIsInBounds(double value);
		double getDefaultValue();
		void setDefaultValue(double defaultValue);
	}
}

using System;

namespace com.tormera.modules.nlayout.adjustment
{
	/// <summary>responsible for storage and managing of options </summary>
	public interface PropertyManager
	{
		/// <summary>
		/// Values are stored as strings. defaultValue is returned when the property is absent.
		/// </summary>
		System.String getValue(System.String propertyName, System.String defaultValue);
		void setValue(System.String propertyName, System.String propertyValue);
	}
}

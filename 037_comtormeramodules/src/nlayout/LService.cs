namespace com.tormera.modules.nlayout
{
	/// <summary>This interface provides additional methods to the native Java
	/// services used in the Layout service. It is needed to overcome
	/// some problems accessing class Service 
	/// </summary>
	public interface LService
	{
		/// <summary>
		/// Exposes the service class and its properties, including a localized form.
		/// </summary>
		java.lang.Class getServiceClass();
		string getPropertyValue(string name);
		string getLocalisedPropertyValue(string name);
	}
}

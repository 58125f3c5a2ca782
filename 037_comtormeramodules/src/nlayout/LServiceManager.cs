/*
 * Declares lookup of service implementations by class, plus a static helper that creates an
 * instance of a service's class by reflection.
 */
namespace com.tormera.modules.nlayout
{
	public abstract class LServiceManager
	{
		public abstract java.util.Enumeration services(java.lang.Class serviceClass);
		public abstract object getImplementation(java.lang.Class classToImplement);
		/// <summary>
		/// Returns null for a null service, and also when instantiation throws
		/// InstantiationException or IllegalAccessException, because both are caught and ignored.
		/// </summary>
		public static object getServiceInstance(com.tormera.modules.nlayout.LService service)
		{
			if (service == null)
			{
				return default(object);
			}

			object instance = default(object);
			try
			{
				instance = service.getServiceClass().newInstance();
			}
			catch (java.lang.InstantiationException)
			{
			}
			catch (java.lang.IllegalAccessException)
			{
			}

			return instance;
		}

		public LServiceManager()
		{
		}
	}
}

/*
 * Static access point for the layout framework. The factory manager and the property manager are
 * each requested from a service manager created at type initialization, then cached in static
 * fields for later calls.
 */
namespace com.tormera.modules.nlayout
{
	public abstract class LayoutAccess
	{
		/// <summary>
		/// If getImplementation returns null, the field stays null and the next call asks the
		/// service manager again.
		/// </summary>
		public static com.tormera.modules.nlayout.LayoutFactoryManager getLayoutFactoryManager()
		{
			if (com.tormera.modules.nlayout.LayoutAccess.layoutFactoryManager == null)
			{
				com.tormera.modules.nlayout.LayoutAccess.layoutFactoryManager = (com.tormera.modules.nlayout.LayoutFactoryManager) com.tormera.modules.nlayout.LayoutAccess.serviceManager.getImplementation(java.lang.Class.FromType(typeof(com.tormera.modules.nlayout.LayoutFactoryManager)));
			}

			return com.tormera.modules.nlayout.LayoutAccess.layoutFactoryManager;
		}

		public static com.tormera.modules.nlayout.adjustment.PropertyManager getLayoutProertyManager()
		{
			if (com.tormera.modules.nlayout.LayoutAccess.propertyManager == null)
			{
				com.tormera.modules.nlayout.LayoutAccess.propertyManager = (com.tormera.modules.nlayout.adjustment.PropertyManager) com.tormera.modules.nlayout.LayoutAccess.serviceManager.getImplementation(java.lang.Class.FromType(typeof(com.tormera.modules.nlayout.adjustment.PropertyManager)));
			}

			return com.tormera.modules.nlayout.LayoutAccess.propertyManager;
		}

		public static com.tormera.modules.nlayout.LServiceManager getServiceManager()
		{
			return com.tormera.modules.nlayout.LayoutAccess.serviceManager;
		}

		public LayoutAccess()
		{
		}

		private static com.tormera.modules.nlayout.LayoutFactoryManager layoutFactoryManager;
		private static com.tormera.modules.nlayout.adjustment.PropertyManager propertyManager;
		/// <summary>
		/// Set during static initialization, before either getter can run, because both getters
		/// read it.
		/// </summary>
		private static com.tormera.modules.nlayout.LServiceManager serviceManager = new Elrevia.Together.JDiagramLayout.LServiceManagerWW();
	}
}

using com.tormera.modules.nlayout.adjustment;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama
{
	/// <summary>
	/// Gives the sugiyama options their values: the value that the request's property manager
	/// holds, when its descriptor accepts it, else the descriptor's default.
	/// </summary>
	public sealed class PropertyProvider
	{
		private static PropertyManager propertyManager;
		private static SugiyamaOptionsContainer options;

		private PropertyProvider()
		{
		}

		public static void setPropertyManager(PropertyManager manager)
		{
			propertyManager = manager;
		}

		public static object getPropertyValue(string propertyName)
		{
			if (options == null)
			{
				options = new SugiyamaOptionsContainer();
			}
			PropertyDescriptor descriptor = options.getPropertyDescriptor(propertyName);
			string value = descriptor.getDefaultValueString();
			if (propertyManager != null)
			{
				string managed = propertyManager.getValue(propertyName, value);
				if (managed != null && descriptor.validateValue(managed))
				{
					value = managed;
				}
			}
			return descriptor.parseValue(value);
		}
	}
}

/*
 * Builds a layout manager for a diagram type from the registered layout services, falling back to
 * LayoutManagerImpl when no service matches, and hands out one shared AlgorithmsKeeperImpl. The
 * service map and the keeper are static and built on first use, so every factory instance shares
 * them.
 */
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.adjustment;
using com.tormera.modules.nlayout.uml;

namespace com.tormera.modules.impl.nlayout
{
	public class LayoutFactoryImpl : LayoutFactory
	{
		public LayoutFactoryImpl()
		{
		}
		private static AlgorithmsKeeperImpl algorithmsKeeper;
		private static java.util.HashMap layoutServices;
		/// <summary>
		/// The map is loaded on the first call; a service instance found for the type gets the
		/// property manager and type set on it after creation.
		/// </summary>
		public virtual LayoutManager createLayoutManager(DiagramType type, PropertyManager propertyManager)
		{
			if (LayoutFactoryImpl.layoutServices == null)
			{
				this.loadLayoutServices();
			}
			LService service = (LService)LayoutFactoryImpl.layoutServices.get(type);
			LayoutManager result = null;
			if (service != null)
			{
				result = (LayoutManager)LServiceManager.getServiceInstance(service);
				result.setPropertyManager(propertyManager);
				result.setDiagramType(type);
			}
			else
			{
				result = new LayoutManagerImpl(type, propertyManager);
			}
			return result;
		}
		private void loadLayoutServices()
		{
			// Each service's "layouttype" property is mapped to a DiagramType key; a later service
			// with the same type replaces the earlier one.
			LayoutFactoryImpl.layoutServices = new java.util.HashMap();
			java.util.Enumeration serviceEnumeration = LayoutAccess.getServiceManager().services(java.lang.Class.FromType(typeof(LayoutManager)));
			while (serviceEnumeration.hasMoreElements())
			{
				LService service = (LService)serviceEnumeration.nextElement();
				sbyte type = DiagramType.getTypeForName(service.getPropertyValue("layouttype"));
				LayoutFactoryImpl.layoutServices.put(DiagramType.getDiagramType(type), service);
			}
		}
		public virtual AlgorithmInfo createAlgorithmInfo(LService service)
		{
			return new AlgorithmInfoImpl(service);
		}
		public virtual AlgorithmsKeeper getAlgorithmsKeeper()
		{
			if (LayoutFactoryImpl.algorithmsKeeper == null)
			{
				LayoutFactoryImpl.algorithmsKeeper = new AlgorithmsKeeperImpl();
			}
			return LayoutFactoryImpl.algorithmsKeeper;
		}
	}
}

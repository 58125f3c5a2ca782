using System;
namespace com.tormera.modules.impl.nlayout
{
	using com.tormera.modules.nlayout;
	public abstract partial class HelperService
	{
		/// <summary>
		/// Each helper comes from the first service that the layout's service manager registers
		/// for its interface.
		/// </summary>
		private static LService firstService(Type helperInterface)
		{
			java.util.Enumeration services = LayoutAccess.getServiceManager().services(java.lang.Class.FromType(helperInterface));
			return services != null && services.hasMoreElements() ? (LService) services.nextElement() : null;
		}

		private static void lookUpEdgeHelper()
		{
			edgeHelper = (EdgeHelper) LookUpHelper(firstService(typeof(EdgeHelper)), 0);
		}

		private static void lookUpVertexHelper()
		{
			vertexHelper = (VertexHelper) LookUpHelper(firstService(typeof(VertexHelper)), 1);
		}

		private static void lookUpLabelHelper()
		{
			labelHelper = (LabelHelper) LookUpHelper(firstService(typeof(LabelHelper)), 2);
		}
	}
}

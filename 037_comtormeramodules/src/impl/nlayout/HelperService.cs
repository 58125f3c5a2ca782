using System;
namespace com.tormera.modules.impl.nlayout
{
	using System;
	using com.tormera.modules.nlayout;
	public abstract partial class HelperService
	{
		/// <summary>
		/// The helpers are created lazily, once each; the static fields are not guarded, so two
		/// threads calling a getter at the same time may each create an instance.
		/// </summary>
		private static EdgeHelper edgeHelper;
		private static VertexHelper vertexHelper;
		private static LabelHelper labelHelper;
		private static java.lang.Class edgeHelperClass;
		private static java.lang.Class vertexHelperClass;
		private static java.lang.Class labelHelperClass;
		
		/// <summary> Returns <code>NLayout.EdgeHelper</code> instance.
		/// 
		/// </summary>
		/// <returns> an instance of <code>NLayout.EdgeHelper</code> service.
		/// 
		/// </returns>
		public static EdgeHelper getEdgeHelper()
		{
			if (edgeHelper == null)
			{
				lookUpEdgeHelper();
			}
			return edgeHelper;
		}
		
		
		/// <summary> Returns <code>NLayout.VertexHelper</code> instance.
		/// 
		/// </summary>
		/// <returns> an instance of <code>NLayout.VertexHelper</code> service.
		/// 
		/// </returns>
		public static VertexHelper getVertexHelper()
		{
			if (vertexHelper == null)
			{
				lookUpVertexHelper();
			}
			return vertexHelper;
		}
		
		
		/// <summary> Returns <code>NLayout.LabelHelper</code> instance.
		/// 
		/// </summary>
		/// <returns> an instance of <code>NLayout.LabelHelper</code> service.
		/// 
		/// </returns>
		public static LabelHelper getLabelHelper()
		{
			if (labelHelper == null)
			{
				lookUpLabelHelper();
			}
			return labelHelper;
		}
		
		
		/// <summary> Returns an instance of <code>NLayout.EdgeHelper</code>,
		/// <code>NLayout.VertexHelper</code> or <code>NLayout.LabelHelper</code> services.
		/// 
		/// </summary>
		/// <param name="service"> - specified <code>NLayout.Service</code> to
		/// instanciate.
		/// </param>
		/// <param name="type"> - kind of helper: 0 for edge, 1 for vertex, 2 for label helper.
		/// </param>
		/// <returns> an instance of <code>NLayout.EdgeHelper</code> or
		/// <code>NLayout.VertexHelper</code> or
		/// <code>NLayout.LabelHelper</code> services.
		///
		/// </returns>
		private static System.Object LookUpHelper(LService service, sbyte type)
		{
			if (service == null)
			{
				return null;
			}
			
			// The class is loaded through the service's own class loader, so the helper comes from
			// the module that supplies the service.
			java.lang.ClassLoader loader = service.getServiceClass().getClassLoader();
			System.Object manager = null;
			
			if (loader != null)
			{
				try
				{
					// type chooses which cached class slot is used; any value other than 0, 1 or 2
					// gives null without an error.
					if (type == 0)
					{
						if (edgeHelperClass == null)
						{
							// Only the loaded class is cached; newInstance builds a new object on
							// every call.
							edgeHelperClass = loader.loadClass(service.getServiceClass().getName());
						}
						manager = edgeHelperClass.newInstance();
					}
					else if (type == 1)
					{
						if (vertexHelperClass == null)
						{
							vertexHelperClass = loader.loadClass(service.getServiceClass().getName());
						}
						manager = vertexHelperClass.newInstance();
					}
					else if (type == 2)
					{
						if (labelHelperClass == null)
						{
							labelHelperClass = loader.loadClass(service.getServiceClass().getName());
						}
						manager = labelHelperClass.newInstance();
					}
				}
				catch (java.lang.InstantiationException)
				{
				}
				catch (java.lang.IllegalAccessException)
				{
				}
				catch (java.lang.ClassNotFoundException)
				{
				}
			}
			// Any failure to load or create the helper is swallowed and shows up only as a null
			// return.
			return manager;
		}
	}
}

namespace Elrevia.Eco.Handles
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Reflection;
	using Elrevia.Eco.UmlRt;
	using Elrevia.Eco.Services;
	using Elrevia.Eco.Subscription;
	using Elrevia.Eco.Persistence;
	using Elrevia.Eco.Internal.DefaultImpl;

	/// <summary>
	/// The object space component: a subclass names its model's packages (EcoSpacePackage attributes) and gets its
	/// type system through a public static GetTypeSystemService method; the space keeps its objects through the
	/// persistence mapper it is given, and does its work through 003's default implementation (EcoSpaceImpl).
	/// </summary>
	[Designer("Elrevia.Eco.Handles.Design.EcoSpaceDesigner, Elrevia.Eco.Handles.Design", typeof(System.ComponentModel.Design.IRootDesigner))]
	public class DefaultEcoSpace : EcoSpace
	{
		static readonly Dictionary<Type, ITypeSystemService> typeServices = new Dictionary<Type, ITypeSystemService>();
		readonly IDefaultEcoSpaceImpl impl = new Elrevia.Eco.AbstractEcoSpace.EcoSpaceImpl();
		PersistenceMapper persistenceMapper;

		/// <summary>Makes the type system of the packages that the space type names.</summary>
		public static ITypeSystemService MakeTypeService(Type ecoSpaceType)
		{
			return new Elrevia.Eco.AbstractEcoSpace.EcoSpaceImpl().MakeTypeService(ecoSpaceType);
		}

		/// <summary>
		/// The type system service of a space type: what its GetTypeSystemService method gives, or one made once for
		/// the type where it has no such method.
		/// </summary>
		internal static ITypeSystemService TypeSystemServiceOf(Type ecoSpaceType)
		{
			MethodInfo method = ecoSpaceType.GetMethod("GetTypeSystemService", BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
			if (method != null)
				return (ITypeSystemService)method.Invoke(null, null);
			ITypeSystemService service;
			if (!typeServices.TryGetValue(ecoSpaceType, out service))
				typeServices[ecoSpaceType] = service = MakeTypeService(ecoSpaceType);
			return service;
		}

		ITypeSystemService TypeSystemService
		{
			get { return TypeSystemServiceOf(GetType()); }
		}

		public override object GetEcoService(Type serviceType)
		{
			return impl.GetEcoService(serviceType, TypeSystemService);
		}

		public override bool Active
		{
			get { return impl.GetActive(); }
			set { impl.SetActive(value, TypeSystemService); }
		}

		public override IEcoTypeSystem TypeSystem
		{
			get { return TypeSystemService.GetTypeSystem(); }
		}

		public override void SubscribeToActive(ISubscriber subscriber)
		{
			impl.SubscribeToActive(subscriber);
		}

		[LocalizableCategory("sCategoryPersistence")]
		public PersistenceMapper PersistenceMapper
		{
			get { return persistenceMapper; }
			set
			{
				// The space takes the mapper's persistence handle and gives it the model, so the handle can make or
				// evolve the schema before the space is active.
				impl.SetPersistenceHandle(value == null ? null : value.PersistenceHandle);
				impl.ConfigurePersistenceHandle(TypeSystemService);
				persistenceMapper = value;
			}
		}
	}
}

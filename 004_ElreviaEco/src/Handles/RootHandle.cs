namespace Elrevia.Eco.Handles
{
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using Elrevia.Eco.UmlRt;
	using Elrevia.Eco.Services;
	using Elrevia.Eco.Subscription;
	using Elrevia.Eco.ObjectRepresentation;

	/// <summary>
	/// A handle at the root of a chain of handles: it stands on an object space (EcoSpace), and before there is one,
	/// on the type of object space it will have (EcoSpaceType), whose type system types its element
	/// (StaticValueTypeName).
	/// </summary>
	[Designer("Elrevia.Eco.Handles.Design.RootHandleDesigner, Elrevia.Eco.Handles.Design", typeof(System.ComponentModel.Design.IDesigner))]
	public abstract class RootHandle : ElementHandle
	{
		EcoSpace ecoSpace;
		Type ecoSpaceType;
		string staticValueTypeName = "";

		/// <summary>Tells the handle when its object space becomes active or inactive.</summary>
		class ActiveAdapter : SubscriberAdapterBase
		{
			public ActiveAdapter(RootHandle handle) : base(handle) { }

			protected override void DoReceive(object sender, EventArgs e)
			{
				((RootHandle)ActualSubscriber).ActiveChanged();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public EcoSpace EcoSpace
		{
			get { return ecoSpace; }
			set
			{
				if (value != ecoSpace)
				{
					ecoSpace = value;
					if (ecoSpace != null)
						ecoSpace.SubscribeToActive(new ActiveAdapter(this));
					StaticContextChanged();
					ActiveChanged();
				}
			}
		}

		/// <summary>The type of object space, whose type system types the element before the space is given.</summary>
		[LocalizableCategory("sCategoryOCL")]
		[TypeConverter("Elrevia.Eco.Handles.Design.EcoSpaceTypeTypeConverter, Elrevia.Eco.Handles.Design")]
		public Type EcoSpaceType
		{
			get { return ecoSpace != null ? ecoSpace.GetType() : ecoSpaceType; }
			set
			{
				if (value != ecoSpaceType)
				{
					ecoSpaceType = value;
					StaticContextChanged();
				}
			}
		}

		/// <summary>The name of the element's type in the type system.</summary>
		[LocalizableCategory("sCategoryOCL")]
		[Editor("Elrevia.Eco.Handles.Design.TypeNameSelectorWakeup, Elrevia.Eco.Handles.Design", typeof(UITypeEditor))]
		public string StaticValueTypeName
		{
			get { return staticValueTypeName; }
			set
			{
				if (value != staticValueTypeName)
				{
					staticValueTypeName = value;
					StaticContextChanged();
				}
			}
		}

		public override bool Active
		{
			get { return ecoSpace != null && ecoSpace.Active; }
		}

		/// <summary>The type system service of the space type, through its GetTypeSystemService method.</summary>
		ITypeSystemService TypeService()
		{
			Type type = EcoSpaceType;
			return type == null ? null : DefaultEcoSpace.TypeSystemServiceOf(type);
		}

		public override IEcoTypeSystem TypeSystem
		{
			get
			{
				if (ecoSpace != null)
					return ecoSpace.TypeSystem;
				ITypeSystemService service = TypeService();
				return service == null ? null : service.GetTypeSystem();
			}
		}

		/// <summary>The object space's services; before there is one, those of the space type's type system.</summary>
		public override object GetEcoService(Type serviceType)
		{
			if (ecoSpace != null)
				return ecoSpace.GetEcoService(serviceType);
			IEcoServiceProvider provider = TypeService() as IEcoServiceProvider;
			return provider == null ? null : provider.GetEcoService(serviceType);
		}

		protected override IClassifier GetStaticUmlType()
		{
			IEcoTypeSystem typeSystem = TypeSystem;
			if (typeSystem == null || staticValueTypeName == null || staticValueTypeName == "")
				return null;
			return typeSystem.GetClassifierByName(staticValueTypeName);
		}
	}
}

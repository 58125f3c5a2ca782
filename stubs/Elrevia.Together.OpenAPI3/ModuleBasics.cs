// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), module-manager basics: the module
// base that plug-in modules derive from, and the extension providers they register with it (resources,
// actions, diagram facilities, each for the diagrams its description names, and model extensions: the
// metadata of their metaclasses and the performers registered for them). The module manager (048's,
// or whoever plays the host) reads a module's providers by type.
using System;
using System.Collections;
using System.Reflection;
using Elrevia.Together.CoreResources;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.ModuleManager.ExtensionProvider;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
	public class BaseModule : IModule
	{
		private readonly ArrayList m_types = new ArrayList();
		private readonly Hashtable m_providers = new Hashtable();

		public BaseModule(string sName) { Name = sName; }

		public string Name { get; private set; }

		public string[] ProviderTypes { get { return (string[])m_types.ToArray(typeof(string)); } }

		public IExtensionProvider[] GetExtensionProviders(string sType)
		{
			ArrayList providers = m_providers[sType] as ArrayList;
			return providers == null ? new IExtensionProvider[0] : (IExtensionProvider[])providers.ToArray(typeof(IExtensionProvider));
		}

		protected void registerExtensionProvider(string sType, IExtensionProvider objProvider)
		{
			ArrayList providers = m_providers[sType] as ArrayList;
			if (providers == null)
			{
				m_providers[sType] = providers = new ArrayList();
				m_types.Add(sType);
			}
			providers.Add(objProvider);
		}

		/// <summary>An image of the metaclass at this size, under this key in the core resources.</summary>
		protected void registerResource(string sMetaclass, BitmapType enSize, string sID, ResourceExtensionProvider objProvider)
		{
			registerResource(sMetaclass, null, null, null, enSize, sID, objProvider);
		}

		/// <summary>An image of the metaclass with this stereotype, orientation and shortcut value.</summary>
		protected void registerResource(string sMetaclass, string sStereotype, string sOrientation, string sShortcut, BitmapType enSize, string sID, ResourceExtensionProvider objProvider)
		{
			ResourceKey key = new ResourceKey();
			key.Type = ResourceType.BITMAP;
			key.Metaclass = sMetaclass;
			key.Stereotype = sStereotype;
			key.Orientation = sOrientation;
			key.Shortcut = sShortcut;
			key.Size = enSize;
			objProvider.AddResource(new ResourceInfo(key, new ResourcePath(typeof(AssemblyDetector).Assembly, sID)));
		}

		/// <summary>The display name of the metaclass: a string of the core resources.</summary>
		protected void registerStringResource(string sMetaclass, string sID, ResourceExtensionProvider objProvider)
		{
			registerStringResource(sMetaclass, null, sID, objProvider);
		}

		/// <summary>The display name of the metaclass with this stereotype.</summary>
		protected void registerStringResource(string sMetaclass, string sStereotype, string sID, ResourceExtensionProvider objProvider)
		{
			ResourceKey key = new ResourceKey();
			key.Type = ResourceType.STRING;
			key.Metaclass = sMetaclass;
			key.Stereotype = sStereotype;
			objProvider.AddResource(new ResourceInfo(key, new ResourcePath(typeof(AssemblyDetector).Assembly, sID)));
		}

		/// <summary>The display name of a property of the metaclass: a string of the given assembly.</summary>
		protected void registerStringResource(string sMetaclass, string sID, ResourceExtensionProvider objProvider, Assembly objAssembly, string sPropertyName)
		{
			ResourceKey key = new ResourceKey();
			key.Type = ResourceType.NAME_AND_RESULT;
			key.Metaclass = sMetaclass;
			key.PropertyName = sPropertyName;
			objProvider.AddResource(new ResourceInfo(key, new ResourcePath(objAssembly, sID)));
		}
	}

	/// <summary>What a facility is registered for: an element metaclass (null for any) on the
	/// diagrams of the given metaclasses (null for any).</summary>
	public class DiagramFacilityDescription
	{
		public DiagramFacilityDescription() : this(null)
		{
		}

		public DiagramFacilityDescription(string sMetaclass) : this(sMetaclass, null)
		{
		}

		public DiagramFacilityDescription(string sMetaclass, string[] diagramMetaclasses)
		{
			Metaclass = sMetaclass;
			DiagramMetaclasses = diagramMetaclasses;
		}

		public string Metaclass { get; private set; }
		public string[] DiagramMetaclasses { get; private set; }

		public bool Matches(string sMetaclass, string sDiagramMetaclass)
		{
			return (Metaclass == null || Metaclass == sMetaclass) && (DiagramMetaclasses == null || Array.IndexOf(DiagramMetaclasses, sDiagramMetaclass) >= 0);
		}
	}

	public class ResourceExtensionProvider : IResourceExtensionProvider, IExtensionProvider
	{
		private readonly ArrayList m_resources = new ArrayList();

		public ResourceInfo[] Resources { get { return (ResourceInfo[])m_resources.ToArray(typeof(ResourceInfo)); } }

		public void AddResource(ResourceInfo objResource) { m_resources.Add(objResource); }
	}

	public class ActionExtensionProvider : IActionExtensionProvider
	{
		private readonly ArrayList m_actions = new ArrayList();
		private readonly ArrayList m_groups = new ArrayList();
		private readonly ArrayList m_infos = new ArrayList();

		public IAction[] Actions { get { return (IAction[])m_actions.ToArray(typeof(IAction)); } }
		public ActionGroup[] ActionGroups { get { return (ActionGroup[])m_groups.ToArray(typeof(ActionGroup)); } }
		public ActionInfo[] ActionInfos { get { return (ActionInfo[])m_infos.ToArray(typeof(ActionInfo)); } }

		public void AddAction(IAction objAction) { m_actions.Add(objAction); }
		public void AddActionGroup(IActionGroup objGroup) { m_groups.Add(objGroup); }
		public void AddActionInfo(ActionInfo objInfo) { m_infos.Add(objInfo); }
	}

	/// <summary>The diagram facilities a module adds: viewmaps by element metaclass, in-place editors
	/// by type, tool factories, configuration loaders and updater factories, each for the diagrams
	/// its description names.</summary>
	public class DiagramExtensionProvider : IExtensionProvider
	{
		public DiagramExtensionProvider()
		{
			Viewmaps = new ArrayList();
			InplaceEditors = new Hashtable();
			ToolFactories = new ArrayList();
			ConfigLoaders = new ArrayList();
			NodeUpdaters = new ArrayList();
			LinkUpdaters = new ArrayList();
			DiagramUpdaters = new ArrayList();
		}

		/// <summary>Each list holds pairs: the description, then the facility.</summary>
		public ArrayList Viewmaps { get; private set; }
		public Hashtable InplaceEditors { get; private set; }
		public ArrayList ToolFactories { get; private set; }
		public ArrayList ConfigLoaders { get; private set; }
		public ArrayList NodeUpdaters { get; private set; }
		public ArrayList LinkUpdaters { get; private set; }
		public ArrayList DiagramUpdaters { get; private set; }

		public void addViewmap(DiagramFacilityDescription objDescription, IViewmap objViewmap) { Viewmaps.Add(objDescription); Viewmaps.Add(objViewmap); }
		public void addInplaceEditor(string sType, IInplaceEditor objEditor) { InplaceEditors[sType] = objEditor; }
		public void addToolFactory(DiagramFacilityDescription objDescription, IToolFactory objFactory) { ToolFactories.Add(objDescription); ToolFactories.Add(objFactory); }
		public void addConfigLoader(DiagramFacilityDescription objDescription, IConfigLoader objLoader) { ConfigLoaders.Add(objDescription); ConfigLoaders.Add(objLoader); }
		public void addNodeUpdater(DiagramFacilityDescription objDescription, IUpdaterFactory objFactory) { NodeUpdaters.Add(objDescription); NodeUpdaters.Add(objFactory); }
		public void addLinkUpdater(DiagramFacilityDescription objDescription, IUpdaterFactory objFactory) { LinkUpdaters.Add(objDescription); LinkUpdaters.Add(objFactory); }
		public void addDiagramUpdater(DiagramFacilityDescription objDescription, IUpdaterFactory objFactory) { DiagramUpdaters.Add(objDescription); DiagramUpdaters.Add(objFactory); }
	}

	/// <summary>The model extensions a module adds: metadata of its metaclasses, and the performers
	/// registered for them, each under its condition (the first registered that matches is used).</summary>
	public class ModelExtensionProvider : IExtensionProvider
	{
		private readonly ArrayList m_metaData = new ArrayList();
		private readonly ArrayList m_conditions = new ArrayList(), m_factories = new ArrayList();

		public void addMetaData(MetaData objMetaData) { m_metaData.Add(objMetaData); }

		public void addPerformerFactory(PerformerCondition objCondition, PerformerFactory objFactory)
		{
			m_conditions.Add(objCondition);
			m_factories.Add(objFactory);
		}

		public MetaData FindMetaData(string sMetaclass)
		{
			foreach (MetaData metaData in m_metaData)
				if (metaData.Metaclass == sMetaclass)
					return metaData;
			return null;
		}

		public PerformerFactory FindPerformerFactory(int nAction, string sMetaclass, string sParentMetaclass)
		{
			for (int i = 0; i < m_conditions.Count; i++)
				if (((PerformerCondition)m_conditions[i]).Matches(nAction, sMetaclass, sParentMetaclass))
					return (PerformerFactory)m_factories[i];
			return null;
		}
	}

	/// <summary>What a metaclass is in the model: its properties (its category, the children it may
	/// hold and the links that may go out of it are for the host's model tree and palette, which this
	/// stand-in does not build).</summary>
	public class MetaData
	{
		private readonly Hashtable m_properties = new Hashtable();

		public MetaData(string sMetaclass, string sCategory)
		{
			Metaclass = sMetaclass;
		}

		public string Metaclass { get; private set; }

		public void addChild(string sMetaclass) { }
		public void addOutgoing(string sLinkMetaclass, string[] targets) { }
		public void addSelfLink(string sLinkMetaclass) { }
		/// <summary>A property, read-only or not.</summary>
		public void addProperty(string sName, bool bReadOnly) { m_properties[sName] = bReadOnly; }
		public bool HasProperty(string sName) { return m_properties.ContainsKey(sName); }
	}

	public class NodeMetaData : MetaData
	{
		public NodeMetaData(string sMetaclass) : base(sMetaclass, "Category_Node")
		{
		}
	}

	public class LinkMetaData : MetaData
	{
		public LinkMetaData(string sMetaclass) : base(sMetaclass, "Category_Link")
		{
		}
	}

	public class DiagramMetaData : MetaData
	{
		public DiagramMetaData(string sMetaclass) : base(sMetaclass, "Category_Diagram")
		{
		}
	}
}

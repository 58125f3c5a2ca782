/*
 * Builds and registers the Eco class-diagram module. The constructor creates model, diagram and
 * resource extension providers and registers them, then fills them in. The project child-node
 * performer and the action provider for "Class Diagram" and "Package Diagram" are always set up.
 * Icons, viewmaps, the config loader, metadata and per-metaclass performer factories are added
 * only when activateEco is true. RegisterModule loads the module, prepares toolbox pages and
 * subscribes to SCI model changes so that NotifyCallback can refresh the model.
 */
namespace Elrevia.Together.EcoDiagram
{
	using System;

	using Elrevia.Together.ModelBasics.BasicPerformers;
	using Elrevia.Together.OpenAPI3.ModuleManager;
	using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
	using Elrevia.Together.OpenAPI3.Diagram;
	using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
	using Elrevia.Together.OpenAPI3.Resources;
	using Elrevia.Together.OpenAPI3.Config;
	
	using Elrevia.Together.Actions.ActionManager;
	using Elrevia.Together.Actions;
	
	using Elrevia.Together.DiagramBasics;
	using Elrevia.Together.DiagramBasics.Actions;
	
	using Elrevia.Together.EcoDiagram.Actions;

	using Elrevia.Together.EcoPerformers;
	using Elrevia.Together.EcoPerformers.Basics;

	using Elrevia.Together.EcoDiagram.Viewmap;


	//--- Eco.SCI -----
	using Elrevia.Together.EcoSourceModel;
	using Elrevia.SCI;
	
	
	public class DiagramModule : BaseModule
	{
		/// <summary>
		/// The module name passed to the base identifies this module; everything else is configured
		/// through the providers created below.
		/// </summary>
		public DiagramModule(bool activateEco): base("Module.Diagram.EcoClass")
		{
			// The providers are registered under their extension-type keys first and filled in
			// afterwards through the same local references.
			ModelExtensionProvider	modelExtProvider	 = new ModelExtensionProvider();
			DiagramExtensionProvider diagramExtProvider	 = new DiagramExtensionProvider();
			registerExtensionProvider("Module.ExtType.Diagram", diagramExtProvider);
			registerExtensionProvider("Module.ExtType.Model",   modelExtProvider);
			ResourceExtensionProvider resExtProvider = new ResourceExtensionProvider();
			registerExtensionProvider("Module.ExtType.Resource",  resExtProvider);
			
			// This is outside the activateEco branch, so project nodes get a child-node performer
			// even when Eco support is off.
			modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_OPENNODECHILDS,"Project"),
											new ProjectChildNodesPerformerFactory());

			// When false, none of the Eco icons, viewmaps, config loader, metadata or Eco
			// performer factories below are registered.
			if (activateEco)
			{
				// Each call ties a metaclass name to an icon resource in the resource provider.
				registerResource("EcoAttribute", BitmapType.ICON, "tb_attribute16", resExtProvider);
				registerResource("EcoClass", BitmapType.ICON, "tb_class16", resExtProvider);
				registerResource("EcoOperation", BitmapType.ICON, "tb_operation16", resExtProvider);
				registerResource("EcoPackage", BitmapType.ICON, "tb_package16", resExtProvider);
				registerResource("EcoAssociation Link", BitmapType.ICON, "tb_association_link16", resExtProvider);
				registerResource("EcoGeneralization Link", BitmapType.ICON, "tb_generalization_link16", resExtProvider);
				registerResource("EcoImplementation Link", BitmapType.ICON, "tb_implementation_link16", resExtProvider);
				registerResource("EcoAssociationEnd", BitmapType.ICON, "tb_associationend16", resExtProvider);
				// EcoClass gets a second registration through the overload that takes two null
				// arguments and a true string; EcoInterface is registered only through this
				// overload.
				registerResource("EcoClass", null, null, Boolean.TrueString, BitmapType.ICON, "tb_classSC16", resExtProvider);
				registerResource("EcoInterface", null, null, Boolean.TrueString, BitmapType.ICON, "tb_interfaceSC16", resExtProvider);

				// Six metaclasses get viewmaps here; EcoAssociationEnd, EcoImplementation Link and
				// EcoInterface have icons above but no viewmap.
				diagramExtProvider.addViewmap(new DiagramFacilityDescription("EcoAttribute"), new AttributeViewmap());
				diagramExtProvider.addViewmap(new DiagramFacilityDescription("EcoClass"), new ClassViewmap());
				diagramExtProvider.addViewmap(new DiagramFacilityDescription("EcoOperation"), new OperationViewmap());
				diagramExtProvider.addViewmap(new DiagramFacilityDescription("EcoPackage"), new PackageViewmap());
				diagramExtProvider.addViewmap(new DiagramFacilityDescription("EcoGeneralization Link"), new InheritanceLinkViewmap());
				diagramExtProvider.addViewmap(new DiagramFacilityDescription("EcoAssociation Link"), new AssociationLinkViewmap());
				
				// The FacilityDescription built with no metaclass covers both diagram types for
				// the config loader.
				diagramExtProvider.addConfigLoader(new DiagramModule.FacilityDescription(), new DiagramConfigLoader());

				// Metadata objects are added one per element kind: package, the two class-diagram
				// kinds, class, attribute, association end, operation and the two link kinds.
				modelExtProvider.addMetaData(new PackageData());
				modelExtProvider.addMetaData(new ClassDiagramData());
				modelExtProvider.addMetaData(new DefaultClassDiagramData());

				modelExtProvider.addMetaData(new ClassData());
				modelExtProvider.addMetaData(new AttributeData());
				modelExtProvider.addMetaData(new AssociationEndData());
				modelExtProvider.addMetaData(new OperationData());
				modelExtProvider.addMetaData(new AssociationLinkData());
				modelExtProvider.addMetaData(new GeneralizationLinkData());
					
				// Properties performers are keyed by metaclass; "Dependency Link" and "Package
				// Diagram" use names without the Eco prefix.
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_PROPERTIES,"EcoPackage"),
													new PackagePropertyPerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_PROPERTIES,"EcoClass"),
													new ClassPropertyPerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_PROPERTIES,"EcoAttribute"),
													new AttributePropertyPerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_PROPERTIES,"EcoOperation"),
													new OperationPropertyPerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_PROPERTIES,"EcoAssociationEnd"),
													new AssociationEndPropertyPerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_PROPERTIES,"EcoAssociation Link"),
													new AssociationLinkPropertyPerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_PROPERTIES,"EcoGeneralization Link"),
													new GeneralizationLinkPropertyPerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_PROPERTIES,"Dependency Link"),
													new DependencyLinkPropertyPerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_PROPERTIES,"Package Diagram"),
													new DefaultDiagramClassPropertyPerformerFactory());

				// Create-child conditions take the child metaclass followed by the parent
				// metaclass; the same package factory serves both a project parent and a nested
				// package parent.
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_CREATECHILD,"EcoPackage","Project"),
													 new ProjectCreatePackagePerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_CREATECHILD,"EcoPackage","EcoPackage"),
													 new ProjectCreatePackagePerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_CREATECHILD,"EcoClass","EcoPackage"),
													 new PackageCreateClassPerformerFactory());				
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_CREATECHILD,"EcoAttribute","EcoClass"),
													 new ClassCreateAttributePerformerFactory());				
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_CREATECHILD,"EcoOperation","EcoClass"),
													 new ClassCreateOperationPerformerFactory());				
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_CREATECHILD,"EcoGeneralization Link","EcoClass"),
													 new ClassCreateGeneralizationLinkPerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_CREATECHILD,"EcoAssociation Link","EcoClass"),
													 new ClassCreateAssociationLinkPerformerFactory());

				// Packages, classes, attributes and operations share the SCI delete factory, while
				// each link type has its own delete factory.
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_DELETE,"EcoPackage"),
													 new SciDeletePerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_DELETE,"EcoClass"),
													 new SciDeletePerformerFactory());				
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_DELETE,"EcoAttribute"),
													 new SciDeletePerformerFactory());				
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_DELETE,"EcoOperation"),
													 new SciDeletePerformerFactory());				
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_DELETE,"EcoAssociation Link"),
													 new AssociationLinkDeletePerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_DELETE,"Dependency Link"),
													 new DependencyLinkDeletePerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_DELETE,"EcoGeneralization Link"),
													 new GeneralizationLinkDeletePerformerFactory());


				// Child-node opening for packages and classes, in addition to the project
				// performer registered before the activateEco check.
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_OPENNODECHILDS,"EcoPackage"),
													new PackageChildNodesPerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_OPENNODECHILDS,"EcoClass"),
													new ClassChildNodesPerformerFactory());
					
				// Child-link opening is registered for classes and packages, and link opening
				// below for the three link types.
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_OPENLINKCHILDS,"EcoClass"),
													 new ClassChildLinksPerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_OPENLINKCHILDS,"EcoPackage"),
													 new PackageChildLinksPerformerFactory());

				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_OPENLINK,"EcoAssociation Link"),
													 new AssociationLinkPerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_OPENLINK,"Dependency Link"),
													 new DependencyLinkPerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_OPENLINK,"EcoGeneralization Link"),
													 new GeneralizationLinkPerformerFactory());
				
				// References are created on "Class Diagram", and a class may also be created as a
				// child of another class.
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_CREATEREF,"Class Diagram"),
													 new DiagramClassRefCreatePerformerFactory());					
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_CREATECHILD,"EcoClass","EcoClass"),
													 new ClassCreateClassPerformerFactory());				
													 

				// Child listing and reference-collection creation are registered for EcoPackage;
				// the latter passes null as the first metaclass and EcoPackage as the second.
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_LISTCHILDS,"EcoPackage"),
													 new EcoChildRefCollectionsPerformerFactory());
				modelExtProvider.addPerformerFactory(new PerformerCondition(PerformerMap.ACTION_CREATEREFCOLLECTION,null,"EcoPackage"),
													 new BasicCreateRefCollectionPerformerFactory());
			} // if activateEco

			// The action provider is limited to the two diagram names and is set up whether or not
			// Eco is active.
			BaseActionExtensionProvider actionExtProvider = new BaseActionExtensionProvider(
																	new string[] {
																					 "Class Diagram",
																					 "Package Diagram"
																				 }
												);
			// Group, actions and action infos are added to the provider before it is registered
			// under the action extension type.
			ClassDiagramActions.RegisterActionGroup(actionExtProvider);
			ClassDiagramActions.RegisterActions(actionExtProvider);
			ClassDiagramActions.RegisterActionInfos(actionExtProvider);

			registerExtensionProvider("Module.ExtType.Action",actionExtProvider);
		} // constructor DiagramModule
		
		/// <summary>
		/// Creates a new module on each call, loads it through the module manager and only then
		/// prepares the toolbox pages.
		/// </summary>
		public static void RegisterModule(bool activateEco)
		{
			IModule[] module = new IModule[] {new DiagramModule(activateEco)};
			ModuleManagerAccess.Manager.Load(module);
			
			//second run to load the actions into toolbars
			ActionsStarter.PrepareToolboxPages();
			
			// Each call adds a new change handler that routes SCI model changes through an
			// EcoChangeListener to NotifyCallback; nothing here removes it.
			SciModelAccess.Model.Changed += new SciChangeHandler(new EcoChangeListener(new EcoElementChanged(NotifyCallback)).HandleChanges);
		} // RegisterModule
		
		/// <summary>
		/// A null element forces a total model update; otherwise only the matching model element is
		/// reprocessed.
		/// </summary>
		public static void NotifyCallback(EcoElement element)
		{
			if (element == null)
			{
				Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().ForceTotalUpdate();
			}
			else
			{
				// If no model element matches the Eco element, the change is ignored.
				Elrevia.Together.OpenAPI3.Model.Elements.Element node = EcoHelperImpl.FindModelElement(element);
				if (node != null)
				{
					// Changes are processed by the unique-name ID of the matched model element.
					Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().ProcessExternalChanges(node.getUniqueName().getID());
				}
			}
		}

		/// <summary>
		/// Describes a facility that applies to both "Class Diagram" and "Package Diagram"; the
		/// parameterless form passes a null metaclass.
		/// </summary>
		internal class FacilityDescription: DiagramFacilityDescription
		{
			internal FacilityDescription(): this(null)
			{}
			internal FacilityDescription(String metaclass)
				: base(metaclass, new String[]{"Class Diagram", "Package Diagram"})
			{}
		}
	} // DiagramModule
	

} // namespace

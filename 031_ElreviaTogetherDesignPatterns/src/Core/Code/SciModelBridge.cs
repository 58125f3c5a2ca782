/*
 * Links model entities to the code elements behind them. FindSciElement(Entity) asks the SCI
 * helper for the element. For a Project entity with no direct match, it returns the root namespace
 * of the code project with the same name. BindSciObject works the other way: it returns the
 * existing model element for a code object or creates a child entity of the matching metaclass
 * under the container. The overload taking a qualified name finds a class by searching the
 * container's project, then its dependencies, then every project.
 */
namespace Elrevia.Together.DesignPatterns.Core.Code
{
	using System;
	using System.Collections;
	using Elrevia.Together.OpenAPI3.Model;

	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.SCI;
	using Elrevia.Together.OpenAPI3.SCI;

/// <summary>class SciModelBridge 
/// </summary>
public class SciModelBridge
{
		/// <summary>
		/// Returns null whenever the helper is unavailable.
		/// </summary>
		public static SciElement FindSciElement(Entity entity)
		{

			SciHelper sciHelper = SciHelperAccess.SciHelper;
			if (sciHelper != null)
			{
				SciElement element = sciHelper.FindSciElement(entity);
				if (element != null)
				{
					return element;
				}
                else if ("Project".Equals(entity.getUniqueName().getMetaclass()))
                {
                    //the root project
                    SciModel myExamplesSciModel = SciModelAccess.Model;
                    if (myExamplesSciModel != null)
                    {
                        foreach (Object o in myExamplesSciModel.Projects())
                        {
                            SciProject sp = (SciProject)o;
                            if (entity.getPropertyValue("$name").Equals(sp.Name))
                                return sp.RootNamespace;
                        }
                    }
                }
			}
			return null;
		}
		/// <summary>
		/// New entities are created from a template that carries the code object under
		/// "SciElement". Namespaces become Package, classes of kind CLASS or INTERFACE become Class
		/// or Interface, fields become Attribute, methods Operation and compound members Property.
		/// Any other object, or a class of another kind, yields null.
		/// </summary>
		public static Element BindSciObject(SciObject sci, Entity container)
		{
			SciHelper sciHelper = SciHelperAccess.SciHelper;
			if (sciHelper != null)
			{
				
				Element element = sciHelper.FindModelElement(sci);
				if (element != null)
					return element;
				if (sci is SciElement)
				{
					SciElement newSci = sci as SciElement;
					if (newSci is SciNamespace)
					{
						element = container.createChildEntity("Package", template(container, newSci));
					}
					else if (newSci is SciClass)
					{
						if (SciElementKind.CLASS.Equals(newSci.Kind))
						{
							element = container.createChildEntity("Class", template(container, newSci));
						}
						else if (SciElementKind.INTERFACE.Equals(newSci.Kind))
						{
							element = container.createChildEntity("Interface", template(container, newSci));
						}
					}
					else if (newSci is SciField)
					{
						element = container.createChildEntity("Attribute", template(container, newSci));
					}
					else if (newSci is SciMethod)
					{
						element = container.createChildEntity("Operation", template(container, newSci));
					}
					else if (newSci is SciCompoundMember)
					{
						element = container.createChildEntity("Property", template(container, newSci));
					}
				}
				if (element != null)
					return element;
			}
			return null;
		}
		
		/// <summary>
		/// Builds an entity template with the code element set as its "SciElement" object property.
		/// </summary>
		private static Entity template(Entity container, SciElement sci)
		{
			Entity propertyMap = container.getModel().createEntityTemplate();
			propertyMap.setObjectPropertyValue("SciElement", sci);
			return propertyMap;
		}
		
		/// <summary>
		/// The search stops at the first project that defines fqn. With no container, or a
		/// container without a code element, only the final pass over all projects runs, and that
		/// pass also revisits projects already checked. The result is the model element bound to
		/// the class, cast to Entity.
		/// </summary>
		public static Entity FindSciElement(System.String fqn, Entity container)
		{
			SciModel myExamplesSciModel = SciModelAccess.Model;
			SciHelper sciHelper = SciHelperAccess.SciHelper;
			if (myExamplesSciModel == null || sciHelper == null)
				return null;
			
			SciElement element = null;
			if (container != null)
			{
				element = FindSciElement(container);
			}
			
			SciClass sciClass = null;
			if (element != null)
			{
				sciClass = ((SciObject) element).Project.FindClass(fqn);
				if (sciClass != null)
				{
					return sciHelper.FindModelElement(sciClass) as Entity;
				}
				
				IEnumerator iter = myExamplesSciModel.GetDependencies(((SciObject) element).Project).GetEnumerator();
				
				while (iter.MoveNext())
				{
					SciProject project = (SciProject)iter.Current;
					sciClass = project.FindClass(fqn);
					if (sciClass != null)
					{
						return sciHelper.FindModelElement(sciClass) as Entity;
					}
				}
			}
			// no luck yet, search everywhere
			IEnumerator k = myExamplesSciModel.Projects().GetEnumerator();
			while (k.MoveNext())
			{
				SciProject project = (SciProject)k.Current;
				sciClass = project.FindClass(fqn);
				if (sciClass != null)
				{
					return sciHelper.FindModelElement(sciClass) as Entity;
				}
			}
			return null;
		}
	}
}

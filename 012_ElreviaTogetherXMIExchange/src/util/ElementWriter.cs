/*
 * Sends one model entity to the XMI element wrapper that matches its metaclass name and, by
 * default, writes that element at once. A null or deleted entity, or an unmatched metaclass,
 * produces null and no output. Objects, activities, states and TCC-specific signal nodes are only
 * registered with XMI11Export, and needWrite is forced false for them, so they are not written
 * here. How interfaces and dependencies are handled depends on the metaclass of XMI11Export's
 * current diagram. How signal nodes are handled depends on the export flavour. The created element
 * is returned so callers can use it, for example to read its ID.
 */
using System;
namespace Elrevia.Together.XMIExchange.util
{
	using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.XMIExchange.elements;
	
	public abstract class ElementWriter
	{
		public static XMIElement writeElement(XMLWriter writer, Entity element, XMIDiagram diagram)
		{			
			// This overload always asks for the element to be written immediately.
			return writeElement(writer, element, diagram, true);
		}
		
		public static XMIElement writeElement(XMLWriter writer, Entity element, XMIDiagram diagram, bool needWrite)
		{			
			if (element == null)
			{
				return null;
			}
			
			if (element.isDeleted())
			{
				return null;
			}
			
			System.String metaType = element.getUniqueName().getMetaclass();
			
			Diagnostic.print("Processing Entity " + metaType + "; name : " + element.getPropertyValue("$name") + "; class : " + element.GetType().FullName);
			Diagnostic.print("\tMetaclass : " + metaType);
			XMIElement elementToBeWritten = null;
			
			// Packages are matched first. Any ReferenceCollection is then treated as a diagram and
			// handed to DiagramFactory, which may return null for unsupported diagram types.
			if (metaType.Equals("EcoPackage"))
			{
				elementToBeWritten = new XMIPackage(writer, element, diagram);
			}
			else if (element is ReferenceCollection)
			{
				elementToBeWritten = DiagramFactory.createDiagram(writer, element);
			}
			else if (metaType.Equals("EcoClass") || metaType.Equals("Actor") || metaType.Equals("Use Case"))
			{
				elementToBeWritten = new XMIClass(writer, element, diagram);
			}
			else if (metaType.Equals("EcoInterface"))
			{
				// Inside component or deployment diagrams, an interface becomes a component and
				// gets an "interface" stereotype keyed by the new element's ID. In any other
				// diagram it is written as a class.
				if (XMI11Export.getCurrentDiagram().getUniqueName().getMetaclass().Equals("Component Diagram") || XMI11Export.getCurrentDiagram().getUniqueName().getMetaclass().Equals("Deployment Diagram"))
				{
					elementToBeWritten = new XMIComponent(writer, element, diagram);
					XMI11Export.addStereotype(new XMIStereotype(writer, "interface", "Component", ((XMIAbstractElement) elementToBeWritten).getId()));
				}
				else
				{
					elementToBeWritten = new XMIClass(writer, element, diagram);
				}
			}
			else if (metaType.Equals("Object"))
			{
				elementToBeWritten = new XMIClassifierRole(writer, element, diagram);
				XMI11Export.addClassifierRole((XMIClassifierRole) elementToBeWritten);
				// This overrides whatever needWrite the caller passed. The classifier role is only
				// registered, and the caller still receives it.
				needWrite = false;
			}
			else if (metaType.Equals("Component"))
			{
				elementToBeWritten = new XMIComponent(writer, element, diagram);
			}
			else if (metaType.Equals("Subsystem"))
			{
				elementToBeWritten = new XMISubsystem(writer, element, diagram);
			}
			else if (metaType.Equals("Node"))
			{
				elementToBeWritten = new XMINode(writer, element, diagram);
			}
			else if (metaType.Equals("Swimlane"))
			{
				elementToBeWritten = new XMIPartition(writer, element, diagram);
			}
			else if (metaType.Equals("Note"))
			{
				elementToBeWritten = new XMIComment(writer, element, diagram);
			}
			else if (metaType.Equals("Activity"))
			{
				elementToBeWritten = new XMIActionState(writer, element, diagram);
				XMI11Export.addState((XMIState) elementToBeWritten);
				needWrite = false;
			}
			else if (metaType.Equals("Signal Receipt") || metaType.Equals("Signal Sending"))
			{
                // If the export is not TCC-specific, the signal node is reported as incompatible
                // and null is returned. In a TCC-specific export it is handled like an activity.
                if (!XMI11Export.isTCCSpecificExport())
                    XMI11Export.addIncompatibleElement(element, null);
                else
                {
                    elementToBeWritten = new XMIActionState(writer, element, diagram);
				    XMI11Export.addState((XMIState) elementToBeWritten);
				    needWrite = false;
                }
			}
			else if (metaType.Equals("State") || metaType.Equals("Start State") || metaType.Equals("End State") || metaType.Equals("Decision") || metaType.Equals("Synchronization Bar"))
			{
				elementToBeWritten = new XMIState(writer, element, diagram);
				XMI11Export.addState((XMIState) elementToBeWritten);
				needWrite = false;
			}
			else if (metaType.Equals("EcoOperation"))
			{
				elementToBeWritten = new XMIOperation(writer, element);
			}
			else if (metaType.Equals("EcoAttribute"))
			{
				elementToBeWritten = new XMIAttribute(writer, element);
			}
			else if (metaType.Equals("Property"))
			{
				elementToBeWritten = new XMIAttribute(writer, element);
				// A property is exported as an ordinary attribute plus an "AttributeIsProperty"
				// tagged value with an empty value, linked through the attribute's ID.
				XMITaggedValue tv = new XMITaggedValue(writer, ((XMIAbstractElement) elementToBeWritten).getId(), "AttributeIsProperty", "");
				XMI11Export.addTaggedValue(tv);
			}
			else if (metaType.Equals("EcoGeneralization Link") || metaType.Equals("Implementation Link"))
			{
				// Generalization and implementation links both map to a generalization.
				elementToBeWritten = new XMIGeneralization(writer, element);
			}
			else if (metaType.Equals("Transition"))
			{
				elementToBeWritten = new XMITransition(writer, element, diagram);
			}
			else if (metaType.Equals("Dependency Link"))
			{
				// A dependency is skipped only when the export is Rose-specific and the current
				// diagram is a deployment diagram. In every other case it is created.
				if(!XMI11Export.isRoseSpecificExport() || 
					!XMI11Export.getCurrentDiagram().getUniqueName().getMetaclass().Equals("Deployment Diagram")){
					
					elementToBeWritten = new XMIDependency(writer, element, diagram);
				}
			}
			else if (metaType.Equals("EcoAssociation Link") || metaType.Equals("Aggregates Link") || metaType.Equals("Includes Link") || metaType.Equals("Communicates Link") || metaType.Equals("Extends Link"))
			{
				elementToBeWritten = new XMIAssociation(writer, element, diagram);
			}
			else if (metaType.Equals("Object Flow"))
			{
				elementToBeWritten = new XMIFlow(writer, element, diagram);
			}	
			else if (metaType.Equals("Extension Point"))			  
			{
				elementToBeWritten = new XMIExtensionPoint(writer, element);
			}
			else if (metaType.Equals("System Boundary"))
			{
				elementToBeWritten = new XMISystemBoundary(writer, element, diagram);
			}
			
			if (elementToBeWritten != null)
			{
				// When needWrite is false, the element is created, and possibly registered, but
				// never written. The caller still gets the object back.
				if (needWrite)
				{
					elementToBeWritten.writeXMI11Element();
				}
			}
			
			return elementToBeWritten;
		}
	}
}

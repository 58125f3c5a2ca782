/*
 * Exports component-diagram components as UML Component elements and creates them on import.
 * Export writes the component's own attributes first. When the component has children or a
 * stereotype, it then opens an element whose content writeXMI11Content builds child by child.
 * Links are passed on to XMI11Export or the diagram for later output, while other children are
 * written inline under Namespace.ownedElement. Import creates the entity through createRwiElement
 * and then fills it through setProperty, which may swap the entity when it is renamed.
 */
namespace Elrevia.Together.XMIExchange.elements
{
	using System;
	using Elrevia.Together.XMIExchange;
	using Elrevia.Together.XMIExchange.util;
	using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.OpenAPI3.Model.Enums;
	using Vector = java.util.Vector;
	using Enumeration = java.util.Enumeration;
	
    /// <summary>
    /// XMI 1.1.Component diagram element.
    /// Element <Component> represents UML (package) which is shown in the component diagram.
    /// <Component xmi.id ='id_2' name = 'Component1' visibility = 'public' isSpecification = 'false'>
    /// <UML::ModelElement.stereotype>
    ///  <UML::Stereotype xmi.idref = 'id_17'/>
    /// </UML::ModelElement.stereotype>
    /// <UML::Namespace.ownedElement>
    /// <UML::Component xmi.id = 'id_1' name = 'Component2' visibility = 'public' isSpecification = 'false'/>
    /// </UML::Namespace.ownedElement>
    /// </Component>
    /// </summary>

    public class XMIComponent : XMIElementImpl
	{
		public const String COMPONENT = "Component";
		public const String STYLE_CATEGORY = "Category";
		public const String STYLE_MODULE = "Module";
		
		public XMIComponent()
		{
			myName = COMPONENT;
		}
		
		public XMIComponent(XMLWriter writer, Entity element, XMIDiagram diagram)
			: base(writer, element, diagram)
		{
			myName = COMPONENT;
			myID = XMI11Export.getElementID(myElement);
			writeTaggedValues();
		}
		
		public override void writeXMI11Element()
		{
			base.writeXMI11Element();
			// Nothing is written outside Rose-compatible mode, and a component that was already
			// exported is skipped.
			if (isRoseCompatible() == false)
				return;
			if (XMI11Export.isExported(myElement))
				return;
			XMI11Export.addExportedElement(myElement, myID);
			
			String name = myElement.getPropertyValue("$name");
			Diagnostic.print("Writing out " + myName + ", name = " +
				name + ", id = " + myID);
			
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			myWriter.writeAttribute("name", name, true);
			myWriter.writeAttribute("visibility", visibilityValue());
			myWriter.writeAttribute("isSpecification", isSpecificationValue());
			writeStereotype();	
			
			// A component with neither children nor a stereotype is written as a single
			// self-closing tag.
			if (((Container) myElement).childEntities().hasMoreElements() == true ||
				myStereotype != null)
			{
				myWriter.writeCloseBrasket();
				Enumeration v = writeXMI11Content();
				myWriter.writeEndTag("UML", myName);

				// Elements returned by writeXMI11Content are written after the end tag, as
				// siblings of the component rather than inside it.
				while (v.hasMoreElements())
				{
					XMIElement element = (XMIElement)v.nextElement();
					element.writeXMI11Element();
				}
			} else {
				myWriter.writeCloseBrasket(true);
			}
		}
		
		public override Entity createRwiElement(Entity parent)
		{
			if (parent == null)
			{
				throw new XMIException("xmi.import.error.cannot.create", COMPONENT);
			}
			// The entity type depends on the stereotype registered under the current myID. A
			// stereotype named "Interface" creates an EcoInterface; any other stereotype, or none,
			// creates a Component.
			XMIStereotype st = XMI11Import.getStereotype(myID);
			String entityType = COMPONENT;
			if(st != null && "Interface".Equals(st.getName()))
			{
				entityType = "EcoInterface";
			}
			
			if (((Container) parent).canCreateChildEntity(entityType, null))
			{
				myElement = ((Container) parent).createChildEntity(entityType, null);
			}
			else
			{
				throw new XMIException("xmi.import.error.cannot.create", myName);
			}
			
			if(myElement != null)
			{            
				Diagnostic.print(myElement.getUniqueName().getMetaclass() 
					+ " '" + myElement.getPropertyValue("$name") + "' created successfully");
			}
			else 
			{
				Diagnostic.print("Failed to create RwiElement");
			}
				
			return myElement;
		}
		
		public override Entity setProperty(String name, String value)
		{
			if (name == null || name.Length == 0 || value == null)
			{
				// Unlike XMIComment, an unusable name or value aborts the import with an
				// exception.
				throw new XMIException("xmi.import.error.cannot.set.property", name);
			}
			
			if ("xmi.id".Equals(name) && value.Length != 0)
			{
				myID = value;
				XMI11Import.addElement(value, myElement);
			}
			
			if ("name".Equals(name))
			{
				Entity tmpElem = myElement;
				// setRwiName may return a different entity, so the old entity is replaced in the
				// import registry and the field is updated.
				myElement = XMIAbstractElement.setRwiName(myElement, value);
				XMI11Import.replaceElement(tmpElem, myElement);
			}
			
			return myElement;
		}
			
		public virtual Enumeration writeXMI11Content()
		{
			EntityEnumeration childenum = ((Container) myElement).childEntities(); 
			Vector v = new Vector();
			while (childenum.hasMoreElements()) 
			{
				Entity child = childenum.next();
				String mcl = child.getUniqueName().getMetaclass();
				
				// In Rose-specific export, dependencies are skipped while the current diagram is a
				// Deployment Diagram. Otherwise they are added to the diagram, get an inline
				// supplierDependency reference in Unisys export, and are queued with XMI11Export.
				if ("Dependency Link".Equals(mcl))
				{
					if (XMI11Export.isRoseSpecificExport() == true)
					{
						if("Deployment Diagram".Equals(XMI11Export.getCurrentDiagram().
							getUniqueName().getMetaclass()))
						{
							continue;
						}
					}
					if(myDiagram != null)
						myDiagram.addDependency(child);
					if (XMI11Export.isUnisysExport() == true)
					{
						myWriter.writeStartTag("UML", "ModelElement.supplierDependency", true);
						myWriter.writeStartTag("Foundation.Core.Dependency");
			        	myWriter.writeAttribute("xmi.idref", XMI11Export.getModelID(child));
						myWriter.writeCloseBrasket(true);
						myWriter.writeEndTag("UML", "ModelElement.supplierDependency");
					}
					XMI11Export.addDependency(new XMIDependency(myWriter, child, myDiagram));
				} else if ("EcoAssociation Link".Equals(mcl) || "Aggregates Link".Equals(mcl))
				{
					// Associations and aggregations are not written here; they are queued with
					// XMI11Export instead.
					XMI11Export.addAssociation(new XMIAssociation(myWriter, child, myDiagram));
				} else if ("Object".Equals(mcl))
				{
					// Each inline child gets its own Namespace.ownedElement wrapper, and Object
					// children are written as classifier roles.
					myWriter.writeStartTag("UML", "Namespace.ownedElement", true);
					XMIClassifierRole role = new XMIClassifierRole(myWriter, child, null);
					role.writeXMI11Element();
					myWriter.writeEndTag("UML", "Namespace.ownedElement");
				} else {
					myWriter.writeStartTag("UML", "Namespace.ownedElement", true);
					ElementWriter.writeElement(myWriter, child, null, true);
					myWriter.writeEndTag("UML", "Namespace.ownedElement");
				}
			}
			return v.elements();
		}
	}
}

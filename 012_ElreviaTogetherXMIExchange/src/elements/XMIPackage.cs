/*
 * Exports a package or project entity as XMI 1.1 by walking its child entities, and creates
 * packages on import. writeXMI11Element skips an element already marked as exported, registers it
 * otherwise, and prepares the collaboration, interaction and state machine. It then writes a
 * Package element, with no wrapper for a Project, whose Namespace.ownedElement holds each child
 * written through ElementWriter, and then writes the current collaboration and state machine. For
 * Rose-specific export, Component and Subsystem children are held back and written in a second
 * pass by a new XMIPackage switched to Subsystem mode. On import, createRwiElement accepts only
 * Project or EcoPackage parents, and setProperty handles xmi.id and name.
 */
using System;
namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// Reverse engineering helper for EcoPackage metaclass.
	/// </summary>
	public class XMIPackage:XMIElementImpl
	{
		/// <summary>
		/// The element type.
		/// </summary>
		public const System.String PACKAGE = "Package";
		
		/// <summary>
		/// Export as Subsystem.
		/// </summary>
		private bool forRoseExport;
		
		/// <summary>
		/// Export as component.
		/// </summary>
		private bool forComponents;
		
		/// <summary>
		/// Constructs a <code>XMIPackage</code> instance.<br>
		/// </summary>
		public XMIPackage():base()
		{
			// The default constructor sets neither myName nor myID; only the two flags are
			// cleared.
			forRoseExport = false;
			forComponents = false;
		}
		
		/// <summary>
		/// Constructs a <code>XMIPackage</code> instance.<br>
		/// </summary>
		/// <param name="writer"> .
		/// </param>
		/// <param name="element"> .
		/// </param>
		public XMIPackage(Elrevia.Together.XMIExchange.util.XMLWriter writer, Elrevia.Together.OpenAPI3.Model.Elements.Entity element):base(writer, element)
		{
			forRoseExport = false;
			myName = PACKAGE;
			myID = Elrevia.Together.XMIExchange.util.XMI11Export.getElementID(myElement);
			forComponents = false;
			// Tagged values are written at construction, so myName and myID are assigned first.
			writeTaggedValues();
		}
		
		/// <summary>
		/// Constructs a <code>XMIPackage</code> instance.<br>
		/// </summary>
		/// <param name="writer"> .
		/// </param>
		/// <param name="element"> .
		/// </param>
		/// <param name="diagram"> .
		/// </param>
		public XMIPackage(Elrevia.Together.XMIExchange.util.XMLWriter writer, Elrevia.Together.OpenAPI3.Model.Elements.Entity element, XMIDiagram diagram):base(writer, element, diagram)
		{
			forRoseExport = false;
			myName = PACKAGE;
			myID = Elrevia.Together.XMIExchange.util.XMI11Export.getElementID(myElement);
			forComponents = false;
			writeTaggedValues();
		}
		
		/// <summary>
		/// Constructs a <code>XMIPackage</code> instance.<br>
		/// </summary>
		/// <param name="writer"> .
		/// </param>
		/// <param name="element"> .
		/// </param>
		/// <param name="diagram"> .
		/// </param>
		/// <param name="forComponents"> .
		/// </param>
		public XMIPackage(Elrevia.Together.XMIExchange.util.XMLWriter writer, Elrevia.Together.OpenAPI3.Model.Elements.Entity element, XMIDiagram diagram, bool forComponents):base(writer, element, diagram)
		{
			forRoseExport = false;
			myName = PACKAGE;
			myID = Elrevia.Together.XMIExchange.util.XMI11Export.getElementID(myElement);
			// Only this constructor takes forComponents from the caller; the other two set it to
			// false.
			this.forComponents = forComponents;
			writeTaggedValues();
		}
		
		/// <summary>
		/// Write the XMI representation of a metaclass instance.<br>
		/// </summary>
		/// <exception cref="System.Exception">
		/// </exception>
		public override void  writeXMI11Element()
		{
			base.writeXMI11Element();
			
			Elrevia.Together.XMIExchange.util.Diagnostic.print("Writing package " + ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).getPropertyValue("$name"));
			
			// An element already recorded as exported is skipped. Subsystem mode bypasses this
			// check because the second pass reuses the same element that the first pass
			// registered.
			if (!forRoseExport && Elrevia.Together.XMIExchange.util.XMI11Export.isExported(myElement))
			{
				return ;
			}
			else
			{
				Elrevia.Together.XMIExchange.util.XMI11Export.addExportedElement(myElement, myID);
			}
			
			// These set-up calls come before the children are written, and
			// writeCurrentCollaboration and writeCurrentStateMachine below run after them.
			Elrevia.Together.XMIExchange.util.XMI11Export.createCollaboration();
			Elrevia.Together.XMIExchange.util.XMI11Export.createInteraction(myWriter);
			Elrevia.Together.XMIExchange.util.XMI11Export.createStateMachine(myID);
			
			System.String name = ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).getPropertyValue("$name");
			System.String metaclass = ((Elrevia.Together.OpenAPI3.Model.Elements.Element) myElement).getUniqueName().getMetaclass();
			// A Project gets no Package wrapper; its children are written directly at the current
			// level.
			bool isProject = System.String.Equals("Project", metaclass);
			bool writeComponents = false;

			if (!isProject)
			{
				myWriter.writeStartTag("UML", myName);
				myWriter.writeAttribute("xmi.id", myID);
				myWriter.writeAttribute("name", name, true);
				myWriter.writeAttribute("visibility", visibilityValue());
				myWriter.writeAttribute("isSpecification", isSpecificationValue());
				myWriter.writeAttribute("isAbstract", isAbstractValue(), true);
				writeStereotype();
				myWriter.writeCloseBrasket();
				// For Unisys export, a ModelElement.namespace reference pointing to the model's ID
				// is added before the owned elements.
				if (Elrevia.Together.XMIExchange.util.XMI11Export.isUnisysExport())
				{
					myWriter.writeStartTag("UML", "ModelElement.namespace", true);
					myWriter.writeStartTag("Foundation.Core.Namespace");
					myWriter.writeAttribute("xmi.idref", Elrevia.Together.XMIExchange.util.XMI11Export.getModelID(myElement));
					myWriter.writeCloseBrasket(true);
					myWriter.writeEndTag("UML", "ModelElement.namespace");
				}
				myWriter.writeStartTag("UML", "Namespace.ownedElement", true);
			}
			// Only EcoPackage and Project entities are enumerated; for any other metaclass the
			// wrapper is written with no children.
			if (System.String.Equals("EcoPackage", metaclass) || System.String.Equals("Project", metaclass))
			{
				Elrevia.Together.OpenAPI3.Model.Elements.Entity myPackage = myElement;
				if (myPackage != null)
				{
					Elrevia.Together.OpenAPI3.Model.Enums.EntityEnumeration entities = ((Elrevia.Together.OpenAPI3.Model.Elements.Container) myPackage).childEntities();
					while (entities.hasMoreElements())
					{
                        Elrevia.Together.OpenAPI3.Model.Elements.Entity child = entities.next();
						System.String childMetaclass = ((Elrevia.Together.OpenAPI3.Model.Elements.Element) child).getUniqueName().getMetaclass();
						// A nested EcoPackage that the export data does not select is skipped.
						// Children of other metaclasses always pass this check.
						if (System.String.Equals("EcoPackage", childMetaclass) && (!Elrevia.Together.XMIExchange.util.InterchangeUtils.getExportData().isExportedPackage(child)))
						{
							continue;
						}
						
						// For Rose-specific export, the first pass writes every child except
						// Component and Subsystem and only notes that such children exist; the
						// Subsystem pass writes only those.
						if (Elrevia.Together.XMIExchange.util.XMI11Export.isRoseSpecificExport())
						{
							if (forRoseExport)
							{
								if (System.String.Equals("Component", childMetaclass) || System.String.Equals("Subsystem", childMetaclass))
								{
									Elrevia.Together.XMIExchange.util.ElementWriter.writeElement(myWriter, child, myDiagram);
								}
							}
							else
							{
								if (System.String.Equals("Component", childMetaclass) || System.String.Equals("Subsystem", childMetaclass))
								{
									writeComponents = true;
								}
								else
								{
									Elrevia.Together.XMIExchange.util.ElementWriter.writeElement(myWriter, child, myDiagram);
								}
							}
						}
						else
						{
							// Outside Rose-specific export, every child that passed the package
							// filter is written.
							Elrevia.Together.XMIExchange.util.ElementWriter.writeElement(myWriter, child, myDiagram);
						}
					}
				}
			}
			
			Elrevia.Together.XMIExchange.util.XMI11Export.writeCurrentCollaboration();
			Elrevia.Together.XMIExchange.util.XMI11Export.writeCurrentStateMachine();

			// These end tags mirror the start tags, which were written only for non-Project
			// elements.
			if (!isProject)
			{
				myWriter.writeEndTag("UML", "Namespace.ownedElement");
				myWriter.writeEndTag("UML", myName);
			}
			//add a deep level for components.
			if (writeComponents)
			{
				// Example: a package with two classes and a component produces a Package element
				// holding the classes, followed by a Subsystem element for the same entity holding
				// the component.
				XMIPackage component = new XMIPackage(myWriter, myElement, myDiagram);
				component.setForRoseExport();
				component.writeXMI11Element();
			}
		}
		
		/// <summary>
		/// Indicates that the XMIPackage instance should be written as a
		/// subsystem instance.<br>
		/// </summary>
		public virtual void  setForRoseExport()
		{
			// Besides the Subsystem tag name, this flag lifts the already-exported check in
			// writeXMI11Element.
			forRoseExport = true;
			myName = "Subsystem";
		}
		
		/// <summary>
		/// Creates the Rwi element.<br>
		/// </summary>
		/// <param name="parent"> .
		/// </param>
		/// <returns> .
		/// </returns>
		/// <exception cref="XMIException">
		/// </exception>
		public override Elrevia.Together.OpenAPI3.Model.Elements.Entity createRwiElement(Elrevia.Together.OpenAPI3.Model.Elements.Entity parent)
		{
			// A Project or EcoPackage parent gets an EcoPackage child, each with its own error key
			// if the container refuses; any other parent metaclass throws.
			if (System.String.Equals("Project", ((Elrevia.Together.OpenAPI3.Model.Elements.Element) parent).getUniqueName().getMetaclass()))
			{
				if (((Elrevia.Together.OpenAPI3.Model.Elements.Container) parent).canCreateChildEntity("EcoPackage", null))
				{
					myElement = ((Elrevia.Together.OpenAPI3.Model.Elements.Container) parent).createChildEntity("EcoPackage", null);
				}
				else
				{
					throw new Elrevia.Together.XMIExchange.util.XMIException("Can_not_create_package_4");
				}
			}
			else if (System.String.Equals("EcoPackage", ((Elrevia.Together.OpenAPI3.Model.Elements.Element) parent).getUniqueName().getMetaclass()))
			{
				if (((Elrevia.Together.OpenAPI3.Model.Elements.Container) parent).canCreateChildEntity("EcoPackage", null))
				{
					myElement = ((Elrevia.Together.OpenAPI3.Model.Elements.Container) parent).createChildEntity("EcoPackage", null);
				}
				else
				{
					throw new Elrevia.Together.XMIExchange.util.XMIException("Can_not_create_sub_package_on__5", ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) parent).getPropertyValue("$name"));
				}
			}
			else
			{
				throw new Elrevia.Together.XMIExchange.util.XMIException("xmi.import.error.cannot.create", PACKAGE);
			}
			// A null result from createChildEntity is only logged, and null is returned rather
			// than an exception being thrown.
			if (myElement != null)
			{
				Elrevia.Together.XMIExchange.util.Diagnostic.print(((Elrevia.Together.OpenAPI3.Model.Elements.Element) myElement).getUniqueName().getMetaclass() + " '" + ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).getPropertyValue("$name") + "' created successfully");
			}
			else
			{
				Elrevia.Together.XMIExchange.util.Diagnostic.print("Failed to create Package");
			}
			return myElement;
		}
		
		/// <summary>
		/// Sets a property of a RWI element.<br>
		/// </summary>
		/// <param name="name"> .
		/// </param>
		/// <param name="value"> .
		/// </param>
		/// <returns> .
		/// </returns>
		/// <exception cref="XMIException">
		/// </exception>
		public override Elrevia.Together.OpenAPI3.Model.Elements.Entity setProperty(System.String name, System.String value)
		{

			// A null or empty name, or a null value, throws; an empty value is accepted.
			if ((name == null) || (name.Length == 0) || (value == null))
			{
				throw new Elrevia.Together.XMIExchange.util.XMIException("xmi.import.error.cannot.set.property", name);
			}
			// A non-empty xmi.id replaces myID and registers the element with XMI11Import under
			// that ID; an empty ID is ignored.
			if (System.String.Equals("xmi.id", name) && (value.Length != 0))
			{
				myID = value;
				Elrevia.Together.XMIExchange.util.XMI11Import.addElement(value, myElement);
			}
			
			if (System.String.Equals("name", name))
			{
				// setRwiName may return a different entity, so the old one is kept for
				// XMI11Import.replaceElement. Other property names leave the element unchanged.
				Elrevia.Together.OpenAPI3.Model.Elements.Entity element = myElement;
				myElement = XMIAbstractElement.setRwiName(myElement, value);
				Elrevia.Together.XMIExchange.util.XMI11Import.replaceElement(element, myElement);
			}
			return myElement;
		}
	}
}

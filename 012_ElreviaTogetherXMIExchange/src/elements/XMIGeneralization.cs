/*
 * Maps UML generalizations between the model and XMI 1.1. On export it takes the link's first
 * Supplier participant as parent and its first Client as child. When both pass isRoseCompatible,
 * it writes a UML:Generalization with nested Generalization.child and Generalization.parent
 * references. On import, setProperty collects the ID and the parent and child IDs, either as plain
 * attributes or as xmi.idref values routed by the current role. createRwiElement later turns them
 * into a model link or, when the parent is outside the project, into Implements or Extends
 * properties on the child.
 */
using System;
using Elrevia.Together.OpenAPI3.Enums;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.XMIExchange.elements
{
    public class XMIGeneralization : XMIElementImpl 
    {
        public const String GENERALIZATION = "Generalization";
        public const String GENERALIZATION_PARENT = "Generalization.parent";
        public const String GENERALIZATION_CHILD = "Generalization.child";
        public const String GENERALIZABLEELEMENT = "GeneralizableElement";
	
        /// <summary>
        /// These are the role codes used to route xmi.idref values; 0 means no role is set.
        /// </summary>
        public const short ROLE_PARENT = 1;
        public const short ROLE_CHILD = 2;
	
        private String parentID;
        private String childID;
        private String discriminator;
        /// <summary>
        /// currentRole says which end the next xmi.idref fills, and allowCurrentRole must also be
        /// true for that value to be accepted (see setProperty).
        /// </summary>
        private short currentRole;
        private bool allowCurrentRole;
	
        public XMIGeneralization() 
        {
            currentRole = 0;
            allowCurrentRole = false;
        }
	
        public XMIGeneralization(XMLWriter writer, Entity element) : base(writer, element)
        {
            myName = GENERALIZATION;
            myID = XMI11Export.getModelID(myElement);
            // These are the export defaults: an empty discriminator and public visibility, which
            // writeXMI11Element writes as they are.
            discriminator = "";
            myVisibility = "public";
            writeTaggedValues();
        }
	
        public override void writeXMI11Element() // throws Exception
        {
            base.writeXMI11Element();
            Link elem = (Link) myElement;
            Entity parent = null;
            Entity child = null;
		
            ElementEnumeration tmp_1 = elem.participants("Supplier");
            ElementEnumeration tmp_2 = elem.participants("Client");
            if (tmp_1.hasMoreElements()) 
            {
                parent = (Entity) tmp_1.next();
            }
            if (tmp_2.hasMoreElements()) 
            {
                child = (Entity) tmp_2.next();
            }

            // If either end fails isRoseCompatible, nothing is written for this generalization,
            // including the out-of-scope registration below.
            if (isRoseCompatible(parent) && isRoseCompatible(child))
            {
                myWriter.writeStartTag("UML", myName);
                myWriter.writeAttribute("xmi.id", myID);
                // The name is always written empty. The element ID comes from getModelID, while
                // the ends below are referenced by getElementID.
                myWriter.writeAttribute("name", "", true);
                myWriter.writeAttribute("visibility", myVisibility);
                myWriter.writeAttribute("isSpecification", "false");
                myWriter.writeAttribute("discriminator", discriminator, true);
                writeStereotype();
                myWriter.writeCloseBrasket();
                // Ends outside the project are registered with addOutOfScopeElement under the same
                // getElementID value that the idrefs below use.
                if (!XMI11Export.isInProject(parent))
                {
                    XMI11Export.addOutOfScopeElement(parent, XMI11Export.getElementID(parent));
                }
                if (!XMI11Export.isInProject(child))
                {
                    XMI11Export.addOutOfScopeElement(child, XMI11Export.getElementID(child));
                }

                myWriter.writeStartTag("UML", GENERALIZATION_CHILD, true);
                // Unisys exports name the referenced end Foundation.Core.GeneralizableElement with
                // no UML prefix, and other exports use UML:GeneralizableElement. The same choice
                // is repeated for the parent.
                if (XMI11Export.isUnisysExport())
                {
                    myWriter.writeStartTag("Foundation.Core.GeneralizableElement");
                    myWriter.writeAttribute("xmi.idref", XMI11Export.getElementID(child));
                    myWriter.writeCloseBrasket(true);
                }
                else
                {
                    myWriter.writeStartTag("UML", GENERALIZABLEELEMENT);
                    myWriter.writeAttribute("xmi.idref", XMI11Export.getElementID(child));
                    myWriter.writeCloseBrasket(true);
                }
                myWriter.writeEndTag("UML", GENERALIZATION_CHILD);
                myWriter.writeStartTag("UML", GENERALIZATION_PARENT, true);
                if (XMI11Export.isUnisysExport())
                {
                    myWriter.writeStartTag("Foundation.Core.GeneralizableElement");
                    myWriter.writeAttribute("xmi.idref", XMI11Export.getElementID(parent));
                    myWriter.writeCloseBrasket(true);
                }
                else
                {
                    myWriter.writeStartTag("UML", GENERALIZABLEELEMENT);
                    myWriter.writeAttribute("xmi.idref", XMI11Export.getElementID(parent));
                    myWriter.writeCloseBrasket(true);
                }
                myWriter.writeEndTag("UML", GENERALIZATION_PARENT);
                myWriter.writeEndTag("UML", myName);
            }
        }
	
        /// <summary>
        /// This must run after the child and parent IDs are set and after the child entity has been
        /// imported, because both are looked up in the import map. If the child cannot be found, it
        /// returns null and changes nothing.
        /// </summary>
        public virtual Entity createRwiElement() // throws XMIException
        {
            Diagnostic.print("XMIGeneralization.createRwiElement(), id = " + myID + ", parent = " + parentID + ", child = " + childID);
            String parentName = null;
            Entity childElement = XMI11Import.getElement(childID);
            if (childElement == null) 
            {
                return null;
            }
            String childMetaclass = childElement.getUniqueName().getMetaclass();
            Entity parentElement = XMI11Import.getElement(parentID);
            // The child's numeric unique-name ID is turned into its decimal string (for example,
            // 42 gives "42"), which is the form the template's Client and Supplier properties
            // receive.
            String childIdString = new java.lang.Integer(childElement.getUniqueName().getID()).ToString();
            if (parentElement != null) 
            {
                String parentIdString = new java.lang.Integer(parentElement.getUniqueName().getID()).ToString();
                parentName = ((Element)parentElement).getPropertyValue("$name");
                Diagnostic.print(">>> " + childMetaclass);
                // Both ends are in the import map, so a template naming the child as Client and
                // the parent as Supplier is filled, and an EcoGeneralization Link is created under
                // the child. This matches the Supplier-as-parent, Client-as-child reading used on
                // export.
                Entity template = ((Element)childElement).getModel().createEntityTemplate();
                template.setPropertyValue(@"Client", childIdString);
                template.setPropertyValue(@"Supplier", parentIdString);

                myElement = ((Container)childElement).createChildEntity("EcoGeneralization Link", template);

                if (myElement != null) 
                {
                    Diagnostic.print(myElement.getUniqueName().getMetaclass() + " '" + ((Element)myElement).getPropertyValue("$name") + "' created successfully");
                } 
                else 
                {
                    Diagnostic.print("Fails...");
                }
            } 
            else 
            {
                // The parent was not imported as an entity, but it may be recorded as outside the
                // project, in which case only its name and metaclass are known. If it is not
                // recorded there either, null is returned.
                XMINotInProjectElement notInProjectElement = XMI11Import.getNotInProjectElement(parentID);
                if (notInProjectElement == null) 
                {
                    return null;
                }
                parentName = notInProjectElement.getElementName();
                String parentMetaclass = notInProjectElement.getName();
                // For example, an EcoClass child with an Interface parent named "Runnable" gets
                // "Runnable" added to Implements, while a Class parent sets Extends instead. An
                // EcoInterface child with an Interface parent also gets Extends set, and any other
                // combination is only logged.
                if (childMetaclass.Equals("EcoClass")) 
                {
                    if (parentMetaclass.Equals("Interface")) 
                    {
                        Diagnostic.print("Setting IMPLEMENTS ** " + parentName);
                        childElement.addProperty("Implements", parentName);
                    } 
                    else if (parentMetaclass.Equals("Class")) 
                    {
                        Diagnostic.print("Setting EXTENDS ** " + parentName);
                        childElement.setPropertyValue("Extends", parentName);
                    } 
                    else 
                    {
                        Diagnostic.print(">>> IMPOSSIBLE <<<");
                    }
                } 
                else if (childMetaclass.Equals("EcoInterface")) 
                {
                    if (parentMetaclass.Equals("Interface")) 
                    {
                        Diagnostic.print("Setting EXTENDS **** " + parentName);
                        childElement.setPropertyValue("Extends", parentName);
                    } 
                    else 
                    {
                        Diagnostic.print(">>> IMPOSSIBLE <<<");
                    }
                }
            }
            // On the outside-project path myElement is not assigned here, so the method returns
            // whatever value it already held.
            return myElement;
        }

        public override Entity setProperty(String name, String value) // throws XMIException
        {
            // name is dereferenced directly with no null check, so it must be non-null. An xmi.id
            // is registered even when it is empty.
            if (name.Equals("xmi.id")) 
            {
                myID = value;
                XMI11Import.addGeneralization(myID, this);
            }
            else if (name.Equals("xmi.idref")) 
            {
                // An xmi.idref is accepted only after setCurrentRole has picked parent or child
                // and setAllowRole(true) has enabled it; otherwise an XMIException is raised.
                if (allowCurrentRole && (currentRole == ROLE_PARENT))
                {
                    setParent(value);
                }
                else if (allowCurrentRole && (currentRole == ROLE_CHILD))
                {
                    setChild(value);
                }
                else
                {
                    throw new XMIException("xmi.import.error.cannot.set.generalization");
                }
            }
            else if (name.Equals("parent")) 
            {
                setParent(value);
            }
            else if (name.Equals("child")) 
            {
                setChild(value);
            }
            return myElement;
        }
	
        /// <summary>
        /// Any value other than 1 or 2 clears the role to 0.
        /// </summary>
        public virtual void setCurrentRole(short role) 
        {
            if (ROLE_PARENT == role || ROLE_CHILD == role)
            {
                currentRole = role;
            }
            else
            {
                currentRole = 0;
            }
        }

        /// <summary>
        /// Clearing the role makes later xmi.idref values fail in setProperty whatever
        /// allowCurrentRole holds, because 0 matches neither role.
        /// </summary>
        public virtual void removeRole()
        {
            currentRole = 0;
        }

        /// <summary>
        /// Call this after setCurrentRole, because when no role is set the flag is forced to false
        /// whatever is passed.
        /// </summary>
        public virtual void setAllowRole(bool allow)
        {
            if (currentRole != 0)
            {
                allowCurrentRole = allow;
            }
            else
            {
                allowCurrentRole = false;
            }
        }

        public virtual void setParent(String idref) 
        {
            Diagnostic.print("XMIGeneralization.setParent, id = " + myID + " parent = " + idref);
            parentID = idref;
        }
	
        public virtual void setChild(String idref) 
        {
            Diagnostic.print("XMIGeneralization.setChild, id = " + myID + " child = " + idref);
            childID = idref;
        }
	
        public virtual String getParentID() 
        {
            return parentID;
        }
	
        public virtual String getChildID() 
        {
            return childID;
        }
    }	// class
}	// namespace

/*
 * Exports a model link as an XMI 1.1 UML Association and imports one back into a model link. On
 * export, writeXMI11Element resolves the client and supplier participants. It skips links marked
 * as association classes and links whose ends fail the project or Rose checks. Otherwise it writes
 * the Association element with a client and a supplier XMIAssociationEnd inside
 * Association.connection. On import, setProperty receives the parsed attributes, setAssociationEnd
 * collects up to two ends, and createRwiElement builds the link from them. Both ends must be
 * registered before createRwiElement runs, and their references must already resolve through
 * XMI11Import.getElement.
 */
using System;
using System.Text;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;
using Link = Elrevia.Together.OpenAPI3.Model.Elements.Link;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary> Represents an Association Link.</summary>
	public class XMIAssociation : XMIElementImpl
	{
		/// <summary>
		/// Element and attribute names used when writing and reading associations; CLIENT and
		/// SUPPLIER also tell each XMIAssociationEnd which side it represents.
		/// </summary>
		public const System.String ASSOCIATION = "Association";
		public const System.String ASSOCIATION_CONNECTION = "Association.connection";
		public const System.String SUPPLIER = "supplier";
		public const System.String CLIENT = "client";
		public const System.String ASSOCIATION_ATTRIBUTE = "associationAttribute";
		/// <summary>
		/// Ends collected during import by setAssociationEnd, in arrival order; end1 is treated as
		/// client and end2 as supplier unless createRwiElement swaps them.
		/// </summary>
		private XMIAssociationEnd end1;
        private XMIAssociationEnd end2;
        private System.String name;
        /// <summary>
        /// Stereotype id from the stereotype attribute; createRwiElement looks it up before falling
        /// back to the association id.
        /// </summary>
        private System.String stereotypeID;
        /// <summary>
        /// Id of the attribute this link corresponds to; written to the associationAttribute
        /// property of the created link.
        /// </summary>
        private System.String attributeID;
        private XMIClass associationAsClass;

		/// <summary>
		/// Import constructor: the id stays null until setProperty receives xmi.id or add assigns a
		/// temporary one.
		/// </summary>
		public XMIAssociation()
		{
            myID = null;
            end1 = null;
            end2 = null;
            attributeID = null;
		}

        /// <summary>
        /// Export constructor: takes the model id of the link and calls the base tagged-value
        /// writing as soon as the object is built.
        /// </summary>
        public XMIAssociation(XMLWriter writer, Entity link, XMIDiagram diagram) : base(writer, link, diagram)
		{
			myID = XMI11Export.getModelID(myElement);
			myName = ASSOCIATION;
			base.writeTaggedValues();
		}

        public override void writeXMI11Element()
		{
            //skip links that represent an association class
			PropertyMap propMap = (PropertyMap) myElement;
            // A non-empty @associationAsClass marks the link as an association class, so nothing
            // is written for it here.
            System.String associationAsClass = propMap.getPropertyValue("@associationAsClass"); 
            if (associationAsClass != null && associationAsClass != ""){
                return;
            }

			base.writeXMI11Element();

            Entity link = myElement;
            Entity clientEntity = null;
            Entity supplierEntity = null;

            // Only the first Client and the first Supplier participant are used; if an enumeration
            // is empty, that entity stays null when the project check runs.
            Elrevia.Together.OpenAPI3.Model.Enums.ElementEnumeration clientEnumeration = ((Link)link).participants("Client");
            Elrevia.Together.OpenAPI3.Model.Enums.ElementEnumeration supplierEnumeration = ((Link)link).participants("Supplier");


            if (clientEnumeration.hasMoreElements())
            {
                clientEntity = (Entity)clientEnumeration.next();
                // An EcoAttribute participant is replaced by its parent, so the association end
                // refers to the element that owns the attribute.
                System.String unique = clientEntity.getUniqueName().getMetaclass();
                if (System.Convert.ToString("EcoAttribute").Equals(unique))
                {
                    clientEntity = ((Element)clientEntity).getParent();
                }
            }
            if (supplierEnumeration.hasMoreElements())
            {
                supplierEntity = (Entity)supplierEnumeration.next();
                System.String unique = supplierEntity.getUniqueName().getMetaclass();
                if (System.Convert.ToString("EcoAttribute").Equals(unique))
                {
                    supplierEntity = ((Element)supplierEntity).getParent();
                }
            }

            // Both ends must pass the project and Rose compatibility checks; otherwise the
            // association is left out of the output without any message.
            if (!XMI11Export.isInProject(clientEntity) || !XMI11Export.isInProject(supplierEntity))
            {
                return;
            }

            if (!isRoseCompatible(clientEntity) || !isRoseCompatible(supplierEntity))
            {
                return;
            }

			writeElementComments(clientEntity, supplierEntity);
			
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			
            // Without a label, the name is built from both ends: client Order and supplier Item
            // give {Order-Item}. On import, setProperty cuts from the first brace, so a generated
            // name like this becomes empty and sets no label.
            System.String linkName = propMap.getPropertyValue("@label");
            if (linkName == null || linkName.Length == 0)
            {
                linkName = (new System.Text.StringBuilder("{").Append(clientEntity.getPropertyValue("$name")).Append('-').Append(supplierEntity.getPropertyValue("$name")).Append("}")).ToString();
            }
			myWriter.writeAttribute("name", linkName, true);
			myWriter.writeAttribute("visibility", visibilityValue());
			myWriter.writeAttribute("isSpecification", isSpecificationValue());
			myWriter.writeAttribute("isAbstract", isAbstractValue(), true);
            writeStereotype();
			System.String taggedValues = null;
			myWriter.writeCloseBrasket(); //Association
				myWriter.writeStartTag("UML", ASSOCIATION_CONNECTION, true);

                // The ends are written in client-then-supplier order inside
                // Association.connection, and each receives the association id.
                XMIAssociationEnd end1 = new XMIAssociationEnd(myWriter, myElement, myDiagram, CLIENT, myID, taggedValues);
				end1.writeXMI11Element();
                XMIAssociationEnd end2 = new XMIAssociationEnd(myWriter, myElement, myDiagram, SUPPLIER, myID, null);
				end2.writeXMI11Element();
			
				myWriter.writeEndTag("UML", ASSOCIATION_CONNECTION); //Association.connection
			myWriter.writeEndTag("UML", myName); //Association
		}

        public override Entity setProperty(System.String name, System.String value)
        {
			// Registers this object with XMI11Import under the read id.
			if (("xmi.id").Equals(name) && value != null)
			{
				myID = value;
                XMI11Import.addAssociation(myID, this);
			}
			else if (("name").Equals(name) && value != null)
			{
				// Text from the first '{' onward is cut off only when a '}' comes after it. For
				// example, 'owns{Order-Item}' becomes 'owns', while 'a{b' is kept whole.
				if (System.Convert.ToString(value).IndexOf("{") > - 1 && System.Convert.ToString(value).IndexOf("{") < System.Convert.ToString(value).IndexOf("}"))
				{
					this.name = System.Convert.ToString(value).Substring(0, System.Convert.ToString(value).IndexOf("{"));
                }
                else
                {
					this.name = value;
				}
			}
			else if (("stereotype").Equals(name))
			{
                this.stereotypeID = value;
            }
         	else if (System.Convert.ToString("associationattribute").Equals(name))
			{
				attributeID = value;
			}
			return myElement;
		}

        /// <summary>
        /// Fills end1 and then end2; any further end is ignored.
        /// </summary>
        public virtual void setAssociationEnd(XMIAssociationEnd associationEnd)
        {
            if (end1 == null)
            {
                end1 = associationEnd;
            }
            else if (end2 == null)
            {
                end2 = associationEnd;
            }
        }

		/// <summary>
		/// Gives an association that has no xmi.id a temporary id and registers it; an association
		/// that already has an id is left unchanged.
		/// </summary>
		public virtual void  add()
		{
			if (myID != null)
			{
				return ;
			}
            myID = XMI11Import.getTemporaryID();
            XMI11Import.addAssociation(myID, this);
		}

        public virtual void setAttributeID(System.String value)
        {
            Diagnostic.print("setAttributeID "+value);
            attributeID = value;
        }

        /// <summary>
        /// Builds the model link from the collected ends and properties. Returns null when an end
        /// is missing or creation yields no entity. Throws XMIException when an end cannot be
        /// resolved, the client cannot own the link, or a required property is refused.
        /// </summary>
        public virtual Entity createRwiElement()
		{
            Diagnostic.print("createRwiElement");
            if (end1 == null || end2 == null)
            {
                Diagnostic.printError(new XMIException("xmi.import.error.cannot.create.link", ASSOCIATION, myID, "", ""));
                return null;
            }
            if (end2.isAggregate() || end2.isComposite())
            {
                // Qurious, but it looks as if in reality these association types are indeed
                // represented in an opposite direction.
                Diagnostic.print("Change link's direction");
                // After the swap, the aggregate or composite end is end1 and is used as the
                // client.
                XMIAssociationEnd tempEnd = end2;
                end2 = end1;
                end1 = tempEnd;
            }
            Diagnostic.print("XMIAssociation,creating RwiElement, end from: " + end1.getReference() 
                                       + " end to: " + end2.getReference());
            Entity clientEntity = XMI11Import.getElement(end1.getReference());
            Entity supplierEntity = XMI11Import.getElement(end2.getReference());
            if (clientEntity == null)
            {
                throw new XMIException("xmi.import.error.cannot.find.association.end", end1.getReference(), name);
            }
            else if (supplierEntity == null)
            {
                throw new XMIException("xmi.import.error.cannot.find.association.end", end2.getReference(), name);
            }

            Diagnostic.print("Creating Association Entity");
            // Looks up the stereotype by its own id first, then by the association id;
            // removeStereotype below drops the entry kept under the association id.
            if (stereotypeID != null)
            {
                myStereotype = XMI11Import.getStereotypeById(stereotypeID);
            }
            if (myStereotype == null)
            {
                myStereotype = XMI11Import.getStereotype(myID);
            }
            System.String stereotypeName = "";
            if (myStereotype != null)
            {
                stereotypeName = myStereotype.getName();
            }
            Diagnostic.print("Association's stereotype: " + stereotypeName);

            bool isSpecialLink = false; 
			// The extend and include stereotypes select dedicated link kinds and are not copied to
			// @stereotype; every other case creates an EcoAssociation Link.
			System.String linkName = "EcoAssociation Link";

            if (System.Convert.ToString("extend").Equals(stereotypeName))
			{
				linkName = "Extends Link";
				isSpecialLink = true;
			}
			else if (System.Convert.ToString("include").Equals(stereotypeName))
			{
				linkName = "Includes Link";
				isSpecialLink = true;
			}
            Diagnostic.print("Creating " + linkName);

            Entity entity = null;
            // The template carries the Client and Supplier ids, and the link is created as a child
            // of the client entity.
            Entity entityTemp = clientEntity.getModel().createEntityTemplate();
            System.String sClient = System.Convert.ToString((clientEntity.getUniqueName().getID()));
            System.String sSupplier = System.Convert.ToString((supplierEntity.getUniqueName().getID()));
            entityTemp.setPropertyValue("Client", sClient);
            entityTemp.setPropertyValue("Supplier", sSupplier);

            if (clientEntity.canCreateChildEntity(linkName, entityTemp))
            {
                entity = clientEntity.createChildEntity(linkName, entityTemp);
            }
            else
            {
				System.String[] msgArgs = new System.String[]{linkName
															, myID
															, clientEntity.getUniqueName().getMetaclass()
															, clientEntity.getPropertyValue("$name")
															, supplierEntity.getUniqueName().getMetaclass()
															, supplierEntity.getPropertyValue("$name")};
                throw new XMIException("xmi.import.error.cannot.create.link2", msgArgs);
            }

            if (entity == null)
            {
                return null;
            }
            // myElement now refers to the created link, which later setProperty calls return.
            myElement = entity;

            //relate to an attribute- if object is an attributeLink
            if (attributeID != null)
            {
                entity.setPropertyValue(ASSOCIATION_ATTRIBUTE, attributeID);
				Diagnostic.print( "Association link corresponds to attribute[" + attributeID + "]" );
            }

            if (associationAsClass != null)
            {
                entity.setPropertyValue("@associationAsClass", associationAsClass.getClassName());
            }
            // A label the link refuses is skipped without error, whereas a refused role below
            // aborts the import.
            if (name != null && name.Length > 0)
            {
                if (entity.canSetPropertyValue("@label", name))
                {
                    entity.setPropertyValue("@label", name);
                }
            }

            // Roles are optional, but a non-empty role that the link refuses throws an exception.
            if (end1.getRole() != null && end1.getRole() != "")
            {
                if (entity.canSetPropertyValue("@clientRole", end1.getRole()))
                {
                    entity.setPropertyValue("@clientRole", end1.getRole());
                }
                else
                {
                    throw new XMIException("xmi.import.error.cannot.set.property2", "@clientRole", end1.getRole());
                }
            }
            if (end2.getRole() != null && end2.getRole() != "")
            {
                if (entity.canSetPropertyValue("@supplierRole", end2.getRole()))
                {
                    entity.setPropertyValue("@supplierRole", end2.getRole());
                }
                else
                {
                    throw new XMIException("xmi.import.error.cannot.set.property2", "@supplierRole", end2.getRole());
                }
            }

            // A non-special stereotype is copied only if the link accepts it; otherwise it is
            // dropped without error.
            if (stereotypeName.Length > 0 && !isSpecialLink)
            {
                if (entity.canSetPropertyValue("@stereotype", stereotypeName))
                {
                    entity.setPropertyValue("@stereotype", stereotypeName);
                }
            }
            XMI11Import.removeStereotype(myID);

            //cardinality
            XMIMultiplicity.setSupplierCardinality(entity, end2.getMultiplicity());
            // The multiplicity of end2 sets the supplier cardinality and that of end1 the client
            // cardinality, matching the client/supplier choice made above.
            XMIMultiplicity.setClientCardinality(entity, end1.getMultiplicity());

            //link types: aggregation & composition
            if (end1.isAggregate() || end2.isAggregate())
            {
                // @link 1 marks aggregation and 2 marks composition; when both apply, the
                // composition check runs second and its value is the one that remains.
                if (entity.canSetPropertyValue("@link", "1"))
                {
                    entity.setPropertyValue("@link", "1");
                }
                else
                {
                    throw new XMIException("xmi.import.error.cannot.set.property", "1");
                }
            }
            if (end1.isComposite() || end2.isComposite())
            {
                if (entity.canSetPropertyValue("@link", "2"))
                {
                    entity.setPropertyValue("@link", "2");
                }
                else
                {
                    throw new XMIException("xmi.import.error.cannot.set.property", "2");
                }
            }

            //directionality
            System.String navigable = "0";
            // Navigability is always written for both ends, as 1 or 0; if the link refuses either
            // value, the import aborts.
            if (end1.isNavigable())
            {
                navigable = "1";
            }
            if (entity.canSetPropertyValue("ClientNavigable", navigable))
            {
                entity.setPropertyValue("ClientNavigable", navigable);
            }
            else
            {
                throw new XMIException("xmi.import.error.cannot.set.property", "ClientNavigable");
            }

            navigable = "0";
            if (end2.isNavigable())
            {
                navigable = "1";
            }
            if (entity.canSetPropertyValue("SupplierNavigable", navigable))
            {
                entity.setPropertyValue("SupplierNavigable", navigable);
            }
            else
            {
                throw new XMIException("xmi.import.error.cannot.set.property", "SupplierNavigable");
            }

            Diagnostic.print(entity.getUniqueName().getMetaclass() + " '"
                                       + entity.getPropertyValue("$name") + "' created successfully");
			return entity;
		}

		/// <summary>
		/// On export, Extends and Includes links get an extend or include stereotype derived from
		/// their link kind, the reverse of the import mapping; other links use the base behaviour,
		/// and without an element nothing is added.
		/// </summary>
		protected internal override void  addStereotype()
		{
			if (myElement == null)
			{
				return ;
			}
            System.String linkName = myElement.getUniqueName().getMetaclass();
			System.String stereotypeName = null;
            if (System.Convert.ToString("Extends Link").Equals(linkName))
			{
				stereotypeName = "extend";
			}
			else if (System.Convert.ToString("Includes Link").Equals(linkName))
			{
				stereotypeName = "include";
			}

			if (stereotypeName != null)
			{
				myStereotype = new XMIStereotype(myWriter, stereotypeName, myName, myID);
                XMI11Export.addStereotype(myStereotype);
            }
            else
            {
				base.addStereotype();
			}
		}

        /// <summary>
        /// Records the class that stands for this association so that createRwiElement can store
        /// its name on the link.
        /// </summary>
        public virtual void SetAssociationClass(XMIClass assocClass)
        {
            associationAsClass = assocClass;
        }
	}
}

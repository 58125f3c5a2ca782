/*
 * Describes one end of a UML association in XMI 1.1 form, for both writing and reading. For
 * export, the first constructor records which side of a link to describe ("supplier" or "client").
 * writeXMI11Element then reads that side's participant, cardinality, role, navigability and
 * aggregation from the link's properties. It emits an AssociationEnd element with an optional
 * qualifier, a multiplicity and a participant reference. For import, the second constructor
 * registers the end with its XMIAssociation, setProperty and setReference fill the fields from
 * attribute values, and the getters expose them.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
	public class XMIAssociationEnd : XMIElementImpl
	{
		/// <summary>
		/// Element names written under the UML prefix; the dotted names are the child elements
		/// nested inside AssociationEnd.
		/// </summary>
		public const System.String ASSOCIATIONEND = "AssociationEnd";
		public const System.String ASSOCIATIONEND_MULTIPLICITY = "AssociationEnd.multiplicity";
		public const System.String ASSOCIATIONEND_QUALIFIER = "AssociationEnd.qualifier";
		public const System.String ASSOCIATIONEND_TYPE = "AssociationEnd.type";
		public const System.String ASSOCIATIONEND_PARTICIPANT = "AssociationEnd.participant";
		/// <summary>
		/// Which side of the link writeXMI11Element describes; any value other than "supplier" or
		/// "client" makes it return without writing anything.
		/// </summary>
		private System.String mainEnd;
		
		/// <summary> stored reference to element (type) name, as in idref. use if can not write it
		/// except in XMI 1.0 (Unisys)
		/// 
		/// </summary>
		private System.String idref;
		
		/// <summary>
		/// isSpecification, ordering, targetScope and changeability are filled only by setProperty;
		/// writeXMI11Element writes fixed values for them instead of these fields.
		/// </summary>
		private bool isSpecification;
		private bool navigable;
		
		private System.String ordering;
		private System.String aggregation;
		private System.String targetScope;
		private System.String changeability;
		
		private System.String role;
		/// <summary>
		/// While false, setReference discards its argument, so idref can then only come from the
		/// "type" or "participant" attributes in setProperty.
		/// </summary>
		private bool allowReference = false;
		/// <summary>
		/// parentID is used only as the owner of the tagged value written for an invalid
		/// cardinality. When attributeID is not null, writeXMI11Element emits a qualifier that
		/// refers to that attribute.
		/// </summary>
		private System.String parentID;
		private System.String attributeID;
		/// <summary>
		/// Set only by the import constructor and returned by getAssociation; it stays null for
		/// ends built with the export constructor.
		/// </summary>
		private	XMIAssociation assoc;
		
		
		/// <summary>
		/// end selects the side of the link to write; attrID may be null, which skips the
		/// qualifier.
		/// </summary>
		public XMIAssociationEnd(Elrevia.Together.XMIExchange.util.XMLWriter writer, Entity link, XMIDiagram diagram, System.String end, System.String idParent, System.String attrID):base(writer, link, diagram)
		{
			mainEnd = end;
			parentID = idParent;
			attributeID = attrID;
		}
		
		/// <exception cref="Elrevia.Together.XMIExchange.util.XMIException">
		/// </exception>
		public XMIAssociationEnd(XMIAssociation xmiAssociation)
		{
			// add the association end in the association element
			xmiAssociation.setAssociationEnd(this);
			
			// turn ref idref off
			allowReference = false;
			// The association is told about this end before these fields are set, so it already
			// holds this object when the constructor finishes.
			assoc = xmiAssociation;
			
			// Import default; a later "isNavigable" attribute in setProperty can change it.
			navigable = false;
		}
		
		/// <exception cref="System.Exception">
		/// </exception>
		public override void  writeXMI11Element()
		{
			// The base element output is written before the AssociationEnd tag opens.
			base.writeXMI11Element();
			
			Entity link = myElement;
			Entity participant = null;
			
			// use none as a default
			aggregation = "none";
			
			// check the end for navigation
			navigable = true;
			// Navigability starts as true and is turned off only when the matching
			// SupplierNavigable or ClientNavigable property equals "0"; any other value, including
			// null, leaves it true.
			if ("supplier".Equals(mainEnd))
			{
				if (((PropertyMap) myElement).getPropertyValue("SupplierNavigable") == "0")
				{
					navigable = false;
				}
			}
			else if ("client".Equals(mainEnd))
			{
				if (((PropertyMap) myElement).getPropertyValue("ClientNavigable") == "0")
				{
					navigable = false;
				}
			}
			
			System.String cardinality;
			System.String cardinality_str;
			
			// get the participant (mainEnd is the partner, other end) for the association end
			if ("supplier".Equals(mainEnd))
			{
				// Only the first supplier participant is used. An EcoAttribute participant is
				// replaced by its parent, so the end refers to the parent entity rather than the
				// attribute.
				ElementEnumeration enumeration = ((Elrevia.Together.OpenAPI3.Model.Elements.Link) link).participants("Supplier");
				
				if (enumeration.hasMoreElements())
				{
					participant = (Entity) enumeration.next();
					
					switch (participant.getUniqueName().getMetaclass())
					{				
						case "EcoAttribute":						
							// if we have an attribute use its parent entity				
							participant = participant.getParent();				
							break;			
					}
				}
			
				
				// The key is kept in cardinality_str because the same key also names the tagged
				// value written when the cardinality is not valid.
				cardinality_str = "@" + "supplierCardinality";
				cardinality = ((PropertyMap) link).getPropertyValue(cardinality_str);			
				role = ((PropertyMap) link).getPropertyValue("@" + "supplierRole");
			}
			else if ("client".Equals(mainEnd))
			{
				ElementEnumeration enumeration = ((Elrevia.Together.OpenAPI3.Model.Elements.Link) link).participants("Client");
				if (enumeration.hasMoreElements())
				{
					participant = (Entity) enumeration.next();
					
					switch (participant.getUniqueName().getMetaclass())
					{				
						case "EcoAttribute":						
							// if we have an attribute use its parent entity				
							participant = participant.getParent();				
							break;			
					}
				}
		
				cardinality_str = "@" + "clientCardinality";
				cardinality = ((PropertyMap) link).getPropertyValue(cardinality_str);
				
				// Aggregation is decided only on the client side; the supplier end always keeps
				// "none". The composition check runs last, so a composition link type overrides an
				// "Aggregates Link" metaclass.
				if ("Aggregates Link".Equals(myElement.getUniqueName().getMetaclass()))
				{
					aggregation = "aggregate";
				}
				
				// check for aggregation as a property			
				System.String linkType = ((PropertyMap) myElement).getPropertyValue("@link");
				if (XMIPropertySet.LINK_TYPE_AGGREGATION.Equals(linkType))
				{
					aggregation = "aggregate";
				}
				if (XMIPropertySet.LINK_TYPE_COMPOSITION.Equals(linkType))		
				{
					aggregation = "composite";
				}
				
				
				
				role = ((PropertyMap) link).getPropertyValue("@" + "clientRole");
			}
			else
			{
				return ;
			}
			
			// The end's xmi.id is the model ID of the participant wrapped as a diagram element,
			// not an ID of the link itself.
			var modelID = XMI11Export.getModelID(new XMIDiagramElement(myWriter, participant, null, null));
			
			myWriter.writeStartTag("UML", ASSOCIATIONEND);
			myWriter.writeAttribute("xmi.id", modelID);
			myWriter.writeAttribute("name", role, true);
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "false");
			// Of the attributes written here, only name, isNavigable and aggregation vary; the
			// others are fixed values.
			myWriter.writeAttribute("isNavigable", navigable ? "true" : "false", true);
			myWriter.writeAttribute("ordering", "unordered");
			myWriter.writeAttribute("aggregation", aggregation);
			myWriter.writeAttribute("targetScope", "instance", true);
			myWriter.writeAttribute("changeability", "changeable");		
			writeStereotype();
			myWriter.writeCloseBrasket();
			
			//when parent and attribute/end are not the same element (when going through		
			//entity attribute or associationend attribute), add an rwi:qualifier to enable roundtrip		
			if (attributeID != null)		
			{			
				myWriter.writeStartTag("UML", ASSOCIATIONEND_QUALIFIER);			
				myWriter.writeCloseBrasket();			
				myWriter.writeStartTag("UML", "Attribute");			
				myWriter.writeAttribute("xmi.idref", attributeID);			
				myWriter.writeCloseBrasket(true);			
				myWriter.writeEndTag("UML", ASSOCIATIONEND_QUALIFIER);		
			}
			
			// An invalid cardinality is still passed to XMIMultiplicity below. It is additionally
			// stored as a tagged value under parentID, keyed by cardinality_str, for example
			// "@clientCardinality".
			if (!XMIMultiplicity.isValidCardinality(cardinality))
			{
				XMI11Export.addTaggedValue(myElement, myWriter, parentID, cardinality_str);
			}
			
			myWriter.writeStartTag("UML", ASSOCIATIONEND_MULTIPLICITY);
			myWriter.writeCloseBrasket();
			new XMIMultiplicity(myWriter, cardinality).writeXMI11Element();
			myWriter.writeEndTag("UML", ASSOCIATIONEND_MULTIPLICITY);
			
			System.String reference = null;
			
			// Object and Node participants are referenced by their model ID; every other metaclass
			// is referenced by its element ID.
			switch (participant.getUniqueName().getMetaclass())
			{		
				case "Object": case "Node":			
					reference = XMI11Export.getModelID(participant);			
					break;		
				
				default:			
					reference = XMI11Export.getElementID(participant);			
					break;		
			}
		
			// When isUnisysExport is true, the reference goes in an AssociationEnd.type element
			// holding Foundation.Core.Classifier; otherwise it goes in AssociationEnd.participant
			// holding Classifier.
			if (XMI11Export.isUnisysExport())
			{
				myWriter.writeStartTag("UML", ASSOCIATIONEND_TYPE);
				myWriter.writeCloseBrasket();
				myWriter.writeStartTag("Foundation.Core.Classifier");
				myWriter.writeAttribute("xmi.idref", reference);
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", ASSOCIATIONEND_TYPE);
			}
			else
			{
				myWriter.writeStartTag("UML", ASSOCIATIONEND_PARTICIPANT, true);
				myWriter.writeStartTag("UML", "Classifier");
				myWriter.writeAttribute("xmi.idref", reference);
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", ASSOCIATIONEND_PARTICIPANT);
			}
			
			myWriter.writeEndTag("UML", ASSOCIATIONEND);
		}
		
		/// <exception cref="Elrevia.Together.XMIExchange.util.XMIException">
		/// </exception>
		public override Entity setProperty(System.String name, System.String value)
		{
			// Each recognised attribute is checked against its allowed UML values and stored. A
			// value outside that set throws XMIException naming the attribute and
			// UML:AssociationEnd. An empty or null xmi.id and unrecognised names are ignored, and
			// myElement is returned in every non-throwing case.
			if ("xmi.id".Equals(name) && value != null && value.Length != 0)
			{
				myID = value;
			}
			else if ("name".Equals(name) && value != null)
			{
				role = value;
			}
			else if ("visibility".Equals(name))
			{
				if ("public".Equals(value) || "private".Equals(value) || "protected".Equals(value) || "package".Equals(value))
				{
					myVisibility = value;
				}
				else
				{
					throw new XMIException("xmi.import.error.incorrect.attribute.value.in", "visibility", value, ("UML" + ":") + ASSOCIATIONEND);
				}
			}
			else if ("isSpecification".Equals(name))
			{
				if ("true".Equals(value))
				{
					this.isSpecification = true;
				}
				else if ("false".Equals(value))
				{
					this.isSpecification = false;
				}
				else
				{
					throw new XMIException("xmi.import.error.incorrect.attribute.value.in", "isSpecification", value, ("UML" + ":") + ASSOCIATIONEND);
				}
			}
			else if ("isNavigable".Equals(name))
			{
				if ("true".Equals(value))
				{
					this.navigable = true;
				}
				else if ("false".Equals(value))
				{
					this.navigable = false;
				}
				else
				{
					throw new XMIException("xmi.import.error.incorrect.attribute.value.in", "isNavigable", value, ("UML" + ":") + ASSOCIATIONEND);
				}
			}
			else if ("ordering".Equals(name))
			{
				if ("ordered".Equals(value) || "unordered".Equals(value))
				{
					ordering = value;
				}
				else
				{
					throw new XMIException("xmi.import.error.incorrect.attribute.value.in", "ordering", value, ("UML" + ":") + ASSOCIATIONEND);
				}
			}
			else if ("aggregation".Equals(name))
			{
				if ("aggregate".Equals(value) || "composite".Equals(value) || "none".Equals(value))
				{
					aggregation = value;
				}
				else
				{
					throw new XMIException("xmi.import.error.incorrect.attribute.value.in", "aggregation", value, ("UML" + ":") + ASSOCIATIONEND);
				}
			}
			else if ("targetScope".Equals(name))
			{
				if ("classifier".Equals(value) || "instance".Equals(value))
				{
					targetScope = value;
				}
				else
				{
					throw new XMIException("xmi.import.error.incorrect.attribute.value.in", "targetScope", value, ("UML" + ":") + ASSOCIATIONEND);
				}
			}
			else if ("changeability".Equals(name))
			{
				if ("changeable".Equals(value) || "frozen".Equals(value) || "addOnly".Equals(value))
				{
					changeability = value;
				}
				else
				{
					throw new XMIException("xmi.import.error.incorrect.attribute.value.in", "changeability", value, ("UML" + ":") + ASSOCIATIONEND);
				}
			}
			else if ("type".Equals(name))
			{
				// Both "type" and "participant" write idref directly, without the allowReference
				// check that setReference applies.
				idref = value;
			}
			else if ("participant".Equals(name))
			{
				idref = value;
			}
			
			return myElement;
		}
		/// <exception cref="Elrevia.Together.XMIExchange.util.XMIException">
		/// </exception>
		public override void  setReference(System.String idref)
		{
			if (allowReference)
			{
				this.idref = idref;
			}
		}
		public virtual System.String getReference()
		{
			return idref;
		}
		
		// turn on master reference
		public virtual void  setAllowReference(bool allow)
		{
			allowReference = allow;
		}

		public virtual System.String getRole()
		{
			return role;
		}
		
		// reverse opaque multiplicity string to an RWI 2.x multiplicity string
		/// <exception cref="Elrevia.Together.XMIExchange.util.XMIException">
		/// </exception>
		public override void  setMultiplicity(System.String lower, System.String upper)
		{
			// Converts the parsed lower and upper bounds into the property string that
			// getMultiplicity later returns.
			myMultiplicity = XMIMultiplicity.toRwiPropertyValue(lower, upper);
		}
		public virtual System.String getMultiplicity()
		{
			return myMultiplicity;
		}
		
		public virtual System.String getVisibility()
		{
			return myVisibility;
		}
			
		public virtual bool isNavigable()
		{
			return navigable;
		}
		
		public virtual System.String getOrdering()
		{
			return ordering;
		}
		public virtual bool isOrdered()
		{
			// Only the exact string "ordered" counts; a null or unset ordering gives false.
			if ("ordered".Equals(ordering))
			{
				return true;
			}
			return false;
		}
		
		public virtual System.String getAggregation()
		{
			return aggregation;
		}
		public virtual bool isAggregate()
		{
			// Exact string match, so a null aggregation, as on an import end without that
			// attribute, gives false here and in isComposite.
			if ("aggregate".Equals(aggregation))
			{
				return true;
			}
			return false;
		}
		
		public virtual bool isComposite()
		{
			if ("composite".Equals(aggregation))
			{
				return true;
			}
			return false;
		}
		public virtual System.String getTargetScope()
		{
			return targetScope;
		}
		public virtual System.String getChangeability()
		{
			return changeability;
		}
		public virtual XMIAssociation getAssociation()
		{
			return assoc;
		}
	}
}

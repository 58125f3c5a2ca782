#region

using System;

using Diagnostic = Elrevia.Together.XMIExchange.util.Diagnostic;

#endregion

namespace Elrevia.Together.XMIExchange.elements
{
	using OpenAPIEntity    = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using OpenAPIElement   = Elrevia.Together.OpenAPI3.Model.Elements.Element;
	using OpenAPIContainer = Elrevia.Together.OpenAPI3.Model.Elements.Container;
	using OpenAPIProperty  = Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap;
	using OpenAPILink      = Elrevia.Together.OpenAPI3.Model.Elements.Link;
	using XMI11Export      = Elrevia.Together.XMIExchange.util.XMI11Export;
	using XMI11Import      = Elrevia.Together.XMIExchange.util.XMI11Import;
	using XMIException     = Elrevia.Together.XMIExchange.util.XMIException;
	using XMLWriter        = Elrevia.Together.XMIExchange.util.XMLWriter;

	/// <summary>
	///	represents a Dependency in the unified model, a Dependency is an XMI ModelElement.
	/// 
	///	Exports one XMIDependency for every UML Dependency element.
	/// </summary>
	public class XMIDependency : XMIElementImpl
	{
		#region constants

		public const string DEPENDENCY = "Dependency";
		public const string DEPENDENCY_CLIENT = "Dependency.client";
		public const string DEPENDENCY_SUPPLIER = "Dependency.supplier";
		public const string SUPPORTS_LINK_TYPE = "supports";

		public const int ROLE_SUPPLIER = 1;
		public const int ROLE_CLIENT = 2;
		#endregion    
		#region data members

		private string m_strSupplier;
		private string m_strClient;
		private string m_strLabel;

		#endregion
		#region constructors

		/// <summary>
		/// Creates an hollow XMIDependency. Used when importing a Dependency from XMI11
		/// </summary>
		public XMIDependency()
		{
			// Only the tag name is set; the ID, ends and label are filled in later through
			// setProperty and setReference during import.
			myName = DEPENDENCY;
		}

        ///<remarks>
        /// When creating a XMIDependency for exporting, we write all the tagged
        ///		values.
        ///</remarks>
		public XMIDependency(XMLWriter writer, OpenAPIEntity element, XMIDiagram diagram)
			: base(writer, element, diagram)
		{
			// The export ID is taken from the model element, so it can be written into the xmi.id
			// attribute.
			myID = XMI11Export.getModelID(myElement);
			myName = DEPENDENCY;

			// Tagged values are written while the object is being constructed, so this has to be
			// done before writeXMI11Element is called.
			writeTaggedValues();
		}

		#endregion    // constructors
		#region XMI properties

		///<remarks>
        /// Sets a property of the Dependency. This method should be called just
        ///		after the XMI element has been created.
        ///</remarks>
        public override OpenAPIEntity setProperty(string name, string value)
		{
			// A null value changes nothing; any earlier value for the property is kept.
			if (value == null)
			{
				return myElement;
			}

			// An empty xmi.id is ignored, so the dependency is never registered for lookup under
			// an empty key.
			if ("xmi.id".Equals(name) && value.Length != 0)
			{
				myID = value;

				// add the object to a list so that we can lookup all the created
				//		objects as we import our model
				XMI11Import.addDependency(myID, this);
			}
				// name
			else if ("name".Equals(name))
			{
				m_strLabel = value;
			}

				// the ID ot the supplier
			else if ("supplier".Equals(name))
			{
				m_strSupplier = value;
			}

				// the ID of the client
			else if ("client".Equals(name))
			{
				m_strClient = value;
			}
			return myElement;
		}

		///<remarks>
        ///	roles are used for the links
        ///</remarks>
		public virtual void setReference(int role, string idref)
		{
			// Role codes other than ROLE_SUPPLIER and ROLE_CLIENT are ignored.
			if (role == ROLE_SUPPLIER)
			{
				setSupplier(idref);
			}
			else if (role == ROLE_CLIENT)
			{
				setClient(idref);
			}
		}
		#endregion    // XMI element
		#region ILink implementation


		///<remarks>
        /// Creates the imported dependency created from the XMI. The
        ///		supplier and client elements must already exist in the project
        ///		before we can create the link.  If the supplier 
        ///		or client don't exist, or the link cannot be created, an
        ///		XMIException is thrown.
        ///		@return the created OpenAPIEntity
        ///</remarks>
        public virtual OpenAPIEntity createRwiElement()
		{
			// Replaced with an empty string so the diagnostic and any XMIException below get a
			// non-null ID when the XMI gave no xmi.id.
			if (myID == null)
			{
				myID = "";
			}

			Diagnostic.print("Creating dependency link " + myID);

			// get the associated client and supplier elements
			OpenAPIElement supplierElement = (OpenAPIElement) XMI11Import.getElement(m_strSupplier);
			OpenAPIElement clientElement = (OpenAPIElement) XMI11Import.getElement(m_strClient);

			// the supplier or client don't exist
			if (supplierElement == null)
			{
				throw new XMIException("xmi.import.error.cannot.find.dependency.supplier", m_strSupplier,
					myID);
			}
			else if (clientElement == null)
			{
				throw new XMIException("xmi.import.error.cannot.find.dependency.client", m_strClient,
					myID);
			}

			string clientMetaName = clientElement.getUniqueName().getMetaclass();
			string clientName = (string) clientElement.getPropertyValue("$name");

			string supplierMetaName = supplierElement.getUniqueName().getMetaclass();
			string supplierName = (string) supplierElement.getPropertyValue("$name");

			// create the link
			OpenAPIEntity entityTemplate = clientElement.getModel().createEntityTemplate();

			string clientID = clientElement.getUniqueName().getID().ToString();
			string supplierID = supplierElement.getUniqueName().getID().ToString();
			entityTemplate.setPropertyValue("Client", clientID);
			entityTemplate.setPropertyValue("Supplier", supplierID);

			// lookup the stereotype list for this element
			XMIStereotype stereotype = XMI11Import.getStereotype(myID);

			string metaLink = "Dependency Link";
			// The link is created as a child of the client, so it is the client container that
			// must accept a "Dependency Link" with this template.
			if (((OpenAPIContainer) clientElement).canCreateChildEntity(metaLink, entityTemplate))
			{
				myElement = ((OpenAPIContainer) clientElement).createChildEntity(metaLink, entityTemplate);
			}
			else // cannot create the link
			{
				throw new XMIException("xmi.import.error.cannot.create.link2", new string[] { metaLink, myID,
					clientMetaName, clientName, supplierMetaName, supplierName });
			}

			// This separately covers createChildEntity returning null after canCreateChildEntity
			// approved; both failures use the same message and arguments.
			if (myElement == null) // cannot create the link
			{
				throw new XMIException("xmi.import.error.cannot.create.link2", new string[] { metaLink, myID,
					clientMetaName, clientName, supplierMetaName, supplierName });
			}

			// set the label
			if (m_strLabel != null && m_strLabel.Length != 0)
			{
				if (((OpenAPIProperty) myElement).canSetPropertyValue("@label", m_strLabel))
				{
					((OpenAPIProperty) myElement).setPropertyValue("@label", m_strLabel);
				}
			}

			if (myElement != null)
			{
				Diagnostic.print(myElement.getUniqueName().getMetaclass() + " '" +
					(string) myElement.getPropertyValue("$name") + "' created successfully");
			}
			else
			{
				Diagnostic.print("Failed to create Dependency link");
			}

			return myElement;
		}

		#endregion

		#region property setters

		public virtual void setSupplier(string supplierID)
		{
			m_strSupplier = supplierID;
		}

		public virtual void setClient(string clientID)
		{
			m_strClient = clientID;
		}

		#endregion
		#region XMI export

		///<remarks>
        ///	Writes a Dependency in XMI 1.1 format based on the state of this
        ///		NamespaceIaObject. We have already checked the element is inside the
        ///		project so we don't need to check for this condition again.
        ///
        /// <PRE>
        ///    <UML:Dependency xmi.id = 'MX_EAID_31FE321C_3234_49c7_A16F_43152CDFB817' name = '' 
        ///				visibility = 'public' isSpecification = 'false' 
        ///				supplier = 'MX_EAID_1DFC8AA8_0AC5_469f_90E8_AFD219F54B3E' 
        ///				client = 'MX_EAID_37AECE41_C78D_48a0_8AF1_E428103D418E'/>
        /// </PRE>
        ///</remarks>
		public override void writeXMI11Element()
		{
			base.writeXMI11Element();

			#region export comments

			OpenAPIEntity thisLink = myElement;
			OpenAPIEntity supplierElement = null;
			Elrevia.Together.OpenAPI3.Model.Enums.ElementEnumeration supplierEnum =
				((OpenAPILink) thisLink).participants("Supplier");
			// A link with no Supplier participant leaves supplierElement null, which goes on to
			// isInProject.
			if (supplierEnum.hasMoreElements())
			{
				supplierElement = (OpenAPIEntity) supplierEnum.next();
			}

			// check to see if target is in the project. Don't continue with export
			// if it is not in the project
			if (!XMI11Export.isInProject(supplierElement))
			{
				return;
			}

			OpenAPIEntity clientElement = null;
			Elrevia.Together.OpenAPI3.Model.Enums.ElementEnumeration clientEnum =
				((OpenAPILink) thisLink).participants("Client");
			if (clientEnum.hasMoreElements())
			{
				clientElement = (OpenAPIEntity) clientEnum.next();
			}

			// Either end that fails the Rose compatibility check drops the dependency silently,
			// before its comments are written.
			if (!isRoseCompatible(supplierElement) || !isRoseCompatible(clientElement))
			{
				return;
			}

			writeElementComments(clientElement, supplierElement);

			#endregion export comments

			// determine the metaclass of the target element (we use this to make
			// sure we set the correct model/element-ID in the dependency)
			string clientMetaName = clientElement.getUniqueName().getMetaclass();
			// Node and Object elements take the model ID rather than the element ID, so the idref
			// written here matches the ID those elements are exported under; the same rule is
			// applied to the supplier below.
			if (clientMetaName.Equals("Node") || clientMetaName.Equals("Object"))
			{
				m_strClient = XMI11Export.getModelID(clientElement);
			}
			else
			{
				m_strClient = XMI11Export.getElementID(clientElement);
			}

			string supplierMetaName = supplierElement.getUniqueName().getMetaclass();
			if (supplierMetaName.Equals("Node") || supplierMetaName.Equals("Object"))
			{
				m_strSupplier = XMI11Export.getModelID(supplierElement);
			}
			else
			{
				m_strSupplier = XMI11Export.getElementID(supplierElement);
			}
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);

			// The label is read again from the live link when exporting, replacing any value kept
			// from an import.
			m_strLabel = (string) thisLink.getPropertyValue("@label");
			myWriter.writeAttribute("name", m_strLabel, true);

			// some stuff we have to hard-code since UML supports it
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "false");

			// BUG 13133: don't write out as attribute
			if (!XMI11Export.isUnisysExport())
			{
				myWriter.writeAttribute("supplier", m_strSupplier);
				myWriter.writeAttribute("client", m_strClient);
			}

			writeStereotype();

			// The bracket has to close after the last attribute, including any the stereotype
			// writes; the nested client and supplier tags must come after it and before the end
			// tag.
			myWriter.writeCloseBrasket();

			string metaName = myElement.getUniqueName().getMetaclass();

			// BUG 40311: Unisys type import defect. Add tags for client and supplier
			// XMI Unisys/Rational Extension
			if (XMI11Export.isUnisysExport())
			{
				myWriter.writeStartTag("UML", DEPENDENCY_CLIENT, true);

				myWriter.writeStartTag("Foundation.Core.ModelElement");
				myWriter.writeAttribute("xmi.idref", m_strClient);
				myWriter.writeCloseBrasket(true);

				myWriter.writeEndTag("UML", DEPENDENCY_CLIENT);

				myWriter.writeStartTag("UML", DEPENDENCY_SUPPLIER, true);

				myWriter.writeStartTag("Foundation.Core.ModelElement");
				myWriter.writeAttribute("xmi.idref", m_strSupplier);
				myWriter.writeCloseBrasket(true);

				myWriter.writeEndTag("UML", DEPENDENCY_SUPPLIER);
			}

			myWriter.writeEndTag("UML", myName);
		}

		#endregion    // XMI export
	}
}

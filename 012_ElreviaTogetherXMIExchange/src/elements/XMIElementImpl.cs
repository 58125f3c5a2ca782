namespace Elrevia.Together.XMIExchange.elements
{
	
	using PropConverter = Elrevia.Together.ModelBasics.BasicPerformers.PropConverter;
	using Diagnostic = Elrevia.Together.XMIExchange.util.Diagnostic;
	using Element = Elrevia.Together.OpenAPI3.Model.Elements.Element;
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using PropertyMap = Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap;
	using Enumeration = Elrevia.Together.OpenAPI3.Model.Enums.Enumeration;
	using PropertyEnumeration = Elrevia.Together.OpenAPI3.Model.Enums.PropertyEnumeration;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using XMI11Export = Elrevia.Together.XMIExchange.util.XMI11Export;
	using XMI11Import = Elrevia.Together.XMIExchange.util.XMI11Import;
	using XMLWriter = Elrevia.Together.XMIExchange.util.XMLWriter;
	using System;
	
	/// <summary>
	/// Base for XMI 1.1 elements backed by an RWI Entity. Most writers return quietly when
	/// myElement is null; writeOutOfScopeElement, writePersistence, writeAlias, writeVolatile,
	/// writeDocumentation and getRealNameProperty do not check and expect an element.
	/// </summary>
	public abstract class XMIElementImpl :XMIAbstractElement
	{
		/// <summary> Constants that represent some speciffic XMI tags for Tc</summary>
		public const System.String PERSISTENT = "persistent";
		/// <summary>
		/// Tag names written as tagged values for Component and Node elements; see
		/// writeTaggedValues.
		/// </summary>
		public const System.String COMPONENT_TYPE_TCC = "component_type";
		public const System.String NODE_TYPE_TCC = "node_type";
		public const System.String INSTANCE_FORM = "instanceForm";
		/// <summary> NB SapXi property holding the undecorated attribute name</summary>
		public const System.String REAL_NAME_PROPERTY_FOR_SAP = "@XMIName";
		/// <summary>
		/// Can be replaced during import when the name is set, so callers should read it back
		/// through getRwiElement or the setProperty return value rather than keep an old reference.
		/// </summary>
		protected internal Entity myElement;
		
		/// <summary>XMI 1.1 stereotype element.  </summary>
		protected internal XMIStereotype myStereotype;
		
		/// <summary> Constructor for XMIElementImpl. Empty constructor for subclasses.</summary>
		protected internal XMIElementImpl()
		{
		}
		
		/// <summary> Constructor for XMIElementImpl.
		/// </summary>
		/// <param name="name">
		/// </param>
		protected internal XMIElementImpl(System.String name)
		{
			myName = name;
		}
		
		/// <summary> Constructor for XMIElementImpl.
		/// </summary>
		/// <param name="writer">
		/// </param>
		/// <param name="element">
		/// </param>
		protected internal XMIElementImpl(XMLWriter writer, Entity element):base(writer)
		{
			myElement = element;
		}
		
		/// <summary> Constructor for XMIElementImpl: Diagram participants initialization.
		/// </summary>
		/// <param name="writer">
		/// </param>
		/// <param name="element">
		/// </param>
		/// <param name="diagram">
		/// </param>
		protected internal XMIElementImpl(XMLWriter writer, Entity element, XMIDiagram diagram):base(writer)
		{
			myElement = element;
			myDiagram = diagram;
		}
		
		/// <summary> Method for retrieving the name of the element.
		/// </summary>
		/// <returns> Name of this XMI element.
		/// </returns>
		public virtual System.String getName()
		{
			return this.myName;
		}
		
		/// <summary> Method for modelElement association of RWI element implementation.</summary>
		/// <returns> RWI Model Element associated with this implementation.
		/// </returns>
		virtual public Entity getRwiElement()
		{
			return myElement;
		}
		
		/// <summary> Method for writing out XMI 1.1 element.
		/// </summary>
		/// <exception cref="Exception">
		/// </exception>
		public override void writeXMI11Element()
		{
			// Elements built from a name alone have no Entity, so nothing is written for them.
			if (myElement == null)
			{
				return ;
			}
			
			// Both values are read into locals and nothing is written from them here; subclasses
			// provide the actual output.
			System.String elemType = myElement.getUniqueName().getMetaclass();
			System.String elemName = myElement.getPropertyValue("$name");
		}
		
		/// <summary> Method for seting entity property.
		/// </summary>
		/// <param name="name">
		/// </param>
		/// <param name="value">
		/// </param>
		/// <exception cref="XMIException">
		/// </exception>
		public override Entity setProperty(System.String name, System.String value)
		{
			// Empty strings are accepted as values, but a null value or a missing name is an
			// import error.
			if (name == null || name.Length == 0 || value == null)
			{
				throw new XMIException("xmi.import.error.cannot.set.property2", name, value);
			}
			
			// An empty xmi.id is ignored, so myID stays unset and a later stereotype attribute
			// will not be queued.
			if (name.Equals("xmi.id") && value.Length != 0)
			{
				myID = value;
				// Registers the entity as it stands now, before any rename; the name branch below
				// swaps in the new entity.
				XMI11Import.addElement(value, myElement);
			}
			
			if (name.Equals("name"))
			{
				// setRwiName may return a different entity; the import registry is told to swap
				// the old one for the new so ids still resolve.
				Entity oldElement = myElement;
				this.myElement = XMIElementImpl.setRwiName(this.myElement, value);
				XMI11Import.replaceElement(oldElement, myElement);
			}
			else if (name.Equals("isAbstract"))
			{
				XMIElementImpl.setAbstract(myElement, value);
			}
			else if (name.Equals("stereotype") && myID != null)
			{
				// Stereotypes are queued by id for later resolution, so this depends on xmi.id
				// arriving before stereotype in the attribute order.
				XMI11Import.addStereotypeSeeks(myID, value);
			}
			
			return this.myElement;
		}
		
		/// <summary> Method for element visibility property.
		/// <br><br>
		/// If the rwiElement is null, the returned value is an empty string.
		/// If the model element XMI visibility not set, "public" visibility is returned;
		/// </summary>
		/// <returns>Visibility value
		/// </returns>
		protected internal virtual System.String visibilityValue()
		{
			// Returns an empty string here, not null, so the attribute writer always gets a
			// string.
			if (myElement == null)
			{
				return "";
			}
			
			System.String rwiValue = myElement.getPropertyValue("Visibility");
			
			// An element with no Visibility property counts as public.
			if (rwiValue == null)
			{
				return "public";
			}
			
			System.String xmiValue = PropConverter.getInstance().Str2Access(rwiValue);
			// Maps C#-style access names onto the UML set. For example "internal" becomes
			// "package" and "protected internal" becomes "protected"; any other converted value
			// passes through unchanged.
			if (xmiValue.Equals("internal"))
				xmiValue = "package";
			else if (xmiValue.Equals("protected internal"))
				xmiValue = "protected";
			
			return xmiValue;
		}
		
		/// <summary>Method for setting or converting an XMI owner scope value to 
		/// RWI entity property.
		/// 
		/// If the rwiElement is null, the returned value is null.
		/// </summary>
		/// <returns> Owner scope value
		/// </returns>
		protected internal virtual System.String ownerScopeValue()
		{
			if (myElement == null)
			{
				return null;
			}
			
			// Only "1" counts as static. Any other value, including a missing one, yields
			// "instance".
			return "1".Equals(myElement.getPropertyValue("Static"))?"classifier":"instance";
		}
		
		/// <summary> Method for retrieving the current setting of the isSpecification property.</summary>
		/// <returns> string with either "true" or "false" for true and false respectively.
		/// </returns>
		protected internal virtual System.String isSpecificationValue()
		{
			return "false";
		}
		
		/// <summary> Method for retrieving the current setting of the isAbstract property.
		/// <br><br>
		/// If the rwiElement is null, the returned value is null.
		/// </summary>
		/// <returns> string with either "true" or "false" for true and false respectively.
		/// </returns>
		protected internal virtual System.String isAbstractValue()
		{
			if (myElement == null)
			{
				return null;
			}
			// Only the stored value "1" means abstract.
			return "1".Equals(myElement.getPropertyValue("$abstract"))?"true":"false";
		}
		
		/// <summary>
		/// Returns null with no element. Otherwise "true" only when $active equals the stored form
		/// of true.
		/// </summary>
		protected internal virtual System.String isActiveValue()
		{
			if (myElement == null)
			{
				return null;
			}
			return BooleanUtil.toPropertyValue(true).Equals(myElement.getPropertyValue("$active"))?"true":"false";
		}
		
		/// <summary>Method for setting an XMI owner scope value to
		/// RWI entity property owner scope.</summary>
		/// <param name="value">
		/// </param>
		/// <exception cref="XMIException">
		/// </exception>
		protected internal virtual void setOwnerScope(System.String value)
		{
			if (myElement == null)
			{
				return ;
			}
			// Only "classifier" changes the element, and only if the model allows Static to be
			// set. "instance" leaves Static as it is, so an element that is already static stays
			// static. Throws if value is null.
			if (value.Equals("classifier"))
			{
				if (this.myElement.canSetPropertyValue("Static", BooleanUtil.toPropertyValue(true)))
				{
					this.myElement.setPropertyValue("Static", BooleanUtil.toPropertyValue(true));
				}
			}
			else if (value.Equals("instance"))
			{
			}
		}
		
		/// <summary>Method for writing out XMI 1.1 stereotype element
		/// <br><br>
		/// This method is a pair of {@link #addStereotype}.
		/// 
		/// The stereotype element is only written if the UML XMI element is
		/// exported as a real XMI 1.1 element and not a Rose specific one.
		/// 
		/// The method writes an XMIStereotype which has been defined by
		/// addStereotype as an attribute of stereotype element: 
		/// <pre>
		/// stereotype="xmistereotype_id" 
		/// </pre>
		/// </summary>
		/// <exception cref="Exception">
		/// </exception>
		/// <seealso cref="XMIStereotype">
		/// </seealso>
		protected internal virtual void  writeStereotype()
		{
			if (myElement == null)
			{
				return ;
			}
			// Runs on every write, so each call builds and registers a new stereotype object for
			// this element.
			addStereotype();
			// The stereotype is registered either way, but the reference attribute is left out for
			// Unisys exports.
			if (!XMI11Export.isUnisysExport() && (myStereotype != null))
			{
				myWriter.writeAttribute("stereotype", myStereotype.getId());
			}
		}
		
		/// <summary>Method for adding XMI 1.1 stereotype element to the XMI model.
		/// <br>
		/// 
		/// During method call an XMI UML stereotype is created which is refered to
		/// by the current XMI element as an attribute of stereotype element. 
		/// 
		/// The stereotype element will be written to XMI file (as a real XMI 1.1 element) 
		/// only if XMI elements it appies to are exported.
		/// 
		/// 
		/// May be used as a data preparation for writing XMI 1.1 stereotype element
		/// before any element within the package's UML group element is written.
		/// If called after package UML group element has already been written
		/// then this element will not be added to XMI 1.1 file.
		/// The helper method for adding a stereotype: XMI elements needing it call addStereotype on itesef then base on a non-nyll myStereotype field decide if to write the stereotype
		/// </summary>
		/// <exception cref="Exception">
		/// </exception>
		protected internal virtual void  addStereotype()
		{
			if (myElement == null)
			{
				return ;
			}
			System.String sterName = myElement.getPropertyValue("@stereotype");
			// A null or empty @stereotype adds nothing and leaves myStereotype at its previous
			// value.
			if (sterName != null && sterName.Length != 0)
			{
				Diagnostic.print("Adding Stereotype, myName = " + myName + "; myID " + myID);
				myStereotype = new XMIStereotype(myWriter, sterName, myName, myID);
				XMI11Export.addStereotype(myStereotype);
			}
		}
		
		/// <summary>Method for writing out XMI 1.1 element which is not in scope (or is deleted).
		/// </summary>
		/// <exception cref="Exception">
		/// </exception>
		public virtual void  writeOutOfScopeElement()
		{
			// Writes a minimal stub element with id, full name and visibility only. The name comes
			// from $fullName, not $name.
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			myWriter.writeAttribute("name", this.myElement.getPropertyValue("$fullName"));
			myWriter.writeAttribute("visibility", this.visibilityValue());
			myWriter.writeCloseBrasket();
			myWriter.writeEndTag("UML", myName);
		}
		
		/// <summary>Method for checking is the element rose compatible.
		/// <br><br>
		/// 
		/// Diagram element is explicitly checked if is rose compatible.
		/// It is implicitly assumed the element's model element is rose compatible,
		/// since this was checked during export of model elements.
		/// @see XMI11Export
		/// </summary>
		/// <returns> True if rose compatible.
		/// </returns>
		protected internal virtual bool isRoseCompatible()
		{
			// Outside Rose-specific export everything counts as compatible; only Rose exports
			// check the element itself.
			return !XMI11Export.isRoseSpecificExport() || XMI11Export.isRoseCompatible(myElement);
		}

        /// <summary>Method for checking is the specified element rose compatible.
		/// <br><br>
		/// 
		/// @see #isRoseCompatible()
        /// @see XMI11Export
        /// </summary>
        /// <returns> True if rose compatible.
        /// </returns>
        protected internal virtual bool isRoseCompatible(Entity rwiElement)
        {
            return !XMI11Export.isRoseSpecificExport() || XMI11Export.isRoseCompatible(rwiElement);
        }

		/// <summary> Factored method that may be called for writing documentation
		/// </summary>
		protected internal virtual void  writeDocumentation()
		{
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "$comment");
		}
		
		/// <summary>Factored method that may be called for writing the persistence
		/// </summary>
		protected internal virtual void  writePersistence()
		{
			// Writes nothing when the property is absent.
			System.String mePersistence = this.myElement.getPropertyValue("$persistence");
			if (mePersistence != null)
			{
				XMITaggedValue taggedValuePersistence = new XMITaggedValue(myWriter, myID, "$persistence", "");
				// "1" is written as "persistent". "0" or an empty value keeps the tag with an
				// empty value. Any other text is copied as it is.
				if (mePersistence.Equals("1"))
				{
					taggedValuePersistence.setValue(PERSISTENT);
				}
				else if (!mePersistence.Equals("0") && !mePersistence.Equals(""))
				{
					taggedValuePersistence.setValue(mePersistence);
				}
				XMI11Export.addTaggedValue(taggedValuePersistence);
			}
			
			// write extra, specifically for reloading in the same product
			if (XMI11Export.isTCCSpecificExport())
			{
				// For TCC export only, an extra empty "persistent" tag marks persistent elements,
				// except those with metaclass Object.
				if (!"Object".Equals(this.myElement.getUniqueName().getMetaclass()) && "1".Equals(mePersistence))
				{
					XMITaggedValue taggedValuePersistence = new XMITaggedValue(myWriter, myID, PERSISTENT, "");
					XMI11Export.addTaggedValue(taggedValuePersistence);
				}
			}
		}
		
		/// <summary>Factored method that may be called for writing the alias
		/// </summary>
		protected internal virtual void  writeAlias()
		{
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "Alias");
		}
		
		/// <summary>Factored method that may be called for writing the volatile
		/// </summary>
		protected internal virtual void  writeVolatile()
		{
			if (this.myElement.hasProperty("$volatile"))
			{
				XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "$volatile");
			}
		}
		
		/// <summary>Factored method that may be called for writeing the webservice stuff,
		/// which is now tagged values, rather than the heinous properties on model elements
		/// </summary>
		protected internal virtual void  writeWebService()
		{
			//does nothing
		}
		
		/// <summary>Factory method that may be called for Rational Rose specific tagged value writing.
		/// XMI 1.0 names are not PropertyMap names in RWI 7
		/// </summary>
		protected internal virtual void  writeTaggedValues()
		{
			// The order of the calls below sets the order of the tagged values in the output.
			if (myElement == null)
			{
				return ;
			}
			
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@author");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@number");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@description");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "$description");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@document");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@priority");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@difficulty");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@testcase");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "TypeName");
			//constraint
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "$constraint");
			//time
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "$send_time");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "$receive_time");
			//cd role
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@clientRole");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@supplierRole");
			//sd
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "$condition");
			//url
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@url");
			//UC
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "$alternate_flow");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "$explanation");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "$normal_flow");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@postconditions");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@preconditions");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "$rank");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@deprecated");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@see");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "Since");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "Version");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@associates");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "$state");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@clientQualifier");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@supplierQualifier");
			//AC
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@associationAsClass");
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "@labelDirection");
			// These two flags are only written when set, and always as the literal "true" rather
			// than the stored property form.
			if (BooleanUtil.toPropertyValue(true).Equals(this.myElement.getPropertyValue("$multiple_instance")))
			{
				XMI11Export.addTaggedValue(new XMITaggedValue(myWriter, myID, "$multiple_instance", "true"));
			}
			if (BooleanUtil.toPropertyValue(true).Equals(this.myElement.getPropertyValue("$concurrent")))
			{
				XMI11Export.addTaggedValue(new XMITaggedValue(myWriter, myID, "$concurrent", "true"));
			}
			
			XMI11Export.addTaggedValue(this.myElement, myWriter, myID, "$sync_condition");
			System.String metaclass = this.myElement.getUniqueName().getMetaclass();
			System.String typeValue = this.myElement.getPropertyValue("$type");
			// Component and Node type values are written even when $type is null. A Component in
			// TCC export also gets an empty instanceForm tag.
			if (metaclass.Equals("Component"))
			{
				XMITaggedValue taggedValueType = new XMITaggedValue(myWriter, myID, XMIElementImpl.COMPONENT_TYPE_TCC, typeValue);
				XMI11Export.addTaggedValue(taggedValueType);
				if (XMI11Export.isTCCSpecificExport())
				{
					taggedValueType = new XMITaggedValue(myWriter, myID, XMIElementImpl.INSTANCE_FORM, "");
					XMI11Export.addTaggedValue(taggedValueType);
				}
			}
			else if (metaclass.Equals("Node"))
			{
				XMITaggedValue taggedValueType = new XMITaggedValue(myWriter, myID, XMIElementImpl.NODE_TYPE_TCC, typeValue);
				XMI11Export.addTaggedValue(taggedValueType);
			}
			// Runs last so subclasses can append their own tagged values after the standard ones.
			writeCustomProperties();
			return ;
		}
		
		/// <summary>Method for translating RWI element properties to string.
		/// Method is intended for debugging purposes.
		/// </summary>
		/// <param name="rwiElement">
		/// </param>
		/// <returns> string with element properties
		/// </returns>
		public static System.String propertiesToString(PropertyMap rwiElement)
		{
			// Dispatches on the runtime type. A Reference also dumps its target Entity when there
			// is one.
			if (rwiElement is Entity)
				return propertiesToString((Entity) rwiElement);
			else if (rwiElement is OpenAPI3.Model.Elements.Reference)
			{
				OpenAPI3.Model.Elements.Reference refElement = (OpenAPI3.Model.Elements.Reference) rwiElement;
				System.String strRet = propertiesToString(refElement);
				
				Entity entRoot = refElement.getEntity();
				if (entRoot != null)
					strRet = strRet + "\n" + XMIElementImpl.propertiesToString(entRoot); // same as above, but on an Entity
				else
					strRet = strRet + "\n Entity absent";
				
				return strRet;
			}
			else
			{
				return "not Entity, not Reference";
			}
		}
		
		public static System.String propertiesToString(OpenAPI3.Model.Elements.Reference rwiElement)
		{
			System.Text.StringBuilder stringb = new System.Text.StringBuilder("Reference Properties: ");
			
			if (rwiElement == null)
			{
				return stringb.Append("Element NULL").ToString();
			}
			// Unlike the Entity overload, this one does not guard against a null enumeration.
			PropertyEnumeration propEnum = rwiElement.properties();
			while (propEnum.hasMoreElements())
			{
				OpenAPI3.Model.Elements.Property nextProp = (OpenAPI3.Model.Elements.Property) propEnum.next();
				stringb.Append("\n\t").Append(nextProp.getName()).Append("\t").Append(nextProp.getValue());
			}
			return (stringb.ToString());
		}
		
		public static System.String propertiesToString(Entity rwiElement)
		{
			System.Text.StringBuilder stringb = new System.Text.StringBuilder("Element Properties: ");
			
			if (rwiElement == null)
			{
				return stringb.Append("Element NULL").ToString();
			}
			PropertyEnumeration propEnum = rwiElement.properties();
			if (propEnum != null)
			{
				while (propEnum.hasMoreElements())
				{
					OpenAPI3.Model.Elements.Property nextProp = (OpenAPI3.Model.Elements.Property) propEnum.next();
					stringb.Append("\n\t").Append(nextProp.getName()).Append("\t").Append(nextProp.getValue());
				}
			}
			return (stringb.ToString());
		}
		
		/// <summary>Method to show the properties of the element.
		/// Method is intended for debugging purposes.
		/// </summary>
		/// <param name="rwiElement">
		/// </param>
		/// <seealso cref="propertiesToString(Entity)">
		/// </seealso>
		public static void  showProperties(Entity rwiElement)
		{
			Diagnostic.print(propertiesToString(rwiElement));
		}
		
		/// <summary>
		/// Only EcoAttribute elements can carry the undecorated name. Returns null for all other
		/// metaclasses or when the property is absent.
		/// </summary>
		protected internal virtual System.String getRealNameProperty()
		{
			System.String realName = null;
			if ("EcoAttribute".Equals(this.myElement.getUniqueName().getMetaclass()))
			{
				if (this.myElement.hasProperty(REAL_NAME_PROPERTY_FOR_SAP))
				{
					realName = this.myElement.getPropertyValue(REAL_NAME_PROPERTY_FOR_SAP);
				}
			}
			return realName;
		}
		
		/// <summary>Method for handling custom properties related to specific
		/// import - export cases.
		/// </summary>
		protected internal virtual  void  writeCustomProperties()
		{
		}
	}
}

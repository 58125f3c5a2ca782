using System;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// Parameter for XMI 1.1.<p>
	/// 
	/// A feature that describes an argument that may be passed to an <see cref="XMIOperation"/>.<p>
	/// 
	/// Attributes:<br>
	/// kind:string
	///       Can be "in", "inout", "out", "return", default "in".<p>
	/// 
	/// Associations:<br>
	/// defaultValue:Expression [0..1] = {changeable, addOnly}
	///       The default value to be used for this Parameter.<br>
	/// type:Class [1..1] = {changeable}
	///       The Classifier that specifies the type of Instance that may be passed in through this
	///       parameter.<p>
	///       
	/// In Together.Interchange, parameters are represented by an XMIParameter element.
	/// </summary>
	/// <seealso cref="XMIElement"/>
	/// <seealso cref="XMIElementImpl"/>
	/// <seealso cref="XMIOperation"/>
	public class XMIParameter : XMIElementImpl
	{
		//==========================================================================
		//
		// Constants
		//
		//==========================================================================

		/// <summary>
		/// Name of Parameter element.
		/// </summary> 
		public const string PARAMETER = "Parameter";

		/// <summary>
		/// Name of Kind attribute.
		/// </summary> 
		public const string KIND = "kind";

		/// <summary>
		/// Attribute value in.
		/// </summary> 
		public const string KIND_IN = "in";

		/// <summary>
		/// Attribute value inout.
		/// </summary> 
		public const string KIND_INOUT = "inout";

		/// <summary>
		/// Attribute value out.
		/// </summary> 
		public const string KIND_OUT = "out";

		/// <summary>
		/// Attribute value return.
		/// </summary> 
		public const string KIND_RETURN = "return";

		/// <summary>
		/// Name of Default Value element.
		/// </summary> 
		public const string PARAMETER_DEFAULTVALUE = "Parameter.defaultValue";

		/// <summary>
		/// Name of type element.
		/// </summary> 
		public const string PARAMETER_TYPE = "Parameter.type";

		//==========================================================================
		//
		// Class Fields
		//
		//==========================================================================

		/// <summary>
		/// Name of the parameter.
		/// </summary> 
		private string parameterName;

		/// <summary>
		/// Kind of parameter.
		/// </summary> 
		private string parameterKind;

		/// <summary>
		/// Value of the parameter.
		/// </summary> 
		private string defaultValue;

		/// <summary>
		/// Data type of the parameter.
		/// </summary> 
		private string dataType;

		/// <summary>
		/// Artificial reference in order to set the type to this parameter.
		/// This must be an <c>idref</c>.
		/// </summary> 
		private string typeReference;

		/// <summary>
		/// Is this parameter allowed to have a data type?
		/// </summary> 
		private bool allowType;

		/// <summary>
		/// The belonging RWI model element.
		/// </summary> 
		private Entity operationElement;

		/// <summary>
		/// The belonging XMIOperation element.
		/// </summary> 
		private XMIOperation operation;

		//==========================================================================
		//
		// Constructors
		//
		//==========================================================================

		/// <summary>
		/// Create a new XMIParameter.<p>
		/// 
		/// This constructor is used, when we have to import the model, because
		/// we can set the return types later.
		/// </summary>
		/// <param name="xmiOperation">The belonging XMIOperation element.</param>
		public XMIParameter(XMIOperation xmiOperation)
		{
			// Import starts with typing disabled, so xmi.idref, setType and setTypeID are ignored
			// until setAllowType(true) is called.
			allowType = false;
			dataType = null;
			operation = xmiOperation;
			// The RWI entity is read from the operation now, but addParameter and setDataType read
			// it again because it may only exist by the second pass.
			operationElement = ((XMIElementImpl)xmiOperation).getRwiElement();
		}

		/// <summary>
		/// Create a new XMIParameter.<p>
		/// 
		/// This constructor is used, when we have to import the model, because
		/// we can set the return types later.
		/// </summary>
		/// <param name="rwiElement">The belonging RWI model element.</param>
		public XMIParameter(Entity rwiElement)
		{
			// This constructor leaves operation null, so addParameter and setDataType will throw
			// for a parameter built this way.
			allowType = false;
			dataType = null;
			operationElement = rwiElement;
		}

		/// <summary>
		/// Create a new XMIParameter with a data type.<p>
		/// 
		/// This constructor is used, when we wanna export a model which contains
		/// a parameter type. The type is a Together.Interchange
		/// <c>OpenAPI3.Model.Elements.Entity</c>.
		/// </summary>
		/// <param name="writer">An XMLWriter.</param>
		/// <param name="name">The name of the parameter.</param>
		/// <param name="type">The type of the parameter.</param>
		public XMIParameter(XMLWriter writer, string name, Entity type)
            : base(writer, type)
		{
			// The type entity's "$name" property becomes the exported type name, so the type must
			// be a PropertyMap and must not be null.
			setAttributes(name, ((PropertyMap)type).getPropertyValue("$name"), KIND_INOUT, null);
		}

		/// <summary>
		/// Create a new XMIParameter with a data type.<p>
		/// 
		/// This constructor is used, when we wanna export a model which contains
		/// a parameter type. The type is given as a <c>string</c>.
		/// </summary>
		/// <param name="writer">An XMLWriter.</param>
		/// <param name="name">The name of the parameter.</param>
		/// <param name="type">The type of the parameter.</param>
		public XMIParameter(XMLWriter writer, string name, string type)
            : base(writer, (Entity)null)
		{
			// The entity passed to the base class is null, so writeXMI11Element registers the type
			// from the dataType string instead.
			setAttributes(name, type, KIND_INOUT, null);
		}

		/// <summary>
		/// Create a new XMIParameter with a data type and its kind.<p>
		/// 
		/// This constructor is used, when we wanna export a model which contains
		/// a parameter type and its kind. The type is a Together.Interchange
		/// <c>Entity</c>.
		/// </summary>
		/// <param name="writer">An XMLWriter.</param>
		/// <param name="name">The name of the parameter.</param>
		/// <param name="type">The type of the parameter.</param>
		/// <param name="kind">The kind of the parameter.</param>
		public XMIParameter(XMLWriter writer, string name, Entity type, string kind)
            : base(writer, type)
		{
			// An unknown or null kind is replaced by "inout" in setAttributes and is not rejected
			// here.
			setAttributes(name, (type as PropertyMap).getPropertyValue("$name"), kind, null);
		}

		/// <summary>
		/// Create a new XMIParameter with a data type and its kind.<p>
		/// 
		/// This constructor is used, when we wanna export a model which contains
		/// a parameter type and its kind. The type is given as a
		/// <c>string</c>.
		/// </summary>
		/// <param name="writer">An XMLWriter.</param>
		/// <param name="name">The name of the parameter.</param>
		/// <param name="type">The type of the parameter.</param>
		/// <param name="kind">The kind of the parameter.</param>
		public XMIParameter(XMLWriter writer, string name, string type, string kind)
            : base(writer, (Entity)null)
		{
			setAttributes(name, type, kind, null);
		}

		/// <summary>
		/// Create a new XMIParameter with a data type, its kind and a value.<p>
		/// 
		/// This constructor is used, when we wanna export a model which contains
		/// a parameter type, its kind and a value. The type is a Together.Interchange
		/// <c>Entity</c>.
		/// </summary>
		/// <param name="writer">An XMLWriter.</param>
		/// <param name="name">The name of the parameter.</param>
		/// <param name="type">The type of the parameter.</param>
		/// <param name="kind">The kind of the parameter.</param>
		/// <param name="value">The value of the attribute.</param>
		public XMIParameter(XMLWriter writer, string name, Entity type, string kind, string value)
            : base(writer, type)
		{
			// The value is written as a nested Parameter.defaultValue expression, and a null value
			// writes no such block.
			setAttributes(name, (type as PropertyMap).getPropertyValue("$name"), kind, value);
		}

		/// <summary>
		/// Create a new XMIParameter with a data type, its kind and a value.<p>
		/// 
		/// This constructor is used, when we wanna export a model which contains
		/// a parameter type, its kind and a value. The type is given as a
		/// <c>string</c>.
		/// </summary>
		/// <param name="writer">An XMLWriter.</param>
		/// <param name="name">The name of the parameter.</param>
		/// <param name="type">The type of the parameter.</param>
		/// <param name="kind">The kind of the parameter.</param>
		/// <param name="value">The value of the attribute.</param>
		public XMIParameter(XMLWriter writer, string name, string type, string kind, string value)
            : base(writer, (Entity)null)
		{
			// The string type goes through addDataType on export, so it must be a name that the
			// export can register.
			setAttributes(name, type, kind, value);
		}


		/// <summary>
		/// Write the Parameter element in Together.Interchange XMI notation.
		/// </summary>
		/// <exception cref="System.Exception">Thrown if something went wrong.</exception> 
		public override void writeXMI11Element()
		{
			base.writeXMI11Element();
			string typeRef;

			// An entity type takes priority over the string type, and either way the type is
			// registered before the start tag so its reference is available for the attribute or
			// the nested idref.
			if (myElement != null)
			{
				typeRef = XMI11Export.addDataType(myElement);
			}
			else
			{
				typeRef = XMI11Export.addDataType(dataType);
			}

			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			myWriter.writeAttribute("name", parameterName);
			myWriter.writeAttribute("isSpecification", "false");
			myWriter.writeAttribute(KIND, parameterKind);

			// The Unisys dialect does not take a type attribute and carries the type as a nested
			// Parameter.type classifier reference further down.
			if (XMI11Export.isUnisysExport() == false)
			{
				myWriter.writeAttribute("type", typeRef);
			}

			writeStereotype();
			// The opening tag must be closed before any nested defaultValue or type children are
			// written.
			myWriter.writeCloseBrasket();

			if (defaultValue != null)
			{
				myWriter.writeStartTag("UML", PARAMETER_DEFAULTVALUE, true);

				XMIExpression expression = new XMIExpression(myWriter, defaultValue);

				expression.writeXMI11Element();
				myWriter.writeEndTag("UML", PARAMETER_DEFAULTVALUE);
			}

			// This block is the Unisys counterpart of the type attribute above, and exactly one of
			// the two is written.
			if (XMI11Export.isUnisysExport() == true)
			{
				myWriter.writeStartTag("UML", PARAMETER_TYPE, true);
				myWriter.writeStartTag("Foundation.Core.Classifier");
				myWriter.writeAttribute("xmi.idref", typeRef);
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", PARAMETER_TYPE);
			}

			myWriter.writeEndTag("UML", myName);
		}

		/// <summary>
		/// @see XMIAbstractElement#setProperty
		/// </summary>
		/// <exception cref="Elrevia.Together.XMIExchange.util.XMIException">Thrown if an error occured during the set procedure of the explicit property.</exception> 
		public override Entity setProperty(string name, string value)
		{
			if (name.Equals("xmi.id"))
			{
				myID = value;
			}
			else if (name.Equals("name"))
			{
				parameterName = value;
			}
			else if (name.Equals("xmi.idref") && allowType == true)
			{
				typeReference = value;
			}
			else if (name.Equals(KIND))
			{
				// The kind is checked against the four UML values and matching is case sensitive,
				// so "In" or an empty value throws.
				if (value.Equals(KIND_IN) || value.Equals(KIND_OUT) ||
					value.Equals(KIND_INOUT) || value.Equals(KIND_RETURN))
				{
					parameterKind = value;
					// In pass two the parameter is added as soon as its kind is known, so the
					// attributes that addParameter reads must already be set. XML attribute order
					// decides whether name is set by this point.
					if (XMI11Import.getPass() == 2/* XMI11Import.PASSTWO */)
					{
						this.addParameter();
					}
				}
				else
				{
					throw new XMIException("xmi.import.error.incorrect.attribute.value", KIND, value);
				}
			}
			else if (name.Equals("type"))
			{
				// Unlike xmi.idref, a "type" attribute is stored even when typing is not allowed.
				typeReference = value;
			}

			return myElement;
		}

		/// <summary>
		/// Add the parameter to its operation, or set its data type as the
		/// return type of the operation when the parameter is of kind return.
		/// </summary>
		/// <exception cref="Elrevia.Together.XMIExchange.util.XMIException">Thrown if the parameter cannot be added.</exception> 
		public virtual void addParameter()
		{
			Diagnostic.print("Adding parameter " + parameterName + " " + dataType);
			// Only the constructor that takes an XMIOperation sets operation, so parameters built
			// from an Entity fail here.
			if (operation == null)
			{
				throw new XMIException("xmi.import.error.cannot.create.null", PARAMETER + " " + parameterName);
			}

			operationElement = ((XMIElementImpl)operation).getRwiElement();

			if (operationElement == null)
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + PARAMETER);
			}

			if (parameterKind == null || (parameterKind.Length==0))
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + PARAMETER);
			}

			// Without a data type nothing is added and no error is raised, and the parameter is
			// silently dropped.
			if (dataType != null)
			{
				// A return parameter does not become a parameter. Its type becomes the operation's
				// ReturnTypeName instead.
				if (parameterKind.Equals(KIND_RETURN))
				{
					if (((PropertyMap)operationElement).canSetPropertyValue("ReturnTypeName", dataType))
					{
						((PropertyMap)operationElement).setPropertyValue("ReturnTypeName", dataType);
					}
					else
					{
						throw new XMIException("xmi.import.error.cannot.set.type.return.for", dataType, ((PropertyMap)operationElement).getPropertyValue("$name"));
					}
				}
				else
				{
					operation.addParameter(parameterName, dataType);
				}
			}
		}

		/// <summary>
		/// @see XMIAbstractElement#setValue
		/// </summary>
		public override void setValue(string value)
		{
			defaultValue = value;
		}

		/// <summary>
		/// Set an artificial type name for the parameter.
		/// The name of the type will be used after the datatype has been
		/// initialized (== second pass of the import).
		/// </summary>
		public virtual void setType(string type)
		{
			if (allowType)
			{
				dataType = type;
			}
		}

		/// <summary>
		/// Set an artificial type ID for the parameter.
		/// The type (refered by this type ID) will be searched after the
		/// datatype has been initialized (== second pass of the import).
		/// </summary>
		public virtual void setTypeID(string typeID)
		{
			Diagnostic.print("XMIParameter: Setting type ID " + typeID);
			if (allowType)
			{
				Diagnostic.print("XMIParameter: Type ID set");
				typeReference = typeID;
			}
		}

		/// <summary>
		/// Should the XMIParameter be allowed to have a data type?<p>
		/// 
		/// Note that this parameter must be set, when the parameter may have a
		/// data type. Otherwise the data type is ignored.
		/// </summary>
		public virtual void setAllowType(bool allow)
		{
			allowType = allow;
		}

		/// <summary>
		/// Set the data type of the parameter.<p>
		/// 
		/// The type has to exist, otherwise an XMIException will be thrown. The
		/// type reference is hold as a <b>package qualified</b> string.
		/// 
		/// The import has two passes. the first one initializes the OpenAPI
		/// Wizard interface, while the second one fills the module.
		/// </summary>
		public virtual void setDataType()
		{
			Diagnostic.print("Setting datatype to parameter " + parameterName);
			if (operation == null)
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + PARAMETER);
			}

			// The entity is read again because the operation may have been created after this
			// parameter was built.
			operationElement = ((XMIElementImpl)operation).getRwiElement();

			if (operationElement == null)
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + PARAMETER);
			}

			if (parameterKind == null || (parameterKind.Length==0))
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + PARAMETER);
			}

			// The Params enumeration is taken before the return check, but only the non-return
			// branch uses it.
			Elrevia.Together.OpenAPI3.Model.Enums.PropertyEnumeration parameters
                = ((PropertyMap)operationElement).properties("Params");

			// typeReference holds an ID, and the import turns it into a package-qualified type
			// name that the second pass can resolve.
			dataType = XMI11Import.getDatatype(typeReference);

			if (dataType == null)
			{
				throw new XMIException("xmi.import.error.cannot.find.datatype", typeReference);
			}
			else
			{
				Diagnostic.print("Got Datatype " + dataType);
			}

			if (parameterKind.Equals(KIND_RETURN))
			{
				if (((PropertyMap)operationElement).canSetPropertyValue("ReturnTypeName", dataType))
				{
					((PropertyMap)operationElement).setPropertyValue("ReturnTypeName", dataType);
				}
				else
				{
					// If the qualified name is rejected, the name after the last dot is
					// tried, so for "java.lang.String" the candidate is "String".
					int index = dataType.LastIndexOf('.');

					if (index > -1 && ((PropertyMap)operationElement).canSetPropertyValue("ReturnTypeName", dataType.Substring(index + 1)))
					{
						((PropertyMap)operationElement).setPropertyValue("ReturnTypeName", dataType.Substring(index + 1));
					}
					else
					{
						throw new XMIException("xmi.import.error.cannot.set.type.return.for", dataType, ((PropertyMap)operationElement).getPropertyValue("$name"));
					}
				}
			}
			else
			{
				// Existing Params entries look like "type name". Every entry ending in " " +
				// parameterName is rewritten, and a parameter is never added here.
				while (parameters.hasMoreElements())
				{
					Elrevia.Together.OpenAPI3.Model.Elements.Property property = parameters.next();
					string propertyValue = property.getValue();

					if (propertyValue!=null)
					{
						string suffix = " " + parameterName;

						// The suffix test also matches when a longer name ends the same way after
						// a space, and duplicate names are all rewritten.
						if (propertyValue.EndsWith(suffix))
						{
							property.setValue(dataType + " " + parameterName);
						}
					}
				}
			}
		}

		//--------------------------------------------------------------------------
		// Private class methods
		//--------------------------------------------------------------------------

		/// <summary>
		/// Class constructor with full attribute set.
		/// </summary>
		private void setAttributes(string name, string type, string kind, string value)
		{
			myName = PARAMETER;
			parameterName = name;
			dataType = type;

			// An invalid or null kind falls back to "inout" and does not throw, unlike import,
			// which throws on a bad kind.
			if (KIND_IN.Equals(kind) || KIND_INOUT.Equals(kind) || KIND_OUT.Equals(kind) || KIND_RETURN.Equals(kind))
			{
				parameterKind = kind;
			}
			else
			{
				parameterKind = KIND_INOUT;
			}

			defaultValue = value;
			// The ID is assigned last, after the name and type are set, in case
			// getDiagramElementID reads them.
			myID = XMI11Export.getDiagramElementID(this);
		}
	}
}

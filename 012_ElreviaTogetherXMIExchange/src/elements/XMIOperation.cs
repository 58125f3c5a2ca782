/*
 * Exports an operation entity as a UML XMI 1.1 Operation element and, on import, creates an
 * EcoOperation entity under a container. The writer-based constructor sets the tag name and ID,
 * then runs the base documentation, persistence, alias and tagged-value helpers. writeXMI11Element
 * writes the start tag and its attributes, then the extra tagged values from
 * writeAdditionalProperties, then a BehavioralFeature.parameter block. That block holds one entry
 * per Params sub-property and then a return parameter. On import, createRwiElement makes the
 * entity and records its parent, and addParameter appends "name: type" entries to its Params
 * property.
 */
using System;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// Reverse engineering helper for EcoOperation metaclass.
	/// </summary>
	public class XMIOperation:XMIElementImpl
	{
		/// <summary>
		/// The parameter type.
		/// </summary>
		public const System.String RETURN = "Return";
		
		/// <summary>
		/// The element type.
		/// </summary>
		public const System.String OPERATION = "Operation";
		
		/// <summary>
		/// Error message.
		/// </summary>
		private System.String error;
		
		/// <summary>
		/// The rwi owner element.
		/// </summary>
		private Elrevia.Together.OpenAPI3.Model.Elements.Entity rwiOwner;
		
		/// <summary>
		/// Constructs a <code>XMIOperation</code> instance.<br>
		/// </summary>
		public XMIOperation():base()
		{
			// Only the tag name is set here; unlike the writer constructor, no ID is derived and
			// no base helpers run.
			myName = OPERATION;
		}
		
		/// <summary>
		/// Constructs a <code>XMIOperation</code> instance.<br>
		/// </summary>
		/// <param name="writer"> .
		/// </param>
		/// <param name="element"> .
		/// </param>
		public XMIOperation(Elrevia.Together.XMIExchange.util.XMLWriter writer, Elrevia.Together.OpenAPI3.Model.Elements.Entity element):base(writer, element)
		{
			myName = OPERATION;
			// The ID from XMI11Export.getElementID is written as xmi.id and passed to every tagged
			// value below, so it must be set before the helpers that follow.
			myID = Elrevia.Together.XMIExchange.util.XMI11Export.getElementID(myElement);
			// The base helpers run at construction time, after myName and myID are assigned.
			writeDocumentation();
			writePersistence();
			writeAlias();
			writeTaggedValues();
		}
		
		/// <summary>
		/// Write the XMI representation of a metaclass instance.<br>
		/// </summary>
		/// <exception cref="System.Exception">
		/// </exception>
		public override void  writeXMI11Element()
		{
			// The base output comes first, ahead of the Operation start tag.
			base.writeXMI11Element();
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			// The name is kept in a local because the return parameter's name is built from it
			// further down.
			System.String name = ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).getPropertyValue("$name");
			myWriter.writeAttribute("name", name, true);
			myWriter.writeAttribute("visibility", visibilityValue());
			myWriter.writeAttribute("isSpecification", isSpecificationValue(), true);
			myWriter.writeAttribute("isAbstract", isAbstractValue(), true);
			myWriter.writeAttribute("ownerScope", ownerScopeValue());
			System.String semantics = ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).getPropertyValue("Semantics");
			// The specification attribute is written only when Semantics is non-null and
			// non-empty; otherwise it is left out.
			if (semantics != null && semantics.Length != 0)
			{
				myWriter.writeAttribute("specification", semantics);
			}
			writeStereotype();
			// The start tag is closed after the stereotype, so the tagged values and parameters
			// below are nested inside the Operation element.
			myWriter.writeCloseBrasket();
			writeAdditionalProperties();
			// Every parameter, including the return, is written inside this one
			// BehavioralFeature.parameter container.
			myWriter.writeStartTag("UML", "BehavioralFeature.parameter", true);
			
			Elrevia.Together.OpenAPI3.Model.Enums.PropertyEnumeration parametersEnum = ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).properties("Params");
			System.String pName = null;
			System.String pTypeRef = null;
			Elrevia.Together.OpenAPI3.Model.Elements.Entity pType = null;
			Elrevia.Together.OpenAPI3.Model.Elements.Property param = null;
			XMIParameter parameter = null;
			Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap subProperty = null;
			System.String pTypeName = null;
			Elrevia.Together.OpenAPI3.Model.Elements.Model model = Elrevia.Together.XMIExchange.util.InterchangeUtils.getExportData().getModel();
			while (parametersEnum.hasMoreElements())
			{
				param = (Elrevia.Together.OpenAPI3.Model.Elements.Property) parametersEnum.next();
				System.String paramName = param.getName();
				System.String paramValue = param.getValue();
				subProperty = param.getSubproperties();
				// A Params entry with no sub-properties produces no parameter at all.
				if (subProperty != null)
				{
					pName = subProperty.getPropertyValue("$name");
					pTypeName = subProperty.getPropertyValue("TypeName");
					pTypeRef = subProperty.getPropertyValue("$typeReferencedElement");
					if (pType != null)
					{
						parameter = new XMIParameter(myWriter, pName, pType, "inout");
					}
					else
					{
						// Each ordinary parameter gets the direction "inout", because no direction
						// is read from the model.
						parameter = new XMIParameter(myWriter, pName, pTypeName, "inout");
					}
					parameter.writeXMI11Element();
				}
			}
			pType = null;
			// The return parameter is named after the operation, so an operation "getSize" gives
			// "getSize.Return".
			pName = name + "." + RETURN;
			pTypeName = ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).getPropertyValue("ReturnTypeName");
			pTypeRef = ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).getPropertyValue("$typeReferencedElement");
			if (pType != null)
			{
				parameter = new XMIParameter(myWriter, pName, pType, "return");
				parameter.writeXMI11Element();
			}
			else if ((pTypeName != null) && (pTypeName.Length != 0))
			{
				parameter = new XMIParameter(myWriter, pName, pTypeName, "return");
				parameter.writeXMI11Element();
			}
			// The tags close in reverse order: first the parameter container, then the Operation
			// element.
			myWriter.writeEndTag("UML", "BehavioralFeature.parameter");
			myWriter.writeEndTag("UML", myName);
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
			// The pattern "defaultOperation" is passed on, but the two-argument form never reads
			// it.
			return createRwiElement(parent, "defaultOperation");
		}
		
		/// <summary>
		/// Creates the Rwi element.<br>
		/// The pattern is not used.<br>
		/// </summary>
		/// <param name="parent"> .
		/// </param>
		/// <param name="pattern"> .
		/// </param>
		/// <returns> .
		/// </returns>
		/// <exception cref="XMIException">
		/// </exception>
		public virtual Elrevia.Together.OpenAPI3.Model.Elements.Entity createRwiElement(Elrevia.Together.OpenAPI3.Model.Elements.Entity parent, System.String pattern)
		{
			Elrevia.Together.OpenAPI3.Model.Elements.Entity rwiParent = parent;
			// A deleted parent is only reported on the console, and creation is still attempted.
			if (rwiParent.isDeleted())
				System.Console.Out.WriteLine("Class deleted !!!");
			
			// The container is asked first whether it can hold an EcoOperation; if not, an
			// XMIException keyed with OPERATION is thrown.
			if (((Elrevia.Together.OpenAPI3.Model.Elements.Container) rwiParent).canCreateChildEntity("EcoOperation", null))
			{
				myElement = ((Elrevia.Together.OpenAPI3.Model.Elements.Container) rwiParent).createChildEntity("EcoOperation", null);
			}
			else
			{
				throw new Elrevia.Together.XMIExchange.util.XMIException("xmi.import.error.cannot.create", OPERATION);
			}
			if (myElement != null)
			{
				// rwiOwner holds the parent only after a successful create; on a null result it is
				// reset to null before the exception is thrown.
				rwiOwner = rwiParent;
				Elrevia.Together.XMIExchange.util.Diagnostic.print(((Elrevia.Together.OpenAPI3.Model.Elements.Element) myElement).getUniqueName().getMetaclass() + " '" + ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).getPropertyValue("$name") + "' created successfully");
			}
			else
			{
				rwiOwner = null;
				Elrevia.Together.XMIExchange.util.Diagnostic.print("Failed to create RwiElement");
				throw new Elrevia.Together.XMIExchange.util.XMIException("xmi.import.error.cannot.create", OPERATION);
			}
			return myElement;
		}
		
		/// <summary>
		/// Add a parameter to the operation.<br>
		/// </summary>
		/// <param name="name"> .
		/// </param>
		/// <param name="type"> .
		/// </param>
		/// <exception cref="XMIException">
		/// </exception>
		public virtual void  addParameter(System.String name, System.String type)
		{
			Elrevia.Together.XMIExchange.util.Diagnostic.print("Adding operation parameter " + name + " " + type);
			// The Params entry is a single string, so name "count" with type "int" becomes "count:
			// int".
			System.String paramValue = name + ": " + type;
			// The property map must accept the value first; if it does not, the exception carries
			// both the rejected entry and the operation's name.
			if (((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).canAddProperty("Params", paramValue))
			{
				((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).addProperty("Params", paramValue);
			}
			else
			{
				throw new Elrevia.Together.XMIExchange.util.XMIException("Cannot_set_parameters__31", paramValue, ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).getPropertyValue("$name"));
			}
		}
		
		/// <summary>
		/// Sets the parameter of the operation.<br>
		/// </summary>
		/// <exception cref="XMIException">
		/// </exception>
		public virtual void  setParameters()
		{
		}
		
		/// <summary>
		/// Adds additional properties.<br>
		/// </summary>
		public virtual void  writeAdditionalProperties()
		{
			// Without an element there is nothing to read, so no tagged values are written.
			if (myElement == null)
				return ;
			
			// Each flag is compared with BooleanUtil.toPropertyValue(true) using String.Equals, so
			// a missing (null) property counts as not set.
			if (System.String.Equals(BooleanUtil.toPropertyValue(true), ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).getPropertyValue("Extern")))
			{
				Elrevia.Together.XMIExchange.util.XMI11Export.addTaggedValue(((Elrevia.Together.OpenAPI3.Model.Elements.Element) myElement), myWriter, myID, "Extern");
			}
			
			if (System.String.Equals(BooleanUtil.toPropertyValue(true), ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).getPropertyValue("$native")))
			{
				Elrevia.Together.XMIExchange.util.XMI11Export.addTaggedValue(((Elrevia.Together.OpenAPI3.Model.Elements.Element) myElement), myWriter, myID, "$native");
			}
			
			if (System.String.Equals(BooleanUtil.toPropertyValue(true), ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).getPropertyValue("$synchronized")))
			{
				Elrevia.Together.XMIExchange.util.XMI11Export.addTaggedValue(((Elrevia.Together.OpenAPI3.Model.Elements.Element) myElement), myWriter, myID, "$synchronized");
			}
			
			if (System.String.Equals(BooleanUtil.toPropertyValue(true), ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).getPropertyValue("Override")))
			{
				// Override is written as a new tagged value with the literal "true", instead of
				// being looked up by name on the element.
				Elrevia.Together.XMIExchange.util.XMI11Export.addTaggedValue(new XMITaggedValue(myWriter, myID, "Override", "true"));
			}
			
			// Each $throws entry with a non-empty value becomes its own $throws tagged value, so
			// two declared exceptions give two tagged values.
			Elrevia.Together.OpenAPI3.Model.Enums.PropertyEnumeration throwsEnum = ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap) myElement).properties("$throws");
			while (throwsEnum.hasMoreElements())
			{
				Elrevia.Together.OpenAPI3.Model.Elements.Property thrw = (Elrevia.Together.OpenAPI3.Model.Elements.Property) throwsEnum.next();
				System.String thrwValue = thrw.getValue();
				Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap thrwSubProperty = thrw.getSubproperties();
				if (thrwSubProperty != null)
				{
					System.String thrwRef = thrwSubProperty.getPropertyValue("$referencedElement");
				}
				if ((thrwValue != null) && (thrwValue.Length != 0))
				{
					Elrevia.Together.XMIExchange.util.XMI11Export.addTaggedValue(new XMITaggedValue(myWriter, myID, "$throws", thrwValue));
				}
			}
			// These five tags are handed over for every operation, with no value check at this
			// level.
			Elrevia.Together.XMIExchange.util.XMI11Export.addTaggedValue(((Elrevia.Together.OpenAPI3.Model.Elements.Element) myElement), myWriter, myID, "PreCondition");
			Elrevia.Together.XMIExchange.util.XMI11Export.addTaggedValue(((Elrevia.Together.OpenAPI3.Model.Elements.Element) myElement), myWriter, myID, "PostCondition");
			Elrevia.Together.XMIExchange.util.XMI11Export.addTaggedValue(((Elrevia.Together.OpenAPI3.Model.Elements.Element) myElement), myWriter, myID, "Input");
			Elrevia.Together.XMIExchange.util.XMI11Export.addTaggedValue(((Elrevia.Together.OpenAPI3.Model.Elements.Element) myElement), myWriter, myID, "Output");
			Elrevia.Together.XMIExchange.util.XMI11Export.addTaggedValue(((Elrevia.Together.OpenAPI3.Model.Elements.Element) myElement), myWriter, myID, "Time");
		}
	}
}

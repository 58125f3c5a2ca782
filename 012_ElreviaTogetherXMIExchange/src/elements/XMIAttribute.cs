using System;

using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
  /// <summary>
  /// class XMIAttribute
  /// 
  /// implements Together native Attribute element
  /// </summary>
  public class XMIAttribute : XMIElementImpl
  {
    public const String ATTRIBUTE = "Attribute";
    public const String ATTRIBUTE_INITIALVALUE = "Attribute.initialValue";
    public const String PROPERTY = "AttributeIsProperty";

    /// <summary>
    /// flag indicating, that a must be imported with type
    /// </summary>
    private bool allowType;

    /// <summary>
    /// flag indicating, that a must be imported with initial value
    /// </summary>
    private bool allowValue;

    /// <summary>
    /// XMIAttribute
    /// 
	  /// - constructors
	  /// - this object provides access to the native element only
    /// </summary>
    public XMIAttribute()
	  {
      allowValue = false;
      allowType = false;
    }

    /// <summary>
    /// XMIAttribute
    /// 
		/// - create object from current state of native Together element
    /// </summary>
    /// <param name="writer"> open XMLWriter</param>
    /// <param name="element"> attribute</param>
    public XMIAttribute(XMLWriter writer, Entity element) : base(writer, element)
	  {
      myName = ATTRIBUTE;
      myID = XMI11Export.getElementID(myElement);
      writeDocumentation();
      writePersistence();
      writeAlias();
      writeVolatile();
      writeTaggedValues();
      writeAdditionalProperties();
    }

    /// <summary>
    /// writeXMI11Element
    /// 
    /// write the contents of the element currently held by this object
    /// as an XMI Element
    ///
		/// - to be exported is the default representation of an element is requested 
		///   together with all name spaces
		/// - via Preferences it can be determined, that only elements with namespaces
		///   are exported
    /// </summary>
    public override void writeXMI11Element()
	  {
      base.writeXMI11Element();
      // Interface members are dropped here in Rose-specific exports. isRoseCompatible has already
      // recorded them as incompatible, so no tag is written for them.
      if (!isRoseCompatible())
      {
        return;
      }

      myWriter.writeStartTag("UML", myName);

      myWriter.writeAttribute("xmi.id", myID);

      // get name, we export the 'real name' if this was stored 
      // because of object id conflicts in the 'unique name' namespace
      String name = ((PropertyMap)myElement).getPropertyValue("$name");
      String realname = getRealNameProperty();
      if (realname != null) {
        name = realname;
      }

      // The real name takes precedence over $name when it is present. $name may carry a uniquified
      // form that was stored because of object id conflicts.
      myWriter.writeAttribute("name", name, true);
      myWriter.writeAttribute("visibility", visibilityValue());
      myWriter.writeAttribute("isSpecification", isSpecificationValue());
      // The attribute is written as frozen if either $final or Const holds the boolean true value,
      // and as changeable otherwise.
      myWriter.writeAttribute("changeability", changeabilityValue(), true);
      myWriter.writeAttribute("ownerScope", ownerScopeValue());
      
      writeStereotype();
      // The start tag has to be closed here, after the stereotype. The attributes above belong to
      // the tag, and the nested multiplicity, initial value and type elements have to come after
      // it.
      myWriter.writeCloseBrasket();

      myWriter.writeStartTag("UML", "StructuralFeature.multiplicity", true);
      // The multiplicity is always written as "1", whatever the native element holds.
      XMIElement multiplicityElement = new XMIMultiplicity(myWriter, "1");
      multiplicityElement.writeXMI11Element();
      myWriter.writeEndTag("UML", "StructuralFeature.multiplicity");
      
      // if initial value is defined, write expression
      String initialValue = ((PropertyMap)myElement).getPropertyValue("InitialValue");
      String expressionLanguage = ((PropertyMap)myElement).getPropertyValue("$language");
      // The initial value element is written only when InitialValue is non-null and non-empty.
      // Otherwise the Attribute.initialValue tag is left out completely.
      if (initialValue != null && initialValue.Length != 0)
      {
        myWriter.writeStartTag("UML", XMIAttribute.ATTRIBUTE_INITIALVALUE, true);
        XMIElement expressionElement = new XMIExpression(myWriter, initialValue, expressionLanguage);
        expressionElement.writeXMI11Element();
        myWriter.writeEndTag("UML", XMIAttribute.ATTRIBUTE_INITIALVALUE);
      }
    
      // write link to data type
      myWriter.writeStartTag("UML", "StructuralFeature.type", true);
      String typeName = ((PropertyMap)myElement).getPropertyValue("TypeName");
      
      // add type reference
      String dataTypeID = XMI11Export.addDataType(typeName);
      
      // A Unisys export wants a flat Foundation.Core.Classifier idref. Every other export nests
      // the idref inside Classifier, Namespace.ownedElement and DataType.
      if (XMI11Export.isUnisysExport()) {
        myWriter.writeStartTag("Foundation.Core.Classifier");
        myWriter.writeAttribute("xmi.idref", dataTypeID);
        myWriter.writeCloseBrasket(true);
      }
      else {
        myWriter.writeStartTag("UML", "Classifier", true);
        myWriter.writeStartTag("UML", "Namespace.ownedElement", true);
        myWriter.writeStartTag("UML", "DataType");
        myWriter.writeAttribute("xmi.idref", dataTypeID);
        myWriter.writeCloseBrasket(true);
        myWriter.writeEndTag("UML", "Namespace.ownedElement");
        myWriter.writeEndTag("UML", "Classifier");
      }
      myWriter.writeEndTag("UML", "StructuralFeature.type");
      
      myWriter.writeEndTag("UML", myName);
    }
    
    /// <summary>
    /// createRwiElement
    ///
		/// - overwritten from super class
		/// - create Together native element from current state of XMI element
    /// </summary>
    /// <param name="parent">model element that will be used as parent for this element</param>
    /// <returns>Together Entity</returns>
    public override Entity createRwiElement(Entity parent)
    {
      if (parent == null)
      {
        throw new XMIException("xmi.import.error.cannot.create", ATTRIBUTE);
      }
      Container parentContainer = (Container)parent;
      String parentType = parentContainer.getUniqueName().getMetaclass();
      String parentName = ((PropertyMap)parentContainer).getPropertyValue("$name");
      // This check runs first so that an attribute under a container that cannot hold one fails
      // with a message naming the parent. It then never reaches createChildEntity.
      if (!parentContainer.canCreateChildEntity("EcoAttribute", null))
      {
        throw new XMIException("xmi.import.error.cannot.create.in", ATTRIBUTE, parentType, parentName);
      }
      myElement = parentContainer.createChildEntity("EcoAttribute", null);

      // A null result is only logged and is still returned. setProperty then returns null for
      // every later property, because myElement is null.
      if (myElement != null)
      {
        Diagnostic.print(myElement.getUniqueName().getMetaclass() + " '" + ((PropertyMap)myElement).getPropertyValue("$name") + "' created successfully");
      }
      else
      {
        Diagnostic.print("Failed to create RwiElement");
      }
      return myElement;    
    }

    /// <summary>
    /// setProperty
    ///
		/// - overwritten form super class
		/// - set generic properties in the XMI element, not special cases
		/// - call the super class's setProperty method first, unless some special 
		/// - version of setProperty has been written
    /// </summary>
    /// <param name="name">xml tag name</param>
    /// <param name="value">value to set</param>
    public override Entity setProperty(String name, String value)
    {
      // The base class handles the generic properties first. Everything below only adds
      // attribute-specific handling.
      base.setProperty(name, value);
      if (myElement == null)
      {
        return null;
      }
      if (name == "visibility")
      {
        setVisibility(myElement, value);
      }
      else if (name == "changeability" && value == "frozen")
      {
        // set const flag only, if not set yet
        PropertyMap yetMap = (PropertyMap)myElement;
        if (yetMap.canSetPropertyValue("Const", BooleanUtil.toPropertyValue(true)))
        {
          yetMap.setPropertyValue("Const", BooleanUtil.toPropertyValue(true));
          String stateProperty = yetMap.getPropertyValue("Const");
          Diagnostic.print("Set const modifier for " + myElement.getUniqueName().getUin() + ": " + "Const" + " = " + BooleanUtil.toPropertyValue(true) + " -> " + stateProperty);
        }
        else
        {
          // The exception names $final even though the property that could not be set is Const.
          throw new XMIException("xmi.import.error.cannot.set.property", "$final");
        }
      }
      // allow type only for attributes
      else if ((name == "xmi.idref" && allowType))
      {
        // setType at attribute; this Type has already been created at the top-level
        // we just set the attribute's link
        XMI11Import.addAttributeType(myElement, value);
      }
      else if (name == "type")
      {
        // attribute type: set attribute's link to type-object
        XMI11Import.addAttributeType(myElement, value);
      }
      
      // allow value only for attributes
      if (name == "body" && allowValue)
      {
        Diagnostic.print("Set initial value to: \"" + value + "\"");
        if (value != null && value.Length != 0)
        {
          PropertyMap yetMap = (PropertyMap)myElement;
          if (yetMap.canSetPropertyValue("InitialValue", value))
          {
            yetMap.setPropertyValue("InitialValue", value);
          }
          else
          {
            throw new XMIException("xmi.import.error.cannot.set.property2", "InitialValue", value);
          }
        }
      }
      else if (name == "ownerScope")
      {
        setOwnerScope(value);
      }
      else if (name == "stereotype")
      {
        // Stereotypes are recorded by myID and resolved later instead of being set here.
        XMI11Import.addStereotypeSeeks(myID, value);
      }
      return myElement;
    }

    /// <summary>
    /// setAllowType
    /// </summary>
    /// <param name="allow"></param>
    public virtual void setAllowType(bool allow)
    {
      allowType = allow;
    }

    /// <summary>
    /// setAllowValue
    /// </summary>
    /// <param name="allow"></param>
    public virtual void setAllowValue(bool allow)
    {
      allowValue = allow;
    }
    
    /// <summary>
    /// isRoseCompatible
    ///
    /// - overwritten from super class
    /// - some elements can't be compatible with roses model understanding
    /// - returns true -> element can be exported in the roses format
    /// - returns false -> element contains something, that can't be
    ///   transformed into roses model
    ///   called on a per-export base
    ///
    ///   no elements are export here, if parent has property '$interface'
    ///   => members of interfaces
    /// </summary>
    protected internal override bool isRoseCompatible()
    {
      // Outside of Rose-specific exports every attribute is exported, whatever its parent.
      if (!XMI11Export.isRoseSpecificExport())
      {
        return true;
      }
      Entity parentContainer = myElement.getParent();
      // An attribute whose parent has the $interface property is an interface member. It is
      // reported as incompatible and skipped in Rose-specific exports.
      if (parentContainer != null && ((PropertyMap)parentContainer).hasProperty("$interface"))
      {
        XMI11Export.addIncompatibleElement(myElement, parentContainer);
        return false;
      }
      return true;
    }
    
    /// <summary>
    /// changeabilityValue
    /// </summary>
    /// <returns></returns>
    public virtual String changeabilityValue()
    {
      if (BooleanUtil.toPropertyValue(true).Equals(((PropertyMap)myElement).getPropertyValue("$final")) || BooleanUtil.toPropertyValue(true).Equals(((PropertyMap)myElement).getPropertyValue("Const")))
      {
        return "frozen";
      }
      return "changeable";
    }

    /// <summary>
    /// writeAdditionalProperties
    ///
    /// - write additional attribute's properties - may have been set via importer
    /// </summary>
    public virtual void writeAdditionalProperties()
    {
      if (myElement == null)
      {
        return;
      }

      // the following must be reset as tagged value, unisys ignores endor:/ tags
      if (BooleanUtil.toPropertyValue(true).Equals(((PropertyMap)myElement).getPropertyValue("New"))) 
      {
        XMI11Export.addTaggedValue(new XMITaggedValue(myWriter, myID, "New", "true"));
      }
      
      // ReadOnlyModifier is emitted through the element-based addTaggedValue overload, only when
      // it holds the boolean true value.
      if (BooleanUtil.toPropertyValue(true).Equals(((PropertyMap)myElement).getPropertyValue("ReadOnlyModifier"))) 
      {
        XMI11Export.addTaggedValue((Element)myElement, myWriter, myID, "ReadOnlyModifier");
      }
    }
  }
}

/*
 * Writes a short placeholder Class or Interface element with an id, full name, visibility and
 * stereotype, and on import records its id and name with XMI11Import so it can be looked up later.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;
using com.ms.vjsharp.lang;

namespace Elrevia.Together.XMIExchange.elements
{
  public class XMINotInProjectElement : XMIElementImpl
  {

    /// <summary>
    /// Set only by setProperty during import; getElementName returns null until then.
    /// </summary>
    private string name;

    public XMINotInProjectElement(XMLWriter writer, Entity element) : base(writer, element)
    {
      init();
    }

    /// <summary>
    /// The argument becomes the tag name in myName, not the name field.
    /// </summary>
    public XMINotInProjectElement(string name)
    {
      myName = name;
    }

    public override void writeXMI11Element()
    {
      base.writeXMI11Element();

      myWriter.writeStartTag(XMINames.NAMESPACE_UML, myName);
      myWriter.writeAttribute("xmi.id", myID);
      myWriter.writeAttribute(XMINames.NAME, myElement.getPropertyValue("$fullName"));
      myWriter.writeAttribute(XMINames.VISIBILITY, visibilityValue()); 
      writeStereotype();
      myWriter.writeCloseBrasket();

      myWriter.writeEndTag(XMINames.NAMESPACE_UML, myName);
    }

    public override Entity setProperty(string name, string value)
    {
      if (name == null || StringImpl.length(name) == 0 || value == null)
        throw new XMIException("xmi.import.error.cannot.set.property", name);

      if (StringImpl.equals(XMINames.XMI_ID, name) && StringImpl.length(value) != 0)
      {
        myID = value;
        XMI11Import.addNotInProjectElement(value, this);
      }

      if (StringImpl.equals(XMINames.NAME, name))
        this.name = value;

      return myElement;
    }

    public virtual string getElementName()
    {
      return name;
    }

    /// <summary>
    /// Any metaclass is written as "Class", except an "EcoClass" that has a "$interface" property,
    /// which becomes "Interface". The id comes from getElementID, not getModelID.
    /// </summary>
    private void init()
    {
      if (myElement == null) return;
      
      string elementType = myElement.getUniqueName().getMetaclass();
      myName = "Class";
      if (StringImpl.equals("EcoClass", elementType))
      {
        bool isInterface = myElement.hasProperty("$interface");
        if (isInterface)
          myName = "Interface";
      }
      myID = XMI11Export.getElementID(myElement);
    }
  }
}

/*
 * Converts between a multiplicity text such as "0..*" and the lower/upper pair of an XMI 1.1
 * MultiplicityRange, for both export and import. On export the constructor splits the text into
 * m_lower and m_upper, and writeXMI11Element writes them as a nested Multiplicity.range. On import
 * setProperty collects the two bounds one attribute at a time, and getRwiPropertyValue joins them
 * back into text through toRwiPropertyValue. The static helpers store a finished cardinality on an
 * entity's "@supplierCardinality" or "@clientCardinality" property, or test whether a text is an
 * accepted cardinality.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;
using com.ms.vjsharp.lang;

namespace Elrevia.Together.XMIExchange.elements
{
  public class XMIMultiplicity : XMIAbstractElement
  {
    public const string MULTIPLICITY = "Multiplicity";
    public const string MULTIPLICITY_RANGE = "Multiplicity.range";
    public const string MULTIPLICITYRANGE = "MultiplicityRange";
    public const string LOWER = "lower";
    public const string UPPER = "upper";
    public const string ZERO_OR_ONE = "0..1";
    public const string ONE = "1";
    public const string ZERO_OR_MORE = "0..*";
    public const string ONE_OR_MORE = "1..*";
    public const string NONE = "0";
    /// <summary>
    /// Upper bound for an unbounded range, written in place of "*": "1..*" becomes lower "1", upper
    /// "-1".
    /// </summary>
    public const string MORE = "-1";

    /// <summary>
    /// Both bounds stay null until the constructor or setProperty sets them, and writeXMI11Element
    /// writes a range only when both are non-null.
    /// </summary>
    private string m_lower;
    private string m_upper;

    /* ***************************************************

    <!ELEMENT Multiplicity.range (MultiplicityRange) >
    <!ELEMENT MultiplicityRange EMPTY>
    <!ATTLIST MultiplicityRange
       lower CDATA #REQUIRED
       upper CDATA #REQUIRED>

    <Multiplicity.range>
      <MultiplicityRange lower="1" upper="1"/>
    </Multiplicity.range>

    <Multiplicity.range>
      <MultiplicityRange lower="0" upper="1"/>
    </Multiplicity.range>

    <Multiplicity.range>
      <MultiplicityRange lower="0" upper="-1"/>
    </Multiplicity.range>

    <Multiplicity.range>
      <MultiplicityRange lower="1" upper="-1"/>
    </Multiplicity.range>
    ******************************************************/

    public XMIMultiplicity()
    {
    }

    /// <summary>
    /// Only five exact texts are recognised. Any other text, such as "1..5", "2" or null, leaves
    /// both bounds null, so the element is later written empty. Example: "0..*" gives lower "0" and
    /// upper "-1".
    /// </summary>
    public XMIMultiplicity(XMLWriter writer, string multiplicity) : base(writer)
    {
      myName = MULTIPLICITY;
      if (StringImpl.equals(ZERO_OR_ONE, multiplicity))
      {
        m_lower = "0";
        m_upper = "1";
      }
      else if (StringImpl.equals(ONE, multiplicity))
      {
        m_lower = "1";
        m_upper = "1";
      }
      else if (StringImpl.equals(ZERO_OR_MORE, multiplicity))
      {
        m_lower = "0";
        m_upper = MORE;
      }
      else if (StringImpl.equals(ONE_OR_MORE, multiplicity))
      {
        m_lower = "1";
        m_upper = MORE;
      }
      else if (StringImpl.equals(NONE, multiplicity))
      {
        m_lower = "0";
        m_upper = "0";
      }
    }

    /// <summary>
    /// The else branch writes no end tag, so an element without a range is ended by
    /// writeCloseBrasket(true) alone.
    /// </summary>
    public override void writeXMI11Element()
    {
      myWriter.writeStartTag(XMINames.NAMESPACE_UML, myName);
      // If only one bound is set, for example after an import supplied just "lower", the empty
      // form is written.
      if (m_lower != null && m_upper != null)
      {
        myWriter.writeCloseBrasket();
        myWriter.writeStartTag(XMINames.NAMESPACE_UML, MULTIPLICITY_RANGE, true);
        myWriter.writeStartTag(XMINames.NAMESPACE_UML, MULTIPLICITYRANGE);
        myWriter.writeAttribute(LOWER, m_lower);
        myWriter.writeAttribute(UPPER, m_upper);
        // MultiplicityRange gets no end tag of its own, which matches its EMPTY declaration in the
        // DTD above.
        myWriter.writeCloseBrasket(true);
        myWriter.writeEndTag(XMINames.NAMESPACE_UML, MULTIPLICITY_RANGE);
        myWriter.writeEndTag(XMINames.NAMESPACE_UML, myName);
      }
      else
        myWriter.writeCloseBrasket(true);
    }

    /// <summary>
    /// The cast means an XMIElement that is not an XMIAbstractElement fails with
    /// InvalidCastException.
    /// </summary>
    public static void setMultiplicity(XMIElement xmiElement, string lower, string upper)
    {
      ((XMIAbstractElement)xmiElement).setMultiplicity(lower, upper);
    }

    /// <summary>
    /// A null cardinality is skipped without error. A null entity, or a value the entity refuses,
    /// throws XMIException naming the property and the value.
    /// </summary>
    public static void setSupplierCardinality(Entity rwiElement, string cardinality)
    {
      if (cardinality == null)
        return;
      
      if (rwiElement != null && rwiElement.canSetPropertyValue("@supplierCardinality", cardinality))
        rwiElement.setPropertyValue("@supplierCardinality", cardinality);
      else
        throw new XMIException("xmi.import.error.cannot.set.property2", "@supplierCardinality", cardinality);
    }

    /// <summary>
    /// Same rules as setSupplierCardinality, applied to the client end's property.
    /// </summary>
    public static void setClientCardinality(Entity rwiElement, string cardinality)
    {
      if (cardinality == null)
        return;
      
      if (rwiElement != null && rwiElement.canSetPropertyValue("@clientCardinality", cardinality))
        rwiElement.setPropertyValue("@clientCardinality", cardinality);
      else
        throw new XMIException("xmi.import.error.cannot.set.property2", "@clientCardinality", cardinality);
    }

    /// <summary>
    /// Reverses the constructor's mapping. For example ("1", "-1") gives "1..*". Any other pair,
    /// including nulls or ("1", "5"), throws XMIException with the text "lower = '1' upper = '5'".
    /// </summary>
    public static string toRwiPropertyValue(string lower, string upper)
    {
      if (StringImpl.equals("1", lower) && StringImpl.equals("1", upper))
        return "1";
      if (StringImpl.equals("0", lower) && StringImpl.equals("1", upper))
        return ZERO_OR_ONE;
      if (StringImpl.equals("0", lower) && StringImpl.equals(MORE, upper))
        return ZERO_OR_MORE;
      if (StringImpl.equals("1", lower) && StringImpl.equals(MORE, upper))
        return ONE_OR_MORE;
      if (StringImpl.equals("0", lower) && StringImpl.equals("0", upper))
        return "0";
      throw new XMIException("xmi.import.error.incorrect.multiplicity", LOWER + " = '" + lower + "' " +
        UPPER + " = '" + upper + "'");
    }

    /// <summary>
    /// Throws unless setProperty has already supplied a supported pair, because null bounds match
    /// no case.
    /// </summary>
    public virtual string getRwiPropertyValue()
    {
      return toRwiPropertyValue(m_lower, m_upper);
    }

    /// <summary>
    /// Each call sets at most one bound, so lower and upper may arrive in either order. Other names
    /// are ignored, and the method always returns null.
    /// </summary>
    public override Entity setProperty(string name, string value)
    {
      Diagnostic.print("Multiplicity, setting property " + name + " = '" + value + "'");
      if (StringImpl.equals(LOWER, name))
        m_lower = value;
      else if (StringImpl.equals(UPPER, name))
        m_upper = value;
      
      return null; 
    }

    /// <summary>
    /// Uses exact matching. Besides the five texts the constructor parses, "-1" on its own also
    /// passes. Null, "0..n" or " 1" fail.
    /// </summary>
    public static bool isValidCardinality(string cardinality)
    {
      if (StringImpl.equals(ZERO_OR_ONE, cardinality) ||
        StringImpl.equals(ONE, cardinality) ||
        StringImpl.equals(ZERO_OR_MORE, cardinality) ||
        StringImpl.equals(ONE_OR_MORE, cardinality) ||
        StringImpl.equals(MORE, cardinality) ||
        StringImpl.equals(NONE, cardinality))
      {
        return true;
      }
      return false;
    }
  }
}

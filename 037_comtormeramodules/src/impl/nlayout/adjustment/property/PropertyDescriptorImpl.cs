/*
 * Base for all property descriptors, holding the name and the type code that each subclass passes
 * to this constructor. Subclasses supply validation, parsing and the default text.
 */
using com.tormera.modules.nlayout.adjustment;

namespace com.tormera.modules.impl.nlayout.adjustment.property
{
public abstract class PropertyDescriptorImpl : PropertyDescriptor
{
  public string myName;
  public sbyte myType;


  public PropertyDescriptorImpl(string name, sbyte type)
  {
    myName = name;
    myType = type;
  }


// Public methods

  public virtual string getName()
  {
    return myName;
  }

  public virtual sbyte getType()
  {
    return myType;
  }

  public abstract bool validateValue(string claimantOptionValue);

  public abstract string getDefaultValueString();

  public abstract object parseValue(string claimantOptionValue);
 

// Private methods
  private static string getTypeByCode(sbyte typeCode)
  {
    switch(typeCode)
    {
      case PropertyDescriptor.BOOLEAN_PROPERTY:
           return "boolean";
      case PropertyDescriptor.INT_PROPERTY:
           return "int";
      case PropertyDescriptor.DOUBLE_PROPERTY:
           return "double";
      case PropertyDescriptor.SELECT_PROPERTY:
           return "select";
      case PropertyDescriptor.STRING_PROPERTY:
           return "string";
    }
    return "unknown";
  }

  public override string ToString()
  {
    return "name = " + myName + "; type = " + getTypeByCode(myType);
  }
}
}

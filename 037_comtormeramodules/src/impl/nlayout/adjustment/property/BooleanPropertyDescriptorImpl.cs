/*
 * Describes a boolean layout property whose default starts as true and can be changed with
 * setDefaultValue.
 */
using com.tormera.modules.nlayout.adjustment;

namespace com.tormera.modules.impl.nlayout.adjustment.property
{
/**
 * No input value checking
 */
public class BooleanPropertyDescriptorImpl : PropertyDescriptorImpl, BooleanPropertyDescriptor
{
  public const bool DEFAULT_DEFAULT_VALUE = true;
  
  public bool myDefaultValue;

  public BooleanPropertyDescriptorImpl(string name)
    : base(name, PropertyDescriptor.BOOLEAN_PROPERTY)
  {
    myDefaultValue = DEFAULT_DEFAULT_VALUE;
  }


// Public methods
  public virtual bool getDefaultValue()
  {
    return myDefaultValue;
  }
  
  public virtual void setDefaultValue(bool defaultValue)
  {
    myDefaultValue = defaultValue;
  }
  
  /// <summary>
  /// Accepts every string, including null, so validation never rejects input.
  /// </summary>
  public override bool validateValue(string claimantOptionValue)
  {
    return true;
  }
  
  public override string getDefaultValueString()
  {
    return new java.lang.Boolean(myDefaultValue).ToString();
  }

  /// <summary>
  /// Java's Boolean.valueOf gives true only for "true" in any letter case, so "yes", "1" or null
  /// parse to false rather than failing.
  /// </summary>
  public override object parseValue(string claimantOptionValue)
  {
    return java.lang.Boolean.valueOf(claimantOptionValue);
  }


  public override string ToString()
  {
    return base.ToString() + "def value = " + (myDefaultValue ? "true" : "false") + "\n";
  }

}
}

/*
 * Describes an int layout property whose default is 0 and whose inclusive bounds start at the full
 * int range, so nothing is clamped until setMinValue or setMaxValue narrows them.
 */
using com.tormera.modules.nlayout.adjustment;

namespace com.tormera.modules.impl.nlayout.adjustment.property
{
public partial class IntPropertyDescriptorImpl : PropertyDescriptorImpl, IntPropertyDescriptor
{
  public const int DEFAULT_DEFAULT_VALUE = 0;

  public int myMaxValue;
  public int myMinValue;
  public int myDefaultValue;


  public IntPropertyDescriptorImpl(string name)
    : base(name, PropertyDescriptor.INT_PROPERTY)
  {
    myMaxValue = int.MaxValue;
    myMinValue = int.MinValue;

    myDefaultValue = DEFAULT_DEFAULT_VALUE;
  }


// Public methods

  public virtual int getMaxValue()
  {
    return myMaxValue;
  }

  public virtual void setMaxValue(int maxVal)
  {
    myMaxValue = maxVal;
  }

  public virtual int getMinValue()
  {
    return myMinValue;
  }

  public virtual void setMinValue(int minVal)
  {
    myMinValue = minVal;
  }

  /// <summary>
  /// This is the same inclusive test as min &lt;= value &lt;= max, written as a negation.
  /// </summary>
  public virtual bool valueIsInBounds(int value)
  {
    return !(myMinValue > value || value > myMaxValue);
  }

  public virtual int getDefaultValue()
  {
    return myDefaultValue;
  }

  public virtual void setDefaultValue(int defaultValue)
  {
    myDefaultValue = defaultValue;
  }

  /// <summary>
  /// A value is valid when it parses; parseValue brings it into the bounds.
  /// </summary>
  public override bool validateValue(string claimantOptionValue)
  {
    // Integer.parseInt rejects text outside the int range, so "3000000000" is invalid rather than
    // clamped; decimals such as "1.5" are rejected too.
    try
    {
      java.lang.Integer.parseInt(claimantOptionValue);
      return true;
    }
    catch(java.lang.NumberFormatException)
    {
      return false;
    }
  }

  /// <summary>
  /// Throws NumberFormatException on text that validateValue rejects. With bounds 1 to 100, "0"
  /// yields 1 and "250" yields 100.
  /// </summary>
  public override object parseValue(string claimantOptionValue)
  {
    return new java.lang.Integer(getNormalizedValue(java.lang.Integer.parseInt(claimantOptionValue)));
  }

  public override string getDefaultValueString()
  {
    return java.lang.Integer.toString(myDefaultValue);
  }


// Private methods

  private int getNormalizedValue(int value)
  {
    if(value < myMinValue)
      return myMinValue;

    if(value > myMaxValue)
      return myMaxValue;

    return value;
  }

  public override string ToString()
  {
    return base.ToString() + ", min value = " + myMinValue + ", max value = " + myMaxValue +
      ", def vaklue = " + myDefaultValue + "\n";
  }
}
}

/*
 * Describes a double layout property with an inclusive minimum and maximum, which start at
 * DoublePropertyDescriptor's defaults, and a default value of 0.0. validateValue only checks that
 * the text parses. parseValue then converts the text and clamps it into the bounds through
 * getNormalizedValue.
 */
using com.tormera.modules.nlayout.adjustment;

namespace com.tormera.modules.impl.nlayout.adjustment.property
{
/**
 *
 *  Adds functioanlity for <code>PropertyDescriptor</code> and implements it. <br>
 *  Is <b>not thread-safe</b>
 */
public partial class DoublePropertyDescriptorImpl : PropertyDescriptorImpl, DoublePropertyDescriptor
{
  public const double DEFAULT_DEFAULT_VALUE = 0.0;

  /// <summary>
  /// The setters do not check that min stays below max; with min 5 and max 2, clamping 3 returns 5
  /// because the lower bound is tested first.
  /// </summary>
  public double myMaxValue;
  public double myMinValue;
  public double myDefaultValue;


  public DoublePropertyDescriptorImpl(string name)
    : base(name, PropertyDescriptor.DOUBLE_PROPERTY)
  {
    myMaxValue = DoublePropertyDescriptor.DEFAULT_MAX_VALUE;
    myMinValue = DoublePropertyDescriptor.DEFAULT_MIN_VALUE;

    myDefaultValue = DEFAULT_DEFAULT_VALUE;
  }


// Public methods

  public virtual double getMaxValue()
  {
    return myMaxValue;
  }

  public virtual void setMaxValue(double maxVal)
  {
    myMaxValue = maxVal;
  }

  public virtual double getMinValue()
  {
    return myMinValue;
  }

  public virtual void setMinValue(double minVal)
  {
    myMinValue = minVal;
  }

  /// <summary>
  /// NaN fails both comparisons, so it is never reported as in bounds.
  /// </summary>
  public virtual bool valueIsInBounds(double value)
  {
    return myMinValue <= value && value <= myMaxValue;
  }

  public virtual double getDefaultValue()
  {
    return myDefaultValue;
  }

  public virtual void setDefaultValue(double defaultValue)
  {
    myDefaultValue = defaultValue;
  }

  /// <summary>
  /// A value is valid when it parses; parseValue brings it into the bounds.
  /// </summary>
  public override bool validateValue(string claimantOptionValue)
  {
    try
    {
      java.lang.Double.parseDouble(claimantOptionValue);
      return true;
    }
    catch(java.lang.NumberFormatException)
    {
      return false;
    }
  }

  /// <summary>
  /// Throws NumberFormatException for text that validateValue would reject, so validate first. With
  /// bounds 0 to 10, "12.5" becomes 10.0 and "-3" becomes 0.0. "NaN" passes through unchanged,
  /// since neither comparison in getNormalizedValue holds for it.
  /// </summary>
  public override object parseValue(string claimantOptionValue)
  {
    return new java.lang.Double(getNormalizedValue(java.lang.Double.parseDouble(claimantOptionValue)));
  }

  public override string getDefaultValueString()
  {
    return java.lang.Double.toString(myDefaultValue);
  }


// Private methods

  private double getNormalizedValue(double value)
  {
    if(value < myMinValue)
      return myMinValue;

    if(value > myMaxValue)
      return myMaxValue;

    return value;
  }

  public override string ToString()
  {
    return base.ToString() + ", min value = " + java.lang.Double.toString(myMinValue) + ", max value = " + java.lang.Double.toString(myMaxValue) +
      ", def vaklue = " + java.lang.Double.toString(myDefaultValue) + "\n";
  }
}
}

/*
 * Describes a property whose value must be one of a list of strings, with the default chosen by
 * index into that list. The list is absent until setValues is called. Until then every value fails
 * validation and the default reads as WRONG_VALUE.
 */
using java.util;
using com.tormera.modules.nlayout.adjustment;

namespace com.tormera.modules.impl.nlayout.adjustment.property
{
/**
 *  Predefined values of default value index = 0
 *  No values
 *  Is not thread - safe
 */
public class SelectPropertyDescriptorImpl : PropertyDescriptorImpl, SelectPropertyDescriptor
{
  public const int DEFAULT_INDEX = 0;
  public const string WRONG_VALUE = "no value";


  public ArrayList myValues;
  public int myDefaultValueIndex;


  public SelectPropertyDescriptorImpl(string name)
    : base(name, PropertyDescriptor.SELECT_PROPERTY)
  {
    myDefaultValueIndex = DEFAULT_INDEX;
  }


// Public methods
  public virtual string getDefaultValue()
  {
    return indexIsValid(myDefaultValueIndex) ? (string)myValues.get(myDefaultValueIndex) : WRONG_VALUE;
  }

  /// <summary>
  /// An out-of-range index, or any index given before values are set, is ignored silently and the
  /// old index is kept.
  /// </summary>
  public virtual void setDefaultValueIndex(int index)
  {
    if(indexIsValid(index))
      myDefaultValueIndex = index;
  }

  public virtual int getDefaultValueIndex()
  {
    return myDefaultValueIndex;
  }

  public virtual bool indexIsValid(int index)
  {
    return myValues != null &&
           0 <= index &&
           index < myValues.size();
  }

  public virtual bool valueIsValid(string value)
  {
    return myValues != null && myValues.contains(value);
  }

  public override bool validateValue(string claimantOptionValue)
  {
    return valueIsValid(claimantOptionValue);
  }

  /// <summary>
  /// Unlisted text falls back to the default: with values ["a", "b"] and index 1, "c" parses to
  /// "b".
  /// </summary>
  public override object parseValue(string claimantOptionValue)
  {
    return valueIsValid(claimantOptionValue) ? claimantOptionValue : getDefaultValue();
  }

  public override string getDefaultValueString()
  {
    return getDefaultValue();
  }

  /// <summary>
  /// The list is stored by reference and the default index is not rechecked, so a shorter list can
  /// leave getDefaultValue returning WRONG_VALUE.
  /// </summary>
  public virtual void setValues(ArrayList values)
  {
    myValues = values;
  }

  public virtual ArrayList getValues()
  {
    return myValues;
  }


  public override string ToString()
  {
    return base.ToString() + ", values = \n" +
      (myValues == null ? "null" : myValues.ToString()) + "\n" +
      ", def index = " + myDefaultValueIndex + "\n";
  }
}
}

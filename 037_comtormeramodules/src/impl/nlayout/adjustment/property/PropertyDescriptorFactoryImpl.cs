/*
 * Creates a fresh descriptor on each call for each property kind, set to that class's defaults.
 * Select descriptors start with no values, so their default reads as WRONG_VALUE until setValues
 * is called.
 */
using com.tormera.modules.nlayout.adjustment;

namespace com.tormera.modules.impl.nlayout.adjustment.property
{
public class PropertyDescriptorFactoryImpl : PropertyDescriptorFactory
{
  public virtual IntPropertyDescriptor createIntPropertyDescriptor(string name)
  {
    return new IntPropertyDescriptorImpl(name);
  }

  public virtual DoublePropertyDescriptor createDoublePropertyDescriptor(string name)
  {
    return new DoublePropertyDescriptorImpl(name);
  }

  public virtual BooleanPropertyDescriptor createBooleanPropertyDescriptor(string name)
  {
    return new BooleanPropertyDescriptorImpl(name);
  }

  public virtual SelectPropertyDescriptor createSelectPropertyDescriptor(string name)
  {
    return new SelectPropertyDescriptorImpl(name);
  }
}
}

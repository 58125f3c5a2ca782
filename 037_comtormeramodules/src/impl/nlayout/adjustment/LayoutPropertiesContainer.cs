/*
 * Keeps property descriptors in a HashMap keyed by name, created on first use by either getter.
 * initDescriptors leaves the map empty, so getPropertyDescriptors yields an empty iterator and
 * getPropertyDescriptor returns null for any name.
 */
using java.util;
using com.tormera.modules.nlayout.adjustment;

namespace com.tormera.modules.impl.nlayout.adjustment
{
public class LayoutPropertiesContainer
{
  private HashMap descriptors;


  public LayoutPropertiesContainer()
  {
    descriptors = null;
  }


// Public methods

  public virtual Iterator getPropertyDescriptors()
  {
    if(descriptors == null)
      initDescriptors();

    return descriptors.values().iterator();
  }

  public virtual PropertyDescriptor getPropertyDescriptor(string propertyName) 
  {
    if(descriptors == null)
      initDescriptors();

    return (PropertyDescriptor)descriptors.get(propertyName);
  }


// Private methods
  private void initDescriptors()
  {
    if(descriptors == null)
      descriptors = new HashMap();
    else
      descriptors.clear();
  }
}
}

/*
 * Implements ModuleProperties with no content: properties, getPropertyDescriptor for any name and
 * getModuleName all return null, so callers must handle null.
 */
using java.util;
using com.tormera.modules.nlayout.adjustment;

namespace com.tormera.modules.impl.nlayout.adjustment
{
public class LayoutProperties : ModuleProperties
{
  public virtual Iterator properties()
  {
    return null;
  }

  public virtual PropertyDescriptor getPropertyDescriptor(string optionName)  
  {
    return null;
  }

  public virtual string getModuleName()
  {
    return null;
  }
}
}

using System;
using System.ComponentModel;
using Elrevia.Eco.Resources;
using Elrevia.Eco.Utils;

namespace Elrevia.Eco.CoreResMgr
{
  /// <summary>
  /// This is an evil hack. For some reason, one cannot derive from the DescriptionAttribute in the .NET framework,
  /// as the constructor assumes that we only hand over the texts that we statically define in the code. However, 
  /// we need this flexibility of using a key to get the description, so here is our own version of the DescriptionAttribute.  
  /// </summary>
  [AttributeUsage(AttributeTargets.All)]
  public sealed class LocalizableDescriptionAttribute : DescriptionAttribute
  {
    /// <summary>
    /// Indicates that the attribute was not localized (for V4 this is the 
    /// only supported culture, so always need to check this)
    /// </summary>
    public bool IsNotLocalized = false;

    /// <summary>
    /// Neither constructor passes text to the base, so the description stays the base default.
    /// </summary>
    public LocalizableDescriptionAttribute()
    {
    }

    /// <summary>
    /// Constructs a new attribute.
    /// </summary>
    /// <param name="description">
    /// Description to assign to the attribute.
    /// </param>
    public LocalizableDescriptionAttribute(string description)
    {
    }
  }
}

using System;
using System.ComponentModel;
using Elrevia.Eco.Resources;
using Elrevia.Eco.Utils;

namespace Elrevia.Eco.CoreResMgr
{
  //A little trick to get the localized description added to the sent in parameter if found
  //for localizing description attributes on components in the same project
  [AttributeUsage(AttributeTargets.All)]
  public sealed class LocalizableCategoryAttribute : CategoryAttribute
  {
    private static CoreResources CoreResources;
    /// <summary>
    /// The key is not used; base() is called without a category name.
    /// </summary>
    public LocalizableCategoryAttribute(string key)
      : base()
    {
    }

    private static string GetStringFromKeyHelper(string key)
    {
      // Always returns an empty string whatever key is given.
      return "";
    }
  }
  internal abstract partial class CoreResources
  {
  }
}

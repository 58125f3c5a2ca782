using System;
using System.ComponentModel;
using System.Resources;

namespace Elrevia.Eco.Persistence.Configuration
{
	/// <summary>
	/// Metadata attibute for localizable description.
	/// </summary>
	[AttributeUsageAttribute(AttributeTargets.All)]
	internal class LocalizableDescriptionAttribute: DescriptionAttribute
	{
    /// <summary>
    /// The key is replaced by its localized text only once; after that DescriptionValue holds the
    /// translated string.
    /// </summary>
    bool inited = false;

		/// <summary>
		/// Constructor
    /// </summary>
    /// <param name="description">Value of description (key to get the right string for the description in the right language from a resourcefile)</param>
		public LocalizableDescriptionAttribute(string description):base(description)
		{
		}

    public override string Description
    {
      get
      {
        if (!inited)
        {
          // DescriptionValue holds the resource key until the first read.
          DescriptionValue = PersistenceConfigResources.GetString(DescriptionValue);
          inited = true;
        }
        return DescriptionValue;
      }
    }
  }

	/// <summary>
	/// Metadata attibute for localizable category.
	/// </summary>
	[AttributeUsageAttribute(AttributeTargets.All)]
  internal class LocalizableCategoryAttribute : CategoryAttribute
	{
		private string key;
    private string localizedString = null;
    
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="key">Value of Category (key to get the right string for the category in the right language from a resourcefile)</param>
    public LocalizableCategoryAttribute(string key)
		{
			this.key = key;
		}

    /// <summary>
    /// The passed value is ignored; the text always comes from the key given to the constructor,
    /// and it is cached after the first lookup.
    /// </summary>
    override protected string GetLocalizedString(string value)
		{
      if(localizedString == null)
        localizedString = PersistenceConfigResources.GetString(key);
      return localizedString;
		}
	}
}

using System.Resources;
using System.Reflection;

namespace Elrevia.Eco.Subscription
{
	/// <summary>
  /// SubscriptionResources gives access to the localized strings of the subscription classes.
	/// </summary>
	public class SubscriptionResources
	{
		static ResourceManager Resources = null;

		static SubscriptionResources()
		{
			// The base name has no namespace prefix, so the resource must be embedded under
			// exactly this name in this assembly.
			Resources = new ResourceManager("SubscriptionResources", typeof(SubscriptionResources).Assembly);
		}

    public static string GetString(string key)
    {
      // Returns null for an unknown key; callers then pass null as an exception message.
      return Resources.GetString(key);
    }
  }
}

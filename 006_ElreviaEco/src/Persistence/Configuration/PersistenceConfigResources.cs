/*
 * Looks up localized persistence-configuration strings from a resource set in this assembly.
 */
using System.Reflection;
using System.Resources;

namespace Elrevia.Eco.Persistence.Configuration
{
	/// <summary>
	/// For loading string from resources in executing assembly.
	/// </summary>
	internal class PersistenceConfigResources
	{
		private static ResourceManager manager = null;

		static PersistenceConfigResources()
		{
			manager = new ResourceManager("PersistenceConfigResources", typeof(PersistenceConfigResources).Assembly);
		}

		#region GetString

		public static string GetString(string Key)
		{
      
      string s = manager.GetString(Key);

			// A key with no resource comes back bracketed, so a missing "sPropertyName" shows as
			// "[sPropertyName]" instead of null.
			if (s == null)
        s = "[" + Key + "]";

      return s;
		}

		#endregion
	}
}

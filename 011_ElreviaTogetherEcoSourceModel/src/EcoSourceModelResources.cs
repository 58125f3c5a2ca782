using Elrevia.Globalization;

namespace Elrevia.Together.EcoSourceModel
{
	// The EcoSourceModelResources class provides access
	// to the localized resource strings of this library.
	public class EcoSourceModelResources
	{
		#region Methods

		private static ResourceStringManager rsmStrings = null;

		static EcoSourceModelResources()
		{
			rsmStrings = new ResourceStringManager("Elrevia.Together.EcoSourceModel.EcoSourceModelResources", typeof(EcoSourceModelResources).Assembly);
		}

		/// <summary>
		/// Method to return a string resource. Given the resource identifier 
		/// return the localized string from the string table resource with
		/// the matching key.
		/// </summary>
		public static string GetString(string Key)
		{			
			try
			{
				return rsmStrings.GetString(Key);
			} 
			catch
			{
				// Lookup failures never throw. A marker string containing the key is returned
				// instead.
				return " ResMgr Error: " + Key;
			}
		}

		/// <summary>
		/// Overloaded method to return a string resource formatted with the
		/// given parameter. Given the resource identifier 
		/// return the localized string from the string table resource with
		/// the matching key.
		/// </summary>
		public static string GetString(string Key, string p1)
		{
			try
			{
				return rsmStrings.GetString(Key, p1);
			} 
			catch
			{
				// Formatting or lookup failures also return the marker without p1.
				return " ResMgr Error: " + Key;
			}
		}

		#endregion
	}
}

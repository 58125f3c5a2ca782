namespace Elrevia.Data.Common
{
	using System.Resources;

	/// <summary>
	/// Looks up the provider's messages in the RenverelResources resource of this assembly.
	/// </summary>
	public class RenverelResources
	{
		private static ResourceManager resources = new ResourceManager("Elrevia.Data.Common.RenverelResources", typeof(RenverelResources).Assembly);

		public static string GetString(string name)
		{
			string s = resources.GetString(name);
			return s == null ? name : s;
		}
	}
}

// Stand-in for the modelling host's model-basics module (Elrevia.Together.ModelBasics), its
// property converter: the texts the host's model keeps for booleans ("1" and "0") and for access
// levels (the access names themselves, in lower case).
namespace Elrevia.Together.ModelBasics.BasicPerformers
{
	public class PropConverter
	{
		private static readonly PropConverter s_instance = new PropConverter();

		public static PropConverter getInstance() { return s_instance; }

		public string Bool2Str(bool bValue) { return bValue ? "1" : "0"; }

		public bool Str2Bool(string sValue)
		{
			return "1".Equals(sValue) || "true".Equals(sValue == null ? null : sValue.ToLowerInvariant());
		}

		/// <summary>An access name ("public", "protected internal"...) as the model keeps it.</summary>
		public string Access2Str(string sAccess) { return sAccess == null ? null : sAccess.ToLowerInvariant(); }

		/// <summary>The access name of the model's text; a missing one is public.</summary>
		public string Str2Access(string sValue) { return sValue == null || sValue.Length == 0 ? "public" : sValue; }
	}
}

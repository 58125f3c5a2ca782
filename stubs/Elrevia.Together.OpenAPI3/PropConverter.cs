// Stand-in for the modelling host's model-basics module (Elrevia.Together.ModelBasics), its
// property converter: the texts the host's model keeps for booleans ("True" and "False") and for
// access levels (the access names themselves, in lower case).
using System;

namespace Elrevia.Together.ModelBasics.BasicPerformers
{
	public class PropConverter
	{
		private static readonly PropConverter s_instance = new PropConverter();

		public static PropConverter getInstance() { return s_instance; }

		public string Bool2Str(bool bValue) { return bValue ? bool.TrueString : bool.FalseString; }

		/// <summary>"True" in any case is true; anything else false.</summary>
		public bool Str2Bool(string sValue) { return bool.TrueString.Equals(sValue, StringComparison.OrdinalIgnoreCase); }

		/// <summary>An access name ("public", "protected internal"...) as the model keeps it.</summary>
		public string Access2Str(string sAccess) { return sAccess == null ? null : sAccess.ToLowerInvariant(); }

		/// <summary>The access name of the model's text; a missing one is public.</summary>
		public string Str2Access(string sValue) { return sValue == null || sValue.Length == 0 ? "public" : sValue; }
	}
}

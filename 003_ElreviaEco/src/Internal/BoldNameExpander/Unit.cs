using System;
using System.Text.RegularExpressions;

namespace Elrevia.Eco.Internal.BoldNameExpander
{
	/// <summary>
	/// Expands the names that tagged values give: "&lt;Name&gt;" stands for the element's name and
	/// "&lt;Prefix&gt;" for the system table prefix; a name for SQL keeps letters, digits and '_' only.
	/// </summary>
	public class Unit
	{
		public const string NAMETAG = "<Name>";

		static string Replace(string Value, string Tag, string Replacement) =>
			Elrevia.Eco.Internal.BoldUtils.Unit.StringReplace(Value ?? "", Tag, Replacement, Elrevia.Eco.Internal.BoldUtils.TReplaceFlags.rfReplaceAll | Elrevia.Eco.Internal.BoldUtils.TReplaceFlags.rfIgnoreCase);

		/// <summary>Puts Name in for its tag; a MaxLength above 0 cuts the result to that length.</summary>
		public static string BoldExpandName(string Value, string Name, TExpansionType ExpansionType, int MaxLength)
		{
			ReplacementContext context;
			context.ReplacementName = Name;
			string result = Replace(Value, NAMETAG, context.ReplacementName);
			if (ExpansionType == TExpansionType.xtSQL)
				result = Regex.Replace(result, "[^A-Za-z0-9_]", "_");
			if (MaxLength > 0 && result.Length > MaxLength)
				result = result.Substring(0, MaxLength);
			return result;
		}

		/// <summary>A SQL name: the name put in for its tag.</summary>
		public static string BoldExpandSqlName(string Value, string Name, int MaxLength) => BoldExpandName(Value, Name, TExpansionType.xtSQL, MaxLength);

		/// <summary>A SQL name: the prefix and the name put in for their tags.</summary>
		public static string BoldExpandPrefix(string Value, string Name, string SystemTablePrefix, int MaxLength)
		{
			PrefixContext context;
			context.Prefix = SystemTablePrefix;
			return BoldExpandName(Replace(Value, Elrevia.Eco.Internal.BoldPMDefs.Unit.TABLEPREFIXTAG, context.Prefix), Name, TExpansionType.xtSQL, MaxLength);
		}
	}
}

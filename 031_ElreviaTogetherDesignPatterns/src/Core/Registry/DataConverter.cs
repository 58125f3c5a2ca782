/*
 * Converts pattern registry enums and booleans to the strings stored in the registry and back,
 * using one table per type filled once in the static constructor. Writing is a direct key lookup;
 * reading scans a table's values through Lookup and falls back to a fixed default when nothing
 * matches, so unknown or empty text gives a default value. TemplateMetaList2Model separately
 * rewrites a separated list of names into comma-joined metaclass names.
 */
using System.Collections;
using System.Text;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;

namespace Elrevia.Together.DesignPatterns.Core.Registry
{
	internal class DataConverter
	{
		// -------------------------------------------------------------------------
		// static members declaration
		// -------------------------------------------------------------------------
		private static Hashtable table_PatternGoal;
		private static Hashtable tab_pattern_Category;
		private static Hashtable tab_pattern_Type;
		private static Hashtable tab_bool;
		private static Hashtable tab_model_ShortcutType;

		static DataConverter()
		{
			table_PatternGoal = new Hashtable();
			tab_pattern_Category = new Hashtable();
			tab_pattern_Type = new Hashtable();
			tab_bool = new Hashtable();
			tab_model_ShortcutType = new Hashtable();

			table_PatternGoal.Add(PatternGoal.Design, "Design");
			table_PatternGoal.Add(PatternGoal.SourceCode, "SourceCode");
			tab_pattern_Category.Add(PatternCategory.Class, "Class");
			tab_pattern_Category.Add(PatternCategory.Link, "Link");
			tab_pattern_Category.Add(PatternCategory.Member, "Member");
			tab_pattern_Category.Add(PatternCategory.Unused, "Unused");
			tab_pattern_Type.Add(PatternType.CodePattern, "CodePattern");
			// The stored text contains a space, so reading "CodeTemplate" finds no match and
			// yields CodePattern.
			tab_pattern_Type.Add(PatternType.CodeTemplate, "Code Template");
			tab_pattern_Type.Add(PatternType.DesignTemplate, "Design Template");
			// Booleans are written as "n" and "y"; Str2Bool("y") gives true, while "yes", "Y" or
			// an empty string fall back to false.
			tab_bool.Add(false, "n");
			tab_bool.Add(true, "y");
			tab_model_ShortcutType.Add(PatternShortcutType.Folder, "folder");
			tab_model_ShortcutType.Add(PatternShortcutType.Shortcut, "shortcut");
		}

		// -------------------------------------------------------------------------
		// static methods && utils declaration
		// -------------------------------------------------------------------------
		public static string PatternGoal2Str(PatternGoal enValue)
		{
			return table_PatternGoal[enValue] as string;
		}

		public static PatternGoal Str2PatternGoal(string sValue)
		{
			// Used whenever the text matches no entry, so an empty string from a missing registry
			// key yields Design.
			PatternGoal goalResult = PatternGoal.Design;

			object key = Lookup(table_PatternGoal, sValue);
			if (key != null)
			{
				goalResult = (PatternGoal) key;
			}

			return goalResult;
		}

		public static string PatternCategory2Str(PatternCategory enValue)
		{
			return tab_pattern_Category[enValue] as string;
		}

		public static PatternCategory Str2PatternCategory(string sValue)
		{
			PatternCategory result = PatternCategory.Unused;

			object key = Lookup(tab_pattern_Category, sValue);
			if (key != null)
			{
				result = (PatternCategory) key;
			}

			return result;
		}

		public static string PatternType2Str(PatternType enValue)
		{
			return tab_pattern_Type[enValue] as string;
		}

		public static PatternType Str2PatternType(string sValue)
		{
			PatternType result = PatternType.CodePattern;

			object key = Lookup(tab_pattern_Type, sValue);
			if (key != null)
			{
				result = (PatternType) key;
			}

			return result;
		}

		public static string Bool2Str(bool enValue)
		{
			return tab_bool[enValue] as string;
		}

		public static bool Str2Bool(string sValue)
		{
			bool result = false;

			object key = Lookup(tab_bool, sValue);
			if (key != null)
			{
				result = (bool) key;
			}

			return result;
		}

		public static string PatternShortcutType2Str(PatternShortcutType enValue)
		{
			return tab_model_ShortcutType[enValue] as string;
		}

		public static PatternShortcutType Str2PatternShortcutType(string sValue)
		{
			PatternShortcutType result = PatternShortcutType.Folder;

			object key = Lookup(tab_model_ShortcutType, sValue);
			if (key != null)
			{
				result = (PatternShortcutType) key;
			}

			return result;
		}

		/// <summary>
		/// Splits on both ',' and ';' but always rejoins with ','; each token is mapped through
		/// CompilerTables.GetElementMetaclass and a token with no metaclass is copied unchanged, so
		/// "A;B" becomes "mA,B" when only A maps, to mA. A null list throws.
		/// </summary>
		public static string TemplateMetaList2Model(string list)
		{
			StringBuilder ret = new StringBuilder();
			string[] splitted = list.Split(new char[] { ',', ';' });
			for (int i = 0; i < splitted.Length; i++)
			{
				// look diagram
				string dep = CompilerTables.GetElementMetaclass(splitted[i]);
				if (dep == null)
				{
					// maybe we have class name
					dep = splitted[i];
				}
				if (ret.Length > 0)
				{
					ret.Append(",");
				}
				ret.Append(dep);
			}
			return ret.ToString();
		}

		// -------------------------------------------------------------------------
		// private methods && utils declaration
		// -------------------------------------------------------------------------
		private static object Lookup(Hashtable table, string sValue)
		{
			// A linear, case-sensitive scan of the values; the key of the matching value is
			// returned, or null when none matches, including when sValue is null.
			object result = null;
			IDictionaryEnumerator enumerator = table.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string value = enumerator.Value as string;
				if (value.Equals(sValue))
				{
					result = enumerator.Key;
					break;
				}
			}

			return result;
		}
	}
}

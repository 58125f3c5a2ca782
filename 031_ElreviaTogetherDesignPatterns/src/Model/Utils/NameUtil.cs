/*
 * Validates identifiers, type names and pattern parameter values against C# naming rules. checkID
 * checks the characters. checkName also rejects keywords unless they carry an "@" prefix.
 * checkFullName applies checkName to each dot-separated part, and checkType also accepts the
 * built-in type keywords. checkTemplateType picks one of these by template string; for list
 * templates it splits on commas or semicolons and requires distinct entries.
 */
using System;

namespace Elrevia.Together.DesignPatterns.Model.Utils
{
	public class NameUtil
	{

		/// <summary>
		/// Each word is padded with spaces on both sides, so searching for " word " matches only
		/// whole words, including the first and last ones.
		/// </summary>
		private static string KEYWORDS = " abstract event new struct as explicit null switch base extern "
		                               + "object this bool false operator throw break finally out true "
		                               + "byte fixed override try case float params typeof catch for private "
		                               + "uint char foreach protected ulong checked goto public unchecked class "
		                               + "if readonly unsafe const implicit ref ushort continue in return "
		                               + "using decimal int sbyte virtual default interface sealed volatile "
		                               + "delegate internal short void do is sizeof while double lock stackalloc "
		                               + "else long static enum namespace string ";

		/// <summary>
		/// The same padding applies here. These are keywords that checkType accepts even though
		/// checkName rejects them.
		/// </summary>
		private static string KEYTYPES = " object bool byte float uint char ulong ushort decimal int "
		                               + "sbyte short double long string void ";

	    /// <summary>
	    /// Needs a letter or underscore first, then letters, digits or underscores. char.IsLetter
	    /// accepts any Unicode letter, so "Größe" passes while "1a", "a-b" and "" fail.
	    /// </summary>
	    public static bool checkID(string id)
		{
			if (id==null || id.Length==0)
				return false;

			char[] chars = id.ToCharArray();
			char ch = chars[0];
			if (!char.IsLetter(ch) && ch!='_')
				return false;
			for (int i=1; i<chars.Length; i++)
			{
				ch = chars[i];
				if (!char.IsLetterOrDigit(ch) && ch!='_')
					return false;
			}

			return true;
		}

		public static bool checkType(string type)	{
			if (type==null || type.Length==0) {
                 return false;
            }
			// Example: "int" is found as " int " and accepted. "System.Int32" is no keyword and
			// goes on to checkFullName.
			if (KEYTYPES.IndexOf(" "+type+" ")>=0) {
                 return true;
            }

			return checkFullName(type);
		}

		public static bool checkFullName(string name) {
			if (name==null || name.Length==0) {
                return false;
            }
			if (name.IndexOf(".")<0) {
                 return checkName(name);
            }

			// Empty parts from "a..b" or a trailing dot fail checkName, so such names are
			// rejected.
			string[] parts = name.Split('.');
			for (int i=0; i<parts.Length; i++) {
              if (!checkName(parts[i])) {
                  return false;
              }
			}
			return true;
		}

		public static bool checkName(string name) {
			if (name==null || name.Length==0)         return false;
			
			if (!checkID(name)) {
				// Only "@" followed by a keyword is allowed. "@class" passes, while "@foo" fails
				// because checkID already rejected the "@".
				if (name.StartsWith("@") && KEYWORDS.IndexOf(" "+name.Substring(1)+" ")>=0) {
					return true;
				}
				return false;
			}			
			if (KEYWORDS.IndexOf(" "+name+" ") >= 0) {
				return false;
			}			
			return true;
		}

		/// <summary>
		/// Templates ending in 01 or 0n accept an empty value. The plain ones and those ending in
		/// 1n require a value, and an unrecognised template accepts anything.
		/// </summary>
		public static bool checkTemplateType(string name, string template) {
			if ("ClassName".Equals(template)) {
				if (name==null || name.Length==0) {
                    return false;
                }
				return checkFullName(name);
			}
			if ("{ClassName}01".Equals(template))
			{
				if (name==null || name.Length==0) {
                    return true;
                }
				return checkFullName(name);
			}
			if ("{ClassName}1n".Equals(template)) {
				if (name==null || name.Length==0) {
                    return false;
                }
				// Entries are not trimmed. "A, B" fails because " B" starts with a space, "A;B"
				// passes, and "A;A" fails checkUniq.
				string[] parts = name.Split(new Char[] {',',';'});
				for (int i=0; i<parts.Length; i++) {
                    if (!checkFullName(parts[i])) {
                        return false;
                    }
				}
				return checkUniq(parts);
			}
			if ("{ClassName}0n".Equals(template)) {
				if (name==null || name.Length==0) {
                    return true;
                }
				string[] parts = name.Split(new Char[] {',',';'});
				for (int i=0; i<parts.Length; i++) {
                    if (!checkFullName(parts[i])) {
                        return false;
                    }
				}
				return checkUniq(parts);
			}
			if ("Type".Equals(template)) {
				if (name==null || name.Length==0) {
                    return false;
                }
				return checkType(name);
			}
			if ("Name".Equals(template)) {
				if (name==null || name.Length==0) {
                    return false;
                }
				return checkName(name);
			}
			if ("{Name}01".Equals(template)) {
				if (name==null || name.Length==0) {
                    return true;
                }
				return checkName(name);
			}
			if ("{Name}0n".Equals(template)) {
				if (name==null || name.Length==0) {
                    return true;
                }
				string[] parts = name.Split(new Char[] {',',';'});
				for (int i=0; i<parts.Length; i++) {
                if (!checkName(parts[i])) {
                    return false;
                }
				}
				return checkUniq(parts);
			}
			if ("{Name}1n".Equals(template)) {
				if (name==null || name.Length==0) {
                    return false;
                }
				string[] parts = name.Split(new Char[] {',',';'});
				for (int i=0; i<parts.Length; i++) {
					if (!checkName(parts[i])){
						return false;
					}
				}
				return checkUniq(parts);
			}
			return true;
		}

		/// <summary>
		/// Compares every pair ordinally and case-sensitively, so "A" and "a" count as distinct.
		/// </summary>
		private static bool checkUniq(string[] parts) {
			for (int i=0; i<parts.Length; i++) {
				for (int k=i+1; k<parts.Length; k++) {
					if (parts[i].Equals(parts[k])) {
						return false;
					}
				}
			}
			return true;
		}
	}
}

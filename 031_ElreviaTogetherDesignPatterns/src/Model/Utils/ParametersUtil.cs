/*
 * Normalises comma-separated parameter lists written as "type name" pairs. Each entry is split at
 * its last space into type and name. correctPareametersList rebuilds the list with keyword types
 * and invents names where none is given. ParametersTypeList keeps only the types, and
 * ParametersList keeps only the names. correctTypeName maps framework names such as System.Int32
 * or Int32 to their C# keyword and keeps any array suffix.
 */
using System;
using System.Collections;

namespace Elrevia.Together.DesignPatterns.Model.Utils
{
	public class ParametersUtil
	{
		/// <summary>
		/// Built on the first call to correctTypeName and reused afterwards. Lookups are
		/// case-sensitive.
		/// </summary>
		private static Hashtable typehash;

		public static string correctPareametersList(string param) {
			if (param == null || param.Trim().Length==0) {
				return "";
			}
			string tmp = "";

			string[] pars = param.Split(',');
			for (int i=0; i<pars.Length; i++) {
				string pr = pars[i].Trim();
				int j = pr.LastIndexOf(" ");
				if (tmp.Length>0) {
					tmp = tmp + ", ";
				}
				string typ=pr;
				string par=null;
				if (j>0) {
					typ = pr.Substring(0, j);
					par = pr.Substring(j+1);
				} else {
					// An entry without a space is taken as a bare type. Example: "Int32, String s"
					// becomes "int parameter1, string s", numbered by the entry's position.
					par = "parameter" + (i+1);
				}
				tmp = tmp + correctTypeName(typ) + " " + par;
			}

			return tmp;
		}

		public static string  ParametersTypeList(string param) {
			if (param == null || param.Trim().Length==0) {
				return "";
			}
			string tmp = "";

			string[] pars = param.Split(',');
			for (int i=0; i<pars.Length; i++) {
				string pr = pars[i].Trim();
				int j = pr.LastIndexOf(" ");
				if (tmp.Length>0) {
					tmp = tmp + ", ";
				}
				string typ=pr;
				if (j>0) {
					typ = pr.Substring(0, j);
				}
				tmp = tmp + correctTypeName(typ);
			}

			return tmp;
		}

		public static string  ParametersList(string param) {
			if (param == null || param.Trim().Length==0) {
				return "";
			}
			string tmp = "";

			string[] pars = param.Split(',');
			for (int i=0; i<pars.Length; i++) {
				string pr = pars[i].Trim();
				int j = pr.LastIndexOf(" ");
				// Entries without a space contribute nothing, so "int a, b, long c" yields "a, c".
				if (j>0) {
					if (tmp.Length>0) {
						tmp = tmp + ", ";
					}
					tmp = tmp + pr.Substring(j+1);
				}
			}

			return tmp;
		}

		public static string correctTypeName(string type) {
			if (typehash == null) {
				typehash = new Hashtable();
				typehash.Add("System.Object", "object");
                typehash.Add("System.String", "string");
				typehash.Add("System.Void", "void");
                typehash.Add("System.Boolean", "bool");
                typehash.Add("System.Byte", "byte");
				typehash.Add("System.SByte", "sbyte");
                typehash.Add("System.Char", "char");
                typehash.Add("System.Decimal", "decimal");
                typehash.Add("System.Double", "double");
                typehash.Add("System.Single", "float");
                typehash.Add("System.Int16", "short");
                typehash.Add("System.Int32", "int");
                typehash.Add("System.Int64", "long");
                typehash.Add("System.UInt16", "ushort");
                typehash.Add("System.UInt32", "uint");
                typehash.Add("System.UInt64", "ulong");
				typehash.Add("Object", "object");
                typehash.Add("String", "string");
				typehash.Add("Void", "void");
                typehash.Add("Boolean", "bool");
                typehash.Add("Byte", "byte");
				typehash.Add("SByte", "sbyte");
                typehash.Add("Char", "char");
                typehash.Add("Decimal", "decimal");
                typehash.Add("Double", "double");
                typehash.Add("Single", "float");
                typehash.Add("Int16", "short");
                typehash.Add("Int32", "int");
                typehash.Add("Int64", "long");
                typehash.Add("UInt16", "ushort");
                typehash.Add("UInt32", "uint");
                typehash.Add("UInt64", "ulong");
			}

			string tmptype=type;
			string array="";
			// Array brackets are split off before the lookup and re-attached afterwards, so
			// "System.String[]" becomes "string[]".
			if (type.IndexOf("[")>0) {
				tmptype = type.Substring(0,type.IndexOf("["));
				array = type.Substring(type.IndexOf("["));
			}
			if (typehash.Contains(tmptype)) {
				tmptype = (string)typehash[tmptype];
				return tmptype+array;
			}
        	// Types not in the table come back exactly as given, including generic or nested
        	// names.
        	return type;
		}
	}
}

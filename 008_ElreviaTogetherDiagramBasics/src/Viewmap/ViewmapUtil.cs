using System;

using Elrevia.Together.OpenAPI3.Core.Element;
using Elrevia.Together.OpenAPI3.Core;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Element;
using Elrevia.Together.OpenAPI3.Model;

namespace Elrevia.Together.DiagramBasics.Viewmap
{
	/// <summary>
	/// Some Util methods for the diagram
	/// </summary>
	public class ViewmapUtil
	{
		/// <summary>
		/// returns the diagram element Alias or name
		/// </summary>
		/// <param name="diagel">the diagram element</param>
		/// <returns>the diagram element Alias or name</returns>
		public static String getName(IDiagramElement diagel) {
			// Alias wins when present; the name is read only when the element has no Alias at all,
			// so an empty Alias is still returned as is.
			String alias = diagel.getProperty("Alias");
			if (alias == null) {
				alias = diagel.getProperty("$name");
			}
			return alias;
		}

		/// <summary>
		/// returns the sign to a visibility 
		/// </summary>
		/// <param name="visibility">the visibility value as string</param>
		/// <returns>the sign to a visibility</returns>
		public static String getVisibilitySign(String visibility) {
			String vis = "";
			// A null visibility matches no case and yields the empty sign; switching on a null
			// string does not throw.
			switch (visibility) {
				case "0" :
					vis = "+";
					break;
				// Values "1" and "3" have no sign and map to the empty string, as does any value
				// not listed here.
				case "1" :
					vis = "";
					break;
				case "2" :
					vis = "#";
					break;
				case "3" :
					vis = "";
					break;
				case "4" :
					vis = "-";
					break;
			}
			return vis;
		}

		/// <summary>
		/// returns the value of a visibility based on the char represantion
		/// </summary>
		/// <param name="vis">the visibility char</param>
		/// <returns>the value (string) of a visibility</returns>
		public static String getVisibilityValue(char vis) {
			// This is the inverse of getVisibilitySign only for "+", "#" and "-"; any other char,
			// including a blank, gives null, so "1" and "3" can never be recovered from a sign.
			String value = null;
			switch (vis) {
				case '+' :
					value = "0";
					break;
				case '#' :
					value = "2";
					break;
				case '-' :
					value = "4";
					break;
			}
			return value;
		}

		/// <summary>
		/// tries to get the property value as a boolean
		/// </summary>
		/// <param name="propValue">the property value</param>
		/// <returns>the property value as bool</returns>
		public static bool getPropertyAsBool(object propValue) {
			// A missing value counts as true. A non-null value that Convert cannot read as a
			// boolean throws instead of falling back.
			bool result=true;
			if (propValue!=null){
				result=System.Convert.ToBoolean(propValue);
			}
			return result;
		}
		
		/// <summary>
		/// Only the exact strings "1" and "true" give true; "True", " 1" and null all give false.
		/// </summary>
		public static bool convertFromString(string strValue){
			if (strValue!=null){
				if (strValue.Equals("1")||/*for interoperatibility reasons*/strValue.Equals("true")){
					return true;
				}
			}
			return false;
		}

	}
}

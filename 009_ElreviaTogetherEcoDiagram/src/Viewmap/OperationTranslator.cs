/*
 * Converts an operation between its model properties (name or alias, Params, ReturnTypeName,
 * Visibility) and the one-line text shown and edited on the diagram. getDisplayString supplies
 * both the row label and the editor text. parseDisplayString writes edited text back through the
 * reference's entity.
 */
using System;
using System.Text;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Viewmap;

namespace Elrevia.Together.EcoDiagram.Viewmap
{
	public class OperationTranslator {
	
		public OperationTranslator() {
		}

		/// <summary>
		/// Example: $name "save", Params "x:int", ReturnTypeName "bool" and visibility sign S give
		/// S + "save(x:int):bool" with params in UML form, and S + "save():bool" without params. In
		/// UML form, a return type of "void" or "" adds no colon.
		/// </summary>
		internal static String getDisplayString(Reference reference, bool includeparams, bool umlformat) {
			StringBuilder displaystring = new StringBuilder();

			// name
			String name;
			name = reference.getPropertyValue("Alias");
            if (name == null || name.Length == 0) {
                name = reference.getPropertyValue("$name");
            }
			displaystring.Append(name);
			displaystring.Append("(");

			//params
			if (includeparams == true) {
				String parameters = reference.getPropertyValue("Params");
				displaystring.Append(parameters);
			}
			displaystring.Append(")");

			// return type
			String type = reference.getPropertyValue("ReturnTypeName");
			if (umlformat == true) {
				if(type != "" && type != "void") {
					displaystring.Append(":");
					displaystring.Append(type);
				}
			} else {
				displaystring.Insert(0, " ");
				displaystring.Insert(0, type);
			}

			// visibility
			String visibility = ViewmapUtil.getVisibilitySign(reference.getPropertyValue("Visibility"));
			displaystring.Insert(0, visibility);

			return displaystring.ToString();
		}

		internal static void parseDisplayString(String display, Reference reference, IDiagramOptions options) {
			if ( display.Length == 0 ) {
				return;
			}
			String[] tokensarray;
			
			String parameters = "";
			String operationname = "";
			String returntype = "";
			string visibility = null ;
		
			// "save(x:int):bool" splits into "save", "x:int" and ":bool", and the first colon of
			// the last part is removed below. Without parentheses, "save:bool" gives name "save"
			// and return type "bool". All three properties are written on every parse, so parts
			// missing from the text become empty strings.
			if ( display.IndexOf('(') != -1) {

				tokensarray = display.Split(new char[] {'(', ')'});
				operationname = tokensarray[0];
				parameters = tokensarray[1];
				if (tokensarray.Length > 2) {
					returntype = tokensarray[2];
				}

			} else {

				tokensarray = display.Split(new char[] {':'});
				operationname = tokensarray[0];
				if (tokensarray.Length > 1) {
					returntype = tokensarray[1];
				}

			}

			if (returntype.IndexOf(':') != -1) {
				returntype = returntype.Remove(returntype.IndexOf(':'), 1);
			}

			if ( operationname.Length > 0 ) {
				visibility = ViewmapUtil.getVisibilityValue(operationname[0]);
			}

			if ( visibility != null ) {
				reference.getEntity().setPropertyValue("Visibility", visibility);
				operationname = operationname.Substring(1).Trim();
			}
			reference.getEntity().setPropertyValue("$name", operationname);
			reference.getEntity().setPropertyValue("Params", parameters);
			reference.getEntity().setPropertyValue("ReturnTypeName", returntype);
		}

	}
}

/*
 * Converts an attribute between its model properties and the single line shown and edited on the
 * diagram. getDisplayString builds that line from Alias or $name, type, initial value, visibility
 * and a derived flag. parseDisplayString takes edited text apart and writes the pieces back
 * through the reference's entity. The derived flag is a transient property stored under a "[TV]"
 * prefix, and both directions use it.
 */
using System;
using System.Text;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Viewmap;

namespace Elrevia.Together.EcoDiagram.Viewmap
{

	
	public class AttributeTranslator
	{
		public AttributeTranslator()
		{}

		/// <summary>
		/// Example: Alias empty, $name "count", TypeName "int", InitialValue "0", visibility sign S
		/// and derived "true" give "/" + S + "count: int=0" in UML form. In non-UML form the type
		/// goes first, as "int count=0". The initial value is added only when the type is included.
		/// </summary>
		public static String getDisplayString(Reference reference, bool includetype, bool includeinitvalue, bool umlformat) {
			StringBuilder displaystring = new StringBuilder();
			String name;
			name = reference.getPropertyValue("Alias");
            if (name == null || name.Length == 0) {
                name = reference.getPropertyValue("$name");
            }
			displaystring.Append(name);
			
			if(includetype) {
				String type = reference.getPropertyValue("TypeName");
				if (umlformat) {
					displaystring.Append(": ");
					displaystring.Append(type);
				} else {
					displaystring.Insert(0, " ");
					displaystring.Insert(0, type);
				}
				if(includeinitvalue){
					String initvalue = reference.getPropertyValue("InitialValue");
					if (initvalue != null && initvalue.Length > 0) {
						displaystring.Append("=");
						displaystring.Append(initvalue);
					}
				}
			}
			
			String visibility = ViewmapUtil.getVisibilitySign(reference.getPropertyValue("Visibility"));
			displaystring.Insert(0, visibility);
			
			if (getTransientValue(reference, "derived") == "true") {
				displaystring.Insert(0, "/");
			}

			return displaystring.ToString();
		}
	
		public static void parseDisplayString(String display, Reference reference, IDiagramOptions options) {
			String[] tokensarray;
			bool hasinitvalue = !(display.IndexOf('=') == -1);
			// A colon selects the UML form (name:type=value). Without a colon, only the text
			// before the first space, colon, semicolon or equals sign is used; after a leading
			// slash and visibility sign are removed, it becomes the name.
			if ( display.IndexOf(':') != -1 ) {
				tokensarray = display.Split(new char[] {' ', ':', ';', '='});
				parseAndSetDisplayStringUsingUMLSyntax(display.Trim(), reference);
			} else {
				tokensarray = display.Split(new char[] {' ', ':', ';', '='});

				parseAndSetDisplayString(tokensarray, reference, hasinitvalue);
			}

		}

		private static void parseAndSetDisplayStringUsingUMLSyntax(String display, Reference reference) {
			display = parseDerivedAndVisibility(display, reference);

			// Splitting with a limit of 2 keeps any later equals signs inside the value. With no
			// equals sign, the stored InitialValue is left as it was. Example: "/x:int=5" gives
			// InitialValue "5", TypeName "int" and $name "x", assuming 'x' maps to no visibility.
			String[] tokens = display.Split(new char[]{'='}, 2);
			if(display.IndexOf('=') != -1) {
				reference.getEntity().setPropertyValue("InitialValue", tokens[1]);
				display = tokens[0];
			}

			tokens = display.Split(new char[]{':'}, 2);
			if(tokens.Length == 2) {
				reference.getEntity().setPropertyValue("TypeName", tokens[1]);
				display = tokens[0];
			}

			reference.getEntity().setPropertyValue("$name", display);
		}

		private static void parseAndSetDisplayString(String[] tokens, Reference reference, bool hasinitvalue) {
			reference.setPropertyValue("$name", parseDerivedAndVisibility(tokens[0], reference));
		}

		/// <summary>
		/// Takes the derived slash and then the visibility sign off the front of the text, sets
		/// them, and returns the rest.
		/// </summary>
		private static String parseDerivedAndVisibility(String display, Reference reference) {
			if (display.Length > 0 && display[0] == '/') {
				display = display.Substring(1);
				setTransientValue(reference, "derived", "true");
			} else {
				// The flag is written on every parse, so text without a leading slash clears an
				// earlier derived mark.
				setTransientValue(reference, "derived", "false");
			}
			if (display.Length > 0) {
				String visibility = ViewmapUtil.getVisibilityValue(display[0]);
				if (visibility != null) {
					reference.getEntity().setPropertyValue("Visibility", visibility);
					display = display.Substring(1);
				}
			}
			return display;
		}

		private static String getTransientValue(Reference reference, String name) {
			return reference.getPropertyValue("[TV]" + name);
		}

		private static void setTransientValue(Reference reference, String name, String value) {
			reference.getEntity().setPropertyValue("[TV]" + name, value);
		}
	}
}

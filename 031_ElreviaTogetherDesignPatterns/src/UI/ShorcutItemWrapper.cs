/*
 * Lets a property grid show and edit a pattern shortcut item. Name passes straight through to the
 * item. The boolean Visible flag appears as one of two localized strings, which
 * VisibleNameConverter offers as a drop-down. Validity is read-only localized text. GetPrefix
 * returns the key prefix that the GlobalizedObject base asks for.
 */
using System;
using System.ComponentModel;
using Elrevia.Together.DesignPatterns.Core.Globalization;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

namespace Elrevia.Together.DesignPatterns.UI {

	/// <summary>
	/// Exposes a pattern shortcut item to a property grid.
	/// </summary>
	internal class ShorcutItemWrapper : GlobalizedObject {
		/// <summary>
		/// Every property reads from or writes to this item, so grid edits change the shortcut
		/// itself.
		/// </summary>
		private IPatternShortcutItem theItem;

		public ShorcutItemWrapper(IPatternShortcutItem item) {
			theItem = item;
		}

		public override string GetPrefix() {
			return "$pattern_shortcut_item_";
		}

		[CategoryAttribute("General")]
		public string Name {
			get {
				return theItem.Name;
			}
			set {
				theItem.Name = value;
			}
		}

		[CategoryAttribute("General")]
		[TypeConverter(typeof(VisibleNameConverter))]
		public String Visible {
			get {
				if (theItem.Visible) {
					return VisibleNameConverter.VISIBLE;
				}
				else {
					return VisibleNameConverter.HIDE;
				}
			}
			set {
				// Only an exact match with the VISIBLE text sets the flag; HIDE, null or any other
				// text sets Visible to false.
				theItem.Visible = (VisibleNameConverter.VISIBLE).Equals(value);
			}
		}
		[CategoryAttribute("General")]
		public String IsValid {
			get {
				if (theItem.IsValid) {
					// The item's flag picks one of two resource keys, and the property has no
					// setter, so the grid shows it read-only.
					return DPResources.get("$pattern_shortcut_isValid_1");
				} 
				else {
					return DPResources.get("$pattern_shortcut_isValid_0");
				}
			}
		}
	}

	/// <summary>
	/// Converts the visibility property: true or false using globalized message resources
	/// </summary>
	public class VisibleNameConverter : StringConverter {
		/// <summary>
		/// These static fields are resolved once, when the type is first used, so a later change of
		/// resources does not affect them.
		/// </summary>
		public static String VISIBLE = DPResources.get("$pattern_shortcut_visible_1");
		public static String HIDE = DPResources.get("$pattern_shortcut_visible_0");

		public VisibleNameConverter() : base() {
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
			return true;
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
			// These are the only choices the grid's drop-down offers, and they match the strings
			// the Visible getter returns.
			String[] result = { VISIBLE, HIDE };
			return new TypeConverter.StandardValuesCollection(result);
		}
	}
}

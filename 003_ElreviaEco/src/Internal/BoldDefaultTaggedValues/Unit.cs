/*
 * Names the tagged values the framework reads and the values they may take, and keeps a table of
 * defaults per element kind. The static constructor fills that table once, keyed by exact element
 * type, before DefaultValue can read it. Tag lookup ignores case, so "tablename" finds the
 * TableName default. TVIsTrue and TVIsFalse compare a value with True and False ignoring case.
 * OptimisticLockingMode maps a tag value to an enum member.
 */
using System;
using System.Collections.Generic;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldTaggedValueSupport;
using UMLTaggedValues = Elrevia.Eco.Internal.BoldUMLTaggedValues.Unit;

namespace Elrevia.Eco.Internal.BoldDefaultTaggedValues
{
	/// <summary>
	/// The tags that the framework reads from a model, their values, and the registry of the value each kind of
	/// element has for a tag it was not given.
	/// </summary>
	public class Unit
	{
		public const string TAG_EXPRESSIONNAME = "ExpressionName";
		public const string TAG_TABLENAME = "TableName";
		public const string TAG_COLUMNNAME = "ColumnName";
		public const string TAG_PMAPPERNAME = "PMapperName";
		public const string TAG_TABLEMAPPING = "TableMapping";
		public const string TAG_STORAGE = "Storage";
		public const string TAG_EMBED = "Embed";
		public const string TAG_ALLOWNULL = "AllowNull";
		public const string TAG_VERSIONED = "Versioned";
		public const string TAG_OPTIMISTICLOCKING = "OptimisticLocking";
		public const string TAG_REGIONDEFINITIONS = "RegionDefinitions";
		public const string TAG_DERIVATIONOCL = "DerivationOCL";
		public const string TAG_DEFAULTSTRINGREPRESENTATION = "DefaultStringRepresentation";
		public const string TAG_GENERATEMULTIPLICITYCONSTRAINTS = "GenerateMultiplicityConstraints";
		/// <summary>
		/// Taken from the UML tagged values unit, so both units use one name for these two tags.
		/// </summary>
		public static readonly string TAG_DERIVED = UMLTaggedValues.TAG_DERIVED;
		public static readonly string TAG_PERSISTENCE = UMLTaggedValues.TAG_PERSISTENCE;

		public const string TV_TRUE = "True";
		public const string TV_FALSE = "False";
		public const string TV_TABLEMAPPING_OWN = "Own";
		public const string TV_TABLEMAPPING_PARENT = "Parent";
		public const string TV_TABLEMAPPING_CHILDREN = "Children";
		public const string TV_STORAGE_INTERNAL = "Internal";
		public const string TV_STORAGE_EXTERNAL = "External";

		/// <summary>
		/// The outer key is the element's exact runtime type, because DefaultValue looks up
		/// Element.GetType(). A subclass of TMoldClass therefore finds no entry of its own and gets
		/// "".
		/// </summary>
		static readonly Dictionary<Type, Dictionary<string, string>> defaults = new Dictionary<Type, Dictionary<string, string>>();

		static void Default(Type ElementType, string Tag, string Value)
		{
			// The inner dictionary ignores case in tag names. A repeated Default call for the same
			// type and tag replaces the earlier value.
			if (!defaults.TryGetValue(ElementType, out Dictionary<string, string> values))
				defaults[ElementType] = values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			values[Tag] = Value;
		}

		static Unit()
		{
			// The expression, table and column name defaults all use NAMETAG from the name
			// expander unit.
			string name = Elrevia.Eco.Internal.BoldNameExpander.Unit.NAMETAG;
			string persistent = UMLTaggedValues.TV_PERSISTENCE_PERSISTENT;
			// Every listed kind gets the same ExpressionName default. TMoldMethod and
			// TMoldQualifier get only this one; the other kinds get more below.
			foreach (Type type in new[] { typeof(TMoldModel), typeof(TMoldClass), typeof(TMoldAttribute), typeof(TMoldRole), typeof(TMoldAssociation), typeof(TMoldMethod), typeof(TMoldQualifier) })
				Default(type, TAG_EXPRESSIONNAME, name);
			Default(typeof(TMoldModel), TAG_PMAPPERNAME, Elrevia.Eco.Internal.BoldDefs.Unit.DEFAULTNAME);
			Default(typeof(TMoldClass), TAG_TABLENAME, name);
			Default(typeof(TMoldClass), TAG_PMAPPERNAME, Elrevia.Eco.Internal.BoldDefs.Unit.DEFAULTNAME);
			Default(typeof(TMoldClass), TAG_TABLEMAPPING, TV_TABLEMAPPING_OWN);
			Default(typeof(TMoldClass), TAG_PERSISTENCE, persistent);
			Default(typeof(TMoldClass), TAG_STORAGE, TV_STORAGE_INTERNAL);
			Default(typeof(TMoldClass), TAG_VERSIONED, TV_FALSE);
			Default(typeof(TMoldAttribute), TAG_COLUMNNAME, name);
			Default(typeof(TMoldAttribute), TAG_PMAPPERNAME, Elrevia.Eco.Internal.BoldDefs.Unit.DEFAULTNAME);
			Default(typeof(TMoldAttribute), TAG_PERSISTENCE, persistent);
			Default(typeof(TMoldAttribute), TAG_STORAGE, TV_STORAGE_INTERNAL);
			// With these, TVIsTrue(DefaultValue(a, TAG_ALLOWNULL)) is true for any element a whose
			// type is exactly TMoldAttribute.
			Default(typeof(TMoldAttribute), TAG_ALLOWNULL, TV_TRUE);
			Default(typeof(TMoldAttribute), TAG_DERIVED, TV_FALSE);
			Default(typeof(TMoldRole), TAG_COLUMNNAME, name);
			Default(typeof(TMoldAssociation), TAG_PERSISTENCE, persistent);
			Default(typeof(TMoldAssociation), TAG_STORAGE, TV_STORAGE_INTERNAL);
			Default(typeof(TMoldAssociation), TAG_DERIVED, TV_FALSE);
		}

		/// <summary>The value an element has for a tag it was not given; "" when its kind has none.</summary>
		public static string DefaultValue(TMoldElement Element, string Tag) =>
			defaults.TryGetValue(Element.GetType(), out Dictionary<string, string> values) && values.TryGetValue(Tag, out string value) ? value : "";

		/// <summary>
		/// Equal ignoring case: "TRUE" and "true" pass. Null and any other text give false, so a
		/// value that is neither fails both TVIsTrue and TVIsFalse.
		/// </summary>
		public static bool TVIsTrue(string Value) => string.Equals(Value, TV_TRUE, StringComparison.OrdinalIgnoreCase);
		public static bool TVIsFalse(string Value) => string.Equals(Value, TV_FALSE, StringComparison.OrdinalIgnoreCase);

		/// <summary>"TimeStamp", "AllMembers", "ModifiedMembers", "Off"; anything else is the default.</summary>
		public static TBoldOptimisticLockingMode OptimisticLockingMode(string Value) =>
			Enum.TryParse("bolm" + Value, true, out TBoldOptimisticLockingMode mode) ? mode : TBoldOptimisticLockingMode.bolmDefault;
	}
}

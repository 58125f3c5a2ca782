/*
 * Installs the built-in OCL operations into an evaluator's symbol dictionary, one new instance of
 * each per installation, each built with that dictionary's help object. RegisterFactory adds a
 * single factory instance to the symbol factory manager. It checks and sets a static flag under a
 * lock, so a second or concurrent call returns without registering again.
 */
using Elrevia.Eco.Internal.BoldOclClasses;

namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
	/// <summary>
	/// The factory of the built-in operations, registered with the symbol factory manager by the start-up (and when
	/// this unit starts): it puts one of each operation into every evaluator's symbol table.
	/// </summary>
	public class TBoldOclSymbolFactory : TBoldAbstractOclSymbolFactory
	{
		/// <summary>
		/// Only read and written inside the lock in RegisterFactory. Once set, it stays set for the
		/// life of the process.
		/// </summary>
		static bool registered;

		public class zy : Elrevia.Delphi.System.ClassReference
		{
			public static readonly zy ccf = new zy();
			public zy() { FInstanceTypeHandle = typeof(TBoldOclSymbolFactory).TypeHandle; }
		}

		/// <summary>Registers the factory with the symbol factory manager, once (the start-up and this unit's start may call it on two threads).</summary>
		public static void RegisterFactory(zy Self)
		{
			// The check and the assignment both happen inside the lock, so two callers racing here
			// register exactly one factory.
			lock (typeof(TBoldOclSymbolFactory))
			{
				if (registered)
					return;
				TBoldOclSymbolFactoryManager.Instance().RegisterSymbolFactory(new TBoldOclSymbolFactory());
				// The flag is set only after RegisterSymbolFactory returns, so a call that throws
				// leaves it false and a later call tries again.
				registered = true;
			}
		}

		public override void InstallSymbols(TBoldSymbolDictionary SymTab)
		{
			// The help object belongs to the dictionary, so the types each operation's Init refers
			// to, such as IntegerType and StringType, are the ones this dictionary uses.
			TBoldOclSymbolHelp Help = SymTab.help;
			// A fresh array of new instances is built on each call, so no symbol object is shared
			// between two dictionaries.
			TBoldOclSymbol[] symbols =
			{
				new TBOS_Abs(Help),
				new TBOS_Add(Help),
				new TBOS_AllInstances(Help),
				new TBOS_AllInstancesAtTime(Help),
				new TBOS_AllLoadedObjects(Help),
				new TBOS_AllSubClasses(Help),
				new TBOS_AllSuperTypes(Help),
				new TBOS_Append(Help),
				new TBOS_AsBag(Help),
				new TBOS_AsSequence(Help),
				new TBOS_AsSet(Help),
				new TBOS_AssociationEnds(Help),
				new TBOS_AtTime(Help),
				new TBOS_Attributes(Help),
				new TBOS_Average(Help),
				new TBOS_Count(Help),
				new TBOS_Div(Help),
				new TBOS_Divide(Help),
				new TBOS_EmptyList(Help),
				new TBOS_Equal(Help),
				new TBOS_Existing(Help),
				new TBOS_Exists(Help),
				new TBOS_FilterOnType(Help),
				new TBOS_Floor(Help),
				new TBOS_ForAll(Help),
				new TBOS_FormatDateTime(Help),
				new TBOS_FormatNumeric(Help),
				new TBOS_Greater(Help),
				new TBOS_GreaterEQ(Help),
				new TBOS_InDateRange(Help),
				new TBOS_InTimeRange(Help),
				new TBOS_IncludesAll(Help),
				new TBOS_Including(Help),
				new TBOS_Intersection(Help),
				new TBOS_Length(Help),
				new TBOS_Less(Help),
				new TBOS_LessEQ(Help),
				new TBOS_Max(Help),
				new TBOS_Maxvalue(Help),
				new TBOS_Min(Help),
				new TBOS_MinValue(Help),
				new TBOS_Mod(Help),
				new TBOS_Multiply(Help),
				new TBOS_NotEmpty(Help),
				new TBOS_NotEqual(Help),
				new TBOS_ObjectTimeStamp(Help),
				new TBOS_OclAsType(Help),
				new TBOS_OclIsTypeOf(Help),
				new TBOS_Pad(Help),
				new TBOS_PostPad(Help),
				new TBOS_Prepend(Help),
				new TBOS_RegExpMatch(Help),
				new TBOS_Round(Help),
				new TBOS_SQLLike(Help),
				new TBOS_SQLLikeCaseInsensitive(Help),
				new TBOS_Select(Help),
				new TBOS_Size(Help),
				new TBOS_StrToDate(Help),
				new TBOS_StrToDateTime(Help),
				new TBOS_StrToTime(Help),
				new TBOS_SubSequence(Help),
				new TBOS_SubString(Help),
				new TBOS_Subtract(Help),
				new TBOS_Sum(Help),
				new TBOS_SumTime(Help),
				new TBOS_SuperTypes(Help),
				new TBOS_SymmetricDifference(Help),
				new TBOS_TaggedValue(Help),
				new TBOS_TimeStampToTime(Help),
				new TBOS_TimeToTimeStamp(Help),
				new TBOS_ToUpper(Help),
				new TBOS_TypeName(Help),
				new TBOS_UnaryMinus(Help),
				new TBOS_and(Help),
				new TBOS_asString(Help),
				new TBOS_at(Help),
				new TBOS_collect(Help),
				new TBOS_concat(Help),
				new TBOS_difference(Help),
				new TBOS_excluding(Help),
				new TBOS_first(Help),
				new TBOS_if(Help),
				new TBOS_implies(Help),
				new TBOS_includes(Help),
				new TBOS_isEmpty(Help),
				new TBOS_isNull(Help),
				new TBOS_last(Help),
				new TBOS_not(Help),
				new TBOS_oclIsKindOf(Help),
				new TBOS_oclType(Help),
				new TBOS_or(Help),
				new TBOS_orderDescending(Help),
				new TBOS_orderby(Help),
				new TBOS_reject(Help),
				new TBOS_safeCast(Help),
				new TBOS_strToInt(Help),
				new TBOS_toLower(Help),
				new TBOS_union(Help),
				new TBOS_xor(Help),
			};
			// Symbols are added in array order.
			foreach (TBoldOclSymbol symbol in symbols)
				SymTab.Add(symbol);
		}
	}
}

/*
 * Constructors, signatures and evaluation bodies for the built-in OCL operations: arithmetic,
 * comparison and equality, strings, and collections. Each Init gives the operation's name and
 * argument types, where null takes any type, plus a deduce method; a fixed result type is passed
 * when that method is tbodNo. The numeric operations look at the result node's deduced type, not
 * the argument values, to choose between an integer and a numeric result. The collection
 * operations build a new list that the result node owns, using the SymbolLists helpers. The
 * iterators (select, reject, collect, ordering) instead add one entry per call to a list the
 * evaluator has already placed in the result node.
 */
using System;
using Elrevia.Eco.Internal.BoldOclClasses;
using Elrevia.Eco.ObjectRepresentation;

// The built-in operations whose class references BoldOclSymbolImplementations.ClassReferences.cs, BoldOcl_Set.cs and
// BoldOcl_Sequence.cs hold but whose signatures and evaluation no file holds: arithmetic, comparison, strings,
// collections and their iterators. Each is written from what the semantics and the evaluator hand it.
namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
	/// <summary>
	/// Shared list helpers for the collection operations. Membership is tested by a linear scan, so
	/// union, intersection and the differences cost about the product of their two list lengths.
	/// </summary>
	internal static class SymbolLists
	{
		/// <summary>A new list of the result's type, owned by the result node; one that allows repeats unless it is a set.</summary>
		internal static IElementCollection NewResultList(TBoldOclSymbolHelp Help, TBoldOclNode Result, bool Set = false)
		{
			// The list is created from the type deduced for the result node, so its element type
			// follows whatever the deduce method settled on.
			IElementCollection list = Help.CreateNewElement(Result.OCLType, null, false) as IElementCollection;
			// A set result keeps the created list's own duplicate mode. Any other result is
			// switched to allow repeats, so the union of Bag{1,1} and Bag{1} keeps all three
			// elements.
			if (!Set)
				Elrevia.Eco.Internal.BoldOclTricks.Unit.SetAllowDuplicates(list);
			// The node takes ownership of the list as its value. TBOS_at, by contrast, only sets a
			// reference to an element that some other list holds.
			Result.SetOwnedElement(list);
			return list;
		}

		/// <summary>
		/// Null matches only null. Non-null elements are matched with IsEqual alone, so there is no
		/// type conversion here, unlike TBOS_Equal.AreEqual, which excluding uses.
		/// </summary>
		internal static bool Contains(IElementCollection List, IElement Element)
		{
			for (int i = 0; i < List.Count; i++)
				if (List[i] == null ? Element == null : List[i].IsEqual(Element)) return true;
			return false;
		}

		/// <summary>Whether the list holds each element once (a set, the objects of an end), not repeats (a bag, a sequence).</summary>
		internal static bool IsSet(IElementCollection List) =>
			List != null && ((Elrevia.Eco.Internal.BoldSystem.TBoldList)(List as Elrevia.Eco.Internal.BoldElements.IInternalElementAccess).GetInternalElement()).DuplicateMode != Elrevia.Eco.Internal.BoldSystem.TBoldListDupMode.bldmAllow;

		/// <summary>
		/// A null source adds nothing. Elements are added in source order, and the target's own
		/// duplicate mode decides what it keeps.
		/// </summary>
		internal static void AddAll(IElementCollection Target, IElementCollection Source)
		{
			if (Source != null)
				for (int i = 0; i < Source.Count; i++) Target.Add(Source[i]);
		}

		/// <summary>A new result list: the source's elements, then the element (append, including), unless a set holds it.</summary>
		internal static void NewListAppending(TBoldOclSymbolHelp Help, TBoldOclNode Result, IElementCollection Source, IElement Element, bool Set = false)
		{
			// The result is created before anything is copied into it, so a null source still
			// gives an empty list owned by the result node.
			IElementCollection result = NewResultList(Help, Result, Set);
			AddAll(result, Source);
			// A null element is never appended. For a set, an element already present is skipped,
			// so Set{a,b}->including(a) stays {a,b}, while Sequence{a}->append(a) gives {a,a}.
			if (Element != null && !(Set && Contains(result, Element))) result.Add(Element);
		}

		/// <summary>Whether the result of a numeric operation is an integer.</summary>
		internal static bool IsInteger(TBoldOclSymbolHelp Help, TBoldOclNode Result) =>
			Result.OCLType.HasUMLType() && Result.OCLType.ConformsTo(Help.IntegerType);
	}

	internal partial class TBOS_Add
	{
		public TBOS_Add(TBoldOclSymbolHelp Help) : base(Help) { }
		/// <summary>
		/// Both arguments take any type, and tbodLCC deduces the result type from the two of them.
		/// That deduced type later picks the branch in Evaluate.
		/// </summary>
		protected internal override void Init() => InternalInit("+", new TOclType[] { null, null }, TBoldOclDeduceMethod.tbodLCC, null, false, 0, true);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// The string test comes first, so two strings concatenate: 'ab' + 'c' gives 'abc'.
			// Next comes an integer result: 7 + 2 reads both values as integers and gives 9.
			// Anything else, such as 7 + 2.5, is added as numeric values.
			if (Params.Result.OCLType.ConformsTo(Help.StringType))
				Help.MakeNewString(Params.Result, XString(Params.Nodes[0].Element) + XString(Params.Nodes[1].Element));
			else if (SymbolLists.IsInteger(Help, Params.Result))
				Help.MakeNewInteger(Params.Result, XInteger(Params.Nodes[0].Element) + XInteger(Params.Nodes[1].Element));
			else
				Help.MakeNewNumeric(Params.Result, XNumeric(Params.Nodes[0].Element) + XNumeric(Params.Nodes[1].Element));
		}
	}

	internal partial class TBOS_Subtract
	{
		public TBOS_Subtract(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("-", new TOclType[] { null, null }, TBoldOclDeduceMethod.tbodLCC, null, false, 0, true);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// Subtraction has no string branch. An integer result subtracts integers; any other
			// result subtracts numeric values.
			if (SymbolLists.IsInteger(Help, Params.Result))
				Help.MakeNewInteger(Params.Result, XInteger(Params.Nodes[0].Element) - XInteger(Params.Nodes[1].Element));
			else
				Help.MakeNewNumeric(Params.Result, XNumeric(Params.Nodes[0].Element) - XNumeric(Params.Nodes[1].Element));
		}
	}

	internal partial class TBOS_UnaryMinus
	{
		public TBOS_UnaryMinus(TBoldOclSymbolHelp Help) : base(Help) { }
		/// <summary>
		/// tbodCopyArg1 gives the result the argument's type, so -3 stays an integer and -2.5 stays
		/// numeric.
		/// </summary>
		protected internal override void Init() => InternalInit("unary-", new TOclType[] { Help.RealType }, TBoldOclDeduceMethod.tbodCopyArg1, null, false, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			if (SymbolLists.IsInteger(Help, Params.Result))
				Help.MakeNewInteger(Params.Result, -XInteger(Params.Nodes[0].Element));
			else
				Help.MakeNewNumeric(Params.Result, -XNumeric(Params.Nodes[0].Element));
		}
	}

	internal partial class TBOS_Multiply
	{
		public TBOS_Multiply(TBoldOclSymbolHelp Help) : base(Help) { }
		/// <summary>
		/// Although the declared argument types are Real, tbodLCC can still deduce an integer
		/// result, so 3 * 4 is built as the integer 12.
		/// </summary>
		protected internal override void Init() => InternalInit("*", new TOclType[] { Help.RealType, Help.RealType }, TBoldOclDeduceMethod.tbodLCC, null, false, 0, true);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			if (SymbolLists.IsInteger(Help, Params.Result))
				Help.MakeNewInteger(Params.Result, XInteger(Params.Nodes[0].Element) * XInteger(Params.Nodes[1].Element));
			else
				Help.MakeNewNumeric(Params.Result, XNumeric(Params.Nodes[0].Element) * XNumeric(Params.Nodes[1].Element));
		}
	}

	internal partial class TBOS_Divide
	{
		public TBOS_Divide(TBoldOclSymbolHelp Help) : base(Help) { }
		/// <summary>
		/// The result type is fixed to Real with tbodNo, so even two integers divide as numeric
		/// values: 7 / 2 gives 3.5. Integer division is div.
		/// </summary>
		protected internal override void Init() => InternalInit("/", new TOclType[] { Help.RealType, Help.RealType }, TBoldOclDeduceMethod.tbodNo, Help.RealType, false, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params) =>
			Help.MakeNewNumeric(Params.Result, XNumeric(Params.Nodes[0].Element) / XNumeric(Params.Nodes[1].Element));
	}

	internal partial class TBOS_Abs
	{
		public TBOS_Abs(TBoldOclSymbolHelp Help) : base(Help) { }
		/// <summary>
		/// The result copies the argument's type, so abs(-3) is the integer 3 and abs(-2.5) is 2.5.
		/// </summary>
		protected internal override void Init() => InternalInit("abs", new TOclType[] { Help.RealType }, TBoldOclDeduceMethod.tbodCopyArg1, null, true, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			if (SymbolLists.IsInteger(Help, Params.Result))
				Help.MakeNewInteger(Params.Result, Math.Abs(XInteger(Params.Nodes[0].Element)));
			else
				Help.MakeNewNumeric(Params.Result, Math.Abs(XNumeric(Params.Nodes[0].Element)));
		}
	}

	internal partial class TBOS_Floor
	{
		public TBOS_Floor(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("floor", new TOclType[] { Help.RealType }, TBoldOclDeduceMethod.tbodNo, Help.IntegerType, true, 0, false);
		/// <summary>
		/// Math.Floor rounds toward negative infinity before the cast, so floor(-2.5) gives -3 and
		/// floor(2.9) gives 2.
		/// </summary>
		public override void Evaluate(TBoldOclSymbolParameters Params) =>
			Help.MakeNewInteger(Params.Result, (int)Math.Floor(XNumeric(Params.Nodes[0].Element)));
	}

	internal partial class TBOS_Round
	{
		public TBOS_Round(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("round", new TOclType[] { Help.RealType }, TBoldOclDeduceMethod.tbodNo, Help.IntegerType, true, 0, false);
		/// <summary>
		/// AwayFromZero makes a midpoint round outward, so 2.5 gives 3 and -2.5 gives -3. The
		/// default rounding of Math.Round would give 2 for 2.5.
		/// </summary>
		public override void Evaluate(TBoldOclSymbolParameters Params) =>
			Help.MakeNewInteger(Params.Result, (int)Math.Round(XNumeric(Params.Nodes[0].Element), MidpointRounding.AwayFromZero));
	}

	internal partial class TBOS_strToInt
	{
		public TBOS_strToInt(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("strToInt", new TOclType[] { Help.StringType }, TBoldOclDeduceMethod.tbodNo, Help.IntegerType, true, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params) =>
			Help.MakeNewInteger(Params.Result, Elrevia.Vcl.SysUtils.Unit.StrToInt(XString(Params.Nodes[0].Element)));
	}

	internal partial class TBOS_Min
	{
		public TBOS_Min(TBoldOclSymbolHelp Help) : base(Help) { }
		/// <summary>
		/// With tbodLCC, min(3, 2.5) deduces a numeric result and gives 2.5, while min(3, 2) stays
		/// integer and gives 2. Max follows the same rule.
		/// </summary>
		protected internal override void Init() => InternalInit("min", new TOclType[] { Help.RealType, Help.RealType }, TBoldOclDeduceMethod.tbodLCC, null, true, 0, true);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			if (SymbolLists.IsInteger(Help, Params.Result))
				Help.MakeNewInteger(Params.Result, Math.Min(XInteger(Params.Nodes[0].Element), XInteger(Params.Nodes[1].Element)));
			else
				Help.MakeNewNumeric(Params.Result, Math.Min(XNumeric(Params.Nodes[0].Element), XNumeric(Params.Nodes[1].Element)));
		}
	}

	internal partial class TBOS_Max
	{
		public TBOS_Max(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("max", new TOclType[] { Help.RealType, Help.RealType }, TBoldOclDeduceMethod.tbodLCC, null, true, 0, true);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			if (SymbolLists.IsInteger(Help, Params.Result))
				Help.MakeNewInteger(Params.Result, Math.Max(XInteger(Params.Nodes[0].Element), XInteger(Params.Nodes[1].Element)));
			else
				Help.MakeNewNumeric(Params.Result, Math.Max(XNumeric(Params.Nodes[0].Element), XNumeric(Params.Nodes[1].Element)));
		}
	}

	/// <summary>The order comparisons: both values brought to one type and compared (Unit.CompareNodeValues).</summary>
	internal partial class TBOS_Less
	{
		public TBOS_Less(TBoldOclSymbolHelp Help) : base(Help) { }
		/// <summary>
		/// The result is always Boolean. Each of the four comparisons reads only the sign of
		/// CompareNodeValues: negative when the first value is below the second, zero when equal,
		/// positive when above.
		/// </summary>
		protected internal override void Init() => InternalInit("<", new TOclType[] { null, null }, TBoldOclDeduceMethod.tbodNo, Help.BooleanType, false, 0, true);
		public override void Evaluate(TBoldOclSymbolParameters Params) => Help.MakeNewBoolean(Params.Result, Unit.CompareNodeValues(Params) < 0);
	}

	internal partial class TBOS_Greater
	{
		public TBOS_Greater(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit(">", new TOclType[] { null, null }, TBoldOclDeduceMethod.tbodNo, Help.BooleanType, false, 0, true);
		public override void Evaluate(TBoldOclSymbolParameters Params) => Help.MakeNewBoolean(Params.Result, Unit.CompareNodeValues(Params) > 0);
	}

	internal partial class TBOS_LessEQ
	{
		public TBOS_LessEQ(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("<=", new TOclType[] { null, null }, TBoldOclDeduceMethod.tbodNo, Help.BooleanType, false, 0, true);
		public override void Evaluate(TBoldOclSymbolParameters Params) => Help.MakeNewBoolean(Params.Result, Unit.CompareNodeValues(Params) <= 0);
	}

	internal partial class TBOS_GreaterEQ
	{
		public TBOS_GreaterEQ(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit(">=", new TOclType[] { null, null }, TBoldOclDeduceMethod.tbodNo, Help.BooleanType, false, 0, true);
		public override void Evaluate(TBoldOclSymbolParameters Params) => Help.MakeNewBoolean(Params.Result, Unit.CompareNodeValues(Params) >= 0);
	}

	/// <summary>Equality of two values of any type (the operations the node maker looks for by name, "=" and "&lt;&gt;");
	/// a value whose type converts to the other's (an integer to a decimal, a decimal to a float) is converted first.</summary>
	internal class TBOS_Equal : TBoldOclSymbol
	{
		public TBOS_Equal(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("=", new TOclType[] { null, null }, TBoldOclDeduceMethod.tbodNo, Help.BooleanType, false, 0, false);
		/// <summary>
		/// Null equals only null. Otherwise, if Left's type conforms to Right's primitive type,
		/// Left is converted to Right's type and compared by Right; failing that, the same is tried
		/// the other way round; failing both, the two are compared as they are.
		/// </summary>
		internal static bool AreEqual(IElement Left, IElement Right) => Left == null || Right == null ? Left == Right :
			Converts(Left, Right) ? Right.IsEqual(Left.ConvertTo(Right.UmlType)) : Converts(Right, Left) ? Left.IsEqual(Right.ConvertTo(Left.UmlType)) : Left.IsEqual(Right);
		/// <summary>
		/// Conversion happens only toward a primitive type, and only between differing types, so
		/// objects are never converted and values of the same type are compared directly.
		/// </summary>
		static bool Converts(IElement From, IElement To) =>
			To.ContentType == ContentType.Primitive && From.UmlType != To.UmlType && From.UmlType.EcoClassifier.ConformsTo(To.UmlType);
		public override void Evaluate(TBoldOclSymbolParameters Params) =>
			Help.MakeNewBoolean(Params.Result, AreEqual(Params.Nodes[0].Element, Params.Nodes[1].Element));
	}

	/// <summary>
	/// This is the exact negation of TBOS_Equal.AreEqual, so null &lt;&gt; null is false and null
	/// &lt;&gt; x is true for any non-null x.
	/// </summary>
	internal class TBOS_NotEqual : TBoldOclSymbol
	{
		public TBOS_NotEqual(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("<>", new TOclType[] { null, null }, TBoldOclDeduceMethod.tbodNo, Help.BooleanType, false, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params) =>
			Help.MakeNewBoolean(Params.Result, !TBOS_Equal.AreEqual(Params.Nodes[0].Element, Params.Nodes[1].Element));
	}

	internal partial class TBOS_Div
	{
		public TBOS_Div(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("div", new TOclType[] { Help.IntegerType, Help.IntegerType }, TBoldOclDeduceMethod.tbodNo, Help.IntegerType, false, 0, false);
		/// <summary>
		/// C# integer division truncates toward zero, so 7 div 2 gives 3 and -7 div 2 gives -3.
		/// </summary>
		public override void Evaluate(TBoldOclSymbolParameters Params) =>
			Help.MakeNewInteger(Params.Result, XInteger(Params.Nodes[0].Element) / XInteger(Params.Nodes[1].Element));
	}

	internal partial class TBOS_Mod
	{
		public TBOS_Mod(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("mod", new TOclType[] { Help.IntegerType, Help.IntegerType }, TBoldOclDeduceMethod.tbodNo, Help.IntegerType, false, 0, false);
		/// <summary>
		/// The C# remainder takes the sign of the dividend, so -7 mod 2 gives -1 and 7 mod -2 gives
		/// 1.
		/// </summary>
		public override void Evaluate(TBoldOclSymbolParameters Params) =>
			Help.MakeNewInteger(Params.Result, XInteger(Params.Nodes[0].Element) % XInteger(Params.Nodes[1].Element));
	}

	internal partial class TBOS_Length
	{
		public TBOS_Length(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("length", new TOclType[] { Help.StringType }, TBoldOclDeduceMethod.tbodNo, Help.IntegerType, true, 0, false);
		/// <summary>
		/// The length is the count of UTF-16 code units in the string.
		/// </summary>
		public override void Evaluate(TBoldOclSymbolParameters Params) => Help.MakeNewInteger(Params.Result, XString(Params.Nodes[0].Element).Length);
	}

	internal partial class TBOS_concat
	{
		public TBOS_concat(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("concat", new TOclType[] { Help.StringType, Help.StringType }, TBoldOclDeduceMethod.tbodNo, Help.StringType, true, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params) =>
			Help.MakeNewString(Params.Result, XString(Params.Nodes[0].Element) + XString(Params.Nodes[1].Element));
	}

	internal partial class TBOS_ToUpper
	{
		public TBOS_ToUpper(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("toUpper", new TOclType[] { Help.StringType }, TBoldOclDeduceMethod.tbodNo, Help.StringType, true, 0, false);
		/// <summary>
		/// string.ToUpper() without arguments uses the current culture's casing rules, and toLower
		/// below does the same.
		/// </summary>
		public override void Evaluate(TBoldOclSymbolParameters Params) => Help.MakeNewString(Params.Result, XString(Params.Nodes[0].Element).ToUpper());
	}

	internal partial class TBOS_toLower
	{
		public TBOS_toLower(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("toLower", new TOclType[] { Help.StringType }, TBoldOclDeduceMethod.tbodNo, Help.StringType, true, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params) => Help.MakeNewString(Params.Result, XString(Params.Nodes[0].Element).ToLower());
	}

	/// <summary>subString(s, from, to): the characters from one position to another, counted from 1, both included.</summary>
	internal partial class TBOS_SubString
	{
		public TBOS_SubString(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("subString", new TOclType[] { Help.StringType, Help.IntegerType, Help.IntegerType }, TBoldOclDeduceMethod.tbodNo, Help.StringType, true, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			int from = XInteger(Params.Nodes[1].Element), to = XInteger(Params.Nodes[2].Element);
			// The count is the span of the two positions, both included. For subString('hello', 2,
			// 4) the count is 4 - 2 + 1 = 3, and the result is 'ell'.
			Help.MakeNewString(Params.Result, Elrevia.Delphi.System.Unit.Copy(XString(Params.Nodes[0].Element), from, to - from + 1));
		}
	}

	internal partial class TBOS_union
	{
		public TBOS_union(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("union", new TOclType[] { Help.ListType, Help.ListType }, TBoldOclDeduceMethod.tbodLCC, null, true, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			IElementCollection left = XList(Params.Nodes[0].Element), right = XList(Params.Nodes[1].Element);
			// The result is a set only when both inputs are sets. Then the left list is copied as
			// it is and each right element is added only if missing, so Set{a,b} union Set{b,c}
			// gives {a,b,c}. With any bag or sequence involved, every right element is appended,
			// so Bag{a} union Set{a} gives {a,a}.
			bool set = SymbolLists.IsSet(left) && SymbolLists.IsSet(right);
			IElementCollection result = SymbolLists.NewResultList(Help, Params.Result, set);
			SymbolLists.AddAll(result, left);
			for (int i = 0; right != null && i < right.Count; i++)
				if (!set || !SymbolLists.Contains(result, right[i])) result.Add(right[i]);
		}
	}

	internal partial class TBOS_Intersection
	{
		public TBOS_Intersection(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("intersection", new TOclType[] { Help.ListType, Help.ListType }, TBoldOclDeduceMethod.tbodLCC, null, true, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// The result always allows repeats and keeps the left list's order and its repeats, so
			// Bag{a,a,b} intersected with {a} gives {a,a}. A null on either side gives an empty
			// list.
			IElementCollection result = SymbolLists.NewResultList(Help, Params.Result), left = XList(Params.Nodes[0].Element), right = XList(Params.Nodes[1].Element);
			for (int i = 0; left != null && right != null && i < left.Count; i++)
				if (SymbolLists.Contains(right, left[i])) result.Add(left[i]);
		}
	}

	internal partial class TBOS_difference
	{
		public TBOS_difference(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("difference", new TOclType[] { Help.ListType, Help.ListType }, TBoldOclDeduceMethod.tbodCopyArg1, null, true, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// Each left element that the right list lacks is kept, in order. A null right list
			// keeps all of them, and a null left list gives an empty result.
			IElementCollection result = SymbolLists.NewResultList(Help, Params.Result), left = XList(Params.Nodes[0].Element), right = XList(Params.Nodes[1].Element);
			for (int i = 0; left != null && i < left.Count; i++)
				if (right == null || !SymbolLists.Contains(right, left[i])) result.Add(left[i]);
		}
	}

	internal partial class TBOS_SymmetricDifference
	{
		public TBOS_SymmetricDifference(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("symmetricDifference", new TOclType[] { Help.ListType, Help.ListType }, TBoldOclDeduceMethod.tbodLCC, null, true, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// The result holds the left-only elements first, then the right-only ones, so {a,b}
			// and {b,c} give {a,c}.
			IElementCollection result = SymbolLists.NewResultList(Help, Params.Result), left = XList(Params.Nodes[0].Element), right = XList(Params.Nodes[1].Element);
			for (int i = 0; left != null && i < left.Count; i++)
				if (right == null || !SymbolLists.Contains(right, left[i])) result.Add(left[i]);
			for (int i = 0; right != null && i < right.Count; i++)
				if (left == null || !SymbolLists.Contains(left, right[i])) result.Add(right[i]);
		}
	}

	internal partial class TBOS_Including
	{
		public TBOS_Including(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("including", new TOclType[] { Help.ListType, null }, TBoldOclDeduceMethod.tbodLCC, null, true, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			IElementCollection source = XList(Params.Nodes[0].Element);
			// The result is a set exactly when the source is one, so including adds an element to
			// a set only if the set lacks it.
			SymbolLists.NewListAppending(Help, Params.Result, source, Params.Nodes[1].Element, SymbolLists.IsSet(source));
		}
	}

	internal partial class TBOS_excluding
	{
		public TBOS_excluding(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("excluding", new TOclType[] { Help.ListType, null }, TBoldOclDeduceMethod.tbodCopyArg1, null, true, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// Every element equal to the argument is dropped, not just the first, and equality
			// goes through AreEqual with its type conversion. A null source gives an empty list.
			IElementCollection result = SymbolLists.NewResultList(Help, Params.Result), source = XList(Params.Nodes[0].Element);
			for (int i = 0; source != null && i < source.Count; i++)
				if (!TBOS_Equal.AreEqual(source[i], Params.Nodes[1].Element)) result.Add(source[i]);
		}
	}

	/// <summary>The iterators: the evaluator hands each element's body value (node 0) and loop variable (node 1); the result holds the list the evaluator made.</summary>
	internal partial class TBOS_Select
	{
		public TBOS_Select(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("select", new TOclType[] { Help.ListType, Help.BooleanType }, TBoldOclDeduceMethod.tbodCopyArg1, null, true, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// The evaluator calls this once per source element. Node 0 holds the body's Boolean
			// for that element and node 1 holds the element itself, which is kept when the Boolean
			// is true; reject keeps it when the Boolean is false.
			if (XBoolean(Params.Nodes[0].Element)) (Params.Result.Element as IElementCollection).Add(Params.Nodes[1].Element);
		}
	}

	internal partial class TBOS_reject
	{
		public TBOS_reject(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("reject", new TOclType[] { Help.ListType, Help.BooleanType }, TBoldOclDeduceMethod.tbodCopyArg1, null, true, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			if (!XBoolean(Params.Nodes[0].Element)) (Params.Result.Element as IElementCollection).Add(Params.Nodes[1].Element);
		}
	}

	internal partial class TBOS_collect
	{
		public TBOS_collect(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("collect", new TOclType[] { Help.ListType, null }, TBoldOclDeduceMethod.tbodListofArg2, null, true, 0, false);
		/// <summary>
		/// With tbodListofArg2, the result is a list of the body's type.
		/// </summary>
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			IElementCollection result = Params.Result.Element as IElementCollection;
			IElement value = Params.Nodes[0].Element;
			// A body value that is itself a collection is flattened into the result, and a null
			// value adds nothing.
			if (value is IElementCollection)
				SymbolLists.AddAll(result, value as IElementCollection);
			else if (value != null)
				result.Add(Params.Nodes[0].OwnsValue ? value.CloneValue(false) : value);
		}
	}

	/// <summary>The conversions between collection kinds: a copy of the list, without repeats for a set.</summary>
	internal partial class TBOS__ListCopier
	{
		public TBOS__ListCopier(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() { }
		/// <summary>
		/// AsSet returns true here, so its copy drops repeats. AsSequence and AsBag keep this false
		/// and copy every element.
		/// </summary>
		protected internal virtual bool Unique => false;
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			// For a unique copy, each element is added only if not yet present, so
			// Sequence{a,b,a}->asSet gives {a,b}. A null source gives an empty list.
			IElementCollection result = SymbolLists.NewResultList(Help, Params.Result, Unique), source = XList(Params.Nodes[0].Element);
			for (int i = 0; source != null && i < source.Count; i++)
				if (!Unique || !SymbolLists.Contains(result, source[i])) result.Add(source[i]);
		}
	}

	internal partial class TBOS_AsSequence
	{
		public TBOS_AsSequence(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("asSequence", new TOclType[] { Help.ListType }, TBoldOclDeduceMethod.tbodCopyArg1, null, true, 0, false);
	}

	internal partial class TBOS_AsBag
	{
		public TBOS_AsBag(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("asBag", new TOclType[] { Help.ListType }, TBoldOclDeduceMethod.tbodCopyArg1, null, true, 0, false);
	}

	internal partial class TBOS_AsSet
	{
		public TBOS_AsSet(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("asSet", new TOclType[] { Help.ListType }, TBoldOclDeduceMethod.tbodCopyArg1, null, true, 0, false);
		/// <summary>
		/// This switches the shared copy in Evaluate to a set: the list keeps its own duplicate
		/// mode, and repeats are skipped as elements are added.
		/// </summary>
		protected internal override bool Unique => true;
	}

	internal partial class TBOS_Append
	{
		public TBOS_Append(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("append", new TOclType[] { Help.ListType, null }, TBoldOclDeduceMethod.tbodLCC, null, true, 0, false);
		/// <summary>
		/// No set flag is passed, so append always adds the element, even when the source is a set.
		/// </summary>
		public override void Evaluate(TBoldOclSymbolParameters Params) =>
			SymbolLists.NewListAppending(Help, Params.Result, XList(Params.Nodes[0].Element), Params.Nodes[1].Element);
	}

	internal partial class TBOS_Prepend
	{
		public TBOS_Prepend(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("prepend", new TOclType[] { Help.ListType, null }, TBoldOclDeduceMethod.tbodLCC, null, true, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			IElementCollection result = SymbolLists.NewResultList(Help, Params.Result);
			// The element is added before the source's elements, so a null element leaves a plain
			// copy of the source.
			if (Params.Nodes[1].Element != null) result.Add(Params.Nodes[1].Element);
			SymbolLists.AddAll(result, XList(Params.Nodes[0].Element));
		}
	}

	/// <summary>subSequence(list, from, to): the elements from one position to another, counted from 1, both included.</summary>
	internal partial class TBOS_SubSequence
	{
		public TBOS_SubSequence(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("subSequence", new TOclType[] { Help.ListType, Help.IntegerType, Help.IntegerType }, TBoldOclDeduceMethod.tbodCopyArg1, null, true, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			IElementCollection result = SymbolLists.NewResultList(Help, Params.Result), source = XList(Params.Nodes[0].Element);
			int from = XInteger(Params.Nodes[1].Element), to = XInteger(Params.Nodes[2].Element);
			// The range is clamped to the list. For {a,b,c,d}, from 2 to 3 gives b,c (indexes 1
			// and 2); from 0 to 10 gives all four; a from greater than to gives an empty list.
			for (int i = Math.Max(from, 1); source != null && i <= Math.Min(to, source.Count); i++) result.Add(source[i - 1]);
		}
	}

	/// <summary>at(list, i): the element at a position counted from 1; none outside the list.</summary>
	internal partial class TBOS_at
	{
		public TBOS_at(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("at", new TOclType[] { Help.ListType, Help.IntegerType }, TBoldOclDeduceMethod.tbodCopyArg1Elem, null, true, 0, false);
		internal static void SetElement(IElementCollection List, int Index, TBoldOclNode Result)
		{
			// A null list or an index outside 0..Count-1 gives a null result. The node only
			// references the element and does not own it.
			if (List != null && Index >= 0 && Index < List.Count)
				Result.SetReferenceElement(List[Index]);
			else
				Result.SetReferenceElement(null);
		}
		/// <summary>
		/// The 1-based position becomes a 0-based index: at(list, 1) reads index 0, and at(list, 0)
		/// falls outside and gives null.
		/// </summary>
		public override void Evaluate(TBoldOclSymbolParameters Params) =>
			SetElement(XList(Params.Nodes[0].Element), XInteger(Params.Nodes[1].Element) - 1, Params.Result);
	}

	internal partial class TBOS_first
	{
		public TBOS_first(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("first", new TOclType[] { Help.ListType }, TBoldOclDeduceMethod.tbodCopyArg1Elem, null, true, 0, false);
		/// <summary>
		/// An empty or null list gives a null result.
		/// </summary>
		public override void Evaluate(TBoldOclSymbolParameters Params) => TBOS_at.SetElement(XList(Params.Nodes[0].Element), 0, Params.Result);
	}

	internal partial class TBOS_last
	{
		public TBOS_last(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("last", new TOclType[] { Help.ListType }, TBoldOclDeduceMethod.tbodCopyArg1Elem, null, true, 0, false);
		public override void Evaluate(TBoldOclSymbolParameters Params)
		{
			IElementCollection list = XList(Params.Nodes[0].Element);
			// A null list passes -1, and an empty list passes Count - 1 = -1, so both give a null
			// result.
			TBOS_at.SetElement(list, list == null ? -1 : list.Count - 1, Params.Result);
		}
	}

	/// <summary>The ordering iterators: each element's key (node 0) goes to the list the evaluator sorts the source by.</summary>
	internal partial class TBOS_GenericOrder
	{
		public TBOS_GenericOrder(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() { }
		/// <summary>
		/// The evaluator calls this once per source element. The key in node 0 is stored as a
		/// clone, so the list does not share the body node's element; a null key is stored as null.
		/// </summary>
		public override void Evaluate(TBoldOclSymbolParameters Params) =>
			(Params.Result.Element as IElementCollection).Add(Params.Nodes[0].Element == null ? null : Params.Nodes[0].Element.CloneValue(true));
	}

	internal partial class TBOS_orderby
	{
		public TBOS_orderby(TBoldOclSymbolHelp Help) : base(Help) { }
		/// <summary>
		/// The source list and a key of any type; the result copies the source's type.
		/// orderDescending below has the same signature.
		/// </summary>
		protected internal override void Init() => InternalInit("orderby", new TOclType[] { Help.ListType, null }, TBoldOclDeduceMethod.tbodCopyArg1, null, true, 0, false);
	}

	internal partial class TBOS_orderDescending
	{
		public TBOS_orderDescending(TBoldOclSymbolHelp Help) : base(Help) { }
		protected internal override void Init() => InternalInit("orderDescending", new TOclType[] { Help.ListType, null }, TBoldOclDeduceMethod.tbodCopyArg1, null, true, 0, false);
	}
}

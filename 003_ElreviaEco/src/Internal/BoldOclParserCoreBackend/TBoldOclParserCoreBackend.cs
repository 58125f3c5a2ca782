/*
 * Builds the OCL syntax tree for the parser core. Each public method is a semantic action: it
 * takes BoldOclStackElement values from the parse stack and returns a new element positioned at
 * Offs. That element carries either a finished BoldOclClasses node in Node, or intermediate data
 * in List, Name, Start/Stop or DeclaratorTypeList. Leaf actions read token text from the
 * SSYaccStackElement lexeme, and lists grow through MakeList and PushList. Later actions such as
 * MakeMember, MakeMethod, MakeOperation and MakeLiteralCollection move those lists into node lists
 * through AppendListNodes. Unsupported or malformed input ends the parse with EBoldOCLAbort, whose
 * text comes from ErrorMessage and whose format arguments are passed separately.
 */
using System;
using Elrevia.Eco.Ocl.ParserCore;
using Elrevia.Vcl.Classes;
using SysUtils = Elrevia.Vcl.SysUtils;

namespace Elrevia.Eco.Internal.BoldOclParserCoreBackend
{
	
	public class TBoldOclParserCoreBackend : IBoldOclParserCoreBackend
	{
		/// <summary>
		/// Every abort in this class takes its text from here. The key and the BoldOclError.Unit
		/// type are passed to __n1ed976cf218efd4876055e6d, and whatever string it returns is used
		/// unchanged.
		/// </summary>
		private static string ErrorMessage(string key)
		{
			return Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(BoldOclError.Unit), key);
		}

		/// <summary>
		/// Converts the whole token to a string. A null character array yields an empty string, so
		/// callers never receive a null name or literal text from this helper.
		/// </summary>
		private static string LexemeText(SSYaccStackElement element)
		{
			char[] chars = element.lexeme().lexeme();
			return chars == null ? string.Empty : new string(chars);
		}

		/// <summary>
		/// Returns up to count characters from start, clamping instead of throwing. With a
		/// 5-character lexeme, start 3 and count 4 give the last 2 characters, start 5 or later
		/// gives an empty string, and a negative start is treated as 0. The date and time literals
		/// rely on this, so a short token yields empty parts rather than an index exception.
		/// </summary>
		private static string LexemeSlice(SSYaccStackElement element, int start, int count)
		{
			char[] chars = element.lexeme().lexeme();
			if (chars == null || count <= 0)
				return string.Empty;
			if (start < 0)
				start = 0;
			if (start >= chars.Length)
				return string.Empty;
			if (count > chars.Length - start)
				count = chars.Length - start;
			return new string(chars, start, count);
		}

		/// <summary>
		/// Ordinal, case-sensitive comparison in which null counts as empty, so IsDifferent(null,
		/// "") is false. The Time and Params name checks below depend on this to accept an absent
		/// name.
		/// </summary>
		private static bool IsDifferent(string left, string right)
		{
			return string.CompareOrdinal(left ?? string.Empty, right ?? string.Empty) != 0;
		}

		/// <summary>
		/// Moves the Node of each stack element in element.List onto nodes, creating nodes if it is
		/// null, then sets element.List to null so the same list is not consumed twice. A null
		/// element or a null List leaves nodes as it was, possibly null. An empty but non-null List
		/// still creates an empty target list.
		/// </summary>
		internal void  AppendListNodes(BoldOclStackElement element, ref BoldOclClasses.TBoldOclNodeList nodes)
		{
			if ((object)element != null && element.List != null)
            {
				TList list = (TList)element.List;
                if ((object)nodes == null)
					nodes = new BoldOclClasses.TBoldOclNodeList();

				for (int index = 0; index < list.Count; index++)
					nodes.Add((BoldOclClasses.TBoldOclNode)(list.get_Items(index) as BoldOclStackElement).Node);

				element.List = null;
			}
		}
		
		/// <summary>
		/// Builds an iterator's loop variable from the element's Name and Offset; a null element
		/// gives a binding with default fields. A declared type, meaning a non-empty
		/// DeclaratorTypeList as set by MakeDeclarator, aborts the parse.
		/// </summary>
		internal BoldOclClasses.TBoldOclVariableBinding MakeLoopVariable(BoldOclStackElement element)
		{
			BoldOclClasses.TBoldOclVariableBinding binding = new BoldOclClasses.TBoldOclVariableBinding();
			if ((object)element != null)
            {
				binding.Position = element.Offset;
				binding.VariableName = element.Name;
				if ((object)element.DeclaratorTypeList != null && ((TList)element.DeclaratorTypeList).Count > 0)
                    throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeExplicitTypesNotAllowed"));
			}

			return binding;
		}
		
		/// <summary>
		/// Starts a list holding a clone of First; the result's own Node and Name stay unset.
		/// </summary>
		public BoldOclStackElement MakeList(BoldOclStackElement First, int Offs)
		{
			BoldOclStackElement result;
			TList list;
			result = new BoldOclStackElement(Offs);
			list = new TList();
			list.Add(First.Clone());
			result.List = list;
			return result;
		}
		
		/// <summary>
		/// Puts a clone of First at the front of the TList already held by List and hands that same
		/// TList to the new element, so both elements share it. Starting from MakeList(c) and
		/// pushing b, then a, gives [a, b, c].
		/// </summary>
		public BoldOclStackElement PushList(BoldOclStackElement First, BoldOclStackElement List, int Offs)
		{
			BoldOclStackElement result;
			TList list;
			result = new BoldOclStackElement(Offs);
			list = (TList)List.List;
			list.Insert(0, First.Clone());
			result.List = list;
			return result;
		}
		
		/// <summary>
		/// An empty list element at offset 0. Because its List is non-null, AppendListNodes still
		/// creates an empty target list from it, whereas a null List would leave the target null.
		/// </summary>
		public BoldOclStackElement MakeEmptyList()
		{
			BoldOclStackElement result;
			result = new BoldOclStackElement(0);
			result.List = new TList();
			return result;
		}
		
		/// <summary>
		/// Wraps one argument's node in a named TBoldOclOperation. The operation records Offs as
		/// its position, while the returned stack element takes arg1's offset. Make2Operation and
		/// Make3Operation use Offs for both.
		/// </summary>
		public BoldOclStackElement Make1Operation(string OpName, BoldOclStackElement arg1, int Offs)
		{
			BoldOclStackElement result;
			BoldOclClasses.TBoldOclOperation operation;
			result = new BoldOclStackElement(arg1.Offset);
			operation = new BoldOclClasses.TBoldOclOperation();
			operation.Position = Offs;
			operation.Args = new BoldOclClasses.TBoldOclNodeList();
			operation.Args.Add((BoldOclClasses.TBoldOclNode)arg1.Node);
			operation.OperationName = OpName;
			result.Node = operation;
			return result;
		}
		
		/// <summary>
		/// Two-argument form; Args holds arg1's node, then arg2's, in that order.
		/// </summary>
		public BoldOclStackElement Make2Operation(string OpName, BoldOclStackElement arg1, BoldOclStackElement arg2, int Offs)
		{
			BoldOclStackElement result;
			BoldOclClasses.TBoldOclOperation operation;
			result = new BoldOclStackElement(Offs);
			operation = new BoldOclClasses.TBoldOclOperation();
			operation.Position = Offs;
			operation.Args = new BoldOclClasses.TBoldOclNodeList();
			operation.Args.Add((BoldOclClasses.TBoldOclNode)arg1.Node);
			operation.Args.Add((BoldOclClasses.TBoldOclNode)arg2.Node);
			operation.OperationName = OpName;
			result.Node = operation;
			return result;
		}
		
		/// <summary>
		/// Three-argument form; Args keeps arg1, arg2 and arg3 in the order given.
		/// </summary>
		public BoldOclStackElement Make3Operation(string OpName, BoldOclStackElement arg1, BoldOclStackElement arg2, BoldOclStackElement arg3, int Offs)
		{
			BoldOclStackElement result;
			BoldOclClasses.TBoldOclOperation operation;
			result = new BoldOclStackElement(Offs);
			operation = new BoldOclClasses.TBoldOclOperation();
			operation.Position = Offs;
			operation.Args = new BoldOclClasses.TBoldOclNodeList();
			operation.Args.Add((BoldOclClasses.TBoldOclNode)arg1.Node);
			operation.Args.Add((BoldOclClasses.TBoldOclNode)arg2.Node);
			operation.Args.Add((BoldOclClasses.TBoldOclNode)arg3.Node);
			operation.OperationName = OpName;
			result.Node = operation;
			return result;
		}
		
		/// <summary>
		/// OpName is ignored: the operation is always named "unary-".
		/// </summary>
		public BoldOclStackElement MakeUnaryMinus(string OpName, BoldOclStackElement arg1, int Offs)
		{
			return Make1Operation("unary-", arg1, Offs);
		}
		
		/// <summary>
		/// Creates a collection literal that carries only its kind. ckSet and ckBag map to OCLSet
		/// and OCLBag, and every other kind falls through to OCLSequence. MakeLiteralCollection
		/// later fills in elements or a range on this same node.
		/// </summary>
		public BoldOclStackElement MakeCollectionKind(CollectionKind Kind, int Offs)
		{
			BoldOclStackElement result;
			BoldOclClasses.TBoldOClCollectionLiteral literal;
			result = new BoldOclStackElement(Offs);
			literal = new BoldOclClasses.TBoldOClCollectionLiteral();
			literal.Position = Offs;
			if (Kind == CollectionKind.ckSet)
                literal.CollectionKind = BoldOclClasses.TBOCollectionKind.OCLSet;
			else 	if (Kind == CollectionKind.ckBag)
                literal.CollectionKind = BoldOclClasses.TBOCollectionKind.OCLBag;
			else
                literal.CollectionKind = BoldOclClasses.TBOCollectionKind.OCLSequence;
			
			result.Node = literal;
			return result;
		}
		
		/// <summary>
		/// Time expressions are not supported; every call aborts with Offs as the message argument.
		/// </summary>
		public BoldOclStackElement MakeTimeExpression(BoldOclStackElement Kind, int Offs)
		{
			throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeTimeExpressionsUnIMpl"), new object[]{ Offs });
		}
		
		/// <summary>
		/// Takes the identifier text straight from the token, so Name must be an SSYaccStackElement
		/// at run time or the cast throws.
		/// </summary>
		public BoldOclStackElement MakeName(BoldOclStackElement Name, int Offs)
		{
			BoldOclStackElement result;
			result = new BoldOclStackElement(Offs);
			result.Name = LexemeText((SSYaccStackElement)Name);
			return result;
		}
		
		/// <summary>
		/// Both parts are optional; a null VarName or VarType leaves the matching fields unset. The
		/// type is VarType's List, copied by reference rather than cloned, together with its enum
		/// flag.
		/// </summary>
		public BoldOclStackElement MakeDeclarator(BoldOclStackElement VarName, BoldOclStackElement VarType, int Offs)
		{
			BoldOclStackElement result;
			result = new BoldOclStackElement(Offs);
			if ((object)VarName != null)
                result.Name = LexemeText((SSYaccStackElement)VarName);
			if ((object)VarType != null)
            {
				result.DeclaratorTypeList = VarType.List;
				result.SimpleTypeSpecifierIsEnum = VarType.SimpleTypeSpecifierIsEnum;
			}
			
			return result;
		}
		
		/// <summary>
		/// Holds only the two bound nodes. A non-null Start is what MakeLiteralCollection uses to
		/// tell a range from an element list.
		/// </summary>
		public BoldOclStackElement MakeRange(BoldOclStackElement Start, BoldOclStackElement Stop, int Offs)
		{
			BoldOclStackElement result;
			result = new BoldOclStackElement(Offs);
			result.Start = Start.Node;
			result.Stop = Stop.Node;
			return result;
		}
		
		/// <summary>
		/// Completes the literal node already held by CollectionType rather than creating one, and
		/// moves its position to Offs. For a range, the two bound nodes are stored directly.
		/// Otherwise Elements is created first, so an empty collection gets an empty list, and the
		/// element nodes are moved out of ExprListOrRange.
		/// </summary>
		public BoldOclStackElement MakeLiteralCollection(BoldOclStackElement CollectionType, BoldOclStackElement ExprListOrRange, int Offs)
		{
			BoldOclStackElement result;
			BoldOclClasses.TBoldOClCollectionLiteral literal;
			result = new BoldOclStackElement(Offs);
			literal = (BoldOclClasses.TBoldOClCollectionLiteral)CollectionType.Node;
			literal.Position = Offs;
			if ((object)ExprListOrRange.Start != null)
            {
				literal.IsRange = true;
				literal.RangeStart = (BoldOclClasses.TBoldOclNode)ExprListOrRange.Start;
				literal.RangeStop = (BoldOclClasses.TBoldOclNode)ExprListOrRange.Stop;
			}
			else
            {
				literal.IsRange = false;
				literal.Elements = new BoldOclClasses.TBoldOclNodeList();
				AppendListNodes(ExprListOrRange, ref literal.Elements);
			}
			
			result.Node = literal;
			return result;
		}
		
		/// <summary>
		/// User-specified enumeration types always abort with Offs as the message argument.
		/// </summary>
		public BoldOclStackElement MakeSimpleEnumType(BoldOclStackElement Enumeration, int Offs)
		{
			throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeUserSpecifiedEnumsUnImpl"), new object[]{ Offs });
		}
		
		/// <summary>
		/// Accepts only a one-name path; a list of two or more names aborts with the
		/// package-specification error. The list passes through unchanged, and the type is marked
		/// as not an enum.
		/// </summary>
		public BoldOclStackElement MakeSimplePath(BoldOclStackElement Path, int Offs)
		{
			TList list;
			BoldOclStackElement result;
			list = (TList)Path.List;
			if (list.Count != 1)
            {
                throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boePackageSpecUnImpl"), new object[]{ Offs });
			}
			
			result = new BoldOclStackElement(Offs);
			result.SimpleTypeSpecifierIsEnum = false;
			result.List = list;
			return result;
		}
		
		/// <summary>
		/// Uses Name.Name, not the raw lexeme, so the argument must already be a processed element,
		/// such as one from MakeName.
		/// </summary>
		public BoldOclStackElement MakeLiteralName(BoldOclStackElement Name, int Offs)
		{
			BoldOclStackElement result;
			BoldOclClasses.TBoldOclEnumLiteral literal;
			result = new BoldOclStackElement(Offs);
			literal = new BoldOclClasses.TBoldOclEnumLiteral();
			literal.Position = Offs;
			literal.name = Name.Name;
			result.Node = literal;
			return result;
		}
		
		/// <summary>
		/// Unescapes quotes before backslashes. For example, it\'s becomes it's and a\\b becomes
		/// a\b. A null token yields an empty string.
		/// </summary>
		public BoldOclStackElement MakeLiteralString(BoldOclStackElement Str, int Offs)
		{
			BoldOclStackElement result;
			BoldOclClasses.TBoldOclStrLiteral literal;
			result = new BoldOclStackElement(Offs);
			literal = new BoldOclClasses.TBoldOclStrLiteral();
			if ((object)Str != null)
            {
				//Here we should do \\' -> '
				string text = LexemeText((SSYaccStackElement)Str);
				text = Elrevia.Eco.Internal.BoldUtils.Unit.StringReplace(text, "\\'", "'", Elrevia.Eco.Internal.BoldUtils.TReplaceFlags.rfReplaceAll);
				//Here we should do \\ -> \
				text = Elrevia.Eco.Internal.BoldUtils.Unit.StringReplace(text, "\\\\", "\\", Elrevia.Eco.Internal.BoldUtils.TReplaceFlags.rfReplaceAll);
				
				literal.StrValue = (string)text;
			}
			else
                literal.StrValue = "";

		    literal.Position = Offs;
			result.Node = literal;
			return result;
		}
		
		public BoldOclStackElement MakeLiteralInt(BoldOclStackElement Int, int Offs)
		{
			BoldOclStackElement result;
			BoldOclClasses.TBoldOclIntLiteral literal;
			result = new BoldOclStackElement(Offs);
			literal = new BoldOclClasses.TBoldOclIntLiteral();

            try
            {
                // A StrToInt failure is rethrown as EBoldOCLAbort with three message arguments:
                // the offset, the raw character array and the word "integer".
                literal.IntValue = SysUtils.Unit.StrToInt(LexemeText((SSYaccStackElement)Int));
			}
			catch (Elrevia.Delphi.System.EConvertError)
            {
                throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeConversionError"), new object[]{ Offs, ((SSYaccStackElement)Int).lexeme().lexeme(), "integer" });
			}
			
			literal.Position = Offs;
			result.Node = literal;
			return result;
		}
		
		/// <summary>
		/// Reads fixed positions from the token: characters 1–4 are the year, 6–7 the month and
		/// 9–10 the day, while positions 0, 5 and 8 are skipped. A bad number, or an impossible
		/// date such as month 13 that DateTime rejects with ArgumentOutOfRangeException, becomes a
		/// conversion abort naming Date.
		/// </summary>
		public BoldOclStackElement MakeLiteralDate(BoldOclStackElement Date, int Offs)
		{
			BoldOclStackElement result;
			BoldOclClasses.TBoldOCLDateLiteral literal;
			result = new BoldOclStackElement(Offs);
			literal = new BoldOclClasses.TBoldOCLDateLiteral();
			try
            {
				int year = SysUtils.Unit.StrToInt(LexemeSlice((SSYaccStackElement)Date, 1, 4));
				int month = SysUtils.Unit.StrToInt(LexemeSlice((SSYaccStackElement)Date, 6, 2));
				int day = SysUtils.Unit.StrToInt(LexemeSlice((SSYaccStackElement)Date, 9, 2));
				literal.DateValue = new DateTime(year, month, day);
			}
			catch (Exception E) when (E is Elrevia.Delphi.System.EConvertError || E is ArgumentOutOfRangeException)
            {
                throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeConversionError"), new object[]{ Offs, ((SSYaccStackElement)Date).lexeme().lexeme(), "Date" } );
			}
			
			literal.Position = Offs;
			result.Node = literal;
			return result;
		}
		
		/// <summary>
		/// Extends the date layout with the hour at 12–13, the minute at 15–16 and seconds at
		/// 18–19. Hour and minute are required. Seconds go through StrToIntDef with default 0, so a
		/// token that ends after the minutes still parses, with zero seconds.
		/// </summary>
		public BoldOclStackElement MakeLiteralDateTime(BoldOclStackElement DateTime, int Offs)
		{
			BoldOclStackElement result;
			BoldOclClasses.TBoldOCLDateLiteral literal;
			result = new BoldOclStackElement(Offs);
			literal = new BoldOclClasses.TBoldOCLDateLiteral();
			try
			{
				int year = SysUtils.Unit.StrToInt(LexemeSlice((SSYaccStackElement)DateTime, 1, 4));
				int month = SysUtils.Unit.StrToInt(LexemeSlice((SSYaccStackElement)DateTime, 6, 2));
				int day = SysUtils.Unit.StrToInt(LexemeSlice((SSYaccStackElement)DateTime, 9, 2));
				int hour = SysUtils.Unit.StrToInt(LexemeSlice((SSYaccStackElement)DateTime, 12, 2));
				int minute = SysUtils.Unit.StrToInt(LexemeSlice((SSYaccStackElement)DateTime, 15, 2));
				int second = SysUtils.Unit.StrToIntDef(LexemeSlice((SSYaccStackElement)DateTime, 18, 2), 0);
				literal.DateValue = new System.DateTime(year, month, day, hour, minute, second);
			}
			catch (Exception E) when (E is Elrevia.Delphi.System.EConvertError || E is ArgumentOutOfRangeException)
            {
                throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeConversionError"), new object[] { Offs, ((SSYaccStackElement)DateTime).lexeme().lexeme(), "DateTime" } );
			}
			
			literal.Position = Offs;
			result.Node = literal;
			return result;
		}
		
		/// <summary>
		/// Same fixed-position idea from the start of the token: hour at 1–2, minute at 4–5, and
		/// optional seconds at 7–8 defaulting to 0. The parts are combined into a TimeSpan.
		/// </summary>
		public BoldOclStackElement MakeLiteralTime(BoldOclStackElement Time, int Offs)
		{
			BoldOclStackElement result;
			BoldOclClasses.TBoldOCLTimeLiteral literal;
			result = new BoldOclStackElement(Offs);
			literal = new BoldOclClasses.TBoldOCLTimeLiteral();
			try
            {
				int hour = SysUtils.Unit.StrToInt(LexemeSlice((SSYaccStackElement)Time, 1, 2));
				int minute = SysUtils.Unit.StrToInt(LexemeSlice((SSYaccStackElement)Time, 4, 2));
				int second = SysUtils.Unit.StrToIntDef(LexemeSlice((SSYaccStackElement)Time, 7, 2), 0);
				literal.TimeValue = new TimeSpan(hour, minute, second);
			}
			catch (Exception E) when (E is Elrevia.Delphi.System.EConvertError || E is ArgumentOutOfRangeException)
            {
                throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeConversionError"), new object[] { Offs, ((SSYaccStackElement)Time).lexeme().lexeme(), "Time" } );
			}
			
			literal.Position = Offs;
			result.Node = literal;
			return result;
		}
		
		public BoldOclStackElement MakeLiteralFloat(BoldOclStackElement Float, int Offs)
		{
			BoldOclStackElement result;
			BoldOclClasses.TBoldOclNumericLiteral literal;
			result = new BoldOclStackElement(Offs);
			literal = new BoldOclClasses.TBoldOclNumericLiteral();
			try
            {
				string text = LexemeText((SSYaccStackElement)Float);
				// When the current DecimalSeparator is not a dot, every dot in the token is
				// replaced by it before StrToFloat. With a comma separator, 2.5 becomes 2,5 before
				// conversion.
				if (IsDifferent(SysUtils.Unit.DecimalSeparator, ".")) 
                    text = Elrevia.Eco.Internal.BoldUtils.Unit.StringReplace(text, ".", SysUtils.Unit.DecimalSeparator, Elrevia.Eco.Internal.BoldUtils.TReplaceFlags.rfReplaceAll);
				
				literal.FloatValue = Elrevia.Eco.Internal.BoldUtils.Unit.StrToFloat(text);
			}
			catch (Elrevia.Eco.Internal.BoldUtils.EConvertError)
            {
                throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeConversionError"), new object[]{ Offs, ((SSYaccStackElement)Float).lexeme().lexeme(), "real" });
			}
			
			literal.Position = Offs;
			result.Node = literal;
			return result;
		}
		
		/// <summary>
		/// Builds a temporary declarator only to reuse MakeDeclarator's extraction. Its name, type
		/// list and enum flag are copied into the result, and the declarator is then freed. The
		/// declarator uses DeclaratorName's offset, but the result uses Offs. The parameter list is
		/// passed on by reference, and a null name or list leaves those fields unset.
		/// </summary>
		public BoldOclStackElement MakeFeatureCall(BoldOclStackElement DeclaratorName, BoldOclStackElement DeclaratorType, BoldOclStackElement ParamList, int Offs)
		{
			BoldOclStackElement result;
			BoldOclStackElement declarator;
			declarator = null;
			if ((object)DeclaratorName != null)
				declarator = MakeDeclarator(DeclaratorName, DeclaratorType, DeclaratorName.Offset);
			

			result = new BoldOclStackElement(Offs);
			if ((object)declarator != null)
            {
				result.Name = declarator.Name;
				result.DeclaratorTypeList = declarator.DeclaratorTypeList;
				result.SimpleTypeSpecifierIsEnum = declarator.SimpleTypeSpecifierIsEnum;
				Elrevia.Delphi.System.TObjectHelper.Free(declarator);
			}
			
			if ((object)ParamList != null)
                result.List = ParamList.List;

			return result;
		}
		
		/// <summary>
		/// Name.List holds one or more name elements. With no Context, a first name other than self
		/// (compared case-sensitively) is read as a type reference: Order alone becomes a
		/// TBoldOclTypeNode, and only a single name is allowed. Otherwise the result is a
		/// TBoldOclMember whose MemberOf is the Context node, or null for a bare self. Time is not
		/// used here.
		/// </summary>
		public BoldOclStackElement MakeMember(BoldOclStackElement Context, BoldOclStackElement Name, BoldOclStackElement Time, BoldOclStackElement Qual, int Offs)
		{
			BoldOclStackElement result;
			TList names;
			result = new BoldOclStackElement(Offs);
			names = (TList)Name.List;
			if ((object)Context == null && IsDifferent((names.get_Items(0) as BoldOclStackElement).Name, "self"))
            {
				if (names.Count != 1)
                {
					throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeInvalidTypeNameName"), new object[]{ Offs });
				}
				
				BoldOclClasses.TBoldOclTypeNode typeNode;
				typeNode = new BoldOclClasses.TBoldOclTypeNode();
				typeNode.Position = Offs;
				typeNode.typeName = (names.get_Items(0) as BoldOclStackElement).Name;
				Name.List = null;
				result.Node = typeNode;
			}
			else
            {
				BoldOclClasses.TBoldOclMember member;
				member = new BoldOclClasses.TBoldOclMember();
				member.Position = Offs;
				// Qualifier nodes are moved in before the name-count check. Qualifier stays null
				// when Qual has no list, and a null Qual is accepted.
				AppendListNodes(Qual, ref member.Qualifier);
				names = (TList)Name.List;
				if (names.Count != 1)
                {
					Name.List = null;
					throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeInvalidMemberName"), new object[]{ Offs });
				}
				
				member.MemberName = (names.get_Items(0) as BoldOclStackElement).Name;
				Name.List = null;
				if ((object)Context != null)
					member.MemberOf = (BoldOclClasses.TBoldOclNode)Context.Node;

				result.Node = member;
			}
			
			return result;
		}
		
		/// <summary>
		/// Qual and Time must be non-null elements. A present qualifier list is freed before
		/// aborting, and any non-empty Time name aborts, so method calls accept neither. The single
		/// name becomes OperationName with IsMethod set, and Context's node becomes MethodOf.
		/// Parameter nodes are moved into Args, which stays null when Params has no list.
		/// </summary>
		public BoldOclStackElement MakeMethod(BoldOclStackElement Context, BoldOclStackElement Name, BoldOclStackElement Time, BoldOclStackElement Qual, BoldOclStackElement Params, int Offs)
		{
			BoldOclStackElement result;
			TList names;
			result = new BoldOclStackElement(Offs);
			BoldOclClasses.TBoldOclMethod method;
			method = new BoldOclClasses.TBoldOclMethod();
			method.Position = Offs;
			if (Qual.List != null)
            {
				Elrevia.Delphi.System.TObjectHelper.Free(Qual.List);
				throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeInvalidQualifier"), new object[]{ Offs });
			}
			
			if (IsDifferent(Time.Name, ""))
            {
				throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeInvalidTimeSpecifier"), new object[]{ Offs });
			}
			
			names = (TList)Name.List;
			if (names.Count != 1)
            {
				Name.List = null;
				throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeInvalidMethodName"), new object[]{ Offs });
			}
			
			method.OperationName = (names.get_Items(0) as BoldOclStackElement).Name;
			method.IsMethod = true;
			Name.List = null;
			if ((object)Context != null)
                method.MethodOf = (BoldOclClasses.TBoldOclNode)Context.Node;

			AppendListNodes(Params, ref method.Args);
			result.Node = method;
			return result;
		}
		
		/// <summary>
		/// The first name is matched against the iterator names after AnsiUpperCase, so forAll,
		/// FORALL and forall all select OclForAll; any other name gives a plain operation.
		/// </summary>
		public BoldOclStackElement MakeOperation(BoldOclStackElement Context, BoldOclStackElement Name, BoldOclStackElement Time, BoldOclStackElement Qual, BoldOclStackElement Params, int Offs)
		{
			BoldOclStackElement result;
			BoldOclClasses.TBoldOCLIteratorSpecifier iterator;
			TList names;
			BoldOclClasses.TBoldOclOperation operation;
			result = new BoldOclStackElement(Offs);
			iterator = BoldOclClasses.TBoldOCLIteratorSpecifier.OclNoIterator;
			names = (TList)Name.List;
			// The first name is read before the count check further down, so Name.List must hold
			// at least one element.
			string upperName = BoldUtils.Unit.AnsiUpperCase((names.get_Items(0) as BoldOclStackElement).Name);
			if (upperName == "SELECT")
                iterator = BoldOclClasses.TBoldOCLIteratorSpecifier.OclSelect;
			else 	if (upperName == "REJECT")
                iterator = BoldOclClasses.TBoldOCLIteratorSpecifier.OclReject;
			else 	if (upperName == "COLLECT")
                iterator = BoldOclClasses.TBoldOCLIteratorSpecifier.OCLCollect;
			else 	if (upperName == "FORALL")
                iterator = BoldOclClasses.TBoldOCLIteratorSpecifier.OclForAll;
			else 	if (upperName == "EXISTS")
                iterator = BoldOclClasses.TBoldOCLIteratorSpecifier.OclExists;
			else 	if (upperName == "ITERATE")
                iterator = BoldOclClasses.TBoldOCLIteratorSpecifier.OclIterate;
			else 	if (upperName == "ORDERBY")
                iterator = BoldOclClasses.TBoldOCLIteratorSpecifier.OclOrderBy;
			else 	if (upperName == "ORDERDESCENDING")
                iterator = BoldOclClasses.TBoldOCLIteratorSpecifier.OclOrderDescending;
			else 	if (upperName == "UNIQUE")
                iterator = BoldOclClasses.TBoldOCLIteratorSpecifier.OclUnique;
			
			// An iterator becomes a TBoldOclIteration, and Params supplies its loop variable. The
			// iteration is also assigned to operation, so the shared steps below fill in both
			// kinds.
			if (iterator != BoldOclClasses.TBoldOCLIteratorSpecifier.OclNoIterator)
            {
				BoldOclClasses.TBoldOclIteration iteration;
				iteration = new BoldOclClasses.TBoldOclIteration();
				iteration.LoopVar = MakeLoopVariable(Params);
				iteration.IteratorSpecifier = iterator;
				iteration.Position = Offs;
				result.Node = iteration;
				operation = iteration;
			}
			else
            {
				operation = new BoldOclClasses.TBoldOclOperation();
				operation.IteratorSpecifier = iterator;
				// For a plain operation, a Params element that carries a name is treated as a
				// misplaced loop variable and aborts, reporting the operation's name.
				if ((object)Params != null && IsDifferent(Params.Name, ""))
                {
					throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeInvalidLoopVariable"), new object[]{ Offs, (names.get_Items(0) as BoldOclStackElement).Name });
				}
				
				operation.Position = Offs;
				result.Node = operation;
			}
			
			// These checks run after result.Node is set, but a throw discards result, so no partly
			// built element is returned.
			if (Qual.List != null)
            {
				throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeInvalidQualifier"), new object[]{ Offs });
			}
			
			if (IsDifferent(Time.Name, ""))
            {
				throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeInvalidTimeSpecifier"), new object[]{ Offs });
			}
			
			if (names.Count != 1)
            {
				Name.List = null;
				throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeInvalidMemberName"), new object[]{ Offs });
			}
			
			operation.OperationName = (names.get_Items(0) as BoldOclStackElement).Name;
			Name.List = null;
			// The Context node is always the first argument and the parsed parameters follow it,
			// so an operation with no parameters has Args holding only the Context node. A missing
			// Context aborts.
			operation.Args = new BoldOclClasses.TBoldOclNodeList();
			if ((object)Context != null)
                operation.Args.Add((BoldOclClasses.TBoldOclNode)Context.Node);
			else
            {
				throw new BoldOclError.EBoldOCLAbort(ErrorMessage("Elrevia.Eco.Internal.BoldOclError:boeOperationWithOutContext"), new object[]{ Offs });
			}
			
			AppendListNodes(Params, ref operation.Args);
			return result;
		}
	}
}

/*
 * Parses filter, aggregate or default-value expression text by recursive descent into a TExprNode
 * tree built through a TFilterExpr, then has that object encode the tree into FilterData of length
 * DataSize. Precedence rises from OR through AND, NOT, one comparison, additive, multiplicative to
 * primary; each level calls the next and loops on its own operators. Every node built gets a data
 * type and a scope kind (constant, field or aggregate), and ResolveNodeScope rejects mixing field
 * and aggregate operands. Parsing runs from the constructor or SetExprParams, which resets
 * position and primes the first token before ParseOrExpr starts; errors are raised through
 * DatabaseError with resource strings.
 */
namespace Elrevia.Vcl.DBCommon
{
	using System;
	using Elrevia.Delphi.System;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Db;
	using Elrevia.Vcl.Variants;
	using Elrevia.Vcl.DBConsts;
	using Elrevia.Vcl.SysUtils;
	using System.Reflection;
	
	public partial class TExprParser : IDisposable
	{
		/// <summary>
		/// Looks past characters with codes 1 to 32, starting from the next unread character, and
		/// reports whether the first remaining one is '('. ParsePrimary uses this to tell a
		/// function call from a field name. A NUL character stops the skip and yields false.
		/// </summary>
		internal bool IsOpenParenAhead()
		{
			int P = this.position;
			while (P <= ((this.exprText != null) ? this.exprText.Length : 0) && (this.exprText[P - 1] != '\0' && (int) this.exprText[P - 1] <= 32))
			{
				P += 1;
			}
			
			return P <= ((this.exprText != null) ? this.exprText.Length : 0) && this.exprText[P - 1] == '(';
		}
		
		/// <summary>
		/// Left-associative: "a OR b OR c" becomes OR(OR(a, b), c). The node is typed boolean
		/// whatever its operands' types.
		/// </summary>
		internal TExprNode ParseOrExpr()
		{
			TExprNode Result;
			
			Result = this.ParseAndExpr();
			while (this.MatchesKeyword("OR"))
			{
				this.NextToken();
				Result = this.filterExpr.NewNode(TExprNodeKind.enOperator, TCANOperator.coOR, Variants.Unit.Unassigned(), Result, this.ParseAndExpr());
				// Scope is combined before the boolean type is set, so a field/aggregate mix
				// raises SExprBadScope here.
				this.ResolveNodeScope(Result, Result.FLeft, Result.FRight);
				Result.FDataType = TFieldType.ftBoolean;
			}
			
			return Result;
		}
		
		/// <summary>
		/// Each OR operand is parsed here, so AND binds tighter: "a OR b AND c" becomes OR(a,
		/// AND(b, c)).
		/// </summary>
		internal TExprNode ParseAndExpr()
		{
			TExprNode Result;
			
			Result = this.ParseNotExpr();
			while (this.MatchesKeyword("AND"))
			{
				this.NextToken();
				Result = this.filterExpr.NewNode(TExprNodeKind.enOperator, TCANOperator.coAND, Variants.Unit.Unassigned(), Result, this.ParseNotExpr());
				this.ResolveNodeScope(Result, Result.FLeft, Result.FRight);
				Result.FDataType = TFieldType.ftBoolean;
			}
			
			return Result;
		}
		
		/// <summary>
		/// NOT applies to one comparison only: "NOT x = 1 AND y" becomes AND(NOT(x = 1), y). The
		/// NOT node has no right child.
		/// </summary>
		internal TExprNode ParseNotExpr()
		{
			TExprNode Result;
			if (this.MatchesKeyword("NOT"))
			{
				this.NextToken();
				Result = this.filterExpr.NewNode(TExprNodeKind.enOperator, TCANOperator.coNOT, Variants.Unit.Unassigned(), this.ParseComparison(), null);
				Result.FDataType = TFieldType.ftBoolean;
			}
			else
			{
				Result = this.ParseComparison();
			}
			
			// For a NOT node the right child is null, so the operand's scope is copied. For a leaf
			// node both children are null and nothing changes.
			this.ResolveNodeScope(Result, Result.FLeft, Result.FRight);
			return Result;
		}
		
		/// <summary>
		/// Parses at most one comparison; a second operator, as in "a = b = c", is left unconsumed.
		/// The caller then reports it, through SExprTermination at top level or SExprNoRParen
		/// inside parentheses.
		/// </summary>
		internal TExprNode ParseComparison()
		{
			TExprNode Result;
			TExprNode left;
			TCANOperator oper;
			
			Result = this.ParseAdditive();
			if (this.token >= TExprToken.etEQ && this.token <= TExprToken.etLT || (this.token == TExprToken.etLIKE || this.token == TExprToken.etISNULL || this.token == TExprToken.etISNOTNULL || this.token == TExprToken.etIN))
			{
				switch (this.token)
				{
					case TExprToken.etEQ:
					case TExprToken.etNE:
					case TExprToken.etGE:
					case TExprToken.etLE:
					case TExprToken.etGT:
					case TExprToken.etLT:
						// The six comparison tokens map through Unit.ReverseCompareOps by their
						// offset from etEQ. That offset only lands on the right entry if the
						// tokens stay contiguous and in the table's order.
						oper = Unit.ReverseCompareOps[(int) this.token - (int) TExprToken.etEQ];
						break;
					case TExprToken.etLIKE:
						oper = TCANOperator.coLIKE;
						break;
					case TExprToken.etISNULL:
						oper = TCANOperator.coISBLANK;
						break;
					case TExprToken.etISNOTNULL:
						oper = TCANOperator.coNOTBLANK;
						break;
					case TExprToken.etIN:
						oper = TCANOperator.coIN;
						break;
					default:
						oper = TCANOperator.coNOTDEFINED;
						break;
				}
				
				this.NextToken();
				left = Result;
				// IN needs "(" and at least one item. Each item is a full ParseOrExpr expression
				// stored in FArgs, and the IN node has no right child.
				if (oper == TCANOperator.coIN)
				{
					if (this.token != TExprToken.etLParen)
					{
						Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprNoLParen"), new object[]{this.CurrentTokenText()}, null);
					}
					
					this.NextToken();
					Result = this.filterExpr.NewNode(TExprNodeKind.enOperator, TCANOperator.coIN, Variants.Unit.Unassigned(), left, null);
					Result.FDataType = TFieldType.ftBoolean;
					if (this.token != TExprToken.etRParen)
					{
						Result.FArgs = new TList();
						do
						{
							TExprNode item;
							item = this.ParseOrExpr();
							// With a date/time left operand, each list item is retyped to that
							// date type, so a text literal compares as a date.
							if (Unit.IsDateTimeFieldType(left.FDataType))
							{
								item.FDataType = left.FDataType;
							}
							
							Result.FArgs.Add(item);
							if (this.token != TExprToken.etComma && this.token != TExprToken.etRParen)
							{
								Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprNoRParenOrComma"), new object[]{this.CurrentTokenText()}, null);
							}
							
							if (this.token == TExprToken.etComma)
							{
								this.NextToken();
							}
						} 
						while (this.token != TExprToken.etRParen && this.token != TExprToken.etEnd);
						if (this.token != TExprToken.etRParen)
						{
							Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprNoRParen"), new object[]{this.CurrentTokenText()}, null);
						}
						
						this.NextToken();
					}
					else
					{
						// An empty list "x IN ()" is rejected here.
						Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprEmptyInList"), null);
					}
				}
				else
				{
					TExprNode right;
					// IS NULL and IS NOT NULL take no right operand, so right stays null for the
					// checks below.
					switch (oper)
					{
						case TCANOperator.coISBLANK:
							right = null;
							break;
						case TCANOperator.coNOTBLANK:
							right = null;
							break;
						default:
							right = this.ParseAdditive();
							break;
					}
					
					Result = this.filterExpr.NewNode(TExprNodeKind.enOperator, oper, Variants.Unit.Unassigned(), left, right);
					if (right != null)
					{
						// In a field-versus-constant comparison, the constant takes the field's
						// type and size; e.g. in Name = 'Smith' the literal gets Name's type and
						// size. This works in either order.
						if (left.FKind == TExprNodeKind.enField && right.FKind == TExprNodeKind.enConst)
						{
							right.FDataType = left.FDataType;
							right.FDataSize = left.FDataSize;
						}
						else
						{
							if (right.FKind == TExprNodeKind.enField && left.FKind == TExprNodeKind.enConst)
							{
								left.FDataType = right.FDataType;
								left.FDataSize = right.FDataSize;
							}
						}
					}
					
					TFieldType leftType = left.FDataType;
					// LIKE on a blob or memo operand is allowed, and a constant pattern is typed
					// ftString. Because this branch comes first, the byte/blob mismatch check
					// below never sees LIKE with a blob left operand.
					if ((leftType >= TFieldType.ftBlob && leftType <= TFieldType.ftTypedBinary || leftType >= TFieldType.ftOraBlob && leftType <= TFieldType.ftOraClob) && oper == TCANOperator.coLIKE)
					{
						if (right.FKind == TExprNodeKind.enConst)
						{
							right.FDataType = TFieldType.ftString;
						}
					}
					else if (oper != TCANOperator.coISBLANK && oper != TCANOperator.coNOTBLANK && (leftType == TFieldType.ftBytes || (leftType >= TFieldType.ftBlob && leftType <= TFieldType.ftTypedBinary || leftType >= TFieldType.ftOraBlob && leftType <= TFieldType.ftOraClob) || right != null && (right.FDataType == TFieldType.ftBytes || (right.FDataType >= TFieldType.ftBlob && right.FDataType <= TFieldType.ftTypedBinary || right.FDataType >= TFieldType.ftOraBlob && right.FDataType <= TFieldType.ftOraClob))))
					{
						Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprTypeMis"), null);
					}
					
					Result.FDataType = TFieldType.ftBoolean;
					if (right != null)
					{
						TFieldType rightType = right.FDataType;
						TFieldType leftTextType = left.FDataType;
						// A date/time operand compared with a text operand makes the text side
						// take the date type. The left side is tested first.
						if (Unit.IsDateTimeFieldType(left.FDataType) && (rightType == TFieldType.ftString || (rightType >= TFieldType.ftFixedChar && rightType <= TFieldType.ftWideString || rightType == TFieldType.ftGuid)))
						{
							right.FDataType = left.FDataType;
						}
						else if (Unit.IsDateTimeFieldType(right.FDataType) && (leftTextType == TFieldType.ftString || (leftTextType >= TFieldType.ftFixedChar && leftTextType <= TFieldType.ftWideString || leftTextType == TFieldType.ftGuid)))
						{
							left.FDataType = right.FDataType;
						}
					}
					
					this.ResolveNodeScope(Result, left, right);
				}
			}
			
			return Result;
		}
		
		/// <summary>
		/// Left-associative + and -, allowed only with poExtSyntax. Otherwise the first such token
		/// raises SExprNoArith.
		/// </summary>
		internal TExprNode ParseAdditive()
		{
			TExprNode Result;
			TExprNode left;
			
			Result = this.ParseMultiplicative();
			while (this.token >= TExprToken.etADD && this.token <= TExprToken.etSUB)
			{
				if ((this.parserOptions & TParserOptions.poExtSyntax) == 0)
				{
					Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprNoArith"), null);
				}
				
				TExprNode right;
				TCANOperator oper;
				// Unit.ArithmeticOps is indexed by the token's offset from etADD, so etADD and
				// etSUB must stay adjacent and in table order.
				oper = Unit.ArithmeticOps[(int) this.token - (int) TExprToken.etADD];
				left = Result;
				this.NextToken();
				right = this.ParseMultiplicative();
				Result = this.filterExpr.NewNode(TExprNodeKind.enOperator, oper, Variants.Unit.Unassigned(), left, right);
				// The type is resolved before the scope, so a type mismatch is reported ahead of a
				// scope mismatch.
				this.ResolveArithmeticType(Result);
				this.ResolveNodeScope(Result, left, right);
			}
			
			return Result;
		}
		
		internal TExprNode ParseMultiplicative()
		{
			TExprNode Result;
			TExprNode left;
			
			Result = this.ParsePrimary();
			// * and / bind tighter than + and - because each additive operand is parsed here.
			while (this.token >= TExprToken.etMUL && this.token <= TExprToken.etDIV)
			{
				if ((this.parserOptions & TParserOptions.poExtSyntax) == 0)
				{
					Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprNoArith"), null);
				}
				
				TExprNode right;
				TCANOperator oper;
				// The offset is also taken from etADD, not etMUL, so ArithmeticOps must cover
				// every token from etADD up to etDIV in enum order.
				oper = Unit.ArithmeticOps[(int) this.token - (int) TExprToken.etADD];
				left = Result;
				this.NextToken();
				right = this.ParsePrimary();
				Result = this.filterExpr.NewNode(TExprNodeKind.enOperator, oper, Variants.Unit.Unassigned(), left, right);
				this.ResolveArithmeticType(Result);
				this.ResolveNodeScope(Result, left, right);
			}
			
			return Result;
		}
		
		/// <summary>
		/// Builds a leaf, a function call or a parenthesised subexpression, then consumes one more
		/// token at the end. For "(" that final NextToken consumes the ")"; for a function it
		/// consumes the closing ")".
		/// </summary>
		internal TExprNode ParsePrimary()
		{
			TExprNode Result;
			switch (this.token)
			{
				case TExprToken.etSymbol:
					
					// A symbol is a function call only under poExtSyntax, when the next non-blank
					// character is "(" and the name is in IsFunctionName's list. So "Year" with no
					// "(" after it is parsed as a field named Year.
					if ((this.parserOptions & TParserOptions.poExtSyntax) != 0 && this.IsOpenParenAhead() && this.IsFunctionName(this.tokenText))
					{
						string funcName;
						funcName = this.tokenText;
						this.NextToken();
						if (this.token != TExprToken.etLParen)
						{
							Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprNoLParen"), new object[]{this.CurrentTokenText()}, null);
						}
						
						this.NextToken();
						// COUNT followed by "*" is renamed "COUNT(*)" so ResolveFunctionType
						// accepts it with no arguments.
						if (SysUtils.Unit.CompareText(funcName, "count") == 0 && this.token == TExprToken.etMUL)
						{
							funcName = "COUNT(*)";
							this.NextToken();
						}
						
						Result = this.filterExpr.NewNode(TExprNodeKind.enFunc, TCANOperator.coNOTDEFINED, Variants.VariantHelper.op_Implicit(funcName), null, null);
						// Arguments are parsed as full expressions. The loop ends on ")" or at the
						// end of text, and ")" is consumed by the NextToken after the switch.
						if (this.token != TExprToken.etRParen)
						{
							Result.FArgs = new TList();
							do
							{
								Result.FArgs.Add(this.ParseOrExpr());
								if (this.token != TExprToken.etComma && this.token != TExprToken.etRParen)
								{
									Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprNoRParenOrComma"), new object[]{this.CurrentTokenText()}, null);
								}
								
								if (this.token == TExprToken.etComma)
								{
									this.NextToken();
								}
							} 
							while (this.token != TExprToken.etRParen && this.token != TExprToken.etEnd);
						}
						else
						{
							// "f()" leaves FArgs null; ResolveFunctionType then raises
							// SExprTypeMis unless f is COUNT(*) or GETDATE.
							Result.FArgs = null;
						}
						
						this.ResolveFunctionType(Result);
					}
					else
					{
						if (this.MatchesKeyword("NULL"))
						{
							Result = this.filterExpr.NewNode(TExprNodeKind.enConst, TCANOperator.coNOTDEFINED, Variants.Unit.Null(), null, null);
							Result.FScopeKind = TExprScopeKind.skConst;
						}
						else
						{
							// The true and false words come from the STextTrue and STextFalse
							// resources and are matched case-insensitively. They become constants
							// 1 and 0.
							if (this.MatchesKeyword(this.trueText))
							{
								Result = this.filterExpr.NewNode(TExprNodeKind.enConst, TCANOperator.coNOTDEFINED, Variants.VariantHelper.op_Implicit((sbyte) 1), null, null);
								Result.FScopeKind = TExprScopeKind.skConst;
							}
							else
							{
								if (this.MatchesKeyword(this.falseText))
								{
									Result = this.filterExpr.NewNode(TExprNodeKind.enConst, TCANOperator.coNOTDEFINED, Variants.VariantHelper.op_Implicit((sbyte) 0), null, null);
									Result.FScopeKind = TExprScopeKind.skConst;
								}
								else
								{
									// Any other symbol is a field reference by name.
									Result = this.filterExpr.NewNode(TExprNodeKind.enField, TCANOperator.coNOTDEFINED, Variants.VariantHelper.op_Implicit(this.tokenText), null, null);
									Result.FScopeKind = TExprScopeKind.skField;
								}
							}
						}
					}
					
					break;
				case TExprToken.etName:
					Result = this.filterExpr.NewNode(TExprNodeKind.enField, TCANOperator.coNOTDEFINED, Variants.VariantHelper.op_Implicit(this.tokenText), null, null);
					Result.FScopeKind = TExprScopeKind.skField;
					break;
				case TExprToken.etLiteral:
					Result = this.filterExpr.NewNode(TExprNodeKind.enConst, TCANOperator.coNOTDEFINED, Variants.VariantHelper.op_Implicit(this.tokenText), null, null);
					// A literal's type is ftFloat or ftString depending on useFloatLiterals.
					// ParseComparison may retype it to match a field or date operand.
					if (this.useFloatLiterals)
					{
						Result.FDataType = TFieldType.ftFloat;
					}
					else
					{
						Result.FDataType = TFieldType.ftString;
					}
					
					Result.FScopeKind = TExprScopeKind.skConst;
					break;
				case TExprToken.etLParen:
					
					this.NextToken();
					Result = this.ParseOrExpr();
					// The ")" is only checked here; the NextToken at the end of the method
					// consumes it.
					if (this.token != TExprToken.etRParen)
					{
						Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprNoRParen"), new object[]{this.CurrentTokenText()}, null);
					}
					
					break;
				default:
					Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprExpected"), new object[]{this.CurrentTokenText()}, null);
					Result = null;
					break;
			}
			
			this.NextToken();
			return Result;
		}
		
		/// <summary>
		/// Gives the text of the current token for error messages. When position equals tokenStart
		/// nothing was scanned and the SExprNothing resource is used. Otherwise the call takes
		/// position - tokenStart characters from tokenStart (tokenStart 5 and position 8 give
		/// three), and the result is wrapped in single quotes.
		/// </summary>
		internal string CurrentTokenText()
		{
			string Result;
			if (this.position == this.tokenStart)
			{
				Result = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprNothing");
			}
			else
			{
				Result = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(this.exprText, this.tokenStart, this.position - this.tokenStart);
				Result = "'" + Result + "'";
			}
			
			return Result;
		}
		
		/// <summary>
		/// Only a symbol token can match, and the comparison ignores case. So a quoted literal 'or'
		/// is never taken as the OR keyword.
		/// </summary>
		internal bool MatchesKeyword(string keyword)
		{
			bool Result;
			Result = (this.token == TExprToken.etSymbol && SysUtils.Unit.CompareText(this.tokenText, keyword) == 0);
			return Result;
		}
		
		/// <summary>
		/// Case-insensitive test against a fixed list of twenty names; any other name followed by
		/// "(" is not a function.
		/// </summary>
		internal bool IsFunctionName(string name)
		{
			bool Result;
			Result = (SysUtils.Unit.CompareText(name, "UPPER") == 0 || SysUtils.Unit.CompareText(name, "LOWER") == 0 || SysUtils.Unit.CompareText(name, "SUBSTRING") == 0 || SysUtils.Unit.CompareText(name, "TRIM") == 0 || SysUtils.Unit.CompareText(name, "TRIMLEFT") == 0 || SysUtils.Unit.CompareText(name, "TRIMRIGHT") == 0 || SysUtils.Unit.CompareText(name, "YEAR") == 0 || SysUtils.Unit.CompareText(name, "MONTH") == 0 || SysUtils.Unit.CompareText(name, "DAY") == 0 || SysUtils.Unit.CompareText(name, "HOUR") == 0 || SysUtils.Unit.CompareText(name, "MINUTE") == 0 || SysUtils.Unit.CompareText(name, "SECOND") == 0 || SysUtils.Unit.CompareText(name, "GETDATE") == 0 || SysUtils.Unit.CompareText(name, "DATE") == 0 || SysUtils.Unit.CompareText(name, "TIME") == 0 || SysUtils.Unit.CompareText(name, "SUM") == 0 || SysUtils.Unit.CompareText(name, "MIN") == 0 || SysUtils.Unit.CompareText(name, "MAX") == 0 || SysUtils.Unit.CompareText(name, "AVG") == 0 || SysUtils.Unit.CompareText(name, "COUNT") == 0);
			return Result;
		}
		
		/// <summary>
		/// Sets the node's type and scope from its name and arguments. The default ftString is kept
		/// for UPPER, LOWER, SUBSTRING, TRIM, TRIMLEFT and TRIMRIGHT. Every function except
		/// COUNT(*) and GETDATE needs at least one argument. For example, SUM(Price) gives ftFloat
		/// with aggregate scope, and UPPER(Name) gives ftString with Name's field scope.
		/// </summary>
		internal void ResolveFunctionType(TExprNode node)
		{
			node.FDataType = TFieldType.ftString;
			string funcName;
			funcName = Variants.Unit.VarToStr(node.FData);
			if (SysUtils.Unit.CompareText(funcName, "COUNT(*)") != 0 && SysUtils.Unit.CompareText(funcName, "GETDATE") != 0)
			{
				if (node.FArgs == null || node.FArgs.Count == 0)
				{
					Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprTypeMis"), null);
				}
			}
			
			// By default the scope follows the first argument; the branches below override it.
			if (node.FArgs != null && node.FArgs.Count > 0)
			{
				TExprNode firstArg = node.FArgs.get_Items(0) as TExprNode;
				node.FScopeKind = firstArg.FScopeKind;
			}
			
			if (SysUtils.Unit.CompareText(funcName, "SUM") == 0 || SysUtils.Unit.CompareText(funcName, "AVG") == 0)
			{
				node.FDataType = TFieldType.ftFloat;
				node.FScopeKind = TExprScopeKind.skAgg;
			}
			else
			{
				if (SysUtils.Unit.CompareText(funcName, "MIN") == 0 || SysUtils.Unit.CompareText(funcName, "MAX") == 0)
				{
					// MIN and MAX return the type of their first argument.
					TExprNode firstArg = node.FArgs.get_Items(0) as TExprNode;
					node.FDataType = firstArg.FDataType;
					node.FScopeKind = TExprScopeKind.skAgg;
				}
				else
				{
					if (SysUtils.Unit.CompareText(funcName, "COUNT") == 0 || SysUtils.Unit.CompareText(funcName, "COUNT(*)") == 0)
					{
						node.FDataType = TFieldType.ftInteger;
						node.FScopeKind = TExprScopeKind.skAgg;
					}
					else
					{
						if (SysUtils.Unit.CompareText(funcName, "YEAR") == 0 || SysUtils.Unit.CompareText(funcName, "MONTH") == 0 || SysUtils.Unit.CompareText(funcName, "DAY") == 0 || SysUtils.Unit.CompareText(funcName, "HOUR") == 0 || SysUtils.Unit.CompareText(funcName, "MINUTE") == 0 || SysUtils.Unit.CompareText(funcName, "SECOND") == 0)
						{
							node.FDataType = TFieldType.ftInteger;
							TExprNode firstArg = node.FArgs.get_Items(0) as TExprNode;
							node.FScopeKind = firstArg.FScopeKind;
						}
						else
						{
							if (SysUtils.Unit.CompareText(funcName, "GETDATE") == 0)
							{
								node.FDataType = TFieldType.ftDateTime;
								// GETDATE takes no field input, so it counts as a constant.
								node.FScopeKind = TExprScopeKind.skConst;
							}
							else
							{
								if (SysUtils.Unit.CompareText(funcName, "DATE") == 0)
								{
									node.FDataType = TFieldType.ftDate;
									TExprNode firstArg = node.FArgs.get_Items(0) as TExprNode;
									node.FScopeKind = firstArg.FScopeKind;
								}
								else
								{
									if (SysUtils.Unit.CompareText(funcName, "TIME") == 0)
									{
										node.FDataType = TFieldType.ftTime;
										TExprNode firstArg = node.FArgs.get_Items(0) as TExprNode;
										node.FScopeKind = firstArg.FScopeKind;
									}
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Picks the result type of + - * / from the operand types. The cases are tried in order
		/// and the first match wins; any other combination raises SExprTypeMis. Two operands that
		/// pass IsStringFieldType give ftFloat; two text operands joined by + give ftString; a date
		/// minus a date gives ftFloat.
		/// </summary>
		internal void ResolveArithmeticType(TExprNode node)
		{
			if (Unit.IsStringFieldType(node.FLeft.FDataType) && Unit.IsStringFieldType(node.FRight.FDataType))
			{
				node.FDataType = TFieldType.ftFloat;
			}
			else
			{
				TFieldType leftType = node.FLeft.FDataType;
				TFieldType rightType = node.FRight.FDataType;
				bool leftIsText = leftType == TFieldType.ftString || (leftType >= TFieldType.ftFixedChar && leftType <= TFieldType.ftWideString || leftType == TFieldType.ftGuid);
				bool rightIsText = rightType == TFieldType.ftString || (rightType >= TFieldType.ftFixedChar && rightType <= TFieldType.ftWideString || rightType == TFieldType.ftGuid);
				if (leftIsText && rightIsText && node.FOperator == TCANOperator.coADD)
				{
					node.FDataType = TFieldType.ftString;
				}
				else if (Unit.IsDateTimeFieldType(node.FLeft.FDataType) && Unit.IsStringFieldType(node.FRight.FDataType) && node.FOperator == TCANOperator.coADD)
				{
					node.FDataType = TFieldType.ftDateTime;
				}
				else if (Unit.IsDateTimeFieldType(node.FLeft.FDataType) && Unit.IsStringFieldType(node.FRight.FDataType) && node.FOperator == TCANOperator.coSUB)
				{
					node.FDataType = node.FLeft.FDataType;
				}
				else if (Unit.IsDateTimeFieldType(node.FLeft.FDataType) && Unit.IsDateTimeFieldType(node.FRight.FDataType) && node.FOperator == TCANOperator.coSUB)
				{
					node.FDataType = TFieldType.ftFloat;
				}
				else if (leftIsText && Unit.IsDateTimeFieldType(node.FRight.FDataType) && node.FOperator == TCANOperator.coSUB)
				{
					// For text minus a date, the text operand is retyped to that date type and the
					// difference is ftFloat.
					node.FLeft.FDataType = node.FRight.FDataType;
					node.FDataType = TFieldType.ftFloat;
				}
				else if (leftIsText && Unit.IsStringFieldType(node.FRight.FDataType) && node.FLeft.FKind == TExprNodeKind.enConst)
				{
					node.FLeft.FDataType = TFieldType.ftDateTime;
				}
				else
				{
					Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprTypeMis"), null);
				}
			}
		}
		
		/// <summary>
		/// Combines the children's scopes into the node's. A leaf, with both children null, keeps
		/// its own scope, and a unary node copies its left child's scope. A binary node mixing
		/// field and aggregate, as in Price + SUM(Price), raises SExprBadScope. Otherwise two
		/// constants give constant, any aggregate gives aggregate, and any field gives field.
		/// </summary>
		internal void ResolveNodeScope(TExprNode node, TExprNode left, TExprNode right)
		{
			if (left != null || right != null)
			{
				if (right == null)
				{
					node.FScopeKind = left.FScopeKind;
				}
				else
				{
					if (left.FScopeKind == TExprScopeKind.skField && right.FScopeKind == TExprScopeKind.skAgg || left.FScopeKind == TExprScopeKind.skAgg && right.FScopeKind == TExprScopeKind.skField)
					{
						Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprBadScope"), null);
					}
					
					if (left.FScopeKind == TExprScopeKind.skConst && right.FScopeKind == TExprScopeKind.skConst)
					{
						node.FScopeKind = TExprScopeKind.skConst;
					}
					else
					{
						if (left.FScopeKind == TExprScopeKind.skAgg || right.FScopeKind == TExprScopeKind.skAgg)
						{
							node.FScopeKind = TExprScopeKind.skAgg;
						}
						else
						{
							if (left.FScopeKind == TExprScopeKind.skField || right.FScopeKind == TExprScopeKind.skField)
							{
								node.FScopeKind = TExprScopeKind.skField;
							}
						}
					}
				}
			}
		}
		
		public TExprParser(TDataSet DataSet, string Text, TFilterOptions Options, TParserOptions ParserOptions, string FieldName, TBits DepFields, byte[] FieldMap)
		{
			// The caller's array is cloned, and only its first 38 bytes are kept in fieldMap.
			// Array.Copy throws if FieldMap is shorter than 38 bytes.
			FieldMap = (byte[]) FieldMap.Clone();
			this.fieldMap = new byte[38];
			// The decimal separator is read once, at construction.
			this.decimalSeparator = SysUtils.Unit.DecimalSeparator;
			Array.Copy(FieldMap, this.fieldMap, 38);
			this.trueText = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:STextTrue");
			this.falseText = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:STextFalse");
			this.dataSet = DataSet;
			this.depFields = DepFields;
			// This first TFilterExpr gets the cloned FieldMap. SetExprParams replaces it with one
			// built from this.fieldMap.
			this.filterExpr = new TFilterExpr(DataSet, Options, ParserOptions, FieldName, DepFields, FieldMap);
			// Parsing runs here only when the comparison of Text with the empty string is nonzero.
			// Otherwise FilterData stays unset until SetExprParams is called.
			if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Text, "") != 0)
			{
				this.SetExprParams(Text, Options, ParserOptions, FieldName);
			}
		}
		
		/// <summary>
		/// Frees the node builder once. Disposed_ keeps a second call from freeing it again.
		/// </summary>
		public virtual void Dispose()
		{
			if (!this.Disposed_)
			{
				object instance = (object) this.filterExpr;
				SysUtils.Unit.FreeAndNil(ref instance);
				this.filterExpr = instance as TFilterExpr;
				this.Disposed_ = true;
			}
		}
		
		/// <summary>
		/// Parses Text from scratch. The previous TFilterExpr, and the nodes it built, are freed
		/// first. After parsing, the method checks that the whole text was consumed, that aggregate
		/// scope matches poAggregate, and that a plain filter is boolean. It then stores the
		/// encoded tree and its length.
		/// </summary>
		public void SetExprParams(string Text, TFilterOptions Options, TParserOptions ParserOptions, string FieldName)
		{
			this.parserOptions = ParserOptions;
			if (this.filterExpr != null)
			{
				this.filterExpr.Free();
			}
			
			this.filterExpr = new TFilterExpr(this.dataSet, Options, ParserOptions, FieldName, this.depFields, this.fieldMap);
			this.exprText = Text;
			this.position = 1;
			this.fieldName = FieldName;
			// Primes the first token; every parse method expects token to hold the next unconsumed
			// token.
			this.NextToken();
			TExprNode root;
			root = this.ParseOrExpr();
			// Text left after a complete expression, such as "a = 1 b", raises SExprTermination.
			if (this.token != TExprToken.etEnd)
			{
				Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprTermination"), null);
			}
			
			// With poAggregate the root must have aggregate scope, e.g. SUM(Price). Without
			// poAggregate an aggregate root is rejected.
			if ((this.parserOptions & TParserOptions.poAggregate) != 0 && root.FScopeKind != TExprScopeKind.skAgg)
			{
				Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprNotAgg"), null);
			}
			
			if ((this.parserOptions & TParserOptions.poAggregate) == 0 && root.FScopeKind == TExprScopeKind.skAgg)
			{
				Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprNoAggFilter"), null);
			}
			
			// A default expression is a value for FieldName. Text is coerced to a
			// date or boolean field type, and the node is wrapped in an ASSIGN whose left child is
			// the value and whose right child is the field.
			if ((ParserOptions & TParserOptions.poDefaultExpr) != 0)
			{
				TExprNode fieldNode;
				// The field node takes whatever type NewNode gives it for fieldName; the value is
				// then checked against that type.
				fieldNode = this.filterExpr.NewNode(TExprNodeKind.enField, TCANOperator.coNOTDEFINED, Variants.VariantHelper.op_Implicit(this.fieldName), null, null);
				TFieldType rootType = root.FDataType;
				bool rootIsText = rootType == TFieldType.ftString || (rootType >= TFieldType.ftFixedChar && rootType <= TFieldType.ftWideString || rootType == TFieldType.ftGuid);
				// A text value for a date/time or boolean field is retyped to the field's type
				// before the compatibility test.
				if ((Unit.IsDateTimeFieldType(fieldNode.FDataType) && rootIsText) || (fieldNode.FDataType == TFieldType.ftBoolean && rootIsText))
				{
					root.FDataType = fieldNode.FDataType;
				}
				
				// The value and field types are accepted as two date/time types, two
				// IsStringFieldType types, two text types or two booleans. Any other pair raises
				// SExprTypeMis.
				if (!(Unit.IsDateTimeFieldType(fieldNode.FDataType) && Unit.IsDateTimeFieldType(root.FDataType)))
				{
					if (!(Unit.IsStringFieldType(fieldNode.FDataType) && Unit.IsStringFieldType(root.FDataType)))
					{
						TFieldType fieldType = fieldNode.FDataType;
						TFieldType valueType = root.FDataType;
						bool fieldIsText = fieldType == TFieldType.ftString || (fieldType >= TFieldType.ftFixedChar && fieldType <= TFieldType.ftWideString || fieldType == TFieldType.ftGuid);
						bool valueIsText = valueType == TFieldType.ftString || (valueType >= TFieldType.ftFixedChar && valueType <= TFieldType.ftWideString || valueType == TFieldType.ftGuid);
						if (!(fieldIsText && valueIsText) && (fieldNode.FDataType != TFieldType.ftBoolean || root.FDataType != TFieldType.ftBoolean))
						{
							Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprTypeMis"), null);
						}
					}
				}
				
				root = this.filterExpr.NewNode(TExprNodeKind.enOperator, TCANOperator.coASSIGN, Variants.Unit.Unassigned(), root, fieldNode);
			}
			
			// A plain filter must be boolean; with poExtSyntax, a filter such as "Price + 1"
			// raises SExprIncorrect.
			if ((this.parserOptions & TParserOptions.poAggregate) == 0 && (ParserOptions & TParserOptions.poDefaultExpr) == 0 && root.FDataType != TFieldType.ftBoolean)
			{
				Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprIncorrect"), null);
			}
			
			// BufferLength is read after GetFilterData, so DataSize reflects the buffer just
			// built.
			this.filterData = this.filterExpr.GetFilterData(root);
			this.dataSize = this.filterExpr.BufferLength;
		}
		
		/// <summary>
		/// Null until a parse has run.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(false)]
		public byte[] FilterData
		{
			get
			{
				return this.filterData;
			}
		}
		
		[System.ComponentModel.BrowsableAttribute(false)]
		public int DataSize
		{
			get
			{
				return this.dataSize;
			}
		}
		
		/// <summary>
		/// This and the members below forward to TObjectHelper, passing this instance or the given
		/// class handle.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		
		[return:TAliasType(typeof(TClass))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		
		public static string ClassName(ClassHandle Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		
		public static bool ClassNameIs(ClassHandle Self, string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[return:TAliasType(typeof(TClass))]
		public static ClassReference ClassParent(ClassHandle Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		
		public static Type ClassInfo(ClassHandle Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		
		public static bool InheritsFrom(ClassHandle Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		public static MemberInfo MethodAddress(ClassHandle Self, string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		public static string MethodName(ClassHandle Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		
		public object FieldAddress(string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref System.Object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
	}
}

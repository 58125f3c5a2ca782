using Elrevia.Eco.Internal.BoldSQLQuery;
using Elrevia.Eco.Internal.BoldSqlNodes;

// The SQL symbols that the symbol list registers, besides the base and binary symbols and addition: each named as
// the OCL operation it stands for, with the SQL it builds. Written from the list and the binary symbol; an
// operation whose symbol builds no SQL (aggregates, set operations, string length) is refused by the base.
namespace Elrevia.Eco.Internal.BoldSqlSymbols
{
	public class TBSS_Equal : TBSS_BinarySymbol { public override string get_Name() => "="; }
	public class TBSS_NotEqual : TBSS_BinarySymbol { public override string get_Name() => "<>"; }
	public class TBSS_Subtract : TBSS_BinarySymbol { public override string get_Name() => "-"; }
	public class TBSS_Multiply : TBSS_BinarySymbol { public override string get_Name() => "*"; }
	public class TBSS_Divide : TBSS_BinarySymbol { public override string get_Name() => "/"; }
	public class TBSS_Less : TBSS_BinarySymbol { public override string get_Name() => "<"; }
	public class TBSS_Greater : TBSS_BinarySymbol { public override string get_Name() => ">"; }
	public class TBSS_LessEQ : TBSS_BinarySymbol { public override string get_Name() => "<="; }
	public class TBSS_GreaterEQ : TBSS_BinarySymbol { public override string get_Name() => ">="; }
	public class TBSS_Div : TBSS_BinarySymbol { public override string get_Name() => "div"; public override string SQLName => "/"; }
	public class TBSS_Mod : TBSS_BinarySymbol { public override string get_Name() => "mod"; public override string SQLName => "%"; }
	public class TBSS_or : TBSS_BinarySymbol { public override string get_Name() => "or"; public override string SQLName => "OR"; }
	public class TBSS_and : TBSS_BinarySymbol { public override string get_Name() => "and"; public override string SQLName => "AND"; }
	public class TBSS_SQLLike : TBSS_BinarySymbol { public override string get_Name() => "sqlLike"; public override string SQLName => "LIKE"; }

	/// <summary>Exactly one of the two holds: the two tests differ (each written once, so its parameters are too).</summary>
	public class TBSS_xor : TBSS_BinarySymbol { public override string get_Name() => "xor"; public override string SQLName => "<>"; }

	/// <summary>The first does not hold, or the second does.</summary>
	public class TBSS_implies : TBSS_Symbol
	{
		public override string get_Name() => "implies";
		public override void BuildWCFOrQuery(TBoldSqlOperation OperationNode, TBoldSQLNameSpace NameSpace) =>
			OperationNode.WCF = new TBoldSQLWCFBinaryInfix(new TBoldSQLWCFUnary("NOT ", OperationNode.Args[0].RelinquishWCF(), ""), OperationNode.Args[1].RelinquishWCF(), "OR");
	}

	/// <summary>A symbol whose SQL wraps its one argument: an operator or function before it, a test after it.</summary>
	public class TBSS_UnarySymbol : TBSS_Symbol
	{
		protected virtual string Before => SQLName;
		protected virtual string After => "";
		public override void BuildWCFOrQuery(TBoldSqlOperation OperationNode, TBoldSQLNameSpace NameSpace) =>
			OperationNode.WCF = new TBoldSQLWCFUnary(Before, OperationNode.Args[0].RelinquishWCF(), After);
	}

	public class TBSS_not : TBSS_UnarySymbol { public override string get_Name() => "not"; public override string SQLName => "NOT "; }
	public class TBSS_UnaryMinus : TBSS_UnarySymbol { public override string get_Name() => "unaryMinus"; public override string SQLName => "-"; }
	public class TBSS_isNull : TBSS_UnarySymbol { public override string get_Name() => "isNull"; protected override string Before => ""; protected override string After => " IS NULL"; }
	public class TBSS_ToUpper : TBSS_UnarySymbol { public override string get_Name() => "toUpper"; public override string SQLName => "UPPER"; }
	public class TBSS_toLower : TBSS_UnarySymbol { public override string get_Name() => "toLower"; public override string SQLName => "LOWER"; }
	public class TBSS_Length : TBSS_Symbol { public override string get_Name() => "length"; }

	/// <summary>A like test with neither side's case counting.</summary>
	public class TBSS_SQLLikeCaseInsensitive : TBSS_Symbol
	{
		public override string get_Name() => "sqlLikeCaseInsensitive";
		public override void BuildWCFOrQuery(TBoldSqlOperation OperationNode, TBoldSQLNameSpace NameSpace) =>
			OperationNode.WCF = new TBoldSQLWCFBinaryInfix(new TBoldSQLWCFUnary("UPPER", OperationNode.Args[0].RelinquishWCF(), ""), new TBoldSQLWCFUnary("UPPER", OperationNode.Args[1].RelinquishWCF(), ""), "LIKE");
	}

	/// <summary>All objects of a class: a query on its table.</summary>
	public class TBSS_AllInstances : TBSS_Symbol
	{
		public override string get_Name() => "allInstances";
		public override void BuildWCFOrQuery(TBoldSqlOperation OperationNode, TBoldSQLNameSpace NameSpace)
		{
			TBoldSqlTypeNode type = (TBoldSqlTypeNode)OperationNode.Args[0];
			OperationNode.Query = new TBoldSQLQuery(NameSpace) { TopSortedIndex = type.TopSortedIndex };
			OperationNode.Query.AddTable(type.TableName);
		}
	}

	/// <summary>The objects of the collection for which the body holds.</summary>
	public class TBSS_Select : TBSS_Symbol
	{
		public override string get_Name() => "select";
		protected virtual TBoldSQLWCF Condition(TBoldSqlOperation OperationNode) => OperationNode.Args[1].RelinquishWCF();
		public override void BuildWCFOrQuery(TBoldSqlOperation OperationNode, TBoldSQLNameSpace NameSpace)
		{
			TBoldSQLQuery query = OperationNode.Args[0].RelinquishQuery();
			query.AddWCF(Condition(OperationNode));
			OperationNode.Query = query;
		}
	}

	public class TBSS_reject : TBSS_Select
	{
		public override string get_Name() => "reject";
		protected override TBoldSQLWCF Condition(TBoldSqlOperation OperationNode) => new TBoldSQLWCFUnary("NOT ", OperationNode.Args[1].RelinquishWCF(), "");
	}

	/// <summary>The collection in the order of the body's value.</summary>
	public class TBSS_orderby : TBSS_Symbol
	{
		public override string get_Name() => "orderBy";
		protected virtual bool Descending => false;
		public override void BuildWCFOrQuery(TBoldSqlOperation OperationNode, TBoldSQLNameSpace NameSpace)
		{
			TBoldSQLQuery query = OperationNode.Args[0].RelinquishQuery();
			query.AddOrderBy(OperationNode.Args[1].RelinquishWCF(), Descending);
			OperationNode.Query = query;
		}
	}

	public class TBSS_orderDescending : TBSS_orderby { public override string get_Name() => "orderDescending"; protected override bool Descending => true; }

	/// <summary>Whether the object's class is the type (exactly, or one below it for kind-of).</summary>
	public class TBSS_OclIsKindOf : TBSS_Symbol
	{
		public override string get_Name() => "oclIsKindOf";
		protected virtual System.Collections.Generic.List<int> Types(TBoldSqlTypeNode Type) => Type.DbTypes;
		internal TBoldSQLWCF TypeTest(TBoldSQLTableReference Table, TBoldSqlTypeNode Type, TBoldSQLNameSpace NameSpace)
		{
			TBoldSQLWCF test = null;
			foreach (int dbType in Types(Type))
			{
				TBoldSQLWCF one = new TBoldSQLWCFBinaryInfix(new TBoldSQLWCFColumnRef(Table, "BOLD_TYPE"), new TBoldSQLWCFParameter(NameSpace, dbType), "=");
				test = test == null ? one : new TBoldSQLWCFBinaryInfix(test, one, "OR");
			}
			return test;
		}
		public override void BuildWCFOrQuery(TBoldSqlOperation OperationNode, TBoldSQLNameSpace NameSpace) =>
			OperationNode.WCF = TypeTest(OperationNode.Args[0].Table, (TBoldSqlTypeNode)OperationNode.Args[1], NameSpace);
	}

	public class TBSS_OclIsTypeOf : TBSS_OclIsKindOf
	{
		public override string get_Name() => "oclIsTypeOf";
		protected override System.Collections.Generic.List<int> Types(TBoldSqlTypeNode Type) => new System.Collections.Generic.List<int> { Type.DbType };
	}

	/// <summary>The objects of the collection that are of the type.</summary>
	public class TBSS_FilterOnType : TBSS_OclIsKindOf
	{
		public override string get_Name() => "filterOnType";
		public override void BuildWCFOrQuery(TBoldSqlOperation OperationNode, TBoldSQLNameSpace NameSpace)
		{
			TBoldSQLQuery query = OperationNode.Args[0].RelinquishQuery();
			query.AddWCF(TypeTest(query.MainTable, (TBoldSqlTypeNode)OperationNode.Args[1], NameSpace));
			query.TopSortedIndex = OperationNode.Args[1].TopSortedIndex;
			OperationNode.Query = query;
		}
	}

	/// <summary>The object seen as the type: the same row, with the type's members.</summary>
	public class TBSS_OclAsType : TBSS_Symbol
	{
		public override string get_Name() => "oclAsType";
		public override void BuildWCFOrQuery(TBoldSqlOperation OperationNode, TBoldSQLNameSpace NameSpace)
		{
			OperationNode.Table = OperationNode.Args[0].Table;
			OperationNode.RowQuery = OperationNode.Args[0].RowQuery;
			OperationNode.TopSortedIndex = OperationNode.Args[1].TopSortedIndex;
			OperationNode.WCF = OperationNode.Args[0].RelinquishWCF();
		}
	}

	/// <summary>Whether the collection has an object (for which the body holds): an exists test on its query.</summary>
	public class TBSS_Exists : TBSS_Symbol
	{
		public override string get_Name() => "exists";
		protected virtual bool Negated => false;
		protected virtual TBoldSQLWCF Condition(TBoldSqlOperation OperationNode) => OperationNode.Args.Count > 1 ? OperationNode.Args[1].RelinquishWCF() : null;
		public override void BuildWCFOrQuery(TBoldSqlOperation OperationNode, TBoldSQLNameSpace NameSpace)
		{
			// A single end (no query of its own) is empty when its column holds no object.
			if (!OperationNode.Args[0].HasQuery)
			{
				OperationNode.WCF = new TBoldSQLWCFUnary("", OperationNode.Args[0].RelinquishWCF(), Negated ? " IS NULL" : " IS NOT NULL");
				return;
			}
			TBoldSQLQuery query = OperationNode.Args[0].RelinquishQuery();
			query.AddWCF(Condition(OperationNode));
			TBoldSQLWCF exists = new TBoldSQLWCFExists(query, query.MainTable);
			OperationNode.WCF = Negated ? new TBoldSQLWCFUnary("NOT ", exists, "") : exists;
		}
	}

	public class TBSS_NotEmpty : TBSS_Exists { public override string get_Name() => "notEmpty"; }
	public class TBSS_isEmpty : TBSS_Exists { public override string get_Name() => "isEmpty"; protected override bool Negated => true; }

	/// <summary>Whether the body holds for every object of the collection: no object for which it does not.</summary>
	public class TBSS_ForAll : TBSS_Exists
	{
		public override string get_Name() => "forAll";
		protected override bool Negated => true;
		protected override TBoldSQLWCF Condition(TBoldSqlOperation OperationNode) => new TBoldSQLWCFUnary("NOT ", OperationNode.Args[1].RelinquishWCF(), "");
	}

	/// <summary>Whether the collection holds the object: an object of its query with the object's id.</summary>
	public class TBSS_includes : TBSS_Symbol
	{
		public override string get_Name() => "includes";
		public override void BuildWCFOrQuery(TBoldSqlOperation OperationNode, TBoldSQLNameSpace NameSpace)
		{
			TBoldSQLQuery query = OperationNode.Args[0].RelinquishQuery();
			query.AddWCF(new TBoldSQLWCFBinaryInfix(new TBoldSQLWCFColumnRef(query.MainTable, "BOLD_ID"), new TBoldSQLWCFColumnRef(OperationNode.Args[1].Table, "BOLD_ID"), "="));
			OperationNode.WCF = new TBoldSQLWCFExists(query, query.MainTable);
		}
	}

	/// <summary>The number of objects in the collection: a counting sub-query.</summary>
	public class TBSS_Size : TBSS_Symbol
	{
		public override string get_Name() => "size";
		public override void BuildWCFOrQuery(TBoldSqlOperation OperationNode, TBoldSQLNameSpace NameSpace) =>
			OperationNode.WCF = new TBoldSQLWCFSubQuery(OperationNode.Args[0].RelinquishQuery(), "COUNT(*)");
	}

	public class TBSS_Sum : TBSS_Symbol { public override string get_Name() => "sum"; }
	public class TBSS_Average : TBSS_Symbol { public override string get_Name() => "average"; }
	public class TBSS_MinValue : TBSS_Symbol { public override string get_Name() => "minValue"; }
	public class TBSS_Maxvalue : TBSS_Symbol { public override string get_Name() => "maxValue"; }
	public class TBSS_union : TBSS_Symbol { public override string get_Name() => "union"; }
	public class TBSS_Intersection : TBSS_Symbol { public override string get_Name() => "intersection"; }
	public class TBSS_Difference : TBSS_Symbol { public override string get_Name() => "difference"; }
}

using System.Collections.Generic;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldSQLQuery;

// The nodes of an OCL condition as the SQL generation sees them, and the symbols that build each operation's
// SQL. Written from their callers: the SQL symbols, the nodes resolver and the query generator. A node gives a
// where-clause fragment (its WCF: a value or a test) or a query (a collection of objects); a node that stands for
// objects of a class also gives the table row it reads them from.
namespace Elrevia.Eco.Internal.BoldSqlNodes
{
	/// <summary>An operation that can be turned into SQL: it builds its node's WCF or query from those of its arguments.</summary>
	public abstract class TBoldSqlSymbol
	{
		public virtual string get_Name() => "";
		/// <summary>The operator's text in SQL: its name unless it says otherwise.</summary>
		public virtual string SQLName => get_Name();

		/// <summary>A symbol that has no SQL for its operation refuses it: the condition can't be evaluated in the database.</summary>
		public virtual void BuildWCFOrQuery(TBoldSqlOperation OperationNode, TBoldSQLNameSpace NameSpace)
		{
			throw Elrevia.Eco.Internal.BoldSqlNodesResolver.TBoldSqlNodesResolver.NotAllowed(OperationNode.Position, OperationNode.OperationName);
		}

		/// <summary>An iteration's loop variable stands for the objects of the query it iterates over.</summary>
		public virtual void BindLoopVar(TBoldSqlIteration IterationNode) => IterationNode.LoopVar.Bind(IterationNode.Args[0].Query);

		public static string ClassName(ClassReference Self) => TObjectHelper.ClassName(Self);

		public class ts : __na21253d601aa31a4612b438b
		{
			internal static ts bvz = new ts();
			public ts() { FInstanceTypeHandle = typeof(TBoldSqlSymbol).TypeHandle; }
			public virtual object __n44d8890f883820620ec58307() { return null; }
		}
	}

	public class TBoldSqlNode
	{
		public TBoldSQLWCF WCF;
		public TBoldSQLQuery Query;
		/// <summary>For a node that stands for one object: the row it is read from and its class.</summary>
		public TBoldSQLTableReference Table { get => table ?? (table = Join?.Invoke()); set => table = value; }
		TBoldSQLTableReference table;
		/// <summary>An end's row, joined to the query when the row is first asked for (a test of the end's column alone needs none).</summary>
		public System.Func<TBoldSQLTableReference> Join;
		public TBoldSQLQuery RowQuery;
		public int TopSortedIndex = -1;
		public readonly int Position;

		public TBoldSqlNode(int Position) { this.Position = Position; }

		public bool HasQuery => Query != null;

		public TBoldSQLWCF RelinquishWCF()
		{
			TBoldSQLWCF result = WCF;
			WCF = null;
			return result;
		}

		public TBoldSQLQuery RelinquishQuery()
		{
			TBoldSQLQuery result = Query;
			Query = null;
			return result;
		}

		public TBoldSQLTableReference MainTableRef(TBoldSQLQuery Query) => Table ?? Query.MainTable;
	}

	public class TBoldSqlNodeList : List<TBoldSqlNode> { }

	public class TBoldSqlOperation : TBoldSqlNode
	{
		public readonly TBoldSqlNodeList Args = new TBoldSqlNodeList();
		public readonly TBoldSqlSymbol Symbol;
		public readonly string OperationName;

		public TBoldSqlOperation(int Position, string OperationName, TBoldSqlSymbol Symbol) : base(Position)
		{
			this.OperationName = OperationName;
			this.Symbol = Symbol;
		}
	}

	public class TBoldSqlIteration : TBoldSqlOperation
	{
		public readonly TBoldSqlVariableBinding LoopVar;

		public TBoldSqlIteration(int Position, string OperationName, TBoldSqlSymbol Symbol, TBoldSqlVariableBinding LoopVar) : base(Position, OperationName, Symbol)
		{
			this.LoopVar = LoopVar;
		}
	}

	/// <summary>A variable: an iteration's loop variable stands for each object of the query it iterates over.</summary>
	public class TBoldSqlVariableBinding : TBoldSqlNode
	{
		public readonly string VariableName;

		public TBoldSqlVariableBinding(int Position, string VariableName) : base(Position) { this.VariableName = VariableName; }

		public void Bind(TBoldSQLQuery Query)
		{
			RowQuery = Query;
			Table = Query.MainTable;
			TopSortedIndex = Query.TopSortedIndex;
		}
	}

	public class TBoldSqlVariableReference : TBoldSqlNode
	{
		public readonly TBoldSqlVariableBinding Binding;

		public TBoldSqlVariableReference(int Position, TBoldSqlVariableBinding Binding) : base(Position) { this.Binding = Binding; }
	}

	/// <summary>A member of the object its MemberOf node stands for: a column of one of the object's tables.</summary>
	public class TBoldSqlMember : TBoldSqlNode
	{
		public readonly TBoldSqlNode MemberOf;
		public readonly int MemberIndex;
		public readonly string MemberName;

		public TBoldSqlMember(int Position, TBoldSqlNode MemberOf, int MemberIndex, string MemberName) : base(Position)
		{
			this.MemberOf = MemberOf;
			this.MemberIndex = MemberIndex;
			this.MemberName = MemberName;
		}
	}

	/// <summary>A class: its table, and the numbers its objects and those of its subclasses are stored under.</summary>
	public class TBoldSqlTypeNode : TBoldSqlNode
	{
		public string TableName;
		public int DbType;
		public readonly List<int> DbTypes = new List<int>();

		public TBoldSqlTypeNode(int Position, int TopSortedIndex) : base(Position) { this.TopSortedIndex = TopSortedIndex; }
	}

	public class TBoldSqlLiteral : TBoldSqlNode
	{
		public readonly object Value;

		public TBoldSqlLiteral(int Position, object Value) : base(Position) { this.Value = Value; }
	}
}

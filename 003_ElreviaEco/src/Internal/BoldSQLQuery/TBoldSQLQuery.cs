using System.Collections.Generic;
using System.Data;
using Elrevia.Eco.Internal.BoldDBInterfaces;

// The SQL query that an OCL condition is turned into, written from its callers (the SQL symbols, the query
// generator): the tables it reads (each under an alias of the name space), its where-clause fragments (WCFs), its
// order, and the values it takes as parameters.
namespace Elrevia.Eco.Internal.BoldSQLQuery
{
	/// <summary>The aliases and parameter names of one statement: each is given once.</summary>
	public class TBoldSQLNameSpace
	{
		internal int fTables;
		internal readonly List<object> fParams = new List<object>();

		public string NewTableAlias() => "T" + fTables++;

		public string AddParam(object Value)
		{
			fParams.Add(Value);
			return ":P" + (fParams.Count - 1);
		}

		/// <summary>Gives each parameter its value in the query.</summary>
		public void SetParams(IBoldParameterized Query)
		{
			for (int i = 0; i < fParams.Count; i++)
			{
				object value = fParams[i];
				DbType type = value is string ? DbType.String : value is double ? DbType.Double : value is System.DateTime ? DbType.DateTime : DbType.Int32;
				Query.ParamByName("P" + i, type).Value = value;
			}
		}
	}

	/// <summary>A table read under an alias.</summary>
	public class TBoldSQLTableReference
	{
		public readonly string TableName;
		public readonly string Alias;

		public TBoldSQLTableReference(string TableName, string Alias)
		{
			this.TableName = TableName;
			this.Alias = Alias;
		}

		public string Column(string ColumnName) => Alias + "." + ColumnName;
	}

	/// <summary>A where-clause fragment.</summary>
	public abstract class TBoldSQLWCF
	{
		public abstract string SQL { get; }
	}

	/// <summary>A column of a table read by the query.</summary>
	public class TBoldSQLWCFColumnRef : TBoldSQLWCF
	{
		public readonly TBoldSQLTableReference Table;
		public readonly string ColumnName;

		public TBoldSQLWCFColumnRef(TBoldSQLTableReference Table, string ColumnName)
		{
			this.Table = Table;
			this.ColumnName = ColumnName;
		}

		public override string SQL => Table.Column(ColumnName);
	}

	/// <summary>A value, taken as a parameter (cast to an SQL type when one is given).</summary>
	public class TBoldSQLWCFParameter : TBoldSQLWCF
	{
		readonly string name;

		public TBoldSQLWCFParameter(TBoldSQLNameSpace NameSpace, object Value, string CastAs = null)
		{
			name = CastAs == null ? NameSpace.AddParam(Value) : "CAST(" + NameSpace.AddParam(Value) + " AS " + CastAs + ")";
		}

		public override string SQL => name;
	}

	/// <summary>Two fragments joined by an operator, such as "a = b" or "a AND b".</summary>
	public class TBoldSQLWCFBinaryInfix : TBoldSQLWCF
	{
		readonly TBoldSQLWCF left, right;
		readonly string op;

		public TBoldSQLWCFBinaryInfix(TBoldSQLWCF Left, TBoldSQLWCF Right, string Operator)
		{
			left = Left;
			right = Right;
			op = Operator;
		}

		public override string SQL => "(" + left.SQL + " " + op + " " + right.SQL + ")";
	}

	/// <summary>An operator or function before a fragment ("NOT a", "UPPER(a)"), or a test after it ("a IS NULL"); whole in parentheses, as an infix is.</summary>
	public class TBoldSQLWCFUnary : TBoldSQLWCF
	{
		readonly TBoldSQLWCF arg;
		readonly string before, after;

		public TBoldSQLWCFUnary(string Before, TBoldSQLWCF Arg, string After)
		{
			before = Before;
			arg = Arg;
			after = After;
		}

		public override string SQL => "(" + before + "(" + arg.SQL + ")" + after + ")";
	}

	/// <summary>A value a sub-query gives (a count).</summary>
	public class TBoldSQLWCFSubQuery : TBoldSQLWCF
	{
		readonly TBoldSQLQuery query;
		readonly string columns;

		public TBoldSQLWCFSubQuery(TBoldSQLQuery Query, string Columns)
		{
			query = Query;
			columns = Columns;
		}

		public override string SQL => "(" + query.GenerateSQL(columns) + ")";
	}

	/// <summary>Whether a sub-query has a row for the main table's object.</summary>
	public class TBoldSQLWCFExists : TBoldSQLWCF
	{
		readonly TBoldSQLQuery query;
		readonly TBoldSQLTableReference outer;

		public TBoldSQLWCFExists(TBoldSQLQuery Query, TBoldSQLTableReference Outer)
		{
			query = Query;
			outer = Outer;
		}

		public override string SQL => "EXISTS (" + query.GenerateSQL("1") + ")";
	}

	/// <summary>
	/// A query on a class's table (its main table): the objects it selects are the rows of the main table that
	/// every WCF holds for; other tables are joined to it by an id.
	/// </summary>
	public class TBoldSQLQuery
	{
		internal readonly TBoldSQLNameSpace fNameSpace;
		internal readonly List<TBoldSQLTableReference> fTables = new List<TBoldSQLTableReference>();
		internal readonly List<TBoldSQLWCF> fWCFs = new List<TBoldSQLWCF>();
		internal readonly List<string> fOrderBy = new List<string>();
		public TBoldSQLTableReference MainTable;
		public int TopSortedIndex;

		public TBoldSQLQuery(TBoldSQLNameSpace NameSpace)
		{
			fNameSpace = NameSpace;
		}

		public TBoldSQLNameSpace NameSpace => fNameSpace;

		public TBoldSQLTableReference AddTable(string TableName)
		{
			TBoldSQLTableReference table = new TBoldSQLTableReference(TableName, fNameSpace.NewTableAlias());
			fTables.Add(table);
			if (MainTable == null)
				MainTable = table;
			return table;
		}

		/// <summary>The table joined to a column of one already read (its BOLD_ID equal to the column's value), added once.</summary>
		public TBoldSQLTableReference JoinTable(string TableName, TBoldSQLTableReference From, string FromColumn)
		{
			string join = From.Column(FromColumn);
			foreach (TBoldSQLTableReference table in fTables)
				if (table.TableName == TableName && fWCFs.Exists(wcf => wcf.SQL == "(" + table.Column("BOLD_ID") + " = " + join + ")"))
					return table;
			TBoldSQLTableReference joined = AddTable(TableName);
			AddWCF(new TBoldSQLWCFBinaryInfix(new TBoldSQLWCFColumnRef(joined, "BOLD_ID"), new TBoldSQLWCFColumnRef(From, FromColumn), "="));
			return joined;
		}

		public void AddWCF(TBoldSQLWCF WCF)
		{
			if (WCF != null)
				fWCFs.Add(WCF);
		}

		public void AddOrderBy(TBoldSQLWCF WCF, bool Descending) => fOrderBy.Add(WCF.SQL + (Descending ? " DESC" : ""));

		public string GenerateSQL(string Columns)
		{
			string tables = "", where = "";
			foreach (TBoldSQLTableReference table in fTables)
				tables += (tables == "" ? "" : ", ") + table.TableName + " " + table.Alias;
			foreach (TBoldSQLWCF wcf in fWCFs)
				where += (where == "" ? "" : " AND ") + wcf.SQL;
			return "SELECT " + Columns + " FROM " + tables + (where == "" ? "" : " WHERE " + where) + (fOrderBy.Count == 0 ? "" : " ORDER BY " + string.Join(", ", fOrderBy));
		}
	}
}

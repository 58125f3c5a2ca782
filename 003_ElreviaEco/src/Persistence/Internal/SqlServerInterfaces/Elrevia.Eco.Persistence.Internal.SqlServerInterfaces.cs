/*
 * Specialises the connection adapter for SQL Server. It declares that default column values are
 * supported, lists table names from sysobjects with an optional substring filter, and marks
 * parameters nullable through SqlParameter. It also selects at-prefixed parameter naming at
 * construction. Table listing uses a query from GetQuery, which is closed and released in a
 * finally block.
 */
namespace Elrevia.Eco.Persistence.Internal.SqlServerInterfaces
{
	using System.Data.SqlClient;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Configuration;
	using System.ComponentModel.Design.Serialization;
	using global::Elrevia.Eco.Internal.BoldCoreConsts;
	using global::Elrevia.Eco.Internal.BoldBase;
	using global::Elrevia.Eco.Internal.BoldPersistenceHandle;
	using global::Elrevia.Eco.Persistence.Configuration;
	using global::Elrevia.Eco.Internal.BoldPortTemp;
	using global::Elrevia.Vcl.SysUtils;
	using global::Elrevia.Vcl.Classes;
	using global::Elrevia.Vcl.Forms;
	using global::Elrevia.Vcl.Controls;
	using global::Elrevia.Vcl.Graphics;
	using global::Elrevia.Delphi.System;
	using global::Elrevia.Eco.Persistence.Internal.ADONETInterfaces;
	using BoldPMDefs = global::Elrevia.Eco.Internal.BoldPMDefs;
	using BoldDBInterfaces = global::Elrevia.Eco.Internal.BoldDBInterfaces;

	public class SqlConnectionAdapter : AbstractDbConnectionAdapter
	{
		protected internal override bool SupportsDefaultColumnValues()
		{
			return true;
		}
		
		/// <summary>
		/// A pattern of "*" means no filter. With SystemTables false, only rows of type 'U' are
		/// read. A name is kept when the pattern is empty or occurs in it, since Pos returns a
		/// nonzero position; for example, the pattern "Ord" keeps both "Order" and
		/// "CustomerOrders".
		/// </summary>
		protected internal override void AllTableNames(string Pattern, bool SystemTables, StringCollection TableNameList)
		{
			BoldDBInterfaces.IBoldQuery Query;
	        string TNV;
	        if (Pattern == "*")
	          Pattern = "";
	        Query = GetQuery();
	        try
	        {
	            string FilterSQL;
	            FilterSQL = "SELECT name AS TableName FROM sysobjects";
	            if (!SystemTables)
	              FilterSQL = FilterSQL + " WHERE type = 'U'";
	
	            Query.AssignSQLText(FilterSQL);
	            Query.Open();
	            while (!Query.Eof)
	            {
	                // Column 0 is the TableName alias; its value is unboxed to a string.
	                TNV = TBoxedString.UnBox(TBoxedString.ck.bex, Query[0].Value);
	                if (string.IsNullOrEmpty(Pattern) || (global::Elrevia.Delphi.System.Unit.Pos(Pattern, TNV) != 0))
	                  TableNameList.Add(TNV);
	                Query.Next();
	            }
	        }
	        finally
	        {
	            // Runs even when Open or the reading loop throws.
	            Query.Close();
	            ReleaseQuery(ref Query);
	        }
		}
		
		protected internal override void MakeParameterNullable(IDataParameter Parameter)
		{
			SqlParameter SQLParameter;
	        // The cast throws for any parameter that is not a SqlParameter, so this adapter
	        // expects parameters created by SqlClient commands.
	        SQLParameter = (SqlParameter)(object)Parameter;
	        SQLParameter.IsNullable = true;
		}
		public SqlConnectionAdapter(SqlDatabaseConfig SQLDatabaseConfig, IDbConnection DbConnection) : base(SQLDatabaseConfig, DbConnection)
		{
			// Every SQL Server adapter uses the at-prefix parameter mode, set after the base
			// constructor has run.
			ParameterMode = QueryParameterMode.pmAtPrefix;
		}
	}
}

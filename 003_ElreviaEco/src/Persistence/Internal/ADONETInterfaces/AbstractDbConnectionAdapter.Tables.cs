using System.Collections.Specialized;

namespace Elrevia.Eco.Persistence.Internal.ADONETInterfaces
{
	// The calls that TableExists makes and that each connection adapter answers for its provider.
	public abstract partial class AbstractDbConnectionAdapter
	{
		/// <summary>The names of the database's tables matching Pattern (all when empty), system tables too when asked.</summary>
		protected internal abstract void AllTableNames(string Pattern, bool SystemTables, StringCollection TableNameList);

		internal int FExecutedQueries;

		/// <summary>The counts of the commands opened, closed and executed, which the command adapters keep.</summary>
		protected internal int OpenedQueryCount { get { return FOpenedQueries; } set { FOpenedQueries = value; } }
		protected internal int ClosedQueryCount { get { return FClosedQueries; } set { FClosedQueries = value; } }
		protected internal int ExecutedQueryCount { get { return FExecutedQueries; } set { FExecutedQueries = value; } }

		/// <summary>Whether a column may be created with a default value.</summary>
		protected internal virtual bool SupportsDefaultColumnValues() => false;
	}
}

/*
 * Declares what a page-level state manager gives the controls: table lookup by name, parent and
 * child relation queries, physical row counts, and delete and insert counts held in session. It
 * also covers dispatching apply, refresh, error and scroll events and writing posted changes into
 * tables. Most members take the Page, so implementations reach per-request state through it.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Web;
using System.Web.UI;
using Elrevia.Data.Web;

namespace Elrevia.Data.Web {
	public interface IDBPageStateManager {
		int IndexOfTable(string tableName);
		DataSet DataSetFromDataSource(object o);
		bool IsDetailTable(string TableName);
		string FirstParent(string TableName);
		/// <summary>
		/// Only a getter is declared, so callers can read the name through this interface but not
		/// set it.
		/// </summary>
		string DataSourceName {
			get;
		}
		bool UsesHardDeletes(Page page);
		DataRelation GetRelation(Page page, string ParentTableName, string ChildTableName);
		string ParentTableNameForChildTable(string TableName);
		bool IsParentOfChild(string childTable, string possibleParent);
		int GetPhysicalRowCount(Page page, string TableName);
		void ClearSessionChanges(Page page);
		void DoOnApplyChanges(Page page);
		void DoOnRefresh(Page page);
		void DoOnError(Page page);
		void DoOnScroll(string TableName, int currentRow, int priorRow);
		ArrayList GetErrors(Page page);
		ArrayList GetWarnings(Page page);
		void UpdateTables(Page page, ArrayList tables, NameValueCollection changes);
		int GetDeleteCountFromSession(Page page, string TableName, int iToRow);
		int GetInsertCountFromSession(Page page, string TableName, int iToRow);
		/// <summary>
		/// Both arrays come back as out parameters, so an implementation must assign each of them
		/// on every path, even when the table has no parent.
		/// </summary>
		void GetConstraintColumnsForParent(string TableName, out DataColumn[] parentConstraintColumns,
			out DataColumn[] childConstraintColumns);
	}
}

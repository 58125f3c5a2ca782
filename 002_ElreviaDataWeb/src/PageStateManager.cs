using System;
using System.Text;
using System.Data;
using System.IO;
using System.Web;
using System.Resources;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.ComponentModel;
using System.ComponentModel.Design;
namespace Elrevia.Data.Web 
{
	public class PageStateManager 
	{
		/*  This class is the core of the web controls dataset retrival.

			This class maintains enough state in the users session state
			so that records can be retrived on demand using row number or
			as with the grid control, retrived in complete pages.	*/
		private Page m;
		private DBWebDataSource ds;
		private IDBDataSource IDS;
		private IDBPageStateManager DS;
		private int[] iLastRow;
		private int[] iRowCount;
		private int[][] iDeletedRows;
		private int[][] iInsertedRows;
		private int[] iCurrentRow;
		private int iRowIndex;
		private ArrayList aErrors;
		private ArrayList aWarnings;
		private ArrayList aColsProcessed;
		private NameValueCollection lastDelta;
		public	ClientAction clientAction;
		private	int TableCount;
		private bool[] bUpdated;
		private ArrayList TableList;	// tables and views
		private bool[] bHiddenPageRows;
		private bool[] bPostCollectionValuesSet;
		private string sGridKey;
		private bool bEmptyGrid;

		public PageStateManager(Page p, DBWebDataSource ds, string gridIdentifier) 
		{
			m = p;
			this.ds = ds;
			DS = ds;
			IDS = ds;
			iCurrentRow = null;
			clientAction = ClientAction.ecaNone;
			lastDelta = new NameValueCollection();
			iRowIndex = 0;
			TableCount = 999999;
			aErrors = new ArrayList();
			aWarnings = new ArrayList();
			aColsProcessed = new ArrayList();
			// Without AutoRefresh the data source is stored in the session the first time, so
			// later requests reuse the same data.
			if (! ClassUtils.IsDesignTime(m) && ! ds.AutoRefresh && m.Session[DS.DataSourceName + "DBWebControlDataSource"] == null)
			{
				if (ds.DataSource != null)
					m.Session[DS.DataSourceName + "DBWebControlDataSource"] = ds.DataSource;
			}
			sGridKey = gridIdentifier;
			DataSet dataSet = DS.DataSetFromDataSource(this.ds.DataSource);
			TableList = new ArrayList();
			bEmptyGrid = false;
			if (dataSet != null && dataSet.Tables != null)
			{
				// One empty slot per table of the data set; SetTableOrView fills the slots by
				// table index.
				for (int i = 0; i < dataSet.Tables.Count; i++)
				{
					TableList.Add(null);
				}
			}
		}
		public void SetTableOrView(string TableName, object o)
		{
			int i = ds.IndexOfTable(TableName);
			TableList[i] = o;
		}

		public object GetTableOrView(string TableName)
		{
			for (int i = 0; i < TableList.Count; i++)
			{
				if (TableList[i] != null)
				{
					if (TableList[i] is DataView && ((DataView)TableList[i]).Table.TableName == TableName)
						return TableList[i];
					if (TableList[i] is DataTable && ((DataTable)TableList[i]).TableName == TableName)
						return TableList[i];
				}
			}
			return null;
		}

		public bool IsInsertingRow()
		{
			for (int i = 0; i < RelatedTables.Count; i++)
			{
				if (IsInsertingRow(RelatedTables[i].ToString()))
					return true;
			}
			return false;
		}

		public bool IsInsertingRow(string TableName)
		{
			if (ClassUtils.IsDesignTime(m))
				return false;
			return m.Session[TableName + "_InsertingRow"] != null;
		}
		/// Returns the page associated with this PageStateManager instance
		public Page GetPage()
		{
			return m;
		}
		/// Used for debugging purposes only, can be used to insure that objects are
		/// sharing the same PageStateManager
		public bool CheckPage(Page p)
		{
			return (m == p);
		}
		public ArrayList Errors
		{
			get {return aErrors;}
		}

		public ArrayList Warnings
		{
			get {return aWarnings;}
		}

		/// <summary>
		/// Inserts minus deletes up to iToRow; the result is negative when deletes outnumber
		/// inserts.
		/// </summary>
		protected int ChangedRowCount(string TableName, int iToRow)
		{
			/* Compute the number of changed rows by subtracting the
				count of deleted rows from the count of inserted rows */
			return GetInsertCount(TableName, iToRow) - GetDeleteCount(TableName, iToRow);
		}

		/// <summary>
		/// An iToRow of -1 means the whole table; otherwise only entries with an index below iToRow
		/// are counted.
		/// </summary>
		protected int GetInsertCountFromArray(int tableIndex, int iToRow)
		{
			if (iToRow == -1)
				return iInsertedRows[tableIndex].Length;
			int iValue = 0;
			//Count only inserted rows before the row index
			for (int i = 0; i < iInsertedRows[tableIndex].Length; i++)
			{
				if (iInsertedRows[tableIndex][i] < iToRow)
					iValue ++;
			}

			return iValue;
		}

		public int GetInsertCount(string TableName, int iToRow)
		{
			// return count of inserted rows from 0 to iToRow for specified table
			if (ClassUtils.IsDesignTime(m))
				return 0;
			if (iInsertedRows == null)
				SetupCurrentRow();
			int i = ds.IndexOfTable(TableName);
			if (iInsertedRows[i] == null)
				return 0;
			// Detail tables take their counts from the session, not from this array, because their
			// rows depend on the current parent row.
			if (DS.IsDetailTable(TableName))
				return DS.GetInsertCountFromSession(m,TableName,iToRow);

			return GetInsertCountFromArray(i, iToRow);
		}

		/// <summary>
		/// This marks the table as written while returning whether it already was, so only the
		/// first call for a table returns false.
		/// </summary>
		public bool GetPageFieldsWritten(string TableName) 
		{
			/*  return true if HTML fields have been written to the output file.
				Also set it to true so next call, it will return true for same
				table.  The web control performs certain logic only on first pass.
				One way to indicate that it already processed table.	*/
			bool bWritten = false;
			int i = ds.IndexOfTable(TableName);
			if (i >= 0)
			{
				bWritten = HiddenRowsSet[i];
				bHiddenPageRows[i] = true;
			}
			return bWritten;
		}

		public bool GetDatasetUpdated(string TableName)
		{
			int i = ds.IndexOfTable(TableName);
			return (i >= 0 && DatasetUpdated[i] );
		}

		public bool GetPostCollectionValuesSet(string TableName)
		{
			int i = ds.IndexOfTable(TableName);
			return (i >= 0 && PostCollectionValuesSet[i] );
		}

		public void SetDatasetUpdated(string TableName, bool value)
		{
			int i = ds.IndexOfTable(TableName);
			if (i >= 0)
				DatasetUpdated[i] = value;
		}

		/// <summary>
		/// The loop stops once the count of live rows passes iToRow, so iRowAdjusted is iToRow plus
		/// the deleted rows met before that point.
		/// </summary>
		protected int AddDeletedToRowCount(string TableName, int iToRow)
		{
			/* Find the Physical row count for a displayed row index by taking
				deleted records into account.
				Example: if the displayed index is 2, but the deleted rows are
				1 and 2, then the physical row count is 4.	*/
			int iRowCount = 0;
			int iRowAdjusted = iToRow;
			// need to count from zero because rows can be deleted in the middle
			int RowCount = GetRowCount(TableName);
			// The walk starts at 0 because deletions can be anywhere before the target, not only
			// at the end.
			for (int i = 0; i < RowCount; i++)
			{
				if (! IsRowDeleted(TableName, i))
					iRowCount++;
				else
					iRowAdjusted++;
				if (iRowCount > iToRow)
					break;
			}
			return iRowAdjusted;
		}

		protected int GetDeleteCountFromArray(int tableIndex, int iToRow)
		{
			int iValue = 0;
			if (iToRow == -1)
				return iDeletedRows[tableIndex].Length;
			else
			{
				//Count only deleted rows before the row index
				for (int i = 0; i < iDeletedRows[tableIndex].Length; i++)
				{
					if (iDeletedRows[tableIndex][i] < iToRow)
						iValue ++;
				}
			}
			return iValue;
		}

		public int GetDeleteCount(string TableName, int iToRow)
		{
			// return count of deleted rows from 0 to iToRow for specified table
			int iValue = 0;
			if (ClassUtils.IsDesignTime(m))
				return iValue;
			int i = ds.IndexOfTable(TableName);
			if (iDeletedRows[i] == null) 
				return iValue;
			if (DS.IsDetailTable(TableName))
				return DS.GetDeleteCountFromSession(m,TableName,iToRow);

			return GetDeleteCountFromArray(i, iToRow);
		}

		public int[] CurrentRow
		{
			get {
				if (iCurrentRow == null)
					SetupCurrentRow();
				return iCurrentRow;
			}
		}

		public int[] RowCount
		{
			get {
				if (iRowCount == null)
					SetupCurrentRow();
				return iRowCount;
			}
		}

		public int[] GetDeleteRows(string TableName)
		{
			if (iDeletedRows == null)
				SetupCurrentRow();
			int i = ds.IndexOfTable(TableName);
			return iDeletedRows[i];
		}

		public bool IsRowDeleted(string TableName, int iRow)
		{
			// Does the current row belong to the deleted rows
			string sKey = ClassUtils.GenKeyName("DbxDelta", TableName, iRow, 0, null, RegularizeParentRows(TableName)) + "dbxDelete";
			return m.Session[sKey] != null;
		}

		public bool IsRowInserted(string TableName, int iRow)
		{
			// Does the current row belong to the inserted rows
			string sKey = ClassUtils.GenKeyName("DbxDelta", TableName, iRow, 0, null, RegularizeParentRows(TableName)) + "dbxInsert";
			return m.Session[sKey] != null;
		}

		protected void AddDeletedRow(string TableName, int value)
		{
			// Add a deleted row index to the deleted rows array
			if (iDeletedRows == null)
				SetupCurrentRow();
			int i = ds.IndexOfTable(TableName);
			if (iDeletedRows[i] == null)
			{
				iDeletedRows[i] = new int[1];
				iDeletedRows[i][0] = value;
			}
			else
			{
				int[] tmpArray = new int[iDeletedRows[i].Length + 1];
				for (int iCount = 0; iCount < iDeletedRows[i].Length; iCount++)
					tmpArray[iCount] = iDeletedRows[i][iCount];
				tmpArray[iDeletedRows[i].Length] = value;
				iDeletedRows[i] = tmpArray;
			}
		}

		protected void AddInsertedRow(string TableName, int value)
		{
			// Add an inserted row index to the inserted rows array
			if (iInsertedRows == null)
				SetupCurrentRow();
			int i = ds.IndexOfTable(TableName);
			if (iInsertedRows[i] == null)
			{
				iInsertedRows[i] = new int[1];
				iInsertedRows[i][0] = value;
			}
			else
			{
				int[] tmpArray = new int[iInsertedRows[i].Length + 1];
				for (int iCount = 0; iCount < iInsertedRows[i].Length; iCount++)
					tmpArray[iCount] = iInsertedRows[i][iCount];
				tmpArray[iInsertedRows[i].Length] = value;
				iInsertedRows[i] = tmpArray;
			}
		}

		protected void RemoveDelRow(int index, int iRemove)
		{
			if (iDeletedRows == null) SetupCurrentRow();
			// iRemove must be a valid position; the copy shifts every later element down by one.
			int[] tmpArray = new int[iDeletedRows[index].Length - 1];
			int iOffset = 0;
			for (int i = 0; i < iDeletedRows[index].Length; i++)
			{
				if (i != iRemove)
					tmpArray[i - iOffset] = iDeletedRows[index][i];
				else
					iOffset = 1;
			}
			iDeletedRows[index] = tmpArray;
		}

		protected void RemoveInsRow(int index, int iRemove)
		{
			if (iInsertedRows == null) SetupCurrentRow();
			int[] tmpArray = new int[iInsertedRows[index].Length - 1];
			int iOffset = 0;
			for (int i = 0; i < iInsertedRows[index].Length; i++)
			{
				if (i != iRemove)
					tmpArray[i - iOffset] = iInsertedRows[index][i];
				else
					iOffset = 1;
			}
			iInsertedRows[index] = tmpArray;
		}

		protected void RemoveDeletedRow(string TableName, int iRow)
		{
			// Remove row from the specified tables deleted rows
			if (iDeletedRows == null)
				return;
			int i = ds.IndexOfTable(TableName);
			if (iDeletedRows[i] == null)
				return;
			for (int j = 0; j < iDeletedRows[i].Length; j++)
			{
				// The loop keeps going after a removal, so the element that moves into position j
				// is skipped.
				if (iDeletedRows[i][j] == iRow)
					RemoveDelRow(i, j);
			}
		}

		protected void RemoveInsertedRow(string TableName, int iRow)
		{
			// Remove row from the specified tables inserted rows
			if (iInsertedRows == null)
				return;
			int i = ds.IndexOfTable(TableName);
			if (iInsertedRows[i] == null)
				return;
			// Only the first match is removed, because the same insert index is not expected more
			// than once.
			for (int j = 0; j < iInsertedRows[i].Length; j++)
			{
				if (iInsertedRows[i][j] == iRow)
				{
					RemoveInsRow(i, j);
					return;
				}
			}
		}
		public void RemoveDeletedRows(string TableName)
		{
			if (iDeletedRows == null)
				return;
			int i = ds.IndexOfTable(TableName);
			if (iDeletedRows[i] == null)
				return;
			iDeletedRows[i] = null;
		}

		public void RemoveInsertedRows(string TableName)
		{
			if (iInsertedRows == null)
				return;
			int i = ds.IndexOfTable(TableName);
			if (iInsertedRows[i] == null)
				return;
			iInsertedRows[i] = null;
		}

		protected int[] LastRow
		{
			get {
				if (iLastRow == null)
					SetupCurrentRow();
				return iLastRow;
			}
		}

		private void DeletedSessionRows(string TableName)
		{
			// Reconstruct the deleted rows from session variables for the specified table
			if (ClassUtils.IsDesignTime(m)) return;
			for (int i = 0; i < m.Session.Count; i++)
			{
				string sKey = m.Session.Keys[i];
				if ((sKey.StartsWith("DbxDelta") && sKey.IndexOf("dbxDelete") > 0) ||
					(sKey.StartsWith("DbxDelta") && sKey.IndexOf("dbxInsert") > 0))
				{
					string sTableName;
					int iRow, iColumn;
					string sColumn;
					ClassUtils.GetRowColFromKey(sKey, out sTableName, out iRow, out iColumn, out sColumn);
					if (sTableName == TableName) 
					{
						if (sKey.IndexOf("dbxDelete") > 0)
							AddDeletedRow(TableName, iRow);
						else
							AddInsertedRow(TableName, iRow);
					}
				}
			}
		}

		/// <summary>
		/// The arrays are rebuilt from session state: the current row and row count from their
		/// session keys, and the inserted and deleted indexes from the DbxDelta keys. When no count
		/// is stored, it is taken from the data and includes pending inserts.
		/// </summary>
		protected void SetupCurrentRow()
		{
			// Allocate and initialize arrays containing the row information for all the tables
			DataSet dataSet = DS.DataSetFromDataSource(ds.DataSource);
			if (dataSet != null && dataSet.Tables.Count > 0)
			{
				iCurrentRow = new int[dataSet.Tables.Count];
				iRowCount = new int[dataSet.Tables.Count];
				iLastRow = new int[dataSet.Tables.Count];
				iDeletedRows = new int[dataSet.Tables.Count][];
				iInsertedRows = new int[dataSet.Tables.Count][];
				for (int i = 0; i < (iCurrentRow.Length); i++)
				{
					// At design time there is no session, so every table starts at row 0.
					if (ClassUtils.IsDesignTime(m) || m.Session[dataSet.Tables[i].TableName + "RowIndex"] == null)
						iCurrentRow[i] = 0;
					else
						iCurrentRow[i] = Int32.Parse(m.Session[dataSet.Tables[i].TableName + "RowIndex"].ToString());
					iLastRow[i] = 0;
					iDeletedRows[i]	= null;
					iInsertedRows[i] = null;
					DeletedSessionRows(dataSet.Tables[i].TableName);
					if (! ClassUtils.IsDesignTime(m) && m.Session[dataSet.Tables[i].TableName + "RowCount"] != null)
						iRowCount[i] = Int32.Parse(m.Session[dataSet.Tables[i].TableName + "RowCount"].ToString());
					else if ((ds.DataSource is DataView) && ((DataView)ds.DataSource).Table.TableName == dataSet.Tables[i].TableName)
						iRowCount[i] = ((DataView)ds.DataSource).Count;
					else
					{
						if (DS.IsDetailTable(dataSet.Tables[i].TableName))
							iRowCount[i] = GetChildRowCount(dataSet.Tables[i].TableName) + GetInsertCount(dataSet.Tables[i].TableName, -1);
						else	// master
							iRowCount[i] = dataSet.Tables[i].Rows.Count + GetInsertCount(dataSet.Tables[i].TableName, -1);
					}
				}
			}

		}

		protected ArrayList RelatedTables
		{
			get {
				return ds.RelatedTables;
			}
		}

		protected bool[] HiddenRowsSet
		{
			get {
				if (bHiddenPageRows == null && ds.RelatedTables != null)
				{
					bHiddenPageRows = new bool[ds.RelatedTables.Count];
					for (int i = 0; i < bHiddenPageRows.Length; i++)
						bHiddenPageRows[i] = false;
				}
				return bHiddenPageRows;
			}
		}

		protected bool[] DatasetUpdated
		{
			get {
				if (bUpdated == null && ds.RelatedTables != null)
				{
					bUpdated = new bool[ds.RelatedTables.Count];
					for (int i = 0; i < bUpdated.Length; i++)
						bUpdated[i] = false;
				}
				return bUpdated;
			}
		}

		protected bool[] PostCollectionValuesSet
		{
			get {
				if (bPostCollectionValuesSet == null && ds.RelatedTables != null)
				{
					bPostCollectionValuesSet = new bool[ds.RelatedTables.Count];
					for (int i = 0; i < bPostCollectionValuesSet.Length; i++)
						bPostCollectionValuesSet[i] = false;
				}
				return bPostCollectionValuesSet;
			}
		}

		public int GetRowCount(string TableName)
		{
			for (int i = 0; i < RelatedTables.Count; i++)
			{
				if (TableName == RelatedTables[i].ToString())
					return RowCount[i];
			}

			return -1;
		}

		public void SetRowCount(string TableName, int value)
		{
			for (int i = 0; i < RelatedTables.Count; i++)
			{
				if (TableName == RelatedTables[i].ToString())
				{
					// Negative counts are stored as 0.
					if (value < 0)
						value = 0;
					RowCount[i] = value;
					if (! ClassUtils.IsDesignTime(m))
						m.Session[TableName + "RowCount"] = value;
					break;
				}
			}
		}

		public int getCurrentRow(string TableName)
		{
			// Get the current row
			int value = -1;
			for (int i = 0; i < RelatedTables.Count; i++)
			{
				if (RelatedTables[i].ToString() == TableName)
				{
					value = CurrentRow[i];
					break;
				}
			}
			return value;
		}

		public int getFirstParentRow(string TableName)
		{
			// Get the current row of the first parent
			int value = -1;
			string parentName = DS.FirstParent(TableName);
			value = getCurrentRow(parentName);
			return value;
		}

		public int getLastRow(string TableName)
		{
			// Get the last row of the page
			for (int i = 0; i < RelatedTables.Count; i++)
			{
				if (RelatedTables[i].ToString() == TableName)
					return LastRow[i];
			}
			return -1;
		}

		public void setCurrentRow(string TableName, int value)
		{
			// Set the current row
			for (int i = 0; i < RelatedTables.Count; i++)
			{
				if (RelatedTables[i].ToString() == TableName)
				{
					CurrentRow[i] = value;
					if (! ClassUtils.IsDesignTime(m))
						m.Session[TableName + "RowIndex"] = value;
					break;
				}
			}
		}

		public void setLastRow(string TableName, int value)
		{
			/*  set the upper row for the grid page.
				- inline controls just use whatever number is on the page.
				- grid control uses upper value to display arbitrary pages */
			for (int i = 0; i < RelatedTables.Count; i++)
			{
				if (RelatedTables[i].ToString() == TableName)
				{
					LastRow[i] = value;
					break;
				}
			}
		}

		protected int CalcRowCount(string TableName)
		{
			// Calculate the row count.
			object tableOrView = IDS.GetTableOrView(m, TableName, true);
			if (tableOrView != null)
			{
				if (tableOrView is DataTable)
					return ((DataTable)tableOrView).Rows.Count;
				else if (tableOrView is DataView)
					return ((DataView)tableOrView).Count;
			}
			return -1;
		}

		protected int GetChildRowCount(string TableName)
		{
			/* Find the number of rows for computing the detail physical row count.
				Deleted rows are added if hard deletes are being used.
			*/
			int iCount = CalcRowCount(TableName);
			// If hard deletes are being used, count deleted records
			if (DS.UsesHardDeletes(m))
				iCount += GetDeleteCount(TableName, -1);
			return iCount;
		}

		/// <summary>
		/// For each level of child tables, the child's current row is saved as its LastRow in the
		/// session before being changed. A new master row empties the child (row -1, count 0);
		/// otherwise the child count comes from its view.
		/// </summary>
		protected void AdjustChildCurrentRow(string TableName, bool bNewRow)
		{
			// Adjust detail table rows if master is new row or null row (deleting all)
			DataRelation dr = DS.GetRelation(m, TableName, "");
			while (dr != null)
			{
				DataTable dayOne = dr.ChildTable;
				m.Session[dayOne.TableName + "LastRow"] = getCurrentRow(dayOne.TableName);
				if (bNewRow)
				{
					setCurrentRow(dayOne.TableName, -1);
					SetRowCount(dayOne.TableName, 0);
				}
				else 
				{
					DataView dv = IDS.GetTableOrView(m, dayOne.TableName, true) as DataView;
					if (dv != null)
						SetRowCount(dayOne.TableName, dv.Count);
					if (GetRowCount(dayOne.TableName) <= 0)
						setCurrentRow(dayOne.TableName, -1);
					else if (DS.UsesHardDeletes(m))
						setCurrentRow(dayOne.TableName, 0);
					else
						ResetCurrentRow(0, dayOne.TableName, 1);
				}
				// This walks down one child relation per level until a table has no child.
				dr = DS.GetRelation(m, dayOne.TableName, "");
			}
		}

		public void ResetCurrentRow(int iRow, string TableName, int iDirection)
		{
			/*  The current row is not allowed to be a deleted row.  If hard deletes
				are being used, the physical count will not reflect the correct number
				of rows, set the current row above or below depending on the past
				action.	 */
			bool bDetailTable = DS.IsDetailTable(TableName);
			bool bUsesDeletions = DS.UsesHardDeletes(m);
			int iCurrRowCount = GetRowCount(TableName);
			// With no rows left after deletes, the current row becomes -1. The exception is a
			// detail table with hard deletes and a nonzero count, because its physical count still
			// includes the deleted rows.
			if (iCurrRowCount - GetDeleteCount(TableName, -1) <= 0)
			{
				if (bDetailTable && bUsesDeletions && iCurrRowCount != 0)
				{
					// go ahead and reset
				}
				else
				{
					setCurrentRow(TableName, -1);
					return;
				}
			}
			// Out-of-range starting rows wrap: past the end goes to 0, below 0 goes to the last
			// row.
			if (iRow >= iCurrRowCount)
				iRow = 0;
			else if (iRow < 0)
				iRow = iCurrRowCount - 1;
			bool didWrap = false;
			// The loop steps in iDirection past deleted rows. It may wrap once; a second wrap
			// means every row is deleted and the result is -1. For example, with 3 rows, rows 1
			// and 2 deleted, a start of 1 and direction 1, it goes 1, then 2, then 3 wraps to 0,
			// and row 0 is used.
			while ((iRow >= 0) && IsRowDeleted(TableName, iRow))
			{
				iRow = iRow + iDirection;
				if (iRow >= iCurrRowCount || iRow < 0)
				{
					if (didWrap)
						iRow = -1;
					else
					{
						if (iRow < 0)
							iRow = iCurrRowCount - 1;
						else
							iRow = 0;
						didWrap = true;
					}
				}
			}
			setCurrentRow(TableName, iRow);
		}

		private string RowColPostCollectionKey(string sTableName, int rowIndex)
		{
			string sSearchKey = ClassUtils.GetStartKeyName("DbxDelta", sTableName, Convert.ToString(rowIndex), 0);
			for (int i = 0; i < m.Session.Count; i++)
			{
				string sKey = m.Session.Keys[i];
				if (sKey.StartsWith(sSearchKey) && sKey.IndexOf("dbxInsert") > 0)
				{
					return sKey;
				}
			}
			return null;
		}

		/// <summary>
		/// Every row after iRow moves down by one and the entries for iRow itself are dropped. All
		/// DbxDelta keys are removed and then re-added, because a key cannot be renamed in place
		/// and the session cannot be changed while it is being enumerated.
		/// </summary>
		protected void AdjustDeltaRows(string TableName, int iRow)
		{
			//  Adjust the row indexes since a table was renavigated.
			ArrayList removeItems = new ArrayList();
			string tableName;
			int iRowCur, iColumn;
			string sColumn;
			int httpKeysCount = m.Session.Count;
			NameValueCollection addItems = new NameValueCollection();
			// The count is taken once before the loop, because the session is only changed after
			// the loop ends.
			for (int i = 0; i < httpKeysCount; i++)
			{
				string sKey = m.Session.Keys[i];
				if (sKey.StartsWith("DbxDelta"))
				{
					string sKeyValue = m.Session[i].ToString();
					ArrayList parentRows = ClassUtils.GetRowColFromKey(sKey, out tableName, out iRowCur, out iColumn, out sColumn);
					if (tableName == TableName && iRowCur > iRow)
					{
						removeItems.Add(sKey);
						string newKey = ClassUtils.GenKeyName("DbxDelta", TableName, iRowCur - 1, iColumn, sColumn, parentRows);
						addItems.Add(newKey, sKeyValue);
						if (sKey.IndexOf("dbxDelete") > 0)
						{
							// The in-memory delete and insert arrays get the same shift as the
							// session keys, so both stay in step.
							RemoveDeletedRow(TableName, iRowCur);
							AddDeletedRow(TableName, iRowCur - 1);
						}
						else if (sKey.IndexOf("dbxInsert") > 0)
						{
							RemoveInsertedRow(TableName, iRowCur);
							AddInsertedRow(TableName, iRowCur - 1);
						}
					}
					else if (tableName != TableName || iRowCur != iRow)
					{
						removeItems.Add(sKey);
						addItems.Add(sKey, sKeyValue);
					}
					else
						removeItems.Add(sKey);
				}
			}
			for (int i = 0; i < removeItems.Count; i++)
			{
				m.Session.Remove(removeItems[i].ToString());
			}
			for (int i = 0; i < addItems.Count; i++)
			{
				m.Session.Add(addItems.Keys[i], addItems.Get(i));
			}
		}

		/// <summary>
		/// An inserted row that is removed is dropped from the session and the rows after it are
		/// renumbered; the current row then moves to a neighbour, upward when possible.
		/// </summary>
		protected void UpdateForRemovedKey(Page page, string TableName, int iRow)
		{
			string insertKey = RowColPostCollectionKey(TableName, iRow);
			if (insertKey != null)
			{
				DeleteInsertKey(insertKey, TableName, iRow);
				AdjustDeltaRows(TableName, iRow);
			}
			if (iRow > 0)
				ResetCurrentRow(iRow - 1, TableName, -1);
			else
				ResetCurrentRow(iRow + 1, TableName, 1);
		}

		/// <summary>
		/// The key uses the current rows of all tables with this table's own slot set to 0, so a
		/// delta key depends on the parent rows and not on the row's own position. GenKeyName gets
		/// the row index separately.
		/// </summary>
		protected ArrayList RegularizeParentRows(string TableName)
		{
			/* Current rows of all tables, with the row of the specified
				table set to 0. */
			ArrayList parentRows = new ArrayList();
			int iTableIndex = ds.IndexOfTable(TableName);
			for (int index = 0; index < CurrentRow.Length; index++)
			{
				if (index == iTableIndex)		// regularize row and column index
					parentRows.Add(0);
				else
					parentRows.Add(CurrentRow[index]);
			}
			return parentRows;
		}

		/// <summary>
		/// The session flag is written before the row is added to the array and before the current
		/// row is moved, so IsRowDeleted already treats iRow as deleted when the new current row is
		/// chosen.
		/// </summary>
		protected void UpdateApplicationStateForDelete(int iRow, string TableName)
		{
			// Update AppState for a delete using adjusted row iRow
			string sKey = ClassUtils.GenKeyName("DbxDelta", TableName, iRow, 0, null, RegularizeParentRows(TableName)) + "dbxDelete";
			m.Session[sKey] = true;
			AddDeletedRow(TableName, iRow);
			SetDatasetUpdated(TableName, false);
			int iCurrRowCount = GetRowCount(TableName) - GetDeleteCount(TableName, -1);
			if (iCurrRowCount <= 0)
				setCurrentRow(TableName, -1);
			else if (iRow > 0 && ! IsRowDeleted(TableName, iRow - 1))
				ResetCurrentRow(iRow, TableName, -1);
			else
				ResetCurrentRow(iRow, TableName, 1);
			// A last row of -1 makes ForceUpdate skip the posted values, which belonged to the
			// deleted row.
			setLastRow(TableName, -1);
			// update children to 0 or -1
			AdjustChildCurrentRow(TableName, false);
		}

		private void DeleteInsertKey(string insertKey, string TableName, int iRow)
		{
			RemoveInsertedRow(TableName, iRow);
			m.Session.Remove(insertKey);
			SetRowCount(TableName, GetRowCount(TableName) - 1);
		}

		private DataRow RowFromRowIndex(object table, int rowIndex)
		{
			// Return the row at the index of the table or view
			if (table is DataTable)
			{
				if (rowIndex < ((DataTable)table).Rows.Count)
					return ((DataTable)table).Rows[rowIndex];
			}
			else if (table is DataView)
			{
				if (rowIndex < ((DataView)table).Count)
					return ((DataView)table)[rowIndex].Row;
			}
			return null;
		}

		private void UndoDeleteRow(string sKey, string TableName, int iRow)
		{
			// Undo a row that was logically deleted and restore to nomal
			RemoveDeletedRow(TableName, iRow);
			m.Session.Remove(sKey);
		}

		/// <summary>
		/// The insert goes at index iRow, the old row count, so the row count becomes iRow + 1 and
		/// the new row becomes current.
		/// </summary>
		protected void UpdateApplicationStateForInsert(int iRow, string TableName)
		{
			// Update AppState for an insert using adjusted row iRow
			string sKey = ClassUtils.GenKeyName("DbxDelta", TableName, iRow, 0, null, RegularizeParentRows(TableName)) + "dbxInsert";
			AddInsertedRow(TableName, iRow);
			m.Session[sKey] = true;
			SetDatasetUpdated(TableName, false);	// redo the dataset to update the source
			SetRowCount(TableName, iRow + 1);
			ResetCurrentRow(iRow, TableName, -1);
		}

		protected DataColumn ColumnFromColumnName(object table, int iColumn)
		{
			// Table can be a Table or view object
			if (table is DataTable)
				return ((DataTable)table).Columns[iColumn];
			else if (table is DataView)
				return ((DataView)table).Table.Columns[iColumn];
			return null;
		}

		protected bool IsKeyColumn(DataColumn column)
		{
			// returns true if column is one of the relation column keys for a table
			DataRelation dr = DS.GetRelation(m, "", column.Table.TableName);
			if (dr != null)
			{
				for (int j = 0; j < dr.ChildColumns.Length; j++)
				{
					if (dr.ChildColumns[j].ColumnName == column.ColumnName)
						return true;
				}
			}
			dr = DS.GetRelation(m, column.Table.TableName, "");
			if (dr != null)
			{
				for (int j = 0; j < dr.ParentColumns.Length; j++)
				{
					if (dr.ParentColumns[j].ColumnName == column.ColumnName)
						return true;
				}
			}
			return false;
		}

		protected bool IsParentColumn(DataColumn column, string TableName)
		{
			/*	Returns true if column is a parent column
				Examples: DepartmentId in the Employee table is a parent column, and its master row can't be 
				 cleared while child rows exist. */
			DataColumn[] ParentColumns;
			DataColumn[] ChildColumns;
			DS.GetConstraintColumnsForParent(TableName, out ParentColumns, out ChildColumns);
			if (ParentColumns != null)
			{
				for (int j = 0; j < ParentColumns.Length; j++)
				{
					if (ParentColumns[j].ColumnName == column.ColumnName)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The current row is switched to iRow only for the check and restored in finally, even if
		/// the check throws.
		/// </summary>
		protected bool HasDetailRecords(string TableName, int iRow)
		{
			// return true if there are detail records for the current master row
			bool haveRows = false;
			int currRow = getCurrentRow(TableName);
			setCurrentRow(TableName, iRow);
			try	
			{
				haveRows = IDS.HasDetailRecords(m, TableName);
			}
			finally
			{
				setCurrentRow(TableName, currRow);
			}
			return haveRows;
		}

		protected void UpdateApplicationStateForUndo(string TableName)
		{
			// This function removes the delta rows of the specified table.
			if (clientAction == ClientAction.ecaUndoAll 
				&& ! DS.IsDetailTable(TableName))
			{
				/*	no need to walk the session variables to do a full undo
					use a more complete method to clear the dataset for future access.*/
				DS.ClearSessionChanges(m);
				return;
			}

			// set when an undone key column edit belongs to an inserted row
			bool undoForInsert = false;

			object o = IDS.GetTableOrView(m,TableName,false);

			// The loop walks backwards so removing a session entry does not shift the keys still
			// to be visited; the Count check guards against removals that take out more than one
			// entry.
			for (int i = m.Session.Count - 1; i >= 0; i--)
			{
				/*  Iterate backwards through the session variables and remove the delta
					entries of the current table.  A single undo only removes the last one. */
				if (m.Session.Count > i && m.Session.Keys[i].StartsWith("DbxDelta"))
				{
					int iRow;
					int iColumn;
					/* GetRowColFromKey returns the table and row to which the entry applies. */
					string sKey = m.Session.Keys[i];
					string sGPTable = null;
					string sColumn = null;
					ClassUtils.GetRowColFromKey(sKey, out sGPTable, out iRow, out iColumn, out sColumn);
					if (sGPTable == TableName)
					{
						// only work on data from the specified TableName
						if (sKey.IndexOf("dbxDelete") > 0)
							UndoDeleteRow(sKey, TableName, iRow);
						else if (sKey.IndexOf("dbxInsert") > 0)
						{
							// An inserted master row that already has detail rows cannot be
							// undone; the warning is logged and the loop stops, leaving the older
							// entries in place.
							if (HasDetailRecords(TableName, iRow))
							{
								Warnings.Add(BdwResources.GetString("CantUndoParentInsert"));
								break;
							}
							DeleteInsertKey(sKey, TableName, iRow);
						}
						else
						{
							// Undo an individual edit.
							DataColumn tableColumn = ColumnFromColumnName(o, iColumn);
							// Undoing an edit to a parent column is refused while detail rows
							// exist, because the details would lose their master.
							if (IsParentColumn(tableColumn, TableName)  && HasDetailRecords(TableName, iRow))
							{
								Warnings.Add(BdwResources.GetString("CantUndoParentInsert"));
								break;
							}
							m.Session.Remove(sKey);
							// Track updates to a row for undo purposes while adding a new row.
							if (clientAction == ClientAction.ecaUndo && ClassUtils.IsEmpty(sColumn))
							{
								if (IsRowInserted(TableName, iRow) && ds.IsKeyColumn(o, iColumn))
								{
									m.Session[TableName + "_InsertingRow"] = true;
									undoForInsert = true;
								}
							}
						}
						if (clientAction == ClientAction.ecaUndo && sKey.IndexOf("dbxInsert") < 1)
						{
							ResetCurrentRow(iRow, TableName, -1);
						}
						else if (sKey.IndexOf("dbxInsert") > 1 && iRow == getCurrentRow(TableName))
						{
							if (iRow > 0)
								ResetCurrentRow(iRow - 1, TableName, 1);
							else
								ResetCurrentRow(iRow + 1, TableName, 1);
							setLastRow(TableName, -1);
						}
						SetDatasetUpdated(TableName, false);
						// A single undo stops after the newest matching entry; UndoAll keeps going
						// through every entry for the table.
						if (clientAction == ClientAction.ecaUndo)
							break;
						// An undone key column edit on an inserted row turns the rest of this
						// request back into an insert, so the row stays in inserting mode.
						if (undoForInsert)
							clientAction = ClientAction.ecaInsert;
					}
				}
			}
			// reset the current row in other circumstances so the undo looks reasonable.
			if (clientAction == ClientAction.ecaUndoAll)
				ResetCurrentRow(0, TableName, 1);
			else if (getCurrentRow(TableName) < 0 && GetRowCount(TableName) > 0)
				setCurrentRow(TableName, 0);
			SetDatasetUpdated(TableName, false);
			AdjustChildCurrentRow(TableName, false);
		}

		protected void SaveCurrentRows(ArrayList currentRows)
		{
			// save the current row for every table and set it to the last edited row (lastRow)
			for (int i = 0; i < RelatedTables.Count; i++)
			{
				string TableName = Convert.ToString(RelatedTables[i]);
				currentRows.Add(getCurrentRow(TableName));
				setCurrentRow(TableName, getLastRow(TableName));
			}
		}

		protected void RestoreCurrentRows(ArrayList currentRows)
		{
			// restore the current row
			for (int i = 0; i < RelatedTables.Count; i++)
			{
				string TableName = Convert.ToString(RelatedTables[i]);
				setCurrentRow(TableName, Convert.ToInt32(currentRows[i]));
				SetDatasetUpdated(TableName, false);
			}
		}

		protected DataTable TableFromObject(object o)
		{
			// get a datatable object from the table or view
			if (o is DataView)
				return ((DataView) o).Table;
			return o as DataTable;
		}

		/// <summary>
		/// The loop climbs ParentTableNameForChildTable to the top master. For a table with no
		/// parent, or with ParentRow -1, the whole table is fetched; otherwise current rows are set
		/// to the last edited rows so the detail query matches the edited parent.
		/// </summary>
		public void UpdateApplicationState(string TableName, int ParentRow)
		{
			/*  Apply the posted deltas to the current row of the table.
				If a ParentRow is passed as -1, all rows of the table are
				refetched before the update.	*/
			object tableOrView = null;
			
			// Find the highest change node of the tree
			string nextMasterTableName = DS.ParentTableNameForChildTable(TableName);
			string highestChangeTableName = nextMasterTableName;
			while (nextMasterTableName != null)
			{
				highestChangeTableName = nextMasterTableName;
				nextMasterTableName = DS.ParentTableNameForChildTable(highestChangeTableName);
			}

			if (highestChangeTableName == null || ParentRow == -1)
			{
				// This selects all rows for the relation
				tableOrView = IDS.GetTableOrView(m, TableName, true);
				ForceUpdate(tableOrView, TableName);
				// After the refetch the row index is clamped to the last row, except for an
				// insert, whose row is not in the table yet.
				if (clientAction != ClientAction.ecaInsert && iRowIndex >= TableFromObject(tableOrView).Rows.Count)
					iRowIndex = TableFromObject(tableOrView).Rows.Count - 1;
			}
			else
			{
				/* Save the old current row and force update at the higher change node.
					The save and restore row pushes down changed parent rows
					so that a new WHERE clause is generated for detail tables. */
				ArrayList saveRows = new ArrayList();
				// The current rows are restored in finally, so an exception in the fetch or update
				// does not leave every table pointing at its last edited row.
				SaveCurrentRows(saveRows);
				try
				{
					// get view with current WHERE and ORDER BY clauses
					tableOrView = IDS.GetTableOrView(m, TableName, true, true);
					// update the delta frame for the selected table
					if (tableOrView != null)
						ForceUpdate(tableOrView, TableName);
				}
				finally
				{
					RestoreCurrentRows(saveRows);
				}
			}
		}

		public bool HasDelta()
		{
			for (int i = 0; i < RelatedTables.Count; i++)
			{
				String name = RelatedTables[i].ToString();
				if (HasDelta(name))
					return true;
			}
			return false;
		}

		public bool HasDelta(string TableName)
		{
			return !ClassUtils.IsDesignTime(m) && IDS.HasDelta(m, TableName);
		}

		private bool IsReadOnlyColumnCollection(DataTable table)
		{
			for (int i = 0; i < table.Columns.Count; i++)
			{
				if (!table.Columns[i].AllowDBNull)
					return true;
			}
			return false;
		}

		protected bool HandleClientAction(ClientAction clientAction, int ARowCount, string TableName, int ParentRow, int RowToSet)
		{
			int adjustCurrRow = iRowIndex;
			int increment = 1;
			bool needPageData = false;
			bool needUndo = false;

			switch(clientAction)
			{
				case ClientAction.ecaPrevious:
					m.Session[TableName + "_LastButtonSelected"] = "Prev";
					iRowIndex--;
					increment = -1;
					needPageData = true;
					break;
				case ClientAction.ecaNext:
					m.Session[TableName + "_LastButtonSelected"] = "Next";
					iRowIndex++;
					needPageData = true;
					break;
				case ClientAction.ecaFirst:
					m.Session[TableName + "_LastButtonSelected"] = "First";
					iRowIndex = 0;
					needPageData = true;
					break;
				case ClientAction.ecaLast:
					m.Session[TableName + "_LastButtonSelected"] = "Last";
					increment = -1;
					iRowIndex = ARowCount - 1;
					needPageData = true;
					break;
				case ClientAction.ecaUndo:
					m.Session[TableName + "_LastButtonSelected"] = "Undo";
					needUndo = true;
					break;
				case ClientAction.ecaUndoAll:
					m.Session[TableName + "_LastButtonSelected"] = "UndoAll";
					needUndo = true;
					break;
				case ClientAction.ecaInsert:
					m.Session[TableName + "_LastButtonSelected"] = "Insert";
					UpdateApplicationState(TableName, ParentRow);
					UpdateApplicationStateForInsert(ARowCount, TableName);
					iRowIndex = getCurrentRow(TableName);
					needPageData = false;
					m.Session[TableName + "_InsertingRow"] = true;
					break;
				case ClientAction.ecaDelete:
				case ClientAction.ecaDeleteRow:
					m.Session[TableName + "_LastButtonSelected"] = "Delete";
					if (clientAction == ClientAction.ecaDeleteRow)
						needPageData = true;
					if (clientAction == ClientAction.ecaDeleteRow)
						iRowIndex = AddDeletedToRowCount(TableName, RowToSet);
					UpdateApplicationStateForDelete(iRowIndex, TableName);
					iRowIndex = getCurrentRow(TableName);
					break;
				case ClientAction.ecaSetRow:
					needPageData = true;
					iRowIndex = AddDeletedToRowCount(TableName, RowToSet);
					break;
				default:
					break;
			}
			if (needPageData || clientAction == ClientAction.ecaNone)
				UpdateApplicationState(TableName, ParentRow);
			// TableCount starts at 999999, so every table is reset until a navigation or insert
			// records its index; after that, only tables at or before that index in RelatedTables
			// get their current row reset here.
			if (ds.IndexOfTable(TableName) <= TableCount)
			{
				// When errors were logged during the update, the row index from before the action
				// is kept, so a failed edit does not move the user to another row.
				if (aErrors.Count > 0)
					ResetCurrentRow(adjustCurrRow, TableName, increment);
				else
					ResetCurrentRow(iRowIndex, TableName, increment);
			}
			// The undo runs after the reset above, so UpdateApplicationStateForUndo sees the row
			// chosen for this action and can move it again when it removes an entry.
			if (needUndo)
			{
				UpdateApplicationStateForUndo(TableName);
			}
			if (DS.IsDetailTable(TableName) && 
				clientAction != ClientAction.ecaDelete &&
				clientAction != ClientAction.ecaInsert &&
				clientAction != ClientAction.ecaUndo)
				SetRowCount(TableName, GetChildRowCount(TableName));
			return needPageData;
		}

		/// <summary>
		/// The actions are checked in a fixed order and the first one posted wins, so a post with
		/// both Next and Delete is handled as Next.
		/// </summary>
		public void SetChangedValues(NameValueCollection postCollection, string TableName)
		{
			// Set the correct current row and last row for the table.
			bool needPageData = false;
			bool bNewRow = false;
			int RowToSet = -1;
			Int32 LastRow = -1;
			int iParentRow = -1;
			// Session values that are missing convert to 0, which is the starting row, count and
			// parent row.
			int iRowCount = Convert.ToInt32(m.Session[TableName + "RowCount"]);
			iRowIndex = Convert.ToInt32(m.Session[TableName + "RowIndex"]);
			iParentRow = Convert.ToInt32(m.Session[TableName + "FirstParentRow"]);
			LastRow = Convert.ToInt32(m.Session[TableName + "LastRow"]);
			m.Session.Remove(TableName + "_LastButtonSelected");
			// A LastRow of -1 means no earlier edit was recorded, so the row shown at post time is
			// used as the edit target.
			if (LastRow == -1)
				setLastRow(TableName, iRowIndex);
			else
				setLastRow(TableName, LastRow);
			// The posted values are copied so that ForceUpdate can read them later through
			// lastDelta, during HandleClientAction.
			lastDelta.Clear();
			for (int i = 0; i < postCollection.Count; i++)
			{
				lastDelta.Add(postCollection.GetKey(i), postCollection.Get(i));
			}
			clientAction = ClientAction.ecaNone;
			if (ClassUtils.PostCollectionHasValue(postCollection, TableName, "Next"))
			{
				clientAction = ClientAction.ecaNext;
			}
			else if (ClassUtils.PostCollectionHasValue(postCollection, TableName, "Prev"))
			{
				clientAction = ClientAction.ecaPrevious;
			}
			else if (ClassUtils.PostCollectionHasValue(postCollection, TableName, "First"))
			{
				clientAction = ClientAction.ecaFirst;
			}
			else if (ClassUtils.PostCollectionHasValue(postCollection, TableName, "Last"))
			{
				clientAction = ClientAction.ecaLast;
			}
			else if (ClassUtils.PostCollectionHasValue(postCollection, TableName, "ApplyToServer"))
			{
				clientAction = ClientAction.ecaApply;
			}
			else if (ClassUtils.PostCollectionHasValue(postCollection, TableName, "RefreshData"))
			{
				clientAction = ClientAction.ecaRefresh;
			}
			else if (ClassUtils.PostCollectionHasValue(postCollection, TableName, "Delete"))
			{
				// A delete is ignored when no live rows remain or the master has detail records,
				// so a parent row is never deleted from under its children.
				if (iRowCount - GetDeleteCount(TableName, -1) == 0)
					return;
				if (IDS.HasDetailRecords(m, TableName))
					return;
				clientAction = ClientAction.ecaDelete;
			}
			else if (ClassUtils.PostCollectionHasValue(postCollection, TableName, "Insert"))
			{
				if (bEmptyGrid)
					return;
				// An insert is refused for a sorted DataView, because the new row's position would
				// not match its row index.
				if (ds.DataSource is DataView && ! ClassUtils.IsEmpty(((DataView)ds.DataSource).Sort))
					return;
				clientAction = ClientAction.ecaInsert;
				bNewRow = true;
			}
			else if (ClassUtils.PostCollectionHasValue(postCollection, TableName, "Undo"))
				clientAction = ClientAction.ecaUndo;
			else if (ClassUtils.PostCollectionHasValue(postCollection, TableName, "UndoAll"))
				clientAction = ClientAction.ecaUndoAll;
			else if (ClassUtils.PostCollectionHasValue(postCollection, TableName, "_SetCurrentRow"))
			{
				RowToSet = Convert.ToInt32(postCollection[TableName + ":_SetCurrentRow"]);
				clientAction = ClientAction.ecaSetRow;
			}
			else if (ClassUtils.PostCollectionHasValue(postCollection, TableName, "_DeleteRow"))
			{
				if (iRowCount - GetDeleteCount(TableName, -1) == 0)
					return;
				if (IDS.HasDetailRecords(m, TableName))
					return;
				clientAction = ClientAction.ecaDeleteRow;
				RowToSet = Convert.ToInt32(postCollection[TableName + ":_DeleteRow"]);
			}
			else if (ClassUtils.PostCollectionHasValue(postCollection, TableName, "_CancelChange"))
				return;
			else 
			{
				/* ecaNone processed the first time in or after a server round trip */
				UpdateApplicationState(TableName, iParentRow);
			}	
			if (clientAction != ClientAction.ecaApply)
			{
				// paging processed by client action
				needPageData = HandleClientAction(clientAction, iRowCount, TableName, iParentRow, RowToSet);
			}
			if (clientAction == ClientAction.ecaApply)
			{
				m.Session[TableName + "_LastButtonSelected"] = "ApplyToServer";
				DS.DoOnApplyChanges(m);
			}
			else if (clientAction == ClientAction.ecaRefresh)
			{
				m.Session[TableName + "_LastButtonSelected"] = "RefreshData";
				DS.DoOnRefresh(m);
			}
			// After navigation or insert, child tables are re-pointed and TableCount records this
			// table's position, which limits the row resets for the tables after it.
			if (needPageData || clientAction == ClientAction.ecaInsert)
			{
				SetDatasetUpdated(TableName, false);
				m.Session[TableName + "_LastButtonSelected"] = "Insert";
				DS.DoOnScroll(TableName, getCurrentRow(TableName), getLastRow(TableName));
				AdjustChildCurrentRow(TableName, bNewRow);
				for (int i = 0; i < ds.RelatedTables.Count; i++)
				{
					if (ds.RelatedTables[i].ToString() == TableName)
						TableCount = i;
				}
			}
			// The inserting flag lasts only for the request that set it, unless an undo turned the
			// request back into an insert.
			if (clientAction != ClientAction.ecaInsert)
			{
				m.Session.Remove(TableName + "_InsertingRow");
			}
			clientAction = ClientAction.ecaNone;
		}

		protected bool BooleanCompare(string s1, string s2)
		{
			// Any value found in the TrueValues resource string counts as true; two values are
			// equal when both are true or both are not. Both are lowercased before the lookup.
			if (s1 == "")
				return (s2 == "");
			string sTrue = BdwResources.GetString("TrueValues");
			s2 = s2.ToLower();
			if (sTrue.IndexOf(s1.ToLower()) >= 0)
				return (sTrue.IndexOf(s2) >= 0);
			if (s2 == "" || sTrue.IndexOf(s2) >= 0)
				return false;
			return true;
		}

		protected bool CompareObjects(object o1, object o2, string dataType)
		{
			bool Compare;
			if (o1 == null)
				Compare = (o2 == null);
			else if (o2 == null)
				Compare = false;
			else
			{
				if (dataType == "System.Boolean")
					Compare = BooleanCompare(o1.ToString(), o2.ToString());
				else
					Compare = (o1.ToString() == o2.ToString());
			}
			return Compare;
		}

		protected int[] GetCurrentRows(string TableName)
		{
			int index = ds.IndexOfTable(TableName);
			int[] parentRows = new int[iCurrentRow.Length];
			for (int i = 0; i < parentRows.Length; i++)
			{
				if (i == index)
					parentRows[i] = iRowIndex;
				else 
					parentRows[i] = iCurrentRow[i];
			}
			return parentRows;
		}

		/// <summary>
		/// The data type name is checked by substring, so an array of Object is skipped as well.
		/// </summary>
		protected bool UnwritableColumn(string dataType)
		{
			if (dataType.IndexOf("System.Byte[]") >= 0 || 
				dataType.IndexOf("System.TimeSpan") >= 0 || 
				dataType.IndexOf("System.Object") >= 0)
			{
				// no interface to update byte[] or TimeSpan type
				return true;
			}
			return false;
		}

		protected void UpdateTable(object table, string Key, string Value)
		{
			// Update the table on the server
			ArrayList tableList = new ArrayList();
			NameValueCollection changedValues = new NameValueCollection();
			changedValues.Add(Key, Value);
			tableList.Add(table);
			DS.UpdateTables(m, tableList, changedValues);
		}

		public bool UpdateChanges(object table, DataTable TableMetaData, NameValueCollection changedValues, 
				string TableName, int iRow, int iPhysicalRow, bool bImmediateUpdate)
		{
			// Updates changes in the delta frame to the dataset
			string columnName;
			string oldValue = null;
			string newValue;
			bool 	Changes = false;		// return variable indicating if there were any changes made
			for (int i = 0; i < changedValues.Count; i++)
			{
				try
				{
					columnName = changedValues.GetKey(i);
					// A column already marked as a duplicate gets a warning but is still processed
					// with its first value.
					if (aColsProcessed.IndexOf(columnName) >= 0)
					{
						string duplicateWarning = BdwResources.GetString("DuplicateColumn");
						LogWarning(HttpUtility.HtmlEncode(columnName) + ": " + duplicateWarning);
					}
					// Get readonly, etc. column out of actual database schema, not view
					DataColumn column = TableMetaData.Columns[columnName];	// get the column instance from the columns collection for the table
					if (column == null)
						continue;
					String dataType = column.DataType.ToString();
					if (UnwritableColumn(dataType))
						continue;			// skip unsupported columns
					if (! column.ReadOnly)
					{
						oldValue = Convert.ToString(ds.GetColumnValue(table, iPhysicalRow, column.ColumnName));
						newValue = changedValues[columnName];
						if (! CompareObjects(oldValue, newValue, dataType))
						{
							Changes = true;
							// The old value is part of the key, so each distinct edit of a cell
							// gets its own session entry and can be undone on its own.
							string sUpdateKey = ClassUtils.GenKeyName("DbxDelta", TableName, iRow, column.Ordinal, oldValue, iCurrentRow);
							try 
							{
								// Converted as it is recorded, so a value the column refuses is
								// logged before the action moves the row.
								DBWebDataSource.ColumnValue(column, newValue);
								m.Session[sUpdateKey] = changedValues[columnName];
								/* Without an immediate update the dataset is marked to be
									refreshed, otherwise the change goes to the table now. */
								if (! bImmediateUpdate)
									SetDatasetUpdated(TableName, false);
								else
									UpdateTable(table, sUpdateKey, newValue);
							}
							catch (Exception exp) 
							{
								HandleException(exp, sUpdateKey, false);
							}
						}
					}
				}
				catch (Exception exp)
				{
					HandleException(exp, "", false);
				}
			}
			return Changes;
		}

		protected String FindColumnNameForColumnControl(string postKey, NameValueCollection postCollection, string TableName)
		{
			// The row index, row count and DBWid_ fields are control metadata, not column values.
			if (postKey == (TableName + "RowIndex") || postKey == (TableName + "RowCount") || postKey.StartsWith("DBWid_"))
				return null;		// metadata for the webcontrol
			string sColumnName = null;
			for (int i = 0; i < postCollection.Count; i++)
			{
				String key = postCollection.GetKey(i);
				if (key == ("DBWid_" + postKey))
				{
					sColumnName = postCollection.Get(i).ToString();
					// The DBWid_ value has the form "Table:Column"; only values for this table
					// give a column name.
					if (sColumnName.StartsWith(TableName + ":"))
						return sColumnName.Substring(sColumnName.IndexOf(":") + 1);
				}
			}
			return null;
		}

		protected bool GridColumnNotUsed(DataColumn column)
		{
			// for grid columns, some types of columns are not applicable as userdata
			string dataType = column.DataType.ToString();
			// Make sure this column allows writes and is of a writable type.
			return (column.ReadOnly || 
				UnwritableColumn(dataType) || 
				dataType.IndexOf("System.Char[]") >= 0);
		}

		/* Return the column name for the table name from the session state for the column index.
		*/
		protected string FindBoundColumnNameForGrid(string GridId, ref int iGridColumns)
		{
			object boundColumn = m.Session[GridId + Convert.ToString(iGridColumns)];
			if (boundColumn !=  null)
			{
				iGridColumns++;
				return boundColumn.ToString();
			}
			return null;
		}

		/* Return the column name for the table name from the post collection key name
		*/
		protected String FindColumnNameForGrid(DataTable table, string sKey, string TableName, ref int iGridColumns)
		{			
			/*  For grids, we just assume the column id and if the current displayed
				column matches the named column then it is valid.
				iGridColumns stores the index of the next displayed column.	*/
			if (sKey.IndexOf(sGridKey) > 0)
			{
				// Up to 2000 grid cell suffixes are tried; a key ending in any of them counts as a
				// cell of the next displayed column.
				for (int j = 0; j < 2000; j++)
				{
					if (sKey.EndsWith(sGridKey + j))
					{
						// Columns that a grid cannot edit are skipped, so iGridColumns ends up one
						// past the matched column's index.
						while (iGridColumns < table.Columns.Count 
							&& GridColumnNotUsed(table.Columns[iGridColumns]))
						{
							iGridColumns++;
						}

						// GridColumns provides the absolute offset to the column.
						iGridColumns++;

						if (iGridColumns <= table.Columns.Count)
							return table.Columns[iGridColumns - 1].ColumnName;
					}
				}
			}
			return null;
		}

		private ArrayList FindGridKeys(NameValueCollection postCollection, string TableName)
		{
			ArrayList gridList = new ArrayList();
			for (int i = 0; i < postCollection.Count; i++)
			{
				String key = postCollection.GetKey(i);
				String value = postCollection.Get(i).ToString();
				if (key == "DBWebDataGrid:" + TableName)
					gridList.Add(value + sGridKey);
			}
			return gridList;
		}

		private bool IsGridKey(string key, ArrayList gridList, out String gridName)
		{
			gridName = null;
			for (int i = 0; i < gridList.Count; i++)
			{
				string gridKey = gridList[i].ToString();
				if (key.StartsWith(gridKey))
				{
					gridName = gridKey.Substring(0, gridKey.IndexOf(sGridKey));
					return true;
				}
			}
			return false;
		}

		protected int GridColumnCount(string sKey)
		{
			// Get the array of the number of columns for each grid for expandability
			if (ClassUtils.IsDesignTime(m))
				return 0;
			int iPos = sKey.IndexOf(sGridKey);
			if (iPos > 0)
			{
				String sGrid = sKey.Substring(0,iPos);
				Object objArray = m.Session[sGrid + sGridKey];
				if (objArray != null)
					return Convert.ToInt32(objArray) + 1;
			}
			return 0;
		}

		protected int GetPushButtonCount(string sKey, out int iCurrentIndex)
		{
			iCurrentIndex = 0;
			if (ClassUtils.IsDesignTime(m))
				return 0;
			int iPos = sKey.IndexOf(sGridKey);
			if (iPos > 0)
			{
				String sGrid = sKey.Substring(0,iPos);
				Object objArray = m.Session[sGrid + "_GridPushButtonCount"];
				if (objArray != null)
				{
					// The number after the last ":_ctl" is the control index; indices below the
					// stored push button count are buttons, not data cells.
					String sInnerKey = sKey.Substring(sKey.LastIndexOf(":_ctl") + ":_ctl".Length);
					iCurrentIndex = Convert.ToInt32(sInnerKey);
					return Convert.ToInt32(objArray);
				}
			}
			return 0;
		}

		protected bool IsPushButton(string sKey)
		{
			int iCurrentIndex;
			int iPushButtonCount = GetPushButtonCount(sKey, out iCurrentIndex);
			if (iCurrentIndex < iPushButtonCount)
				return true;
			return false;
		}

		protected String FindColumnName(DataTable Table, String postKey, string TableName, ArrayList GridList, NameValueCollection postCollection, ref int iColumns)
		{
			string gridKey;
			if (IsGridKey(postKey, GridList, out gridKey))
			{
				// The invalid bound column check runs only for the first grid column of a pass.
				if (iColumns == 0)
				{
					object objBoundColumnCount = m.Session[gridKey + "_InvalidBoundColumns"];
					if (objBoundColumnCount != null && Convert.ToBoolean(objBoundColumnCount))
						throw new Exception(BdwResources.GetString("InvalidGridColumns") + ":" + gridKey);
				}
				if (IsPushButton(postKey))
					return null;
				object autoGenerate = m.Session[gridKey + "_AutoGenerateColumns"];
				if (autoGenerate == null || Convert.ToBoolean(autoGenerate))
					return FindColumnNameForGrid(Table, postKey, TableName, ref iColumns);
				else
					return FindBoundColumnNameForGrid(gridKey, ref iColumns);
			}
			else
				return FindColumnNameForColumnControl(postKey, postCollection, TableName);
		}

		public void ForceUpdate(object Table, string TableName)
		{
			ForceUpdate(Table, TableName, false);
		}

		public void ForceUpdate(object Table, string TableName, bool bImmediateUpdate)
		{
			string key;
			string sValue;
			DataTable TableMetaData = null;
			int RowCount = 0;
			if (Table is DataTable)
			{
				TableMetaData = Table as DataTable;
				RowCount = TableMetaData.Rows.Count;
			}
			else if (Table is DataView)
			{
				TableMetaData = ((DataView) Table).Table;
				RowCount = ((DataView) Table).Count;
			}
			if (RowCount > 0)
			{
				try 
				{
					// A last row of -1 means there is no row to write posted values into, so
					// nothing is applied.
					int iRow = getLastRow(TableName);
					if (iRow == -1)
						return;
					// Master tables always subtract the deletes before iRow to get a physical
					// index. Detail tables do so only with hard deletes. For example, logical row
					// 5 with rows 1 and 3 deleted is physical row 3.
					int iPhysicalRow = iRow;
					if (! DS.IsDetailTable(TableName))
						iPhysicalRow -= GetDeleteCount(TableName, iRow);
					else if (DS.UsesHardDeletes(m))
						iPhysicalRow -= GetDeleteCount(TableName, iRow);
					aColsProcessed.Clear();
					NameValueCollection userData = new NameValueCollection();
					int iGridColumns = 0;
					ArrayList gridList = FindGridKeys(lastDelta, TableName);
					for (int i = 0; i < lastDelta.Count; i++)
					{
						key = lastDelta.GetKey(i);
						sValue = FindColumnName(TableMetaData, key, TableName, gridList, lastDelta, ref iGridColumns);
						if (sValue != null && sValue != "")
						{
							if (userData[sValue] == null)
							{
								userData.Add(sValue, lastDelta.Get(i));
							}
							else
							{
								// Duplicate column situation, remove the duplicates.
								aColsProcessed.Add(sValue);
								iGridColumns--;
							}
						}
					}
					if (userData.Count > 0 && TableMetaData != null)
					{
						if (! bImmediateUpdate)
							bImmediateUpdate = (clientAction == ClientAction.ecaNone) && IsInsertingRow(TableName);
						if (UpdateChanges(Table, TableMetaData, userData, TableName, iRow, iPhysicalRow, bImmediateUpdate))
						{
							if (clientAction == ClientAction.ecaNone)
							{
								if (IsInsertingRow(TableName))
								{
									try 
									{
										// Turning EnforceConstraints back on checks the new row. A
										// failure is logged, the newest delta is dropped, and the
										// grid is marked empty, which blocks further inserts for
										// this request.
										TableMetaData.DataSet.EnforceConstraints = true;
									}
									catch (Exception exp) 
									{
										// exception will come from missing master.
										HandleException(exp, "", false);
										ClearLastError(TableName, false);
										bEmptyGrid = true;
									}
								}
							}
						}
					}
				}
				catch (Exception exp)
				{
					HandleException(exp, "", false);
				}
			}
		}

		public void HandleException(Exception exp, string UpdateKey, bool bExtended)
		{
			// The failed update's session entry is removed first, so the value is not applied
			// again on the next request.
			if (UpdateKey != null && UpdateKey != "")
				m.Session.Remove(UpdateKey);
			// Remove the stack trace from the message
			string sError;
			const int minPos = 15;
			int pos;
			sError = exp.Message;
			pos = sError.IndexOf(" at System.");
			// Text from " at System." onward is cut off, unless that marker is within the first 15
			// characters, in which case the message is kept whole.
			if (pos > minPos)
				sError = sError.Substring(0, pos - 1);
			// Repeated plain errors are stored once; extended errors are always added together
			// with their per-column details.
			if (! bExtended && aErrors.IndexOf(sError) >= 0)
				return;				// don't need multiples of the same error message
			aErrors.Add(sError);
			if (bExtended)
			{
				DataSet dataSet = DS.DataSetFromDataSource(ds.DataSource);
				if (dataSet != null)
				{
					for (int i = 0; i < dataSet.Tables.Count; i++)
					{
						DataTable table = dataSet.Tables[i];
						DataRow[] rows = table.GetErrors();
						foreach (DataRow row in rows)
						{
							if (row.HasErrors)
							{
								int j = 1;
								DataColumn[] cols = row.GetColumnsInError();
								foreach (DataColumn col in cols)
								{
									string errorColumnWarning = BdwResources.GetString("ErrorInColumn");
									aErrors.Add(errorColumnWarning + " " + col.ColumnName + ", " + table.TableName);
									j++;
								}
							}
						}
					}
				}
			}
		}	

		public void LogWarning(string sMsg)
		{
			aWarnings.Add(sMsg);
		}

		protected DataTable GetErrorTable(bool bWarnings)
		{
			DataTable dt = new System.Data.DataTable();
			string sErrorTitle;
			if (bWarnings)
			{
				if (aWarnings.Count > 1)
					sErrorTitle = BdwResources.GetString("WarningText");
				else
					sErrorTitle = BdwResources.GetString("OneWarningText");
			}
			else
			{
				if (aErrors.Count > 1)
					sErrorTitle = BdwResources.GetString("ErrorsText");
				else
					sErrorTitle = BdwResources.GetString("OneErrorText");
			}
			dt.Columns.Add(sErrorTitle, System.Type.GetType("System.String"));
			int count;
			if (bWarnings)
				count = aWarnings.Count;
			else
				count = aErrors.Count;
			for (int i = 0; i < count; i++)
			{
				DataRow row = dt.NewRow();
				if (bWarnings)
					row[0] = aWarnings[i].ToString();
				else
					row[0] = HttpUtility.HtmlEncode(aErrors[i].ToString());
				dt.Rows.Add(row);
			}
			return dt;
		}

		public bool ClearLastError(string TableName, bool bVerifyInErrorState)
		{
			// Function always needs to run but each display control calls it so once is sufficient.
			if (bVerifyInErrorState)
			{
				object objState = m.Session[TableName + "_ErrorState"];
				if (objState == null)
					return false;
			}
			// Only the newest DbxDelta entry, the one that caused the error, is removed.
			for (int i = m.Session.Count - 1; i >= 0; i--)
			{
				String sKey = m.Session.Keys[i];
				if (sKey.StartsWith("DbxDelta"))
				{
					m.Session.Remove(sKey);
					break;
				}
			}
			ResetCurrentRow(0, TableName, 1);		// just do this one time
			m.Session.Remove(TableName + "_ErrorState");
			return true;
		}

		public string ErrorHtml(string TableName)
		{
			if (aErrors.Count == 0) return ("");
			System.IO.StringWriter writer = new System.IO.StringWriter();
			HtmlTextWriter htmlOut = new HtmlTextWriter(writer);
			DataGrid dgErr = new System.Web.UI.WebControls.DataGrid();
			dgErr.ID = "errorGrid";
			dgErr.DataSource = GetErrorTable(false);
			dgErr.BorderWidth   = ds.ErrorDlgBorderWidth;
			dgErr.BackColor     = ds.ErrorDlgBackColor;
			dgErr.ForeColor     = ds.ErrorDlgForeColor;
			dgErr.BorderColor   = ds.ErrorDlgBorderColor;
			dgErr.DataBind();
			dgErr.RenderControl(htmlOut);
			// After rendering, an error state already recorded is cleared; otherwise the state is
			// recorded so the next display clears it.
			if (! ClearLastError(TableName, true))
				m.Session[TableName + "_ErrorState"] = true;
			return (writer.ToString() + "<br>");
		}

		public string WarningsHtml(string TableName)
		{
			if (aWarnings.Count == 0) return ("");
			System.IO.StringWriter writer = new System.IO.StringWriter();
			HtmlTextWriter htmlOut = new HtmlTextWriter(writer);
			DataGrid dgErr = new System.Web.UI.WebControls.DataGrid();
			dgErr.ID = "errorGrid";
			dgErr.DataSource = GetErrorTable(true);
			dgErr.BorderWidth   = ds.ErrorDlgBorderWidth;
			dgErr.BackColor     = ds.ErrorDlgBackColor;
			dgErr.ForeColor     = ds.ErrorDlgForeColor;
			dgErr.BorderColor   = ds.ErrorDlgBorderColor;
			dgErr.DataBind();
			dgErr.RenderControl(htmlOut);
			return (writer.ToString() + "<br>");
		}
	}
}

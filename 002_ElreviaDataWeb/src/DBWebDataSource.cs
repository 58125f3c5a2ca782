using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Elrevia.Data.Web
{
	/// <summary>
	/// The component every data-bound control links to. It wraps a DataSet, DataTable or DataView
	/// and keeps, through one PageStateManager per page, the current rows and the posted changes
	/// in the session. Changes stay as DbxDelta session entries and are laid over a copy of each
	/// table until they are applied to the DataSet.
	/// </summary>
	[Designer(typeof(DBWebDataSourceDesigner))]
	public class DBWebDataSource : Component, IDBDataSource, IDBPageStateManager, IDBPostStateManager
	{
		// DataGrid cells post as grid ID + ":_ctl" + item and cell numbers (ASP.NET 1.x naming).
		private const string GridKey = ":_ctl";
		private object FDataSource;
		private bool FAutoRefresh;
		private ErrorHtmlOption FErrorOption = ErrorHtmlOption.logOnSamePage;
		private Unit FErrorDlgBorderWidth = Unit.Pixel(1);
		private Color FErrorDlgBackColor = Color.White;
		private Color FErrorDlgForeColor = Color.Red;
		private Color FErrorDlgBorderColor = Color.Black;
		private PageStateManagerCollection FManagers = new PageStateManagerCollection();
		private DBWebControlCollection FControls = new DBWebControlCollection();

		public event OnErrorEvent OnError;
		public event OnScrollEvent OnScroll;
		/// <summary>Raised before the session changes are written into the DataSet.</summary>
		public event WebControlEvent OnBeforePost;
		/// <summary>Raised once the changes are in the DataSet, to save it.</summary>
		public event WebControlEvent AfterPost;

		public DBWebDataSource() {}

		public DBWebDataSource(IContainer container)
		{
			container.Add(this);
		}

		/// <summary>
		/// Without AutoRefresh the copy kept in the session wins, so the data and the changes
		/// applied to it carry over to later requests.
		/// </summary>
		[DefaultValue(null), LocalizableCategory("DBWebControl")]
		public object DataSource
		{
			get
			{
				HttpContext ctx = HttpContext.Current;
				if (!FAutoRefresh && ctx != null && ctx.Session != null)
				{
					object o = ctx.Session[DataSourceName + "DBWebControlDataSource"];
					if (o != null)
						return o;
				}
				return FDataSource;
			}
			set { FDataSource = value; }
		}

		[DefaultValue(false), LocalizableCategory("DBWebControl")]
		public bool AutoRefresh
		{
			get { return FAutoRefresh; }
			set { FAutoRefresh = value; }
		}

		[DefaultValue(ErrorHtmlOption.logOnSamePage), LocalizableCategory("DBWebControl")]
		public ErrorHtmlOption ErrorOption
		{
			get { return FErrorOption; }
			set { FErrorOption = value; }
		}

		public Unit ErrorDlgBorderWidth
		{
			get { return FErrorDlgBorderWidth; }
			set { FErrorDlgBorderWidth = value; }
		}

		public Color ErrorDlgBackColor
		{
			get { return FErrorDlgBackColor; }
			set { FErrorDlgBackColor = value; }
		}

		public Color ErrorDlgForeColor
		{
			get { return FErrorDlgForeColor; }
			set { FErrorDlgForeColor = value; }
		}

		public Color ErrorDlgBorderColor
		{
			get { return FErrorDlgBorderColor; }
			set { FErrorDlgBorderColor = value; }
		}

		/// <summary>
		/// The names of the tables of the DataSet, in the DataSet's order.
		/// </summary>
		[Browsable(false)]
		public ArrayList RelatedTables
		{
			get
			{
				ArrayList list = new ArrayList();
				DataSet dataSet = DataSetFromDataSource(DataSource);
				if (dataSet != null)
					foreach (DataTable t in dataSet.Tables)
						list.Add(t.TableName);
				return list;
			}
		}

		protected PageStateManager StateManager(Page page)
		{
			PageStateManager psm = FManagers.FindPageStateManager(page);
			if (psm == null)
			{
				psm = new PageStateManager(page, this, GridKey);
				FManagers.Add(psm);
			}
			return psm;
		}

		protected DataTable SourceTable(string TableName)
		{
			DataSet dataSet = DataSetFromDataSource(DataSource);
			if (dataSet == null || ClassUtils.IsEmpty(TableName))
				return null;
			return dataSet.Tables[TableName];
		}

		// Posted text to a column value: TrueValues decides booleans, an empty text is null.
		protected internal static object ColumnValue(DataColumn column, string value)
		{
			if (column.DataType == typeof(bool))
				return value != "" && BdwResources.GetString("TrueValues").IndexOf(value.ToLower()) >= 0;
			if (ClassUtils.IsEmpty(value))
				return DBNull.Value;
			if (column.DataType == typeof(string))
				return value;
			return Convert.ChangeType(value, column.DataType);
		}

		// DbxDelta session keys of one table, in the order they were made.
		protected ArrayList DeltaKeys(Page page, string TableName)
		{
			ArrayList keys = new ArrayList();
			foreach (string sKey in page.Session.Keys)
			{
				if (sKey.StartsWith("DbxDelta" + TableName + ":_:"))
					keys.Add(sKey);
			}
			return keys;
		}

		/// <summary>
		/// The rows a row index of the table counts over: all of them for a master table, the
		/// children of the parent row for a detail table, through the filter its view shows.
		/// </summary>
		protected ArrayList RowsOf(Page page, DataTable table, string TableName, int parentRow)
		{
			ArrayList rows = new ArrayList();
			DataRelation rel = GetRelation(page, "", TableName);
			string filter = rel == null ? "" : ChildFilter(rel, ParentRow(page, rel, parentRow));
			foreach (DataRowView drv in new DataView(table, filter, "", DataViewRowState.CurrentRows))
				rows.Add(drv.Row);
			return rows;
		}

		// The row of the parent table at a row index, or null.
		private DataRow ParentRow(Page page, DataRelation rel, int parentRow)
		{
			DataView pv = GetTableOrView(page, rel.ParentTable.TableName, true) as DataView;
			int iPhysical = parentRow - StateManager(page).GetDeleteCount(rel.ParentTable.TableName, parentRow);
			if (pv == null || parentRow < 0 || iPhysical >= pv.Count)
				return null;
			return pv[iPhysical].Row;
		}

		// A row filter that keeps the children of the parent row, or none without one.
		private static string ChildFilter(DataRelation rel, DataRow parent)
		{
			if (parent == null)
				return "1 = 0";
			string[] parts = new string[rel.ChildColumns.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				object v = parent[rel.ParentColumns[i].ColumnName];
				string col = "[" + rel.ChildColumns[i].ColumnName.Replace("]", "\\]") + "]";
				if (v == DBNull.Value)
					parts[i] = col + " IS NULL";
				else if (v is DateTime)
					parts[i] = col + " = #" + ((DateTime)v).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#";
				else if (v is string || v is Guid || v is bool)
					parts[i] = col + " = '" + v.ToString().Replace("'", "''") + "'";
				else
					parts[i] = col + " = " + Convert.ToString(v, CultureInfo.InvariantCulture);
			}
			return string.Join(" AND ", parts);
		}

		/// <summary>
		/// Lays the table's session changes over a copy of it: inserts add rows at the end, edits
		/// set values, deletes remove rows from the view. A change that fails is logged and
		/// dropped from the session.
		/// </summary>
		protected DataTable BuildTable(Page page, string TableName)
		{
			PageStateManager psm = StateManager(page);
			// The copy keeps its DataSet, whose constraints the state manager turns back on. Its
			// rows start unchanged, so deleted rows keep their place and edits show as Modified.
			DataSet copy = SourceTable(TableName).DataSet.Copy();
			copy.AcceptChanges();
			DataTable table = copy.Tables[TableName];
			ArrayList deleted = new ArrayList();
			int parentIndex = IndexOfTable(ParentTableNameForChildTable(TableName));
			foreach (string sKey in DeltaKeys(page, TableName))
			{
				string sTable, sOld;
				int iRow, iCol;
				ArrayList parents = ClassUtils.GetRowColFromKey(sKey, out sTable, out iRow, out iCol, out sOld);
				try
				{
					int parentRow = parentIndex >= 0 && parentIndex < parents.Count ? Convert.ToInt32(parents[parentIndex]) : -1;
					ArrayList rows = RowsOf(page, table, TableName, parentRow);
					if (sKey.EndsWith("dbxInsert"))
					{
						DataRow dr = table.NewRow();
						AddKeyFields(page, table, TableName, dr, parentRow);
						table.Rows.Add(dr);
					}
					else if (iRow < rows.Count && sKey.EndsWith("dbxDelete"))
						deleted.Add(rows[iRow]);
					else if (iRow < rows.Count)
						((DataRow)rows[iRow])[iCol] = ColumnValue(table.Columns[iCol], Convert.ToString(page.Session[sKey]));
				}
				catch (Exception exp)
				{
					psm.HandleException(exp, sKey, false);
				}
			}
			foreach (DataRow dr in deleted)
				dr.Delete();
			return table;
		}

		//***************************************************************
		//                        IDBDataSource
		//***************************************************************

		public int GetCurrentRow(Page page, string TableName)
		{
			if (ClassUtils.IsDesignTime(page))
				return 0;
			return StateManager(page).getCurrentRow(TableName);
		}

		public int GetDisplayRow(Page page, string TableName)
		{
			int iRow = GetCurrentRow(page, TableName);
			if (iRow < 0 || ClassUtils.IsDesignTime(page))
				return iRow;
			return iRow - StateManager(page).GetDeleteCount(TableName, iRow);
		}

		public int GetRowCount(Page page, string TableName)
		{
			if (ClassUtils.IsDesignTime(page))
				return GetPhysicalRowCount(page, TableName);
			return StateManager(page).GetRowCount(TableName);
		}

		public int GetDisplayRowCount(Page page, string TableName)
		{
			if (ClassUtils.IsDesignTime(page))
				return GetPhysicalRowCount(page, TableName);
			return GetRowCount(page, TableName) - StateManager(page).GetDeleteCount(TableName, -1);
		}

		public int GetLastRow(Page page, string TableName)
		{
			if (ClassUtils.IsDesignTime(page))
				return 0;
			return StateManager(page).getLastRow(TableName);
		}

		public object GetColumnValue(Page page, string TableName, string ColumnName)
		{
			int iRow = GetDisplayRow(page, TableName);
			return GetColumnValue(GetTableOrView(page, TableName), iRow, ColumnName);
		}

		/// <summary>
		/// The value of a column in a row of the table or view; null for DBNull or a row that is
		/// not there.
		/// </summary>
		public object GetColumnValue(object table, int iRow, string ColumnName)
		{
			DataView dv = table as DataView;
			if (dv == null && table is DataTable)
				dv = new DataView((DataTable)table);
			if (dv == null || iRow < 0 || iRow >= dv.Count || ClassUtils.IsEmpty(ColumnName))
				return null;
			object o = dv[iRow][ColumnName];
			return o == DBNull.Value ? null : o;
		}

		public object GetDataSource(Page page)
		{
			return DataSource;
		}

		public object GetTableOrView(Page page, string TableName)
		{
			return GetTableOrView(page, TableName, true, false);
		}

		public object GetTableOrView(Page page, string TableName, bool bLimitChildRows)
		{
			return GetTableOrView(page, TableName, bLimitChildRows, false);
		}

		/// <summary>
		/// A view of the table with the session changes laid over it. The view is kept by the
		/// page's state manager until a change marks the table as not updated, unless bDontSave.
		/// bLimitChildRows shows only the children of the parent's current row.
		/// </summary>
		public object GetTableOrView(Page page, string TableName, bool bLimitChildRows, bool bDontSave)
		{
			DataTable source = SourceTable(TableName);
			if (source == null)
				return null;
			if (ClassUtils.IsDesignTime(page))
				return DataSource is DataView && ((DataView)DataSource).Table == source ? DataSource : source;
			PageStateManager psm = StateManager(page);
			DataView dv = psm.GetDatasetUpdated(TableName) ? psm.GetTableOrView(TableName) as DataView : null;
			if (dv == null)
			{
				dv = new DataView(BuildTable(page, TableName));
				if (DataSource is DataView && ((DataView)DataSource).Table == source)
				{
					dv.RowFilter = ((DataView)DataSource).RowFilter;
					dv.Sort = ((DataView)DataSource).Sort;
				}
				if (!bDontSave)
				{
					psm.SetTableOrView(TableName, dv);
					psm.SetDatasetUpdated(TableName, true);
				}
			}
			DataRelation rel = GetRelation(page, "", TableName);
			if (bLimitChildRows && rel != null)
				dv = new DataView(dv.Table, ChildFilter(rel, ParentRow(page, rel, GetParentRow(page, TableName))), dv.Sort, DataViewRowState.CurrentRows);
			return dv;
		}

		public bool IsDataBound(string TableName)
		{
			return IndexOfTable(TableName) >= 0;
		}

		public bool HasDelta(Page page, string TableName)
		{
			if (ClassUtils.IsDesignTime(page))
				return false;
			// An empty table name asks about changes in any table.
			foreach (string sKey in page.Session.Keys)
			{
				if (sKey.StartsWith("DbxDelta" + TableName + (TableName == "" ? "" : ":_:")))
					return true;
			}
			return false;
		}

		/// <summary>
		/// BuildTable drops a refused change once, when it logs the error, so the error state
		/// that ErrorHtml records for the next control is taken back: its ClearLastError would
		/// drop the newest change, a good one, and put the table on row 0 while another is shown.
		/// </summary>
		public string GetErrorHtml(Page page, string TableName)
		{
			string html = StateManager(page).ErrorHtml(TableName);
			page.Session.Remove(TableName + "_ErrorState");
			return html;
		}

		public string GetWarningHtml(Page page, string TableName)
		{
			return StateManager(page).WarningsHtml(TableName);
		}

		public void AddControl(WebControl control)
		{
			if (FControls.IndexOf(control) < 0)
				FControls.Add(control);
		}

		public void RemoveControl(WebControl control)
		{
			FControls.Remove(control);
		}

		public bool HasDetailRecords(Page page, string TableName)
		{
			DataRelation rel = GetRelation(page, TableName, "");
			if (rel == null || ClassUtils.IsDesignTime(page))
				return false;
			DataView dv = GetTableOrView(page, rel.ChildTable.TableName, true) as DataView;
			return dv != null && dv.Count > 0;
		}

		//***************************************************************
		//                      IDBPageStateManager
		//***************************************************************

		public int IndexOfTable(string tableName)
		{
			DataSet dataSet = DataSetFromDataSource(DataSource);
			if (dataSet == null || ClassUtils.IsEmpty(tableName))
				return -1;
			return dataSet.Tables.IndexOf(tableName);
		}

		public DataSet DataSetFromDataSource(object o)
		{
			if (o is DataSet)
				return (DataSet)o;
			if (o is DataTable)
				return ((DataTable)o).DataSet;
			if (o is DataView)
				return ((DataView)o).Table.DataSet;
			return null;
		}

		public bool IsDetailTable(string TableName)
		{
			return ParentTableNameForChildTable(TableName) != null;
		}

		public string FirstParent(string TableName)
		{
			return ParentTableNameForChildTable(TableName);
		}

		public string DataSourceName
		{
			get { return Site != null ? Site.Name : GetType().Name; }
		}

		public bool UsesHardDeletes(Page page)
		{
			return true;
		}

		/// <summary>
		/// The first relation with that parent and child; an empty name matches any table.
		/// </summary>
		public DataRelation GetRelation(Page page, string ParentTableName, string ChildTableName)
		{
			DataSet dataSet = DataSetFromDataSource(DataSource);
			if (dataSet == null)
				return null;
			foreach (DataRelation rel in dataSet.Relations)
			{
				if ((ClassUtils.IsEmpty(ParentTableName) || rel.ParentTable.TableName == ParentTableName) &&
					(ClassUtils.IsEmpty(ChildTableName) || rel.ChildTable.TableName == ChildTableName))
					return rel;
			}
			return null;
		}

		public string ParentTableNameForChildTable(string TableName)
		{
			if (ClassUtils.IsEmpty(TableName))
				return null;
			DataRelation rel = GetRelation(null, "", TableName);
			return rel == null ? null : rel.ParentTable.TableName;
		}

		public bool IsParentOfChild(string childTable, string possibleParent)
		{
			for (string s = ParentTableNameForChildTable(childTable); s != null; s = ParentTableNameForChildTable(s))
			{
				if (s == possibleParent)
					return true;
			}
			return false;
		}

		public int GetPhysicalRowCount(Page page, string TableName)
		{
			object o = GetTableOrView(page, TableName, true);
			if (o is DataView)
				return ((DataView)o).Count;
			if (o is DataTable)
				return ((DataTable)o).Rows.Count;
			return 0;
		}

		/// <summary>
		/// Drops every change kept in the session and puts the tables back to their first rows.
		/// </summary>
		public void ClearSessionChanges(Page page)
		{
			PageStateManager psm = StateManager(page);
			ArrayList keys = new ArrayList();
			foreach (string sKey in page.Session.Keys)
			{
				if (sKey.StartsWith("DbxDelta") || sKey.EndsWith("_InsertingRow") || sKey.EndsWith("_ErrorState"))
					keys.Add(sKey);
			}
			foreach (string sKey in keys)
				page.Session.Remove(sKey);
			foreach (string TableName in RelatedTables)
			{
				psm.RemoveDeletedRows(TableName);
				psm.RemoveInsertedRows(TableName);
				psm.SetDatasetUpdated(TableName, false);
				psm.SetRowCount(TableName, GetPhysicalRowCount(page, TableName));
				psm.ResetCurrentRow(psm.getCurrentRow(TableName), TableName, 1);
			}
		}

		/// <summary>
		/// Records the values posted with Apply, as any other post's are, writes the session
		/// changes into the DataSet, then raises AfterPost so the page can save it. The DataSet
		/// then accepts its changes and the session changes are cleared.
		/// </summary>
		public void DoOnApplyChanges(Page page)
		{
			DataSet dataSet = DataSetFromDataSource(DataSource);
			if (dataSet == null)
				return;
			PageStateManager psm = StateManager(page);
			try
			{
				// The state manager marks the table whose Apply was posted just before this call.
				foreach (string TableName in RelatedTables)
				{
					if (Convert.ToString(page.Session[TableName + "_LastButtonSelected"]) == "ApplyToServer")
						psm.UpdateApplicationState(TableName, Convert.ToInt32(page.Session[TableName + "FirstParentRow"]));
				}
				if (OnBeforePost != null)
					OnBeforePost(this, new WebControlEventArgs(dataSet));
				foreach (string TableName in RelatedTables)
				{
					if (HasDelta(page, TableName))
						ApplyTable(page, TableName);
				}
				if (AfterPost != null)
					AfterPost(this, new WebControlEventArgs(dataSet));
				dataSet.AcceptChanges();
				ClearSessionChanges(page);
			}
			catch (Exception exp)
			{
				psm.HandleException(exp, "", true);
			}
		}

		// Copies one table's changed copy back: rows match by position, added rows follow.
		private void ApplyTable(Page page, string TableName)
		{
			DataTable source = SourceTable(TableName);
			DataTable changed = BuildTable(page, TableName);
			ArrayList deleted = new ArrayList();
			int count = source.Rows.Count;
			for (int i = 0; i < changed.Rows.Count; i++)
			{
				DataRow dr = changed.Rows[i];
				if (dr.RowState == DataRowState.Deleted)
				{
					if (i < count)
						deleted.Add(source.Rows[i]);
				}
				else if (i >= count)
					source.Rows.Add(dr.ItemArray);
				else if (dr.RowState == DataRowState.Modified)
					source.Rows[i].ItemArray = dr.ItemArray;
			}
			foreach (DataRow dr in deleted)
				dr.Delete();
		}

		/// <summary>
		/// Refetches: the session copy of the data and every change are dropped.
		/// </summary>
		public void DoOnRefresh(Page page)
		{
			page.Session.Remove(DataSourceName + "DBWebControlDataSource");
			ClearSessionChanges(page);
		}

		public void DoOnError(Page page)
		{
			if (OnError != null)
				OnError(this, new OnErrorEventArgs(DataSetFromDataSource(DataSource), GetErrors(page), GetWarnings(page)));
		}

		public void DoOnScroll(string TableName, int currentRow, int priorRow)
		{
			if (OnScroll != null)
				OnScroll(this, new OnScrollEventArgs(TableName, currentRow, priorRow));
		}

		public ArrayList GetErrors(Page page)
		{
			return StateManager(page).Errors;
		}

		public ArrayList GetWarnings(Page page)
		{
			return StateManager(page).Warnings;
		}

		/// <summary>
		/// Writes DbxDelta changes straight into the kept views, for a row being inserted.
		/// </summary>
		public void UpdateTables(Page page, ArrayList tables, NameValueCollection changes)
		{
			PageStateManager psm = StateManager(page);
			foreach (object o in tables)
			{
				for (int i = 0; i < changes.Count; i++)
				{
					string sTable, sOld;
					int iRow, iCol;
					ClassUtils.GetRowColFromKey(changes.GetKey(i), out sTable, out iRow, out iCol, out sOld);
					DataView dv = o as DataView;
					if (dv == null || dv.Table.TableName != sTable)
						continue;
					iRow -= psm.GetDeleteCount(sTable, iRow);
					if (iRow >= 0 && iRow < dv.Count)
						dv[iRow].Row[iCol] = ColumnValue(dv.Table.Columns[iCol], changes.Get(i));
				}
			}
		}

		public int GetDeleteCountFromSession(Page page, string TableName, int iToRow)
		{
			return CountFromSession(page, TableName, iToRow, "dbxDelete");
		}

		public int GetInsertCountFromSession(Page page, string TableName, int iToRow)
		{
			return CountFromSession(page, TableName, iToRow, "dbxInsert");
		}

		// Counts the table's deletes or inserts made under the parent's current row.
		private int CountFromSession(Page page, string TableName, int iToRow, string sKind)
		{
			int parentIndex = IndexOfTable(ParentTableNameForChildTable(TableName));
			int parentRow = GetParentRow(page, TableName);
			int iCount = 0;
			foreach (string sKey in DeltaKeys(page, TableName))
			{
				string sTable, sOld;
				int iRow, iCol;
				ArrayList parents = ClassUtils.GetRowColFromKey(sKey, out sTable, out iRow, out iCol, out sOld);
				if (!sKey.EndsWith(sKind) || (iToRow != -1 && iRow >= iToRow))
					continue;
				if (parentIndex < 0 || (parentIndex < parents.Count && Convert.ToInt32(parents[parentIndex]) == parentRow))
					iCount++;
			}
			return iCount;
		}

		public void GetConstraintColumnsForParent(string TableName, out DataColumn[] parentConstraintColumns,
			out DataColumn[] childConstraintColumns)
		{
			DataRelation rel = GetRelation(null, TableName, "");
			parentConstraintColumns = rel == null ? null : rel.ParentColumns;
			childConstraintColumns = rel == null ? null : rel.ChildColumns;
		}

		/// <summary>
		/// True when the column at iColumn is in the primary key or in a relation.
		/// </summary>
		public bool IsKeyColumn(object o, int iColumn)
		{
			DataTable table = o is DataView ? ((DataView)o).Table : o as DataTable;
			if (table == null || iColumn < 0 || iColumn >= table.Columns.Count)
				return false;
			string name = table.Columns[iColumn].ColumnName;
			foreach (DataColumn col in table.PrimaryKey)
				if (col.ColumnName == name)
					return true;
			DataRelation rel = GetRelation(null, "", table.TableName);
			if (rel != null)
				foreach (DataColumn col in rel.ChildColumns)
					if (col.ColumnName == name)
						return true;
			return false;
		}

		//***************************************************************
		//                      IDBPostStateManager
		//***************************************************************

		public int GetFirstParentRow(Page page, string TableName)
		{
			return StateManager(page).getFirstParentRow(TableName);
		}

		public int GetParentRow(Page page, string TableName)
		{
			string parent = ParentTableNameForChildTable(TableName);
			if (parent == null || ClassUtils.IsDesignTime(page))
				return -1;
			return StateManager(page).getCurrentRow(parent);
		}

		public void SetCurrentRow(Page page, string TableName, int iRow)
		{
			StateManager(page).setCurrentRow(TableName, iRow);
		}

		/// <summary>
		/// Grid cells posted under ASP.NET 2.0 names (Grid$ctl02$ctl00) are handed on under the
		/// 1.x names (Grid:_ctl2:_ctl0) that the state manager reads.
		/// </summary>
		public bool SetChangedValues(Page page, NameValueCollection postCollection, string TableName, WebControl control)
		{
			NameValueCollection post = new NameValueCollection();
			foreach (string key in postCollection.AllKeys)
				post.Add(key == null ? null : Regex.Replace(key, @"\$ctl0*(\d+)", GridKey + "$1"), postCollection[key]);
			StateManager(page).SetChangedValues(post, TableName);
			return true;
		}

		/// <summary>
		/// A new detail row takes its key values from the parent row it is inserted under.
		/// </summary>
		public void AddKeyFields(Page page, object ATableOrView, string TableName, DataRow dr, int iRow)
		{
			DataRelation rel = GetRelation(page, "", TableName);
			if (rel == null)
				return;
			DataRow parent = ParentRow(page, rel, iRow);
			if (parent == null)
				return;
			for (int i = 0; i < rel.ChildColumns.Length; i++)
				dr[rel.ChildColumns[i].ColumnName] = parent[rel.ParentColumns[i].ColumnName];
		}

		public bool HasApplyEvent()
		{
			return AfterPost != null;
		}
	}
}

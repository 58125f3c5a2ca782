/*
 * Declares shared types for the data-aware web controls. These are option enumerations, a
 * navigator delegate that carries DBWebButtonClickArgs, and IDBDataSource, through which controls
 * read rows, counts, column values, tables or views, and error and warning HTML, and add or remove
 * themselves.
 */
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Resources;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.DirectoryServices;

namespace Elrevia.Data.Web
{
    public enum AcceptColumnType { actTextBlobOnly, actTextBlobAndString }

    public enum ClientAction
    {
        ecaNone,
        ecaNext,
        ecaPrevious,
        ecaFirst,
        ecaLast,
        ecaDelete,
        ecaInsert,
        ecaApply,
        ecaRefresh,
        ecaUndo,
        ecaUndoAll,
        ecaSetRow,
        ecaDeleteRow
    }

    public delegate void DBWebNavigatorEvent(object sender, DBWebButtonClickArgs e);

    public enum ErrorHtmlOption { logOnSamePage, logOnErrorPage, logWithErrorEvent }

    /// <summary>
    /// Every member except IsDataBound, AddControl and RemoveControl takes the Page, and most also
    /// take a table name, so answers are given per page and per table.
    /// </summary>
    public interface IDBDataSource
    {
        int GetCurrentRow(Page page, string TableName);
        int GetDisplayRow(Page page, string TableName);
        int GetRowCount(Page page, string TableName);
        int GetDisplayRowCount(Page page, string TableName);
        int GetLastRow(Page page, string TableName);
        object GetColumnValue(Page page, string TableName, string ColumnName);
        object GetDataSource(Page page);
        object GetTableOrView(Page page, string TableName);
        object GetTableOrView(Page page, string TableName, bool bLimitChildRows);
        object GetTableOrView(Page page, string TableName, bool bLimitChildRows, bool bDontSave);
        bool IsDataBound(string TableName);
        bool HasDelta(Page page, string TableName);
        string GetErrorHtml(Page page, string TableName);
        string GetWarningHtml(Page page, string TableName);
        void AddControl(WebControl control);
        void RemoveControl(WebControl control);
        bool HasDetailRecords(Page page, string TableName);
    }

}

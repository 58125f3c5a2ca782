/*
 * Declares what a post-back state manager offers: reading parent row positions, setting the
 * current row, applying posted values for a table and control, and adding a row's key fields.
 */
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Elrevia.Data.Web {
	public interface IDBPostStateManager {
		int GetFirstParentRow(Page page, string TableName);
		int GetParentRow(Page page, string TableName);
		void SetCurrentRow(Page page, string TableName, int iRow);
		bool SetChangedValues(Page page, NameValueCollection postCollection, string TableName, WebControl control);
		void AddKeyFields(Page page, object ATableOrView, string TableName, DataRow dr, int iRow);
		bool HasApplyEvent();
	}
}

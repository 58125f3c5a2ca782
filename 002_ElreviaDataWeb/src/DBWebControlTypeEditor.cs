/*
 * Serves as a base for editors that need a WebControl's data source and table name. SetDataSource
 * fills the protected dataSource and tableName fields from context.Instance, and derived editors
 * read those fields right after calling it.
 */
namespace Elrevia.Data.Web
{
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using System.Windows.Forms.Design;

public class DBWebControlTypeEditor : UITypeEditor
{
   protected IDBDataSource dataSource = null;
   protected String tableName = null;

   public DBWebControlTypeEditor()
     {
     }

   protected void SetDataSource(ITypeDescriptorContext context)
   {
          Object ds = DU.GetPropertyValue(context.Instance, "DBDataSource");
          // tableName is refreshed on every call. dataSource is only assigned when ds is a
          // DBWebDataSource; otherwise it keeps any earlier value held by this editor instance.
          tableName = GetTableName(context.Instance as WebControl);
          DBWebDataSource webDS = ds as DBWebDataSource;
          if (webDS != null) 
		this.dataSource = (IDBDataSource)webDS;
   }

   /// <summary>
   /// Derived editors override this to use another table. Returns null when the control is neither
   /// an IDBWebDataLink nor a DBWebCalendar.
   /// </summary>
   protected virtual string GetTableName(WebControl wc)
   {
     if(wc is IDBWebDataLink)
	return (wc as IDBWebDataLink).TableName;
     else if(wc is DBWebCalendar)
      return (wc as DBWebCalendar).TableName;
     else
      return null;
   }

}

}

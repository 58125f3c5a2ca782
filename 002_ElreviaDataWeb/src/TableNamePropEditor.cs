/*
 * Sets a WebControl's table name property through a drop-down editor, choosing a table from the
 * DataSet behind its data source. EditValue uses the base class to resolve the data source and
 * reduces whatever it exposes to a DataSet. It then lists that DataSet's tables in a
 * TableNameListBox and returns the chosen name only if it differs from the one already set. Any
 * exception is swallowed, and the value is then returned unchanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Data;

namespace Elrevia.Data.Web 
 {
  using System.Web.UI.WebControls;
  using System.Drawing.Design;

public class TableNamePropEditor : DBWebControlTypeEditor
    {
    public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider,object value)
    {
      if (context != null && context.Instance != null && (context.Instance is WebControl))
      {
        try 
        {
           IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

           if (edSvc != null && context.OnComponentChanging() == true)
            {
               SetDataSource(context);

               DataSet ds = null;
               if(this.dataSource != null)
               {
                    // A DataTable or DataView is traced to the DataSet that owns its table. A
                    // table that belongs to no DataSet gives null, and no list is shown.
                    Object data = this.dataSource.GetDataSource(null);
                    if(data is DataSet)
                       ds = data as DataSet;
                    else if(data is DataTable)
                       ds = (data as DataTable).DataSet;
		else if( data is DataView )
                       ds = (data as DataView).Table.DataSet;
               }

               if(ds != null)
               {
                 TableNameListBox TableList = new TableNameListBox(provider, ds, Convert.ToString(value));
                 edSvc.DropDownControl(TableList);
                 int selectedConnectionIndex = TableList.GetSelectedConnectionIndex();
                 // Example: with tables Orders and Items and a value of "Items",
                 // OldConnectionIndex is 1. Picking 0 returns "Orders"; picking 1, or closing with
                 // no selection (-1), keeps "Items".
                 if (selectedConnectionIndex >= 0 && selectedConnectionIndex != TableList.OldConnectionIndex) 
                   {
                     // The loop writes the name of the item at the selected index, the same result
                     // as reading Items[selectedConnectionIndex].
                     for(int i=0;i<TableList.Items.Count;i++)
                       {
                        if(i == selectedConnectionIndex)
                           value = TableList.Items[i].ToString();
                       }
                   }
               }
            }//context->IsChanging
        }//try
        catch 
           {
           } 
      }//if
      return value;
    }

    public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) 
    {
      return UITypeEditorEditStyle.DropDown;
    }
}//class TableNameEditor

}//namespace

/*
 * Shows a drop-down list of a DataTable's row positions as strings from "0" to Rows.Count-1. The
 * constructor fills it at once and records in oIndex the row that matches the old value. A click
 * or Enter closes the editor service's drop-down, after which the caller reads
 * GetSelectedConnectionIndex and OldConnectionIndex.
 */
namespace Elrevia.Data.Web 
{
using System;
using System.Data;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

internal class RowListBox : ListBox 
{
  IServiceProvider     serviceProvider;
  IWindowsFormsEditorService editorService;

  DataTable dataSource;
  string oldIndex;

  int oIndex;

  internal RowListBox(IServiceProvider serviceProvider, DataTable DataSource, string oldValue) 
    {
      this.serviceProvider = serviceProvider;
      dataSource = DataSource;
      oldIndex = oldValue;

      this.editorService = (IWindowsFormsEditorService)serviceProvider.GetService(typeof(IWindowsFormsEditorService));

      this.SelectionMode = System.Windows.Forms.SelectionMode.One;

      FillColumnList(oldValue);

      this.SelectedIndexChanged += new EventHandler(this.lb_onSelectedIndexChanged);
      this.Click += new EventHandler(this.lb_onClick);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lb_onKeyDown);
    }

   private void FillColumnList(string oldValue)
     {
       bool bMatch = false;  //select old selected column name in the list
       Items.Clear();
       oIndex = -1;	     //for open dialog, none selected 

       if(dataSource != null)
        {
            for(int i = 0;i < dataSource.Rows.Count; i++)
            {
              Items.Add(Convert.ToString(i));
		    // The old value is matched as text, so "2" selects row 2 while "02" or " 2" match
		    // nothing.
		    if(Convert.ToString(i) == oldValue)
                     {
                        SelectedIndex = i;
                        oIndex = i;
					    bMatch = true;
                     }
              }
        }
       // Unlike the column and table lists, a missed match preselects row 0 while oIndex stays -1,
       // so comparing the two reports a change even if the user picks nothing. With no rows
       // nothing is selected.
       if(bMatch == false && Items.Count > 0)
         SelectedIndex = 0;
     }

   private void lb_onClick(object sender, EventArgs e)
     {
         editorService.CloseDropDown();
     }

   private void lb_onKeyDown(object sender, KeyEventArgs e) 
     {
       if (e.KeyCode == Keys.Enter)
        lb_onClick(sender, EventArgs.Empty);
     }

  private void lb_onSelectedIndexChanged(object sender, EventArgs e)
  {
  }

  public int GetSelectedConnectionIndex()
  {
     return this.SelectedIndex;
  }

  public int OldConnectionIndex {get{return oIndex;}}
}//class
}//namespace

/*
 * Shows a drop-down list of the table names in a DataSet for the table name editor. The
 * constructor fills it once, and since every table is listed, a list index equals the position in
 * Tables. oIndex holds the position of the table named by the old value, or -1. A click or Enter
 * closes the editor service's drop-down so the editor can read the selection.
 */
using System;
using System.Data;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web.UI;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Elrevia.Data.Web 
{
 internal class TableNameListBox : ListBox 
 {
   private IServiceProvider     serviceProvider;
   private IWindowsFormsEditorService editorService;

   private DataSet dataSource;

   private string oldTableName;

   private int oIndex;

   internal TableNameListBox(IServiceProvider serviceProvider, DataSet DataSource, string oldValue) 
     {
      this.serviceProvider = serviceProvider;
      dataSource = DataSource;
      oldTableName = oldValue;

      this.editorService = (IWindowsFormsEditorService)serviceProvider.GetService(typeof(IWindowsFormsEditorService)); 

      this.SelectionMode = System.Windows.Forms.SelectionMode.One;

      FillTableList(oldValue);

      this.SelectedIndexChanged += new EventHandler(this.lb_onSelectedIndexChanged);
      this.Click += new EventHandler(this.lb_onClick);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lb_onKeyDown);
     }

   private void FillTableList(string oldValue)
     {
       bool bMatch = false;  //select old selected table name in the list
       Items.Clear();

       oIndex = -1;			       //else, reset oldIndex
       if(dataSource != null)
        {
            for(int i = 0;i < dataSource.Tables.Count; i++)
            {
              Items.Add(dataSource.Tables[i].TableName);
		    // This is an exact, case-sensitive comparison. If several tables carry the same name,
		    // the later one wins both the selection and oIndex.
		    if(dataSource.Tables[i].TableName == oldValue)
                     {
                        oIndex  = i;
                        SelectedIndex = i;
					    bMatch = true;
                     }
              }

              // With no match no table is preselected, so closing the list without a pick leaves
              // the value as it was.
              if(bMatch == false)
                SelectedIndex = -1;
        }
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
     return SelectedIndex;
  }

  public int OldConnectionIndex { get { return oIndex; } }

 }//TableNameListBox
}//namespace

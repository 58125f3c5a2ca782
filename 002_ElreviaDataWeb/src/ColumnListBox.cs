/*
 * Shows a drop-down list of a DataTable's column names for a design-time property editor, filtered
 * by the full type name of each column's data type. The caller fills LimitType or ExcludeList and
 * then calls InitList, which rebuilds the items and records in oIndex the list position of the
 * column that was current when the editor opened. A click or Enter closes the editor service's
 * drop-down. The caller then compares GetSelectedConnectionIndex with OldConnectionIndex to tell
 * whether the pick changed.
 */
namespace Elrevia.Data.Web
{
using System;
using System.Collections;
using System.Data;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;


internal class ColumnListBox : ListBox 
{
  IServiceProvider     serviceProvider;
  IWindowsFormsEditorService editorService;

  DataTable dataSource;

  string oldColumnName; //col selected when editor is open

  int oIndex;

  /// <summary>
  /// Holds full type names such as "System.DateTime". When it is non-empty, only columns whose type
  /// appears here are listed, matched by exact, case-sensitive string equality on each entry's
  /// ToString.
  /// </summary>
  ArrayList limitTypes; 
  /// <summary>
  /// Holds full type names whose columns are left out. InitList requires a type to pass LimitType
  /// and also be absent here, so a type in both lists is excluded.
  /// </summary>
  ArrayList excludedTypes;

  internal ColumnListBox(IServiceProvider serviceProvider, DataTable DataSource, string oldValue) 
    {
      this.serviceProvider = serviceProvider;
      dataSource = DataSource;
      oldColumnName = oldValue;

      this.editorService = (IWindowsFormsEditorService)serviceProvider.GetService(typeof(IWindowsFormsEditorService)); 

      this.SelectionMode = System.Windows.Forms.SelectionMode.One;

      excludedTypes = new ArrayList();
      limitTypes = new ArrayList();

      this.SelectedIndexChanged += new EventHandler(this.lb_onSelectedIndexChanged);
      this.Click += new EventHandler(this.lb_onClick);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lb_onKeyDown);
    }

    public System.Collections.ArrayList LimitType { get { return limitTypes;}}

    public System.Collections.ArrayList ExcludeList { get { return excludedTypes;}}

    private bool ExcludeSpecifiedType(String colType)
     {
       for(int i = 0 ; i < ExcludeList.Count ; i++)
          {
            if(ExcludeList[i].ToString() == colType)
               return true;
          }

       return false;
     }

    private bool IsDesiredColumnType(String colType)
     {

       // An empty limit list admits every type, which leaves ExcludeList as the only filter.
       if(LimitType.Count == 0)  //limit types not specified
         return true;

       for(int i = 0; i < LimitType.Count ; i++)
         {
           if(LimitType[i].ToString() == colType)
              return true;
         }
       return false;
     }

   /// <summary>
   /// Returns true when at least one column passed the filters; the column editor treats false as
   /// having nothing to offer.
   /// </summary>
   public bool InitList(String oldValue)
     {
       bool bMatch = false;  //select old selected column name in the list
       int offset = 0;
       Items.Clear();

       oIndex = -1;			       //else, reset oldIndex
       if(dataSource != null)
        {
            for(int i = 0;i < dataSource.Columns.Count; i++)
            {
              if(IsDesiredColumnType(dataSource.Columns[i].DataType.FullName) &&
         	    !ExcludeSpecifiedType(dataSource.Columns[i].DataType.FullName) )
			{
			 Items.Add(dataSource.Columns[i].ColumnName);
		       if(dataSource.Columns[i].ColumnName == oldValue)
                      {
                        // offset counts skipped columns so the index refers to the list, not the
                        // table. With columns ID, Photo (Byte[], skipped) and Name and an oldValue
                        // of "Name", i is 2 and offset is 1, so Name is selected at list index 1.
                        SelectedIndex =i - offset;
                        oIndex = SelectedIndex;
					    bMatch = true;
                      }
			}
		    else
			{
			  offset++;
			}
              }
              // With no match no column is preselected, so closing the list without a pick
              // leaves the value as it was.
              if(bMatch == false && Items.Count > 0)
                SelectedIndex = -1;
        }
        return Items.Count>0;
     }

   /// <summary>
   /// Any click, including one on the item already selected, ends the drop-down; the caller reads
   /// the selection after DropDownControl returns.
   /// </summary>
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
 }
}

/*
 * Shows the list box used by the data source editors, offering "None" plus each DataSet, DataTable
 * or DataView in a component collection. Items and boundSeparates are filled in step, so an index
 * from GetSelectedConnectionIndex can be passed straight to GetSelectedObject. The constructor
 * builds the list once. OldIndex gives the position of the old value so the editor can tell a real
 * change, and a click or Enter closes the drop-down.
 */
namespace Elrevia.Data.Web 
{
using System;
using System.ComponentModel;
using System.Collections;
using System.Web.UI;
using System.Data;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;


#region DataSourceListBox Class

internal class DataSourceListBox : ListBox
{
  IServiceProvider     serviceProvider;
  IWindowsFormsEditorService editorService;

  /// <summary>
  /// Holds the objects behind the list entries, index for index with Items; entry 0 is null for
  /// None.
  /// </summary>
  ArrayList boundSeparates;
  object    oldBoundComponent;
  int oIndex;

#region Constructor
  internal DataSourceListBox(IServiceProvider serviceProvider, ComponentCollection components,object oldValue, bool allowNone) 
    {
      this.serviceProvider = serviceProvider;
      oldBoundComponent = oldValue;
      this.editorService = (IWindowsFormsEditorService)serviceProvider.GetService(typeof(IWindowsFormsEditorService)); 
      this.SelectionMode = System.Windows.Forms.SelectionMode.One;
      this.boundSeparates = new ArrayList();
      fillBoundComponents(oldValue,components, allowNone);
      this.SelectedIndexChanged += new EventHandler(this.lb_onSelectedIndexChanged);
      this.Click += new EventHandler(this.lb_onClick);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lb_onKeyDown);
    }
#endregion

#region Public Methods
  public object GetSelectedObject(int index)
  {
     return boundSeparates[index];
  }
#endregion

#region Private Methods

   private void fillBoundComponents(Object oldValue, ComponentCollection components, bool allowNone)
     {
       bool bMatch = false;
       Items.Clear();
       boundSeparates.Clear();
       boundSeparates.Add(null);  //our Selextindex = boundSeparates index
       Items.Add(BdwResources.GetString("None"));

	// With allowNone the method returns before scanning components. The list then holds only None,
	// None is selected, and oIndex keeps its field default of 0.
	if(allowNone == true)		    //this is for NoDataSource editor
	  {
         SelectedIndex = 0;		//allowNoe = true, mean None is selected by default
	    return;
	   }

       oIndex = -1;			       //else, reset oldIndex
       if(components != null)
        {
            for(int i = 0;i < components.Count; i++)
            {
	        if(components[i] is System.Data.DataSet || components[i] is System.Data.DataTable || components[i] is System.Data.DataView)
              {
            
                 // Example: "dataSet1 [System.Data.DataSet]" has '[' at position 9, and
                 // Substring(0, 8) drops the bracket and the space before it, giving "dataSet1". A
                 // name with no '[', or one that starts with it, is kept whole.
                 String name = components[i].ToString();
                 //like C#.DataTable, Table [..], need to parse out the class name and data
                 int cl = name.IndexOf('[');
                 if(cl > 0)
                    name = name.Substring(0, cl-1);
                 Items.Add( name );
                 boundSeparates.Add(components[i]);

                 // This is a reference comparison on object, so only the same component instance
                 // matches.
                 if(oldValue != null && components[i] == oldValue) //select current one
                     {
                        SelectedIndex = boundSeparates.Count-1;
                        oIndex = SelectedIndex;
					bMatch = true;
                     }
				}
              }

              // Without a match None is preselected while oIndex stays -1.
              if(bMatch == false)
                SelectedIndex = 0;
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

#endregion

#region Public Properties

  public int OldIndex { get { return oIndex; } }

#endregion

#region Selection

  public int GetSelectedConnectionIndex()
   {
     return this.SelectedIndex;
	}

#endregion
}
#endregion

} //namespace

/*
 * Provides design-time drop-down editors that let a WebControl property pick a column name from
 * the table its data source exposes. EditValue resolves the data source and table through the base
 * class, builds a ColumnListBox and passes it either the limit list or the exclusion list. It then
 * shows the list and returns the chosen column name or the unchanged value. The subclasses only
 * change which types are admitted in their constructors or, for lookups, which table name is used.
 * Exceptions raised while building or showing the list are swallowed, so the property keeps its
 * value.
 */
namespace Elrevia.Data.Web 
 {
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Collections;
  using System.Windows.Forms.Design;
  using System.Data;
  using System.Web.UI.WebControls;
  using System.Drawing.Design;

  public class ColumnNamePropEditor : DBWebControlTypeEditor
  {
    public const string LimitTypesChar = "System.Char[]";		     
    public const string LimitTypesStr = "System.String";

    //Protected Properties
    protected ArrayList FLimitTypesTo;
    /// <summary>
    /// Default exclusions set in the constructor: byte array, char array, TimeSpan and Object
    /// columns are hidden unless a limit list is in force.
    /// </summary>
    protected ArrayList FExcludeTypes;

    //Protetced Property Access Methods
    protected virtual ArrayList LimitTypesTo
    {
       get {return FLimitTypesTo;}
    }

    protected virtual ArrayList ExcludeTypes
    {
       get {return FExcludeTypes;}
    }

    //Constructors
    public ColumnNamePropEditor() : base()
    {
        FLimitTypesTo = new ArrayList();
        FExcludeTypes = new ArrayList();

       FExcludeTypes.Add("System.Byte[]");
       FExcludeTypes.Add(LimitTypesChar);
       FExcludeTypes.Add("System.TimeSpan");
       FExcludeTypes.Add("System.Object");
    }

    public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider,object value)
    {
      if (context != null && context.Instance != null && (context.Instance is WebControl))
      {
        try 
        {
           IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

           // OnComponentChanging must return true before anything is shown; otherwise the value
           // comes back untouched.
           if (edSvc != null && context.OnComponentChanging() == true)
            {
               SetDataSource(context);

               DataTable dtTable = null;
               if(this.dataSource != null)
               {
                 // A DataView is reduced to its underlying Table. Any other result leaves dtTable
                 // null, and no list is shown.
                 Object ds = this.dataSource.GetTableOrView(null, this.tableName);
                 if(ds is DataTable)
                   dtTable = ds as DataTable;
                 else if( ds is DataView )
                   dtTable = (ds as DataView).Table;
               }

               if(dtTable != null)
               {
               ColumnListBox ColumnList = new ColumnListBox(provider, dtTable, Convert.ToString(value));
               WebControl c = context.Instance as WebControl;

               // For a DBWebMemo the limit list is rebuilt on every edit: Char[] always, plus
               // String when ValidColumnType is actTextBlobAndString. These entries remain in
               // FLimitTypesTo after the call.
               if(c is DBWebMemo)  
                 {
                  FLimitTypesTo.Clear();
			FLimitTypesTo.Add(ColumnNamePropEditor.LimitTypesChar);
			if( (c as DBWebMemo).ValidColumnType == AcceptColumnType.actTextBlobAndString)
			   FLimitTypesTo.Add(ColumnNamePropEditor.LimitTypesStr);
                 }

	     // Limits and exclusions are never combined. A non-empty limit list means ExcludeTypes is
	     // not passed at all, which is how ImageColumnPropEditor lists Byte[] columns that the
	     // base constructor excludes.
	     if(LimitTypesTo.Count > 0)
		{ 
		   for(int i = 0; i < LimitTypesTo.Count; i++)
		     ColumnList.LimitType.Add(LimitTypesTo[i]);
		}
	     else if(ExcludeTypes.Count > 0)
		{ 
		   for(int i = 0; i < ExcludeTypes.Count; i++)
			ColumnList.ExcludeList.Add(ExcludeTypes[i]);
		}

               if(ColumnList.InitList(Convert.ToString(value)) == false)
                 {
                  String s = BdwResources.GetString("NoMatchingFields");
                  // This exception is caught by the empty catch below, so a table with no matching
                  // columns returns value unchanged without showing the list.
                  throw new System.Exception( s + c.ToString());
                 }
                 {
                   edSvc.DropDownControl(ColumnList);
                   int selectedConnectionIndex = ColumnList.GetSelectedConnectionIndex();
                   // Only a real change is written back. With the old value "Name" at list index
                   // 1, picking index 1 again or closing with nothing selected (-1) keeps value,
                   // while picking index 0 sets value to that column's name.
                   if (selectedConnectionIndex >= 0 && selectedConnectionIndex != ColumnList.OldConnectionIndex) 
                   {
                     for(int i=0;i<ColumnList.Items.Count;i++)
                       {
                        if(i == selectedConnectionIndex)
                           value = ColumnList.Items[i].ToString();
                       }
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
}//class ColumnNamePropEditor

/// <summary>
/// Starts with an empty limit list, so for controls other than DBWebMemo it falls back to the base
/// exclusions.
/// </summary>
public class MemoColumnPropEditor : ColumnNamePropEditor
{
   //Constructors
        public MemoColumnPropEditor() : base()
        {
            FLimitTypesTo.Clear();
        }
}
public class ImageColumnPropEditor : ColumnNamePropEditor
{
   //Constructors
   public const string LimitTypes = "System.Byte[]";		

    /// <summary>
    /// Admits Byte[] columns only.
    /// </summary>
    public ImageColumnPropEditor() : base()
    {
            FLimitTypesTo.Clear();
	      FLimitTypesTo.Add(LimitTypes);
    }
}

public class DateTimeColumnPropEditor : ColumnNamePropEditor
{
   //Constructors
   public const string LimitTypes = "System.DateTime";		

    /// <summary>
    /// Admits DateTime columns only.
    /// </summary>
    public DateTimeColumnPropEditor() : base()
    {
            FLimitTypesTo.Clear();
	      FLimitTypesTo.Add(LimitTypes);
    }
}

public class BooleanColumnPropEditor : ColumnNamePropEditor
{
   //Constructors
   public const string LimitTypes1 = "System.Boolean";		
   public const string LimitTypes2 = "System.String";		

    /// <summary>
    /// Admits Boolean and String columns.
    /// </summary>
    public BooleanColumnPropEditor() : base()
    {
            FLimitTypesTo.Clear();
	      FLimitTypesTo.Add(LimitTypes1);
	      FLimitTypesTo.Add(LimitTypes2);
    }
}
public class LookupColumnNamePropEditor : ColumnNamePropEditor
{
   //Constructors
   public LookupColumnNamePropEditor() : base()
    {
    }
    /// <summary>
    /// Reads the table from LookupTableName, so the listed columns come from the lookup table
    /// rather than the data-link table.
    /// </summary>
    protected override string GetTableName(WebControl wc)
    {
       string s = (wc as IDBWebLookupColumnLink).LookupTableName;
       return (s);
    }
}
}

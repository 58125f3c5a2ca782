/*
 * Sets a data source property through a drop-down editor, choosing one of the DataSet, DataTable
 * or DataView components in the design container, or null through the None entry. It uses a
 * DataSourceListBox built with allowNone false.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace Elrevia.Data.Web
{

public class DataSourceEditor : UITypeEditor
{
    public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
    {
        try 
        {
           IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

           if (edSvc != null && context.OnComponentChanging() == true)
            {
               DataSourceListBox ConnectionList = new DataSourceListBox(provider, (context.Container as System.ComponentModel.IContainer).Components, value, false);
               edSvc.DropDownControl(ConnectionList);

               int selectedConnectionIndex = ConnectionList.GetSelectedConnectionIndex();

               //when selectedConnectionIndex = oldindex, means no selection change
                if (selectedConnectionIndex >= 0 &&  selectedConnectionIndex != ConnectionList.OldIndex ) 
                   { 
                      value = ConnectionList.GetSelectedObject(selectedConnectionIndex);
                   }
                }//context->IsChanging
         }//try
         catch 
           { } 

        return value;
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
      {
         return UITypeEditorEditStyle.DropDown;
      }
}//class
}//namespace

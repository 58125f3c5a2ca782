/*
 * Works like DataSourceEditor but builds its DataSourceListBox with allowNone true, so the list
 * holds only the None entry, preselected at index 0. The index read after the drop-down closes is
 * compared with OldIndex, which that list reports as 0. Only a different non-negative index would
 * replace value with the object at that index.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Web.UI.WebControls;

namespace Elrevia.Data.Web
{

public class NoDataSourceEditor : UITypeEditor
{
    public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
    {
        try
        {
            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // Without the editor service, or when OnComponentChanging refuses, nothing is shown
            // and value is returned as it came.
            if (edSvc != null && context.OnComponentChanging() == true)
            {
                DataSourceListBox ConnectionList = new DataSourceListBox(provider, (context.Container as System.ComponentModel.IContainer).Components, value, true);
                edSvc.DropDownControl(ConnectionList);

                int selectedConnectionIndex = ConnectionList.GetSelectedConnectionIndex();

                //when selectedConnectionIndex = oldindex, means no selection change
                if (selectedConnectionIndex >= 0 && selectedConnectionIndex != ConnectionList.OldIndex)
                {
                    value = ConnectionList.GetSelectedObject(selectedConnectionIndex);
                }
            }//context->IsChanging
        }//try
        catch
        {
        }

        // Any exception thrown while building or showing the list is swallowed above, and value is
        // then returned unchanged.
        return value;
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
      {
         return UITypeEditorEditStyle.DropDown;
      }
}//class
}//namespace

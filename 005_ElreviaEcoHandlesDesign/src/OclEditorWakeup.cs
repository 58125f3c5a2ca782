using System;
using System.Data;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Elrevia.Eco.Handles.Design;
using Elrevia.Eco.Handles;
using Elrevia.Eco.ObjectSpace;

namespace Elrevia.Eco.Handles.Design
{
	/// <summary>Wakeup editor that presents a universal ECO expression editor
	/// dialog.
	/// </summary>
    public class OclEditorWakeup : UITypeEditor
    {
        // Constructors

		/// <summary>Initialization constructor.</summary>
		public OclEditorWakeup()
        {
        }

		/// <summary>Edits the value.</summary>
		/// <param name="tdc">TypeDescriptorContext</param>
		/// <param name="sp">service provider</param>
		/// <param name="obj">old value</param>
		/// <returns>The new value object</returns>
        public override object EditValue(ITypeDescriptorContext tdc, IServiceProvider sp, object obj)
        {
            if (sp != null)
            {
               IWindowsFormsEditorService wfes = (IWindowsFormsEditorService)sp.GetService(typeof(IWindowsFormsEditorService));
               if (wfes != null)
               {
				   IHasEditableExpression root = tdc.Instance as IHasEditableExpression;
				   if (root != null)
				   {
						// The dialog edits the expression on the instance itself. obj is returned
						// unchanged.
						OclEditor.ShowEditor(root, ECOIDEOptions.get_ECOIDEOptions());
				   }
				   else
				   {
						// Any property using this editor must belong to a class that implements
						// IHasEditableExpression.
						throw new Exception(HandlesDesignResources.GetString("sInternalError_MissingInterface"));
					}
				}
            }
            return obj;
        }

		/// <summary>Returns EditStyle Modal.</summary>
		/// <param name="tdc">TypeDescriptorContext</param>
		/// <returns>The Editstyle</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext tdc)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}

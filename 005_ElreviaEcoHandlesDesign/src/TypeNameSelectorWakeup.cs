using System;
using System.Data;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Elrevia.Eco.Handles;
using Elrevia.Eco.Handles.Design;
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Handles.Design
{
	/// <summary>Wakeup editor that presents a assemblyname/typename selector dialog.</summary>
    public class TypeNameSelectorWakeup : UITypeEditor
    {
        // Constructors

        /// <summary>Wakeup constructor.</summary>
		public TypeNameSelectorWakeup()
        {
        }

		/// <summary>Picks a new value.</summary>
		/// <param name="tdc">TypeDescriptorContext</param>
		/// <param name="sp">service provider</param>
		/// <param name="obj">old value</param>
		/// <returns>The new value object</returns>
        public override object EditValue(ITypeDescriptorContext tdc, IServiceProvider sp, object obj)
        {
            // Without a service provider, or outside a Windows Forms editor host, nothing is shown
            // and the old value is returned.
            if (sp != null)
            {
               IWindowsFormsEditorService wfes = (IWindowsFormsEditorService)sp.GetService(typeof(IWindowsFormsEditorService));
               if (wfes != null)
               {
				   RootHandle root = tdc.Instance as RootHandle;
				   // Nothing else in this block checks tdc for null, so a null context throws at
				   // tdc.Instance.
				   if (root != null)
				   {
					   IEcoTypeSystem ets = ((IStaticContext)root).TypeSystem;
					   if (ets == null)
					   {
						   throw new Exception(HandlesDesignResources.GetString("sCannotFindStaticTypeSystem"));
					   }

					   // This lists the classifier kinds the selector offers (the type system's data types are its
					   // primitives and enumerations).
					   // default(ClassifierType) is the enum's zero value, whatever member that
					   // is.
					   ClassifierType[] ctl = new ClassifierType[]{ClassifierType.Class, ClassifierType.Primitive, default(ClassifierType), ClassifierType.Enumeration};
					   // The value is written back only on OK. If the dialog is cancelled,
					   // StaticValueTypeName is left unchanged.
					   if (TypeNameSelector.Select(root.StaticValueTypeName, ets, ctl, ECOIDEOptions.get_ECOIDEOptions()) == DialogResult.OK)
					   {
						   // The handle is updated directly, and the unchanged obj is still
						   // returned. The change is reported through OnComponentChanged rather
						   // than through the return value.
						   root.StaticValueTypeName = TypeNameSelector.SelectedTypeName;
						   // Marks the designer dirty, so the new type name is serialized and can
						   // be undone.
						   tdc.OnComponentChanged();
                       }
				   }
				   else
				   {
					   // The editor only works on a RootHandle. Any other instance is treated as a
					   // misconfiguration.
					   throw new Exception(HandlesDesignResources.GetString("sConnectedToWrongType"));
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

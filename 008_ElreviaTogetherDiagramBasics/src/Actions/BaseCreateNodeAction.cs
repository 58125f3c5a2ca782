using System;
using System.Reflection;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using System.Drawing;
using Elrevia.Together.DiagramBasics.Util;
using Utils = Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramBasics.Actions
{
    /// <summary>
    /// Action that creates a node of the configured metaclass below the subject, as a shape on the
    /// diagram when one is present, otherwise in the model only.
    /// </summary>
    public class BaseCreateNodeAction : BaseDiagramAction, ICreateElementAction
    {
        protected string m_sMetaclassToCreate = null;

        /// <summary>
        /// Creates a base action for diagram which handles node shape creation.
        /// Modes and tooltip text are taken from the resource file using the following keys:
        /// "menu.name.META_CLASS_NAME_TO_CREATE", "menu.descr.META_CLASS_NAME_TO_CREATE", "menu.shortcut.META_CLASS_NAME_TO_CREATE",
        /// "toolbar.name.META_CLASS_NAME_TO_CREATE" and "toolbar.descr.META_CLASS_NAME_TO_CREATE".
        /// </summary>
        /// <param name="objInitializer">The initializer, which shall initialize this action.
        /// May not be equal to <code>null</code>.</param>
        /// <param name="objAssembly">The assembly which holds this particular action.
        /// May not be equal to <code>null</code>.</param>
        /// <param name="sMenuGroupName">The name of the group within the context menu.
        /// May or may not be equal to <code>null</code>.</param>
        /// <param name="sToolbarGroupName">The name of the group within the toolbar.
        /// May or may not be equal to <code>null</code>.</param>
        public BaseCreateNodeAction(ActionInitializer objInitializer, Assembly objAssembly,
            string sMenuGroupName, string sToolbarGroupName, string sMetaclassToCreate) : 
            base(objInitializer, objAssembly, sMenuGroupName, sToolbarGroupName)
        {
            m_sMetaclassToCreate = sMetaclassToCreate;
        }

        #region interface ICreateElementAction
        /// <summary>
        /// Returns the meta class name of the element, which can be created by this action.
        /// May be equal to <code>null</code>.
        /// </summary>
        public string ElementMetaclass
        {
            get
            {
                return m_sMetaclassToCreate;
            }
        }
        #endregion

        #region implementation of BaseDiagramAction
        /// <summary>
        /// Returns true, if this action can be applied on the given context.
        /// </summary>
        protected override bool DoCanApply(IActionContext objContext)
        {
            bool bIsApplicable = false;

            if (StandardIsApplicable(objContext))
            {
                Element subject = objContext.Subject;
                if (subject != null)
                {
                    // A subject whose "ReadOnly" property is the string "True" cannot take new
                    // children.
                    if (!Boolean.TrueString.Equals(subject.getPropertyValue("ReadOnly")))
                    {
                        bIsApplicable = ModelActionHelper.CanCreate(subject, m_sMetaclassToCreate);
                    }
                }
            }

            return bIsApplicable;
        }

        /// <summary>
        /// Executes the action on the context.
        /// </summary>
        protected override bool DoApply(IActionContext objContext)
        {
            bool bApplied = false;
            if (CanApply(objContext))
            {
                Element objContextParent = objContext.Subject;
                if (objContextParent != null)
                {
                    bApplied = CreateNode(objContextParent, objContext);
                }
            }
            return bApplied;
        }

        /// <summary>
        /// Shared by DoApply and by subclasses; the parent must not be null, because its id is read
        /// without a check.
        /// </summary>
        protected bool CreateNode(Element parent, IActionContext objContext)
        {
            bool bApplied = false;

            ReferenceCollection refColl = objContext.Diagram;
            Entity objTemplate = objContext.Template;

            if (refColl != null)
            {
                Rectangle bounds;
                Object obj = objContext.GetParameter("$bounds");
                // Without a "$bounds" parameter, Rectangle.Empty is used, so the processor
                // receives zero position and size.
                if (obj is Rectangle)
                {
                    bounds = (Rectangle)obj;
                }
                else
                {
                    //default values, so empty bounds
                    bounds = Rectangle.Empty;
                }
                BatchCreateNodeProcessor proc = new BatchCreateNodeProcessor
                    (parent.getUniqueName().getID(), m_sMetaclassToCreate, refColl, bounds, objTemplate);

                // the reference, in which source the action was called, is set as parent for the new reference.
                proc.setReferenceParent(objContext.Subject as Reference);

                bApplied = ModelAccess.getInstance().getTransactionHelper().ExecuteBatchProcess(
                    proc, 2);

                Reference newRef = proc.CreatedReference;
                // The in-place editor opens only on success and only when the processor reports a
                // created reference.
                if (bApplied && newRef != null)
                {
                    // Only toolbar and diagram popup calls open the editor for naming the new
                    // node; other use areas leave it closed.
                    switch (objContext.UseArea)
                    {
                        case ActionUseArea.InvokingToolbar:
                        case ActionUseArea.DiagramPopupMenu:
                            DiagramManagerAccess.Manager.showInplaceEditor(
                                ((Elrevia.Together.OpenAPI3.Model.Elements.Element)refColl).getUniqueName().getID(),
                                ((Elrevia.Together.OpenAPI3.Model.Elements.Element)newRef).getUniqueName().getID());
                            break;
                    }
                }
                proc = null;
            }
            //save without diagram
            else
            {
                // With no diagram in the context, only the model element is created.
                Entity entity = ModelActionHelper.Create(parent, m_sMetaclassToCreate, objTemplate);
                
                bApplied = entity != null;
            }

            return bApplied;
        }
        #endregion
    }
}

using System;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DiagramBasics.Util;

namespace Elrevia.Together.DiagramBasics.Actions
{
    /// <summary>
    /// Action that creates a link of the configured metaclass between a "Client" and a "Supplier"
    /// element, either as a shape on a diagram or, when the context has no diagram, in the model
    /// only.
    /// </summary>
    public class BaseCreateLinkAction : BaseDiagramAction, ICreateElementAction
    {
        /// <summary>
        /// Set once by the constructor; every check and create call passes it on, so a null here
        /// reaches the model helper unchanged.
        /// </summary>
        protected string m_sMetaclassToCreate = null;

        /// <summary>
        /// Constructs an instance with the given set of parameters.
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
        /// <param name="sMetaclassToCreate">The meta class name of the element, to create.</param>
        public BaseCreateLinkAction(ActionInitializer objInitializer, Assembly objAssembly,
            string sMenuGroupName, string sToolbarGroupName, string sMetaclassToCreate)
            : base(objInitializer, objAssembly, sMenuGroupName, sToolbarGroupName)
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

            // Without a subject there is nothing to anchor the link to, so the action stays
            // inapplicable.
            Elrevia.Together.OpenAPI3.Model.Elements.Element elt = objContext.Subject;

            if (elt != null)
            {
                Entity objTemplate = objContext.Template;

                // there must be a client and a supplier parameters
                Element objClient = objContext.GetParameter("Client") as Element;
                // Both ends must already be set as context parameters; the check stops at the
                // first one missing.
                if (objClient != null)
                {
                    Element objSupplier = objContext.GetParameter("Supplier") as Element;
                    if (objSupplier != null)
                    {
                        ReferenceCollection diagramForElement = objContext.Diagram;
                        // A diagram whose "ReadOnly" property is the string "True" blocks
                        // creation; any other value, including null, allows it.
                        if (diagramForElement == null || !Boolean.TrueString.Equals(diagramForElement.getPropertyValue("ReadOnly")))
                        {
                            int iContextId = elt.getUniqueName().getID();
                            int iClientId =  objClient.getUniqueName().getID();
                            int iSupplierId = objSupplier.getUniqueName().getID();
                            int iDiagramId = diagramForElement != null ? diagramForElement.getUniqueName().getID() : -1;

                            // we have a well defined meta class name of the element, which shall be created
                            // => do a meta class specific execution
                            bIsApplicable = ModelActionHelper.CanCreateLink(iContextId, m_sMetaclassToCreate, iClientId, iSupplierId, iDiagramId, objTemplate);
                        }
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
            // CanApply is asked again here because the context may have changed since the menu or
            // toolbar was enabled.
            if (CanApply(objContext))
            {
                Elrevia.Together.OpenAPI3.Model.Elements.Element contextElement = objContext.Subject;
                if (contextElement != null)
                {
                    Element objClient = objContext.GetParameter("Client") as Element;
                    if (objClient != null)
                    {
                        Element objSupplier = objContext.GetParameter("Supplier") as Element;
                        if (objSupplier != null)
                        {
                            Entity objTemplate = objContext.Template;

                            int iContextId = contextElement.getUniqueName().getID();
                            int iClientId =  objClient.getUniqueName().getID();
                            int iSupplierId = objSupplier.getUniqueName().getID();

                            ReferenceCollection refColl = objContext.Diagram;
                            if (refColl != null)
                            {
                                ((Elrevia.Together.OpenAPI3.Model.Elements.Element)refColl).getUniqueName().getID();

                                IList points = null;
                                // Bend points are optional; anything other than an IList is
                                // ignored and null goes to the processor.
                                Object obj = objContext.GetParameter("$points");
                                if (obj is IList)
                                {
                                    points = (IList)obj;
                                }

                                // Create the link in the diagram
                                // First make it as one batch activity
                                BatchCreateLinkProcessor objProcessor = new BatchCreateLinkProcessor(iContextId, iClientId, iSupplierId, m_sMetaclassToCreate, refColl, points, objTemplate);

                                bApplied = ModelAccess.getInstance().getTransactionHelper().ExecuteBatchProcess
                                    (objProcessor, 2);

                            }
                            else
                            {
                                // just save a link
                                Entity refLink = ModelActionHelper.CreateLink(iContextId, m_sMetaclassToCreate, iClientId, iSupplierId, -1, objTemplate);

                                bApplied = refLink != null;
                            }
                        }                    
                    }
                }
            }
            return bApplied;
        }

        /// <summary>
        /// Do checks if the given participant could take the given role.
        /// </summary>
        /// <param name="objContext">The action context. May be <code>null</code>.</param>
        /// <param name="objParticipant">The participant.</param>
        /// <param name="sRole">The role.</param>
        /// <returns>True, if this action can accept the participant within the specified role.</returns>
        protected override bool DoCanAcceptParticipant(IActionContext objContext, Element objParticipant, string sRole)
        {
            bool bCommandApplicable = false;

            int iContextElementId = -1;
            int iClientId = -1;
            int iSupplierId = -1;
            int iDiagramId = -1;

            // Roles other than "Client" and "Supplier" are never accepted.
            switch (sRole)
            {
                case "Client":
                    iContextElementId = objParticipant.getUniqueName().getID();
                    // A client only needs to be able to own an element of this metaclass; no
                    // diagram is required yet.
                    bCommandApplicable = ModelActionHelper.CanCreate
                        (iContextElementId, m_sMetaclassToCreate, objContext.Template);
                    break;
                case "Supplier":
                    // A supplier is judged only once a client has been chosen and a diagram
                    // exists; the client also serves as the context element.
                    Element objClient = objContext.GetParameter("Client") as Element;
                    if (objClient != null)
                    {
                        ReferenceCollection refColl = objContext.Diagram;
                        if (refColl != null)
                        {
                            iContextElementId = objClient.getUniqueName().getID();
                            iClientId = objClient.getUniqueName().getID();
                            iSupplierId = objParticipant.getUniqueName().getID();
                            iDiagramId = ((Elrevia.Together.OpenAPI3.Model.Elements.Element)refColl).getUniqueName().getID();

                            bCommandApplicable = ModelActionHelper.CanCreateLink
                                        (iContextElementId, m_sMetaclassToCreate, iClientId, iSupplierId, iDiagramId, objContext.Template);
                        }
                    }
                    break;
            }

            return bCommandApplicable;
        }
        #endregion
    }
}

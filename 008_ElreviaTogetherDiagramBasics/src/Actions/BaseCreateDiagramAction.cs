/*
 * Creates a diagram of a fixed metaclass under the element the action is applied to, then opens
 * it. DoCanApply and CreateReferenceCollection both resolve the parent through GetParent, reject a
 * missing parent, and ask that parent whether it can create a child reference collection of the
 * metaclass from the context's template. DoApply opens the created diagram by its unique id
 * through the diagram manager. DefaultName fetches a name resource for the metaclass once and
 * caches it.
 */
namespace Elrevia.Together.DiagramBasics.Actions
{
    using System;
    using System.Reflection;
    using Elrevia.Together.OpenAPI3.Actions;
    using Elrevia.Together.OpenAPI3.Actions.Utils;
    using Elrevia.Together.OpenAPI3.Diagram;
    using Elrevia.Together.OpenAPI3.IDECore;
    using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.OpenAPI3.Resources;

    public class BaseCreateDiagramAction : BaseDiagramAction, ICreateDiagramAction
    {
        public BaseCreateDiagramAction(AbstractAction.ActionInitializer objInitializer, Assembly objAssembly, string sMenuGroupName, string sMetaclassToCreate) : base(objInitializer, objAssembly, sMenuGroupName, null)
        {
            m_sDiagramMetaclassToCreate = sMetaclassToCreate;
        }

        public virtual string DefaultName
        {
            get
            {
                // The result is cached only when the lookup returns non-null. A null or non-string
                // resource leaves the field null, so the lookup repeats on the next read.
                if (m_sDefaultName == null)
                {
                    ResourceKey key1 = new ResourceKey();
                    key1.Metaclass = this.ElementMetaclass;
                    key1.Type = ResourceType.NAME_AND_RESULT;
                    m_sDefaultName = ResourcesAccess.ResManager.GetObject(key1) as string;
                }
                return m_sDefaultName;
            }
        }

        public string ElementMetaclass
        {
            get
            {
                return m_sDiagramMetaclassToCreate;
            }
        }

        protected override bool DoCanApply(IActionContext objContext)
        {
            bool canApply = false;
            if (base.StandardIsApplicable(objContext))
            {
                Entity parent = this.GetParent(objContext);
                // A parent with any non-null $libraryImport value is refused at this point.
                if ((parent != null) && (parent.getPropertyValue("$libraryImport") == null))
                {
                    ReferenceCollection template = objContext.Template as ReferenceCollection;
                    canApply = parent.canCreateChildReferenceCollection(m_sDiagramMetaclassToCreate, template);
                }
            }
            return canApply;
        }

        protected override bool DoApply(IActionContext objContext)
        {
            bool applied = false;
            // Goes through the base class's CanApply rather than calling DoCanApply directly,
            // before any diagram is created.
            if (base.CanApply(objContext))
            {
                ReferenceCollection diagram = this.CreateReferenceCollection(objContext);
                if (diagram != null)
                {
                    // When creation returned null, because of a missing parent, a failed checkout
                    // or a refused creation, nothing is opened and the method returns false.
                    DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
                    applied = true;
                }
            }
            return applied;
        }

        protected virtual ReferenceCollection CreateReferenceCollection(IActionContext objContext)
        {
            ReferenceCollection diagram = null;
            if (objContext != null)
            {
                Entity parent = this.GetParent(objContext);
                // Checkout runs before the canCreate test, so the project is checked out even when
                // creation is then refused.
                if ((parent != null) && IdeCoreAccess.IdeHelper.CheckOutProjectFor(parent))
                {
                    ReferenceCollection template = objContext.Template as ReferenceCollection;
                    if (parent.canCreateChildReferenceCollection(m_sDiagramMetaclassToCreate, template))
                    {
                        diagram = parent.createChildReferenceCollection(m_sDiagramMetaclassToCreate, template);
                    }
                }
            }
            return diagram;
        }

        protected virtual Entity GetParent(IActionContext objContext)
        {
            // Stays -1 when there is no subject or when a diagram subject has no parent. That -1
            // is then passed to findElement, and the as cast turns any non-Entity result into
            // null.
            int parentId = -1;
            Entity subject = this.GetRealSubject(objContext);
            if (subject != null)
            {
                // For a diagram (element type 3, a reference collection) the new diagram goes
                // under the diagram's parent instead of the diagram itself.
                if (subject.getElementType() == 3)
                {
                    Element parent = subject.getParent();
                    if (parent != null)
                    {
                        parentId = parent.getUniqueName().getID();
                    }
                }
                else
                {
                    parentId = subject.getUniqueName().getID();
                }
            }
            return ModelAccess.getInstance().findElement(parentId) as Entity;
        }

        /// <summary>
        /// Set by the constructor. It is read by ElementMetaclass and by both the can-create check
        /// and the create call.
        /// </summary>
        protected string m_sDiagramMetaclassToCreate = null;
        protected string m_sDefaultName = null;
    }
}

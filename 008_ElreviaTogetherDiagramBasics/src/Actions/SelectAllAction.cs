/*
 * Selects every shape in the diagram that is the context's resolved subject, and reports success
 * only when that diagram could be found through the diagram manager.
 */
using System.Reflection;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DiagramBasics.Actions
{
    class SelectAllAction : BaseDiagramAction
    {
        public SelectAllAction(ActionInitializer objInitializer, Assembly objAssembly, string sMenuGroup) : 
            base(objInitializer, objAssembly, sMenuGroup, null)
        {
        }

        /// <summary>
        /// Allowed with several subjects, so the action stays available when a selection already
        /// exists.
        /// </summary>
        protected override bool DoCanProcessSeveralSubjects()
        {
            return true;
        }

        protected override bool DoApply(IActionContext objContext)
        {
            bool bApplied = false;
            if (CanApply(objContext))
            {
                // The resolved subject must be a ReferenceCollection; any other subject leaves the
                // result false.
                ReferenceCollection refColl = GetRealSubject(objContext) as ReferenceCollection;
                if (refColl != null)
                {
                    // The diagram is found by the collection's unique ID, and a null result leaves
                    // the action unapplied.
                    IDiagram diagram = DiagramManagerAccess.Manager.getDiagram(refColl.getUniqueName().getID());

                    if (diagram != null)
                    {
                        diagram.DiagramSelection.selectAll();
                        bApplied = true;
                    }
                }
            }
            return bApplied;
        }
    }
}

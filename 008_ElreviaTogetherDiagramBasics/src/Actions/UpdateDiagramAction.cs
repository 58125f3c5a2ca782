/*
 * Rebuilds a diagram from its model data when the context's subject is the diagram's reference
 * collection. Any other subject makes the action a no-op that reports false.
 */
using System.Reflection;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Actions
{
    class UpdateDiagramAction : BaseDiagramAction
    {
        public UpdateDiagramAction(ActionInitializer objInitializer, Assembly objAssembly, string sMenuGroup,
            string sToolbarGroup) : base(objInitializer, objAssembly, sMenuGroup, sToolbarGroup)
        {
        }

        protected override bool DoApply(IActionContext objContext)
        {
            bool bApplied = false;
            if (CanApply(objContext))
            {
                // The subject is used directly rather than through GetRealSubject, so only a
                // subject that is itself a ReferenceCollection qualifies.
                ReferenceCollection refColl = objContext.Subject as ReferenceCollection;
                if (refColl != null)
                {
                    // The manager looks the diagram up by the collection's unique ID.
                    DiagramManagerAccess.Manager.rebuildDiagram(refColl.getUniqueName().getID());
                    bApplied = true;
                }
            }
            return bApplied;
        }
        
    }
}

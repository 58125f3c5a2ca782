/*
 * Zooms the active diagram view in by one step, and does nothing when no view is active.
 */
using System.Reflection;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Actions
{
    class ZoomInAction : BaseDiagramAction
    {
        public ZoomInAction(ActionInitializer objInitializer, Assembly objAssembly, string sMenuGroup,
            string sToolbarGroup) : base(objInitializer, objAssembly, sMenuGroup, sToolbarGroup)
        {
        }

        protected override bool DoApply(IActionContext objContext)
        {
            bool bApplied = false;
            if (CanApply(objContext))
            {
                // Uses the manager's active view, not anything taken from the action context.
                IDiagramView view = DiagramManagerAccess.Manager.ActiveDiagramView;

                if (view != null)
                {
                    view.zoomIn();                    
                }
            }
            return bApplied;
        }
    }
}

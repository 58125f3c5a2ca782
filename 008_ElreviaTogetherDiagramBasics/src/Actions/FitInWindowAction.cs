/*
 * Fits the whole content of the currently active diagram view into its window, and does nothing
 * when no view is active.
 */
using System.Reflection;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Actions
{
    class FitInWindowAction : BaseDiagramAction
    {
        public FitInWindowAction(ActionInitializer objInitializer, Assembly objAssembly, string sMenuGroup,
            string sToolbarGroup) : base(objInitializer, objAssembly, sMenuGroup, sToolbarGroup)
        {
            
        }

        protected override bool DoApply(IActionContext objContext)
        {
            bool bApplied = false;
            if (CanApply(objContext))
            {
                // Works on the manager's active view rather than on anything in the action
                // context.
                IDiagramView view = DiagramManagerAccess.Manager.ActiveDiagramView;

                if(view != null)
                {
                    view.fitInWindow();                    
                }
            }
            return bApplied;
        }
    }
}

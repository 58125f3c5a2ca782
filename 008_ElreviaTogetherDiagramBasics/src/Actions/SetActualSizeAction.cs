/*
 * Sets the active diagram view back to its actual size, and does nothing when no view is active.
 */
using System.Reflection;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Actions
{
    class SetActualSizeAction : BaseDiagramAction
    {
        public SetActualSizeAction(ActionInitializer objInitializer, Assembly objAssembly, string sMenuGroup,
            string sToolbarGroup) : base(objInitializer, objAssembly, sMenuGroup, sToolbarGroup)
        {
        }

        protected override bool DoApply(IActionContext objContext)
        {
            bool bApplied = false;
            if (CanApply(objContext))
            {
                // Works on the manager's active view and ignores the context's subjects.
                IDiagramView view = DiagramManagerAccess.Manager.ActiveDiagramView;

                if (view != null)
                {
                    view.setActualSize();
                }
            }
            return bApplied;
        }
    }
}

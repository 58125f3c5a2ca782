/*
 * Runs the automatic layout on the active diagram and shows a wait cursor on the active view while
 * the layout runs.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Actions
{
    class FullLayoutAction : BaseDiagramAction
    {
        public FullLayoutAction(ActionInitializer objInitializer, Assembly objAssembly, 
            string sMenuGroup, string sToolbarGroup) : 
            base(objInitializer, objAssembly, sMenuGroup, sToolbarGroup)
        {
        }

        protected override bool DoApply(IActionContext objContext)
        {
            bool bApplied = false;
            if (CanApply(objContext))
            {
                try
                {
                    IDiagram diagram = DiagramManagerAccess.Manager.ActiveDiagram;
                    if (diagram != null)
                    {
                        // process all waiting Windows messages to allow
                        // the change of the mouse cursor
                        Application.DoEvents();
                        IDiagramView view = DiagramManagerAccess.Manager.ActiveDiagramView;
                        if (view != null)
                        {
                            // The view is looked up separately from the diagram and may be null;
                            // the layout still runs in that case, just without the cursor change.
                            view.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        }
                        diagram.layout();

                        if (view != null)
                        {
                            // This runs only when layout returns normally. Any exception from the
                            // block goes to the empty catch below, so the action neither shows nor
                            // rethrows it.
                            view.Cursor = System.Windows.Forms.Cursors.Default;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return bApplied;
        }
    }
}

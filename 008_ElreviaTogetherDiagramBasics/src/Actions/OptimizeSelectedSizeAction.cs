/*
 * Resizes only the shapes that are currently selected in the active diagram so they fit their
 * contents. It is enabled for multi-element selections and uses a wait cursor on the active view
 * during the work.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Actions
{
    class OptimizeSelectedSizeAction : BaseDiagramAction
    {
        public OptimizeSelectedSizeAction(ActionInitializer objInitializer, Assembly objAssembly, 
            string sMenuGroup,string sToolbarGroup) : 
            base(objInitializer, objAssembly, sMenuGroup, sToolbarGroup)
        {
        }

        /// <summary>
        /// Returning true lets the action be offered when more than one element is selected, which
        /// is the usual case for resizing a selection.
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
                try
                {
                    // The diagram comes from the manager, not from the context, so the selection
                    // it uses is the active diagram's own selection.
                    IDiagram diagram = DiagramManagerAccess.Manager.ActiveDiagram;
                    if (diagram != null)
                    {
                        // process all waiting Windows messages to allow
                        // the change of the mouse cursor
                        Application.DoEvents();
                        // The view may be null; the resize still runs, only without the cursor
                        // feedback.
                        IDiagramView view = DiagramManagerAccess.Manager.ActiveDiagramView;
                        if (view != null)
                        {
                            view.Cursor = Cursors.WaitCursor;
                        }
                        // Acts on the diagram's current selection rather than on the context's
                        // subjects.
                        diagram.optimizeSelectedShapeSizes();
                        if (view != null)
                        {
                            // This is reached only on normal return. The empty catch below
                            // discards any exception.
                            view.Cursor = Cursors.Default;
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

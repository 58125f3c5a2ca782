/*
 * Recomputes the size of every shape in the active diagram so each shape fits its contents, with a
 * wait cursor on the active view while it runs.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Actions
{
    class OptimizeAllSizeAction : BaseDiagramAction
    {
        public OptimizeAllSizeAction(ActionInitializer objInitializer, Assembly objAssembly, string sMenuGroup,string sToolbarGroup) : 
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
                        // DoEvents on the line above has already let pending messages run, so the
                        // wait cursor set next can be shown before the blocking resize.
                        IDiagramView view = DiagramManagerAccess.Manager.ActiveDiagramView;
                        if (view != null)
                        {
                            view.Cursor = Cursors.WaitCursor;
                        }
                        // Works on all shapes of the active diagram, whatever the context subjects
                        // are.
                        diagram.optimizeAllShapeSizes();
                        if (view != null)
                        {
                            // The cursor is set back only when the resize returns normally. Any
                            // exception falls to the empty catch below and is discarded.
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

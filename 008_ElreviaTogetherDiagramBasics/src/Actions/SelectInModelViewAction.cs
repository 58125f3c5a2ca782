/*
 * Selects the context's subject in the model view and then shows the model explorer, so the
 * element shown in the diagram can be found in the model tree.
 */
using System.Reflection;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.ModelView;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Actions
{
    class SelectInModelViewAction : BaseDiagramAction
    {
        public SelectInModelViewAction(ActionInitializer objInitializer, Assembly objAssembly, string sMenuGroup) :
            base(objInitializer, objAssembly, sMenuGroup, null)
        {
        }

        protected override bool DoApply(IActionContext objContext)
        {
            bool bApplied = false;
            if (CanApply(objContext))
            {
                Element objSubject = objContext.Subject;
                if (objSubject != null)
                {
                    // Passes the subject's unique ID together with true to SelectElement.
                    ModelViewAccess.GetInstance().SelectElement(objSubject.getUniqueName().getID(), true);

                    // Shown after the selection so the explorer opens with the element already
                    // selected.
                    IdeCoreAccess.IdeHelper.ShowModelExplorer(true);

                    bApplied = true;
                }
            }
            return bApplied;
        }
    }
}

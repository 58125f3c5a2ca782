/*
 * Runs the XMI import when the action is chosen. It checks CanApply, casts the context's subject
 * to a model Entity, and opens an XMIImportDialog on it. The constructor only passes the
 * initializer, assembly and group names on to AbstractAction, with the values built in XMIActions.
 */
using OI  = Elrevia.Together.OpenAPI3;

namespace  Elrevia.Together.XMIExchange.Actions
{
    using System;
    using System.Reflection;

    /// <summary>
    /// XMI import action
    /// </summary>
    public class XMIImportAction : OI.Actions.Utils.AbstractAction
    {
        public XMIImportAction(OI.Actions.Utils.AbstractAction.ActionInitializer objInitializer, System.Reflection.Assembly objAssembly, System.String sMenuGroupName, System.String sToolbarGroupName):
        base(objInitializer, objAssembly, sMenuGroupName, sToolbarGroupName)
        {            
        }


        /// <summary>
        /// Execution of action
        /// </summary>
        /// <param name="objContext"></param>
        /// <returns></returns>
        protected override bool DoApply(OI.Actions.IActionContext objContext)
        {
            bool ret = false;

            // Leaves before touching the subject when the base class says the action does not
            // apply to this context.
            if (!(CanApply(objContext)))
            {
                return false;
            }

            // The subject is cast to Element for the null check and then to Entity for the dialog,
            // so it has to be an Entity.
            Elrevia.Together.OpenAPI3.Model.Elements.Element el = (Elrevia.Together.OpenAPI3.Model.Elements.Element)(objContext.Subject);
            if (el != null)
            {
                Elrevia.Together.XMIExchange.Wizards.XMIImportDialog dialog = new Elrevia.Together.XMIExchange.Wizards.XMIImportDialog((Elrevia.Together.OpenAPI3.Model.Elements.Entity)el);
                // The method continues only after ShowDialog returns.
                dialog.ShowDialog();
            }

            return ret;
        }
    }
}

using System;
using System.Reflection;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using System.Windows.Forms;

namespace Elrevia.Together.DiagramBasics.Actions {

	/// <summary>
	/// Action that is triggered to add a new diagram by extension.
	/// </summary>
	internal class AddNewDiagramAction : BaseDiagramAction {

		/// <summary>
		/// Constructs a new add new diagram action with the given action intilizer, Assemlbly containing resources, 
		/// menu group and toolbar group for the action.
		/// </summary>
		/// <param name="objInitializer">ActionInitilizer used during thread-safe initialization</param>
		/// <param name="objAssembly">Assembly containing resources for action</param>
		/// <param name="sMenuGroupName">The name of the menu group, or null if the action is not to be in a menu</param>
		/// <param name="sToolbarGroupName">The name of the toolbar group, or null if the action is not to be in a 
		/// toolbar</param>
		public AddNewDiagramAction(ActionInitializer objInitializer, Assembly objAssembly, string sMenuGroupName, 
										string sToolbarGroupName) : base(objInitializer, objAssembly, sMenuGroupName, 
										sToolbarGroupName) {
			// BaseDiagramAction takes care of all the work here
		}

		#region "Overridden Method from BaseDiagramAction"
		/// <summary>
		/// Called to determine if this action can be applied.
		/// </summary>
		/// <param name="objContext">Action context in which the action may be applicable</param>
		/// <returns>true if the action is applicable, false otherwise</returns>
		protected override bool DoCanApply(IActionContext objContext) {
			bool canApply = false;
			if (StandardIsApplicable(objContext)) {
				Element subject = objContext.Subject;
				if (subject != null) {
					// Elements carrying a "$libraryImport" property come from a library and cannot
					// get a new diagram; any non-null value blocks the action.
					canApply = subject.getPropertyValue("$libraryImport") == null;
				}
			}
			return canApply;
		}

		/// <summary>
		/// Called to applies the current action to the action context.
		/// </summary>
		/// <param name="objContext">The action context to which to apply the action.  If null, then the action may
		/// cause prompting to the user.</param>
		/// <returns>true if the chosen action was applied, false otherwise</returns>
		protected override bool DoApply(IActionContext objContext) {
			bool bApplied = false;

			// The applicability check is repeated because DoApply may be called without a
			// preceding CanApply.
			if (CanApply(objContext)) {
				Entity subject = GetRealSubject(objContext);
				if (subject != null) {
					// The dialog is told whether it was opened from a menu, as opposed to a
					// toolbar or other area.
					bool fromMenu = objContext.UseArea == ActionUseArea.MenuArea;
					ReferenceCollection objDiagram = objContext.Diagram;

					AddNewDiagramDlg newDiagramDlg = new AddNewDiagramDlg(objDiagram, fromMenu, subject);
					IAction action = null;
					IActionContext mysubjectContexts = null;

					// Any result other than OK leaves the action and its context null, so nothing
					// is applied and false is returned.
					if (DialogResult.OK == newDiagramDlg.ShowDialog()) {
						action = newDiagramDlg.Action;
						mysubjectContexts = newDiagramDlg.ActionContext;
					}
					// The dialog is disposed before the chosen action runs; its Action and
					// ActionContext have already been copied into locals.
					newDiagramDlg.Dispose();
					// Pending window messages are processed so the closed dialog is repainted away
					// before the chosen action starts.
					System.Windows.Forms.Application.DoEvents();
					if (action != null && mysubjectContexts != null) {
						bApplied = action.Apply(mysubjectContexts);
					}
				}
			}
			return bApplied;
		}
		#endregion
	}
}

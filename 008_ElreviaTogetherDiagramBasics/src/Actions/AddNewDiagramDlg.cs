using System;
using System.Collections;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Actions
{
	/// <summary>
	/// Asks which kind of diagram to add: the registered create-diagram actions that can be
	/// applied here are listed by their default names. Accepted, Action is the one chosen and
	/// ActionContext the context to apply it in (the subject's, on the diagram it was asked from).
	/// </summary>
	internal class AddNewDiagramDlg : Form
	{
		private static readonly string[] DIAGRAM_ACTIONS = {
			DiagramAction.CREATE_CLASS_DIAGRAM, DiagramAction.CREATE_USECASE_DIAGRAM,
			DiagramAction.CREATE_STATECHART_DIAGRAM, DiagramAction.CREATE_ACTIVITY_DIAGRAM,
			DiagramAction.CREATE_COMPONENT_DIAGRAM, DiagramAction.CREATE_DEPLOYMENT_DIAGRAM,
			DiagramAction.CREATE_COLLABORATION_DIAGRAM, DiagramAction.CREATE_SEQUENCE_DIAGRAM };

		private readonly ListBox list = new ListBox();
		private readonly ArrayList actions = new ArrayList();
		private readonly IActionContext context;

		public AddNewDiagramDlg(ReferenceCollection diagram, bool fromMenu, Entity subject)
		{
			context = ActionsAccess.ContextCreator.CreateContext(fromMenu ? ActionUseArea.MenuArea : ActionUseArea.DiagramPopupMenu);
			Hashtable parameters = new Hashtable();
			parameters["$diagram"] = diagram;
			ActionsAccess.ContextCreator.AddContextParameters(context, parameters);
			foreach (string id in DIAGRAM_ACTIONS)
			{
				IAction action = ActionsAccess.ActionRegistry.GetAction(id);
				if (action is ICreateDiagramAction && action.IsApplicable(context) && action.CanApply(context))
				{
					actions.Add(action);
					list.Items.Add(((ICreateDiagramAction)action).DefaultName);
				}
			}
			Button ok = new Button(), cancel = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Dock = DockStyle.Bottom;
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Dock = DockStyle.Bottom;
			list.Dock = DockStyle.Fill;
			if (list.Items.Count > 0)
				list.SelectedIndex = 0;
			Controls.Add(list);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			Text = "Add New Diagram";
		}

		public IAction Action
		{
			get { return list.SelectedIndex < 0 ? null : (IAction)actions[list.SelectedIndex]; }
		}

		public IActionContext ActionContext
		{
			get { return Action == null ? null : context; }
		}
	}
}

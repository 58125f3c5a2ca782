using System;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Handles.Design
{
	/// <summary>
	/// The expression editor: the expression of a handle (or anything with an editable expression) edited against its
	/// static context, which types the expression as it is typed.
	/// </summary>
	public class OclEditor : Form
	{
		readonly IHasEditableExpression root;
		readonly TextBox expression = new TextBox { Multiline = true, Dock = DockStyle.Fill };
		readonly Label type = new Label { Dock = DockStyle.Bottom, Height = 20 };
		readonly Button ok = new Button { Text = HandlesDesignResources.GetString("sOK"), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
		readonly Button cancel = new Button { Text = HandlesDesignResources.GetString("sCancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };

		OclEditor(IHasEditableExpression root)
		{
			this.root = root;
			Text = HandlesDesignResources.GetString("sOclEditor");
			Size = new Size(480, 300);
			Controls.AddRange(new Control[] { expression, type, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			expression.TextChanged += delegate { ShowType(); };
			expression.Text = root.Expression;
		}

		void ShowType()
		{
			IStaticContext context = root.StaticContext;
			if (context.OclTypeService == null)
				return;
			try
			{
				// A handle's expression names the handle's own variables (its context is its root's).
				IClassifier result = context.OclTypeService.ExpressionType(expression.Text, context.StaticUmlType, true, (root as IStaticContext ?? context).VariableList);
				type.Text = result == null ? "" : result.Name;
			}
			catch (Exception e)
			{
				type.Text = e.Message;
			}
		}

		/// <summary>Shows the editor; on OK the expression is set.</summary>
		internal static DialogResult ShowEditor(IHasEditableExpression root, ECOIDEOptions options)
		{
			using (OclEditor editor = new OclEditor(root))
			{
				DialogResult result = editor.ShowDialog();
				if (result == DialogResult.OK)
					root.Expression = editor.expression.Text;
				return result;
			}
		}
	}
}

/*
 * Builds a form for composing a templet design: a tree on the left, a property grid in the centre,
 * and a log and buttons at the bottom, with all design logic left to CTWHelper. Selecting a node
 * shows it in the grid and resets which buttons and the add-type list are enabled. Editing a
 * property refreshes the tree, and Add and Remove change it through the helper. Finish runs the
 * general check, the design check and the XML write in turn, stopping at the first that fails.
 * Only when all three succeed is the pattern registry synchronized and DialogResult set to OK.
 */
using System;
using System.Windows.Forms;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

namespace Elrevia.Together.DesignPatterns.UI.Templet
{
	/// <summary>
	/// Makes a templet from the selected elements: the design tree of its statements (edited in
	/// the property grid, statements added and removed), written to the templets folder on Finish
	/// once its general data and design are valid, and registered.
	/// </summary>
	internal class CreateTempletWizard : Form
	{
		/// <summary>
		/// Holds the design state that every handler below works on.
		/// </summary>
		private CTWHelper m_objHelper = new CTWHelper();
		internal TreeView tvwDesign = new TreeView();
		internal PropertyGrid pgrdProperties = new PropertyGrid();
		internal ComboBox cbxAddType = new ComboBox();
		internal Button btnAdd = new Button(), btnRemove = new Button(), btnFinish = new Button();
		internal TextBox txtLog = new TextBox();

		public CreateTempletWizard()
		{
			this.Text = DPResources.getString("$dlg_create_templet_title");
			tvwDesign.Dock = DockStyle.Left;
			pgrdProperties.Dock = DockStyle.Fill;
			txtLog.Multiline = true;
			txtLog.Dock = DockStyle.Bottom;
			FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
			pnlButtons.Dock = DockStyle.Bottom;
			// The order of these items is the order DoAddToDesignTree sees in cbxAddType.
			foreach (string sKey in new string[] { "$ctw_add_class", "$ctw_add_inheritance", "$ctw_add_call", "$ctw_add_let" })
				cbxAddType.Items.Add(DPResources.getString(sKey));
			btnAdd.Text = DPResources.getString("$ctw_add");
			btnRemove.Text = DPResources.getString("$ctw_remove");
			btnFinish.Text = DPResources.getString("$ctw_finish");
			pnlButtons.Controls.AddRange(new Control[] { cbxAddType, btnAdd, btnRemove, btnFinish });
			this.Controls.AddRange(new Control[] { pgrdProperties, tvwDesign, txtLog, pnlButtons });

			// The tree is filled before the handlers are attached, so any selection made while
			// filling it does not run them.
			m_objHelper.InitializeDesignTree(tvwDesign, new TemplateUIParameterTable(m_objHelper.UIParameters), true);
			tvwDesign.AfterSelect += delegate(object sender, TreeViewEventArgs e)
			{
				m_objHelper.DoSelectDesignTreeNode(e.Node, pgrdProperties);
				m_objHelper.DesignButtonsEnabler(e.Node, btnAdd, btnRemove);
				cbxAddType.Enabled = m_objHelper.IsAddTypeComboEnabled(tvwDesign);
			};
			pgrdProperties.PropertyValueChanged += delegate { m_objHelper.DoRefreshDesignTree(tvwDesign); };
			btnAdd.Click += delegate { m_objHelper.DoAddToDesignTree(tvwDesign, cbxAddType); };
			btnRemove.Click += delegate { m_objHelper.DoRemoveFromDesignTree(tvwDesign); };
			btnFinish.Click += new EventHandler(Finish);
		}

		private void Finish(object sender, EventArgs e)
		{
			// Cleared so the log shows only this attempt's check messages.
			txtLog.Text = "";
			// The && chain means the XML is written only after both checks pass.
			if (m_objHelper.CheckGeneralData(txtLog) && m_objHelper.CheckDesignData(txtLog) && m_objHelper.DoFinalWriteXML())
			{
				// Synchronizing after the write lets the registry pick up the new templet.
				PatternRegistryAccess.PatternRegistry.Synchronize();
				DialogResult = DialogResult.OK;
			}
		}
	}
}

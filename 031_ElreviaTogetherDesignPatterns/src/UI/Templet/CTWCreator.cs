using System;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;

namespace Elrevia.Together.DesignPatterns.UI.Templet
{
	/// <summary>
	/// This class helps CTemplateWizard to add entries to the design tree.
	/// </summary>
	internal class CTWCreator
	{
		//-----------------------------------------------

		/// <summary>
		/// Creates an entry in tvwDesign that is inserted as a child of
		/// the currently selected node. Depending on the selection of
		/// the node and on the index of cbxAddType the new node represents
		/// one of the following actions:
		/// <ul>
		/// <li>Create a class node and define its parent</li>
		/// <li>Create a generalization link and define its clients and
		/// suppliers</li>
		/// <li>Call a template and define its uplevel parent</li>
		/// <li>Let a variable the relative value of another one</li>
		/// </ul>
		/// </summary>
		/// <param name="tvwDesign">The design tree.</param>
		/// <param name="cbxAddType">The combo box selecting the kind of statement.</param>
		public static void Create(System.Windows.Forms.TreeView tvwDesign,
			System.Windows.Forms.ComboBox cbxAddType)
		{
			// Without a selected node there is no parent for the new statement, so nothing is
			// added.
			TreeNode nodeSelected = tvwDesign.SelectedNode;
			if (nodeSelected == null)
				return;

			//verify if the selected node is in the template tree
			CTWTreeNode objCTWNode = nodeSelected.Tag as CTWTreeNode;
			// Only nodes whose Tag holds a CTWTreeNode belong to the template tree. Selections in
			// any other part of the TreeView are ignored.
			if (objCTWNode == null)
				return;                                    

		  //call the creator of the node to create an appropriate child node
		  CTWTreeNode objNewCTWNode = objCTWNode.Add();

		  //setup the new node with its data
			Create(objNewCTWNode, cbxAddType.SelectedIndex);

			//update the Windows tree
			tvwDesign.BeginUpdate();
			// The Windows node mirrors the data node. Its Tag keeps the CTWTreeNode so that later
			// selections can find the data again.
			TreeNode newNode = nodeSelected.Nodes.Add( objNewCTWNode.Caption );
			newNode.Tag = objNewCTWNode;

			// Only one level of children is mirrored: the property nodes that Create(CTWTreeNode,
			// int) just added to the statement.
			for ( int i = 0; i < objNewCTWNode.Count; i++ )
			{
				CTWTreeNode objCTWChildNode = objNewCTWNode[i];
				TreeNode objWindowsChildNode = newNode.Nodes.Add( objCTWChildNode.Caption );
				objWindowsChildNode.Tag = objCTWChildNode;
			}
			// EndUpdate must pair with the BeginUpdate above, or the tree stops repainting.
			tvwDesign.EndUpdate();
			// The new statement is selected so the user can edit it straight away.
			tvwDesign.SelectedNode = newNode;
			tvwDesign.Focus();
		}
		//-----------------------------------------------

		/// <summary>
		/// This function creates the standard following nodes for a
		/// an action node of the templet tree.
		/// </summary>
		/// <param name="objCTWNode">The statement node to set up.</param>
		/// <param name="nIndex">The selected kind of statement.</param>
		private static void Create(CTWTreeNode objCTWNode,int nIndex)
		{
			// Only statement nodes receive default properties. Other node kinds returned by Add()
			// are left as they are.
			CTWTreeNode.Kind enKind = objCTWNode.NodeKind;
			if (enKind != CTWTreeNode.Kind.Statement)
				return;

			CTWDataStatement objData = objCTWNode.Data as CTWDataStatement;
			CTWDataStatementProperty objPData = null;

			switch (nIndex)
			{
				// SelectedIndex is -1 when the combo box has no selection, so it falls back to
				// "Create class". Any index above 3 leaves the statement without a type or
				// properties.
				case -1:
				case 0: // Create class
					objData.Type = TempletStatementAction.Create;

					// create "in" parent attribute node
					CTWTreeNode objCTWNode1 = objCTWNode.Add();
					objPData = objCTWNode1.Data as CTWDataStatementProperty;
					objPData.Type = TempletStatementPropertyKind.In;
					objPData.Name = "parent";
					// The "#" prefix marks a reference to the container rather than a literal
					// value.
					objPData.Value = "#" + "Container";

					// create "in" shapetype attribute node
					CTWTreeNode objCTWNode2 = objCTWNode.Add();
					objPData = objCTWNode2.Data as CTWDataStatementProperty;
					objPData.Type = TempletStatementPropertyKind.In;
					objPData.Name = "shapetype";
					objPData.Value = CompilerTables.GetTempletMetaclass("Class");
					break;
				case 1: // Create inheritance

					objData.Type = TempletStatementAction.Create;

					// create "in" parent attribute node
					CTWTreeNode objCTWNode3 = objCTWNode.Add();
					objPData = objCTWNode3.Data as CTWDataStatementProperty;
					objPData.Type = TempletStatementPropertyKind.In;
					objPData.Name = "parent";
					objPData.Value = "#" + "Container";

					// create "in" shapetype attribute node
					CTWTreeNode objCTWNode4 = objCTWNode.Add();
					objPData = objCTWNode4.Data as CTWDataStatementProperty;
					objPData.Type = TempletStatementPropertyKind.In;
					objPData.Name = "shapetype";
					objPData.Value = CompilerTables.GetTempletMetaclass("Generalization Link");

					// create "in" client attribute node
					CTWTreeNode objCTWNode5 = objCTWNode.Add();
					objPData = objCTWNode5.Data as CTWDataStatementProperty;
					objPData.Type = TempletStatementPropertyKind.In;
					objPData.Name = "client";
					// The client and supplier are left empty because the user has to fill them in.
					objPData.Value = "";

					// create "in" supplier attribute node
					CTWTreeNode objCTWNode6 = objCTWNode.Add();
					objPData = objCTWNode6.Data as CTWDataStatementProperty;
					objPData.Type = TempletStatementPropertyKind.In;
					objPData.Name = "supplier";
					objPData.Value = "";
					break;
				case 2: // call Template

					objData.Type = TempletStatementAction.Call;

					// create "in" parent attribute node
					CTWTreeNode objCTWNode7 = objCTWNode.Add();
					objPData = objCTWNode7.Data as CTWDataStatementProperty;
					objPData.Type = TempletStatementPropertyKind.In;
					objPData.Name = "parent";
					objPData.Value = "#" + "Container";

					// create "in" upid attribute node
					CTWTreeNode objCTWNode8 = objCTWNode.Add();
					objPData = objCTWNode8.Data as CTWDataStatementProperty;
					objPData.Type = TempletStatementPropertyKind.In;
					objPData.Name = "upid";
					// This is a localized placeholder that prompts the user to enter the UPID of
					// the called template.
					objPData.Value = ResourcesAccess.ResManager.CoreResourceProvider().GetString("CTWCreator_Enter_UPID");
					break;
				case 3: // Let
					
					objData.Type = TempletStatementAction.Let;

					// create "in" from attribute node
					CTWTreeNode objCTWNode9 = objCTWNode.Add();
					objPData = objCTWNode9.Data as CTWDataStatementProperty;
					objPData.Type = TempletStatementPropertyKind.In;
					objPData.Name = "from";
					// The "@From" and "@To" values are placeholder variable names that the user
					// replaces. "to" is an Out property, so the Let statement writes into that
					// variable.
					objPData.Value = "@From";
					
					// create "out" to
					CTWTreeNode objCTWNode10 = objCTWNode.Add();
					objPData = objCTWNode10.Data as CTWDataStatementProperty;
					objPData.Type = TempletStatementPropertyKind.Out;
					objPData.Name = "to";
					objPData.Value = "@To";
					break;
			}
		}
  }
}

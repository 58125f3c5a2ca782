/*
 * Builds a fixed-size dialog whose captions all come from the resource table by key. Enter and Esc
 * close it through the OK and Cancel buttons, which set the dialog result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CaliberRMAddin.Control
{
	/// <summary>
	/// Modal dialog that asks for the name to save a commenting scheme under. The text box is
	/// public so the caller can read the name after the dialog closes with OK.
	/// </summary>
	public class SaveCommentingSchemeDialog : System.Windows.Forms.Form
	{
		private CaliberRMAddin.Util.IntegrationResources res = new CaliberRMAddin.Util.IntegrationResources();

		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Label lblSchemeName;
		public System.Windows.Forms.TextBox txtSchemeName;

		public SaveCommentingSchemeDialog()
		{
			InitializeComponent();

			// The captions are set after InitializeComponent so the resource texts replace the
			// designer's.
			cmdCancel.Text = res["COMMAND_CANCEL"];
			cmdOK.Text = res["COMMAND_OK"];
			lblSchemeName.Text = res["LABEL_SAVESCHEMEAS"];
			this.Text = res["TITLE_SAVECOMMENTINGSCHEME"];
		}

		private void InitializeComponent()
		{
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdOK = new System.Windows.Forms.Button();
			this.lblSchemeName = new System.Windows.Forms.Label();
			this.txtSchemeName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(228, 60);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.TabIndex = 3;
			// 
			// cmdOK
			// 
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOK.Location = new System.Drawing.Point(148, 60);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.TabIndex = 2;
			// 
			// lblSchemeName
			// 
			this.lblSchemeName.AutoSize = true;
			this.lblSchemeName.Location = new System.Drawing.Point(8, 8);
			this.lblSchemeName.Name = "lblSchemeName";
			this.lblSchemeName.TabIndex = 0;
			// 
			// txtSchemeName
			// 
			this.txtSchemeName.Location = new System.Drawing.Point(8, 28);
			this.txtSchemeName.MaxLength = 255;
			this.txtSchemeName.Name = "txtSchemeName";
			this.txtSchemeName.Size = new System.Drawing.Size(296, 21);
			this.txtSchemeName.TabIndex = 1;
			// 
			// SaveCommentingSchemeDialog
			// 
			this.AcceptButton = this.cmdOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(312, 92);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.txtSchemeName,
																		  this.lblSchemeName,
																		  this.cmdOK,
																		  this.cmdCancel});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveCommentingSchemeDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}

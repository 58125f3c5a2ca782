/*
 * Modal dialog that collects one text replacement rule: a sequence to replace and the text to put
 * in its place, each capped at 255 characters. The caller reads the two public text boxes after
 * the dialog closes, and Enter and Esc map to OK and Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace CaliberRMAddin.Control
{
	public class AddReplacementSequenceDialog : System.Windows.Forms.Form
	{
		private CaliberRMAddin.Util.IntegrationResources res = new CaliberRMAddin.Util.IntegrationResources();
		
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdOK;
		/// <summary>
		/// Public so the caller can read the entered sequence once the dialog closes with OK.
		/// </summary>
		public System.Windows.Forms.TextBox txtReplace;
		private System.Windows.Forms.Label lblReplace;
		private System.Windows.Forms.Label lblWith;
		public System.Windows.Forms.TextBox txtWith;
		private System.Windows.Forms.Label lblInfo;

		private System.ComponentModel.Container components = null;

		public AddReplacementSequenceDialog()
		{
			InitializeComponent();

			// The designer texts are resource keys, and here they are swapped for localized
			// strings after InitializeComponent has created the controls.
			cmdCancel.Text = res["COMMAND_CANCEL"];
			cmdOK.Text = res["COMMAND_OK"];
			lblReplace.Text = res["LABEL_REPLACESEQUENCE"];
			lblWith.Text = res["LABEL_REPLACESEQUENCEWITH"];
			lblInfo.Text = res["LABEL_CODEREGIONINFO"];
			this.Text = res["LABEL_TEXTREPLACEMENTRULE"];
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdOK = new System.Windows.Forms.Button();
			this.txtReplace = new System.Windows.Forms.TextBox();
			this.lblReplace = new System.Windows.Forms.Label();
			this.lblWith = new System.Windows.Forms.Label();
			this.txtWith = new System.Windows.Forms.TextBox();
			this.lblInfo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(378, 204);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.TabIndex = 6;
			this.cmdCancel.Text = "COMMAND_CANCEL";
			// 
			// cmdOK
			// 
			this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOK.Location = new System.Drawing.Point(298, 204);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.TabIndex = 5;
			this.cmdOK.Text = "COMMAND_OK";
			// 
			// txtReplace
			// 
			this.txtReplace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtReplace.Location = new System.Drawing.Point(9, 116);
			this.txtReplace.MaxLength = 255;
			this.txtReplace.Name = "txtReplace";
			this.txtReplace.Size = new System.Drawing.Size(444, 21);
			this.txtReplace.TabIndex = 2;
			this.txtReplace.Text = "";
			// 
			// lblReplace
			// 
			this.lblReplace.AutoSize = true;
			this.lblReplace.Location = new System.Drawing.Point(9, 100);
			this.lblReplace.Name = "lblReplace";
			this.lblReplace.Size = new System.Drawing.Size(234, 14);
			this.lblReplace.TabIndex = 1;
			this.lblReplace.Text = "LABEL_REPLACESEQUENCE";
			// 
			// lblWith
			// 
			this.lblWith.AutoSize = true;
			this.lblWith.Location = new System.Drawing.Point(9, 152);
			this.lblWith.Name = "lblWith";
			this.lblWith.Size = new System.Drawing.Size(235, 14);
			this.lblWith.TabIndex = 3;
			this.lblWith.Text = "LABEL_REPLACESEQUENCEWITH";
			// 
			// txtWith
			// 
			this.txtWith.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtWith.Location = new System.Drawing.Point(9, 168);
			this.txtWith.MaxLength = 255;
			this.txtWith.Name = "txtWith";
			this.txtWith.Size = new System.Drawing.Size(444, 21);
			this.txtWith.TabIndex = 4;
			this.txtWith.Text = "";
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(4, 4);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(456, 72);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "LABEL_CODEREGIONINFO";
			// 
			// AddReplacementSequenceDialog
			// 
			this.AcceptButton = this.cmdOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(462, 237);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblInfo,
																		  this.lblWith,
																		  this.lblReplace,
																		  this.txtWith,
																		  this.txtReplace,
																		  this.cmdOK,
																		  this.cmdCancel});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddReplacementSequenceDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "LABEL_TEXTREPLACEMENTRULE";
			this.ResumeLayout(false);

		}
	}
}

/*
 * Shows a caller-supplied message with three buttons that close the form with DialogResult Yes
 * (replace), No (rename) or Cancel, plus a checkbox the caller reads afterwards through
 * IsDontShowChecked.
 */
namespace Elrevia.Together.XMIExchange.util{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Elrevia.Together.XMIExchange;
	
	public class RenameDlg:System.Windows.Forms.Form
	{
		public RenameDlg(String msg) 
		{
			// Done before InitializeComponent so the resource lookups there pick the resources for
			// the current culture; this changes the UI culture of the whole calling thread.
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Set after InitializeComponent, so it replaces the text loaded from resources.
			message.Text = msg;
		}
		
		public virtual bool IsDontShowChecked()
		{
			return dontShow.Checked;
		}
		
		/// <summary> Clean up any resources being used.</summary>
		protected override void  Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
}
}
			
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void  InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RenameDlg));
			this.message = new System.Windows.Forms.Label();
			this.dontShow = new System.Windows.Forms.CheckBox();
			this.replaceBtn = new System.Windows.Forms.Button();
			this.renameBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// message
			// 
			this.message.AccessibleDescription = resources.GetString("message.AccessibleDescription");
			this.message.AccessibleName = resources.GetString("message.AccessibleName");
			this.message.Anchor = (System.Windows.Forms.AnchorStyles) resources.GetObject("message.Anchor");
			this.message.AutoSize = (System.Boolean) resources.GetObject("message.AutoSize");
			this.message.Dock = (System.Windows.Forms.DockStyle) resources.GetObject("message.Dock");
			this.message.Enabled = (System.Boolean) resources.GetObject("message.Enabled");
			this.message.Font = (System.Drawing.Font) resources.GetObject("message.Font");
			this.message.Image = (System.Drawing.Image) resources.GetObject("message.Image");
			this.message.ImageAlign = (System.Drawing.ContentAlignment) resources.GetObject("message.ImageAlign");
			this.message.ImageIndex = (System.Int32) resources.GetObject("message.ImageIndex");
			this.message.ImeMode = (System.Windows.Forms.ImeMode) resources.GetObject("message.ImeMode");
			this.message.Location = (System.Drawing.Point) resources.GetObject("message.Location");
			this.message.Name = "message";
			this.message.RightToLeft = (System.Windows.Forms.RightToLeft) resources.GetObject("message.RightToLeft");
			this.message.Size = (System.Drawing.Size) resources.GetObject("message.Size");
			this.message.TabIndex = (System.Int32) resources.GetObject("message.TabIndex");
			this.message.Text = resources.GetString("message.Text");
			this.message.TextAlign = (System.Drawing.ContentAlignment) resources.GetObject("message.TextAlign");
			this.message.Visible = (System.Boolean) resources.GetObject("message.Visible");
			// 
			// dontShow
			// 
			this.dontShow.AccessibleDescription = resources.GetString("dontShow.AccessibleDescription");
			this.dontShow.AccessibleName = resources.GetString("dontShow.AccessibleName");
			this.dontShow.Anchor = (System.Windows.Forms.AnchorStyles) resources.GetObject("dontShow.Anchor");
			this.dontShow.Appearance = (System.Windows.Forms.Appearance) resources.GetObject("dontShow.Appearance");
			this.dontShow.BackgroundImage = (System.Drawing.Image) resources.GetObject("dontShow.BackgroundImage");
			this.dontShow.CheckAlign = (System.Drawing.ContentAlignment) resources.GetObject("dontShow.CheckAlign");
			this.dontShow.Dock = (System.Windows.Forms.DockStyle) resources.GetObject("dontShow.Dock");
			this.dontShow.Enabled = (System.Boolean) resources.GetObject("dontShow.Enabled");
			this.dontShow.FlatStyle = (System.Windows.Forms.FlatStyle) resources.GetObject("dontShow.FlatStyle");
			this.dontShow.Font = (System.Drawing.Font) resources.GetObject("dontShow.Font");
			this.dontShow.Image = (System.Drawing.Image) resources.GetObject("dontShow.Image");
			this.dontShow.ImageAlign = (System.Drawing.ContentAlignment) resources.GetObject("dontShow.ImageAlign");
			this.dontShow.ImageIndex = (System.Int32) resources.GetObject("dontShow.ImageIndex");
			this.dontShow.ImeMode = (System.Windows.Forms.ImeMode) resources.GetObject("dontShow.ImeMode");
			this.dontShow.Location = (System.Drawing.Point) resources.GetObject("dontShow.Location");
			this.dontShow.Name = "dontShow";
			this.dontShow.RightToLeft = (System.Windows.Forms.RightToLeft) resources.GetObject("dontShow.RightToLeft");
			this.dontShow.Size = (System.Drawing.Size) resources.GetObject("dontShow.Size");
			this.dontShow.TabIndex = (System.Int32) resources.GetObject("dontShow.TabIndex");
			this.dontShow.Text = resources.GetString("dontShow.Text");
			this.dontShow.TextAlign = (System.Drawing.ContentAlignment) resources.GetObject("dontShow.TextAlign");
			this.dontShow.Visible = (System.Boolean) resources.GetObject("dontShow.Visible");
			// 
			// replaceBtn
			// 
			this.replaceBtn.AccessibleDescription = resources.GetString("replaceBtn.AccessibleDescription");
			this.replaceBtn.AccessibleName = resources.GetString("replaceBtn.AccessibleName");
			this.replaceBtn.Anchor = (System.Windows.Forms.AnchorStyles) resources.GetObject("replaceBtn.Anchor");
			this.replaceBtn.BackgroundImage = (System.Drawing.Image) resources.GetObject("replaceBtn.BackgroundImage");
			this.replaceBtn.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.replaceBtn.Dock = (System.Windows.Forms.DockStyle) resources.GetObject("replaceBtn.Dock");
			this.replaceBtn.Enabled = (System.Boolean) resources.GetObject("replaceBtn.Enabled");
			this.replaceBtn.FlatStyle = (System.Windows.Forms.FlatStyle) resources.GetObject("replaceBtn.FlatStyle");
			this.replaceBtn.Font = (System.Drawing.Font) resources.GetObject("replaceBtn.Font");
			this.replaceBtn.Image = (System.Drawing.Image) resources.GetObject("replaceBtn.Image");
			this.replaceBtn.ImageAlign = (System.Drawing.ContentAlignment) resources.GetObject("replaceBtn.ImageAlign");
			this.replaceBtn.ImageIndex = (System.Int32) resources.GetObject("replaceBtn.ImageIndex");
			this.replaceBtn.ImeMode = (System.Windows.Forms.ImeMode) resources.GetObject("replaceBtn.ImeMode");
			this.replaceBtn.Location = (System.Drawing.Point) resources.GetObject("replaceBtn.Location");
			this.replaceBtn.Name = "replaceBtn";
			this.replaceBtn.RightToLeft = (System.Windows.Forms.RightToLeft) resources.GetObject("replaceBtn.RightToLeft");
			this.replaceBtn.Size = (System.Drawing.Size) resources.GetObject("replaceBtn.Size");
			this.replaceBtn.TabIndex = (System.Int32) resources.GetObject("replaceBtn.TabIndex");
			this.replaceBtn.Text = resources.GetString("replaceBtn.Text");
			this.replaceBtn.TextAlign = (System.Drawing.ContentAlignment) resources.GetObject("replaceBtn.TextAlign");
			this.replaceBtn.Visible = (System.Boolean) resources.GetObject("replaceBtn.Visible");
			// 
			// renameBtn
			// 
			this.renameBtn.AccessibleDescription = resources.GetString("renameBtn.AccessibleDescription");
			this.renameBtn.AccessibleName = resources.GetString("renameBtn.AccessibleName");
			this.renameBtn.Anchor = (System.Windows.Forms.AnchorStyles) resources.GetObject("renameBtn.Anchor");
			this.renameBtn.BackgroundImage = (System.Drawing.Image) resources.GetObject("renameBtn.BackgroundImage");
			this.renameBtn.DialogResult = System.Windows.Forms.DialogResult.No;
			this.renameBtn.Dock = (System.Windows.Forms.DockStyle) resources.GetObject("renameBtn.Dock");
			this.renameBtn.Enabled = (System.Boolean) resources.GetObject("renameBtn.Enabled");
			this.renameBtn.FlatStyle = (System.Windows.Forms.FlatStyle) resources.GetObject("renameBtn.FlatStyle");
			this.renameBtn.Font = (System.Drawing.Font) resources.GetObject("renameBtn.Font");
			this.renameBtn.Image = (System.Drawing.Image) resources.GetObject("renameBtn.Image");
			this.renameBtn.ImageAlign = (System.Drawing.ContentAlignment) resources.GetObject("renameBtn.ImageAlign");
			this.renameBtn.ImageIndex = (System.Int32) resources.GetObject("renameBtn.ImageIndex");
			this.renameBtn.ImeMode = (System.Windows.Forms.ImeMode) resources.GetObject("renameBtn.ImeMode");
			this.renameBtn.Location = (System.Drawing.Point) resources.GetObject("renameBtn.Location");
			this.renameBtn.Name = "renameBtn";
			this.renameBtn.RightToLeft = (System.Windows.Forms.RightToLeft) resources.GetObject("renameBtn.RightToLeft");
			this.renameBtn.Size = (System.Drawing.Size) resources.GetObject("renameBtn.Size");
			this.renameBtn.TabIndex = (System.Int32) resources.GetObject("renameBtn.TabIndex");
			this.renameBtn.Text = resources.GetString("renameBtn.Text");
			this.renameBtn.TextAlign = (System.Drawing.ContentAlignment) resources.GetObject("renameBtn.TextAlign");
			this.renameBtn.Visible = (System.Boolean) resources.GetObject("renameBtn.Visible");
			// 
			// cancelBtn
			// 
			this.cancelBtn.AccessibleDescription = resources.GetString("cancelBtn.AccessibleDescription");
			this.cancelBtn.AccessibleName = resources.GetString("cancelBtn.AccessibleName");
			this.cancelBtn.Anchor = (System.Windows.Forms.AnchorStyles) resources.GetObject("cancelBtn.Anchor");
			this.cancelBtn.BackgroundImage = (System.Drawing.Image) resources.GetObject("cancelBtn.BackgroundImage");
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Dock = (System.Windows.Forms.DockStyle) resources.GetObject("cancelBtn.Dock");
			this.cancelBtn.Enabled = (System.Boolean) resources.GetObject("cancelBtn.Enabled");
			this.cancelBtn.FlatStyle = (System.Windows.Forms.FlatStyle) resources.GetObject("cancelBtn.FlatStyle");
			this.cancelBtn.Font = (System.Drawing.Font) resources.GetObject("cancelBtn.Font");
			this.cancelBtn.Image = (System.Drawing.Image) resources.GetObject("cancelBtn.Image");
			this.cancelBtn.ImageAlign = (System.Drawing.ContentAlignment) resources.GetObject("cancelBtn.ImageAlign");
			this.cancelBtn.ImageIndex = (System.Int32) resources.GetObject("cancelBtn.ImageIndex");
			this.cancelBtn.ImeMode = (System.Windows.Forms.ImeMode) resources.GetObject("cancelBtn.ImeMode");
			this.cancelBtn.Location = (System.Drawing.Point) resources.GetObject("cancelBtn.Location");
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.RightToLeft = (System.Windows.Forms.RightToLeft) resources.GetObject("cancelBtn.RightToLeft");
			this.cancelBtn.Size = (System.Drawing.Size) resources.GetObject("cancelBtn.Size");
			this.cancelBtn.TabIndex = (System.Int32) resources.GetObject("cancelBtn.TabIndex");
			this.cancelBtn.Text = resources.GetString("cancelBtn.Text");
			this.cancelBtn.TextAlign = (System.Drawing.ContentAlignment) resources.GetObject("cancelBtn.TextAlign");
			this.cancelBtn.Visible = (System.Boolean) resources.GetObject("cancelBtn.Visible");
			// 
			// RenameDlg
			// 
			this.AcceptButton = this.replaceBtn;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = (System.Drawing.Size) resources.GetObject("$this.AutoScaleBaseSize");
			this.AutoScroll = (System.Boolean) resources.GetObject("$this.AutoScroll");
			this.AutoScrollMargin = (System.Drawing.Size) resources.GetObject("$this.AutoScrollMargin");
			this.AutoScrollMinSize = (System.Drawing.Size) resources.GetObject("$this.AutoScrollMinSize");
			this.BackgroundImage = (System.Drawing.Image) resources.GetObject("$this.BackgroundImage");
			this.CancelButton = this.cancelBtn;
			this.ClientSize = (System.Drawing.Size) resources.GetObject("$this.ClientSize");
			this.ControlBox = false;
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.renameBtn);
			this.Controls.Add(this.replaceBtn);
			this.Controls.Add(this.dontShow);
			this.Controls.Add(this.message);
			this.Enabled = (System.Boolean) resources.GetObject("$this.Enabled");
			this.Font = (System.Drawing.Font) resources.GetObject("$this.Font");
			this.Icon = (System.Drawing.Icon) resources.GetObject("$this.Icon");
			this.ImeMode = (System.Windows.Forms.ImeMode) resources.GetObject("$this.ImeMode");
			this.Location = (System.Drawing.Point) resources.GetObject("$this.Location");
			this.MaximizeBox = false;
			this.MaximumSize = (System.Drawing.Size) resources.GetObject("$this.MaximumSize");
			this.MinimizeBox = false;
			this.MinimumSize = (System.Drawing.Size) resources.GetObject("$this.MinimumSize");
			this.Name = "RenameDlg";
			this.RightToLeft = (System.Windows.Forms.RightToLeft) resources.GetObject("$this.RightToLeft");
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = (System.Windows.Forms.FormStartPosition) resources.GetObject("$this.StartPosition");
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);
		}
		#endregion
		
		private System.Windows.Forms.Button replaceBtn;
		private System.Windows.Forms.Button renameBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.CheckBox dontShow;
		private System.Windows.Forms.Label message;
		/// <summary> Required designer variable.</summary>
		private System.ComponentModel.Container components;
	}
}

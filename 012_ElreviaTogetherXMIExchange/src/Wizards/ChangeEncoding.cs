/*
 * Modal dialog that shows the encoding found in a file next to the standard encoding and lets the
 * user pick one from a combo box filled by XMIExportData.getEncodings. The constructor builds the
 * controls, then replaces the label texts with localized messages and preselects the standard
 * encoding. The OK button closes with DialogResult.OK and the Cancel button with
 * DialogResult.Cancel, and the caller then reads the choice through getEncoding.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.Wizards
{
    /// <summary> Summary description for ChangeEncoding.</summary>
    public class ChangeEncoding : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox encodings;
        private System.Windows.Forms.Button change;
        private System.Windows.Forms.Button Cancel;

        /// <summary> Required designer variable.</summary>
        private System.ComponentModel.Container components = null;

        /// <summary> A new form is instanciated by passing it a parameter with the
        /// encoding from the file and the standard encoding. </summary>
        public ChangeEncoding(System.String encFromFile, System.String encStandard)
        {
            //
            // Required for Windows Form Designer support
            //
            // use this params Culture info
            // because the international char is used in default encoding
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The controls only exist after this call, so the label, list and selection steps
            // below must follow it; their texts overwrite the ones loaded from resources.
            InitializeComponent();
            label1.Text = XMIInterchangeMessages.getFormattedString("Encoding.Message1", encFromFile, encStandard);
            label2.Text = XMIInterchangeMessages.getString("Encoding.Message2");
            encodings.Items.AddRange(XMIExportData.getEncodings());
            // Preselecting the standard encoding means that confirming at once with the accept
            // button keeps it.
            encodings.SelectedItem = encStandard;
        }

        /// <summary> Returns the encoding selected by the user.</summary>
        public virtual System.String getEncoding()
        {
            // Null when no list item is selected.
            return (System.String)encodings.SelectedItem;
        }

        /// <summary> Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary> Required method for Designer support - do not modify
        /// the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new ResourceManager(typeof(ChangeEncoding));
            this.change = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.encodings = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // change
            // 
            this.change.AccessibleDescription = resources.GetString("change.AccessibleDescription");
            this.change.AccessibleName = resources.GetString("change.AccessibleName");
            this.change.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("change.Anchor");
            this.change.BackgroundImage = (System.Drawing.Image)resources.GetObject("change.BackgroundImage");
            this.change.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.change.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("change.Dock");
            this.change.Enabled = (System.Boolean)resources.GetObject("change.Enabled");
            this.change.FlatStyle = (System.Windows.Forms.FlatStyle)resources.GetObject("change.FlatStyle");
            this.change.Font = (System.Drawing.Font)resources.GetObject("change.Font");
            this.change.Image = (System.Drawing.Image)resources.GetObject("change.Image");
            this.change.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("change.ImageAlign");
            this.change.ImageIndex = (System.Int32)resources.GetObject("change.ImageIndex");
            this.change.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("change.ImeMode");
            this.change.Location = (System.Drawing.Point)resources.GetObject("change.Location");
            this.change.Name = "change";
            this.change.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("change.RightToLeft");
            this.change.Size = (System.Drawing.Size)resources.GetObject("change.Size");
            this.change.TabIndex = (System.Int32)resources.GetObject("change.TabIndex");
            this.change.Text = resources.GetString("change.Text");
            this.change.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("change.TextAlign");
            this.change.Visible = (System.Boolean)resources.GetObject("change.Visible");
            // 
            // Cancel
            // 
            this.Cancel.AccessibleDescription = resources.GetString("Cancel.AccessibleDescription");
            this.Cancel.AccessibleName = resources.GetString("Cancel.AccessibleName");
            this.Cancel.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("Cancel.Anchor");
            this.Cancel.BackgroundImage = (System.Drawing.Image)resources.GetObject("Cancel.BackgroundImage");
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("Cancel.Dock");
            this.Cancel.Enabled = (System.Boolean)resources.GetObject("Cancel.Enabled");
            this.Cancel.FlatStyle = (System.Windows.Forms.FlatStyle)resources.GetObject("Cancel.FlatStyle");
            this.Cancel.Font = (System.Drawing.Font)resources.GetObject("Cancel.Font");
            this.Cancel.Image = (System.Drawing.Image)resources.GetObject("Cancel.Image");
            this.Cancel.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("Cancel.ImageAlign");
            this.Cancel.ImageIndex = (System.Int32)resources.GetObject("Cancel.ImageIndex");
            this.Cancel.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("Cancel.ImeMode");
            this.Cancel.Location = (System.Drawing.Point)resources.GetObject("Cancel.Location");
            this.Cancel.Name = "Cancel";
            this.Cancel.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("Cancel.RightToLeft");
            this.Cancel.Size = (System.Drawing.Size)resources.GetObject("Cancel.Size");
            this.Cancel.TabIndex = (System.Int32)resources.GetObject("Cancel.TabIndex");
            this.Cancel.Text = resources.GetString("Cancel.Text");
            this.Cancel.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("Cancel.TextAlign");
            this.Cancel.Visible = (System.Boolean)resources.GetObject("Cancel.Visible");
            // 
            // label1
            // 
            this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
            this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
            this.label1.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("label1.Anchor");
            this.label1.AutoSize = (System.Boolean)resources.GetObject("label1.AutoSize");
            this.label1.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("label1.Dock");
            this.label1.Enabled = (System.Boolean)resources.GetObject("label1.Enabled");
            this.label1.Font = (System.Drawing.Font)resources.GetObject("label1.Font");
            this.label1.Image = (System.Drawing.Image)resources.GetObject("label1.Image");
            this.label1.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("label1.ImageAlign");
            this.label1.ImageIndex = (System.Int32)resources.GetObject("label1.ImageIndex");
            this.label1.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("label1.ImeMode");
            this.label1.Location = (System.Drawing.Point)resources.GetObject("label1.Location");
            this.label1.Name = "label1";
            this.label1.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("label1.RightToLeft");
            this.label1.Size = (System.Drawing.Size)resources.GetObject("label1.Size");
            this.label1.TabIndex = (System.Int32)resources.GetObject("label1.TabIndex");
            this.label1.Text = resources.GetString("label1.Text");
            this.label1.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("label1.TextAlign");
            this.label1.Visible = (System.Boolean)resources.GetObject("label1.Visible");
            // 
            // label2
            // 
            this.label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
            this.label2.AccessibleName = resources.GetString("label2.AccessibleName");
            this.label2.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("label2.Anchor");
            this.label2.AutoSize = (System.Boolean)resources.GetObject("label2.AutoSize");
            this.label2.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("label2.Dock");
            this.label2.Enabled = (System.Boolean)resources.GetObject("label2.Enabled");
            this.label2.Font = (System.Drawing.Font)resources.GetObject("label2.Font");
            this.label2.Image = (System.Drawing.Image)resources.GetObject("label2.Image");
            this.label2.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("label2.ImageAlign");
            this.label2.ImageIndex = (System.Int32)resources.GetObject("label2.ImageIndex");
            this.label2.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("label2.ImeMode");
            this.label2.Location = (System.Drawing.Point)resources.GetObject("label2.Location");
            this.label2.Name = "label2";
            this.label2.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("label2.RightToLeft");
            this.label2.Size = (System.Drawing.Size)resources.GetObject("label2.Size");
            this.label2.TabIndex = (System.Int32)resources.GetObject("label2.TabIndex");
            this.label2.Text = resources.GetString("label2.Text");
            this.label2.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("label2.TextAlign");
            this.label2.UseMnemonic = false;
            this.label2.Visible = (System.Boolean)resources.GetObject("label2.Visible");
            // 
            // encodings
            // 
            this.encodings.AccessibleDescription = resources.GetString("encodings.AccessibleDescription");
            this.encodings.AccessibleName = resources.GetString("encodings.AccessibleName");
            this.encodings.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("encodings.Anchor");
            this.encodings.BackgroundImage = (System.Drawing.Image)resources.GetObject("encodings.BackgroundImage");
            this.encodings.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("encodings.Dock");
            this.encodings.Enabled = (System.Boolean)resources.GetObject("encodings.Enabled");
            this.encodings.Font = (System.Drawing.Font)resources.GetObject("encodings.Font");
            this.encodings.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("encodings.ImeMode");
            this.encodings.IntegralHeight = (System.Boolean)resources.GetObject("encodings.IntegralHeight");
            this.encodings.ItemHeight = (System.Int32)resources.GetObject("encodings.ItemHeight");
            this.encodings.Location = (System.Drawing.Point)resources.GetObject("encodings.Location");
            this.encodings.MaxDropDownItems = (System.Int32)resources.GetObject("encodings.MaxDropDownItems");
            this.encodings.MaxLength = (System.Int32)resources.GetObject("encodings.MaxLength");
            this.encodings.Name = "encodings";
            this.encodings.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("encodings.RightToLeft");
            this.encodings.Size = (System.Drawing.Size)resources.GetObject("encodings.Size");
            this.encodings.TabIndex = (System.Int32)resources.GetObject("encodings.TabIndex");
            this.encodings.Text = resources.GetString("encodings.Text");
            this.encodings.Visible = (System.Boolean)resources.GetObject("encodings.Visible");
            // 
            // ChangeEncoding
            // 
            this.AcceptButton = this.change;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = (System.Drawing.Size)resources.GetObject("$this.AutoScaleBaseSize");
            this.AutoScroll = (System.Boolean)resources.GetObject("$this.AutoScroll");
            this.AutoScrollMargin = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMargin");
            this.AutoScrollMinSize = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMinSize");
            this.BackgroundImage = (System.Drawing.Image)resources.GetObject("$this.BackgroundImage");
            this.CancelButton = this.Cancel;
            this.ClientSize = (System.Drawing.Size)resources.GetObject("$this.ClientSize");
            this.ControlBox = false;
            this.Controls.Add(this.encodings);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.change);
            this.Enabled = (System.Boolean)resources.GetObject("$this.Enabled");
            this.Font = (System.Drawing.Font)resources.GetObject("$this.Font");
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("$this.ImeMode");
            this.Location = (System.Drawing.Point)resources.GetObject("$this.Location");
            this.MaximizeBox = false;
            this.MaximumSize = (System.Drawing.Size)resources.GetObject("$this.MaximumSize");
            this.MinimizeBox = false;
            this.MinimumSize = (System.Drawing.Size)resources.GetObject("$this.MinimumSize");
            this.Name = "ChangeEncoding";
            this.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("$this.RightToLeft");
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = (System.Windows.Forms.FormStartPosition)resources.GetObject("$this.StartPosition");
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);
        }
    }
}

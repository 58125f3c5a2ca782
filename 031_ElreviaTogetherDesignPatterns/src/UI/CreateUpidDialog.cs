/*
 * Shows a generated UPID in a read-only text box inside a fixed-size dialog, and lets the user
 * copy it or generate another. The constructor builds every control from localized resources and
 * then fills the box. The New button reuses the same private Update, so each call fetches a fresh
 * value from PatternUPIDGenerator and replaces the text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Globalization;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.UI;

namespace Elrevia.Together.DesignPatterns.UI
{
    /// <summary>
    /// Dialog zum Erzeugen einer UPID.
    /// </summary>
    public class CreateUpidDialog : System.Windows.Forms.Form
    {
        #region Deklarations: UI

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtUpid;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnClose;
        #endregion

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Erstellt eine Instanz von <see cref="CreateUpidDialog"/>.
        /// </summary>
        public CreateUpidDialog()
        {
            // Runs before InitializeComponent, which reads every control property and text from
            // the resource manager.
            ResourceStringManager.InitLocale();

            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();

            // Calls the private Update below, which hides Form.Update with new, so the dialog
            // opens with a UPID already filled in rather than just repainting.
            Update();
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only on an explicit dispose, not from the finalizer
            // path.
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CreateUpidDialog));
            groupBox1 = new System.Windows.Forms.GroupBox();
            txtUpid = new System.Windows.Forms.TextBox();
            btnCopy = new System.Windows.Forms.Button();
            btnNew = new System.Windows.Forms.Button();
            btnClose = new System.Windows.Forms.Button();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
            groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
            groupBox1.Anchor = (System.Windows.Forms.AnchorStyles) (resources.GetObject("groupBox1.Anchor"));
            groupBox1.BackgroundImage = (System.Drawing.Image) (resources.GetObject("groupBox1.BackgroundImage"));
            groupBox1.Controls.Add(txtUpid);
            groupBox1.Dock = (System.Windows.Forms.DockStyle) (resources.GetObject("groupBox1.Dock"));
            groupBox1.Enabled = ((bool) (resources.GetObject("groupBox1.Enabled")));
            groupBox1.Font = (System.Drawing.Font) (resources.GetObject("groupBox1.Font"));
            groupBox1.ImeMode = (System.Windows.Forms.ImeMode) (resources.GetObject("groupBox1.ImeMode"));
            groupBox1.Location = (System.Drawing.Point) (resources.GetObject("groupBox1.Location"));
            groupBox1.Name = "groupBox1";
            groupBox1.RightToLeft = (System.Windows.Forms.RightToLeft) (resources.GetObject("groupBox1.RightToLeft"));
            groupBox1.Size = (System.Drawing.Size) (resources.GetObject("groupBox1.Size"));
            groupBox1.TabIndex = ((int) (resources.GetObject("groupBox1.TabIndex")));
            groupBox1.TabStop = false;
            groupBox1.Text = resources.GetString("groupBox1.Text");
            groupBox1.Visible = ((bool) (resources.GetObject("groupBox1.Visible")));
            // 
            // txtUpid
            // 
            txtUpid.AccessibleDescription = resources.GetString("txtUpid.AccessibleDescription");
            txtUpid.AccessibleName = resources.GetString("txtUpid.AccessibleName");
            txtUpid.Anchor = (System.Windows.Forms.AnchorStyles) (resources.GetObject("txtUpid.Anchor"));
            txtUpid.AutoSize = ((bool) (resources.GetObject("txtUpid.AutoSize")));
            txtUpid.BackgroundImage = (System.Drawing.Image) (resources.GetObject("txtUpid.BackgroundImage"));
            txtUpid.Dock = (System.Windows.Forms.DockStyle) (resources.GetObject("txtUpid.Dock"));
            txtUpid.Enabled = ((bool) (resources.GetObject("txtUpid.Enabled")));
            txtUpid.Font = (System.Drawing.Font) (resources.GetObject("txtUpid.Font"));
            txtUpid.ImeMode = (System.Windows.Forms.ImeMode) (resources.GetObject("txtUpid.ImeMode"));
            txtUpid.Location = (System.Drawing.Point) (resources.GetObject("txtUpid.Location"));
            txtUpid.MaxLength = ((int) (resources.GetObject("txtUpid.MaxLength")));
            txtUpid.Multiline = ((bool) (resources.GetObject("txtUpid.Multiline")));
            txtUpid.Name = "txtUpid";
            txtUpid.PasswordChar = ((System.Char) (resources.GetObject("txtUpid.PasswordChar")));
            txtUpid.ReadOnly = true;
            txtUpid.RightToLeft = (System.Windows.Forms.RightToLeft) (resources.GetObject("txtUpid.RightToLeft"));
            txtUpid.ScrollBars = (System.Windows.Forms.ScrollBars) (resources.GetObject("txtUpid.ScrollBars"));
            txtUpid.Size = (System.Drawing.Size) (resources.GetObject("txtUpid.Size"));
            txtUpid.TabIndex = ((int) (resources.GetObject("txtUpid.TabIndex")));
            txtUpid.Text = resources.GetString("txtUpid.Text");
            txtUpid.TextAlign = (System.Windows.Forms.HorizontalAlignment) (resources.GetObject("txtUpid.TextAlign"));
            txtUpid.Visible = ((bool) (resources.GetObject("txtUpid.Visible")));
            txtUpid.WordWrap = ((bool) (resources.GetObject("txtUpid.WordWrap")));
            // 
            // btnCopy
            // 
            btnCopy.AccessibleDescription = resources.GetString("btnCopy.AccessibleDescription");
            btnCopy.AccessibleName = resources.GetString("btnCopy.AccessibleName");
            btnCopy.Anchor = (System.Windows.Forms.AnchorStyles) (resources.GetObject("btnCopy.Anchor"));
            btnCopy.BackgroundImage = (System.Drawing.Image) (resources.GetObject("btnCopy.BackgroundImage"));
            btnCopy.Dock = (System.Windows.Forms.DockStyle) (resources.GetObject("btnCopy.Dock"));
            btnCopy.Enabled = ((bool) (resources.GetObject("btnCopy.Enabled")));
            btnCopy.FlatStyle = (System.Windows.Forms.FlatStyle) (resources.GetObject("btnCopy.FlatStyle"));
            btnCopy.Font = (System.Drawing.Font) (resources.GetObject("btnCopy.Font"));
            btnCopy.Image = (System.Drawing.Image) (resources.GetObject("btnCopy.Image"));
            btnCopy.ImageAlign = (System.Drawing.ContentAlignment) (resources.GetObject("btnCopy.ImageAlign"));
            btnCopy.ImageIndex = ((int) (resources.GetObject("btnCopy.ImageIndex")));
            btnCopy.ImeMode = (System.Windows.Forms.ImeMode) (resources.GetObject("btnCopy.ImeMode"));
            btnCopy.Location = (System.Drawing.Point) (resources.GetObject("btnCopy.Location"));
            btnCopy.Name = "btnCopy";
            btnCopy.RightToLeft = (System.Windows.Forms.RightToLeft) (resources.GetObject("btnCopy.RightToLeft"));
            btnCopy.Size = (System.Drawing.Size) (resources.GetObject("btnCopy.Size"));
            btnCopy.TabIndex = ((int) (resources.GetObject("btnCopy.TabIndex")));
            btnCopy.Text = resources.GetString("btnCopy.Text");
            btnCopy.TextAlign = (System.Drawing.ContentAlignment) (resources.GetObject("btnCopy.TextAlign"));
            btnCopy.Visible = ((bool) (resources.GetObject("btnCopy.Visible")));
            btnCopy.Click += new System.EventHandler(btnCopy_Click);
            // 
            // btnNew
            // 
            btnNew.AccessibleDescription = resources.GetString("btnNew.AccessibleDescription");
            btnNew.AccessibleName = resources.GetString("btnNew.AccessibleName");
            btnNew.Anchor = (System.Windows.Forms.AnchorStyles) (resources.GetObject("btnNew.Anchor"));
            btnNew.BackgroundImage = (System.Drawing.Image) (resources.GetObject("btnNew.BackgroundImage"));
            btnNew.Dock = (System.Windows.Forms.DockStyle) (resources.GetObject("btnNew.Dock"));
            btnNew.Enabled = ((bool) (resources.GetObject("btnNew.Enabled")));
            btnNew.FlatStyle = (System.Windows.Forms.FlatStyle) (resources.GetObject("btnNew.FlatStyle"));
            btnNew.Font = (System.Drawing.Font) (resources.GetObject("btnNew.Font"));
            btnNew.Image = (System.Drawing.Image) (resources.GetObject("btnNew.Image"));
            btnNew.ImageAlign = (System.Drawing.ContentAlignment) (resources.GetObject("btnNew.ImageAlign"));
            btnNew.ImageIndex = ((int) (resources.GetObject("btnNew.ImageIndex")));
            btnNew.ImeMode = (System.Windows.Forms.ImeMode) (resources.GetObject("btnNew.ImeMode"));
            btnNew.Location = (System.Drawing.Point) (resources.GetObject("btnNew.Location"));
            btnNew.Name = "btnNew";
            btnNew.RightToLeft = (System.Windows.Forms.RightToLeft) (resources.GetObject("btnNew.RightToLeft"));
            btnNew.Size = (System.Drawing.Size) (resources.GetObject("btnNew.Size"));
            btnNew.TabIndex = ((int) (resources.GetObject("btnNew.TabIndex")));
            btnNew.Text = resources.GetString("btnNew.Text");
            btnNew.TextAlign = (System.Drawing.ContentAlignment) (resources.GetObject("btnNew.TextAlign"));
            btnNew.Visible = ((bool) (resources.GetObject("btnNew.Visible")));
            btnNew.Click += new System.EventHandler(btnNew_Click);
            // 
            // btnClose
            // 
            btnClose.AccessibleDescription = resources.GetString("btnClose.AccessibleDescription");
            btnClose.AccessibleName = resources.GetString("btnClose.AccessibleName");
            btnClose.Anchor = (System.Windows.Forms.AnchorStyles) (resources.GetObject("btnClose.Anchor"));
            btnClose.BackgroundImage = (System.Drawing.Image) (resources.GetObject("btnClose.BackgroundImage"));
            btnClose.Dock = (System.Windows.Forms.DockStyle) (resources.GetObject("btnClose.Dock"));
            btnClose.Enabled = ((bool) (resources.GetObject("btnClose.Enabled")));
            btnClose.FlatStyle = (System.Windows.Forms.FlatStyle) (resources.GetObject("btnClose.FlatStyle"));
            btnClose.Font = (System.Drawing.Font) (resources.GetObject("btnClose.Font"));
            btnClose.Image = (System.Drawing.Image) (resources.GetObject("btnClose.Image"));
            btnClose.ImageAlign = (System.Drawing.ContentAlignment) (resources.GetObject("btnClose.ImageAlign"));
            btnClose.ImageIndex = ((int) (resources.GetObject("btnClose.ImageIndex")));
            btnClose.ImeMode = (System.Windows.Forms.ImeMode) (resources.GetObject("btnClose.ImeMode"));
            btnClose.Location = (System.Drawing.Point) (resources.GetObject("btnClose.Location"));
            btnClose.Name = "btnClose";
            btnClose.RightToLeft = (System.Windows.Forms.RightToLeft) (resources.GetObject("btnClose.RightToLeft"));
            btnClose.Size = (System.Drawing.Size) (resources.GetObject("btnClose.Size"));
            btnClose.TabIndex = ((int) (resources.GetObject("btnClose.TabIndex")));
            btnClose.Text = resources.GetString("btnClose.Text");
            btnClose.TextAlign = (System.Drawing.ContentAlignment) (resources.GetObject("btnClose.TextAlign"));
            btnClose.Visible = ((bool) (resources.GetObject("btnClose.Visible")));
            btnClose.Click += new System.EventHandler(btnClose_Click);
            // 
            // CreateUpidDialog
            // 
            AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            AccessibleName = resources.GetString("$this.AccessibleName");
            AutoScaleBaseSize = (System.Drawing.Size) (resources.GetObject("$this.AutoScaleBaseSize"));
            AutoScroll = ((bool) (resources.GetObject("$this.AutoScroll")));
            AutoScrollMargin = (System.Drawing.Size) (resources.GetObject("$this.AutoScrollMargin"));
            AutoScrollMinSize = (System.Drawing.Size) (resources.GetObject("$this.AutoScrollMinSize"));
            BackgroundImage = (System.Drawing.Image) (resources.GetObject("$this.BackgroundImage"));
            ClientSize = (System.Drawing.Size) (resources.GetObject("$this.ClientSize"));
            Controls.Add(btnClose);
            Controls.Add(btnNew);
            Controls.Add(btnCopy);
            Controls.Add(groupBox1);
            Enabled = ((bool) (resources.GetObject("$this.Enabled")));
            Font = (System.Drawing.Font) (resources.GetObject("$this.Font"));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Icon = (System.Drawing.Icon) (resources.GetObject("$this.Icon"));
            ImeMode = (System.Windows.Forms.ImeMode) (resources.GetObject("$this.ImeMode"));
            Location = (System.Drawing.Point) (resources.GetObject("$this.Location"));
            MaximumSize = (System.Drawing.Size) (resources.GetObject("$this.MaximumSize"));
            MinimumSize = (System.Drawing.Size) (resources.GetObject("$this.MinimumSize"));
            Name = "CreateUpidDialog";
            RightToLeft = (System.Windows.Forms.RightToLeft) (resources.GetObject("$this.RightToLeft"));
            StartPosition = (System.Windows.Forms.FormStartPosition) (resources.GetObject("$this.StartPosition"));
            Text = resources.GetString("$this.Text");
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        #region Eventbehandlung

        /// <summary>
        /// Copies the current UPID to the clipboard.
        /// </summary>
        private void btnCopy_Click(object sender, System.EventArgs e)
        {
            // Selecting everything first makes Copy put the whole UPID on the clipboard, even
            // though the read-only box cannot be edited.
            txtUpid.SelectAll();
            txtUpid.Copy();
        }

        /// <summary>
        /// Creates a new UPID and sets it in the UI.
        /// </summary>
        private void btnNew_Click(object sender, System.EventArgs e)
        {
            Update();
        }

        /// <summary>
        /// Closes the dialogue.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        #endregion

        /// <summary>
        /// Creates a new UPID and sets it in the UI.
        /// </summary>
        private new void Update()
        {
            String mUID = PatternUPIDGenerator.Generate() ;
            // Overwrites the previous value, so only the latest UPID stays visible and copyable.
            txtUpid.Text = mUID;
        }
    }
} 

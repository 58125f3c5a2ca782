/*
 * Collects a file path, an XMI variant and a character encoding for one project and runs the XMI
 * export from a modal dialog. The constructor builds the controls from the form's resources, seeds
 * an XMIExportData with the project and a default file name, and passes it to
 * InterchangeUtils.setExportData before filling the fields. Each edit of the file name or encoding
 * re-checks the input, enables the export button only when valid, and copies the values into that
 * shared export data. Clicking export writes the file plus a log beside it, then sets DialogResult
 * to OK.
 */
using Elrevia.Together.OpenAPI3;
using static Elrevia.Together.OpenAPI3.IDECore.IdeCoreAccess;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace Elrevia.Together.XMIExchange.Wizards
{
	public partial class XMIExportDialog : Form
	{
		private Button exportButton;
		private Button cancelButton;
		private Label titleLabel;
		private System.ComponentModel.Container components = null;
		private GroupBox formatGroupBox;
		private GroupBox fileGroupBox;
		private TextBox fileNameTextBox;
		private Button browseButton;
		private RadioButton xmi13RadioButton;
		private RadioButton xmi13TccRadioButton;
		private RadioButton xmi13RoseRadioButton;
		private Label encodingLabel;
		private ComboBox encodingComboBox;
		private XMIExportData exportData;

		public XMIExportDialog(Entity project)
		{
			// ResourceManager picks resources by CurrentUICulture, so this must run before
			// InitializeComponent for the dialog to load texts matching the formatting culture.
			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			this.InitializeComponent();
			this.exportData = new XMIExportData();
			this.exportData.setProject(project);
			this.exportData.setFileName();
			InterchangeUtils.setExportData(this.exportData);
			this.titleLabel.Text = XMIInterchangeMessages.getFormattedString("Export.Title", this.exportData.getProjectName());
			this.fileNameTextBox.Text = this.exportData.getFileName();
			this.encodingComboBox.Items.AddRange((object[])XMIExportData.getEncodings());
			this.encodingComboBox.SelectedItem = XMIExportData.getDefaultEncoding();
			// Validation reads the text box and combo box, so it has to come after they are filled
			// above.
			if (!this.IsInputValid())
			{
				this.exportButton.Enabled = false;
			}
			this.xmi13TccRadioButton.Checked = true;
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
		private void InitializeComponent()
		{
			ResourceManager manager = new ResourceManager(typeof(XMIExportDialog));
			this.exportButton = new Button();
			this.cancelButton = new Button();
			this.titleLabel = new Label();
			this.formatGroupBox = new GroupBox();
			this.encodingLabel = new Label();
			this.encodingComboBox = new ComboBox();
			this.xmi13RoseRadioButton = new RadioButton();
			this.xmi13TccRadioButton = new RadioButton();
			this.xmi13RadioButton = new RadioButton();
			this.fileGroupBox = new GroupBox();
			this.browseButton = new Button();
			this.fileNameTextBox = new TextBox();
			this.formatGroupBox.SuspendLayout();
			this.fileGroupBox.SuspendLayout();
			base.SuspendLayout();
			this.exportButton.AccessibleDescription = manager.GetString("export.AccessibleDescription");
			this.exportButton.AccessibleName = manager.GetString("export.AccessibleName");
			this.exportButton.Anchor = (AnchorStyles)manager.GetObject("export.Anchor");
			this.exportButton.BackgroundImage = (Image)manager.GetObject("export.BackgroundImage");
			this.exportButton.Dock = (DockStyle)manager.GetObject("export.Dock");
			this.exportButton.Enabled = (bool)manager.GetObject("export.Enabled");
			this.exportButton.FlatStyle = (FlatStyle)manager.GetObject("export.FlatStyle");
			this.exportButton.Font = (Font)manager.GetObject("export.Font");
			this.exportButton.Image = (Image)manager.GetObject("export.Image");
			this.exportButton.ImageAlign = (ContentAlignment)manager.GetObject("export.ImageAlign");
			this.exportButton.ImageIndex = (int)manager.GetObject("export.ImageIndex");
			this.exportButton.ImeMode = (ImeMode)manager.GetObject("export.ImeMode");
			this.exportButton.Location = (Point)manager.GetObject("export.Location");
			this.exportButton.Name = "export";
			this.exportButton.RightToLeft = (RightToLeft)manager.GetObject("export.RightToLeft");
			this.exportButton.Size = (Size)manager.GetObject("export.Size");
			this.exportButton.TabIndex = (int)manager.GetObject("export.TabIndex");
			this.exportButton.Text = manager.GetString("export.Text");
			this.exportButton.TextAlign = (ContentAlignment)manager.GetObject("export.TextAlign");
			this.exportButton.Visible = (bool)manager.GetObject("export.Visible");
			this.exportButton.Click += new EventHandler(this.ExportButton_Click);
			this.cancelButton.AccessibleDescription = manager.GetString("cancel.AccessibleDescription");
			this.cancelButton.AccessibleName = manager.GetString("cancel.AccessibleName");
			this.cancelButton.Anchor = (AnchorStyles)manager.GetObject("cancel.Anchor");
			this.cancelButton.BackgroundImage = (Image)manager.GetObject("cancel.BackgroundImage");
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Dock = (DockStyle)manager.GetObject("cancel.Dock");
			this.cancelButton.Enabled = (bool)manager.GetObject("cancel.Enabled");
			this.cancelButton.FlatStyle = (FlatStyle)manager.GetObject("cancel.FlatStyle");
			this.cancelButton.Font = (Font)manager.GetObject("cancel.Font");
			this.cancelButton.Image = (Image)manager.GetObject("cancel.Image");
			this.cancelButton.ImageAlign = (ContentAlignment)manager.GetObject("cancel.ImageAlign");
			this.cancelButton.ImageIndex = (int)manager.GetObject("cancel.ImageIndex");
			this.cancelButton.ImeMode = (ImeMode)manager.GetObject("cancel.ImeMode");
			this.cancelButton.Location = (Point)manager.GetObject("cancel.Location");
			this.cancelButton.Name = "cancel";
			this.cancelButton.RightToLeft = (RightToLeft)manager.GetObject("cancel.RightToLeft");
			this.cancelButton.Size = (Size)manager.GetObject("cancel.Size");
			this.cancelButton.TabIndex = (int)manager.GetObject("cancel.TabIndex");
			this.cancelButton.Text = manager.GetString("cancel.Text");
			this.cancelButton.TextAlign = (ContentAlignment)manager.GetObject("cancel.TextAlign");
			this.cancelButton.Visible = (bool)manager.GetObject("cancel.Visible");
			this.titleLabel.AccessibleDescription = manager.GetString("label.AccessibleDescription");
			this.titleLabel.AccessibleName = manager.GetString("label.AccessibleName");
			this.titleLabel.Anchor = (AnchorStyles)manager.GetObject("label.Anchor");
			this.titleLabel.AutoSize = (bool)manager.GetObject("label.AutoSize");
			this.titleLabel.Dock = (DockStyle)manager.GetObject("label.Dock");
			this.titleLabel.Enabled = (bool)manager.GetObject("label.Enabled");
			this.titleLabel.Font = (Font)manager.GetObject("label.Font");
			this.titleLabel.Image = (Image)manager.GetObject("label.Image");
			this.titleLabel.ImageAlign = (ContentAlignment)manager.GetObject("label.ImageAlign");
			this.titleLabel.ImageIndex = (int)manager.GetObject("label.ImageIndex");
			this.titleLabel.ImeMode = (ImeMode)manager.GetObject("label.ImeMode");
			this.titleLabel.Location = (Point)manager.GetObject("label.Location");
			this.titleLabel.Name = "label";
			this.titleLabel.RightToLeft = (RightToLeft)manager.GetObject("label.RightToLeft");
			this.titleLabel.Size = (Size)manager.GetObject("label.Size");
			this.titleLabel.TabIndex = (int)manager.GetObject("label.TabIndex");
			this.titleLabel.Text = manager.GetString("label.Text");
			this.titleLabel.TextAlign = (ContentAlignment)manager.GetObject("label.TextAlign");
			this.titleLabel.Visible = (bool)manager.GetObject("label.Visible");
			this.formatGroupBox.AccessibleDescription = manager.GetString("groupBox1.AccessibleDescription");
			this.formatGroupBox.AccessibleName = manager.GetString("groupBox1.AccessibleName");
			this.formatGroupBox.Anchor = (AnchorStyles)manager.GetObject("groupBox1.Anchor");
			this.formatGroupBox.BackgroundImage = (Image)manager.GetObject("groupBox1.BackgroundImage");
			this.formatGroupBox.Controls.Add(this.encodingLabel);
			this.formatGroupBox.Controls.Add(this.encodingComboBox);
			this.formatGroupBox.Controls.Add(this.xmi13RoseRadioButton);
			this.formatGroupBox.Controls.Add(this.xmi13TccRadioButton);
			this.formatGroupBox.Controls.Add(this.xmi13RadioButton);
			this.formatGroupBox.Dock = (DockStyle)manager.GetObject("groupBox1.Dock");
			this.formatGroupBox.Enabled = (bool)manager.GetObject("groupBox1.Enabled");
			this.formatGroupBox.Font = (Font)manager.GetObject("groupBox1.Font");
			this.formatGroupBox.ImeMode = (ImeMode)manager.GetObject("groupBox1.ImeMode");
			this.formatGroupBox.Location = (Point)manager.GetObject("groupBox1.Location");
			this.formatGroupBox.Name = "groupBox1";
			this.formatGroupBox.RightToLeft = (RightToLeft)manager.GetObject("groupBox1.RightToLeft");
			this.formatGroupBox.Size = (Size)manager.GetObject("groupBox1.Size");
			this.formatGroupBox.TabIndex = (int)manager.GetObject("groupBox1.TabIndex");
			this.formatGroupBox.TabStop = false;
			this.formatGroupBox.Text = manager.GetString("groupBox1.Text");
			this.formatGroupBox.Visible = (bool)manager.GetObject("groupBox1.Visible");
			this.encodingLabel.AccessibleDescription = manager.GetString("label1.AccessibleDescription");
			this.encodingLabel.AccessibleName = manager.GetString("label1.AccessibleName");
			this.encodingLabel.Anchor = (AnchorStyles)manager.GetObject("label1.Anchor");
			this.encodingLabel.AutoSize = (bool)manager.GetObject("label1.AutoSize");
			this.encodingLabel.Dock = (DockStyle)manager.GetObject("label1.Dock");
			this.encodingLabel.Enabled = (bool)manager.GetObject("label1.Enabled");
			this.encodingLabel.Font = (Font)manager.GetObject("label1.Font");
			this.encodingLabel.Image = (Image)manager.GetObject("label1.Image");
			this.encodingLabel.ImageAlign = (ContentAlignment)manager.GetObject("label1.ImageAlign");
			this.encodingLabel.ImageIndex = (int)manager.GetObject("label1.ImageIndex");
			this.encodingLabel.ImeMode = (ImeMode)manager.GetObject("label1.ImeMode");
			this.encodingLabel.Location = (Point)manager.GetObject("label1.Location");
			this.encodingLabel.Name = "label1";
			this.encodingLabel.RightToLeft = (RightToLeft)manager.GetObject("label1.RightToLeft");
			this.encodingLabel.Size = (Size)manager.GetObject("label1.Size");
			this.encodingLabel.TabIndex = (int)manager.GetObject("label1.TabIndex");
			this.encodingLabel.Text = manager.GetString("label1.Text");
			this.encodingLabel.TextAlign = (ContentAlignment)manager.GetObject("label1.TextAlign");
			this.encodingLabel.Visible = (bool)manager.GetObject("label1.Visible");
			this.encodingComboBox.AccessibleDescription = manager.GetString("encoding.AccessibleDescription");
			this.encodingComboBox.AccessibleName = manager.GetString("encoding.AccessibleName");
			this.encodingComboBox.Anchor = (AnchorStyles)manager.GetObject("encoding.Anchor");
			this.encodingComboBox.BackgroundImage = (Image)manager.GetObject("encoding.BackgroundImage");
			this.encodingComboBox.Dock = (DockStyle)manager.GetObject("encoding.Dock");
			this.encodingComboBox.Enabled = (bool)manager.GetObject("encoding.Enabled");
			this.encodingComboBox.Font = (Font)manager.GetObject("encoding.Font");
			this.encodingComboBox.ImeMode = (ImeMode)manager.GetObject("encoding.ImeMode");
			this.encodingComboBox.IntegralHeight = (bool)manager.GetObject("encoding.IntegralHeight");
			this.encodingComboBox.ItemHeight = (int)manager.GetObject("encoding.ItemHeight");
			this.encodingComboBox.Location = (Point)manager.GetObject("encoding.Location");
			this.encodingComboBox.MaxDropDownItems = (int)manager.GetObject("encoding.MaxDropDownItems");
			this.encodingComboBox.MaxLength = (int)manager.GetObject("encoding.MaxLength");
			this.encodingComboBox.Name = "encoding";
			this.encodingComboBox.RightToLeft = (RightToLeft)manager.GetObject("encoding.RightToLeft");
			this.encodingComboBox.Size = (Size)manager.GetObject("encoding.Size");
			this.encodingComboBox.Sorted = true;
			this.encodingComboBox.TabIndex = (int)manager.GetObject("encoding.TabIndex");
			this.encodingComboBox.Text = manager.GetString("encoding.Text");
			this.encodingComboBox.Visible = (bool)manager.GetObject("encoding.Visible");
			this.encodingComboBox.TextChanged += new EventHandler(this.Input_TextChanged);
			this.xmi13RoseRadioButton.AccessibleDescription = manager.GetString("xmi13Rose.AccessibleDescription");
			this.xmi13RoseRadioButton.AccessibleName = manager.GetString("xmi13Rose.AccessibleName");
			this.xmi13RoseRadioButton.Anchor = (AnchorStyles)manager.GetObject("xmi13Rose.Anchor");
			this.xmi13RoseRadioButton.Appearance = (Appearance)manager.GetObject("xmi13Rose.Appearance");
			this.xmi13RoseRadioButton.BackgroundImage = (Image)manager.GetObject("xmi13Rose.BackgroundImage");
			this.xmi13RoseRadioButton.CheckAlign = (ContentAlignment)manager.GetObject("xmi13Rose.CheckAlign");
			this.xmi13RoseRadioButton.Dock = (DockStyle)manager.GetObject("xmi13Rose.Dock");
			this.xmi13RoseRadioButton.Enabled = (bool)manager.GetObject("xmi13Rose.Enabled");
			this.xmi13RoseRadioButton.FlatStyle = (FlatStyle)manager.GetObject("xmi13Rose.FlatStyle");
			this.xmi13RoseRadioButton.Font = (Font)manager.GetObject("xmi13Rose.Font");
			this.xmi13RoseRadioButton.Image = (Image)manager.GetObject("xmi13Rose.Image");
			this.xmi13RoseRadioButton.ImageAlign = (ContentAlignment)manager.GetObject("xmi13Rose.ImageAlign");
			this.xmi13RoseRadioButton.ImageIndex = (int)manager.GetObject("xmi13Rose.ImageIndex");
			this.xmi13RoseRadioButton.ImeMode = (ImeMode)manager.GetObject("xmi13Rose.ImeMode");
			this.xmi13RoseRadioButton.Location = (Point)manager.GetObject("xmi13Rose.Location");
			this.xmi13RoseRadioButton.Name = "xmi13Rose";
			this.xmi13RoseRadioButton.RightToLeft = (RightToLeft)manager.GetObject("xmi13Rose.RightToLeft");
			this.xmi13RoseRadioButton.Size = (Size)manager.GetObject("xmi13Rose.Size");
			this.xmi13RoseRadioButton.TabIndex = (int)manager.GetObject("xmi13Rose.TabIndex");
			this.xmi13RoseRadioButton.Text = manager.GetString("xmi13Rose.Text");
			this.xmi13RoseRadioButton.TextAlign = (ContentAlignment)manager.GetObject("xmi13Rose.TextAlign");
			this.xmi13RoseRadioButton.Visible = (bool)manager.GetObject("xmi13Rose.Visible");
			this.xmi13TccRadioButton.AccessibleDescription = manager.GetString("xmi13TCC.AccessibleDescription");
			this.xmi13TccRadioButton.AccessibleName = manager.GetString("xmi13TCC.AccessibleName");
			this.xmi13TccRadioButton.Anchor = (AnchorStyles)manager.GetObject("xmi13TCC.Anchor");
			this.xmi13TccRadioButton.Appearance = (Appearance)manager.GetObject("xmi13TCC.Appearance");
			this.xmi13TccRadioButton.BackgroundImage = (Image)manager.GetObject("xmi13TCC.BackgroundImage");
			this.xmi13TccRadioButton.CheckAlign = (ContentAlignment)manager.GetObject("xmi13TCC.CheckAlign");
			this.xmi13TccRadioButton.Dock = (DockStyle)manager.GetObject("xmi13TCC.Dock");
			this.xmi13TccRadioButton.Enabled = (bool)manager.GetObject("xmi13TCC.Enabled");
			this.xmi13TccRadioButton.FlatStyle = (FlatStyle)manager.GetObject("xmi13TCC.FlatStyle");
			this.xmi13TccRadioButton.Font = (Font)manager.GetObject("xmi13TCC.Font");
			this.xmi13TccRadioButton.Image = (Image)manager.GetObject("xmi13TCC.Image");
			this.xmi13TccRadioButton.ImageAlign = (ContentAlignment)manager.GetObject("xmi13TCC.ImageAlign");
			this.xmi13TccRadioButton.ImageIndex = (int)manager.GetObject("xmi13TCC.ImageIndex");
			this.xmi13TccRadioButton.ImeMode = (ImeMode)manager.GetObject("xmi13TCC.ImeMode");
			this.xmi13TccRadioButton.Location = (Point)manager.GetObject("xmi13TCC.Location");
			this.xmi13TccRadioButton.Name = "xmi13TCC";
			this.xmi13TccRadioButton.RightToLeft = (RightToLeft)manager.GetObject("xmi13TCC.RightToLeft");
			this.xmi13TccRadioButton.Size = (Size)manager.GetObject("xmi13TCC.Size");
			this.xmi13TccRadioButton.TabIndex = (int)manager.GetObject("xmi13TCC.TabIndex");
			this.xmi13TccRadioButton.Text = manager.GetString("xmi13TCC.Text");
			this.xmi13TccRadioButton.TextAlign = (ContentAlignment)manager.GetObject("xmi13TCC.TextAlign");
			this.xmi13TccRadioButton.Visible = (bool)manager.GetObject("xmi13TCC.Visible");
			this.xmi13RadioButton.AccessibleDescription = manager.GetString("xmi13.AccessibleDescription");
			this.xmi13RadioButton.AccessibleName = manager.GetString("xmi13.AccessibleName");
			this.xmi13RadioButton.Anchor = (AnchorStyles)manager.GetObject("xmi13.Anchor");
			this.xmi13RadioButton.Appearance = (Appearance)manager.GetObject("xmi13.Appearance");
			this.xmi13RadioButton.BackgroundImage = (Image)manager.GetObject("xmi13.BackgroundImage");
			this.xmi13RadioButton.CheckAlign = (ContentAlignment)manager.GetObject("xmi13.CheckAlign");
			this.xmi13RadioButton.Dock = (DockStyle)manager.GetObject("xmi13.Dock");
			this.xmi13RadioButton.Enabled = (bool)manager.GetObject("xmi13.Enabled");
			this.xmi13RadioButton.FlatStyle = (FlatStyle)manager.GetObject("xmi13.FlatStyle");
			this.xmi13RadioButton.Font = (Font)manager.GetObject("xmi13.Font");
			this.xmi13RadioButton.Image = (Image)manager.GetObject("xmi13.Image");
			this.xmi13RadioButton.ImageAlign = (ContentAlignment)manager.GetObject("xmi13.ImageAlign");
			this.xmi13RadioButton.ImageIndex = (int)manager.GetObject("xmi13.ImageIndex");
			this.xmi13RadioButton.ImeMode = (ImeMode)manager.GetObject("xmi13.ImeMode");
			this.xmi13RadioButton.Location = (Point)manager.GetObject("xmi13.Location");
			this.xmi13RadioButton.Name = "xmi13";
			this.xmi13RadioButton.RightToLeft = (RightToLeft)manager.GetObject("xmi13.RightToLeft");
			this.xmi13RadioButton.Size = (Size)manager.GetObject("xmi13.Size");
			this.xmi13RadioButton.TabIndex = (int)manager.GetObject("xmi13.TabIndex");
			this.xmi13RadioButton.Text = manager.GetString("xmi13.Text");
			this.xmi13RadioButton.TextAlign = (ContentAlignment)manager.GetObject("xmi13.TextAlign");
			this.xmi13RadioButton.Visible = (bool)manager.GetObject("xmi13.Visible");
			this.fileGroupBox.AccessibleDescription = manager.GetString("groupBox2.AccessibleDescription");
			this.fileGroupBox.AccessibleName = manager.GetString("groupBox2.AccessibleName");
			this.fileGroupBox.Anchor = (AnchorStyles)manager.GetObject("groupBox2.Anchor");
			this.fileGroupBox.BackgroundImage = (Image)manager.GetObject("groupBox2.BackgroundImage");
			this.fileGroupBox.Controls.Add(this.browseButton);
			this.fileGroupBox.Controls.Add(this.fileNameTextBox);
			this.fileGroupBox.Dock = (DockStyle)manager.GetObject("groupBox2.Dock");
			this.fileGroupBox.Enabled = (bool)manager.GetObject("groupBox2.Enabled");
			this.fileGroupBox.Font = (Font)manager.GetObject("groupBox2.Font");
			this.fileGroupBox.ImeMode = (ImeMode)manager.GetObject("groupBox2.ImeMode");
			this.fileGroupBox.Location = (Point)manager.GetObject("groupBox2.Location");
			this.fileGroupBox.Name = "groupBox2";
			this.fileGroupBox.RightToLeft = (RightToLeft)manager.GetObject("groupBox2.RightToLeft");
			this.fileGroupBox.Size = (Size)manager.GetObject("groupBox2.Size");
			this.fileGroupBox.TabIndex = (int)manager.GetObject("groupBox2.TabIndex");
			this.fileGroupBox.TabStop = false;
			this.fileGroupBox.Text = manager.GetString("groupBox2.Text");
			this.fileGroupBox.Visible = (bool)manager.GetObject("groupBox2.Visible");
			this.browseButton.AccessibleDescription = manager.GetString("browse.AccessibleDescription");
			this.browseButton.AccessibleName = manager.GetString("browse.AccessibleName");
			this.browseButton.Anchor = (AnchorStyles)manager.GetObject("browse.Anchor");
			this.browseButton.BackgroundImage = (Image)manager.GetObject("browse.BackgroundImage");
			this.browseButton.Dock = (DockStyle)manager.GetObject("browse.Dock");
			this.browseButton.Enabled = (bool)manager.GetObject("browse.Enabled");
			this.browseButton.FlatStyle = (FlatStyle)manager.GetObject("browse.FlatStyle");
			this.browseButton.Font = (Font)manager.GetObject("browse.Font");
			this.browseButton.Image = (Image)manager.GetObject("browse.Image");
			this.browseButton.ImageAlign = (ContentAlignment)manager.GetObject("browse.ImageAlign");
			this.browseButton.ImageIndex = (int)manager.GetObject("browse.ImageIndex");
			this.browseButton.ImeMode = (ImeMode)manager.GetObject("browse.ImeMode");
			this.browseButton.Location = (Point)manager.GetObject("browse.Location");
			this.browseButton.Name = "browse";
			this.browseButton.RightToLeft = (RightToLeft)manager.GetObject("browse.RightToLeft");
			this.browseButton.Size = (Size)manager.GetObject("browse.Size");
			this.browseButton.TabIndex = (int)manager.GetObject("browse.TabIndex");
			this.browseButton.Text = manager.GetString("browse.Text");
			this.browseButton.TextAlign = (ContentAlignment)manager.GetObject("browse.TextAlign");
			this.browseButton.Visible = (bool)manager.GetObject("browse.Visible");
			this.browseButton.Click += new EventHandler(this.BrowseButton_Click);
			this.fileNameTextBox.AccessibleDescription = manager.GetString("fileName.AccessibleDescription");
			this.fileNameTextBox.AccessibleName = manager.GetString("fileName.AccessibleName");
			this.fileNameTextBox.Anchor = (AnchorStyles)manager.GetObject("fileName.Anchor");
			this.fileNameTextBox.AutoSize = (bool)manager.GetObject("fileName.AutoSize");
			this.fileNameTextBox.BackgroundImage = (Image)manager.GetObject("fileName.BackgroundImage");
			this.fileNameTextBox.Dock = (DockStyle)manager.GetObject("fileName.Dock");
			this.fileNameTextBox.Enabled = (bool)manager.GetObject("fileName.Enabled");
			this.fileNameTextBox.Font = (Font)manager.GetObject("fileName.Font");
			this.fileNameTextBox.ImeMode = (ImeMode)manager.GetObject("fileName.ImeMode");
			this.fileNameTextBox.Location = (Point)manager.GetObject("fileName.Location");
			this.fileNameTextBox.MaxLength = (int)manager.GetObject("fileName.MaxLength");
			this.fileNameTextBox.Multiline = (bool)manager.GetObject("fileName.Multiline");
			this.fileNameTextBox.Name = "fileName";
			this.fileNameTextBox.PasswordChar = (char)manager.GetObject("fileName.PasswordChar");
			this.fileNameTextBox.RightToLeft = (RightToLeft)manager.GetObject("fileName.RightToLeft");
			this.fileNameTextBox.ScrollBars = (ScrollBars)manager.GetObject("fileName.ScrollBars");
			this.fileNameTextBox.Size = (Size)manager.GetObject("fileName.Size");
			this.fileNameTextBox.TabIndex = (int)manager.GetObject("fileName.TabIndex");
			this.fileNameTextBox.Text = manager.GetString("fileName.Text");
			this.fileNameTextBox.TextAlign = (HorizontalAlignment)manager.GetObject("fileName.TextAlign");
			this.fileNameTextBox.Visible = (bool)manager.GetObject("fileName.Visible");
			this.fileNameTextBox.WordWrap = (bool)manager.GetObject("fileName.WordWrap");
			this.fileNameTextBox.TextChanged += new EventHandler(this.Input_TextChanged);
			this.AcceptButton = this.exportButton;
			this.AccessibleDescription = manager.GetString("$this.AccessibleDescription");
			this.AccessibleName = manager.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = (Size)manager.GetObject("$this.AutoScaleBaseSize");
			this.AutoScroll = (bool)manager.GetObject("$this.AutoScroll");
			this.AutoScrollMargin = (Size)manager.GetObject("$this.AutoScrollMargin");
			this.AutoScrollMinSize = (Size)manager.GetObject("$this.AutoScrollMinSize");
			this.BackgroundImage = (Image)manager.GetObject("$this.BackgroundImage");
			this.CancelButton = this.cancelButton;
			this.ClientSize = (Size)manager.GetObject("$this.ClientSize");
			this.ControlBox = false;
			this.Controls.Add(this.fileGroupBox);
			this.Controls.Add(this.formatGroupBox);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.exportButton);
			this.Enabled = (bool)manager.GetObject("$this.Enabled");
			this.Font = (Font)manager.GetObject("$this.Font");
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = (Icon)manager.GetObject("$this.Icon");
			this.ImeMode = (ImeMode)manager.GetObject("$this.ImeMode");
			this.Location = (Point)manager.GetObject("$this.Location");
			this.MaximizeBox = false;
			this.MaximumSize = (Size)manager.GetObject("$this.MaximumSize");
			this.MinimizeBox = false;
			this.MinimumSize = (Size)manager.GetObject("$this.MinimumSize");
			this.Name = "XMIExportDialog";
			this.RightToLeft = (RightToLeft)manager.GetObject("$this.RightToLeft");
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.StartPosition = (FormStartPosition)manager.GetObject("$this.StartPosition");
			this.Text = manager.GetString("$this.Text");
			this.HelpRequested += new HelpEventHandler(this.XMIExportDialog_HelpRequested);
			this.formatGroupBox.ResumeLayout(false);
			this.fileGroupBox.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// The check ignores case: "model" becomes "model.xml", while "model.XMI" is kept. Writing
		/// back to the text box raises TextChanged, so the input is validated again.
		/// </summary>
		private string EnsureExtension(string fileName)
		{
			string path = fileName;
			string upperName = fileName.ToUpper();
			if (!upperName.EndsWith(".XML") && !upperName.EndsWith(".XMI"))
			{
				path = path + ".xml";
				this.fileNameTextBox.Text = path;
			}
			return path;
		}

		/// <summary>
		/// Exports the project to the file in the chosen format and encoding, then closes the dialog;
		/// a failure is reported in the IDE's output.
		/// </summary>
		private void ExportButton_Click(object sender, EventArgs e)
		{
			string fileName = this.EnsureExtension(this.fileNameTextBox.Text.Trim());
			this.exportData.setFileName(fileName);
			this.exportData.setEncoding((string) this.encodingComboBox.SelectedItem);
			this.Cursor = Cursors.WaitCursor;
			try
			{
				// The log goes next to the target with its extension swapped, e.g.
				// "C:\out\model.xml" logs to "C:\out\model.log".
				XMI11Export.export(fileName, false, this.xmi13RoseRadioButton.Checked, this.xmi13TccRadioButton.Checked, Path.ChangeExtension(fileName, ".log"));
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception exc)
			{
				// What stopped the export goes to the IDE's output; the dialog stays open.
				Diagnostic.printError(exc.Message, null, null);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void BrowseButton_Click(object sender, EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = XMIInterchangeMessages.getString("Export.FileFilter");
			dialog.FilterIndex = 1;
			dialog.RestoreDirectory = true;
			// The dialog does not warn about an existing file here; the chosen name is only stored
			// and shown.
			dialog.OverwritePrompt = false;
			if (dialog.ShowDialog().Equals(DialogResult.OK))
			{
				string fileName = dialog.FileName;
				this.exportData.setFileName(fileName);
				this.fileNameTextBox.Text = fileName;
			}
		}

		private void Input_TextChanged(object sender, EventArgs e)
		{
			if (this.IsInputValid())
			{
				this.exportData.setFileName(this.fileNameTextBox.Text.Trim());
				this.exportData.setEncoding((string) this.encodingComboBox.SelectedItem);
				this.exportButton.Enabled = true;
			}
			else
			{
				this.exportButton.Enabled = false;
			}
		}

		/// <summary>
		/// Rejects empty text, a path ending in the directory separator such as "C:\out\", or an
		/// existing directory. An exception thrown while checking the path also counts as invalid.
		/// </summary>
		private bool IsInputValid()
		{
			string path = this.fileNameTextBox.Text.Trim();
			if (path == "")
			{
				return false;
			}
			try
			{
				if (path.EndsWith(Path.DirectorySeparatorChar.ToString()))
				{
					return false;
				}
				if (Directory.Exists(path))
				{
					return false;
				}
			}
			catch (Exception)
			{
				return false;
			}
			string text = this.encodingComboBox.Text;
			// Typed combo text is accepted only if it equals one of the listed encodings.
			if ((text != null) && this.encodingComboBox.Items.Contains(text))
			{
				return true;
			}
			return false;
		}

		private void ShowHelp()
		{
			// Opens the IDE help topic bound to this dialog's keyword; both F1 and the help button
			// reach it.
			IdeHelper.ShowHelpTopicFromKeyword("hcXMIExportDialog");
		}

		private void XMIExportDialog_HelpRequested(object sender, HelpEventArgs e)
		{
			this.ShowHelp();
		}
	}
}

/*
 * Takes the target project and stores it, with the chosen file path, in one XMIImportData object.
 * Typing enables Import only for an existing file, and clicking it runs XMI11Import.import under a
 * wait cursor. On success the dialog closes with OK; on failure it stays open.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Elrevia.Together.XMIExchange.Wizards
{
    /// <summary>
    /// Asks for the XMI file to import into the project, then imports it: the file is read twice
    /// (XMI11Import's two passes, each one batch of the model's transaction helper). A file the
    /// parser refuses is reported in the IDE's output with the parser's message.
    /// </summary>
    public class XMIImportDialog : Form
    {
        private Button importButton;
        private Button cancelButton;
        private Label titleLabel;
        private TextBox fileNameTextBox;
        private XMIImportData importData;

        public XMIImportDialog(Entity project)
        {
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            this.InitializeComponent();
            this.importData = new XMIImportData();
            this.importData.setProject(project);
            // Shares the same settings object with InterchangeUtils, after the project is set, so
            // other import code can read it.
            InterchangeUtils.setImportData(this.importData);
            // Reads the project's name, so a null project throws here, before the dialog shows.
            this.titleLabel.Text = XMIInterchangeMessages.getFormattedString("Import.Title", this.importData.getProjectName());
            this.importButton.Enabled = false;
        }

        private void InitializeComponent()
        {
            this.titleLabel = new Label();
            this.fileNameTextBox = new TextBox();
            this.importButton = new Button();
            this.cancelButton = new Button();
            base.SuspendLayout();
            this.titleLabel.Location = new Point(8, 8);
            this.titleLabel.Size = new Size(376, 24);
            this.fileNameTextBox.Location = new Point(8, 40);
            this.fileNameTextBox.Size = new Size(376, 20);
            this.fileNameTextBox.Name = "fileName";
            this.fileNameTextBox.TabIndex = 0;
            this.fileNameTextBox.TextChanged += new EventHandler(this.Input_TextChanged);
            this.importButton.Location = new Point(224, 72);
            this.importButton.Size = new Size(75, 24);
            this.importButton.Name = "import";
            this.importButton.TabIndex = 1;
            this.importButton.Click += new EventHandler(this.ImportButton_Click);
            this.cancelButton.Location = new Point(309, 72);
            this.cancelButton.Size = new Size(75, 24);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.importButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(392, 104);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.fileNameTextBox);
            this.Controls.Add(this.importButton);
            this.Controls.Add(this.cancelButton);
            base.ResumeLayout(false);
        }

        private void Input_TextChanged(object sender, EventArgs e)
        {
            string path = this.fileNameTextBox.Text.Trim();
            // The button's state gates the stored path: a trimmed path that names an existing file
            // (" a.xmi " as "a.xmi") is saved, while any other text disables Import and keeps the
            // last saved path, unused.
            this.importButton.Enabled = path.Length != 0 && File.Exists(path);
            if (this.importButton.Enabled)
            {
                this.importData.setFileName(path);
            }
        }

        private void ImportButton_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                XMI11Import.import(this.importData.getFileName(), this.importData.getProject());
                // Setting DialogResult closes a modal dialog; it runs only if import returned
                // without throwing.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                // The parser's or the import's message goes to the IDE's output; the dialog stays
                // open for another file.
                Diagnostic.printError(exc.Message, null, null);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}

/*
 * Runs a database evolution with user confirmation. EvolveDB gets an evolutor from the mapper and
 * shows this form without blocking, so log output from change detection reaches it through the
 * ILogReceiver members. It then loads the generated script, mapping info, warnings and errors into
 * tabs, and reopens the form as a modal dialog. Only an OK result leads to ExecuteScript.
 * User-facing messages go through ShowMessage, and each form instance is registered with LogEngine
 * from construction until its Closed event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Elrevia.Eco.Logging;
using Elrevia.Eco.Internal.DefaultImpl;
using System.IO;

namespace Elrevia.Eco.Persistence
{
    /// <summary>
    /// Summary description for DBEvolutionForm.
    /// </summary>
    public sealed class DBEvolutionForm : System.Windows.Forms.Form, ILogReceiver
    {
        #region Class Fields and Properties
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button buttonExecute;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TabPage tabPageActions;
        private System.Windows.Forms.TabPage tabPageWarnings;
        private System.Windows.Forms.TabPage tabPageErrors;
        private System.Windows.Forms.TabPage tabPageSQLScript;
        private System.Windows.Forms.TabPage tabPageMappingInfo;
        private System.Windows.Forms.ImageList imageList1;
        private TextBox mmoActions;
        private TextBox mmoWarnings;
        private TextBox mmoErrors;
        private TextBox mmoSQLScript;
        private TextBox mmoMappingInfoScript;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shared by every instance; while null, ShowMessage falls back to a MessageBox.
        /// </summary>
        private static IMessageDisplay messageDisplay;
        public static IMessageDisplay MessageDisplay
        {
            get { return messageDisplay; }
            set { messageDisplay = value; }
        }

        /// <summary>
        /// Each control character becomes two spaces, so "a\r\nb" turns into "a" followed by four
        /// spaces and "b", and a multi-line message shows as a single line. A null s throws here
        /// because s.Length is read first.
        /// </summary>
        private static string PrepareStringForShowing(string s)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (!char.IsControl(s, i))
                    sb.Append(s[i]);
                else
                    sb.Append("  ");
            }
            return sb.ToString();
        }

        static void ShowMessage(string s)
        {
            s = PrepareStringForShowing(s);
            if (MessageDisplay == null)
                MessageBox.Show(s);
            else
                MessageDisplay.AddMessage(s);
        }

        static void ShowMessage(string s, string title)
        {
            s = PrepareStringForShowing(s);
            if (MessageDisplay == null)
                MessageBox.Show(s, title);
            else
                MessageDisplay.AddMessage(title, s);
        }

        private System.Windows.Forms.Button btnSaveScript;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        #endregion
        #region Logging implementation
        int ILogReceiver.Progress
        {
            set
            {
                // ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum,
                // so ProgressMax must be set before progress values arrive.
                progressBar1.Value = value;
                progressBar1.Refresh();
            }
        }

        string ILogReceiver.LogHeader
        {
            // The header is accepted and discarded.
            set {}
        }

        int ILogReceiver.ProgressMax
        {
            set 
            {
                progressBar1.Maximum = value;
                progressBar1.Refresh();
            }
        }

        void ILogReceiver.Clear() {}

        void ILogReceiver.Hide()
        {
            Hide();
        }

        void ILogReceiver.Log( string s, LogType logType )
        {
            AddLogMessage( s, logType );
        }

        private void AddLogMessage( string s, LogType logType )
        {
            // The log type is ignored and every entry ends with CR LF. The whole text is
            // reassigned on each call, so the cost grows with the log's length.
            mmoActions.Text = mmoActions.Text + s + '\x000D' + '\x000A';
            mmoActions.Refresh();
            mmoSQLScript.Refresh();
        }
    
        void ILogReceiver.ProgressStep()
        {
            // The increment is unchecked; stepping past Maximum throws, as with the Progress
            // setter.
            progressBar1.Value++;
        }

        void ILogReceiver.Show()
        {
            Show();
        }

        void ILogReceiver.Sync() {}

        string sessionName;
        /// <summary>
        /// The session name is kept so that EndLog can print the same name in its closing line.
        /// </summary>
        void ILogReceiver.StartLog( string sessionName )
        {
            AddLogMessage( 
                string.Format( PersistenceResources.GetString("sLogStart"), 
                DateTime.Now.ToLongTimeString(), sessionName), LogType.Message);
            this.sessionName = sessionName;
            this.Show();
        }

        /// <summary>
        /// Appends each message plus CR LF to the box's existing text; an empty array leaves it
        /// unchanged.
        /// </summary>
        void AddMessages(string[] messages, TextBox textBox)
        {
            for(int i=0;i<messages.Length;i++)
                textBox.Text = textBox.Text + messages[i] + '\x000D' + '\x000A';
        }
    
        /// <summary>
        /// The generated actions go to the SQL script tab, while mmoActions holds only the log. A
        /// list that is empty has its tab removed. When both warnings and errors exist, the errors
        /// tab ends up selected because it is set last.
        /// </summary>
        private void PrepareMessages( string[] actions, string[] mappingInfo, string[] warnings, string[] errors )
        {
            AddMessages(actions, mmoSQLScript);
            AddMessages(mappingInfo, mmoMappingInfoScript);
            if (warnings.Length>0)
            {
                AddMessages(warnings, mmoWarnings);
                tabControl1.SelectedTab=tabPageWarnings;
            }
            else
            {
                tabControl1.Controls.Remove(tabPageWarnings);
            }
                
            if (errors.Length>0)
            {
                AddMessages(errors, mmoErrors);
                // With any error, neither execution nor saving the script is possible from this
                // form.
                buttonExecute.Enabled=false;
                btnSaveScript.Enabled = false;
                tabControl1.SelectedTab=tabPageErrors;
            }
            else
            {
                tabControl1.Controls.Remove(tabPageErrors);
            }
                
        }

        void ILogReceiver.EndLog()
        {
            AddLogMessage( 
                string.Format( PersistenceResources.GetString("sLogDone"), 
                    DateTime.Now.ToLongTimeString(), sessionName), LogType.Message);
        }

        void ILogReceiver.ProcessInterruption() {}
        #endregion

        /// <summary>
        /// When generateGenericScript is true, it is passed to the evolutor's GenericScript before
        /// the script is calculated.
        /// </summary>
        public static void EvolveDB(PersistenceMapperDb persistenceMapper, bool generateGenericScript)
        {
            IDBEvolutor evolutor = persistenceMapper.GetEvolutor();

            DBEvolutionForm form = new DBEvolutionForm();
            // Shown non-modally first so the StartLog and Log calls during detection are visible
            // while they happen.
            form.Show();
            form.Refresh();

            // Passed as an extra format argument to the failure message.
            char [] delimiter = {'\x000D', '\x000A'};

            try
            {
                LogEngine.Handler().StartLog(PersistenceResources.GetString("sStartDetectChanges"));
                evolutor.GenericScript = generateGenericScript;
                try
                {
                    evolutor.CalculateScript();
                    string[] actions = evolutor.GenerateDbScript();

                    string[] mappingInfo = evolutor.GenerateMappingScript();
                    string[] warnings = evolutor.GenerateWarnings();
                    string[] errors = evolutor.GenerateErrors();
                    form.PrepareMessages(actions, mappingInfo, warnings, errors);
                }
                catch (Exception e)
                {
                    // A detection failure is only reported; the method returns normally and the
                    // caller sees no exception.
                    ShowMessage(string.Format(PersistenceResources.GetString("sFailedToDetectChanges"), e.Message));
                    return;
                }

                LogEngine.Handler().EndLog();

                // With an empty script box there is nothing to run, so the form is closed and no
                // confirmation is asked.
                if (form.mmoSQLScript.Lines.Length==0)
                {
                    ShowMessage(PersistenceResources.GetString("sNoUpdateNeeded"));
                    form.Close();
                    form = null;
                    return;
                }

                ShowMessage(PersistenceResources.GetString("sReviewChangesCarefully"));
                // ShowDialog cannot be called on a form that is already visible, so it is hidden
                // first.
                form.Hide();
                DialogResult dialogResult = form.ShowDialog();
                // Cleared so the outer catch does not try to close a dialog that has already
                // ended.
                form = null;
                
                // Only buttonExecute carries DialogResult.OK. Cancel, Escape or closing the window
                // all stop here without touching the database.
                if (dialogResult != DialogResult.OK)
                    return;

                try
                {
                    LogEngine.Handler().StartLog(PersistenceResources.GetString("sUpdateDatabase"));
                    evolutor.ExecuteScript();
                    LogEngine.Handler().EndLog();

                    ShowMessage(PersistenceResources.GetString("sDatabaseUpgradeSuccessful"));
                }
                catch (Exception e)
                {
                    ShowMessage(string.Format( PersistenceResources.GetString("sEvolutionFailed"), 
                        e.Message, delimiter));

                    LogEngine.Handler().Log("", LogType.Message);
                    LogEngine.Handler().Log(PersistenceResources.GetString("sExecutedStatementsWere"), LogType.Message);
                    LogEngine.Handler().Log("", LogType.Message);

                    // After a failure, every statement the evolutor reports as executed is logged,
                    // each followed by a blank line, before the exception is rethrown.
                    string[] messages = evolutor.GenerateExecutedStatements();
                    for (int i = 0; i < messages.Length; i++)
                    {
                        LogEngine.Handler().Log(messages[i], LogType.Message);
                        LogEngine.Handler().Log("", LogType.Message);

                        LogEngine.Handler().Show();
                    }

                    // Rethrowing keeps the original stack; the outer catch then rethrows it again.
                    throw;
                }
            }
            catch
            {
                // Only close the form in case of exception
                if (form != null)
                {
                    form.Close();
                    form = null;
                }
                // Every exception reaching this point leaves EvolveDB, including those from
                // ExecuteScript.
                throw;
            }
        }

        public DBEvolutionForm()
        {
            InitializeComponent();
            // The registration is undone in OnClosed, so a form that is never closed stays a log
            // receiver.
            LogEngine.Handler().RegisterLogReceiver(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ResourceManager resources = new ResourceManager(typeof(DBEvolutionForm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageActions = new System.Windows.Forms.TabPage();
            this.mmoActions = new System.Windows.Forms.TextBox();
            this.tabPageWarnings = new System.Windows.Forms.TabPage();
            this.mmoWarnings = new System.Windows.Forms.TextBox();
            this.tabPageErrors = new System.Windows.Forms.TabPage();
            this.mmoErrors = new System.Windows.Forms.TextBox();
            this.tabPageSQLScript = new System.Windows.Forms.TabPage();
            this.mmoSQLScript = new System.Windows.Forms.TextBox();
            this.tabPageMappingInfo = new System.Windows.Forms.TabPage();
            this.mmoMappingInfoScript = new System.Windows.Forms.TextBox();
            this.imageList1 = new System.Windows.Forms.ImageList( this.components );
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.buttonExecute = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.btnSaveScript = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.tabControl1.SuspendLayout();
            this.tabPageActions.SuspendLayout();
            this.tabPageWarnings.SuspendLayout();
            this.tabPageErrors.SuspendLayout();
            this.tabPageSQLScript.SuspendLayout();
            this.tabPageMappingInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.AccessibleDescription = resources.GetString( "tabControl1.AccessibleDescription" );
            this.tabControl1.AccessibleName = resources.GetString( "tabControl1.AccessibleName" );
            this.tabControl1.Alignment = ( (System.Windows.Forms.TabAlignment)( resources.GetObject( "tabControl1.Alignment" ) ) );
            this.tabControl1.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "tabControl1.Anchor" ) ) );
            this.tabControl1.Appearance = ( (System.Windows.Forms.TabAppearance)( resources.GetObject( "tabControl1.Appearance" ) ) );
            this.tabControl1.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "tabControl1.BackgroundImage" ) ) );
            this.tabControl1.Controls.Add( this.tabPageActions );
            this.tabControl1.Controls.Add( this.tabPageWarnings );
            this.tabControl1.Controls.Add( this.tabPageErrors );
            this.tabControl1.Controls.Add( this.tabPageSQLScript );
            this.tabControl1.Controls.Add( this.tabPageMappingInfo );
            this.tabControl1.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "tabControl1.Dock" ) ) );
            this.tabControl1.Enabled = ( (bool)( resources.GetObject( "tabControl1.Enabled" ) ) );
            this.tabControl1.Font = ( (System.Drawing.Font)( resources.GetObject( "tabControl1.Font" ) ) );
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "tabControl1.ImeMode" ) ) );
            this.tabControl1.ItemSize = ( (System.Drawing.Size)( resources.GetObject( "tabControl1.ItemSize" ) ) );
            this.tabControl1.Location = ( (System.Drawing.Point)( resources.GetObject( "tabControl1.Location" ) ) );
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = ( (System.Drawing.Point)( resources.GetObject( "tabControl1.Padding" ) ) );
            this.tabControl1.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "tabControl1.RightToLeft" ) ) );
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.ShowToolTips = ( (bool)( resources.GetObject( "tabControl1.ShowToolTips" ) ) );
            this.tabControl1.Size = ( (System.Drawing.Size)( resources.GetObject( "tabControl1.Size" ) ) );
            this.tabControl1.TabIndex = ( (int)( resources.GetObject( "tabControl1.TabIndex" ) ) );
            this.tabControl1.Text = resources.GetString( "tabControl1.Text" );
            this.tabControl1.Visible = ( (bool)( resources.GetObject( "tabControl1.Visible" ) ) );
            // 
            // tabPageActions
            // 
            this.tabPageActions.AccessibleDescription = resources.GetString( "tabPageActions.AccessibleDescription" );
            this.tabPageActions.AccessibleName = resources.GetString( "tabPageActions.AccessibleName" );
            this.tabPageActions.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "tabPageActions.Anchor" ) ) );
            this.tabPageActions.AutoScroll = ( (bool)( resources.GetObject( "tabPageActions.AutoScroll" ) ) );
            this.tabPageActions.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "tabPageActions.AutoScrollMargin" ) ) );
            this.tabPageActions.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "tabPageActions.AutoScrollMinSize" ) ) );
            this.tabPageActions.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "tabPageActions.BackgroundImage" ) ) );
            this.tabPageActions.Controls.Add( this.mmoActions );
            this.tabPageActions.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "tabPageActions.Dock" ) ) );
            this.tabPageActions.Enabled = ( (bool)( resources.GetObject( "tabPageActions.Enabled" ) ) );
            this.tabPageActions.Font = ( (System.Drawing.Font)( resources.GetObject( "tabPageActions.Font" ) ) );
            this.tabPageActions.ImageIndex = ( (int)( resources.GetObject( "tabPageActions.ImageIndex" ) ) );
            this.tabPageActions.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "tabPageActions.ImeMode" ) ) );
            this.tabPageActions.Location = ( (System.Drawing.Point)( resources.GetObject( "tabPageActions.Location" ) ) );
            this.tabPageActions.Name = "tabPageActions";
            this.tabPageActions.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "tabPageActions.RightToLeft" ) ) );
            this.tabPageActions.Size = ( (System.Drawing.Size)( resources.GetObject( "tabPageActions.Size" ) ) );
            this.tabPageActions.TabIndex = ( (int)( resources.GetObject( "tabPageActions.TabIndex" ) ) );
            this.tabPageActions.Text = resources.GetString( "tabPageActions.Text" );
            this.tabPageActions.ToolTipText = resources.GetString( "tabPageActions.ToolTipText" );
            this.tabPageActions.Visible = ( (bool)( resources.GetObject( "tabPageActions.Visible" ) ) );
            // 
            // mmoActions
            // 
            this.mmoActions.AccessibleDescription = resources.GetString( "mmoActions.AccessibleDescription" );
            this.mmoActions.AccessibleName = resources.GetString( "mmoActions.AccessibleName" );
            this.mmoActions.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "mmoActions.Anchor" ) ) );
            this.mmoActions.AutoSize = ( (bool)( resources.GetObject( "mmoActions.AutoSize" ) ) );
            this.mmoActions.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "mmoActions.BackgroundImage" ) ) );
            this.mmoActions.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "mmoActions.Dock" ) ) );
            this.mmoActions.Enabled = ( (bool)( resources.GetObject( "mmoActions.Enabled" ) ) );
            this.mmoActions.Font = ( (System.Drawing.Font)( resources.GetObject( "mmoActions.Font" ) ) );
            this.mmoActions.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "mmoActions.ImeMode" ) ) );
            this.mmoActions.Location = ( (System.Drawing.Point)( resources.GetObject( "mmoActions.Location" ) ) );
            this.mmoActions.MaxLength = ( (int)( resources.GetObject( "mmoActions.MaxLength" ) ) );
            this.mmoActions.Multiline = ( (bool)( resources.GetObject( "mmoActions.Multiline" ) ) );
            this.mmoActions.Name = "mmoActions";
            this.mmoActions.PasswordChar = ( (char)( resources.GetObject( "mmoActions.PasswordChar" ) ) );
            this.mmoActions.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "mmoActions.RightToLeft" ) ) );
            this.mmoActions.ScrollBars = ( (System.Windows.Forms.ScrollBars)( resources.GetObject( "mmoActions.ScrollBars" ) ) );
            this.mmoActions.Size = ( (System.Drawing.Size)( resources.GetObject( "mmoActions.Size" ) ) );
            this.mmoActions.TabIndex = ( (int)( resources.GetObject( "mmoActions.TabIndex" ) ) );
            this.mmoActions.Text = resources.GetString( "mmoActions.Text" );
            this.mmoActions.TextAlign = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "mmoActions.TextAlign" ) ) );
            this.mmoActions.Visible = ( (bool)( resources.GetObject( "mmoActions.Visible" ) ) );
            this.mmoActions.WordWrap = ( (bool)( resources.GetObject( "mmoActions.WordWrap" ) ) );
            // 
            // tabPageWarnings
            // 
            this.tabPageWarnings.AccessibleDescription = resources.GetString( "tabPageWarnings.AccessibleDescription" );
            this.tabPageWarnings.AccessibleName = resources.GetString( "tabPageWarnings.AccessibleName" );
            this.tabPageWarnings.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "tabPageWarnings.Anchor" ) ) );
            this.tabPageWarnings.AutoScroll = ( (bool)( resources.GetObject( "tabPageWarnings.AutoScroll" ) ) );
            this.tabPageWarnings.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "tabPageWarnings.AutoScrollMargin" ) ) );
            this.tabPageWarnings.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "tabPageWarnings.AutoScrollMinSize" ) ) );
            this.tabPageWarnings.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "tabPageWarnings.BackgroundImage" ) ) );
            this.tabPageWarnings.Controls.Add( this.mmoWarnings );
            this.tabPageWarnings.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "tabPageWarnings.Dock" ) ) );
            this.tabPageWarnings.Enabled = ( (bool)( resources.GetObject( "tabPageWarnings.Enabled" ) ) );
            this.tabPageWarnings.Font = ( (System.Drawing.Font)( resources.GetObject( "tabPageWarnings.Font" ) ) );
            this.tabPageWarnings.ImageIndex = ( (int)( resources.GetObject( "tabPageWarnings.ImageIndex" ) ) );
            this.tabPageWarnings.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "tabPageWarnings.ImeMode" ) ) );
            this.tabPageWarnings.Location = ( (System.Drawing.Point)( resources.GetObject( "tabPageWarnings.Location" ) ) );
            this.tabPageWarnings.Name = "tabPageWarnings";
            this.tabPageWarnings.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "tabPageWarnings.RightToLeft" ) ) );
            this.tabPageWarnings.Size = ( (System.Drawing.Size)( resources.GetObject( "tabPageWarnings.Size" ) ) );
            this.tabPageWarnings.TabIndex = ( (int)( resources.GetObject( "tabPageWarnings.TabIndex" ) ) );
            this.tabPageWarnings.Text = resources.GetString( "tabPageWarnings.Text" );
            this.tabPageWarnings.ToolTipText = resources.GetString( "tabPageWarnings.ToolTipText" );
            this.tabPageWarnings.Visible = ( (bool)( resources.GetObject( "tabPageWarnings.Visible" ) ) );
            // 
            // mmoWarnings
            // 
            this.mmoWarnings.AccessibleDescription = resources.GetString( "mmoWarnings.AccessibleDescription" );
            this.mmoWarnings.AccessibleName = resources.GetString( "mmoWarnings.AccessibleName" );
            this.mmoWarnings.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "mmoWarnings.Anchor" ) ) );
            this.mmoWarnings.AutoSize = ( (bool)( resources.GetObject( "mmoWarnings.AutoSize" ) ) );
            this.mmoWarnings.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "mmoWarnings.BackgroundImage" ) ) );
            this.mmoWarnings.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "mmoWarnings.Dock" ) ) );
            this.mmoWarnings.Enabled = ( (bool)( resources.GetObject( "mmoWarnings.Enabled" ) ) );
            this.mmoWarnings.Font = ( (System.Drawing.Font)( resources.GetObject( "mmoWarnings.Font" ) ) );
            this.mmoWarnings.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "mmoWarnings.ImeMode" ) ) );
            this.mmoWarnings.Location = ( (System.Drawing.Point)( resources.GetObject( "mmoWarnings.Location" ) ) );
            this.mmoWarnings.MaxLength = ( (int)( resources.GetObject( "mmoWarnings.MaxLength" ) ) );
            this.mmoWarnings.Multiline = ( (bool)( resources.GetObject( "mmoWarnings.Multiline" ) ) );
            this.mmoWarnings.Name = "mmoWarnings";
            this.mmoWarnings.PasswordChar = ( (char)( resources.GetObject( "mmoWarnings.PasswordChar" ) ) );
            this.mmoWarnings.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "mmoWarnings.RightToLeft" ) ) );
            this.mmoWarnings.ScrollBars = ( (System.Windows.Forms.ScrollBars)( resources.GetObject( "mmoWarnings.ScrollBars" ) ) );
            this.mmoWarnings.Size = ( (System.Drawing.Size)( resources.GetObject( "mmoWarnings.Size" ) ) );
            this.mmoWarnings.TabIndex = ( (int)( resources.GetObject( "mmoWarnings.TabIndex" ) ) );
            this.mmoWarnings.Text = resources.GetString( "mmoWarnings.Text" );
            this.mmoWarnings.TextAlign = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "mmoWarnings.TextAlign" ) ) );
            this.mmoWarnings.Visible = ( (bool)( resources.GetObject( "mmoWarnings.Visible" ) ) );
            this.mmoWarnings.WordWrap = ( (bool)( resources.GetObject( "mmoWarnings.WordWrap" ) ) );
            // 
            // tabPageErrors
            // 
            this.tabPageErrors.AccessibleDescription = resources.GetString( "tabPageErrors.AccessibleDescription" );
            this.tabPageErrors.AccessibleName = resources.GetString( "tabPageErrors.AccessibleName" );
            this.tabPageErrors.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "tabPageErrors.Anchor" ) ) );
            this.tabPageErrors.AutoScroll = ( (bool)( resources.GetObject( "tabPageErrors.AutoScroll" ) ) );
            this.tabPageErrors.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "tabPageErrors.AutoScrollMargin" ) ) );
            this.tabPageErrors.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "tabPageErrors.AutoScrollMinSize" ) ) );
            this.tabPageErrors.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "tabPageErrors.BackgroundImage" ) ) );
            this.tabPageErrors.Controls.Add( this.mmoErrors );
            this.tabPageErrors.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "tabPageErrors.Dock" ) ) );
            this.tabPageErrors.Enabled = ( (bool)( resources.GetObject( "tabPageErrors.Enabled" ) ) );
            this.tabPageErrors.Font = ( (System.Drawing.Font)( resources.GetObject( "tabPageErrors.Font" ) ) );
            this.tabPageErrors.ImageIndex = ( (int)( resources.GetObject( "tabPageErrors.ImageIndex" ) ) );
            this.tabPageErrors.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "tabPageErrors.ImeMode" ) ) );
            this.tabPageErrors.Location = ( (System.Drawing.Point)( resources.GetObject( "tabPageErrors.Location" ) ) );
            this.tabPageErrors.Name = "tabPageErrors";
            this.tabPageErrors.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "tabPageErrors.RightToLeft" ) ) );
            this.tabPageErrors.Size = ( (System.Drawing.Size)( resources.GetObject( "tabPageErrors.Size" ) ) );
            this.tabPageErrors.TabIndex = ( (int)( resources.GetObject( "tabPageErrors.TabIndex" ) ) );
            this.tabPageErrors.Text = resources.GetString( "tabPageErrors.Text" );
            this.tabPageErrors.ToolTipText = resources.GetString( "tabPageErrors.ToolTipText" );
            this.tabPageErrors.Visible = ( (bool)( resources.GetObject( "tabPageErrors.Visible" ) ) );
            // 
            // mmoErrors
            // 
            this.mmoErrors.AccessibleDescription = resources.GetString( "mmoErrors.AccessibleDescription" );
            this.mmoErrors.AccessibleName = resources.GetString( "mmoErrors.AccessibleName" );
            this.mmoErrors.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "mmoErrors.Anchor" ) ) );
            this.mmoErrors.AutoSize = ( (bool)( resources.GetObject( "mmoErrors.AutoSize" ) ) );
            this.mmoErrors.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "mmoErrors.BackgroundImage" ) ) );
            this.mmoErrors.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "mmoErrors.Dock" ) ) );
            this.mmoErrors.Enabled = ( (bool)( resources.GetObject( "mmoErrors.Enabled" ) ) );
            this.mmoErrors.Font = ( (System.Drawing.Font)( resources.GetObject( "mmoErrors.Font" ) ) );
            this.mmoErrors.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "mmoErrors.ImeMode" ) ) );
            this.mmoErrors.Location = ( (System.Drawing.Point)( resources.GetObject( "mmoErrors.Location" ) ) );
            this.mmoErrors.MaxLength = ( (int)( resources.GetObject( "mmoErrors.MaxLength" ) ) );
            this.mmoErrors.Multiline = ( (bool)( resources.GetObject( "mmoErrors.Multiline" ) ) );
            this.mmoErrors.Name = "mmoErrors";
            this.mmoErrors.PasswordChar = ( (char)( resources.GetObject( "mmoErrors.PasswordChar" ) ) );
            this.mmoErrors.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "mmoErrors.RightToLeft" ) ) );
            this.mmoErrors.ScrollBars = ( (System.Windows.Forms.ScrollBars)( resources.GetObject( "mmoErrors.ScrollBars" ) ) );
            this.mmoErrors.Size = ( (System.Drawing.Size)( resources.GetObject( "mmoErrors.Size" ) ) );
            this.mmoErrors.TabIndex = ( (int)( resources.GetObject( "mmoErrors.TabIndex" ) ) );
            this.mmoErrors.Text = resources.GetString( "mmoErrors.Text" );
            this.mmoErrors.TextAlign = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "mmoErrors.TextAlign" ) ) );
            this.mmoErrors.Visible = ( (bool)( resources.GetObject( "mmoErrors.Visible" ) ) );
            this.mmoErrors.WordWrap = ( (bool)( resources.GetObject( "mmoErrors.WordWrap" ) ) );
            // 
            // tabPageSQLScript
            // 
            this.tabPageSQLScript.AccessibleDescription = resources.GetString( "tabPageSQLScript.AccessibleDescription" );
            this.tabPageSQLScript.AccessibleName = resources.GetString( "tabPageSQLScript.AccessibleName" );
            this.tabPageSQLScript.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "tabPageSQLScript.Anchor" ) ) );
            this.tabPageSQLScript.AutoScroll = ( (bool)( resources.GetObject( "tabPageSQLScript.AutoScroll" ) ) );
            this.tabPageSQLScript.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "tabPageSQLScript.AutoScrollMargin" ) ) );
            this.tabPageSQLScript.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "tabPageSQLScript.AutoScrollMinSize" ) ) );
            this.tabPageSQLScript.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "tabPageSQLScript.BackgroundImage" ) ) );
            this.tabPageSQLScript.Controls.Add( this.mmoSQLScript );
            this.tabPageSQLScript.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "tabPageSQLScript.Dock" ) ) );
            this.tabPageSQLScript.Enabled = ( (bool)( resources.GetObject( "tabPageSQLScript.Enabled" ) ) );
            this.tabPageSQLScript.Font = ( (System.Drawing.Font)( resources.GetObject( "tabPageSQLScript.Font" ) ) );
            this.tabPageSQLScript.ImageIndex = ( (int)( resources.GetObject( "tabPageSQLScript.ImageIndex" ) ) );
            this.tabPageSQLScript.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "tabPageSQLScript.ImeMode" ) ) );
            this.tabPageSQLScript.Location = ( (System.Drawing.Point)( resources.GetObject( "tabPageSQLScript.Location" ) ) );
            this.tabPageSQLScript.Name = "tabPageSQLScript";
            this.tabPageSQLScript.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "tabPageSQLScript.RightToLeft" ) ) );
            this.tabPageSQLScript.Size = ( (System.Drawing.Size)( resources.GetObject( "tabPageSQLScript.Size" ) ) );
            this.tabPageSQLScript.TabIndex = ( (int)( resources.GetObject( "tabPageSQLScript.TabIndex" ) ) );
            this.tabPageSQLScript.Text = resources.GetString( "tabPageSQLScript.Text" );
            this.tabPageSQLScript.ToolTipText = resources.GetString( "tabPageSQLScript.ToolTipText" );
            this.tabPageSQLScript.Visible = ( (bool)( resources.GetObject( "tabPageSQLScript.Visible" ) ) );
            // 
            // mmoSQLScript
            // 
            this.mmoSQLScript.AccessibleDescription = resources.GetString( "mmoSQLScript.AccessibleDescription" );
            this.mmoSQLScript.AccessibleName = resources.GetString( "mmoSQLScript.AccessibleName" );
            this.mmoSQLScript.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "mmoSQLScript.Anchor" ) ) );
            this.mmoSQLScript.AutoSize = ( (bool)( resources.GetObject( "mmoSQLScript.AutoSize" ) ) );
            this.mmoSQLScript.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "mmoSQLScript.BackgroundImage" ) ) );
            this.mmoSQLScript.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "mmoSQLScript.Dock" ) ) );
            this.mmoSQLScript.Enabled = ( (bool)( resources.GetObject( "mmoSQLScript.Enabled" ) ) );
            this.mmoSQLScript.Font = ( (System.Drawing.Font)( resources.GetObject( "mmoSQLScript.Font" ) ) );
            this.mmoSQLScript.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "mmoSQLScript.ImeMode" ) ) );
            this.mmoSQLScript.Location = ( (System.Drawing.Point)( resources.GetObject( "mmoSQLScript.Location" ) ) );
            this.mmoSQLScript.MaxLength = ( (int)( resources.GetObject( "mmoSQLScript.MaxLength" ) ) );
            this.mmoSQLScript.Multiline = ( (bool)( resources.GetObject( "mmoSQLScript.Multiline" ) ) );
            this.mmoSQLScript.Name = "mmoSQLScript";
            this.mmoSQLScript.PasswordChar = ( (char)( resources.GetObject( "mmoSQLScript.PasswordChar" ) ) );
            this.mmoSQLScript.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "mmoSQLScript.RightToLeft" ) ) );
            this.mmoSQLScript.ScrollBars = ( (System.Windows.Forms.ScrollBars)( resources.GetObject( "mmoSQLScript.ScrollBars" ) ) );
            this.mmoSQLScript.Size = ( (System.Drawing.Size)( resources.GetObject( "mmoSQLScript.Size" ) ) );
            this.mmoSQLScript.TabIndex = ( (int)( resources.GetObject( "mmoSQLScript.TabIndex" ) ) );
            this.mmoSQLScript.Text = resources.GetString( "mmoSQLScript.Text" );
            this.mmoSQLScript.TextAlign = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "mmoSQLScript.TextAlign" ) ) );
            this.mmoSQLScript.Visible = ( (bool)( resources.GetObject( "mmoSQLScript.Visible" ) ) );
            this.mmoSQLScript.WordWrap = ( (bool)( resources.GetObject( "mmoSQLScript.WordWrap" ) ) );
            // 
            // tabPageMappingInfo
            // 
            this.tabPageMappingInfo.AccessibleDescription = resources.GetString( "tabPageMappingInfo.AccessibleDescription" );
            this.tabPageMappingInfo.AccessibleName = resources.GetString( "tabPageMappingInfo.AccessibleName" );
            this.tabPageMappingInfo.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "tabPageMappingInfo.Anchor" ) ) );
            this.tabPageMappingInfo.AutoScroll = ( (bool)( resources.GetObject( "tabPageMappingInfo.AutoScroll" ) ) );
            this.tabPageMappingInfo.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "tabPageMappingInfo.AutoScrollMargin" ) ) );
            this.tabPageMappingInfo.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "tabPageMappingInfo.AutoScrollMinSize" ) ) );
            this.tabPageMappingInfo.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "tabPageMappingInfo.BackgroundImage" ) ) );
            this.tabPageMappingInfo.Controls.Add( this.mmoMappingInfoScript );
            this.tabPageMappingInfo.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "tabPageMappingInfo.Dock" ) ) );
            this.tabPageMappingInfo.Enabled = ( (bool)( resources.GetObject( "tabPageMappingInfo.Enabled" ) ) );
            this.tabPageMappingInfo.Font = ( (System.Drawing.Font)( resources.GetObject( "tabPageMappingInfo.Font" ) ) );
            this.tabPageMappingInfo.ImageIndex = ( (int)( resources.GetObject( "tabPageMappingInfo.ImageIndex" ) ) );
            this.tabPageMappingInfo.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "tabPageMappingInfo.ImeMode" ) ) );
            this.tabPageMappingInfo.Location = ( (System.Drawing.Point)( resources.GetObject( "tabPageMappingInfo.Location" ) ) );
            this.tabPageMappingInfo.Name = "tabPageMappingInfo";
            this.tabPageMappingInfo.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "tabPageMappingInfo.RightToLeft" ) ) );
            this.tabPageMappingInfo.Size = ( (System.Drawing.Size)( resources.GetObject( "tabPageMappingInfo.Size" ) ) );
            this.tabPageMappingInfo.TabIndex = ( (int)( resources.GetObject( "tabPageMappingInfo.TabIndex" ) ) );
            this.tabPageMappingInfo.Text = resources.GetString( "tabPageMappingInfo.Text" );
            this.tabPageMappingInfo.ToolTipText = resources.GetString( "tabPageMappingInfo.ToolTipText" );
            this.tabPageMappingInfo.Visible = ( (bool)( resources.GetObject( "tabPageMappingInfo.Visible" ) ) );
            // 
            // mmoMappingInfoScript
            // 
            this.mmoMappingInfoScript.AccessibleDescription = resources.GetString( "mmoMappingInfoScript.AccessibleDescription" );
            this.mmoMappingInfoScript.AccessibleName = resources.GetString( "mmoMappingInfoScript.AccessibleName" );
            this.mmoMappingInfoScript.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "mmoMappingInfoScript.Anchor" ) ) );
            this.mmoMappingInfoScript.AutoSize = ( (bool)( resources.GetObject( "mmoMappingInfoScript.AutoSize" ) ) );
            this.mmoMappingInfoScript.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "mmoMappingInfoScript.BackgroundImage" ) ) );
            this.mmoMappingInfoScript.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "mmoMappingInfoScript.Dock" ) ) );
            this.mmoMappingInfoScript.Enabled = ( (bool)( resources.GetObject( "mmoMappingInfoScript.Enabled" ) ) );
            this.mmoMappingInfoScript.Font = ( (System.Drawing.Font)( resources.GetObject( "mmoMappingInfoScript.Font" ) ) );
            this.mmoMappingInfoScript.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "mmoMappingInfoScript.ImeMode" ) ) );
            this.mmoMappingInfoScript.Location = ( (System.Drawing.Point)( resources.GetObject( "mmoMappingInfoScript.Location" ) ) );
            this.mmoMappingInfoScript.MaxLength = ( (int)( resources.GetObject( "mmoMappingInfoScript.MaxLength" ) ) );
            this.mmoMappingInfoScript.Multiline = ( (bool)( resources.GetObject( "mmoMappingInfoScript.Multiline" ) ) );
            this.mmoMappingInfoScript.Name = "mmoMappingInfoScript";
            this.mmoMappingInfoScript.PasswordChar = ( (char)( resources.GetObject( "mmoMappingInfoScript.PasswordChar" ) ) );
            this.mmoMappingInfoScript.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "mmoMappingInfoScript.RightToLeft" ) ) );
            this.mmoMappingInfoScript.ScrollBars = ( (System.Windows.Forms.ScrollBars)( resources.GetObject( "mmoMappingInfoScript.ScrollBars" ) ) );
            this.mmoMappingInfoScript.Size = ( (System.Drawing.Size)( resources.GetObject( "mmoMappingInfoScript.Size" ) ) );
            this.mmoMappingInfoScript.TabIndex = ( (int)( resources.GetObject( "mmoMappingInfoScript.TabIndex" ) ) );
            this.mmoMappingInfoScript.Text = resources.GetString( "mmoMappingInfoScript.Text" );
            this.mmoMappingInfoScript.TextAlign = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "mmoMappingInfoScript.TextAlign" ) ) );
            this.mmoMappingInfoScript.Visible = ( (bool)( resources.GetObject( "mmoMappingInfoScript.Visible" ) ) );
            this.mmoMappingInfoScript.WordWrap = ( (bool)( resources.GetObject( "mmoMappingInfoScript.WordWrap" ) ) );
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = ( (System.Drawing.Size)( resources.GetObject( "imageList1.ImageSize" ) ) );
            this.imageList1.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imageList1.ImageStream" ) ) );
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // progressBar1
            // 
            this.progressBar1.AccessibleDescription = resources.GetString( "progressBar1.AccessibleDescription" );
            this.progressBar1.AccessibleName = resources.GetString( "progressBar1.AccessibleName" );
            this.progressBar1.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "progressBar1.Anchor" ) ) );
            this.progressBar1.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "progressBar1.BackgroundImage" ) ) );
            this.progressBar1.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "progressBar1.Dock" ) ) );
            this.progressBar1.Enabled = ( (bool)( resources.GetObject( "progressBar1.Enabled" ) ) );
            this.progressBar1.Font = ( (System.Drawing.Font)( resources.GetObject( "progressBar1.Font" ) ) );
            this.progressBar1.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "progressBar1.ImeMode" ) ) );
            this.progressBar1.Location = ( (System.Drawing.Point)( resources.GetObject( "progressBar1.Location" ) ) );
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "progressBar1.RightToLeft" ) ) );
            this.progressBar1.Size = ( (System.Drawing.Size)( resources.GetObject( "progressBar1.Size" ) ) );
            this.progressBar1.TabIndex = ( (int)( resources.GetObject( "progressBar1.TabIndex" ) ) );
            this.progressBar1.Text = resources.GetString( "progressBar1.Text" );
            this.progressBar1.Visible = ( (bool)( resources.GetObject( "progressBar1.Visible" ) ) );
            // 
            // buttonExecute
            // 
            this.buttonExecute.AccessibleDescription = resources.GetString( "buttonExecute.AccessibleDescription" );
            this.buttonExecute.AccessibleName = resources.GetString( "buttonExecute.AccessibleName" );
            this.buttonExecute.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "buttonExecute.Anchor" ) ) );
            this.buttonExecute.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "buttonExecute.BackgroundImage" ) ) );
            this.buttonExecute.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonExecute.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "buttonExecute.Dock" ) ) );
            this.buttonExecute.Enabled = ( (bool)( resources.GetObject( "buttonExecute.Enabled" ) ) );
            this.buttonExecute.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "buttonExecute.FlatStyle" ) ) );
            this.buttonExecute.Font = ( (System.Drawing.Font)( resources.GetObject( "buttonExecute.Font" ) ) );
            this.buttonExecute.Image = ( (System.Drawing.Image)( resources.GetObject( "buttonExecute.Image" ) ) );
            this.buttonExecute.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "buttonExecute.ImageAlign" ) ) );
            this.buttonExecute.ImageIndex = ( (int)( resources.GetObject( "buttonExecute.ImageIndex" ) ) );
            this.buttonExecute.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "buttonExecute.ImeMode" ) ) );
            this.buttonExecute.Location = ( (System.Drawing.Point)( resources.GetObject( "buttonExecute.Location" ) ) );
            this.buttonExecute.Name = "buttonExecute";
            this.buttonExecute.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "buttonExecute.RightToLeft" ) ) );
            this.buttonExecute.Size = ( (System.Drawing.Size)( resources.GetObject( "buttonExecute.Size" ) ) );
            this.buttonExecute.TabIndex = ( (int)( resources.GetObject( "buttonExecute.TabIndex" ) ) );
            this.buttonExecute.Text = resources.GetString( "buttonExecute.Text" );
            this.buttonExecute.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "buttonExecute.TextAlign" ) ) );
            this.buttonExecute.Visible = ( (bool)( resources.GetObject( "buttonExecute.Visible" ) ) );
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleDescription = resources.GetString( "buttonCancel.AccessibleDescription" );
            this.buttonCancel.AccessibleName = resources.GetString( "buttonCancel.AccessibleName" );
            this.buttonCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "buttonCancel.Anchor" ) ) );
            this.buttonCancel.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "buttonCancel.BackgroundImage" ) ) );
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "buttonCancel.Dock" ) ) );
            this.buttonCancel.Enabled = ( (bool)( resources.GetObject( "buttonCancel.Enabled" ) ) );
            this.buttonCancel.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "buttonCancel.FlatStyle" ) ) );
            this.buttonCancel.Font = ( (System.Drawing.Font)( resources.GetObject( "buttonCancel.Font" ) ) );
            this.buttonCancel.Image = ( (System.Drawing.Image)( resources.GetObject( "buttonCancel.Image" ) ) );
            this.buttonCancel.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "buttonCancel.ImageAlign" ) ) );
            this.buttonCancel.ImageIndex = ( (int)( resources.GetObject( "buttonCancel.ImageIndex" ) ) );
            this.buttonCancel.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "buttonCancel.ImeMode" ) ) );
            this.buttonCancel.Location = ( (System.Drawing.Point)( resources.GetObject( "buttonCancel.Location" ) ) );
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "buttonCancel.RightToLeft" ) ) );
            this.buttonCancel.Size = ( (System.Drawing.Size)( resources.GetObject( "buttonCancel.Size" ) ) );
            this.buttonCancel.TabIndex = ( (int)( resources.GetObject( "buttonCancel.TabIndex" ) ) );
            this.buttonCancel.Text = resources.GetString( "buttonCancel.Text" );
            this.buttonCancel.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "buttonCancel.TextAlign" ) ) );
            this.buttonCancel.Visible = ( (bool)( resources.GetObject( "buttonCancel.Visible" ) ) );
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // btnSaveScript
            // 
            this.btnSaveScript.AccessibleDescription = resources.GetString( "btnSaveScript.AccessibleDescription" );
            this.btnSaveScript.AccessibleName = resources.GetString( "btnSaveScript.AccessibleName" );
            this.btnSaveScript.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "btnSaveScript.Anchor" ) ) );
            this.btnSaveScript.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "btnSaveScript.BackgroundImage" ) ) );
            this.btnSaveScript.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "btnSaveScript.Dock" ) ) );
            this.btnSaveScript.Enabled = ( (bool)( resources.GetObject( "btnSaveScript.Enabled" ) ) );
            this.btnSaveScript.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "btnSaveScript.FlatStyle" ) ) );
            this.btnSaveScript.Font = ( (System.Drawing.Font)( resources.GetObject( "btnSaveScript.Font" ) ) );
            this.btnSaveScript.Image = ( (System.Drawing.Image)( resources.GetObject( "btnSaveScript.Image" ) ) );
            this.btnSaveScript.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "btnSaveScript.ImageAlign" ) ) );
            this.btnSaveScript.ImageIndex = ( (int)( resources.GetObject( "btnSaveScript.ImageIndex" ) ) );
            this.btnSaveScript.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "btnSaveScript.ImeMode" ) ) );
            this.btnSaveScript.Location = ( (System.Drawing.Point)( resources.GetObject( "btnSaveScript.Location" ) ) );
            this.btnSaveScript.Name = "btnSaveScript";
            this.btnSaveScript.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "btnSaveScript.RightToLeft" ) ) );
            this.btnSaveScript.Size = ( (System.Drawing.Size)( resources.GetObject( "btnSaveScript.Size" ) ) );
            this.btnSaveScript.TabIndex = ( (int)( resources.GetObject( "btnSaveScript.TabIndex" ) ) );
            this.btnSaveScript.Text = resources.GetString( "btnSaveScript.Text" );
            this.btnSaveScript.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "btnSaveScript.TextAlign" ) ) );
            this.btnSaveScript.Visible = ( (bool)( resources.GetObject( "btnSaveScript.Visible" ) ) );
            this.btnSaveScript.Click += new System.EventHandler(this.btnSaveScript_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = resources.GetString( "saveFileDialog1.Filter" );
            this.saveFileDialog1.Title = resources.GetString( "saveFileDialog1.Title" );
            // 
            // DBEvolutionForm
            // 
            this.AcceptButton = this.buttonExecute;
            this.AccessibleDescription = resources.GetString( "$this.AccessibleDescription" );
            this.AccessibleName = resources.GetString( "$this.AccessibleName" );
            this.AutoScaleBaseSize = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScaleBaseSize" ) ) );
            this.AutoScroll = ( (bool)( resources.GetObject( "$this.AutoScroll" ) ) );
            this.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScrollMargin" ) ) );
            this.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScrollMinSize" ) ) );
            this.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "$this.BackgroundImage" ) ) );
            this.CancelButton = this.buttonCancel;
            this.ClientSize = ( (System.Drawing.Size)( resources.GetObject( "$this.ClientSize" ) ) );
            this.Controls.Add( this.btnSaveScript );
            this.Controls.Add( this.buttonCancel );
            this.Controls.Add( this.buttonExecute );
            this.Controls.Add( this.progressBar1 );
            this.Controls.Add( this.tabControl1 );
            this.Enabled = ( (bool)( resources.GetObject( "$this.Enabled" ) ) );
            this.Font = ( (System.Drawing.Font)( resources.GetObject( "$this.Font" ) ) );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "$this.ImeMode" ) ) );
            this.KeyPreview = true;
            this.Location = ( (System.Drawing.Point)( resources.GetObject( "$this.Location" ) ) );
            this.MaximizeBox = false;
            this.MaximumSize = ( (System.Drawing.Size)( resources.GetObject( "$this.MaximumSize" ) ) );
            this.MinimizeBox = false;
            this.MinimumSize = ( (System.Drawing.Size)( resources.GetObject( "$this.MinimumSize" ) ) );
            this.Name = "DBEvolutionForm";
            this.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "$this.RightToLeft" ) ) );
            this.ShowInTaskbar = false;
            this.StartPosition = ( (System.Windows.Forms.FormStartPosition)( resources.GetObject( "$this.StartPosition" ) ) );
            this.Text = resources.GetString( "$this.Text" );
            this.Closed += new EventHandler(OnClosed);
            this.tabControl1.ResumeLayout( false );
            this.tabPageActions.ResumeLayout( false );
            this.tabPageWarnings.ResumeLayout( false );
            this.tabPageErrors.ResumeLayout( false );
            this.tabPageSQLScript.ResumeLayout( false );
            this.tabPageMappingInfo.ResumeLayout( false );
            this.ResumeLayout( false );

        }
        #endregion

        /// <summary>
        /// Paired with the registration in the constructor.
        /// </summary>
        private void OnClosed(object sender, EventArgs e)
        {
            LogEngine.Handler().UnregisterLogReceiver(this);
        }

        /// <summary>
        /// Since this button is also the form's CancelButton with DialogResult.Cancel, a modal
        /// dialog ends with Cancel.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Writes the script box line by line to the chosen file, replacing any existing file. A
        /// cancelled dialog writes nothing.
        /// </summary>
        private void btnSaveScript_Click(object sender, System.EventArgs e)
        {
            if ((this.saveFileDialog1.ShowDialog() == DialogResult.OK))
            {
                using (StreamWriter writer = new StreamWriter(this.saveFileDialog1.FileName))
                {
                    string[] lines = new string[mmoSQLScript.Lines.Length];
                    lines = mmoSQLScript.Lines;
                    for (int i = 0; i < lines.Length; i++)
                    {
                        writer.WriteLine(lines[i]);
                    }
                }
            }
        }
    }
}

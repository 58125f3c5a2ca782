/*
 * Provides a Tools Options page, hosted as a COM-registered user control, for choosing, editing,
 * saving and deleting the commenting schemes that AppSettings stores. OnAfterCreated fills the
 * scheme dropdown and copies the selected scheme into the fields. Any later edit to a field
 * switches the dropdown to a blank-named placeholder entry, which marks the settings as an unnamed
 * custom scheme. OnOK then saves either the chosen named scheme or a scheme rebuilt from the
 * fields as the current scheme. The loadingSchemeFromList flag stops the page's own field loads
 * from triggering that switch to the placeholder.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using EnvDTE;
using CaliberRMAddin.Util;

namespace CaliberRMAddin.Control
{
	/// <summary>
	/// The ProgId and Guid identify this control to COM. RegisterClass and UnregisterClass run when
	/// the assembly is registered or unregistered for COM.
	/// </summary>
	[ProgId("CaliberRMAddin.CommentFormatProperties"), Guid("509D05D1-B4B5-4fd3-A313-3AADF86964E0")]
	public class CommentFormatProperties : UserControl, IDTToolsOptionsPage
	{
		#region Form controls
		private System.Windows.Forms.GroupBox grpConnectionOptions;
		private System.Windows.Forms.Label lblOptions;
		private System.Windows.Forms.Label lblSelectedScheme;
		private System.Windows.Forms.ComboBox cboCommentScheme;
		private System.Windows.Forms.Button cmdSaveAs;
		private System.Windows.Forms.Button cmdDelete;
		#endregion

		#region Form variables
		/// <summary>
		/// True only while LoadSchemeInfoIntoFormControls is writing the fields.
		/// txtSchemeField_TextChanged checks it, so loading a scheme does not flip the dropdown to
		/// the blank placeholder.
		/// </summary>
		private bool loadingSchemeFromList = false;
		private TabControl tabCommentingSchemeTabs;
		private TabPage tbpgCommentFormat;
		private TabPage tbpgRegionFormat;
		private Label lblMaxLineLength;
		private TextBox txtMaximumLineLength;
		private Label lblLineSep;
		private TextBox txtLineSepChars;
		private TextBox txtEndBlockComment;
		private TextBox txtBeginBlockComment;
		private TextBox txtCommentLinePrefix;
		private RadioButton rdoCommentMultipleLine;
		private RadioButton rdoCommentSingleLine;
		private Label lblEndBlockComment;
		private Label lblBeginBlockComment;
		private Label lblLineCommentCharacter;
		private CheckBox chkUseRegion;
		private TextBox txtBeginRegion;
		private TextBox txtEndRegion;
		private Label lblBeginRegionText;
		private GroupBox grpFormatInfo;
		private Label lblFormatInfo;
		private ListView lstEscapeSequences;
		private Label lblReplaceSequences;
		private ColumnHeader hdrReplace;
		private ColumnHeader hdrWith;
		private Label lblEndRegionText;
		private Button cmdAddReplacementSequence;
		private Button cmdRemoveReplacementSequence;
		/// <summary>
		/// The indexer returns a localized string for a key. The constructor uses it to replace the
		/// key-named placeholder texts set by InitializeComponent.
		/// </summary>
		private IntegrationResources res = new IntegrationResources();
		#endregion

		#region Constructor
		/// <summary>
		/// InitializeComponent must run first because it creates the controls whose Text the
		/// following lines overwrite. Each lookup key matches the placeholder text the designer
		/// gave that control.
		/// </summary>
		public CommentFormatProperties()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Update strings based on localization relevant info
			this.lblOptions.Text = res["LABEL_REQUIREMENTCOMMENTFORMAT"];
			this.lblSelectedScheme.Text = res["LABEL_CURRENTFORMATTINGSCHEME"];
			this.cmdSaveAs.Text = res["COMMAND_SAVEAS"];
			this.cmdDelete.Text = res["COMMAND_DELETE"];
			
			// Comment info
			this.tbpgCommentFormat.Text = res["LABEL_COMMENTFORMAT"];
			this.lblMaxLineLength.Text = res["LABEL_MAXLINELENGTH"];
			this.lblLineSep.Text = res["LABEL_SEPLINEPATTERN"];
			this.rdoCommentMultipleLine.Text = res["LABEL_BLOCKCOMMENT"];
			this.rdoCommentSingleLine.Text = res["LABEL_LINECOMMENT"];
			this.lblEndBlockComment.Text = res["LABEL_ENDBLOCKTEXT"];
			this.lblBeginBlockComment.Text = res["LABEL_BEGINBLOCKTEXT"];
			this.lblLineCommentCharacter.Text = res["LABEL_COMMENTLINEPREFIX"];

			// Region Info
			this.tbpgRegionFormat.Text = res["LABEL_REGIONSETTINGS"];
			this.lblReplaceSequences.Text = res["LABEL_REGIONTEXTREPLACEMENT"];
			this.lblFormatInfo.Text = res["LABEL_REGIONFORMATINFO"];
			this.lblEndRegionText.Text = res["LABEL_ENDREGIONFORMAT"];
			this.lblBeginRegionText.Text = res["LABEL_BEGINREGIONFORMAT"];
			this.chkUseRegion.Text = res["LABEL_USEREGIONS"];
			this.cmdRemoveReplacementSequence.Text = res["COMMAND_REMOVE"];
			this.hdrReplace.Text = res["LABEL_REPLACEREGIONTITLE"];
			this.hdrWith.Text = res["LABEL_REPLACEREGIONTITLEWITH"];
			this.cmdAddReplacementSequence.Text = res["COMMAND_ADD"];
		}
		#endregion

		#region COM DLL Registration Methods
		[ComRegisterFunction()]
		public static void RegisterClass(string key)
		{
			// Strip off HKEY_CLASSES_ROOT of the given string
			StringBuilder sb = new StringBuilder(key);
			// The key arrives as a full registry path with the HKEY_CLASSES_ROOT\ prefix. Removing
			// the prefix gives a path relative to Registry.ClassesRoot.
			sb.Replace(@"HKEY_CLASSES_ROOT\", "");

			// open the subkey from HKCR so we can write to it.
			RegistryKey rk = Registry.ClassesRoot.OpenSubKey(sb.ToString(),true);

			// Create a new subkey called "Control"
			RegistryKey ctrl = rk.CreateSubKey("Control");
			// Note we do not set any values in the Control subkey.
			ctrl.Close();

			// Using the subkey InProcServer32, read the CodeBase entry
			// and write it to the new Codebase
			RegistryKey inprocSvr = rk.OpenSubKey("InprocServer32",true);
			// Writes the location of the executing assembly under InprocServer32 so COM can find
			// it.
			inprocSvr.SetValue("CodeBase",Assembly.GetExecutingAssembly().CodeBase);
			inprocSvr.Close();

			// Close the main key handle.
			rk.Close();
		}

		[ComUnregisterFunction()]
		public static void UnregisterClass(string key)
		{
			// Strip off HKEY_CLASSES_ROOT of the given string
			StringBuilder sb = new StringBuilder(key);
			sb.Replace(@"HKEY_CLASSES_ROOT\", "");

			// open the subkey from HKCR so we can write to it.
			RegistryKey rk = Registry.ClassesRoot.OpenSubKey(sb.ToString(),true);
			// Passing false means a missing Control subkey does not throw, so unregistering an
			// already cleaned key still succeeds.
			rk.DeleteSubKey("Control",false);
			rk.OpenSubKey("InprocServer32",true);
			rk.DeleteSubKey("CodeBase",false);
			rk.Close();
		}
		#endregion
		
		#region Initialization code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Disposes the designer container only on explicit disposal, not during finalization, then
		/// lets the base class release the window.
		/// </summary>
		protected override void Dispose(bool disposing )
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
			this.grpConnectionOptions = new System.Windows.Forms.GroupBox();
			this.lblOptions = new System.Windows.Forms.Label();
			this.lblSelectedScheme = new System.Windows.Forms.Label();
			this.cboCommentScheme = new System.Windows.Forms.ComboBox();
			this.cmdSaveAs = new System.Windows.Forms.Button();
			this.cmdDelete = new System.Windows.Forms.Button();
			this.tabCommentingSchemeTabs = new System.Windows.Forms.TabControl();
			this.tbpgCommentFormat = new System.Windows.Forms.TabPage();
			this.txtMaximumLineLength = new System.Windows.Forms.TextBox();
			this.lblMaxLineLength = new System.Windows.Forms.Label();
			this.lblLineSep = new System.Windows.Forms.Label();
			this.txtLineSepChars = new System.Windows.Forms.TextBox();
			this.txtEndBlockComment = new System.Windows.Forms.TextBox();
			this.txtBeginBlockComment = new System.Windows.Forms.TextBox();
			this.txtCommentLinePrefix = new System.Windows.Forms.TextBox();
			this.rdoCommentMultipleLine = new System.Windows.Forms.RadioButton();
			this.rdoCommentSingleLine = new System.Windows.Forms.RadioButton();
			this.lblEndBlockComment = new System.Windows.Forms.Label();
			this.lblBeginBlockComment = new System.Windows.Forms.Label();
			this.lblLineCommentCharacter = new System.Windows.Forms.Label();
			this.tbpgRegionFormat = new System.Windows.Forms.TabPage();
			this.lblReplaceSequences = new System.Windows.Forms.Label();
			this.grpFormatInfo = new System.Windows.Forms.GroupBox();
			this.lblFormatInfo = new System.Windows.Forms.Label();
			this.lblEndRegionText = new System.Windows.Forms.Label();
			this.lblBeginRegionText = new System.Windows.Forms.Label();
			this.txtEndRegion = new System.Windows.Forms.TextBox();
			this.txtBeginRegion = new System.Windows.Forms.TextBox();
			this.chkUseRegion = new System.Windows.Forms.CheckBox();
			this.cmdRemoveReplacementSequence = new System.Windows.Forms.Button();
			this.lstEscapeSequences = new System.Windows.Forms.ListView();
			this.hdrReplace = new System.Windows.Forms.ColumnHeader();
			this.hdrWith = new System.Windows.Forms.ColumnHeader();
			this.cmdAddReplacementSequence = new System.Windows.Forms.Button();
			this.tabCommentingSchemeTabs.SuspendLayout();
			this.tbpgCommentFormat.SuspendLayout();
			this.tbpgRegionFormat.SuspendLayout();
			this.grpFormatInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpConnectionOptions
			// 
			this.grpConnectionOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpConnectionOptions.Location = new System.Drawing.Point(24, 0);
			this.grpConnectionOptions.Name = "grpConnectionOptions";
			this.grpConnectionOptions.Size = new System.Drawing.Size(376, 8);
			this.grpConnectionOptions.TabIndex = 1;
			this.grpConnectionOptions.TabStop = false;
			// 
			// lblOptions
			// 
			this.lblOptions.AutoSize = true;
			this.lblOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblOptions.Name = "lblOptions";
			this.lblOptions.Size = new System.Drawing.Size(158, 14);
			this.lblOptions.TabIndex = 0;
			this.lblOptions.Text = "LABEL_REQUIREMENTCOMMENTFORMAT";
			this.lblOptions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSelectedScheme
			// 
			this.lblSelectedScheme.AutoSize = true;
			this.lblSelectedScheme.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblSelectedScheme.Location = new System.Drawing.Point(4, 20);
			this.lblSelectedScheme.Name = "lblSelectedScheme";
			this.lblSelectedScheme.Size = new System.Drawing.Size(198, 14);
			this.lblSelectedScheme.TabIndex = 2;
			this.lblSelectedScheme.Text = "LABEL_CURRENTFORMATTINGSCHEME";
			// 
			// cboCommentScheme
			// 
			this.cboCommentScheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCommentScheme.Location = new System.Drawing.Point(4, 36);
			this.cboCommentScheme.Name = "cboCommentScheme";
			this.cboCommentScheme.Size = new System.Drawing.Size(392, 21);
			this.cboCommentScheme.TabIndex = 3;
			this.cboCommentScheme.SelectedValueChanged += new System.EventHandler(this.cboCommentScheme_SelectedValueChanged);
			// 
			// cmdSaveAs
			// 
			this.cmdSaveAs.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdSaveAs.Location = new System.Drawing.Point(240, 60);
			this.cmdSaveAs.Name = "cmdSaveAs";
			this.cmdSaveAs.TabIndex = 4;
			this.cmdSaveAs.Text = "COMMAND_SAVEAS";
			this.cmdSaveAs.Click += new System.EventHandler(this.cmdSaveAs_Click);
			// 
			// cmdDelete
			// 
			this.cmdDelete.Enabled = false;
			this.cmdDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdDelete.Location = new System.Drawing.Point(320, 60);
			this.cmdDelete.Name = "cmdDelete";
			this.cmdDelete.TabIndex = 5;
			this.cmdDelete.Text = "COMMAND_DELETE";
			this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
			// 
			// tabCommentingSchemeTabs
			// 
			this.tabCommentingSchemeTabs.Controls.AddRange(new System.Windows.Forms.Control[] {
																								  this.tbpgCommentFormat,
																								  this.tbpgRegionFormat});
			this.tabCommentingSchemeTabs.Location = new System.Drawing.Point(4, 84);
			this.tabCommentingSchemeTabs.Name = "tabCommentingSchemeTabs";
			this.tabCommentingSchemeTabs.SelectedIndex = 0;
			this.tabCommentingSchemeTabs.Size = new System.Drawing.Size(392, 200);
			this.tabCommentingSchemeTabs.TabIndex = 6;
			// 
			// tbpgCommentFormat
			// 
			this.tbpgCommentFormat.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.txtMaximumLineLength,
																							this.lblMaxLineLength,
																							this.lblLineSep,
																							this.txtLineSepChars,
																							this.txtEndBlockComment,
																							this.txtBeginBlockComment,
																							this.txtCommentLinePrefix,
																							this.rdoCommentMultipleLine,
																							this.rdoCommentSingleLine,
																							this.lblEndBlockComment,
																							this.lblBeginBlockComment,
																							this.lblLineCommentCharacter});
			this.tbpgCommentFormat.Location = new System.Drawing.Point(4, 22);
			this.tbpgCommentFormat.Name = "tbpgCommentFormat";
			this.tbpgCommentFormat.Size = new System.Drawing.Size(384, 174);
			this.tbpgCommentFormat.TabIndex = 0;
			this.tbpgCommentFormat.Text = "LABEL_COMMENTFORMAT";
			// 
			// txtMaximumLineLength
			// 
			this.txtMaximumLineLength.Location = new System.Drawing.Point(220, 108);
			this.txtMaximumLineLength.MaxLength = 4;
			this.txtMaximumLineLength.Name = "txtMaximumLineLength";
			this.txtMaximumLineLength.Size = new System.Drawing.Size(144, 21);
			this.txtMaximumLineLength.TabIndex = 18;
			this.txtMaximumLineLength.Text = "";
			this.txtMaximumLineLength.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMaximumLineLength_KeyPress);
			this.txtMaximumLineLength.TextChanged += new System.EventHandler(this.txtSchemeField_TextChanged);
			this.txtMaximumLineLength.Leave += new System.EventHandler(this.txtMaximumLineLength_Leave);
			// 
			// lblMaxLineLength
			// 
			this.lblMaxLineLength.AutoSize = true;
			this.lblMaxLineLength.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblMaxLineLength.Location = new System.Drawing.Point(220, 92);
			this.lblMaxLineLength.Name = "lblMaxLineLength";
			this.lblMaxLineLength.Size = new System.Drawing.Size(112, 14);
			this.lblMaxLineLength.TabIndex = 17;
			this.lblMaxLineLength.Text = "LABEL_MAXLINELENGTH";
			// 
			// lblLineSep
			// 
			this.lblLineSep.AutoSize = true;
			this.lblLineSep.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblLineSep.Location = new System.Drawing.Point(220, 28);
			this.lblLineSep.Name = "lblLineSep";
			this.lblLineSep.Size = new System.Drawing.Size(117, 14);
			this.lblLineSep.TabIndex = 15;
			this.lblLineSep.Text = "LABEL_SEPLINEPATTERN";
			// 
			// txtLineSepChars
			// 
			this.txtLineSepChars.Location = new System.Drawing.Point(220, 44);
			this.txtLineSepChars.MaxLength = 256;
			this.txtLineSepChars.Name = "txtLineSepChars";
			this.txtLineSepChars.Size = new System.Drawing.Size(144, 21);
			this.txtLineSepChars.TabIndex = 16;
			this.txtLineSepChars.Text = "";
			this.txtLineSepChars.TextChanged += new System.EventHandler(this.txtSchemeField_TextChanged);
			// 
			// txtEndBlockComment
			// 
			this.txtEndBlockComment.Location = new System.Drawing.Point(136, 132);
			this.txtEndBlockComment.MaxLength = 256;
			this.txtEndBlockComment.Name = "txtEndBlockComment";
			this.txtEndBlockComment.Size = new System.Drawing.Size(56, 21);
			this.txtEndBlockComment.TabIndex = 14;
			this.txtEndBlockComment.Text = "";
			this.txtEndBlockComment.TextChanged += new System.EventHandler(this.txtSchemeField_TextChanged);
			// 
			// txtBeginBlockComment
			// 
			this.txtBeginBlockComment.Location = new System.Drawing.Point(136, 108);
			this.txtBeginBlockComment.MaxLength = 256;
			this.txtBeginBlockComment.Name = "txtBeginBlockComment";
			this.txtBeginBlockComment.Size = new System.Drawing.Size(56, 21);
			this.txtBeginBlockComment.TabIndex = 12;
			this.txtBeginBlockComment.Text = "";
			this.txtBeginBlockComment.TextChanged += new System.EventHandler(this.txtSchemeField_TextChanged);
			// 
			// txtCommentLinePrefix
			// 
			this.txtCommentLinePrefix.Location = new System.Drawing.Point(136, 44);
			this.txtCommentLinePrefix.MaxLength = 256;
			this.txtCommentLinePrefix.Name = "txtCommentLinePrefix";
			this.txtCommentLinePrefix.Size = new System.Drawing.Size(56, 21);
			this.txtCommentLinePrefix.TabIndex = 9;
			this.txtCommentLinePrefix.Text = "";
			this.txtCommentLinePrefix.TextChanged += new System.EventHandler(this.txtSchemeField_TextChanged);
			// 
			// rdoCommentMultipleLine
			// 
			this.rdoCommentMultipleLine.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoCommentMultipleLine.Location = new System.Drawing.Point(12, 84);
			this.rdoCommentMultipleLine.Name = "rdoCommentMultipleLine";
			this.rdoCommentMultipleLine.Size = new System.Drawing.Size(128, 20);
			this.rdoCommentMultipleLine.TabIndex = 10;
			this.rdoCommentMultipleLine.Text = "LABEL_BLOCKCOMMENT";
			this.rdoCommentMultipleLine.CheckedChanged += new System.EventHandler(this.rdoCommentType_CheckedChanged);
			// 
			// rdoCommentSingleLine
			// 
			this.rdoCommentSingleLine.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoCommentSingleLine.Location = new System.Drawing.Point(12, 20);
			this.rdoCommentSingleLine.Name = "rdoCommentSingleLine";
			this.rdoCommentSingleLine.Size = new System.Drawing.Size(128, 20);
			this.rdoCommentSingleLine.TabIndex = 7;
			this.rdoCommentSingleLine.Text = "LABEL_LINECOMMENT";
			this.rdoCommentSingleLine.CheckedChanged += new System.EventHandler(this.rdoCommentType_CheckedChanged);
			// 
			// lblEndBlockComment
			// 
			this.lblEndBlockComment.AutoSize = true;
			this.lblEndBlockComment.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblEndBlockComment.Location = new System.Drawing.Point(28, 136);
			this.lblEndBlockComment.Name = "lblEndBlockComment";
			this.lblEndBlockComment.Size = new System.Drawing.Size(79, 14);
			this.lblEndBlockComment.TabIndex = 13;
			this.lblEndBlockComment.Text = "LABEL_ENDBLOCKTEXT";
			// 
			// lblBeginBlockComment
			// 
			this.lblBeginBlockComment.AutoSize = true;
			this.lblBeginBlockComment.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblBeginBlockComment.Location = new System.Drawing.Point(28, 112);
			this.lblBeginBlockComment.Name = "lblBeginBlockComment";
			this.lblBeginBlockComment.Size = new System.Drawing.Size(88, 14);
			this.lblBeginBlockComment.TabIndex = 11;
			this.lblBeginBlockComment.Text = "LABEL_BEGINBLOCKTEXT";
			// 
			// lblLineCommentCharacter
			// 
			this.lblLineCommentCharacter.AutoSize = true;
			this.lblLineCommentCharacter.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblLineCommentCharacter.Location = new System.Drawing.Point(28, 48);
			this.lblLineCommentCharacter.Name = "lblLineCommentCharacter";
			this.lblLineCommentCharacter.Size = new System.Drawing.Size(109, 14);
			this.lblLineCommentCharacter.TabIndex = 8;
			this.lblLineCommentCharacter.Text = "LABEL_COMMENTLINEPREFIX";
			// 
			// tbpgRegionFormat
			// 
			this.tbpgRegionFormat.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.lblReplaceSequences,
																						   this.grpFormatInfo,
																						   this.lblEndRegionText,
																						   this.lblBeginRegionText,
																						   this.txtEndRegion,
																						   this.txtBeginRegion,
																						   this.chkUseRegion});
			this.tbpgRegionFormat.Location = new System.Drawing.Point(4, 22);
			this.tbpgRegionFormat.Name = "tbpgRegionFormat";
			this.tbpgRegionFormat.Size = new System.Drawing.Size(384, 174);
			this.tbpgRegionFormat.TabIndex = 1;
			this.tbpgRegionFormat.Text = "LABEL_REGIONSETTINGS";
			this.tbpgRegionFormat.VisibleChanged += new System.EventHandler(this.tbpgRegionFormat_VisibleChanged);
			// 
			// lblReplaceSequences
			// 
			this.lblReplaceSequences.AutoSize = true;
			this.lblReplaceSequences.Location = new System.Drawing.Point(168, 28);
			this.lblReplaceSequences.Name = "lblReplaceSequences";
			this.lblReplaceSequences.Size = new System.Drawing.Size(161, 14);
			this.lblReplaceSequences.TabIndex = 24;
			this.lblReplaceSequences.Text = "LABEL_REGIONTEXTREPLACEMENT";
			// 
			// grpFormatInfo
			// 
			this.grpFormatInfo.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.lblFormatInfo});
			this.grpFormatInfo.Location = new System.Drawing.Point(8, 116);
			this.grpFormatInfo.Name = "grpFormatInfo";
			this.grpFormatInfo.Size = new System.Drawing.Size(372, 52);
			this.grpFormatInfo.TabIndex = 36;
			this.grpFormatInfo.TabStop = false;
			// 
			// lblFormatInfo
			// 
			this.lblFormatInfo.Location = new System.Drawing.Point(8, 16);
			this.lblFormatInfo.Name = "lblFormatInfo";
			this.lblFormatInfo.Size = new System.Drawing.Size(356, 28);
			this.lblFormatInfo.TabIndex = 0;
			this.lblFormatInfo.Text = "LABEL_REGIONFORMATINFO";
			this.lblFormatInfo.UseMnemonic = false;
			// 
			// lblEndRegionText
			// 
			this.lblEndRegionText.AutoSize = true;
			this.lblEndRegionText.Location = new System.Drawing.Point(8, 76);
			this.lblEndRegionText.Name = "lblEndRegionText";
			this.lblEndRegionText.Size = new System.Drawing.Size(104, 14);
			this.lblEndRegionText.TabIndex = 22;
			this.lblEndRegionText.Text = "LABEL_ENDREGIONFORMAT";
			// 
			// lblBeginRegionText
			// 
			this.lblBeginRegionText.AutoSize = true;
			this.lblBeginRegionText.Location = new System.Drawing.Point(8, 28);
			this.lblBeginRegionText.Name = "lblBeginRegionText";
			this.lblBeginRegionText.Size = new System.Drawing.Size(113, 14);
			this.lblBeginRegionText.TabIndex = 20;
			this.lblBeginRegionText.Text = "LABEL_BEGINREGIONFORMAT";
			// 
			// txtEndRegion
			// 
			this.txtEndRegion.Location = new System.Drawing.Point(8, 91);
			this.txtEndRegion.MaxLength = 255;
			this.txtEndRegion.Name = "txtEndRegion";
			this.txtEndRegion.Size = new System.Drawing.Size(148, 21);
			this.txtEndRegion.TabIndex = 23;
			this.txtEndRegion.Text = "";
			this.txtEndRegion.TextChanged += new System.EventHandler(this.txtSchemeField_TextChanged);
			// 
			// txtBeginRegion
			// 
			this.txtBeginRegion.Location = new System.Drawing.Point(8, 44);
			this.txtBeginRegion.MaxLength = 255;
			this.txtBeginRegion.Name = "txtBeginRegion";
			this.txtBeginRegion.Size = new System.Drawing.Size(148, 21);
			this.txtBeginRegion.TabIndex = 21;
			this.txtBeginRegion.Text = "";
			this.txtBeginRegion.TextChanged += new System.EventHandler(this.txtSchemeField_TextChanged);
			// 
			// chkUseRegion
			// 
			this.chkUseRegion.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkUseRegion.Location = new System.Drawing.Point(8, 4);
			this.chkUseRegion.Name = "chkUseRegion";
			this.chkUseRegion.Size = new System.Drawing.Size(304, 20);
			this.chkUseRegion.TabIndex = 19;
			this.chkUseRegion.Text = "LABEL_USEREGIONS";
			this.chkUseRegion.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.chkUseRegion.CheckedChanged += new System.EventHandler(this.chkUseRegion_CheckedChanged);
			// 
			// cmdRemoveReplacementSequence
			// 
			this.cmdRemoveReplacementSequence.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdRemoveReplacementSequence.Location = new System.Drawing.Point(332, 178);
			this.cmdRemoveReplacementSequence.Name = "cmdRemoveReplacementSequence";
			this.cmdRemoveReplacementSequence.Size = new System.Drawing.Size(56, 23);
			this.cmdRemoveReplacementSequence.TabIndex = 27;
			this.cmdRemoveReplacementSequence.Text = "COMMAND_REMOVE";
			this.cmdRemoveReplacementSequence.Visible = false;
			this.cmdRemoveReplacementSequence.Click += new System.EventHandler(this.cmdRemoveReplacementSequence_Click);
			// 
			// lstEscapeSequences
			// 
			this.lstEscapeSequences.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								 this.hdrReplace,
																								 this.hdrWith});
			this.lstEscapeSequences.FullRowSelect = true;
			this.lstEscapeSequences.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lstEscapeSequences.LabelEdit = true;
			this.lstEscapeSequences.Location = new System.Drawing.Point(176, 150);
			this.lstEscapeSequences.MultiSelect = false;
			this.lstEscapeSequences.Name = "lstEscapeSequences";
			this.lstEscapeSequences.Size = new System.Drawing.Size(152, 68);
			this.lstEscapeSequences.TabIndex = 25;
			this.lstEscapeSequences.View = System.Windows.Forms.View.Details;
			this.lstEscapeSequences.Visible = false;
			this.lstEscapeSequences.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstEscapeSequences_KeyDown);
			// 
			// hdrReplace
			// 
			this.hdrReplace.Text = "LABEL_REPLACEREGIONTITLE";
			this.hdrReplace.Width = 74;
			// 
			// hdrWith
			// 
			this.hdrWith.Text = "LABEL_REPLACEREGIONTITLEWITH";
			this.hdrWith.Width = 74;
			// 
			// cmdAddReplacementSequence
			// 
			this.cmdAddReplacementSequence.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdAddReplacementSequence.Location = new System.Drawing.Point(332, 150);
			this.cmdAddReplacementSequence.Name = "cmdAddReplacementSequence";
			this.cmdAddReplacementSequence.Size = new System.Drawing.Size(56, 23);
			this.cmdAddReplacementSequence.TabIndex = 26;
			this.cmdAddReplacementSequence.Text = "COMMAND_ADD";
			this.cmdAddReplacementSequence.Visible = false;
			this.cmdAddReplacementSequence.Click += new System.EventHandler(this.cmdAddReplacementSequence_Click);
			// 
			// CommentFormatProperties
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lstEscapeSequences,
																		  this.cmdRemoveReplacementSequence,
																		  this.cmdAddReplacementSequence,
																		  this.cmdDelete,
																		  this.cmdSaveAs,
																		  this.lblSelectedScheme,
																		  this.cboCommentScheme,
																		  this.lblOptions,
																		  this.grpConnectionOptions,
																		  this.tabCommentingSchemeTabs});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "CommentFormatProperties";
			this.Size = new System.Drawing.Size(400, 288);
			this.tabCommentingSchemeTabs.ResumeLayout(false);
			this.tbpgCommentFormat.ResumeLayout(false);
			this.tbpgRegionFormat.ResumeLayout(false);
			this.grpFormatInfo.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Implementation of IDTToolsOptionsPage interface
		/// <summary>
		/// Gets properties for settings in page
		/// </summary>
		/// <param name="PropertiesObject">The settings in the form controls</param>
		public void GetProperties(ref object PropertiesObject)
		{
		}

		/// <summary>
		/// Called on creation of form to load requirement settings
		/// </summary>
		/// <param name="DTEObject">The DTE object</param>
		public void OnAfterCreated(EnvDTE.DTE DTEObject)
		{
			// The dropdown must be filled and a selection made before loading the fields.
			// SelectedValueChanged skips loading when the blank placeholder is selected, so the
			// fields are loaded here directly.
			ReloadAvailableSchemes();
			LoadSchemeInfoIntoFormControls((CommentingScheme)cboCommentScheme.SelectedItem);
		}

		public void OnCancel() {}
		public void OnHelp()   {}

		/// <summary>
		/// Called when the user presses the "OK" button, saving the schemes
		/// </summary>
		public void OnOK() 
		{
			// Empty text means the blank placeholder is selected, i.e. the fields were edited. The
			// scheme is rebuilt from the fields with an empty name and saved as current.
			if(cboCommentScheme.Text.Equals(""))
			{
				CommentingScheme scheme = BuildCommentingSchemeFromFormControls("");
				AppSettings.SaveCurrentCommentingScheme(scheme);
			}
			else
			{
				AppSettings.SaveCurrentCommentingScheme((CommentingScheme)cboCommentScheme.SelectedItem);
			}
			// Records a dirty flag in the settings after every OK, whether or not anything
			// changed.
			AppSettings.SaveBoolSetting("OptionsDirtyFlag", true);
		}
		#endregion

		#region Private helpers
		/// <summary>
		/// Reloads all schemes from registry
		/// </summary>
		private void ReloadAvailableSchemes()
		{
			cboCommentScheme.BeginUpdate();
			cboCommentScheme.Sorted = true;
			cboCommentScheme.Items.Clear();

			// Each stored scheme becomes one dropdown item. The Sorted setting above orders them
			// before the placeholder is added.
			CommentingScheme [] availableSchemes = AppSettings.GetAllCommentingSchemes();
			int numSchemes = availableSchemes.Length;
			for(int i = 0; i < numSchemes; i++)
			{
				cboCommentScheme.Items.Add(availableSchemes[i]);
			}

			// Add a special scheme item with a blank name, and then select that
			// item as the current item for the scheme, so that the currently selected
			// scheme doesn't need to be stored in the scheme name.
			// Note: Do not put this special scheme at item 0, because of the way the
			// Visual Studio UI gets the information from the list of schemes...
			CommentingScheme noSchemeItem = new CommentingScheme();
			noSchemeItem.Name = "";
			cboCommentScheme.Items.Add(noSchemeItem);
			
			// Selects the entry whose text exactly matches the stored current scheme's name. If
			// that name is empty, this is the blank placeholder.
			CommentingScheme currentScheme = AppSettings.GetCurrentCommentingScheme();
			cboCommentScheme.Text = currentScheme.Name;
			cboCommentScheme.SelectedIndex = cboCommentScheme.FindStringExact(cboCommentScheme.Text);
			cboCommentScheme.SelectedItem  = cboCommentScheme.Items[cboCommentScheme.SelectedIndex];

			// If the special item is selected, sub it out for the CommentingScheme that is
			// currently await selection
			if(currentScheme.Name.Equals(""))
			{
				// When the stored current scheme is unnamed, it takes the placeholder's slot.
				// SelectedItem then carries its real settings, which OnAfterCreated loads into the
				// fields.
				cboCommentScheme.Items[cboCommentScheme.SelectedIndex] = currentScheme;
			}
			
			cboCommentScheme.EndUpdate();
		}

		/// <summary>
		/// Given a scheme object, loads the information for it into
		/// the form controls
		/// </summary>
		/// <param name="scheme"></param>
		private void LoadSchemeInfoIntoFormControls(CommentingScheme scheme)
		{
			// Every assignment below raises TextChanged or CheckedChanged. With the flag set,
			// those handlers leave the dropdown selection alone.
			loadingSchemeFromList = true;
			if(scheme.CommentingStyle == CommentType.BlockCommenting)
			{
				rdoCommentMultipleLine.Checked = true;
				rdoCommentSingleLine.Checked = false;
			}
			else
			{
				rdoCommentSingleLine.Checked = true;
				rdoCommentMultipleLine.Checked = false;
			}

			txtCommentLinePrefix.Text = scheme.CommentLinePrefix;
			txtBeginBlockComment.Text = scheme.BeginBlockText;
			txtEndBlockComment.Text   = scheme.EndBlockText;
			txtLineSepChars.Text      = scheme.SeparatorLinePattern;
			// MaximumLineLength is numeric and is shown as its decimal text, e.g. 80 becomes "80".
			txtMaximumLineLength.Text = Convert.ToString(scheme.MaximumLineLength);
			
			chkUseRegion.Checked      = scheme.UseRegion;
			txtBeginRegion.Text       = scheme.BeginRegionFormatString;
			txtEndRegion.Text         = scheme.EndRegionFormatString;
			// Rows are rebuilt from the scheme's table, one row per key, in the table's
			// enumeration order.
			lstEscapeSequences.Items.Clear();
			foreach(string replace in scheme.RegionTitleEscapeSequences.Keys)
			{
				string [] items = { replace, (string)scheme.RegionTitleEscapeSequences[replace] };
				lstEscapeSequences.Items.Add(new ListViewItem(items));
			}
			// Called explicitly because assigning Checked an unchanged value raises no
			// CheckedChanged. Without this call the region controls could keep a stale enabled
			// state.
			SetRegionControlsEnabled(chkUseRegion.Checked);
			loadingSchemeFromList = false;
		}
		#endregion
		
		#region Event Handlers
		private void cboCommentScheme_SelectedValueChanged(object sender, System.EventArgs e)
		{
			string selScheme = cboCommentScheme.Text;
			// Delete is enabled only for a named scheme that AppSettings does not report as a
			// default, so the placeholder and built-in schemes cannot be removed.
			cmdDelete.Enabled = !selScheme.Equals("") && !AppSettings.IsDefaultCommentingScheme(selScheme);

			// The placeholder is skipped here so that selecting it keeps the user's edited values
			// in the fields.
			if(!selScheme.Equals(""))
			{
				LoadSchemeInfoIntoFormControls((CommentingScheme)cboCommentScheme.SelectedItem);
			}
		}

		/// <summary>
		/// Shared by both radio buttons. It enables the prefix field for line commenting, or the
		/// begin and end fields for block commenting.
		/// </summary>
		private void rdoCommentType_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rdoCommentSingleLine.Checked)
			{
				lblLineCommentCharacter.Enabled = true;
				txtCommentLinePrefix.Enabled = true;
				lblBeginBlockComment.Enabled = false;
				txtBeginBlockComment.Enabled = false;
				lblEndBlockComment.Enabled   = false;
				txtEndBlockComment.Enabled   = false;
			}
			else
			{
				lblLineCommentCharacter.Enabled = false;
				txtCommentLinePrefix.Enabled = false;
				lblBeginBlockComment.Enabled = true;
				txtBeginBlockComment.Enabled = true;
				lblEndBlockComment.Enabled   = true;
				txtEndBlockComment.Enabled   = true;
			}
			// Changing the comment style counts as an edit and moves the dropdown to the
			// placeholder, unless a scheme is being loaded.
			this.txtSchemeField_TextChanged(sender, e);
		}

		private void cmdDelete_Click(object sender, System.EventArgs e)
		{
			string schemeToDelete = cboCommentScheme.Text;
			if(MessageBox.Show(this, string.Format(res["LABEL_CONFIRMCOMMENTSCHEMEDELETE"], schemeToDelete), res["LABEL_CONFIRMDELETE"], MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				AppSettings.DeleteCommentingScheme(schemeToDelete);
				// After the deleted entry is removed, the entry now at index 1 is selected and
				// saved as current. This needs at least two entries left in the list.
				cboCommentScheme.Items.RemoveAt(cboCommentScheme.SelectedIndex);
				cboCommentScheme.Text = ((CommentingScheme)cboCommentScheme.Items[1]).Name;
				cboCommentScheme.SelectedIndex = 1;
				cboCommentScheme.SelectedItem = cboCommentScheme.Items[1];
				AppSettings.SaveCurrentCommentingScheme((CommentingScheme)cboCommentScheme.Items[1]);
			}
		}

		private void txtSchemeField_TextChanged(object sender, System.EventArgs e)
		{
			// When the user changes information, assume that it may no longer be the same
			// scheme as the one selected from the dropdown
			if(!loadingSchemeFromList)
			{
				// Selects the blank-named entry. SelectedValueChanged then disables Delete and
				// does not reload the fields, so the typed values stay in place.
				cboCommentScheme.Text = "";
				cboCommentScheme.SelectedIndex = cboCommentScheme.FindStringExact(cboCommentScheme.Text);
				cboCommentScheme.SelectedItem  = cboCommentScheme.Items[cboCommentScheme.SelectedIndex];
			}
		}

		private void cmdSaveAs_Click(object sender, System.EventArgs e)
		{
			SaveCommentingSchemeDialog dlg = new SaveCommentingSchemeDialog();
			// Shows the dialog again after each rejected name. The loop ends on Cancel, or through
			// the break once a save succeeds.
			while(dlg.ShowDialog(this) == DialogResult.OK)
			{
				string newSchemeName = dlg.txtSchemeName.Text.Trim();
				if(newSchemeName.Length < 1)
				{
					MessageBox.Show(this, res["LABEL_ENTERNEWSCHEMENAME"], res["TITLE_ENTERNEWSCHEMENAME"], MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else if(AppSettings.IsDefaultCommentingScheme(newSchemeName))
				{
					MessageBox.Show(this, string.Format(res["LABEL_INVALIDSCHEMENAME"], newSchemeName), res["TITLE_INVALIDSCHEMENAME"], MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					string allSchemes = AppSettings.GetSetting("CommentingSchemeList");
					// A name counts as existing if it appears followed by a newline in the stored
					// list. In that case the user must confirm the overwrite, and the No button is
					// the default.
					if(allSchemes.IndexOf(newSchemeName + "\n") < 0 ||
						MessageBox.Show(this, string.Format(res["LABEL_OVERWRITESCHEME"], newSchemeName), res["TITLE_OVERWRITESCHEME"], MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						CommentingScheme newScheme = BuildCommentingSchemeFromFormControls(newSchemeName);
						AppSettings.SaveCommentingScheme(newScheme);
						// Reloading rebuilds the list so the new scheme appears. The lines below
						// then select it by exact name, which also loads it through
						// SelectedValueChanged.
						ReloadAvailableSchemes();
						cboCommentScheme.Text = newSchemeName;
						cboCommentScheme.SelectedIndex = cboCommentScheme.FindStringExact(newSchemeName);
						cboCommentScheme.SelectedItem = cboCommentScheme.Items[cboCommentScheme.SelectedIndex];
						break;
					}
				}
			}
		}

		CommentingScheme BuildCommentingSchemeFromFormControls(string newSchemeName)
		{
			CommentingScheme scheme = new CommentingScheme();

			scheme.Name = newSchemeName;
			scheme.CommentingStyle = rdoCommentSingleLine.Checked ? CommentType.LineCommenting : CommentType.BlockCommenting;
			scheme.CommentLinePrefix = this.txtCommentLinePrefix.Text;
			scheme.BeginBlockText = this.txtBeginBlockComment.Text;
			scheme.EndBlockText = this.txtEndBlockComment.Text;
			scheme.SeparatorLinePattern = this.txtLineSepChars.Text;
			// Convert.ToUInt32 throws on empty or non-numeric text. The KeyPress filter and Leave
			// handler keep this field a whole number of at least 20.
			scheme.MaximumLineLength = Convert.ToUInt32(this.txtMaximumLineLength.Text);
			scheme.UseRegion = this.chkUseRegion.Checked;
			scheme.BeginRegionFormatString = this.txtBeginRegion.Text;
			scheme.EndRegionFormatString = this.txtEndRegion.Text;
			Hashtable newEscapeSeqs = new Hashtable(lstEscapeSequences.Items.Count);
			foreach(ListViewItem item in lstEscapeSequences.Items)
			{
				// The table is keyed by the Replace column. If two rows share a key, the later row
				// overwrites the earlier value.
				newEscapeSeqs[item.SubItems[0].Text] = item.SubItems[1].Text;
			}
			scheme.RegionTitleEscapeSequences = newEscapeSeqs;
			return scheme;
		}

		/// <summary>
		/// Blocks every typed character except digits and control keys. Backspace and clipboard
		/// shortcuts still pass, so pasted text is checked later in the Leave handler.
		/// </summary>
		private void txtMaximumLineLength_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only allow integers, and control characters through
			if(!(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar) || Char.IsNumber(e.KeyChar)))
			{
				e.Handled = true;
			}
		}

		private void txtMaximumLineLength_Leave(object sender, EventArgs e)
		{
			int maxLineLength;
			// Any text that is not an integer, or is below 20, is reset to 20. For example, "15"
			// or "" becomes "20", while "80" is kept. MaxLength 4 caps the value at 9999.
			if(!Int32.TryParse(txtMaximumLineLength.Text, out maxLineLength) || maxLineLength < 20)
			{
				txtMaximumLineLength.Text = Convert.ToString(20);
			}
		}

		private void chkUseRegion_CheckedChanged(object sender, System.EventArgs e)
		{
			// Toggling regions enables or disables the dependent controls and counts as an edit of
			// the scheme.
			SetRegionControlsEnabled(((CheckBox)sender).Checked);
			this.txtSchemeField_TextChanged(sender, e);
		}
		
		/// <summary>
		/// Enables or disables every region-related control together. The list and its buttons are
		/// included even though they sit on the user control, not on the region tab.
		/// </summary>
		private void SetRegionControlsEnabled(bool enableControls)
		{
			lblBeginRegionText.Enabled = enableControls;
			txtBeginRegion.Enabled = enableControls;
			lblEndRegionText.Enabled = enableControls;
			txtEndRegion.Enabled     = enableControls;
			lblReplaceSequences.Enabled = enableControls;
			txtBeginRegion.Enabled   = enableControls;
			lstEscapeSequences.Enabled = enableControls;
			lblFormatInfo.Enabled = enableControls;
			cmdAddReplacementSequence.Enabled = enableControls;
			cmdRemoveReplacementSequence.Enabled = enableControls;
		}

		private void cmdAddReplacementSequence_Click(object sender, System.EventArgs e)
		{
			AddReplacementSequenceDialog dlg = new AddReplacementSequenceDialog();
			// Reopens the dialog after an empty Replace value. Any accepted entry ends the loop
			// through the break.
			while(dlg.ShowDialog(this) == DialogResult.OK)
			{
				string replace = dlg.txtReplace.Text;
				string with    = dlg.txtWith.Text;
				if(replace.Length < 1)
				{
					MessageBox.Show(this, res["LABEL_MISSINGTEXTVALUE"], res["TITLE_MISSINGTEXTVALUE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else 
				{
					// The flag stays true unless a row with the same Replace and With pair already
					// exists. A new row is added only in that case.
					bool foundItem = true;
					ListViewItem curItem = null;
					foreach(ListViewItem item in lstEscapeSequences.Items)
					{
						if(item.SubItems[0].Text.Equals(replace) && 
						   item.SubItems[1].Text.Equals(with))
						{
							foundItem = false;
							curItem = item;
							break;
						}
					}
					if(foundItem)
					{
						string [] items = { replace, with };
						curItem = new ListViewItem(items);
						lstEscapeSequences.Items.Add(curItem);
						this.txtSchemeField_TextChanged(sender, e);
					}
					// Either the new row or the matching existing row is selected, so the user
					// sees which entry holds the pair.
					curItem.Selected = true;
					break;
				}
			}
		}

		private void cmdRemoveReplacementSequence_Click(object sender, System.EventArgs e)
		{
			if(lstEscapeSequences.SelectedItems.Count > 0)
			{
				// MultiSelect is off, so at most one row is removed. Removing a row counts as an
				// edit of the scheme.
				foreach(ListViewItem item in lstEscapeSequences.SelectedItems)
				{
					item.Remove();
				}
				this.txtSchemeField_TextChanged(sender, e);
			}
		}

		private void lstEscapeSequences_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.Equals(Keys.Delete))
			{
				// Delete in the list acts like the Remove button. The null arguments only reach
				// txtSchemeField_TextChanged, which does not read them.
				this.cmdRemoveReplacementSequence_Click(null, null);
			}
		}

		private void tbpgRegionFormat_VisibleChanged(object sender, System.EventArgs e)
		{
			// The list and its buttons belong to the user control, not the region tab page, so
			// they are shown only while that tab, at index 1, is selected.
			this.cmdAddReplacementSequence.Visible = (this.tabCommentingSchemeTabs.SelectedIndex == 1);
			this.cmdRemoveReplacementSequence.Visible = (this.tabCommentingSchemeTabs.SelectedIndex == 1);
			this.lstEscapeSequences.Visible = (this.tabCommentingSchemeTabs.SelectedIndex == 1);
		}
		#endregion
	}
}

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Starbase.CaliberRM.Interop;

using CaliberRMAddin.Util;

namespace CaliberRMAddin.Control
{
	/// <summary>
	/// Dialog for handling comments that are out-of-date
	/// </summary>
	public class CommentUpdateForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// List of source files we have already searched
		/// </summary>
		public ArrayList searchedDocs;
		/// <summary>
		/// List of comments that have been inserted into source code
		/// </summary>
		private ArrayList storedSynchKeys;
		/// <summary>
		/// CaliberRM session object
		/// </summary>
		private Session caliberSession;

		/// <summary>
		/// Sorter for the list control
		/// </summary>
		private ListViewColumnSorter synchKeyListSorter;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.ColumnHeader hdrRequirement;
		private System.Windows.Forms.ColumnHeader hdrCommentVersion;
		private System.Windows.Forms.ColumnHeader hdrDocument;
		private System.Windows.Forms.ListView lstSynchKeys;
		private System.Windows.Forms.ColumnHeader hdrBaseline;
		private System.Windows.Forms.ColumnHeader hdrProject;
		private System.Windows.Forms.ColumnHeader hdrCurrentVersion;
		private System.Windows.Forms.Label lblDialogDescription;
		private System.Windows.Forms.ComboBox cboCommentScheme;
		private System.Windows.Forms.Button cmdUpdate;
		private System.Windows.Forms.Button cmdDiff;

		public System.Windows.Forms.PictureBox picDialogPicture;

		/// <summary>
		/// Resource strings
		/// </summary>
		private IntegrationResources res = new IntegrationResources();

		/// <summary>
		/// Cache of RequirementTree objects which modules or projects have already been fetched
		/// </summary>
		private Hashtable requirementTreeCache;

		/// <summary>
		/// Delegate for Parent setting thier status bar
		/// </summary>
		public SetStatusBarTextDelegate ParentSetStatusBarText = null;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="StoredSynchKeys">List of comments handled</param>
		/// <param name="CaliberSession">Active CaliberRM session</param>
		public CommentUpdateForm(ArrayList StoredSynchKeys, Session CaliberSession)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			cmdClose.Text = res["COMMAND_CLOSE"];
			hdrRequirement.Text = res["LABEL_UPDATEHEADER_REQ"];
			hdrCommentVersion.Text = res["LABEL_UPDATEHEADER_COMENTVER"];
			hdrCurrentVersion.Text = res["LABEL_UPDATEHEADER_CURRENTVER"];
			hdrBaseline.Text = res["LABEL_UPDATEHEADER_BASELINE"];
			hdrProject.Text = res["LABEL_UPDATEHEADER_PROJECT"];
			hdrDocument.Text = res["LABEL_UPDATEHEADER_SOURCEFILE"];
			lblDialogDescription.Text = res["LABEL_UPDATECOMMENTSINFO"];
			cmdUpdate.Text = res["COMMAND_UPDATESELECTEDCOMMENTS"];
			cmdDiff.Text = res["COMMAND_VIEWCHANGES"];
			this.Text = res["TITLE_UPDATEOUTOFDATECOMMENTS"];

			storedSynchKeys = StoredSynchKeys;
			caliberSession = CaliberSession;
			
			// Set the comparer for the list
			synchKeyListSorter = new ListViewColumnSorter();
			// Once a sorter is assigned, the ListView sorts with it whenever items are added or
			// Sort() is called.
			this.lstSynchKeys.ListViewItemSorter = synchKeyListSorter;

			// Cache for holding RequirementTree objects (hashed by Module sysId and Project sysId)
			requirementTreeCache = new Hashtable();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.cmdClose = new System.Windows.Forms.Button();
			this.lstSynchKeys = new System.Windows.Forms.ListView();
			this.hdrRequirement = new System.Windows.Forms.ColumnHeader();
			this.hdrCommentVersion = new System.Windows.Forms.ColumnHeader();
			this.hdrCurrentVersion = new System.Windows.Forms.ColumnHeader();
			this.hdrBaseline = new System.Windows.Forms.ColumnHeader();
			this.hdrProject = new System.Windows.Forms.ColumnHeader();
			this.hdrDocument = new System.Windows.Forms.ColumnHeader();
			this.lblDialogDescription = new System.Windows.Forms.Label();
			this.cboCommentScheme = new System.Windows.Forms.ComboBox();
			this.cmdUpdate = new System.Windows.Forms.Button();
			this.picDialogPicture = new System.Windows.Forms.PictureBox();
			this.cmdDiff = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// cmdClose
			// 
			this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdClose.Location = new System.Drawing.Point(480, 274);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.TabIndex = 5;
			this.cmdClose.Text = "COMMAND_CLOSE";
			// 
			// lstSynchKeys
			// 
			this.lstSynchKeys.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lstSynchKeys.CheckBoxes = true;
			this.lstSynchKeys.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.hdrRequirement,
																							this.hdrCommentVersion,
																							this.hdrCurrentVersion,
																							this.hdrBaseline,
																							this.hdrProject,
																							this.hdrDocument});
			this.lstSynchKeys.FullRowSelect = true;
			this.lstSynchKeys.Location = new System.Drawing.Point(8, 76);
			this.lstSynchKeys.MultiSelect = false;
			this.lstSynchKeys.Name = "lstSynchKeys";
			this.lstSynchKeys.Size = new System.Drawing.Size(548, 164);
			this.lstSynchKeys.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lstSynchKeys.TabIndex = 1;
			this.lstSynchKeys.View = System.Windows.Forms.View.Details;
			this.lstSynchKeys.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstSynchKeys_ColumnClick);
			this.lstSynchKeys.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstSynchKeys_ItemCheck);
			// 
			// hdrRequirement
			// 
			this.hdrRequirement.Text = "LABEL_UPDATEHEADER_REQ";
			this.hdrRequirement.Width = 22;
			// 
			// hdrCommentVersion
			// 
			this.hdrCommentVersion.Text = "LABEL_UPDATEHEADER_COMENTVER";
			this.hdrCommentVersion.Width = 12;
			// 
			// hdrCurrentVersion
			// 
			this.hdrCurrentVersion.Text = "LABEL_UPDATEHEADER_CURRENTVER";
			// 
			// hdrBaseline
			// 
			this.hdrBaseline.Text = "LABEL_UPDATEHEADER_BASELINE";
			this.hdrBaseline.Width = 12;
			// 
			// hdrProject
			// 
			this.hdrProject.Text = "LABEL_UPDATEHEADER_PROJECT";
			this.hdrProject.Width = 12;
			// 
			// hdrDocument
			// 
			this.hdrDocument.Text = "LABEL_UPDATEHEADER_SOURCEFILE";
			this.hdrDocument.Width = 12;
			// 
			// lblDialogDescription
			// 
			this.lblDialogDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lblDialogDescription.Location = new System.Drawing.Point(68, 8);
			this.lblDialogDescription.Name = "lblDialogDescription";
			this.lblDialogDescription.Size = new System.Drawing.Size(488, 61);
			this.lblDialogDescription.TabIndex = 0;
			this.lblDialogDescription.Text = "LABEL_UPDATECOMMENTSINFO";
			// 
			// cboCommentScheme
			// 
			this.cboCommentScheme.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboCommentScheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCommentScheme.Location = new System.Drawing.Point(8, 244);
			this.cboCommentScheme.Name = "cboCommentScheme";
			this.cboCommentScheme.Size = new System.Drawing.Size(548, 21);
			this.cboCommentScheme.TabIndex = 2;
			// 
			// cmdUpdate
			// 
			this.cmdUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdUpdate.Enabled = false;
			this.cmdUpdate.Location = new System.Drawing.Point(320, 274);
			this.cmdUpdate.Name = "cmdUpdate";
			this.cmdUpdate.Size = new System.Drawing.Size(152, 23);
			this.cmdUpdate.TabIndex = 4;
			this.cmdUpdate.Text = "COMMAND_UPDATESELECTEDCOMMENTS";
			this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
			// 
			// picDialogPicture
			// 
			this.picDialogPicture.Location = new System.Drawing.Point(8, 8);
			this.picDialogPicture.Name = "picDialogPicture";
			this.picDialogPicture.Size = new System.Drawing.Size(56, 61);
			this.picDialogPicture.TabIndex = 5;
			this.picDialogPicture.TabStop = false;
			// 
			// cmdDiff
			// 
			this.cmdDiff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdDiff.Enabled = false;
			this.cmdDiff.Location = new System.Drawing.Point(8, 274);
			this.cmdDiff.Name = "cmdDiff";
			this.cmdDiff.Size = new System.Drawing.Size(220, 23);
			this.cmdDiff.TabIndex = 3;
			this.cmdDiff.Text = "COMMAND_VIEWCHANGES";
			this.cmdDiff.Click += new System.EventHandler(this.cmdDiff_Click);
			// 
			// CommentUpdateForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(564, 303);
			this.ControlBox = false;
			this.Controls.Add(this.cmdDiff);
			this.Controls.Add(this.picDialogPicture);
			this.Controls.Add(this.cmdUpdate);
			this.Controls.Add(this.cboCommentScheme);
			this.Controls.Add(this.lblDialogDescription);
			this.Controls.Add(this.lstSynchKeys);
			this.Controls.Add(this.cmdClose);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(572, 220);
			this.Name = "CommentUpdateForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TITLE_UPDATEOUTOFDATECOMMENTS";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.CommentUpdateForm_Closing);
			this.Load += new System.EventHandler(this.CommentUpdateForm_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Callback when the form has loaded
		/// </summary>
		/// <param name="sender">Object which called this event</param>
		/// <param name="e">Event arguments</param>
		private void CommentUpdateForm_Load(object sender, System.EventArgs e)
		{
			// Set this form to the stored dimensions
			this.Width = Convert.ToInt32(AppSettings.GetSetting("UpdateCommentDialogWidth", this.Width.ToString()));
			// Stored sizes are strings. The current designer size is the fallback when nothing has
			// been saved yet.
			this.Height = Convert.ToInt32(AppSettings.GetSetting("UpdateCommentDialogHeight", this.Height.ToString()));
			// The form is centred after resizing so the restored size is the one that gets
			// centred.
			this.CenterToScreen();

			Cursor.Current = Cursors.WaitCursor;
			// Repainting is suspended until the matching EndUpdate below. Both calls must stay
			// paired on every path.
			lstSynchKeys.BeginUpdate();

			// Populate the available schemes
			ReloadAvailableSchemes();

			// Refresh the list of out of sync comments
			lstSynchKeys.Items.Clear();

			bool clearRequirementTreeCache = false;
			string[] col = null;
			ListViewItem lvi = null;
			foreach (SynchKey o in this.storedSynchKeys)
			{
				// Check if the comment has changed
				if (!clearRequirementTreeCache)
					// Clear the requirement tree cache before searching for the first matching requirement in the source code
					CaliberRMAddinUtil.ClearRequirementTreeCache(caliberSession);					
				// Only out-of-date keys get a row. This check also supplies the NewRequirement
				// values read below.
				if (o.IsOutOfDate(caliberSession, requirementTreeCache))
				{
					col = new string[]
					{
						o.NewRequirement.Name + " - " + o.NewRequirement.RequirementType.Tag + o.RequirementIDNumber,
						CaliberRMAddinUtil.FormatRequirementVersion(o.RequirementMajorVersion, o.RequirementMinorVersion),
						CaliberRMAddinUtil.FormatRequirementVersion(o.NewRequirement.RequirementID.MajorVersionNumber, o.NewRequirement.RequirementID.MinorVersionNumber),
						o.NewRequirement.Baseline.Name,
						o.NewRequirement.Project.Name,
						o.TextDocument.DocumentName + ", " + String.Format(res["LABEL_LINENUMBER"], o.LineNumber)
					};
					lvi = new ListViewItem(col, 0);
					// The row keeps its SynchKey so the update and diff handlers can reach it.
					lvi.Tag = o;
					o.TextDocument.ActivateDocument(o.TextDocument.IDEDocumentObject);
					this.lstSynchKeys.Items.Add(lvi);
				}
			}

			// An empty result is replaced by a single message row instead of leaving a blank grid.
			if (this.lstSynchKeys.Items.Count == 0)
				ShowNoItemsInList();
			else
			{
				// Set the width to the header/data's width
				lstSynchKeys.Columns[0].Width = -1;
				// A width of -1 fits the column to its longest entry, and -2 fits it to its header
				// text.
				lstSynchKeys.Columns[1].Width = -2;
				lstSynchKeys.Columns[2].Width = -2;
				lstSynchKeys.Columns[3].Width = -1;
				lstSynchKeys.Columns[4].Width = -1;
				lstSynchKeys.Columns[5].Width = -2;
			}

			lstSynchKeys.EndUpdate();
			Cursor.Current = Cursors.Default;

			// Tell Parent we are done checking
			ParentSetStatusBarText(res["STATUS_READY"]);
		}

		/// <summary>
		/// Callback when the user clicks a list control's column header 
		/// </summary>
		/// <param name="sender">Object calling this event</param>
		/// <param name="e">Event arguments</param>
		private void lstSynchKeys_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Check if the column clicked on is the column we are already sorted on
			if (e.Column == synchKeyListSorter.SortColumn)
			{
				// Reverse the sort method
				if (synchKeyListSorter.Order == SortOrder.Ascending)
					synchKeyListSorter.Order = SortOrder.Descending;
				else
					synchKeyListSorter.Order = SortOrder.Ascending;
			}
			else
			{
				// Sort the new column Ascending
				synchKeyListSorter.SortColumn = e.Column;
				// A column that was not sorted before always starts ascending.
				synchKeyListSorter.Order = SortOrder.Ascending;
			}
			// Sort
			lstSynchKeys.Sort();
		}

		/// <summary>
		/// Repopulate the scheme list combo box
		/// </summary>
		private void ReloadAvailableSchemes()
		{
			cboCommentScheme.BeginUpdate();
			// With Sorted on, combo indexes follow alphabetical order, not the order of the
			// schemes array.
			cboCommentScheme.Sorted = true;
			cboCommentScheme.Items.Clear();

			int i;
			CommentingScheme[] schemes = AppSettings.GetAllCommentingSchemes();
			for (i = 0; i < schemes.Length; i++)
			{
				cboCommentScheme.Items.Add(schemes[i]);				
			}

			// Check to see if the scheme we were using went away
			// (we did this check from the inteface so we would not get out of sync 
			// updating settings while this dialog is open)
			CommentingScheme scheme = AppSettings.GetCurrentCommentingScheme();
			// An empty name means the current scheme is no longer among the saved ones. It is
			// added under the placeholder name so the selection below can find it.
			if (scheme.Name.Equals(""))
			{
				scheme.Name = AppSettings.APPSETTING_NOSCHEMENAME;
				cboCommentScheme.Items.Add(scheme);
			}

			// Update Combo to reflect current default
			cboCommentScheme.Text = scheme.Name;
			// This relies on the scheme name being present in the list. FindStringExact returns -1
			// when it is not.
			cboCommentScheme.SelectedIndex = cboCommentScheme.FindStringExact(cboCommentScheme.Text);
			cboCommentScheme.SelectedItem = cboCommentScheme.Items[cboCommentScheme.SelectedIndex];

			cboCommentScheme.EndUpdate();
		}

		/// <summary>
		/// Callback when the user has checked or unchecked an item in the list.
		/// Enables the update and diff buttons only while at least one item is checked.
		/// </summary>
		/// <param name="sender">Object which called this event</param>
		/// <param name="e">Event arguments</param>
		private void lstSynchKeys_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			bool hasAtLeastOne = false;
			// ItemCheck fires before the item's Checked value changes. So the clicked item is
			// judged by e.NewValue and skipped in the scan below.
			if (e.NewValue == CheckState.Checked)
				hasAtLeastOne = true;

			if (!hasAtLeastOne)
			{
				foreach (ListViewItem lvi in lstSynchKeys.Items)
				{
					// The clicked item still shows its old state here, so it is excluded by index.
					if (lvi.Checked && lvi.Index != e.Index)
					{
						hasAtLeastOne = true;
						break;
					}
				}
			}

			this.cmdUpdate.Enabled = hasAtLeastOne;
			this.cmdDiff.Enabled = hasAtLeastOne;
		}

		/// <summary>
		/// Updates the requirement id references for the selected ListViewItem objects.
		/// </summary>
		/// <param name="checkedItems">ListViewItem objects in the control which are checked</param>
		private void UpdateSelectedRequirementComments(ListView.CheckedListViewItemCollection checkedItems)
		{
			// If there is a collection of checked comments
			if (checkedItems != null)
			{
				Cursor.Current = Cursors.WaitCursor;
				ParentSetStatusBarText(res["STATUS_UPDATINGOUTOFDATECOMMENTS"]);
				lstSynchKeys.BeginUpdate();

				// Update each checked comment
				SynchKey so;
				CommentingScheme schemeToUse;
				string newCommentText;				
				foreach (ListViewItem lvi in checkedItems)
				{
					// Update the comment text with the new requirement name
					so = (SynchKey)lvi.Tag;
					if (so.NewRequirement != null)
					{
						// The scheme is read per item, so every checked comment in this pass uses
						// the same selection.
						schemeToUse = (CommentingScheme) cboCommentScheme.SelectedItem;
						newCommentText = CaliberRMAddinUtil.BuildCommentTextFromRequirement(schemeToUse, so.NewRequirement, caliberSession, caliberSession.CaliberServer);
						if (newCommentText != null && newCommentText.Length > 0)
						{
							// Crunch off the comment chars, and get the whitespace at the beginning of the comment
							newCommentText = newCommentText.Substring(2);
							string whitespace = "";
							int z;
							// This collects the leading whitespace of the old comment. For
							// example, "    // x" gives four spaces.
							for (z = 0; Char.IsWhiteSpace(so.CommentText[z]) && z < so.CommentText.Length; z++)
							{
								whitespace += so.CommentText[z];
							}
							// Indent every line of the newCommentText with this whitespace
							newCommentText = whitespace + newCommentText.Replace("\n", "\n" + whitespace);
							// The old comment is located by its exact stored text.
							so.TextDocument.ReplaceText(so.TextDocument.IDEDocumentObject, so.CommentText, newCommentText);
							// Only rewritten rows are removed. Items whose generated text was
							// empty, or that have no NewRequirement, stay listed.
							lvi.Remove();
						}
					}
				}

				bool isAnyItemsChecked = false;
				if (this.lstSynchKeys.Items.Count == 0)
					this.ShowNoItemsInList();
				else
				{
					if (this.lstSynchKeys.CheckedItems.Count > 0)
						isAnyItemsChecked = true;
				}

				// The buttons follow whatever is still checked after the removals.
				this.cmdUpdate.Enabled = isAnyItemsChecked;
				this.cmdDiff.Enabled = isAnyItemsChecked;
				this.lstSynchKeys.EndUpdate();
				Cursor.Current = Cursors.Default;
				ParentSetStatusBarText(res["STATUS_READY"]);
			}
		}

		/// <summary>
		/// Method to set a label indicating that nothing was found
		/// </summary>
		private void ShowNoItemsInList()
		{
			// Use display workaround to put a label in a ListControl
			lstSynchKeys.CheckBoxes = false;
			// Checkboxes and headers are turned off so the message row looks like a label and
			// cannot be checked for update.
			lstSynchKeys.HeaderStyle = ColumnHeaderStyle.None;
			lstSynchKeys.Columns.Clear();
			lstSynchKeys.Columns.Add("", -1, HorizontalAlignment.Left);
			lstSynchKeys.Items.Add(res["LABEL_NOOUTOFDATECOMMENTSFOUND"]);
			lstSynchKeys.Columns[0].Width = -1;
		}

		/// <summary>
		/// Callback when the dialog is closing
		/// </summary>
		/// <param name="sender">Object which called this event</param>
		/// <param name="e">Event arguments</param>
		private void CommentUpdateForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Save this form's dimensions
			AppSettings.SaveSetting("UpdateCommentDialogWidth", this.Width.ToString());
			// The size is saved on every close and read back in CommentUpdateForm_Load.
			AppSettings.SaveSetting("UpdateCommentDialogHeight", this.Height.ToString());
		}

		/// <summary>
		/// Callback when the user clicks the update button
		/// </summary>
		/// <param name="sender">Object which called this event</param>
		/// <param name="e">Event arguments</param>
		private void cmdUpdate_Click(object sender, System.EventArgs e)
		{
			UpdateSelectedRequirementComments(this.lstSynchKeys.CheckedItems);
		}

		/// <summary>
		/// Callback when the user clicks the diff button
		/// </summary>
		/// <param name="sender">Object which called this event</param>
		/// <param name="e">Event arguments</param>
		private void cmdDiff_Click(object sender, System.EventArgs e)
		{
            // Get the comments that have been checked
            ArrayList checkedSynchKeys = new ArrayList(this.lstSynchKeys.CheckedItems.Count);
            foreach (ListViewItem li in lstSynchKeys.CheckedItems)
            {
                checkedSynchKeys.Add(li.Tag);
			}
            // The diff dialog is opened only when at least one key is checked.
            if (checkedSynchKeys.Count > 0)
            {
                CommentDiffForm formDiff = new CommentDiffForm(checkedSynchKeys);
                formDiff.ShowDialog();
            }
		}
	}

}

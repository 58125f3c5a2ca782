/*
 * Read-only window listing requirement changes made since each synch key's stored revision. The
 * constructor walks every key's requirement history and turns each qualifying change into a
 * five-string row: requirement name, field label, old value, new value and date. It drops pairs of
 * changes that cancel each other out and stores the rows in changesList, which the Load handler
 * then copies into the list view. Column clicks re-sort the list through a shared
 * ListViewColumnSorter.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Starbase.CaliberRM.Interop;

namespace CaliberRMAddin.Control
{
	public class CommentDiffForm : System.Windows.Forms.Form
	{
		private CaliberRMAddin.Util.IntegrationResources res = new CaliberRMAddin.Util.IntegrationResources();

		private ListViewColumnSorter changeListSorter;

		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.ListView lstChanges;
		private System.Windows.Forms.ColumnHeader hdrRequirement;
		private System.Windows.Forms.ColumnHeader hdrRevisionDate;
		private System.Windows.Forms.ColumnHeader hdrAttribute;
		private System.Windows.Forms.ColumnHeader hdrOldValue;
		private System.Windows.Forms.ColumnHeader hdrNewValue;

		/// <summary>
		/// Rows of five strings in column order, filled by the constructor and read by the Load
		/// handler.
		/// </summary>
		private ArrayList changesList = null;

		private System.ComponentModel.IContainer components = null;

		public CommentDiffForm(ArrayList synchKeysList)
		{
			InitializeComponent();

			cmdClose.Text = res["COMMAND_CLOSE"];
			hdrRequirement.Text = res["LABEL_CHANGEHEADER_REQ"];
			hdrAttribute.Text = res["LABEL_CHANGEHEADER_ATTRIBUTE"];
			hdrOldValue.Text = res["LABEL_CHANGEHEADER_OLDVALUE"];
			hdrNewValue.Text = res["LABEL_CHANGEHEADER_NEWVALUE"];
			hdrRevisionDate.Text = res["LABEL_CHANGEHEADER_DATECHANGED"];
			Text = res["TITLE_REQCOMMENTDIFF"];

			changeListSorter = new ListViewColumnSorter();
			// From here on the list view orders its items by changeListSorter's column and
			// direction.
			lstChanges.ListViewItemSorter = changeListSorter;
			
			changesList = new ArrayList();

            //fill in list of changes made after the requirement revision stored in the synch key
            foreach (CaliberRMAddin.Util.SynchKey synchRequirement in synchKeysList)
            {
                // Keys without a NewRequirement yield no rows.
                if (synchRequirement.NewRequirement != null)
                {
                    // Rows are collected per requirement, so the consolidation below only matches
                    // changes of the same requirement.
                    ArrayList changes = new ArrayList();
                    foreach (HistoryRevision revEntity in synchRequirement.NewRequirement.History.Revisions)
                    {
                        Starbase.CaliberRM.Interop.Version revVersion = revEntity.Version;
                        // Only revisions newer than the stored major.minor count: with 2.3 stored,
                        // 2.4 and 3.0 qualify, while 2.3 and 1.9 do not.
                        if ((revVersion.MajorVersion > synchRequirement.RequirementMajorVersion) || ((revVersion.MajorVersion == synchRequirement.RequirementMajorVersion) && (revVersion.MinorVersion > synchRequirement.RequirementMinorVersion)))
                        {
                            foreach (HistoryChange changeEntity in revEntity.Changes)
                            {
                                // Null and any type not tested below leave an empty string,
                                // attributes and users give their Name, and attribute values give
                                // the utility's string form.
                                string oldValueString = "";
                                if (changeEntity.OldValue == null) oldValueString = "";
                                else if (changeEntity.OldValue is Starbase.CaliberRM.Interop.Attribute) oldValueString = ((IAttribute)(Starbase.CaliberRM.Interop.Attribute)changeEntity.OldValue).Name;
                                else if (changeEntity.OldValue is Starbase.CaliberRM.Interop.AttributeValue) oldValueString = CaliberRMAddin.Util.CaliberRMAddinUtil.GetAttributesCurrentValueAsString((Starbase.CaliberRM.Interop.AttributeValue)changeEntity.OldValue);
                                else if (changeEntity.OldValue is Starbase.CaliberRM.Interop.user) oldValueString = ((IUser)(Starbase.CaliberRM.Interop.user)changeEntity.OldValue).Name;
                                else if (changeEntity.OldValue is string) oldValueString = (string)changeEntity.OldValue;
                                // Line breaks become spaces, carriage returns are removed and tabs
                                // become four spaces, so each value fits on one list row.
                                oldValueString = oldValueString.Replace("\n", " ").Replace("\r", "").Replace("\t", "    ");

                                string newValueString = "";
                                if (changeEntity.NewValue == null) newValueString = "";
                                else if (changeEntity.NewValue is Starbase.CaliberRM.Interop.Attribute) newValueString = ((IAttribute)(Starbase.CaliberRM.Interop.Attribute)changeEntity.NewValue).Name;
                                else if (changeEntity.NewValue is Starbase.CaliberRM.Interop.AttributeValue) newValueString = CaliberRMAddin.Util.CaliberRMAddinUtil.GetAttributesCurrentValueAsString((Starbase.CaliberRM.Interop.AttributeValue)changeEntity.NewValue);
                                else if (changeEntity.NewValue is Starbase.CaliberRM.Interop.user) newValueString = ((IUser)(Starbase.CaliberRM.Interop.user)changeEntity.NewValue).Name;
                                else if (changeEntity.NewValue is string) newValueString = (string)changeEntity.NewValue;
                                newValueString = newValueString.Replace("\n", " ").Replace("\r", "").Replace("\t", "    ");

                                string changePropertyString = "";
                                // Trace changes get a localized label: a trace whose old text
                                // contains "deleted" and whose new text is empty counts as
                                // deleted, and one whose new text contains "added" with empty old
                                // text counts as new. Any other trace change shows as Trace, group
                                // changes get one fixed label, and other field names lose the
                                // localized history prefix.
                                if (changeEntity.fieldName.ToLower().Equals("trace"))
                                {
                                    if ((oldValueString.IndexOf("deleted") >= 0 && newValueString.Equals("")) || (oldValueString.Equals(newValueString.Equals("")))) changePropertyString = res["LABEL_TRACEDELETED"];
                                    else if (newValueString.IndexOf("added") >= 0 && oldValueString.Equals("")) changePropertyString = res["LABEL_NEWTRACE"];
                                    else changePropertyString = "Trace";
                                }
                                else if (changeEntity.fieldName.ToLower().Equals("group")) changePropertyString = res["LABEL_GROUPMODIFIED"];
                                else changePropertyString = changeEntity.fieldName.Replace(res["LABEL_HISTORYCHANGETOREQ_PREFIX"], "");

                                string reqIDString = synchRequirement.NewRequirement.Name;

                                // OLEDate is an OLE Automation date, so it is converted to
                                // DateTime and formatted with the resource format string.
                                string dateChangedString = DateTime.FromOADate(revEntity.OLEDate).ToString(res["FORMAT_HISTORYCHANGE_DTTM"]);

                                //check for and consolidate equal changes
                                bool addChange = true;
                                // A change that restores a field's earlier value cancels out. With
                                // an earlier row Status A to B, a later change Status B to A
                                // matches on field and on the earlier old value A equalling the
                                // new value A, so the earlier row is removed and the new change is
                                // not added.
                                foreach (string[] changeRow in changes)
                                {
                                    if (changeRow[1].Equals(changePropertyString) && changeRow[2].Equals(newValueString))
                                    {
                                        //check that one is not deleted
                                        if (!changeRow[2].Equals("") || !changeRow[3].Equals(""))
                                        {
                                            // Leaving the loop right after Remove is required,
                                            // since changing an ArrayList during foreach makes the
                                            // enumerator throw on its next step.
                                            changes.Remove(changeRow);
                                            addChange = false;
                                            break;
                                        }
                                    }

                                }
                                if (addChange) changes.Add(new string[] { reqIDString, changePropertyString, oldValueString, newValueString, dateChangedString });
                            }
                        }
                    }
                    changesList.AddRange(changes);
                }
            }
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
			this.cmdClose = new System.Windows.Forms.Button();
			this.lstChanges = new System.Windows.Forms.ListView();
			this.hdrRequirement = new System.Windows.Forms.ColumnHeader();
			this.hdrAttribute = new System.Windows.Forms.ColumnHeader();
			this.hdrOldValue = new System.Windows.Forms.ColumnHeader();
			this.hdrNewValue = new System.Windows.Forms.ColumnHeader();
			this.hdrRevisionDate = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// cmdClose
			// 
			this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Location = new System.Drawing.Point(408, 195);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.TabIndex = 1;
			this.cmdClose.Text = "COMMAND_CLOSE";
			// 
			// lstChanges
			// 
			this.lstChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstChanges.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.hdrRequirement,
																						 this.hdrAttribute,
																						 this.hdrOldValue,
																						 this.hdrNewValue,
																						 this.hdrRevisionDate});
			this.lstChanges.FullRowSelect = true;
			this.lstChanges.Location = new System.Drawing.Point(8, 8);
			this.lstChanges.MultiSelect = false;
			this.lstChanges.Name = "lstChanges";
			this.lstChanges.Size = new System.Drawing.Size(476, 179);
			this.lstChanges.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lstChanges.TabIndex = 0;
			this.lstChanges.View = System.Windows.Forms.View.Details;
			this.lstChanges.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstChanges_ColumnClick);
			// 
			// hdrRequirement
			// 
			this.hdrRequirement.Text = "LABEL_CHANGEHEADER_REQ";
			this.hdrRequirement.Width = 100;
			// 
			// hdrAttribute
			// 
			this.hdrAttribute.Text = "LABEL_CHANGEHEADER_ATTRIBUTE";
			this.hdrAttribute.Width = 70;
			// 
			// hdrOldValue
			// 
			this.hdrOldValue.Text = "LABEL_CHANGEHEADER_OLDVALUE";
			this.hdrOldValue.Width = 100;
			// 
			// hdrNewValue
			// 
			this.hdrNewValue.Text = "LABEL_CHANGEHEADER_NEWVALUE";
			this.hdrNewValue.Width = 100;
			// 
			// hdrRevisionDate
			// 
			this.hdrRevisionDate.Text = "LABEL_CHANGEHEADER_DATECHANGED";
			this.hdrRevisionDate.Width = 100;
			// 
			// CommentDiffForm
			// 
			this.AcceptButton = this.cmdClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(492, 226);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lstChanges,
																		  this.cmdClose});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 220);
			this.Name = "CommentDiffForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TITLE_REQCOMMENTDIFF";
			this.Load += new System.EventHandler(this.CommentDiffForm_Load);
			this.ResumeLayout(false);

		}

		private void CommentDiffForm_Load(object sender, System.EventArgs e)
		{
			lstChanges.BeginUpdate();
			lstChanges.Items.Clear();
			foreach (string[] changerow in changesList)
			{
				// The first string becomes the item text and the rest become its subitems,
				// matching the column order set in InitializeComponent.
				lstChanges.Items.Add(new ListViewItem(changerow));
			}
			lstChanges.EndUpdate();
		}

		private void lstChanges_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Clicking the sorted column again flips its direction, and clicking another column
			// sorts that column ascending.
			if (e.Column == changeListSorter.SortColumn) 
			{
				if (changeListSorter.Order == SortOrder.Ascending) changeListSorter.Order = SortOrder.Descending;
				else  changeListSorter.Order = SortOrder.Ascending;
			}
			else  
			{
				changeListSorter.SortColumn = e.Column;
				changeListSorter.Order = SortOrder.Ascending;
			}

			// Finally, sort using new parameters
			lstChanges.Sort();
		}
	}
}

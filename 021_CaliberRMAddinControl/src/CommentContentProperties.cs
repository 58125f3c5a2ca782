/*
 * Options page, exposed to COM for the development environment's Tools Options dialog, where the
 * user picks which requirement data goes into comments. OnAfterCreated loads the content options
 * from AppSettings and ticks each one by its stored Setting. The Select all and Clear all buttons
 * only change the ticks. OnOK sums the ticked options' values and saves the total, while OnCancel
 * saves nothing. The static register functions add the registry entries COM needs to host the
 * control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Text;
using System.Reflection;

namespace CaliberRMAddin.Control
{
	[ProgId("CaliberRMAddin.CommentContentProperties")]
	[Guid("0B5A0C3A-BC97-4234-9734-996EF6A9F09A")]
	public class CommentContentProperties : System.Windows.Forms.UserControl, IDTToolsOptionsPage
	{
		private CaliberRMAddin.Util.IntegrationResources res = new CaliberRMAddin.Util.IntegrationResources();
		private System.Windows.Forms.GroupBox grpConnectionOptions;
		private System.Windows.Forms.Label lblOptions;
		private System.Windows.Forms.CheckedListBox lstContentOptions;
		private System.Windows.Forms.Label lblContentOptions;
		private System.Windows.Forms.Button cmdSelectAll;
		private System.Windows.Forms.Button cmdClearAll;
		
		private System.ComponentModel.Container components = null;
		
		public CommentContentProperties() : base()		{
			InitializeComponent();
			lblOptions.Text = res["LABEL_REQCOMMENTCONTENT"];
			lblContentOptions.Text = res["LABEL_COMMENTCONTENTINFO"];
			cmdSelectAll.Text = res["COMMAND_SELECTALL"];
			cmdClearAll.Text = res["COMMAND_CLEARALL"];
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

		[ComRegisterFunction()]
		public static void RegisterClass(string key)
		{
			StringBuilder skey = new StringBuilder(key);
			// The registration key arrives as a full path, and stripping the root prefix leaves a
			// path relative to Registry.ClassesRoot.
			skey.Replace(@"HKEY_CLASSES_ROOT\", "");
			RegistryKey rk = Registry.ClassesRoot.OpenSubKey(skey.ToString(), true);
			// An empty Control subkey marks the class as a control, and CodeBase on InprocServer32
			// points the COM host to this assembly's file.
			RegistryKey ctrl = rk.CreateSubKey("Control");
			ctrl.Close();
			RegistryKey inprocServer32 = rk.OpenSubKey("InprocServer32", true);
			inprocServer32.SetValue("CodeBase", Assembly.GetExecutingAssembly().CodeBase);
			inprocServer32.Close();
			rk.Close();
		}
		
		[ComUnregisterFunction()]
		public static void UnregisterClass(string key)
		{
			StringBuilder skey = new StringBuilder(key);
			skey.Replace(@"HKEY_CLASSES_ROOT\", "");
			RegistryKey rk = Registry.ClassesRoot.OpenSubKey(skey.ToString(), true);
			rk.DeleteSubKey("Control",false);
			rk.OpenSubKey("InprocServer32", true);
			rk.DeleteSubKey("CodeBase",false);
			rk.Close();
		}

		private void InitializeComponent()
		{
			this.grpConnectionOptions = new System.Windows.Forms.GroupBox();
			this.lblOptions = new System.Windows.Forms.Label();
			this.lstContentOptions = new System.Windows.Forms.CheckedListBox();
			this.lblContentOptions = new System.Windows.Forms.Label();
			this.cmdSelectAll = new System.Windows.Forms.Button();
			this.cmdClearAll = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// grpConnectionOptions
			// 
			this.grpConnectionOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpConnectionOptions.Location = new System.Drawing.Point(24, 0);
			this.grpConnectionOptions.Name = "grpConnectionOptions";
			this.grpConnectionOptions.Size = new System.Drawing.Size(372, 8);
			this.grpConnectionOptions.TabIndex = 2;
			this.grpConnectionOptions.TabStop = false;
			// 
			// lblOptions
			// 
			this.lblOptions.AutoSize = true;
			this.lblOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblOptions.Name = "lblOptions";
			this.lblOptions.Size = new System.Drawing.Size(162, 14);
			this.lblOptions.TabIndex = 1;
			this.lblOptions.Text = "LABEL_REQCOMMENTCONTENT";
			this.lblOptions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lstContentOptions
			// 
			this.lstContentOptions.CheckOnClick = true;
			this.lstContentOptions.Location = new System.Drawing.Point(4, 68);
			this.lstContentOptions.Name = "lstContentOptions";
			this.lstContentOptions.Size = new System.Drawing.Size(308, 180);
			this.lstContentOptions.TabIndex = 3;
			// 
			// lblContentOptions
			// 
			this.lblContentOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblContentOptions.Location = new System.Drawing.Point(4, 32);
			this.lblContentOptions.Name = "lblContentOptions";
			this.lblContentOptions.Size = new System.Drawing.Size(388, 32);
			this.lblContentOptions.TabIndex = 4;
			this.lblContentOptions.Text = "LABEL_COMMENTCONTENTINFO";
			// 
			// cmdSelectAll
			// 
			this.cmdSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdSelectAll.Location = new System.Drawing.Point(320, 68);
			this.cmdSelectAll.Name = "cmdSelectAll";
			this.cmdSelectAll.TabIndex = 5;
			this.cmdSelectAll.Text = "COMMAND_SELECTALL";
			this.cmdSelectAll.Click += new System.EventHandler(this.cmdSelectAll_Click);
			// 
			// cmdClearAll
			// 
			this.cmdClearAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdClearAll.Location = new System.Drawing.Point(320, 100);
			this.cmdClearAll.Name = "cmdClearAll";
			this.cmdClearAll.TabIndex = 6;
			this.cmdClearAll.Text = "COMMAND_CLEARALL";
			this.cmdClearAll.Click += new System.EventHandler(this.cmdClearAll_Click);
			// 
			// CommentContentProperties
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cmdClearAll,
																		  this.cmdSelectAll,
																		  this.lblContentOptions,
																		  this.lstContentOptions,
																		  this.lblOptions,
																		  this.grpConnectionOptions});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "CommentContentProperties";
			this.Size = new System.Drawing.Size(400, 256);
			this.ResumeLayout(false);

		}

		public void GetProperties(ref object PropertiesObject)
		{
			//not needed for this addin
		}
		public void OnAfterCreated(DTE DTEObject)
		{

			// Clearing first keeps a second call from adding the options twice, and BeginUpdate
			// holds off redrawing until EndUpdate.
			lstContentOptions.BeginUpdate();
			lstContentOptions.Items.Clear();
			lstContentOptions.Items.AddRange( CaliberRMAddin.Util.AppSettings.GetCommentContentOptions() );
			// Every item must be a CommentContentOption, since the cast below reads its Setting to
			// set the initial tick.
			for (int i=0;i<lstContentOptions.Items.Count;i++)
				lstContentOptions.SetItemChecked(i, ((CaliberRMAddin.Util.CommentContentOption) lstContentOptions.Items[i]).Setting );
			lstContentOptions.EndUpdate();
		}
		
		public void OnCancel()
		{
			//do nothing			
		}
		public void OnHelp(){}//not needed for this addin
		
		public void OnOK()
		{
			long ContentOptionsSettingValue = 0;

			// Ticked values are added together, so ticking options whose OptionValue are 1 and 4
			// saves the string "5".
			foreach (CaliberRMAddin.Util.CommentContentOption ccoption in lstContentOptions.CheckedItems) ContentOptionsSettingValue += (long) ccoption.OptionValue;
			
			CaliberRMAddin.Util.AppSettings.SaveSetting("CommentContentOptions", Convert.ToString( ContentOptionsSettingValue ) );
		}
		private void cmdSelectAll_Click(object sender, System.EventArgs e)
		{
			for (int i=0;i<lstContentOptions.Items.Count;i++) lstContentOptions.SetItemChecked(i, true );
		}

		private void cmdClearAll_Click(object sender, System.EventArgs e)
		{
			for (int i=0;i<lstContentOptions.Items.Count;i++) lstContentOptions.SetItemChecked(i, false );
		}
	}
}

using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using Microsoft.Win32;

using CaliberRM.RequirementTreeControl;
using CaliberRMAddin.Util;
using Starbase.CaliberRM.Interop;

namespace CaliberRMAddin.Control
{
	/// <summary>
	/// VSRequirementTreeControl is the main UserControl that makes up the Caliber integration.  
	/// This control contains the logic for the Tool Windows GUI which controls Caliber server 
	/// connection and Project/Baseline selection, and displays the CaliberRM Requirement Tree.
	/// This is the user control contained with the VSRequirementTreeControl.
	/// </summary>
	[GuidAttribute("731787EE-9155-482e-9CDE-76674BFD7476")]
	[ProgId("CaliberRMAddin.VSRequirementTreeControl")]	
	public partial class VSRequirementTreeControl : System.Windows.Forms.UserControl
	{
		#region PrivateConstants
		//Constants
		private const string PRODUCT_CODE_VIEWER = "RMWV"; //RM-Web Viewer 
		private const string VIEWER_APPLICATION_NAME = "CaliberRM/Microsoft VS.NET Integration"; //Application name displayed in CaliberRM Dashboard
		private const int MENUINDEX_NOFILTER = 0;
		private const int MENUINDEX_OWNERFILTER = 1;	
		private const int MENUINDEX_STATUSFILTER = 2;	
		private const int MENUINDEX_PRIORITYFILTER = 3;	
		private const int MENUINDEX_RESPONSIBLEFILTER = 4;	
		private const int SUBMENUINDEX_GROUP = 1;	
		private const int SUBMENUINDEX_USER = 2;	
		private const int MAXIMUM_RECENT_SERVERS_COUNT = 8;
		private const int DEFAULTUPDATECOMMENT_IMAGEINDEX = 9;
		private const int FOUNDOUTOFDATECOMMENTSALERT_IMAGEINDEX = 11;
		#endregion Constants

		#region PrivateCommentClasses
		//Comparer to sort lists of CaliberObjects alphabetically
		private class CaliberObjectComparer : IComparer
		{
			public int Compare (object a, object b)
			{
				// Names are lower-cased before comparing, so sorting ignores case. Equal names
				// compare as 0, and their order after sorting is not defined.
				return ((Starbase.CaliberRM.Interop.CaliberObject)a).Name.ToLower().CompareTo(((Starbase.CaliberRM.Interop.CaliberObject)b).Name.ToLower());
			}
		}

		//Comparer to sort lists of RequirementTreeNode alphabetically
		private class RequirementTreeNodeComparer : IComparer
		{
			public int Compare (object a, object b)
			{
				return ((Starbase.CaliberRM.Interop.RequirementTreeNode)a).Name.ToLower().CompareTo(((Starbase.CaliberRM.Interop.RequirementTreeNode)b).Name.ToLower());
			}
		}

		//Comparer to sort lists of CommentingSchemes alphabetically
		private class CommentingSchemeComparer : IComparer
		{
			public int Compare (object a, object b)
			{
				return ((CommentingScheme)a).Name.ToLower().CompareTo(((CommentingScheme)b).Name.ToLower());
			}
		}
		#endregion PrivateCommentClasses

		#region SDKSection
		//** CaliberRM SDK Objects:

		//Resources object - This object defines all the addin's message strings (NOTE: this is not an SDK object)
		private IntegrationResources res = new IntegrationResources();

		//Represents the CaliberRM Session currently connected to a CaliberRM Server
		private Session caliberSession = null;

		//A reference to the CaliberRM Server used in the current session
		private CaliberServer caliberServer = null;

		//List of available commenting schemes  (NOTE: this is not an SDK object)
		private ArrayList availableCommentingSchemes;

		//Cached lists of CaliberObject data
		private ArrayList cachedSortedGroups;
		private ArrayList cachedSortedUsers;
		private ArrayList cachedStatusOptions;
		private ArrayList cachedPriorityOptions;
		#endregion SDKSection

		//Delegates, used to communicate with parent control
		private ClearPropertiesWindowDelegate ParentClearPropertiesWindow = null;
		private FillPropertiesWindowDelegate ParentFillPropertiesWindow = null;
		private SetStatusBarTextDelegate ParentSetStatusBarText = null;
		private FindSynchKeysInSolutionDelegate ParentFindSynchKeysInSolution = null;
		private GetSearchedDocsDelegate ParentGetSearchedDocs = null;
		private GetOpenTextDocumentsDelegate ParentGetOpenTextDocuments = null;

		//UI Controls
		private System.Windows.Forms.ImageList img16;	//(Text, requirement status images)
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlLoginPanel;
		private System.Windows.Forms.Panel pnlLoginPanelInner;
		private System.Windows.Forms.Panel pnlMainPanel;
		private System.Windows.Forms.Panel pnlTreeViewPanel;
		private System.Windows.Forms.Panel pnlLoginControls;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label lblHost;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.PictureBox picLogo;
		private System.Windows.Forms.ToolBar tbMain;
		private System.Windows.Forms.ToolBarButton cmdConnect;
		private System.Windows.Forms.ToolBarButton tbbttnSep1;
		private System.Windows.Forms.ToolBarButton tbbttnSep2;
		private System.Windows.Forms.ToolBarButton cmdHierarchicalNumbers;
		private System.Windows.Forms.ToolBarButton cmdSerialNumbers;
		private System.Windows.Forms.ComboBox cboHost;
		private System.Windows.Forms.ToolBarButton cmdFilter;
		private System.Windows.Forms.ContextMenu mnuFilters;
		private System.Windows.Forms.ContextMenu mnuCommentingScheme;
		private System.Windows.Forms.ToolBarButton cmdCommentingScheme;
		private System.Windows.Forms.ToolBarButton cmdProjectBaseline;
		private System.Windows.Forms.ContextMenu mnuProjectBaseline;
		private System.Windows.Forms.ToolBarButton cmdUpdateComments;
		private System.Windows.Forms.ImageList imgCommentUpdateImage;
		private System.Windows.Forms.ToolBarButton cmdRefresh;
		private System.Windows.Forms.TextBox txtPropTitle;
		private System.Windows.Forms.PropertyGrid propRequirementProperties;
		private System.Windows.Forms.Panel pnlPropertyGrid;
		private System.Windows.Forms.Panel pnlRequirementTreePanel;
		private CaliberRM.RequirementTreeControl.RequirementTreeControl requirementTree;
		private System.Windows.Forms.Splitter splitter;
		private System.Windows.Forms.Label lblMissingSDKMessage;
		private System.Windows.Forms.Button cmdLogin;
		
		//Variables for tracking the state of the UI
		private bool showEmbeddedPropertyGrid = true;
		private bool showHierarchicalNumbers = false;
		private bool showSerialNumbers = true;
		private string recentServerList = "";

		private string sdkMissingErrorMessage = null;
		private string sdkCheckRegistryKey = @"SOFTWARE\Elrevia\CaliberRM SDK\5.1";

		public VSRequirementTreeControl()
		{
			// The default SDK-missing message is read before the UI is built. Hosts can replace it
			// through MissingCaliberSDKMessage.
			sdkMissingErrorMessage = res["ERROR_MISSINGSDKMESSAGE"];
			
			InitializeComponent();
			cmdLogin.Text = res["COMMAND_CONNECT"];
			lblPassword.Text = res["LABEL_PASSWORD"];
			lblUser.Text = res["LABEL_USERNAME"];
			lblHost.Text = res["LABEL_HOST"];
			cmdConnect.ToolTipText = res["TOOLTIP_LOGOUT"];
			cmdProjectBaseline.ToolTipText = res["TOOLTIP_SELECTPROJECTBASELINE"];
			cmdRefresh.ToolTipText = res["TOOLTIP_REFRESH"];
			cmdHierarchicalNumbers.ToolTipText = res["TOOLTIP_HIERARCHICALNUMS"];
			cmdSerialNumbers.ToolTipText = res["TOOLTIP_SERIALNUMS"];
			cmdFilter.ToolTipText = res["TOOLTIP_FILTER"];
			cmdCommentingScheme.ToolTipText = res["TOOLTIP_COMMENTINGSCHEME"];
			cmdUpdateComments.ToolTipText = res["TOOLTIP_DEFAULTUPDATECOMMENT"];
			
			//Create new commenting schemes list and clear all caches
			availableCommentingSchemes = new System.Collections.ArrayList();
			cachedSortedGroups = null;
			cachedSortedUsers = null;
			cachedStatusOptions = null;
			cachedPriorityOptions = null;
			
		}

		/// <summary>
		/// Initializes the TreeControl passed to it by the consuming tool window, and 
		/// wires the TreeControl's delegates (used to communicate with the consuming tool window)
		/// to the tool window's implementation of the same delegates.
		/// </summary>
		/// <param name="LoginLogoImage">The logo image drawn on the login panel.</param>
		/// <param name="ParentClearPropertiesWindowMethod">ClearPropertiesWindowDelegate that links to the consuming tool window.</param>
		/// <param name="ParentFillPropertiesWindowMethod">FillPropertiesWindowDelegate that links to the consuming tool window.</param>
		/// <param name="ParentSetStatusBarTextMethod">SetStatusBarTextDelegate that links to the consuming tool window.</param>
		/// <param name="ParentFindSynchKeysInSolutionMethod">FindSynchKeysInSolutionDelegate that links to the consuming tool window.</param>
		/// <param name="ParentGetSearchedDocsMethod">GetSearchedDocsDelegate that links to the consuming tool window.</param>
		/// <param name="ParentGetOpenTextDocumentsMethod">GetOpenTextDocumentsDelegate that links to the consuming tool window.</param>
		public VSRequirementTreeControl(Image LoginLogoImage, ClearPropertiesWindowDelegate ParentClearPropertiesWindowMethod, FillPropertiesWindowDelegate ParentFillPropertiesWindowMethod, SetStatusBarTextDelegate ParentSetStatusBarTextMethod, FindSynchKeysInSolutionDelegate ParentFindSynchKeysInSolutionMethod, GetSearchedDocsDelegate ParentGetSearchedDocsMethod, GetOpenTextDocumentsDelegate ParentGetOpenTextDocumentsMethod)
		{
			// This constructor does not localise the labels and tooltips as the parameterless one
			// does.
			InitializeComponent();
			
			//Create new commenting schemes list and clear all caches
			availableCommentingSchemes = new System.Collections.ArrayList();
			cachedSortedGroups = null;
			cachedSortedUsers = null;
			cachedStatusOptions = null;
			cachedPriorityOptions = null;
			
			//Initialize the control
			InitializeControl(LoginLogoImage, ParentClearPropertiesWindowMethod, ParentFillPropertiesWindowMethod, 
				ParentSetStatusBarTextMethod, ParentFindSynchKeysInSolutionMethod, 
				ParentGetSearchedDocsMethod, ParentGetOpenTextDocumentsMethod);
		}

		/// <summary>
		/// Initializes the TreeControl passed to it by the consuming tool window, sets
		/// up the control's appearance, and wires the TreeControl's delegates (used to communicate 
		/// with the consuming tool window) to the tool window's implementation of the same delegates.
		/// </summary>
		/// <param name="LoginLogoImage">The logo image drawn on the login panel.</param>
		/// <param name="ParentClearPropertiesWindowMethod">ClearPropertiesWindowDelegate that links to the consuming tool window.</param>
		/// <param name="ParentFillPropertiesWindowMethod">FillPropertiesWindowDelegate that links to the consuming tool window.</param>
		/// <param name="ParentSetStatusBarTextMethod">SetStatusBarTextDelegate that links to the consuming tool window.</param>
		/// <param name="ParentFindSynchKeysInSolutionMethod">FindSynchKeysInSolutionDelegate that links to the consuming tool window.</param>
		/// <param name="ParentGetSearchedDocsMethod">GetSearchedDocsDelegate that links to the consuming tool window.</param>
		/// <param name="ParentGetOpenTextDocumentsMethod">GetOpenTextDocumentsDelegate that links to the consuming tool window.</param>
		public void InitializeControl(Image LoginLogoImage, ClearPropertiesWindowDelegate ParentClearPropertiesWindowMethod, FillPropertiesWindowDelegate ParentFillPropertiesWindowMethod, SetStatusBarTextDelegate ParentSetStatusBarTextMethod, FindSynchKeysInSolutionDelegate ParentFindSynchKeysInSolutionMethod, GetSearchedDocsDelegate ParentGetSearchedDocsMethod, GetOpenTextDocumentsDelegate ParentGetOpenTextDocumentsMethod)
		{
			if (LoginLogoImage != null)
			{
				picLogo.Size = LoginLogoImage.Size; //Make the picture box the same size as the logo
				picLogo.Image = LoginLogoImage;		//Draw login logo
			}
			ParentClearPropertiesWindow = ParentClearPropertiesWindowMethod;
			ParentFillPropertiesWindow = ParentFillPropertiesWindowMethod;
			ParentSetStatusBarText = ParentSetStatusBarTextMethod;
			ParentFindSynchKeysInSolution = ParentFindSynchKeysInSolutionMethod;
			ParentGetSearchedDocs = ParentGetSearchedDocsMethod;
			ParentGetOpenTextDocuments = ParentGetOpenTextDocumentsMethod;
			
			//Hide the commenting mechanisms by default unless the DevStudio/VS.NET addin draws them
			ShowCommentingSchemeButton = false;
			ShowUpdateCommentsButton = false;
		}

		/// <summary>
		/// Watches for Enter key pressed when login panel is visible and login button is enabled.  
		/// This allows the login to be triggered, by pressing the enter key, when the password box
		/// has the input focus.
		/// </summary>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Pressing Enter on the login panel acts like clicking the Login button. Returning
			// true stops the key from being processed further.
			if (keyData == Keys.Return && pnlLoginPanel.Visible && cmdLogin.Enabled)
			{
				cmdLogin.Focus();
				cmdLogin_Click(null, null);
				return true;
			}
			return base.ProcessDialogKey(keyData);	//Not handled, so we'll let the next control have a go
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void VSRequirementTreeControl_Load(object sender, System.EventArgs e)
		{
			//Draw the password box with dots instead of letters, if running on Windows 2000 or greater			
			int os_major = System.Environment.OSVersion.Version.Major;
			// Platform version 5 and above on Win32NT covers Windows 2000 and later. On older
			// systems the default password character is kept.
			if (System.Environment.OSVersion.Platform == PlatformID.Win32NT && os_major >= 5)
			{
				txtPassword.PasswordChar = '\x25CF';
			}

			showSerialNumbers = AppSettings.GetBoolSetting("ShowSerialNumbers");
			showHierarchicalNumbers = AppSettings.GetBoolSetting("ShowHierarchicalNumbers");
			txtUser.Text = AppSettings.GetSetting("UserName");
			recentServerList = AppSettings.GetSetting("RecentlyUsedCaliberServers");
			// The host list must be built before the saved host text is assigned. Otherwise the
			// Clear inside BuildHostControlList would discard the text.
			BuildHostControlList();
			cboHost.Text = AppSettings.GetSetting("LastCaliberServer");
			cmdSerialNumbers.Pushed = showSerialNumbers;
			requirementTree.ShowSerialNumbers = showSerialNumbers;
			cmdHierarchicalNumbers.Pushed = showHierarchicalNumbers;
			requirementTree.ShowHierarchicalNumbers = showHierarchicalNumbers;

			pnlLoginPanel.Dock = DockStyle.Fill;
			pnlMainPanel.Dock = DockStyle.Fill;
			ShowHideEmbeddedPropertyGrid();
			// Called at load time to start in the logged-out state, with the login panel visible.
			DisconnectCaliberServer();

			//Check for presence if CaliberRM SDK
			if (!IsCaliberSDKAvailable())
			{
				lblMissingSDKMessage.Text = sdkMissingErrorMessage;
				pnlLoginControls.Enabled = false;
				pnlLoginControls.Visible = false;
			}
			else
			{
				lblMissingSDKMessage.Text = "";
				pnlLoginControls.Visible = true;
				pnlLoginControls.Enabled = true;
			}
		}

		private bool IsCaliberSDKAvailable()
		{
			// The SDK counts as present if its registry key exists under either HKEY_LOCAL_MACHINE
			// or HKEY_CURRENT_USER.
			return (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sdkCheckRegistryKey) != null ||
				Microsoft.Win32.Registry.CurrentUser.OpenSubKey(sdkCheckRegistryKey) != null);
		}

		private void VSRequirementTreeControl_Resize(object sender, System.EventArgs e)
		{
			//Center the login panel both horizontally and vertically
			pnlLoginControls.Left = (pnlLoginPanelInner.Width - pnlLoginControls.Width) / 2;
			// Lifting the panel by a third of the logo's height keeps the logo above the controls
			// visually balanced.
			pnlLoginControls.Top = (pnlLoginPanelInner.Height - pnlLoginControls.Height) / 2 - picLogo.Height / 3;
		}

		private void BuildHostControlList()
		{
			cboHost.BeginUpdate();
			cboHost.Items.Clear();
			foreach (string server in recentServerList.Split(new char[] { '\n' }))
			{
				// Empty pieces are skipped, including the one after the trailing newline.
				if (!server.Trim().Equals(""))
				{
					cboHost.Items.Add(server);
				}
			}
			cboHost.EndUpdate();
		}
		private void cboHost_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Character 27 is Escape. It clears both the selection and the typed text.
			if (e.KeyChar == (char)27) //Escape key
			{
				cboHost.SelectedIndex = -1;
				cboHost.Text = "";
				return;
			}
			String searchString = cboHost.Text;
			int foundIndex = cboHost.FindString(searchString);

			// Backspace is excluded from auto-complete, which would otherwise put back the text
			// the user just deleted.
			if (foundIndex != -1 && e.KeyChar != (char)8) //Character found and user is not pressing backspace
			{
				//Auto-complete the text and select remaining text
				cboHost.SelectedIndex = foundIndex;
				// Only the auto-completed tail stays selected, so the next keystroke replaces it.
				cboHost.SelectionStart = searchString.Length;
				cboHost.SelectionLength = cboHost.Text.Length - cboHost.SelectionStart;
			}
		}
		private void cmdLogin_Click(object sender, System.EventArgs e)
		{
			cboHost.Text = cboHost.Text.Trim();
			txtUser.Text = txtUser.Text.Trim();

			//Check for login failure
			if (ConnectToCaliberServer(cboHost.Text, txtUser.Text, txtPassword.Text))
			{
				//Save Login settings
				if (recentServerList.IndexOf(cboHost.Text + "\n") < 0)
				{
					recentServerList = recentServerList.Insert(0, cboHost.Text + "\n");
				}
				// Each saved server ends with "\n", so Split gives one more piece than there are
				// servers. Subtracting 1 gives the server count. For example, "a\nb\n" splits into
				// three pieces, which means two servers.
				if (recentServerList.Split(new char[] { '\n' }).Length - 1 > MAXIMUM_RECENT_SERVERS_COUNT)
				{
					// Walks forward to the newline that ends the eighth entry, then cuts
					// everything after it. This keeps the most recent MAXIMUM_RECENT_SERVERS_COUNT
					// servers, because new hosts are inserted at the front.
					int lastindex = 0;
					for (int i = 0; i < MAXIMUM_RECENT_SERVERS_COUNT; i++)
					{
						lastindex = recentServerList.IndexOf("\n", lastindex + 1);
					} 
					recentServerList = recentServerList.Substring(0, lastindex + 1);
				}
				AppSettings.SaveSetting("UserName", txtUser.Text);	//Save last user name
				AppSettings.SaveSetting("LastCaliberServer", cboHost.Text);	//Save last server accessed
				AppSettings.SaveSetting("RecentlyUsedCaliberServers", recentServerList);	//Save recent servers list
				BuildHostControlList();	//Update the list of remote hosts after a successful login

				//Assume login worked
				bool LoginSucceeded = true;
				if (LoginSucceeded)
				{
					LoginSucceeded = LoadmnuProjectBaseline();
				}
				if (LoginSucceeded)
				{
					LoginSucceeded = LoadmnuFilters();
				}
				if (LoginSucceeded)
				{
					try
					{
						ParentSetStatusBarText(res["STATUS_LOADINGPROJECTBASELINE"]);
						//Load tree from last saved project,baseline settings, passing in the currently-active requirement filter settings
						string ProjectName = AppSettings.GetSetting("LastProject");
						Project project = null;
						string BaselineName = AppSettings.GetSetting("LastBaseline");
						Baseline baseline = null;
						// The project and baseline are resolved by the names saved in the last
						// session, so the tree reopens where the user left off.
						GetProjectAndBaselineByName(ProjectName, ref project, BaselineName, ref baseline);
						if (project != null && baseline != null)
						{
							LoginSucceeded = requirementTree.LoadTree(caliberSession, project, baseline, 
								AppSettings.GetCurrentFilterSettings());
						}
					}
					catch (Exception ex)
					{
						string message = string.Format(res["ERROR_LOADINGPROJECTBASELINE"], ex.Message);
						Logger.LogException(message, ex);
						MessageBox.Show(this, message, res["TITLE_CALIBERERROR"], 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					// The commenting menu and the out-of-date check run even when loading the tree
					// threw, because that exception is caught above.
					LoadmnuCommentingScheme(); 
					CheckOpenDocumentsForOutOfDateComments(); //Refresh commenting alert
				}

				//Login allowed - hide logon panel, show workspace panel - otherwise disconnect again
				if (LoginSucceeded)
				{
					pnlMainPanel.Visible = true;
					pnlLoginPanel.Visible = false;
					// The password is cleared only after a successful login, so a failed attempt
					// can be retried without retyping it.
					txtPassword.Text = "";
				}
				ShowHideEmbeddedPropertyGrid();
			}
		}
		private void GetProjectAndBaselineByName(string projectName, ref Project project, string baselineName, ref Baseline baseline)
		{
			//Try to find selected project and baseline by using their names
			project = null;
			baseline = null;
			// The first pass matches the saved project and baseline names exactly, including case.
			// A project found without the saved baseline does not stop the search.
			foreach (Starbase.CaliberRM.Interop.Project p in caliberSession.Projects)
			{
				if (p.Name.Equals(projectName))
				{
					//Project matches - check baselines
					bool FoundBaseline = false;
					foreach (Baseline b in p.Baselines)
					{
						if (b.Name.Equals(baselineName))
						{
							project = p;
							baseline = b;
							FoundBaseline = true;
							break;
						}
					}
					if (FoundBaseline) break;
				}
			}
			// If nothing matches, the alphabetically first project is used, together with its
			// first baseline that is not deleted. The baseline stays null if all of them are
			// deleted, and then the caller skips loading the tree.
			if (project == null || baseline == null)
			{
				//Didn't find saved project/baseline settings - use default project,baseline
				ArrayList projects = new ArrayList();
				foreach (Project project2 in caliberSession.Projects)
				{
					projects.Add(project2);
				}
				// The sort ignores case because the comparers lower-case both names before
				// comparing.
				projects.Sort(new VSRequirementTreeControl.CaliberObjectComparer());

				if (projects.Count > 0)
				{
					project = (Project)projects[0];
					//Skip deleted baselines
					baseline = null;
					foreach (Baseline b in project.Baselines)
					{
						if (b.Type != b.TYPE_DELETED)
						{ 
							baseline = b;
							break;
						}
					}
				}
			}
		}
		private bool ConnectToCaliberServer(string host, string user, string password)
		{
			bool connected = false;
			
			//Show the wait cursor
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

			string localHost = host;
			try
			{
				// Loopback names are replaced by the machine's own host name before connecting. If
				// that lookup fails, the host name is used exactly as typed.
				if (localHost.Equals("localhost") || localHost.Equals("127.0.0.1"))
				{
					localHost = System.Net.Dns.GetHostName();
				}
			}
			catch (Exception e)
			{
				localHost = host;
				string AfterResolveErrorMessage = "Caught exception attempting to resolve local hostname: " + e.Message
					+ "\nStack Trace: " + e.StackTrace + "\r\nReverting to \"localhost\" as last resort.";
				Logger.LogInfo(AfterResolveErrorMessage);
			}

			//Disconnect from any existing Caliber server first
			DisconnectCaliberServer();
			
			ParentSetStatusBarText(string.Format(res["STATUS_CONNECTSERVER"], localHost));
			try 
			{
				caliberServer = new CaliberServerFactory().Create(localHost);
				caliberSession = caliberServer.login3(user, password, GetCipherBytes(PRODUCT_CODE_VIEWER), 
					VIEWER_APPLICATION_NAME);
				connected = true;
				ParentSetStatusBarText(res["STATUS_READY"]);
			}
			catch (Exception e)
			{
				string CaliberError = string.Format(res["ERROR_PROBLEMCONNNECTING"], localHost) + ".\n\n";
				string ErrorString = e.Message;
				// Login failures are recognised by looking for SDK exception class names in the
				// message text. Any other failure shows the raw message.
				if (ErrorString.IndexOf("com.starbase.caliber.server.InvalidLoginException") >= 0)
				{
					CaliberError += res["ERROR_INVALIDUNAMEPASS"];
				}
				else if (ErrorString.IndexOf("com.starbase.caliber.server.AccountDisabledException") >= 0)
				{
					CaliberError += res["ERROR_ACCOUNTDISABLED"];
				}
				else if (ErrorString.IndexOf("UnknownHostException") >= 0)
				{
					CaliberError += res["ERROR_UNKNOWNHOST"];
				}
				else if (ErrorString.IndexOf("com.starbase.caliber.server.LicenseExpirationException") >= 0 || ErrorString.IndexOf("com.starbase.caliber.server.NoAvailableLicenseException") >= 0)
				{
					CaliberError += res["ERROR_NOLICENSE"];
				}
				else
				{
					CaliberError += res["ERROR_CONNECT_OTHER"] + "\n" + e.Message;
				}
				// Newlines are flattened because the status bar shows a single line.
				ParentSetStatusBarText(CaliberError.Replace("\n", " "));
				MessageBox.Show(this, CaliberError, res["TITLE_LOGINERROR"], MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				cboHost.Focus(); //Select the host combobox for correction
				connected = false;
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;

			return connected;
		}
		public void DisconnectCaliberServer()
		{
			// The order here matters. Tree work is cancelled before the session it uses is logged
			// out and dropped.
			requirementTree.CancelCurrentTreeAction();
			pnlLoginPanel.Visible = true;
			pnlMainPanel.Visible = false;
			// Re-centres the login controls now that the login panel is visible again.
			VSRequirementTreeControl_Resize(null, null);
			//If we're already logged out - stay logged out
			if (caliberSession != null)
			{
				try
				{
					// An error during logout is only logged. The references and caches below are
					// cleared either way.
					caliberSession.logout();
				}
				catch (Exception e)
				{
					string LogoutExceptionError = "Caught exception during logout attempt: " + e.Message
						+ "\nStack Trace: " + e.StackTrace;
					Logger.LogInfo(LogoutExceptionError);
				}
			}
			caliberServer = null;
			caliberSession = null;
			//Flush collection caches to make sure that no one's been left stranded on a deleted
			//user's UDAGroup, etc.
			cachedSortedGroups = null;
			cachedSortedUsers = null;
			cachedStatusOptions = null;
			cachedPriorityOptions = null;

			// Focus moves to the first login field that is still empty: host, then user name, then
			// password.
			cboHost.Focus();
			if (!cboHost.Text.Equals(""))
			{
				txtUser.Focus();
				if (!txtUser.Text.Equals(""))
				{
					txtPassword.Focus();
				}
			}
		}
		/// <summary>
		/// Builds the login key passed to login3: twenty control characters (codes 0, 2, 4 … 38),
		/// then the local day, zero-based month and year, then the product code, all hashed with
		/// MD5. The server must derive the same value, so the order and formatting of every piece
		/// here have to stay as they are.
		/// </summary>
		private Collection GetCipherBytes(string productCode)
		{
			StringBuilder keyString = new StringBuilder();
			for (int i = 0; i < 40; i += 2)
			keyString.Append((char)i);

			//Add today's date to the keyString
			DateTime now = System.DateTime.Now;
			keyString.Append(now.Day);
			// The month is appended zero-based, so March gives 2. Day and year are appended as
			// written, with no padding, so the 5th of March in 2004 appends "522004".
			keyString.Append(now.Month - 1);
			keyString.Append(now.Year);
			
			keyString.Append(productCode);

			MD5 md5 = new MD5CryptoServiceProvider();
			// Encoding.Default is the machine's ANSI code page. Changing the encoding would change
			// the bytes that are hashed.
			System.Text.Encoding encoding = System.Text.Encoding.Default;
			byte[] cipherBytes = md5.ComputeHash(encoding.GetBytes(keyString.ToString()));

			//Convert the byte array to an array of sbytes
			Collection sourceBytes = new CollectionFactory().Create();
			for(int i = 0; i < cipherBytes.Length; i++)
			{
				sourceBytes.Add ((sbyte) cipherBytes[i]);
			}

			return sourceBytes;
		}
		private void tbMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			//Logout
			if (e.Button == this.cmdConnect)
			{
				cboHost.Text = "";
				txtUser.Text = "";
				txtPassword.Text = "";
				DisconnectCaliberServer();
				return;
			}

			//Reload tree
			if (e.Button == this.cmdRefresh)
			{
				requirementTree.RefreshTree(AppSettings.GetCurrentFilterSettings());
				return;
			}

			//Show and Hide Serial Numbers
			if (e.Button == this.cmdSerialNumbers)
			{
				showSerialNumbers = e.Button.Pushed;
				AppSettings.SaveBoolSetting("ShowSerialNumbers", showSerialNumbers);
				requirementTree.ShowSerialNumbers = showSerialNumbers;
				return;
			}

			//Show and Hide Hierarchical Numbers
			if (e.Button == this.cmdHierarchicalNumbers)
			{
				showHierarchicalNumbers = e.Button.Pushed;
				AppSettings.SaveBoolSetting("ShowHierarchicalNumbers", showHierarchicalNumbers);
				requirementTree.ShowHierarchicalNumbers = showHierarchicalNumbers;
				return;
			}

			//Apply Filter
			if (e.Button == this.cmdFilter)
			{
				mnuFilters.Show(this.tbMain, new Point(cmdFilter.Rectangle.X, (cmdFilter.Rectangle.Y + cmdFilter.Rectangle.Height)));
				return;
			}

			//Commenting Scheme
			if (e.Button == this.cmdCommentingScheme)
			{
				mnuCommentingScheme.Show(this.tbMain, new Point(cmdCommentingScheme.Rectangle.X, (cmdCommentingScheme.Rectangle.Y + cmdCommentingScheme.Rectangle.Height)));
				return;
			}

			//Project baselines
			if (e.Button == this.cmdProjectBaseline)
			{
				mnuProjectBaseline.Show(this.tbMain, new Point(cmdProjectBaseline.Rectangle.X, (cmdProjectBaseline.Rectangle.Y + cmdProjectBaseline.Rectangle.Height)));
				return;
			}

			//Update Comments
			if (e.Button == this.cmdUpdateComments)
			{
                ParentSetStatusBarText(res["STATUS_SEARCHINGALLSOLUTIONFILES"]);
				CommentUpdateForm frm = new CommentUpdateForm(ParentFindSynchKeysInSolution(), caliberSession);
				frm.searchedDocs = ParentGetSearchedDocs();
				frm.picDialogPicture.Image = imgCommentUpdateImage.Images[0];
				frm.ParentSetStatusBarText = new SetStatusBarTextDelegate(ParentSetStatusBarText);
				frm.ShowDialog(this);
				// The alert is reset after the update dialog closes.
				SetOutOfDateCommentsAlert(false);	//re-check for other out-of-date comments
				return;
			}
		}
		private bool LoadmnuProjectBaseline()
		{
			bool returnvalue = true;
			
			//Show the wait cursor
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			ParentSetStatusBarText(res["STATUS_LOADINGPROJECTBASELINELIST"]);

			try
			{
				mnuProjectBaseline.MenuItems.Clear();
				
				ArrayList projects = new ArrayList();
				foreach (Project project in caliberSession.Projects) 
				{
					//Sort projects alphabetically
					projects.Add(project);
				}
				projects.Sort(new VSRequirementTreeControl.CaliberObjectComparer());

				foreach (Project project in projects)
				{
					//Add the project to the menu
					MenuItem projectMenuItem = new MenuItem(project.Name, new EventHandler(this.mnuProjectBaseline_Click));
					projectMenuItem.RadioCheck = true;

					foreach (Baseline baseline in project.Baselines)
					{
						//Skip deleted baselines
						if (baseline.Type != baseline.TYPE_DELETED)
						{ 
							//Add each baseline to the project (these will be the menu options that appear when the user 
							//hovers their cursor over a project)
							MenuItem baselineMenuItem = new MenuItem(baseline.Name, new EventHandler(this.mnuProjectBaseline_Click));
							projectMenuItem.RadioCheck = true;
							projectMenuItem.MenuItems.Add(baselineMenuItem);
						}
					}
					mnuProjectBaseline.MenuItems.Add(projectMenuItem);
				}

				MenuItem selectedItem = GetProjectBaselineMenuItemFromSetting();
				selectedItem.Checked = true;
				selectedItem.DefaultItem = true;
				SetMenuItemParentsIsDefault(selectedItem, true);
				cmdProjectBaseline.DropDownMenu = mnuProjectBaseline;
			}
			catch (Exception e)
			{
				string message = string.Format(res["ERROR_LOADINGPROJECTBASELINE"], e.Message);
				Logger.LogException(message, e);
				MessageBox.Show(this, message + "\n\n" + res["ERROR_PRESSOKTOLOGIN"],
					res["TITLE_CALIBERERROR"], MessageBoxButtons.OK, MessageBoxIcon.Error);
				DisconnectCaliberServer();
				returnvalue = false;
			}

			ParentSetStatusBarText(res["STATUS_READY"]);
			System.Windows.Forms.Cursor.Current = Cursors.Default;
			return returnvalue;
		}
		private MenuItem GetProjectBaselineMenuItemFromSetting()
		{
			MenuItem GetMenuItem = null;
			//Highlight the saved project-baseline from the latest session  
			if (mnuProjectBaseline.MenuItems.Count > 0)
			{
				//Get the saved project-baseline, and check that it is still valid
				string ProjectName = AppSettings.GetSetting("LastProject");
				string BaselineName = AppSettings.GetSetting("LastBaseline");
				//Set to first project/baseline by default, if the saved setting is no longer valid
				GetMenuItem = mnuProjectBaseline.MenuItems[0].MenuItems[0];
				foreach (MenuItem project in mnuProjectBaseline.MenuItems)
				{
					if (project.Text.Equals(ProjectName))
					{
						//Found matching project - look for saved baseline
						bool founditem = false;
						foreach (MenuItem baseline in project.MenuItems)
						{
							if (baseline.Text.Equals(BaselineName))
							{
								founditem = true;
								GetMenuItem = baseline;
								break;
							}
						}
						if (founditem) break;
					}
				}
				// The chosen item is written back, so a stale saved project or baseline is
				// replaced by the default that was actually selected.
				AppSettings.SaveSetting("LastBaseline", GetMenuItem.Text);
				AppSettings.SaveSetting("LastProject", ((MenuItem)GetMenuItem.Parent).Text);
			}
			return GetMenuItem;
		}
		private void mnuProjectBaseline_Click(object sender, System.EventArgs e)
		{
			MenuItem menu = (MenuItem)sender;
			if (!menu.Checked)
			{
				// The previously selected item is found from the saved settings before they are
				// overwritten below. This is the only way it gets unchecked and de-highlighted.
				MenuItem UncheckMenu = GetProjectBaselineMenuItemFromSetting();
				UncheckMenu.Checked = false;
				UncheckMenu.DefaultItem = false;
				SetMenuItemParentsIsDefault(UncheckMenu, false);
				menu.Checked = true;
				menu.DefaultItem = true;
				SetMenuItemParentsIsDefault(menu, true);
				AppSettings.SaveSetting("LastBaseline", menu.Text);
				// The settings are saved first because the tree reload below reads the project and
				// baseline back from them.
				AppSettings.SaveSetting("LastProject", ((MenuItem)menu.Parent).Text);

				//Reload the project-baseline tree using the current filter settings
				string ProjectName = AppSettings.GetSetting("LastProject");
				Project project = null;
				string BaselineName = AppSettings.GetSetting("LastBaseline");
				Baseline baseline = null;

				// Any tree load still in progress is cancelled before a new one starts.
				requirementTree.CancelCurrentTreeAction();
				ParentSetStatusBarText(res["STATUS_LOADINGPROJECTBASELINE"]);
				GetProjectAndBaselineByName(ProjectName, ref project, BaselineName, ref baseline);
				requirementTree.LoadTree(caliberSession, project, baseline, AppSettings.GetCurrentFilterSettings());
			}
		}
		private bool LoadmnuFilters()
		{
			bool returnvalue = true;
			try
			{
				MenuItem mSubitem = null;
				mnuFilters.MenuItems.Clear();

				//Cache the Filter lists (groups, users, priorities, statuses)
				PrepareCachedListsForFilters();

				//No Filter Menu Item
				MenuItem mItemNoFilter = new MenuItem(res["LABEL_MENUNOFILTER"], new EventHandler(this.mnuFiltersItem_Click));
				mItemNoFilter.RadioCheck = true;
				mnuFilters.MenuItems.Add(MENUINDEX_NOFILTER, mItemNoFilter);

				//Filter by Object Owner Menu Item
				MenuItem mItemOwner = new MenuItem(res["LABEL_FILTERBYOWNER_MENU"]);
				mSubitem = new MenuItem(res["LABEL_MENUNOFILTER"], new EventHandler(this.mnuFiltersItem_Click));
				mSubitem.RadioCheck = true;
				mItemOwner.MenuItems.Add(mSubitem);
				foreach (String str in cachedSortedUsers)
				{
					//Add new menu option for each user name
					mSubitem = new MenuItem(str, new EventHandler(this.mnuFiltersItem_Click));
					mSubitem.RadioCheck = true;
					mItemOwner.MenuItems.Add(mSubitem);
				}
				mnuFilters.MenuItems.Add(MENUINDEX_OWNERFILTER, mItemOwner);

				//Filter by Object Status Menu Item
				MenuItem mItemStatus = new MenuItem(res["LABEL_FILTERBYSTATUS_MENU"]);
				mSubitem = new MenuItem(res["LABEL_MENUNOFILTER"], new EventHandler(this.mnuFiltersItem_Click));
				mSubitem.RadioCheck = true;
				mItemStatus.MenuItems.Add(mSubitem);
				foreach (String str in cachedStatusOptions)
				{
					//Add new menu option for each status
					mSubitem = new MenuItem(str, new EventHandler(this.mnuFiltersItem_Click));
					mSubitem.RadioCheck = true;
					mItemStatus.MenuItems.Add(mSubitem);
				}
				mnuFilters.MenuItems.Add(MENUINDEX_STATUSFILTER, mItemStatus);

				//Filter by Object Priority Menu Item
				MenuItem mItemPriority = new MenuItem(res["LABEL_FILTERBYPRIORITY_MENU"]);
				mSubitem = new MenuItem(res["LABEL_MENUNOFILTER"], new EventHandler(this.mnuFiltersItem_Click));
				mSubitem.RadioCheck = true;
				mItemPriority.MenuItems.Add(mSubitem);
				foreach (String str in cachedPriorityOptions)
				{
					//Add new menu option for each priority
					mSubitem = new MenuItem(str, new EventHandler(this.mnuFiltersItem_Click));
					mSubitem.RadioCheck = true;
					mItemPriority.MenuItems.Add(mSubitem);
				}
				mnuFilters.MenuItems.Add(MENUINDEX_PRIORITYFILTER, mItemPriority);

				//Filter by Object Responsiblity Menu Item (includes UDA Group/sub Menu Item and User List sub Menu Item
				MenuItem mItemResponsible = new MenuItem(res["LABEL_FILTERBYRESPONSIBILITY_MENU"]);
				mSubitem = new MenuItem(res["LABEL_MENUNOFILTER"], new EventHandler(this.mnuFiltersItem_Click));
				mSubitem.RadioCheck = true;
				mItemResponsible.MenuItems.Add(mSubitem);
				MenuItem mItemGroup = new MenuItem(res["LABEL_FILTERBYRESPONSIBILITY_GROUPMENU"]);
				foreach (string str in cachedSortedGroups)
				{
					//Add new menu option for each group name
					mSubitem = new MenuItem(str, new EventHandler(this.mnuFiltersItem_Click));
					mSubitem.RadioCheck = true;
					mItemGroup.MenuItems.Add(mSubitem);
				}
				mItemResponsible.MenuItems.Add(SUBMENUINDEX_GROUP, mItemGroup);
				MenuItem mItemUser = new MenuItem(res["LABEL_FILTERBYRESPONSIBILITY_USERMENU"]);
				foreach (String str in cachedSortedUsers)
				{
					//Add new menu option for each user name
					mSubitem = new MenuItem(str, new EventHandler(this.mnuFiltersItem_Click));
					mSubitem.RadioCheck = true;
					mItemUser.MenuItems.Add(mSubitem);
				}
				mItemResponsible.MenuItems.Add(SUBMENUINDEX_USER, mItemUser);
				mnuFilters.MenuItems.Add(MENUINDEX_RESPONSIBLEFILTER, mItemResponsible);
				
				//Highlight currently selected Filter from settings file
				SelectMenuOptionsForCurrentFilter();

				cmdFilter.DropDownMenu = mnuFilters;
			}
			catch (Exception e)
			{
				string message = string.Format(res["ERROR_GETTINGFILTERS"], e.Message);
				Logger.LogException(message, e);
				MessageBox.Show(this, message + "\n\n" + res["ERROR_PRESSOKTOLOGIN"],
					res["TITLE_CALIBERERROR"], MessageBoxButtons.OK, MessageBoxIcon.Error);
				DisconnectCaliberServer();
				returnvalue = false;
			}
			return returnvalue;
		}

		private void SetMenuItemParentsIsDefault(MenuItem item, bool checkedValue)
		{
			//If this item has a parent, alters its "default" status to match the child 
			//item (used by filters to highlight the chain to the chosen filter option)
			if (item.Parent is MenuItem)
			{
				MenuItem ParentMenu = (MenuItem)item.Parent;
				ParentMenu.DefaultItem = checkedValue;
				SetMenuItemParentsIsDefault(ParentMenu, checkedValue);
			}
		}

		private void SelectMenuOptionsForCurrentFilter()
		{
			bool FoundMenuItem = false;
			FilterSettings Filter = AppSettings.GetCurrentFilterSettings();
			int menuindex = 0;
			
			//Select and check off the menu option for the owner filter
			if (!Filter.OwnerFilter.Equals(""))
			{
				//Find proper menu option for saved filter - if no match, it defaults to "No Filter" option
				foreach (MenuItem subitem in mnuFilters.MenuItems[MENUINDEX_OWNERFILTER].MenuItems)
				{
					if (Filter.OwnerFilter.Equals(subitem.Text))
					{
						FoundMenuItem = true;
						menuindex = subitem.Index;
						break;
					}
				}
			}
			// If no owner item matched, menuindex is still 0. That selects the "No filter"
			// subitem, which is always added first to every filter submenu.
			mnuFilters.MenuItems[MENUINDEX_OWNERFILTER].MenuItems[menuindex].Checked = true;
			//Highlight parent menu item
			mnuFilters.MenuItems[MENUINDEX_OWNERFILTER].MenuItems[menuindex].DefaultItem = true;
			// The parent chain is highlighted only for a real filter, so an active filter is
			// visible from the top-level menu.
			SetMenuItemParentsIsDefault(mnuFilters.MenuItems[MENUINDEX_OWNERFILTER].MenuItems[menuindex], (menuindex != MENUINDEX_NOFILTER));
			Filter.OwnerFilter = ((menuindex == MENUINDEX_NOFILTER)?"": mnuFilters.MenuItems[MENUINDEX_OWNERFILTER].MenuItems[menuindex].Text);
			
			//Select and check off the menu option for the status Filter
			menuindex = MENUINDEX_NOFILTER;
			if (!Filter.StatusFilter.Equals(""))
			{
				//Find proper menu option for saved Filter - if no match, it defaults to "No Filter" option
				foreach (MenuItem subitem in mnuFilters.MenuItems[MENUINDEX_STATUSFILTER].MenuItems)
				{
					if (Filter.StatusFilter.Equals(subitem.Text))
					{
						FoundMenuItem = true;
						menuindex = subitem.Index;
						break;
					}
				}
			}
			mnuFilters.MenuItems[MENUINDEX_STATUSFILTER].MenuItems[menuindex].Checked = true;
			//Highlight parent menu item
			mnuFilters.MenuItems[MENUINDEX_STATUSFILTER].MenuItems[menuindex].DefaultItem = true;
			SetMenuItemParentsIsDefault(mnuFilters.MenuItems[MENUINDEX_STATUSFILTER].MenuItems[menuindex], (menuindex != MENUINDEX_NOFILTER));
			Filter.StatusFilter = ((menuindex == MENUINDEX_NOFILTER)?"": mnuFilters.MenuItems[MENUINDEX_STATUSFILTER].MenuItems[menuindex].Text);
			
			//Select and check off the menu option for the priority Filter
			menuindex = MENUINDEX_NOFILTER;
			if (!Filter.PriorityFilter.Equals(""))
			{
				//Find proper menu option for saved Filter - if no match, it defaults to "No Filter" option
				foreach (MenuItem subitem in mnuFilters.MenuItems[MENUINDEX_PRIORITYFILTER].MenuItems)
				{
					if (Filter.PriorityFilter.Equals(subitem.Text))
					{
						FoundMenuItem = true;
						menuindex = subitem.Index;
						break;
					}
				}
			}
			mnuFilters.MenuItems[MENUINDEX_PRIORITYFILTER].MenuItems[menuindex].Checked = true;
			//Highlight parent menu item
			mnuFilters.MenuItems[MENUINDEX_PRIORITYFILTER].MenuItems[menuindex].DefaultItem = true;
			SetMenuItemParentsIsDefault(mnuFilters.MenuItems[MENUINDEX_PRIORITYFILTER].MenuItems[menuindex], (menuindex != MENUINDEX_NOFILTER));
			Filter.PriorityFilter = ((menuindex == MENUINDEX_NOFILTER)?"": mnuFilters.MenuItems[MENUINDEX_PRIORITYFILTER].MenuItems[menuindex].Text);
			
			//Select and check off the menu option for the Responsible FIlter
			menuindex = MENUINDEX_NOFILTER;
			bool InGroup = false;
			bool InUser = false;
			if (!Filter.ResponsibleGroupFilter.Equals(""))
			{
				//Find proper menu option for saved Filter - if no match, it defaults to "No Filter" option
				foreach (MenuItem subitem in mnuFilters.MenuItems[MENUINDEX_RESPONSIBLEFILTER].MenuItems[SUBMENUINDEX_GROUP].MenuItems)
				{
					if (Filter.ResponsibleGroupFilter.Equals(subitem.Text))
					{
						FoundMenuItem = true;
						menuindex = subitem.Index;
						InGroup = true;
						break;
					}
				}
			}
			// A group match takes precedence. The user list is searched only when no group
			// matched, so at most one responsibility filter survives.
			if (!Filter.ResponsibleUserFilter.Equals("") && !InGroup)
			{
				//Find proper menu option for saved Filter - if no match, it defaults to "No Filter" option
				foreach (MenuItem subitem in mnuFilters.MenuItems[MENUINDEX_RESPONSIBLEFILTER].MenuItems[SUBMENUINDEX_USER].MenuItems)
				{
					if (Filter.ResponsibleUserFilter.Equals(subitem.Text))
					{
						FoundMenuItem = true;
						menuindex = subitem.Index;
						InUser = true;
						break;
					}
				}
			}
			// Neither the group nor the user matched, so the responsibility filter falls back to
			// its "No filter" item at index 0.
			if (!InGroup && !InUser)
			{
				mnuFilters.MenuItems[MENUINDEX_RESPONSIBLEFILTER].MenuItems[MENUINDEX_NOFILTER].Checked = true;
				//Highlight parent menu item
				mnuFilters.MenuItems[MENUINDEX_RESPONSIBLEFILTER].MenuItems[MENUINDEX_NOFILTER].DefaultItem = true;
				Filter.ResponsibleUserFilter = "";
				Filter.ResponsibleGroupFilter = "";
			}
			else if (InGroup)
			{
				mnuFilters.MenuItems[MENUINDEX_RESPONSIBLEFILTER].MenuItems[SUBMENUINDEX_GROUP].MenuItems[menuindex].Checked = true;
				//Highlight parent menu item
				mnuFilters.MenuItems[MENUINDEX_RESPONSIBLEFILTER].MenuItems[SUBMENUINDEX_GROUP].MenuItems[menuindex].DefaultItem = true;
				SetMenuItemParentsIsDefault(mnuFilters.MenuItems[MENUINDEX_RESPONSIBLEFILTER].MenuItems[SUBMENUINDEX_GROUP].MenuItems[menuindex], true);
				Filter.ResponsibleUserFilter = "";
				Filter.ResponsibleGroupFilter = mnuFilters.MenuItems[MENUINDEX_RESPONSIBLEFILTER].MenuItems[SUBMENUINDEX_GROUP].MenuItems[menuindex].Text;
			}
			else if (InUser)
			{
				mnuFilters.MenuItems[MENUINDEX_RESPONSIBLEFILTER].MenuItems[SUBMENUINDEX_USER].MenuItems[menuindex].Checked = true;
				//Highlight parent menu item
				mnuFilters.MenuItems[MENUINDEX_RESPONSIBLEFILTER].MenuItems[SUBMENUINDEX_USER].MenuItems[menuindex].DefaultItem = true;
				SetMenuItemParentsIsDefault(mnuFilters.MenuItems[MENUINDEX_RESPONSIBLEFILTER].MenuItems[SUBMENUINDEX_USER].MenuItems[menuindex], true);
				Filter.ResponsibleUserFilter = mnuFilters.MenuItems[MENUINDEX_RESPONSIBLEFILTER].MenuItems[SUBMENUINDEX_USER].MenuItems[menuindex].Text;
				Filter.ResponsibleGroupFilter = "";
			}
			else
			{
				Filter.ResponsibleUserFilter = "";
				Filter.ResponsibleGroupFilter = "";
			}
			// The filter is written back after reconciliation. Saved values with no matching menu
			// item are stored as empty strings.
			AppSettings.SaveCurrentFilterSettings(Filter);
			//If no Filter option or filter doesn't match a filter option -they default to "no filter"
			if (!FoundMenuItem)
			{
				// FoundMenuItem is set by a match in any category. The top-level "No filter" item
				// is checked only when no category has an active filter.
				mnuFilters.MenuItems[MENUINDEX_NOFILTER].Checked = true;
				//Highlight this item as parent since it is the default
				mnuFilters.MenuItems[MENUINDEX_NOFILTER].DefaultItem = true;
			}
		}
		private void mnuFiltersItem_Click(object sender, System.EventArgs e)
		{
			MenuItem menu = (MenuItem)sender;
			if (!menu.Checked)
			{
				FilterSettings filter = AppSettings.GetCurrentFilterSettings();

				string FilterText = menu.Text;
				Menu parent = menu.Parent;
				if (FilterText.Equals(res["LABEL_MENUNOFILTER"]))
				{
					//This is a "no filter option
					FilterText = "";
				}
				// A top-level item such as "No filter" has the context menu as its parent, not a
				// MenuItem. Choosing it replaces the whole filter with fresh default settings.
				if (!(parent is MenuItem))
				{
					filter = new FilterSettings();
				}
				else 
				{
					//Assign selection to the proper filter member
					if (((MenuItem)parent).Parent == this.mnuFilters)
					{
						//Part of a top level filter key (owner, status, priority, responsibility)
						switch (((MenuItem)parent).Index)
						{
							case MENUINDEX_OWNERFILTER:
								filter.OwnerFilter = FilterText;
								break;
							case MENUINDEX_STATUSFILTER:
								filter.StatusFilter = FilterText;
								break;
							case MENUINDEX_PRIORITYFILTER:
								filter.PriorityFilter = FilterText;
								break;
							case MENUINDEX_RESPONSIBLEFILTER:
								// Choosing "No filter" directly under the responsibility menu sets
								// both fields to the empty string. This clears the group and the
								// user filter together.
								filter.ResponsibleGroupFilter = FilterText;
								filter.ResponsibleUserFilter = FilterText;
								break;
							default:
								break;
						}
					}
					else
					{
						//Else check for Group or User member
						switch (((MenuItem)parent).Index)
						{
							case SUBMENUINDEX_GROUP:
								filter.ResponsibleGroupFilter = FilterText;
								filter.ResponsibleUserFilter = "";
								break;
							case SUBMENUINDEX_USER:
								filter.ResponsibleGroupFilter = "";
								filter.ResponsibleUserFilter = FilterText;
								break;
							default:
								break;

						}
					}
				}
				AppSettings.SaveCurrentFilterSettings(filter);

				//Load the new filter
				bool FilterWasActive = requirementTree.TreeIsFlat;
				// Rebuilding the menu runs SelectMenuOptionsForCurrentFilter. That method can
				// rewrite the saved filter, for example clearing a value that no longer matches
				// any item, so the settings are read back afterwards.
				LoadmnuFilters();
				filter = AppSettings.GetCurrentFilterSettings();	//filter settings might alter based on new selection

				requirementTree.CancelCurrentTreeAction();
				// TreeIsFlat reflects whether a filter was in effect before this change. Turning a
				// filter on or off needs a full refresh. When only the filter values change,
				// ApplyNewFilterSettings is enough. Clearing all filters while none was active
				// does nothing.
				if (FilterWasActive != filter.HasFilter)
				{
					requirementTree.RefreshTree(filter);
				}
				else
				{
					if (filter.HasFilter)
					{
						requirementTree.ApplyNewFilterSettings(filter);
					}
				}
			}
		}
		/// <summary>
		/// Populates and general loads the commenting schema.
		/// </summary>
		public void LoadmnuCommentingScheme()
		{
			mnuCommentingScheme.MenuItems.Clear();
			//Clear the list of saved CommentingSchemes and re-load them from the settings file
			availableCommentingSchemes.Clear();
			CommentingScheme[] schemeArray = AppSettings.GetAllCommentingSchemes();
			for (int i = 0; i < schemeArray.Length; i++)
			{
				availableCommentingSchemes.Add(schemeArray[i]);
			}

			//Update the Commenting Schemes list
			CommentingScheme currentScheme = AppSettings.GetCurrentCommentingScheme();
			//Add the in-use commenting scheme to the list in case it was defined by the build configuration, but 
			//load it anyway so the comboBox will be valid and the use won't lose any configuration data
			if (currentScheme.Name.Equals(""))
			{
				//No Saved user preference value was found - use build-time defaults
				availableCommentingSchemes.Add(currentScheme);
			}
			availableCommentingSchemes.Sort(new VSRequirementTreeControl.CommentingSchemeComparer());

			//Populate menu with available commenting schemes
			for (int i = 0; i < availableCommentingSchemes.Count; i++)
			{
				CommentingScheme scheme = (CommentingScheme)availableCommentingSchemes[i];
				//Add new menu option for each commenting scheme
				string menuitem = (scheme.Name.Equals("") ? AppSettings.APPSETTING_NOSCHEMENAME : scheme.Name);
				MenuItem mSubitem = new MenuItem(menuitem, new EventHandler(this.mnuCommentingSchemeItem_Click));
				mSubitem.RadioCheck = true;
				mSubitem.Checked = currentScheme.Name.Equals(scheme.Name);
				mSubitem.DefaultItem = currentScheme.Name.Equals(scheme.Name);
				mnuCommentingScheme.MenuItems.Add(mSubitem);
			}

			cmdCommentingScheme.DropDownMenu = mnuCommentingScheme;
		}
		private void mnuCommentingSchemeItem_Click(object sender, System.EventArgs e)
		{
			MenuItem menu = (MenuItem)sender;
			if (!menu.Checked)
			{
				foreach (MenuItem menuitem in mnuCommentingScheme.MenuItems)
				{
					//Uncheck and de-highlight each of the menu choices
					menuitem.Checked = false;
					menuitem.DefaultItem = false;
				}
				//User changed selection - save the choice to current user settings registry area
				AppSettings.SaveCurrentCommentingScheme((CommentingScheme)availableCommentingSchemes[menu.Index]);
				menu.Checked = true;
				menu.DefaultItem = true;
			}
		}

		private void mnuCommentingScheme_Popup(object sender, System.EventArgs e)		
		{
			//Check for changes made to the Options dialog and reload as neccessary (otherwise
			//the list is simply re-drawn with the saved option highlighted)
			if (AppSettings.GetBoolSetting("OptionsDirtyFlag"))
			{
				LoadmnuCommentingScheme();
				AppSettings.SaveBoolSetting("OptionsDirtyFlag", false);
			}
		}
		private void FillEmbeddedPropertyGrid(ICustomTypeDescriptor propDesc)
		{
			if (showEmbeddedPropertyGrid)
			{
				if (propDesc == null)
				{
					txtPropTitle.Text = "";
					propRequirementProperties.SelectedObject = null;
					return;
				}
				txtPropTitle.Text = " " + propDesc.GetComponentName() + " - " + propDesc.GetClassName();
				propRequirementProperties.SelectedObject = propDesc;
			}
		}
		
		/// <summary>
		/// Searches the open document windows for out of date comments and triggers 
		/// the commenting alert icon.
		/// </summary>
		private void CheckOpenDocumentsForOutOfDateComments()
		{
			try
			{
				//Reset and re-search for out of date comments
				SetOutOfDateCommentsAlert(false);
				//Show the wait cursor
				Cursor.Current = Cursors.WaitCursor;
				ParentSetStatusBarText(res["STATUS_SEARCHINGOPENDOCUMENTS"]);

				//Cache comparison objects between all synch keys 
				Hashtable cache = new Hashtable();
				foreach (GenericIDEDocument doc in ParentGetOpenTextDocuments())
				{
					ParentSetStatusBarText(string.Format(res["STATUS_CHECKINGFILE"], doc.DocumentName));
					//Parse the Document for synch keys
					ArrayList keys = CaliberRMAddinUtil.GetSynchKeysFromDocument(doc);
					//Check each synch key to see if it is out of date
					foreach (SynchKey key in keys)
					{
						if (key.IsOutOfDate(caliberSession, cache))
						{
							SetOutOfDateCommentsAlert(true);
							// One out-of-date key in a document is enough to raise the alert. The
							// remaining documents are still checked.
							break; //Don't check the remaining keys - one is enough
						}
					}
				}
			}
			catch (Exception e)
			{
				string message = string.Format(res["ERROR_SEARCHINGDOCS"], e.Message);
				Logger.LogException(message, e);
				MessageBox.Show(this, message, res["TITLE_CALIBERERROR"], 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			ParentSetStatusBarText(res["STATUS_READY"]);
			Cursor.Current = Cursors.Default;
		}

		private void requirementTree_StatusMessage(string StatusMessage)
		{
			ParentSetStatusBarText(StatusMessage);
		}

		private void requirementTree_AfterSelectFilterSettingsNode(CaliberRM.RequirementTreeControl.FilterSettings Filter)
		{
			FilterTypeDescriptor propDesc = new FilterTypeDescriptor(Filter);
			FillEmbeddedPropertyGrid(propDesc);
			ParentFillPropertiesWindow(propDesc);
		}

		private void requirementTree_AfterSelectProjectNode(Starbase.CaliberRM.Interop.RequirementTreeNode requirementTreeNode, Starbase.CaliberRM.Interop.Project project)
		{
			//Display properties for the selected project
			try
			{
				ProjectTypeDescriptor propDesc = new ProjectTypeDescriptor(project);
				FillEmbeddedPropertyGrid(propDesc);
				ParentFillPropertiesWindow(propDesc);
			}
			catch (Exception e)
			{
				Logger.LogException("An error occurred while attempting to read the selected project", e);
				ParentClearPropertiesWindow();
			}
		}

		private void requirementTree_AfterSelectRequirementNode(Starbase.CaliberRM.Interop.RequirementTreeNode requirementTreeNode, Starbase.CaliberRM.Interop.Requirement selectedRequirement)
		{
			ParentClearPropertiesWindow();
			//display the selected requirement's current attributes in the grid-in-tab
			try
			{
				if (selectedRequirement != null)
				{
					Hashtable AttributeValues = new Hashtable();
					foreach (Starbase.CaliberRM.Interop.AttributeValue attValue in selectedRequirement.AttributeValues)
					{
						// Hashtable.Add throws on a duplicate attribute name. The catch below
						// would then clear the properties window.
						AttributeValues.Add(attValue.Attribute.Name, CaliberRMAddinUtil.GetAttributesCurrentValueAsString(attValue));
					}

					string OwnerName = "";
					Starbase.CaliberRM.Interop.user owner = selectedRequirement.Owner;
					if (owner != null)
					{
						OwnerName = owner.Name;
					}

					RequirementTypeDescriptor propDesc = new RequirementTypeDescriptor(selectedRequirement.Name, 
                        CaliberRMAddinUtil.FormatRequirementVersion(selectedRequirement.RequirementID.MajorVersionNumber,
						selectedRequirement.RequirementID.MinorVersionNumber), 
						OwnerName, (string)selectedRequirement.Status.SelectedValue, (string)selectedRequirement.Priority.SelectedValue, 
						selectedRequirement.Description.Text, selectedRequirement.Validation, AttributeValues);
					FillEmbeddedPropertyGrid(propDesc);
					ParentFillPropertiesWindow(propDesc);
				}
			}
			catch (Exception e)
			{
				Logger.LogException("An error occurred while attempting to read the selected requirement", e);
				ParentClearPropertiesWindow();
			}
		}

		private void requirementTree_AfterSelectRequirementTypeNode(Starbase.CaliberRM.Interop.RequirementTreeNode requirementTreeNode, Starbase.CaliberRM.Interop.RequirementType requirementType)
		{
			try
			{
				RequirementTypeTypeDescriptor propDesc = new RequirementTypeTypeDescriptor(requirementType);
				FillEmbeddedPropertyGrid(propDesc);
				ParentFillPropertiesWindow(propDesc);
			}
			catch (Exception e)
			{
				Logger.LogException("An error occurred while attempting to read the selected requirement type", e);
				ParentClearPropertiesWindow();
			}
		}

		private void requirementTree_RequirementDrag(Starbase.CaliberRM.Interop.RequirementTreeNode requirementTreeNode, RequirementTreeFilterInfo RequirementInfo, ItemDragEventArgs e)
		{
			//Flush any cached requirement data to get the current state and load the requirement into a newly-created
			//requirement handle
			if (requirementTreeNode != null && RequirementInfo != null)
			{
				ParentSetStatusBarText(res["STATUS_LOADINGREQUIREMENTINFO"]);
				// The cache is flushed so the comment is built from the requirement's current name
				// and version on the server.
				CaliberRMAddinUtil.ClearRequirementTreeCache(caliberSession);
				Starbase.CaliberRM.Interop.Requirement newHandle = null;	
				RequirementState reqstate = CaliberRMAddinUtil.GetRequirementStateFromServer(caliberSession, RequirementInfo.AssociatedRequirement, new Hashtable(), ref newHandle);
				if (reqstate == RequirementState.Current)
				{
					//Replace the dragged requirement handle with the new one (for name/version sync)
					RequirementInfo.AssociatedRequirement = newHandle;
				}
				// A requirement that was deleted on the server cannot be dropped. Its node is
				// removed from the tree instead.
				if (reqstate == RequirementState.Missing)
				{
					MessageBox.Show(this, res["ERROR_DRAGGEDREQUIREMENT_MISSING"], 
						res["TITLE_DRAGGEDREQUIREMENT_MISSING"], MessageBoxButtons.OK, MessageBoxIcon.Information);
					//Remove this deleted node form the visible tree since it is deleted
					requirementTree.RemoveRequirementTreeNode(requirementTreeNode);
				}
				else
				{
					//Generate and assign the comment string for the RequirementTreeNode using the user's saved preferences
					string generatedcomment = CaliberRMAddinUtil.BuildCommentTextFromRequirement(
						AppSettings.GetCurrentCommentingScheme(), RequirementInfo.AssociatedRequirement, caliberSession, caliberServer);
					// The comment is offered as plain text with copy semantics, so the editor
					// inserts it at the drop point.
					this.DoDragDrop(new DataObject(DataFormats.Text, generatedcomment), DragDropEffects.Copy);
				}
				ParentSetStatusBarText(res["STATUS_READY"]);
			}
		}	
		private void ShowHideLastToolbarSep()
		{
			//Hide the last toolbar separator if both the commenting scheme and update comments buttons are hidden
			tbbttnSep2.Visible = cmdCommentingScheme.Visible || cmdUpdateComments.Visible;
		}

		private void ShowHideEmbeddedPropertyGrid()
		{
			if (showEmbeddedPropertyGrid)
			{
				//Requirement Tree panel docked above property grid panel (with a splitter between them)
				pnlRequirementTreePanel.Dock = DockStyle.Top;
				splitter.Dock = DockStyle.Top;
				splitter.Visible = true;
				splitter.Height = 5;
				pnlPropertyGrid.Visible = true;
				// If no split position has been saved, the grid takes the lower third, because the
				// split sits at two thirds of the panel height.
				splitter.SplitPosition = Convert.ToInt32(AppSettings.GetSetting("PropertyGridSplitPosition",
                        Convert.ToString(2 * pnlMainPanel.Height / 3)));
			}
			else
			{
				// When the grid is hidden, the splitter shrinks to nothing and the tree fills the
				// panel.
				propRequirementProperties.SelectedObject = null;
				splitter.Dock = DockStyle.Bottom;
				splitter.SplitPosition = 0;
				splitter.Height = 0;
				splitter.Visible = false;
				pnlPropertyGrid.Visible = false;
				pnlRequirementTreePanel.Dock = DockStyle.Fill;
			}
		}
		#region PublicMemberDefinitions
		/// <summary>
		/// Returns true if there's an active Caliber server session with a current user.
		/// </summary>
		public bool SessionIsActive
		{ 
			get 
			{
				//Try to access an SDK object to access the connection status of your server session
				bool sessionActive;
				try
				{
					// Reading CurrentUser contacts the session. Any exception means there is no
					// usable session.
					sessionActive = (caliberSession != null && caliberSession.CurrentUser != null);
				}
				catch (Exception)
				{
					sessionActive = false;
				}
				return sessionActive;
			}
		}
		public Starbase.CaliberRM.Interop.Session CaliberSession
		{
			get { return caliberSession; }

		}

		/// <summary>
		/// Public property that determines whether the control displays the commenting scheme button.
		/// </summary>
		public bool ShowCommentingSchemeButton
		{
			get { return cmdCommentingScheme.Visible;}
			set { cmdCommentingScheme.Visible = value; ShowHideLastToolbarSep();}
		}

		/// <summary>
		/// Public property that determines whether the control displays the update comments button.
		/// </summary>
		public bool ShowUpdateCommentsButton
		{
			get { return cmdUpdateComments.Visible;}
			set { cmdUpdateComments.Visible = value; ShowHideLastToolbarSep();}
		}

		/// <summary>
		/// Public property that determines whether the control displays the embedded property grid.
		/// </summary>
		public bool ShowEmbeddedPropertyGrid
		{
			get { return showEmbeddedPropertyGrid;}
			set { showEmbeddedPropertyGrid = value;	ShowHideEmbeddedPropertyGrid(); }
		}

		/// <summary>
		/// Public property that allows the requirement trees to provide a custom error string if the CaliberRM
		/// SDK for .NET is missing.
		/// </summary>
		public  string MissingCaliberSDKMessage
		{
			get { return sdkMissingErrorMessage; }
			set { sdkMissingErrorMessage = value; }
		}
		#endregion PublicMemberDefinitions

		#region ComRegistrationNeccessaryMethods
		//These methods have to match the ProgIdAttribute and GuidAttribute strings.  
		//Caliber's RequirementTreeControl is changed to VSRequirementTreeControl in order to support side-by-side integration 
		/// <summary>
		/// This Method is called, when the UserControl is programatically loaded through a call to Regasm.exe utility. 
		/// </summary>
		[ComRegisterFunction()]
		public static void RegisterClass(String key)
		{
			StringBuilder keyName = new StringBuilder(key);

			// Regasm passes the full key path. The hive prefix is removed so the path is relative
			// to ClassesRoot.
			keyName.Replace(@"HKEY_CLASSES_ROOT\", "");
			RegistryKey regkey = Registry.ClassesRoot.OpenSubKey(keyName.ToString(), true);
			// Adding the "Control" subkey lets ActiveX containers list this class as a control.
			RegistryKey CreateSubKey = regkey.CreateSubKey("Control");
			CreateSubKey.Close();
			RegistryKey inprocServer32 = regkey.OpenSubKey("InprocServer32", true);
			// CodeBase records where the assembly lives, so COM can load it without the global
			// assembly cache.
			inprocServer32.SetValue(@"CodeBase", Assembly.GetExecutingAssembly().CodeBase);
			inprocServer32.Close();
			regkey.Close();
		}

		/// <summary>
		/// This Method is called, when the UserControl is programatically removed through a call to Regasm.exe utility.
		/// </summary>
		[ComUnregisterFunction()]
		public static void UnregisterClass(String key)
		{
			StringBuilder keyName = new StringBuilder(key);

			keyName.Replace(@"HKEY_CLASSES_ROOT\", "");
			RegistryKey regkey = Registry.ClassesRoot.OpenSubKey(keyName.ToString(), true);
			regkey.DeleteSubKey("Control",false);
			regkey.OpenSubKey("InprocServer32", true);
			regkey.DeleteSubKey("CodeBase",false);
			regkey.Close();
		}
		#endregion ComRegistrationNeccessaryMethods

		private void splitter_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			// The position is saved only while the grid is shown, so collapsing the splitter to 0
			// does not overwrite it.
			if (showEmbeddedPropertyGrid)
			{
				AppSettings.SaveSetting("PropertyGridSplitPosition", Convert.ToString(splitter.SplitPosition));
			}
		}

		public void SetOutOfDateCommentsAlert(bool AlertUser)
		{
			//Notifies the user that the attached document has synchkeys in it that are out of date
			if (AlertUser)
			{
				cmdUpdateComments.ImageIndex = FOUNDOUTOFDATECOMMENTSALERT_IMAGEINDEX;
				cmdUpdateComments.ToolTipText = res["TOOLTIP_FOUNDOUTOFDATECOMMENTSALERT"];
			}
			else
			{
				cmdUpdateComments.ImageIndex = DEFAULTUPDATECOMMENT_IMAGEINDEX;
				cmdUpdateComments.ToolTipText = res["TOOLTIP_DEFAULTUPDATECOMMENT"];
			}
		}
	}
}

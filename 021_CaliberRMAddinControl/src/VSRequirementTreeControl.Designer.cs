using System.Drawing;
using System.Windows.Forms;

namespace CaliberRMAddin.Control
{
	public partial class VSRequirementTreeControl
	{
		/// <summary>
		/// Builds the login panel (logo, server, user and password) and the main panel (toolbar,
		/// requirement tree, splitter and property grid), and wires their events. Texts come from
		/// the resources in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.img16 = new System.Windows.Forms.ImageList(this.components);
			this.imgCommentUpdateImage = new System.Windows.Forms.ImageList(this.components);
			this.pnlLoginPanel = new System.Windows.Forms.Panel();
			this.pnlLoginPanelInner = new System.Windows.Forms.Panel();
			this.pnlLoginControls = new System.Windows.Forms.Panel();
			this.picLogo = new System.Windows.Forms.PictureBox();
			this.lblHost = new System.Windows.Forms.Label();
			this.cboHost = new System.Windows.Forms.ComboBox();
			this.lblUser = new System.Windows.Forms.Label();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.cmdLogin = new System.Windows.Forms.Button();
			this.lblMissingSDKMessage = new System.Windows.Forms.Label();
			this.pnlMainPanel = new System.Windows.Forms.Panel();
			this.tbMain = new System.Windows.Forms.ToolBar();
			this.cmdConnect = new System.Windows.Forms.ToolBarButton();
			this.cmdProjectBaseline = new System.Windows.Forms.ToolBarButton();
			this.cmdRefresh = new System.Windows.Forms.ToolBarButton();
			this.tbbttnSep1 = new System.Windows.Forms.ToolBarButton();
			this.cmdHierarchicalNumbers = new System.Windows.Forms.ToolBarButton();
			this.cmdSerialNumbers = new System.Windows.Forms.ToolBarButton();
			this.cmdFilter = new System.Windows.Forms.ToolBarButton();
			this.tbbttnSep2 = new System.Windows.Forms.ToolBarButton();
			this.cmdCommentingScheme = new System.Windows.Forms.ToolBarButton();
			this.cmdUpdateComments = new System.Windows.Forms.ToolBarButton();
			this.mnuProjectBaseline = new System.Windows.Forms.ContextMenu();
			this.mnuFilters = new System.Windows.Forms.ContextMenu();
			this.mnuCommentingScheme = new System.Windows.Forms.ContextMenu();
			this.pnlTreeViewPanel = new System.Windows.Forms.Panel();
			this.pnlRequirementTreePanel = new System.Windows.Forms.Panel();
			this.requirementTree = new CaliberRM.RequirementTreeControl.RequirementTreeControl();
			this.splitter = new System.Windows.Forms.Splitter();
			this.pnlPropertyGrid = new System.Windows.Forms.Panel();
			this.txtPropTitle = new System.Windows.Forms.TextBox();
			this.propRequirementProperties = new System.Windows.Forms.PropertyGrid();
			this.pnlLoginPanel.SuspendLayout();
			this.pnlLoginPanelInner.SuspendLayout();
			this.pnlLoginControls.SuspendLayout();
			this.pnlMainPanel.SuspendLayout();
			this.pnlTreeViewPanel.SuspendLayout();
			this.pnlPropertyGrid.SuspendLayout();
			this.SuspendLayout();
			// 
			// img16
			// 
			this.img16.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.img16.ImageSize = new System.Drawing.Size(16, 16);
			// 
			// imgCommentUpdateImage
			// 
			this.imgCommentUpdateImage.ImageSize = new System.Drawing.Size(48, 48);
			this.imgCommentUpdateImage.Images.Add(new System.Drawing.Bitmap(48, 48));
			// 
			// pnlLoginPanel
			// 
			this.pnlLoginPanel.Controls.Add(this.pnlLoginPanelInner);
			this.pnlLoginPanel.Name = "pnlLoginPanel";
			this.pnlLoginPanel.TabIndex = 0;
			// 
			// pnlLoginPanelInner
			// 
			this.pnlLoginPanelInner.Controls.Add(this.pnlLoginControls);
			this.pnlLoginPanelInner.Controls.Add(this.lblMissingSDKMessage);
			this.pnlLoginPanelInner.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlLoginPanelInner.Name = "pnlLoginPanelInner";
			this.pnlLoginPanelInner.TabIndex = 0;
			// 
			// pnlLoginControls
			// 
			this.pnlLoginControls.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.picLogo,
																						   this.lblHost,
																						   this.cboHost,
																						   this.lblUser,
																						   this.txtUser,
																						   this.lblPassword,
																						   this.txtPassword,
																						   this.cmdLogin});
			this.pnlLoginControls.Name = "pnlLoginControls";
			this.pnlLoginControls.Size = new System.Drawing.Size(200, 176);
			this.pnlLoginControls.TabIndex = 0;
			// 
			// picLogo
			// 
			this.picLogo.Location = new System.Drawing.Point(0, 0);
			this.picLogo.Name = "picLogo";
			this.picLogo.Size = new System.Drawing.Size(200, 24);
			this.picLogo.TabStop = false;
			// 
			// lblHost
			// 
			this.lblHost.Location = new System.Drawing.Point(0, 32);
			this.lblHost.Name = "lblHost";
			this.lblHost.Size = new System.Drawing.Size(72, 20);
			this.lblHost.TabIndex = 0;
			// 
			// cboHost
			// 
			this.cboHost.Location = new System.Drawing.Point(76, 32);
			this.cboHost.Name = "cboHost";
			this.cboHost.Size = new System.Drawing.Size(124, 21);
			this.cboHost.TabIndex = 1;
			this.cboHost.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cboHost_KeyPress);
			// 
			// lblUser
			// 
			this.lblUser.Location = new System.Drawing.Point(0, 64);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(72, 20);
			this.lblUser.TabIndex = 2;
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(76, 64);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(124, 21);
			this.txtUser.TabIndex = 3;
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(0, 96);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(72, 20);
			this.lblPassword.TabIndex = 4;
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(76, 96);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(124, 21);
			this.txtPassword.TabIndex = 5;
			// 
			// cmdLogin
			// 
			this.cmdLogin.Location = new System.Drawing.Point(124, 132);
			this.cmdLogin.Name = "cmdLogin";
			this.cmdLogin.Size = new System.Drawing.Size(76, 23);
			this.cmdLogin.TabIndex = 6;
			this.cmdLogin.Click += new System.EventHandler(this.cmdLogin_Click);
			// 
			// lblMissingSDKMessage
			// 
			this.lblMissingSDKMessage.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblMissingSDKMessage.Name = "lblMissingSDKMessage";
			this.lblMissingSDKMessage.Size = new System.Drawing.Size(200, 48);
			this.lblMissingSDKMessage.TabIndex = 1;
			// 
			// pnlMainPanel
			// 
			this.pnlMainPanel.Controls.Add(this.pnlTreeViewPanel);
			this.pnlMainPanel.Controls.Add(this.tbMain);
			this.pnlMainPanel.Name = "pnlMainPanel";
			this.pnlMainPanel.TabIndex = 1;
			this.pnlMainPanel.Visible = false;
			// 
			// tbMain
			// 
			this.tbMain.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					  this.cmdConnect,
																					  this.cmdProjectBaseline,
																					  this.cmdRefresh,
																					  this.tbbttnSep1,
																					  this.cmdHierarchicalNumbers,
																					  this.cmdSerialNumbers,
																					  this.cmdFilter,
																					  this.tbbttnSep2,
																					  this.cmdCommentingScheme,
																					  this.cmdUpdateComments});
			this.tbMain.Divider = false;
			this.tbMain.DropDownArrows = true;
			this.tbMain.ImageList = this.img16;
			this.tbMain.Name = "tbMain";
			this.tbMain.ShowToolTips = true;
			this.tbMain.TabIndex = 0;
			this.tbMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbMain_ButtonClick);
			// 
			// toolbar buttons
			// 
			this.cmdConnect.ImageIndex = 0;
			this.cmdConnect.Name = "cmdConnect";
			this.cmdProjectBaseline.ImageIndex = 1;
			this.cmdProjectBaseline.Name = "cmdProjectBaseline";
			this.cmdProjectBaseline.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.cmdRefresh.ImageIndex = 2;
			this.cmdRefresh.Name = "cmdRefresh";
			this.tbbttnSep1.Name = "tbbttnSep1";
			this.tbbttnSep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.cmdHierarchicalNumbers.ImageIndex = 3;
			this.cmdHierarchicalNumbers.Name = "cmdHierarchicalNumbers";
			this.cmdHierarchicalNumbers.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdSerialNumbers.ImageIndex = 4;
			this.cmdSerialNumbers.Name = "cmdSerialNumbers";
			this.cmdSerialNumbers.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdFilter.ImageIndex = 5;
			this.cmdFilter.Name = "cmdFilter";
			this.cmdFilter.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.tbbttnSep2.Name = "tbbttnSep2";
			this.tbbttnSep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.cmdCommentingScheme.ImageIndex = 6;
			this.cmdCommentingScheme.Name = "cmdCommentingScheme";
			this.cmdCommentingScheme.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.cmdUpdateComments.ImageIndex = DEFAULTUPDATECOMMENT_IMAGEINDEX;
			this.cmdUpdateComments.Name = "cmdUpdateComments";
			// 
			// mnuCommentingScheme
			// 
			this.mnuCommentingScheme.Popup += new System.EventHandler(this.mnuCommentingScheme_Popup);
			// 
			// pnlTreeViewPanel
			// 
			this.pnlTreeViewPanel.Controls.Add(this.pnlPropertyGrid);
			this.pnlTreeViewPanel.Controls.Add(this.splitter);
			this.pnlTreeViewPanel.Controls.Add(this.pnlRequirementTreePanel);
			this.pnlTreeViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlTreeViewPanel.Name = "pnlTreeViewPanel";
			this.pnlTreeViewPanel.TabIndex = 1;
			// 
			// pnlRequirementTreePanel
			// 
			this.pnlRequirementTreePanel.Controls.Add(this.requirementTree);
			this.pnlRequirementTreePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlRequirementTreePanel.Name = "pnlRequirementTreePanel";
			this.pnlRequirementTreePanel.Size = new System.Drawing.Size(200, 200);
			this.pnlRequirementTreePanel.TabIndex = 0;
			// 
			// requirementTree
			// 
			this.requirementTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.requirementTree.Name = "requirementTree";
			this.requirementTree.TabIndex = 0;
			this.requirementTree.StatusMessage += new CaliberRM.RequirementTreeControl.StatusMessageEventHandler(this.requirementTree_StatusMessage);
			this.requirementTree.AfterSelectFilterSettingsNode += new CaliberRM.RequirementTreeControl.AfterSelectFilterSettingsNodeEventHandler(this.requirementTree_AfterSelectFilterSettingsNode);
			this.requirementTree.AfterSelectProjectNode += new CaliberRM.RequirementTreeControl.AfterSelectProjectNodeEventHandler(this.requirementTree_AfterSelectProjectNode);
			this.requirementTree.AfterSelectRequirementTypeNode += new CaliberRM.RequirementTreeControl.AfterSelectRequirementTypeNodeEventHandler(this.requirementTree_AfterSelectRequirementTypeNode);
			this.requirementTree.AfterSelectRequirementNode += new CaliberRM.RequirementTreeControl.AfterSelectRequirementNodeEventHandler(this.requirementTree_AfterSelectRequirementNode);
			this.requirementTree.RequirementDrag += new CaliberRM.RequirementTreeControl.RequirementDragEventHandler(this.requirementTree_RequirementDrag);
			// 
			// splitter
			// 
			this.splitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter.Name = "splitter";
			this.splitter.TabStop = false;
			this.splitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter_SplitterMoved);
			// 
			// pnlPropertyGrid
			// 
			this.pnlPropertyGrid.Controls.Add(this.propRequirementProperties);
			this.pnlPropertyGrid.Controls.Add(this.txtPropTitle);
			this.pnlPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlPropertyGrid.Name = "pnlPropertyGrid";
			this.pnlPropertyGrid.TabIndex = 2;
			// 
			// txtPropTitle
			// 
			this.txtPropTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.txtPropTitle.Name = "txtPropTitle";
			this.txtPropTitle.ReadOnly = true;
			this.txtPropTitle.TabIndex = 0;
			this.txtPropTitle.TabStop = false;
			// 
			// propRequirementProperties
			// 
			this.propRequirementProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propRequirementProperties.HelpVisible = true;
			this.propRequirementProperties.Name = "propRequirementProperties";
			this.propRequirementProperties.TabIndex = 1;
			this.propRequirementProperties.ToolbarVisible = false;
			// 
			// VSRequirementTreeControl
			// 
			this.Controls.Add(this.pnlMainPanel);
			this.Controls.Add(this.pnlLoginPanel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "VSRequirementTreeControl";
			this.Size = new System.Drawing.Size(280, 480);
			this.Load += new System.EventHandler(this.VSRequirementTreeControl_Load);
			this.Resize += new System.EventHandler(this.VSRequirementTreeControl_Resize);
			this.pnlLoginPanel.ResumeLayout(false);
			this.pnlLoginPanelInner.ResumeLayout(false);
			this.pnlLoginControls.ResumeLayout(false);
			this.pnlMainPanel.ResumeLayout(false);
			this.pnlTreeViewPanel.ResumeLayout(false);
			this.pnlPropertyGrid.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}

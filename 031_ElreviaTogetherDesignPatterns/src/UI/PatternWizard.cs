/*
 * Implements a modal dialog that lets the user pick a design pattern from a registry tree,
 * filtered by the current modeling context. It shows the pattern's description, its property
 * editor and any errors, and applies the pattern when the dialog closes with OK. Construction
 * captures a context element, from the action context or else the current selection, and then
 * fills the root combo box. It then builds the tree from a registry view made of filters.
 * Selecting a node loads the description, fetches and prepares the pattern, embeds its "$ui"
 * control and lists its "$out_errors". On OK, context IDs go into the pattern's properties before
 * Apply, and a failed apply keeps the dialog open.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Elrevia.Globalization;

using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.DesignPatterns;

using Elrevia.Together.DesignPatterns;
using Elrevia.Together.DesignPatterns.Model;
using Elrevia.Together.DesignPatterns.Model.Utils;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry.Filters;
using Elrevia.Together.DesignPatterns.InternalAPI.Utils;
using Elrevia.Together.DesignPatterns.Core.Templet;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;

using Elrevia.Together.Core.Selection;

namespace Elrevia.Together.DesignPatterns.UI {
  public class PatternWizard : Form {
    private Panel pnlBottom;
    private Button BtnCancel;
    private Button BtnOk;
    private GroupBox divider;
    private Panel BkgrPanel;
    private Panel panel2;
    private Panel PropPanel;
    private Panel DescrPanel;
    private Splitter horizSplitter;
    private Panel TreeViewPanel;
    private Label label4;
    private Splitter splitter2;
    private Label label5;
    private Label label1;
    private TreeView trvPatterns;
    private Panel pnlPatternProperties;
    private TabControl tabctrlInfo;
    private TabPage tabpageDescription;
    private TabPage tabpageErrors;
    private RichTextBox rtbxDescription;
    private RichTextBox rtbxErrors;
    private ComboBox cbxPatternsRoots;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Element that drives tree filtering; while it is null, prepareRegistryView builds no view and
    /// the tree stays empty.
    /// </summary>
    private Element contextElement = null;
    private ImageList imglstNodeImages;
    private PatternCategory patternCategory = PatternCategory.ALL;
    /// <summary>
    /// Set by showPatternError(IPattern) when the error box ends up with text; setButtons keeps OK
    /// disabled while it is true.
    /// </summary>
    private bool _errors = false;
    /// <summary>
    /// Registry view that backs the current tree; the old view is removed from the registry before
    /// each rebuild.
    /// </summary>
    private ISRegistryView shortcutView = null;
    /// <summary>
    /// One-entry cache used by getPattern: reselecting the same UPID returns the same IPattern
    /// instance, so property values edited in its UI survive reselection.
    /// </summary>
    private String lastupid = null;
    private IPattern lastpattern = null;
    /// <summary>
    /// Chosen in prepareRegistryView: the selected entity, or the diagram's parent for a class or
    /// package diagram background; its ID becomes "$container".
    /// </summary>
    private Together.OpenAPI3.Model.Elements.Element containerElement;
    /// <summary>
    /// Set only when exactly two elements are selected and the dialog was not opened from a context
    /// menu or diagram area.
    /// </summary>
    private Together.OpenAPI3.Model.Elements.Element linkClientContext;
    private Together.OpenAPI3.Model.Elements.Element linkSupplierContext;
    private Element diagram;
    /// <summary>
    /// Rectangle.Empty means no invocation area was supplied; the value is passed on only when it
    /// differs from Empty.
    /// </summary>
    private Rectangle bounds = Rectangle.Empty;
    private bool _changed = false;
    /// <summary>
    /// Always added as the last combo item; when it is selected, no "subroot" condition is applied
    /// to the tree filter.
    /// </summary>
    private static String ALL_TREES_STRING = 
      DPResources.FormatString("$dlg_pattern_wizard_all_trees");

    /// <summary>
    /// Initializes a new instance of the <see cref="PatternWizard"/> class for the
    /// given action context and pattern category.
    /// </summary>
    public PatternWizard(IActionContext objContext, PatternCategory category) {
      // Resource setup runs before InitializeComponent, and InitLocale runs after it so the
      // localized texts overwrite the designer texts.
      ResourceStringManager.InitLocale();
      InitializeComponent();
      InitLocale();

      patternCategory = category;
      // The context must be set before any tree rebuild, because prepareRegistryView reads
      // contextElement.
      setModelingContext(objContext);
      // Setting SelectedIndex there raises SelectedIndexChanged, which already rebuilds the tree
      // once with the chosen root; the next line rebuilds it again.
      refreshRootComboBox();
      refreshPatternsTree();
    } // PatternWizard()

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      // Only when disposing is true are the designer components, including the image list,
      // released.
      if( disposing ) {
        if (components != null) 
          components.Dispose();
      }
      base.Dispose( disposing );
    } // Dispose()


    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PatternWizard));
        this.pnlBottom = new System.Windows.Forms.Panel();
        this.BtnCancel = new System.Windows.Forms.Button();
        this.BtnOk = new System.Windows.Forms.Button();
        this.divider = new System.Windows.Forms.GroupBox();
        this.BkgrPanel = new System.Windows.Forms.Panel();
        this.panel2 = new System.Windows.Forms.Panel();
        this.TreeViewPanel = new System.Windows.Forms.Panel();
        this.trvPatterns = new System.Windows.Forms.TreeView();
        this.imglstNodeImages = new System.Windows.Forms.ImageList(this.components);
        this.label1 = new System.Windows.Forms.Label();
        this.cbxPatternsRoots = new System.Windows.Forms.ComboBox();
        this.label5 = new System.Windows.Forms.Label();
        this.splitter2 = new System.Windows.Forms.Splitter();
        this.PropPanel = new System.Windows.Forms.Panel();
        this.pnlPatternProperties = new System.Windows.Forms.Panel();
        this.label4 = new System.Windows.Forms.Label();
        this.horizSplitter = new System.Windows.Forms.Splitter();
        this.DescrPanel = new System.Windows.Forms.Panel();
        this.tabctrlInfo = new System.Windows.Forms.TabControl();
        this.tabpageDescription = new System.Windows.Forms.TabPage();
        this.rtbxDescription = new System.Windows.Forms.RichTextBox();
        this.tabpageErrors = new System.Windows.Forms.TabPage();
        this.rtbxErrors = new System.Windows.Forms.RichTextBox();
        this.pnlBottom.SuspendLayout();
        this.BkgrPanel.SuspendLayout();
        this.panel2.SuspendLayout();
        this.TreeViewPanel.SuspendLayout();
        this.PropPanel.SuspendLayout();
        this.DescrPanel.SuspendLayout();
        this.tabctrlInfo.SuspendLayout();
        this.tabpageDescription.SuspendLayout();
        this.tabpageErrors.SuspendLayout();
        this.SuspendLayout();
        // 
        // pnlBottom
        // 
        this.pnlBottom.AccessibleDescription = resources.GetString("PnlBottom.AccessibleDescription");
        this.pnlBottom.AccessibleName = resources.GetString("PnlBottom.AccessibleName");
        this.pnlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PnlBottom.Anchor")));
        this.pnlBottom.AutoScroll = ((bool)(resources.GetObject("PnlBottom.AutoScroll")));
        this.pnlBottom.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PnlBottom.AutoScrollMargin")));
        this.pnlBottom.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PnlBottom.AutoScrollMinSize")));
        this.pnlBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PnlBottom.BackgroundImage")));
        this.pnlBottom.Controls.Add(this.BtnCancel);
        this.pnlBottom.Controls.Add(this.BtnOk);
        this.pnlBottom.Controls.Add(this.divider);
        this.pnlBottom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PnlBottom.Dock")));
        this.pnlBottom.Enabled = ((bool)(resources.GetObject("PnlBottom.Enabled")));
        this.pnlBottom.Font = ((System.Drawing.Font)(resources.GetObject("PnlBottom.Font")));
        this.pnlBottom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PnlBottom.ImeMode")));
        this.pnlBottom.Location = ((System.Drawing.Point)(resources.GetObject("PnlBottom.Location")));
        this.pnlBottom.Name = "PnlBottom";
        this.pnlBottom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PnlBottom.RightToLeft")));
        this.pnlBottom.Size = ((System.Drawing.Size)(resources.GetObject("PnlBottom.Size")));
        this.pnlBottom.TabIndex = ((int)(resources.GetObject("PnlBottom.TabIndex")));
        this.pnlBottom.Text = resources.GetString("PnlBottom.Text");
        this.pnlBottom.Visible = ((bool)(resources.GetObject("PnlBottom.Visible")));
        // 
        // BtnCancel
        // 
        this.BtnCancel.AccessibleDescription = resources.GetString("BtnCancel.AccessibleDescription");
        this.BtnCancel.AccessibleName = resources.GetString("BtnCancel.AccessibleName");
        this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnCancel.Anchor")));
        this.BtnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnCancel.BackgroundImage")));
        this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.BtnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnCancel.Dock")));
        this.BtnCancel.Enabled = ((bool)(resources.GetObject("BtnCancel.Enabled")));
        this.BtnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnCancel.FlatStyle")));
        this.BtnCancel.Font = ((System.Drawing.Font)(resources.GetObject("BtnCancel.Font")));
        this.BtnCancel.Image = ((System.Drawing.Image)(resources.GetObject("BtnCancel.Image")));
        this.BtnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnCancel.ImageAlign")));
        this.BtnCancel.ImageIndex = ((int)(resources.GetObject("BtnCancel.ImageIndex")));
        this.BtnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnCancel.ImeMode")));
        this.BtnCancel.Location = ((System.Drawing.Point)(resources.GetObject("BtnCancel.Location")));
        this.BtnCancel.Name = "BtnCancel";
        this.BtnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnCancel.RightToLeft")));
        this.BtnCancel.Size = ((System.Drawing.Size)(resources.GetObject("BtnCancel.Size")));
        this.BtnCancel.TabIndex = ((int)(resources.GetObject("BtnCancel.TabIndex")));
        this.BtnCancel.Text = resources.GetString("BtnCancel.Text");
        this.BtnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnCancel.TextAlign")));
        this.BtnCancel.Visible = ((bool)(resources.GetObject("BtnCancel.Visible")));
        // 
        // BtnOk
        // 
        this.BtnOk.AccessibleDescription = resources.GetString("BtnOk.AccessibleDescription");
        this.BtnOk.AccessibleName = resources.GetString("BtnOk.AccessibleName");
        this.BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnOk.Anchor")));
        this.BtnOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnOk.BackgroundImage")));
        this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.BtnOk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnOk.Dock")));
        this.BtnOk.Enabled = ((bool)(resources.GetObject("BtnOk.Enabled")));
        this.BtnOk.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnOk.FlatStyle")));
        this.BtnOk.Font = ((System.Drawing.Font)(resources.GetObject("BtnOk.Font")));
        this.BtnOk.Image = ((System.Drawing.Image)(resources.GetObject("BtnOk.Image")));
        this.BtnOk.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnOk.ImageAlign")));
        this.BtnOk.ImageIndex = ((int)(resources.GetObject("BtnOk.ImageIndex")));
        this.BtnOk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnOk.ImeMode")));
        this.BtnOk.Location = ((System.Drawing.Point)(resources.GetObject("BtnOk.Location")));
        this.BtnOk.Name = "BtnOk";
        this.BtnOk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnOk.RightToLeft")));
        this.BtnOk.Size = ((System.Drawing.Size)(resources.GetObject("BtnOk.Size")));
        this.BtnOk.TabIndex = ((int)(resources.GetObject("BtnOk.TabIndex")));
        this.BtnOk.Text = resources.GetString("BtnOk.Text");
        this.BtnOk.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnOk.TextAlign")));
        this.BtnOk.Visible = ((bool)(resources.GetObject("BtnOk.Visible")));
        // 
        // divider
        // 
        this.divider.AccessibleDescription = resources.GetString("divider.AccessibleDescription");
        this.divider.AccessibleName = resources.GetString("divider.AccessibleName");
        this.divider.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("divider.Anchor")));
        this.divider.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("divider.BackgroundImage")));
        this.divider.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("divider.Dock")));
        this.divider.Enabled = ((bool)(resources.GetObject("divider.Enabled")));
        this.divider.Font = ((System.Drawing.Font)(resources.GetObject("divider.Font")));
        this.divider.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("divider.ImeMode")));
        this.divider.Location = ((System.Drawing.Point)(resources.GetObject("divider.Location")));
        this.divider.Name = "divider";
        this.divider.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("divider.RightToLeft")));
        this.divider.Size = ((System.Drawing.Size)(resources.GetObject("divider.Size")));
        this.divider.TabIndex = ((int)(resources.GetObject("divider.TabIndex")));
        this.divider.TabStop = false;
        this.divider.Text = resources.GetString("divider.Text");
        this.divider.Visible = ((bool)(resources.GetObject("divider.Visible")));
        // 
        // BkgrPanel
        // 
        this.BkgrPanel.AccessibleDescription = resources.GetString("BkgrPanel.AccessibleDescription");
        this.BkgrPanel.AccessibleName = resources.GetString("BkgrPanel.AccessibleName");
        this.BkgrPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BkgrPanel.Anchor")));
        this.BkgrPanel.AutoScroll = ((bool)(resources.GetObject("BkgrPanel.AutoScroll")));
        this.BkgrPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("BkgrPanel.AutoScrollMargin")));
        this.BkgrPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("BkgrPanel.AutoScrollMinSize")));
        this.BkgrPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BkgrPanel.BackgroundImage")));
        this.BkgrPanel.Controls.Add(this.panel2);
        this.BkgrPanel.Controls.Add(this.horizSplitter);
        this.BkgrPanel.Controls.Add(this.DescrPanel);
        this.BkgrPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BkgrPanel.Dock")));
        this.BkgrPanel.DockPadding.Bottom = 10;
        this.BkgrPanel.Enabled = ((bool)(resources.GetObject("BkgrPanel.Enabled")));
        this.BkgrPanel.Font = ((System.Drawing.Font)(resources.GetObject("BkgrPanel.Font")));
        this.BkgrPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BkgrPanel.ImeMode")));
        this.BkgrPanel.Location = ((System.Drawing.Point)(resources.GetObject("BkgrPanel.Location")));
        this.BkgrPanel.Name = "BkgrPanel";
        this.BkgrPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BkgrPanel.RightToLeft")));
        this.BkgrPanel.Size = ((System.Drawing.Size)(resources.GetObject("BkgrPanel.Size")));
        this.BkgrPanel.TabIndex = ((int)(resources.GetObject("BkgrPanel.TabIndex")));
        this.BkgrPanel.Text = resources.GetString("BkgrPanel.Text");
        this.BkgrPanel.Visible = ((bool)(resources.GetObject("BkgrPanel.Visible")));
        // 
        // panel2
        // 
        this.panel2.AccessibleDescription = resources.GetString("panel2.AccessibleDescription");
        this.panel2.AccessibleName = resources.GetString("panel2.AccessibleName");
        this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel2.Anchor")));
        this.panel2.AutoScroll = ((bool)(resources.GetObject("panel2.AutoScroll")));
        this.panel2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMargin")));
        this.panel2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMinSize")));
        this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
        this.panel2.Controls.Add(this.TreeViewPanel);
        this.panel2.Controls.Add(this.splitter2);
        this.panel2.Controls.Add(this.PropPanel);
        this.panel2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel2.Dock")));
        this.panel2.Enabled = ((bool)(resources.GetObject("panel2.Enabled")));
        this.panel2.Font = ((System.Drawing.Font)(resources.GetObject("panel2.Font")));
        this.panel2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel2.ImeMode")));
        this.panel2.Location = ((System.Drawing.Point)(resources.GetObject("panel2.Location")));
        this.panel2.Name = "panel2";
        this.panel2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel2.RightToLeft")));
        this.panel2.Size = ((System.Drawing.Size)(resources.GetObject("panel2.Size")));
        this.panel2.TabIndex = ((int)(resources.GetObject("panel2.TabIndex")));
        this.panel2.Text = resources.GetString("panel2.Text");
        this.panel2.Visible = ((bool)(resources.GetObject("panel2.Visible")));
        // 
        // TreeViewPanel
        // 
        this.TreeViewPanel.AccessibleDescription = resources.GetString("TreeViewPanel.AccessibleDescription");
        this.TreeViewPanel.AccessibleName = resources.GetString("TreeViewPanel.AccessibleName");
        this.TreeViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TreeViewPanel.Anchor")));
        this.TreeViewPanel.AutoScroll = ((bool)(resources.GetObject("TreeViewPanel.AutoScroll")));
        this.TreeViewPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("TreeViewPanel.AutoScrollMargin")));
        this.TreeViewPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("TreeViewPanel.AutoScrollMinSize")));
        this.TreeViewPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TreeViewPanel.BackgroundImage")));
        this.TreeViewPanel.Controls.Add(this.trvPatterns);
        this.TreeViewPanel.Controls.Add(this.label1);
        this.TreeViewPanel.Controls.Add(this.cbxPatternsRoots);
        this.TreeViewPanel.Controls.Add(this.label5);
        this.TreeViewPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TreeViewPanel.Dock")));
        this.TreeViewPanel.Enabled = ((bool)(resources.GetObject("TreeViewPanel.Enabled")));
        this.TreeViewPanel.Font = ((System.Drawing.Font)(resources.GetObject("TreeViewPanel.Font")));
        this.TreeViewPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TreeViewPanel.ImeMode")));
        this.TreeViewPanel.Location = ((System.Drawing.Point)(resources.GetObject("TreeViewPanel.Location")));
        this.TreeViewPanel.Name = "TreeViewPanel";
        this.TreeViewPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TreeViewPanel.RightToLeft")));
        this.TreeViewPanel.Size = ((System.Drawing.Size)(resources.GetObject("TreeViewPanel.Size")));
        this.TreeViewPanel.TabIndex = ((int)(resources.GetObject("TreeViewPanel.TabIndex")));
        this.TreeViewPanel.Text = resources.GetString("TreeViewPanel.Text");
        this.TreeViewPanel.Visible = ((bool)(resources.GetObject("TreeViewPanel.Visible")));
        // 
        // trvPatterns
        // 
        this.trvPatterns.AccessibleDescription = resources.GetString("trvPatterns.AccessibleDescription");
        this.trvPatterns.AccessibleName = resources.GetString("trvPatterns.AccessibleName");
        this.trvPatterns.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("trvPatterns.Anchor")));
        this.trvPatterns.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("trvPatterns.BackgroundImage")));
        this.trvPatterns.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("trvPatterns.Dock")));
        this.trvPatterns.Enabled = ((bool)(resources.GetObject("trvPatterns.Enabled")));
        this.trvPatterns.Font = ((System.Drawing.Font)(resources.GetObject("trvPatterns.Font")));
        this.trvPatterns.ImageIndex = ((int)(resources.GetObject("trvPatterns.ImageIndex")));
        this.trvPatterns.ImageList = this.imglstNodeImages;
        this.trvPatterns.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("trvPatterns.ImeMode")));
        this.trvPatterns.Indent = ((int)(resources.GetObject("trvPatterns.Indent")));
        this.trvPatterns.ItemHeight = ((int)(resources.GetObject("trvPatterns.ItemHeight")));
        this.trvPatterns.Location = ((System.Drawing.Point)(resources.GetObject("trvPatterns.Location")));
        this.trvPatterns.Name = "trvPatterns";
        this.trvPatterns.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("trvPatterns.RightToLeft")));
        this.trvPatterns.SelectedImageIndex = ((int)(resources.GetObject("trvPatterns.SelectedImageIndex")));
        this.trvPatterns.Size = ((System.Drawing.Size)(resources.GetObject("trvPatterns.Size")));
        this.trvPatterns.TabIndex = ((int)(resources.GetObject("trvPatterns.TabIndex")));
        this.trvPatterns.Text = resources.GetString("trvPatterns.Text");
        this.trvPatterns.Visible = ((bool)(resources.GetObject("trvPatterns.Visible")));
        this.trvPatterns.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.nodeExpanded);
        this.trvPatterns.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.nodeCollapsed);
        this.trvPatterns.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvPatterns_AfterSelect);
        // 
        // imglstNodeImages
        // 
        this.imglstNodeImages.ImageSize = ((System.Drawing.Size)(resources.GetObject("imglstNodeImages.ImageSize")));
        this.imglstNodeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstNodeImages.ImageStream")));
        this.imglstNodeImages.TransparentColor = System.Drawing.Color.Lime;
        // 
        // label1
        // 
        this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
        this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
        this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
        this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
        this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
        this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
        this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
        this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
        this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
        this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
        this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
        this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
        this.label1.Name = "label1";
        this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
        this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
        this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
        this.label1.Text = resources.GetString("label1.Text");
        this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
        this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
        // 
        // cbxPatternsRoots
        // 
        this.cbxPatternsRoots.AccessibleDescription = resources.GetString("cbxPatternsRoots.AccessibleDescription");
        this.cbxPatternsRoots.AccessibleName = resources.GetString("cbxPatternsRoots.AccessibleName");
        this.cbxPatternsRoots.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbxPatternsRoots.Anchor")));
        this.cbxPatternsRoots.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbxPatternsRoots.BackgroundImage")));
        this.cbxPatternsRoots.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbxPatternsRoots.Dock")));
        this.cbxPatternsRoots.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbxPatternsRoots.Enabled = ((bool)(resources.GetObject("cbxPatternsRoots.Enabled")));
        this.cbxPatternsRoots.Font = ((System.Drawing.Font)(resources.GetObject("cbxPatternsRoots.Font")));
        this.cbxPatternsRoots.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbxPatternsRoots.ImeMode")));
        this.cbxPatternsRoots.IntegralHeight = ((bool)(resources.GetObject("cbxPatternsRoots.IntegralHeight")));
        this.cbxPatternsRoots.ItemHeight = ((int)(resources.GetObject("cbxPatternsRoots.ItemHeight")));
        this.cbxPatternsRoots.Location = ((System.Drawing.Point)(resources.GetObject("cbxPatternsRoots.Location")));
        this.cbxPatternsRoots.MaxDropDownItems = ((int)(resources.GetObject("cbxPatternsRoots.MaxDropDownItems")));
        this.cbxPatternsRoots.MaxLength = ((int)(resources.GetObject("cbxPatternsRoots.MaxLength")));
        this.cbxPatternsRoots.Name = "cbxPatternsRoots";
        this.cbxPatternsRoots.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbxPatternsRoots.RightToLeft")));
        this.cbxPatternsRoots.Size = ((System.Drawing.Size)(resources.GetObject("cbxPatternsRoots.Size")));
        this.cbxPatternsRoots.TabIndex = ((int)(resources.GetObject("cbxPatternsRoots.TabIndex")));
        this.cbxPatternsRoots.Text = resources.GetString("cbxPatternsRoots.Text");
        this.cbxPatternsRoots.Visible = ((bool)(resources.GetObject("cbxPatternsRoots.Visible")));
        this.cbxPatternsRoots.SelectedIndexChanged += new System.EventHandler(this.cbxPatternsRoots_SelectedIndexChanged);
        // 
        // label5
        // 
        this.label5.AccessibleDescription = resources.GetString("label5.AccessibleDescription");
        this.label5.AccessibleName = resources.GetString("label5.AccessibleName");
        this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label5.Anchor")));
        this.label5.AutoSize = ((bool)(resources.GetObject("label5.AutoSize")));
        this.label5.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label5.Dock")));
        this.label5.Enabled = ((bool)(resources.GetObject("label5.Enabled")));
        this.label5.Font = ((System.Drawing.Font)(resources.GetObject("label5.Font")));
        this.label5.Image = ((System.Drawing.Image)(resources.GetObject("label5.Image")));
        this.label5.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.ImageAlign")));
        this.label5.ImageIndex = ((int)(resources.GetObject("label5.ImageIndex")));
        this.label5.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label5.ImeMode")));
        this.label5.Location = ((System.Drawing.Point)(resources.GetObject("label5.Location")));
        this.label5.Name = "label5";
        this.label5.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label5.RightToLeft")));
        this.label5.Size = ((System.Drawing.Size)(resources.GetObject("label5.Size")));
        this.label5.TabIndex = ((int)(resources.GetObject("label5.TabIndex")));
        this.label5.Text = resources.GetString("label5.Text");
        this.label5.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.TextAlign")));
        this.label5.Visible = ((bool)(resources.GetObject("label5.Visible")));
        // 
        // splitter2
        // 
        this.splitter2.AccessibleDescription = resources.GetString("splitter2.AccessibleDescription");
        this.splitter2.AccessibleName = resources.GetString("splitter2.AccessibleName");
        this.splitter2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitter2.Anchor")));
        this.splitter2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitter2.BackgroundImage")));
        this.splitter2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitter2.Dock")));
        this.splitter2.Enabled = ((bool)(resources.GetObject("splitter2.Enabled")));
        this.splitter2.Font = ((System.Drawing.Font)(resources.GetObject("splitter2.Font")));
        this.splitter2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitter2.ImeMode")));
        this.splitter2.Location = ((System.Drawing.Point)(resources.GetObject("splitter2.Location")));
        this.splitter2.MinExtra = ((int)(resources.GetObject("splitter2.MinExtra")));
        this.splitter2.MinSize = ((int)(resources.GetObject("splitter2.MinSize")));
        this.splitter2.Name = "splitter2";
        this.splitter2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitter2.RightToLeft")));
        this.splitter2.Size = ((System.Drawing.Size)(resources.GetObject("splitter2.Size")));
        this.splitter2.TabIndex = ((int)(resources.GetObject("splitter2.TabIndex")));
        this.splitter2.TabStop = false;
        this.splitter2.Visible = ((bool)(resources.GetObject("splitter2.Visible")));
        // 
        // PropPanel
        // 
        this.PropPanel.AccessibleDescription = resources.GetString("PropPanel.AccessibleDescription");
        this.PropPanel.AccessibleName = resources.GetString("PropPanel.AccessibleName");
        this.PropPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PropPanel.Anchor")));
        this.PropPanel.AutoScroll = ((bool)(resources.GetObject("PropPanel.AutoScroll")));
        this.PropPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PropPanel.AutoScrollMargin")));
        this.PropPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PropPanel.AutoScrollMinSize")));
        this.PropPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PropPanel.BackgroundImage")));
        this.PropPanel.Controls.Add(this.pnlPatternProperties);
        this.PropPanel.Controls.Add(this.label4);
        this.PropPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PropPanel.Dock")));
        this.PropPanel.Enabled = ((bool)(resources.GetObject("PropPanel.Enabled")));
        this.PropPanel.Font = ((System.Drawing.Font)(resources.GetObject("PropPanel.Font")));
        this.PropPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PropPanel.ImeMode")));
        this.PropPanel.Location = ((System.Drawing.Point)(resources.GetObject("PropPanel.Location")));
        this.PropPanel.Name = "PropPanel";
        this.PropPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PropPanel.RightToLeft")));
        this.PropPanel.Size = ((System.Drawing.Size)(resources.GetObject("PropPanel.Size")));
        this.PropPanel.TabIndex = ((int)(resources.GetObject("PropPanel.TabIndex")));
        this.PropPanel.Text = resources.GetString("PropPanel.Text");
        this.PropPanel.Visible = ((bool)(resources.GetObject("PropPanel.Visible")));
        // 
        // pnlPatternProperties
        // 
        this.pnlPatternProperties.AccessibleDescription = resources.GetString("pnlPatternProperties.AccessibleDescription");
        this.pnlPatternProperties.AccessibleName = resources.GetString("pnlPatternProperties.AccessibleName");
        this.pnlPatternProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlPatternProperties.Anchor")));
        this.pnlPatternProperties.AutoScroll = ((bool)(resources.GetObject("pnlPatternProperties.AutoScroll")));
        this.pnlPatternProperties.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlPatternProperties.AutoScrollMargin")));
        this.pnlPatternProperties.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlPatternProperties.AutoScrollMinSize")));
        this.pnlPatternProperties.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlPatternProperties.BackgroundImage")));
        this.pnlPatternProperties.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.pnlPatternProperties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlPatternProperties.Dock")));
        this.pnlPatternProperties.Enabled = ((bool)(resources.GetObject("pnlPatternProperties.Enabled")));
        this.pnlPatternProperties.Font = ((System.Drawing.Font)(resources.GetObject("pnlPatternProperties.Font")));
        this.pnlPatternProperties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlPatternProperties.ImeMode")));
        this.pnlPatternProperties.Location = ((System.Drawing.Point)(resources.GetObject("pnlPatternProperties.Location")));
        this.pnlPatternProperties.Name = "pnlPatternProperties";
        this.pnlPatternProperties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlPatternProperties.RightToLeft")));
        this.pnlPatternProperties.Size = ((System.Drawing.Size)(resources.GetObject("pnlPatternProperties.Size")));
        this.pnlPatternProperties.TabIndex = ((int)(resources.GetObject("pnlPatternProperties.TabIndex")));
        this.pnlPatternProperties.Text = resources.GetString("pnlPatternProperties.Text");
        this.pnlPatternProperties.Visible = ((bool)(resources.GetObject("pnlPatternProperties.Visible")));
        // 
        // label4
        // 
        this.label4.AccessibleDescription = resources.GetString("label4.AccessibleDescription");
        this.label4.AccessibleName = resources.GetString("label4.AccessibleName");
        this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label4.Anchor")));
        this.label4.AutoSize = ((bool)(resources.GetObject("label4.AutoSize")));
        this.label4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label4.Dock")));
        this.label4.Enabled = ((bool)(resources.GetObject("label4.Enabled")));
        this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.label4.Font = ((System.Drawing.Font)(resources.GetObject("label4.Font")));
        this.label4.Image = ((System.Drawing.Image)(resources.GetObject("label4.Image")));
        this.label4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.ImageAlign")));
        this.label4.ImageIndex = ((int)(resources.GetObject("label4.ImageIndex")));
        this.label4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label4.ImeMode")));
        this.label4.Location = ((System.Drawing.Point)(resources.GetObject("label4.Location")));
        this.label4.Name = "label4";
        this.label4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label4.RightToLeft")));
        this.label4.Size = ((System.Drawing.Size)(resources.GetObject("label4.Size")));
        this.label4.TabIndex = ((int)(resources.GetObject("label4.TabIndex")));
        this.label4.Text = resources.GetString("label4.Text");
        this.label4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.TextAlign")));
        this.label4.Visible = ((bool)(resources.GetObject("label4.Visible")));
        // 
        // horizSplitter
        // 
        this.horizSplitter.AccessibleDescription = resources.GetString("horizSplitter.AccessibleDescription");
        this.horizSplitter.AccessibleName = resources.GetString("horizSplitter.AccessibleName");
        this.horizSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("horizSplitter.Anchor")));
        this.horizSplitter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("horizSplitter.BackgroundImage")));
        this.horizSplitter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("horizSplitter.Dock")));
        this.horizSplitter.Enabled = ((bool)(resources.GetObject("horizSplitter.Enabled")));
        this.horizSplitter.Font = ((System.Drawing.Font)(resources.GetObject("horizSplitter.Font")));
        this.horizSplitter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("horizSplitter.ImeMode")));
        this.horizSplitter.Location = ((System.Drawing.Point)(resources.GetObject("horizSplitter.Location")));
        this.horizSplitter.MinExtra = ((int)(resources.GetObject("horizSplitter.MinExtra")));
        this.horizSplitter.MinSize = ((int)(resources.GetObject("horizSplitter.MinSize")));
        this.horizSplitter.Name = "horizSplitter";
        this.horizSplitter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("horizSplitter.RightToLeft")));
        this.horizSplitter.Size = ((System.Drawing.Size)(resources.GetObject("horizSplitter.Size")));
        this.horizSplitter.TabIndex = ((int)(resources.GetObject("horizSplitter.TabIndex")));
        this.horizSplitter.TabStop = false;
        this.horizSplitter.Visible = ((bool)(resources.GetObject("horizSplitter.Visible")));
        // 
        // DescrPanel
        // 
        this.DescrPanel.AccessibleDescription = resources.GetString("DescrPanel.AccessibleDescription");
        this.DescrPanel.AccessibleName = resources.GetString("DescrPanel.AccessibleName");
        this.DescrPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DescrPanel.Anchor")));
        this.DescrPanel.AutoScroll = ((bool)(resources.GetObject("DescrPanel.AutoScroll")));
        this.DescrPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("DescrPanel.AutoScrollMargin")));
        this.DescrPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("DescrPanel.AutoScrollMinSize")));
        this.DescrPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DescrPanel.BackgroundImage")));
        this.DescrPanel.Controls.Add(this.tabctrlInfo);
        this.DescrPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DescrPanel.Dock")));
        this.DescrPanel.Enabled = ((bool)(resources.GetObject("DescrPanel.Enabled")));
        this.DescrPanel.Font = ((System.Drawing.Font)(resources.GetObject("DescrPanel.Font")));
        this.DescrPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DescrPanel.ImeMode")));
        this.DescrPanel.Location = ((System.Drawing.Point)(resources.GetObject("DescrPanel.Location")));
        this.DescrPanel.Name = "DescrPanel";
        this.DescrPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DescrPanel.RightToLeft")));
        this.DescrPanel.Size = ((System.Drawing.Size)(resources.GetObject("DescrPanel.Size")));
        this.DescrPanel.TabIndex = ((int)(resources.GetObject("DescrPanel.TabIndex")));
        this.DescrPanel.Text = resources.GetString("DescrPanel.Text");
        this.DescrPanel.Visible = ((bool)(resources.GetObject("DescrPanel.Visible")));
        // 
        // tabctrlInfo
        // 
        this.tabctrlInfo.AccessibleDescription = resources.GetString("tabctrlInfo.AccessibleDescription");
        this.tabctrlInfo.AccessibleName = resources.GetString("tabctrlInfo.AccessibleName");
        this.tabctrlInfo.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("tabctrlInfo.Alignment")));
        this.tabctrlInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabctrlInfo.Anchor")));
        this.tabctrlInfo.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("tabctrlInfo.Appearance")));
        this.tabctrlInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabctrlInfo.BackgroundImage")));
        this.tabctrlInfo.Controls.Add(this.tabpageDescription);
        this.tabctrlInfo.Controls.Add(this.tabpageErrors);
        this.tabctrlInfo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabctrlInfo.Dock")));
        this.tabctrlInfo.Enabled = ((bool)(resources.GetObject("tabctrlInfo.Enabled")));
        this.tabctrlInfo.Font = ((System.Drawing.Font)(resources.GetObject("tabctrlInfo.Font")));
        this.tabctrlInfo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabctrlInfo.ImeMode")));
        this.tabctrlInfo.ItemSize = ((System.Drawing.Size)(resources.GetObject("tabctrlInfo.ItemSize")));
        this.tabctrlInfo.Location = ((System.Drawing.Point)(resources.GetObject("tabctrlInfo.Location")));
        this.tabctrlInfo.Name = "tabctrlInfo";
        this.tabctrlInfo.Padding = ((System.Drawing.Point)(resources.GetObject("tabctrlInfo.Padding")));
        this.tabctrlInfo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabctrlInfo.RightToLeft")));
        this.tabctrlInfo.SelectedIndex = 0;
        this.tabctrlInfo.ShowToolTips = ((bool)(resources.GetObject("tabctrlInfo.ShowToolTips")));
        this.tabctrlInfo.Size = ((System.Drawing.Size)(resources.GetObject("tabctrlInfo.Size")));
        this.tabctrlInfo.TabIndex = ((int)(resources.GetObject("tabctrlInfo.TabIndex")));
        this.tabctrlInfo.Text = resources.GetString("tabctrlInfo.Text");
        this.tabctrlInfo.Visible = ((bool)(resources.GetObject("tabctrlInfo.Visible")));
        // 
        // tabpageDescription
        // 
        this.tabpageDescription.AccessibleDescription = resources.GetString("tabpageDescription.AccessibleDescription");
        this.tabpageDescription.AccessibleName = resources.GetString("tabpageDescription.AccessibleName");
        this.tabpageDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabpageDescription.Anchor")));
        this.tabpageDescription.AutoScroll = ((bool)(resources.GetObject("tabpageDescription.AutoScroll")));
        this.tabpageDescription.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabpageDescription.AutoScrollMargin")));
        this.tabpageDescription.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabpageDescription.AutoScrollMinSize")));
        this.tabpageDescription.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabpageDescription.BackgroundImage")));
        this.tabpageDescription.Controls.Add(this.rtbxDescription);
        this.tabpageDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabpageDescription.Dock")));
        this.tabpageDescription.Enabled = ((bool)(resources.GetObject("tabpageDescription.Enabled")));
        this.tabpageDescription.Font = ((System.Drawing.Font)(resources.GetObject("tabpageDescription.Font")));
        this.tabpageDescription.ImageIndex = ((int)(resources.GetObject("tabpageDescription.ImageIndex")));
        this.tabpageDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabpageDescription.ImeMode")));
        this.tabpageDescription.Location = ((System.Drawing.Point)(resources.GetObject("tabpageDescription.Location")));
        this.tabpageDescription.Name = "tabpageDescription";
        this.tabpageDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabpageDescription.RightToLeft")));
        this.tabpageDescription.Size = ((System.Drawing.Size)(resources.GetObject("tabpageDescription.Size")));
        this.tabpageDescription.TabIndex = ((int)(resources.GetObject("tabpageDescription.TabIndex")));
        this.tabpageDescription.Text = resources.GetString("tabpageDescription.Text");
        this.tabpageDescription.ToolTipText = resources.GetString("tabpageDescription.ToolTipText");
        this.tabpageDescription.Visible = ((bool)(resources.GetObject("tabpageDescription.Visible")));
        // 
        // rtbxDescription
        // 
        this.rtbxDescription.AccessibleDescription = resources.GetString("rtbxDescription.AccessibleDescription");
        this.rtbxDescription.AccessibleName = resources.GetString("rtbxDescription.AccessibleName");
        this.rtbxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rtbxDescription.Anchor")));
        this.rtbxDescription.AutoSize = ((bool)(resources.GetObject("rtbxDescription.AutoSize")));
        this.rtbxDescription.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rtbxDescription.BackgroundImage")));
        this.rtbxDescription.BulletIndent = ((int)(resources.GetObject("rtbxDescription.BulletIndent")));
        this.rtbxDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rtbxDescription.Dock")));
        this.rtbxDescription.Enabled = ((bool)(resources.GetObject("rtbxDescription.Enabled")));
        this.rtbxDescription.Font = ((System.Drawing.Font)(resources.GetObject("rtbxDescription.Font")));
        this.rtbxDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rtbxDescription.ImeMode")));
        this.rtbxDescription.Location = ((System.Drawing.Point)(resources.GetObject("rtbxDescription.Location")));
        this.rtbxDescription.MaxLength = ((int)(resources.GetObject("rtbxDescription.MaxLength")));
        this.rtbxDescription.Multiline = ((bool)(resources.GetObject("rtbxDescription.Multiline")));
        this.rtbxDescription.Name = "rtbxDescription";
        this.rtbxDescription.ReadOnly = true;
        this.rtbxDescription.RightMargin = ((int)(resources.GetObject("rtbxDescription.RightMargin")));
        this.rtbxDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rtbxDescription.RightToLeft")));
        this.rtbxDescription.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("rtbxDescription.ScrollBars")));
        this.rtbxDescription.Size = ((System.Drawing.Size)(resources.GetObject("rtbxDescription.Size")));
        this.rtbxDescription.TabIndex = ((int)(resources.GetObject("rtbxDescription.TabIndex")));
        this.rtbxDescription.Text = resources.GetString("rtbxDescription.Text");
        this.rtbxDescription.Visible = ((bool)(resources.GetObject("rtbxDescription.Visible")));
        this.rtbxDescription.WordWrap = ((bool)(resources.GetObject("rtbxDescription.WordWrap")));
        this.rtbxDescription.ZoomFactor = ((float)(resources.GetObject("rtbxDescription.ZoomFactor")));
        // 
        // tabpageErrors
        // 
        this.tabpageErrors.AccessibleDescription = resources.GetString("tabpageErrors.AccessibleDescription");
        this.tabpageErrors.AccessibleName = resources.GetString("tabpageErrors.AccessibleName");
        this.tabpageErrors.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabpageErrors.Anchor")));
        this.tabpageErrors.AutoScroll = ((bool)(resources.GetObject("tabpageErrors.AutoScroll")));
        this.tabpageErrors.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabpageErrors.AutoScrollMargin")));
        this.tabpageErrors.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabpageErrors.AutoScrollMinSize")));
        this.tabpageErrors.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabpageErrors.BackgroundImage")));
        this.tabpageErrors.Controls.Add(this.rtbxErrors);
        this.tabpageErrors.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabpageErrors.Dock")));
        this.tabpageErrors.Enabled = ((bool)(resources.GetObject("tabpageErrors.Enabled")));
        this.tabpageErrors.Font = ((System.Drawing.Font)(resources.GetObject("tabpageErrors.Font")));
        this.tabpageErrors.ImageIndex = ((int)(resources.GetObject("tabpageErrors.ImageIndex")));
        this.tabpageErrors.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabpageErrors.ImeMode")));
        this.tabpageErrors.Location = ((System.Drawing.Point)(resources.GetObject("tabpageErrors.Location")));
        this.tabpageErrors.Name = "tabpageErrors";
        this.tabpageErrors.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabpageErrors.RightToLeft")));
        this.tabpageErrors.Size = ((System.Drawing.Size)(resources.GetObject("tabpageErrors.Size")));
        this.tabpageErrors.TabIndex = ((int)(resources.GetObject("tabpageErrors.TabIndex")));
        this.tabpageErrors.Text = resources.GetString("tabpageErrors.Text");
        this.tabpageErrors.ToolTipText = resources.GetString("tabpageErrors.ToolTipText");
        this.tabpageErrors.Visible = ((bool)(resources.GetObject("tabpageErrors.Visible")));
        // 
        // rtbxErrors
        // 
        this.rtbxErrors.AccessibleDescription = resources.GetString("rtbxErrors.AccessibleDescription");
        this.rtbxErrors.AccessibleName = resources.GetString("rtbxErrors.AccessibleName");
        this.rtbxErrors.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rtbxErrors.Anchor")));
        this.rtbxErrors.AutoSize = ((bool)(resources.GetObject("rtbxErrors.AutoSize")));
        this.rtbxErrors.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rtbxErrors.BackgroundImage")));
        this.rtbxErrors.BulletIndent = ((int)(resources.GetObject("rtbxErrors.BulletIndent")));
        this.rtbxErrors.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rtbxErrors.Dock")));
        this.rtbxErrors.Enabled = ((bool)(resources.GetObject("rtbxErrors.Enabled")));
        this.rtbxErrors.Font = ((System.Drawing.Font)(resources.GetObject("rtbxErrors.Font")));
        this.rtbxErrors.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rtbxErrors.ImeMode")));
        this.rtbxErrors.Location = ((System.Drawing.Point)(resources.GetObject("rtbxErrors.Location")));
        this.rtbxErrors.MaxLength = ((int)(resources.GetObject("rtbxErrors.MaxLength")));
        this.rtbxErrors.Multiline = ((bool)(resources.GetObject("rtbxErrors.Multiline")));
        this.rtbxErrors.Name = "rtbxErrors";
        this.rtbxErrors.ReadOnly = true;
        this.rtbxErrors.RightMargin = ((int)(resources.GetObject("rtbxErrors.RightMargin")));
        this.rtbxErrors.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rtbxErrors.RightToLeft")));
        this.rtbxErrors.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("rtbxErrors.ScrollBars")));
        this.rtbxErrors.Size = ((System.Drawing.Size)(resources.GetObject("rtbxErrors.Size")));
        this.rtbxErrors.TabIndex = ((int)(resources.GetObject("rtbxErrors.TabIndex")));
        this.rtbxErrors.Text = resources.GetString("rtbxErrors.Text");
        this.rtbxErrors.Visible = ((bool)(resources.GetObject("rtbxErrors.Visible")));
        this.rtbxErrors.WordWrap = ((bool)(resources.GetObject("rtbxErrors.WordWrap")));
        this.rtbxErrors.ZoomFactor = ((float)(resources.GetObject("rtbxErrors.ZoomFactor")));
        // 
        // PatternWizard
        // 
        this.AcceptButton = this.BtnOk;
        this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
        this.AccessibleName = resources.GetString("$this.AccessibleName");
        this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
        this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
        this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
        this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
        this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
        this.CancelButton = this.BtnCancel;
        this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
        this.Controls.Add(this.BkgrPanel);
        this.Controls.Add(this.pnlBottom);
        this.DockPadding.All = 10;
        this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
        this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
        this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
        this.MaximizeBox = false;
        this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
        this.MinimizeBox = false;
        this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
        this.Name = "PatternWizard";
        this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
        this.ShowInTaskbar = false;
        this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
        this.Text = resources.GetString("$this.Text");
        this.Closing += new System.ComponentModel.CancelEventHandler(this.PatternWizardDlg_Closing);
        this.pnlBottom.ResumeLayout(false);
        this.BkgrPanel.ResumeLayout(false);
        this.panel2.ResumeLayout(false);
        this.TreeViewPanel.ResumeLayout(false);
        this.PropPanel.ResumeLayout(false);
        this.DescrPanel.ResumeLayout(false);
        this.tabctrlInfo.ResumeLayout(false);
        this.tabpageDescription.ResumeLayout(false);
        this.tabpageErrors.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion

    public PatternCategory PatternCategory {
      get {
        return patternCategory;
      }
      set {
        // Changing the category rebuilds the tree immediately, so the new filter takes effect at
        // once.
        patternCategory = value;
        refreshPatternsTree();
      }
    } // PatternCategory


    /// <summary>
    /// After Nodes.Clear no node is selected, so the three calls at the end clear the description
    /// and property panel and disable OK until the user picks a node.
    /// </summary>
    private void refreshPatternsTree() {
      prepareRegistryView();
      trvPatterns.BeginUpdate();
      trvPatterns.Nodes.Clear();
      if(shortcutView != null) {
        ISRegistryViewNode node = shortcutView.Root;
        addSubnodes(null, node);
      }
      expandPatternsTree();
      trvPatterns.EndUpdate();
      showPatternError();
      showPatternInformation();
      setButtons();
    } // refreshPatternsTree()


    private void addSubnodes(TreeNode parent, ISRegistryViewNode node) {
      // Walks the view depth-first; the view root itself gets no tree node, and its children
      // become top-level nodes.
      for(int i = node.Count, j = 0; j < i; j++) {
        ISRegistryViewNode subnode = node[j];
        TreeNode child = new PatternTreeNode(subnode.Shortcut);
        if(parent!=null) {
          parent.Nodes.Add(child);
        } else {
          trvPatterns.Nodes.Add(child);
        }// else
        addSubnodes(child, subnode);
      }
    } // addSubnodes()


    private void setModelingContext(IActionContext objContext) {
      contextElement = null;
      if(objContext!=null) {
        // From a context menu or the diagram area, the subject (or the diagram when there is no
        // subject) is the context, and "$bounds" supplies the invocation rectangle; the early
        // return skips the selection path, so no link contexts are set.
        if(ActionUseArea.CONTEXT_MENU.Equals(objContext.UseArea) ||
          ActionUseArea.DIAGRAM_AREA.Equals(objContext.UseArea)) {
          if(objContext.Subject != null) {
            contextElement = objContext.Subject;
          } else {
            contextElement = objContext.Diagram;
          }
          Object obrectangle = objContext.GetParameter("$bounds");
          if(obrectangle is Rectangle) {
            bounds = (Rectangle)obrectangle;
          }
          return;
        }
      }
      Elrevia.Together.Core.Selection.ISelectionContext ctxSel = 
        Elrevia.Together.Core.Selection.SelectionControllerImpl.getInstance().getCurrentContext();
      if(ctxSel!=null && ctxSel.SelectedCount>0) {
        // Only the first selected ID becomes the context; if it cannot be resolved, the method
        // returns before the link contexts are set.
        contextElement = ModelAccess.getInstance().findElement(ctxSel.getSelectedId(0));
        if(contextElement==null) {
          return;
        }
        DumpElement("Selection original:", contextElement);
        Elrevia.Together.OpenAPI3.Model.Elements.Entity entity = GetEntity(contextElement);

        if(entity!=null) {
          DumpElement("Selection entity:", entity);
          if(entity is Together.OpenAPI3.Model.Elements.Reference) {
            DumpElement("Reference entity:", ((Together.OpenAPI3.Model.Elements.Reference)entity).getEntity());
          }
          DumpElement("Parent:", entity.getParent());
          Entity ownerDiagram = 
            PatternHelper.FindDiagramForElement(contextElement, true);
          if(ownerDiagram!=null) {
            DumpElement("Selected diagram:", ownerDiagram);
            if(entity.getUniqueName().getID()!=ownerDiagram.getUniqueName().getID()) {
              DumpElement("Selected container:", entity);
            } else {
              DumpElement("Selected container:", entity.getParent());
            }
          }
        }
        // With exactly two selected, the first is the link client and the second the supplier;
        // with one, or three or more, both stay null.
        if(ctxSel.SelectedCount==2) {
          linkClientContext = ModelAccess.getInstance().findElement(ctxSel.getSelectedId(0));
          linkSupplierContext = ModelAccess.getInstance().findElement(ctxSel.getSelectedId(1));
        }
      }
    } // setModelingContext()

    private void DumpElement(string desc, Element el) {
      if(el!=null) {
        string info = "";
        if(el is ReferenceCollection) {
          info = "RC ";
        } else if(el is Entity) {
          info = "E ";
        } else if(el is Reference) {
          info = "R ";
        }
      }
    } // DumpElement()

    /// <summary>
    /// Returns an Entity as it is and resolves a Reference to its target entity; any other element,
    /// or null, gives null.
    /// </summary>
    private Elrevia.Together.OpenAPI3.Model.Elements.Entity GetEntity(Element theElement) {
      if(theElement is Elrevia.Together.OpenAPI3.Model.Elements.Entity) {
        return (Elrevia.Together.OpenAPI3.Model.Elements.Entity)theElement;
      }
      if(theElement is Together.OpenAPI3.Model.Elements.Reference) {
        return ((Together.OpenAPI3.Model.Elements.Reference)theElement).getEntity();
      }
      return null;
    } // GetEntity()

    private void refreshRootComboBox() {
      // Uses a temporary view only to read top-level shortcut names; the view is removed at the
      // end because the names are copied into the combo as strings.
      IPatternShortcutRegistryFilter filter = new ShortcutRegistryFilter();
      ISRegistryView rootView = PatternRegistryAccess.ShortcutRegistry.CreateView(filter);
      cbxPatternsRoots.BeginUpdate();
      cbxPatternsRoots.Items.Clear();
      if (rootView != null) {
        ISRegistryViewNode node = rootView.Root;
        for(int i = 0; i < node.Count; i++) {
          cbxPatternsRoots.Items.Add(node[i].Shortcut.Name);
        }
      }
      cbxPatternsRoots.Items.Add(ALL_TREES_STRING);
      // Index 0 is the first root name, or the all-trees entry when the registry has no roots.
      cbxPatternsRoots.SelectedIndex = 0;
      cbxPatternsRoots.EndUpdate();
      PatternRegistryAccess.ShortcutRegistry.RemoveView(rootView);
    } // refreshRootComboBox()


    private void prepareRegistryView() {
      if(shortcutView != null) {
        PatternRegistryAccess.ShortcutRegistry.RemoveView(shortcutView);
      }
      shortcutView = null;
      if(contextElement == null) {
        return;
      }

      Elrevia.Together.OpenAPI3.Model.Elements.Entity entity = GetEntity(contextElement);
      if(entity==null) {
        return;
      }
      this.containerElement = entity;
      // The parent is used only when the selected entity is itself a class or package diagram.
      Entity parent = entity.getParent();
      diagram = PatternHelper.FindDiagramForElement(contextElement, true);
      String diagramMetaclass = null;
      String shapeMetaclass = null;
      if(diagram != null) {
        diagramMetaclass = diagram.getUniqueName().getMetaclass();
        // Example: a class shape selected on a class diagram filters by the shape's metaclass and
        // the diagram's metaclass. Selecting the class diagram's background instead filters by the
        // parent's metaclass, and the parent becomes the container. Other diagram types selected
        // as themselves get no shape filter.
        if(entity.getUniqueName().getID() != diagram.getUniqueName().getID()) {
          shapeMetaclass = entity.getUniqueName().getMetaclass();
        } else if("Class Diagram".Equals(diagramMetaclass) ||
                  "Package Diagram".Equals(diagramMetaclass)) {
          shapeMetaclass = parent.getUniqueName().getMetaclass();
          this.containerElement = parent;
        }
      }

      CompositeShortcutRegistryFilter filter = new CompositeShortcutRegistryFilter();
      // Valid and visible conditions are always set; subroot, shapetype, diagram and category are
      // added only when known or narrowed.
      filter.ShortcutFilter.SetCondition("valid", true);
      filter.ShortcutFilter.SetCondition("visible", true);
      string selroot = cbxPatternsRoots.SelectedItem as string;
      if(selroot!=null && !selroot.Equals(ALL_TREES_STRING)) {
        filter.ShortcutFilter.SetCondition("subroot", selroot);
      }
      if(shapeMetaclass != null) {
        filter.RegistryFilter.SetCondition("shapetype", shapeMetaclass);
      }
      if(diagramMetaclass != null) {
        filter.RegistryFilter.SetCondition("diagram", diagramMetaclass);
      }
      if(patternCategory!=PatternCategory.ALL) {
        filter.ShortcutFilter.SetCondition("category", patternCategory);
      }

      shortcutView = PatternRegistryAccess.ShortcutRegistry.CreateView(filter);
    } // prepareRegistryView


    private void showPatternInformation() {
      // The property panel is rebuilt on every selection, and Prepare runs each time, even on a
      // cached pattern instance.
      pnlPatternProperties.Controls.Clear();
      IPattern pattern = getPattern();
      _changed = false;
      if(pattern != null) {
        pattern.Prepare();
        // A pattern exposes its editor as a Control under the "$ui" property; without one, the
        // panel stays empty.
        Control propUI = pattern.GetProperties()["$ui"] as Control;
        if(propUI != null) {
          propUI.Dock = DockStyle.Fill;
          pnlPatternProperties.Controls.Add(propUI);
        }
        
        // Called after the description method, so a pattern with errors switches the tabs to the
        // error page.
        showPatternError(pattern);
      }
    } // showPatternInformation


    /// <summary>
    /// Despite its name, this overload fills the description box: RTF is detected by its header
    /// prefix, and other text is treated as HTML and converted. It always selects the description
    /// tab.
    /// </summary>
    private void showPatternError() {
      rtbxDescription.Text = "";
      IPatternRegistryItem pattern = getPatternFromNode();
      if(pattern!=null) {
        rtbxDescription.Clear();
        if(pattern.Description.StartsWith(@"{\rtf1\")) { // is Rich Text Format
          rtbxDescription.Rtf = pattern.Description;
        } else {
          rtbxDescription.Text = HtmlUtil.convertHtmlText(pattern.Description);
        }
      }
      tabctrlInfo.SelectedTab = tabpageDescription;
    } // showPatternError()


    private IPatternRegistryItem getPatternFromNode() {
      IPatternRegistryItem pattern = null;
      TreeNode node = trvPatterns.SelectedNode;
      if(node != null) {
        IPatternShortcutItem item = node.Tag as IPatternShortcutItem;
        // Folder nodes and nodes whose Tag is not a shortcut item yield null, which keeps OK
        // disabled.
        if((item != null) && (item.Type == PatternShortcutType.PATTERN)) {
          if(item.RegistryItem != null) {
            pattern = item.RegistryItem;
          }
        }
      }
      return pattern;
    } // getPatternFromNode()


    private IPattern getPattern() {
      IPattern pattern = null;
      IPatternRegistryItem registryitem = getPatternFromNode();
      if(registryitem!=null) {
        // Only a new UPID asks the manager for a pattern; the same UPID returns the cached
        // instance.
        if(registryitem.UPID.Equals(lastupid)) {
          pattern = lastpattern;
        } else {
          pattern = PatternManagerAccess.Manager.GetPattern(registryitem.UPID);
          lastupid = registryitem.UPID;
          lastpattern = pattern;
        }
      }
      return pattern;
    } // getPattern()


    private void showPatternError(IPattern pattern) {
      _errors = false;
      rtbxErrors.Clear();
      // Entries that are IPatternError are used directly, TempletError entries are wrapped, and
      // anything else is skipped.
      ArrayList errors = pattern.GetProperties()["$out_errors"] as ArrayList;
      if(errors != null) {
        for(int i = 0; i < errors.Count; i++) {
          IPatternError error = null;
          if(errors[i] is IPatternError) {
            error = (IPatternError)errors[i];
          } else if(errors[i] is TempletError) {
            error = new PatternError((TempletError)errors[i]);
          } else {
            continue;
          }

          Font boldFont = new Font(rtbxErrors.Font.FontFamily, rtbxErrors.Font.Size, FontStyle.Bold | FontStyle.Underline);
          Font normalFont = new Font(rtbxErrors.Font.FontFamily, rtbxErrors.Font.Size, FontStyle.Regular); //No style for font
          Font nameFont = new Font(rtbxErrors.Font.FontFamily, rtbxErrors.Font.Size, FontStyle.Regular); 
          
          rtbxErrors.SelectionFont = boldFont;
          if (error.Stage.Equals(Elrevia.Together.OpenAPI3.DesignPatterns.PatternErrorStage.STAGE_LOAD)) {
            rtbxErrors.SelectedText = DPResources.FormatString("$error_pattern_stage_load") + " \n";
          }
          else if (error.Stage.Equals(Elrevia.Together.OpenAPI3.DesignPatterns.PatternErrorStage.STAGE_PREPARE)) {
            rtbxErrors.SelectedText = DPResources.FormatString("$error_pattern_stage_prepare") + " \n";            
          }
          if (error.Stage.Equals(Elrevia.Together.OpenAPI3.DesignPatterns.PatternErrorStage.STAGE_EXECUTE)) {
            rtbxErrors.SelectedText = DPResources.FormatString("$error_pattern_stage_execute") + " \n";            
          }
          rtbxErrors.SelectedText = "\n";
          rtbxErrors.SelectionFont = normalFont;

          rtbxErrors.SelectedText = DPResources.FormatString("$error_pattern_message");
          rtbxErrors.SelectionFont = nameFont;
          rtbxErrors.SelectedText = "\t" + error.Message + "\n";
          rtbxErrors.SelectionFont = normalFont;

          rtbxErrors.SelectedText = DPResources.FormatString("$error_pattern_source");
          rtbxErrors.SelectionFont = nameFont;
          rtbxErrors.SelectedText = "\t" + error.Source + "\n";
          rtbxErrors.SelectionFont = normalFont;

          rtbxErrors.SelectedText = DPResources.FormatString("$error_pattern_details");
          rtbxErrors.SelectionFont = nameFont;
          rtbxErrors.SelectedText = "\t" + error.Detail + "\n";
        }
        // The list is cleared after display, so the same errors are not listed again on the next
        // call.
        errors.Clear();
      }
      // Whether errors exist is decided by the box's text, not by the list count, so skipped
      // entries never set the flag.
      if (rtbxErrors.Text.Length > 0) {
        tabctrlInfo.SelectedTab = tabpageErrors;
        _errors = true;
      }
    } // showPatternError()


    private void expandPatternsTree() {
      // Only top-level nodes are expanded; deeper levels stay collapsed.
      for(int i = trvPatterns.Nodes.Count, j = 0; j < i; j++) {
        trvPatterns.Nodes[j].Expand();
      }
    } // expandPatternsTree()


    private void setButtons() {
      IPattern pattern = getPattern();
      BtnOk.Enabled = ((pattern != null) && !_errors);
    } // setButtons()


    private void trvPatterns_AfterSelect(object sender, TreeViewEventArgs e) {
      showPatternError();
      showPatternInformation();
      setButtons();
    } // trvPatterns_AfterSelect


    private void cbxPatternsRoots_SelectedIndexChanged(object sender, EventArgs e) {
      refreshPatternsTree();
    } // cbxPatternsRoots_SelectedIndexChanged


    #region Initialization
    /// <summary>
    /// Initializes all strings on the dialog.
    /// </summary>
    private void InitLocale() {
      BtnCancel.Text = DPResources.FormatString("$dlg_pattern_wizard_cancel");
      BtnOk.Text     = DPResources.FormatString("$dlg_pattern_wizard_ok");
      label1.Text    = DPResources.FormatString("$dlg_pattern_wizard_patterns");
      label5.Text    = DPResources.FormatString("$dlg_pattern_wizard_trees");
      label4.Text    = DPResources.FormatString("$dlg_pattern_wizard_property");
      tabpageDescription.Text = DPResources.FormatString("$dlg_pattern_wizard_description");
      tabpageErrors.Text = DPResources.FormatString("$dlg_pattern_wizard_errors");
      this.Text = DPResources.FormatString("$dlg_pattern_wizard_title");
    }

    #endregion

    
    private void PatternWizardDlg_Closing(object sender, CancelEventArgs e) {
      // Cancel or closing the window does nothing further; only OK tries to apply.
      if(DialogResult!=DialogResult.OK) {
        return;
      }
      IPattern pattern = getPattern();
      bool applied = false;
      if(pattern != null && contextElement!=null) {
        // containerElement is the container that prepareRegistryView picked: the selected entity,
        // or for a class or package diagram background, the diagram's parent.
        pattern.GetProperties()["$container"] = containerElement.getUniqueName().getID();
        
        // Only class diagrams add "$class_diagram"; package and other diagrams do not.
        if(diagram != null && "Class Diagram".Equals(diagram.getUniqueName().getMetaclass())) {
            pattern.GetProperties()["$class_diagram"] = diagram.getUniqueName().getID();
        }

        if(linkClientContext!=null && GetEntity(linkClientContext)!=null) {
          pattern.GetProperties()["$in_linkclient"] = GetEntity(linkClientContext).getUniqueName().getID();
        }
        if(linkSupplierContext!=null && GetEntity(linkSupplierContext)!=null) {
          pattern.GetProperties()["$in_linksupplier"] = GetEntity(linkSupplierContext).getUniqueName().getID();
        }
        // The rectangle is present only when the dialog was opened from a context menu or the
        // diagram area and supplied "$bounds".
        if(!bounds.Equals(Rectangle.Empty)) {
          pattern.GetProperties()["$invocation_rectangle"] = bounds;
        }
        if(pattern.CanApply()) {
          // _changed is set before Apply, so OK is disabled after any apply attempt, even a failed
          // one.
          _changed = true;
          applied = pattern.Apply();
        }
      }
      if(!applied && pattern!=null) {
        showPatternError(pattern);    
      }

      //after pattern execute
      if(_changed) {
        BtnOk.Enabled = false;
      }
      // A failed apply, or a missing pattern or context, keeps the dialog open so the user can see
      // the errors and try again.
      e.Cancel = !applied;
    } // PatternWizardDlg_Closing()


    /// <summary>
    /// Expanding or collapsing a node asks that PatternTreeNode to update itself.
    /// </summary>
    private void nodeExpanded(object sender, TreeViewEventArgs e) {
      ((e.Node as PatternTreeNode)).UpdateSettings();
    } // nodeExpanded()

    
    private void nodeCollapsed(object sender, TreeViewEventArgs e) {
      ((e.Node as PatternTreeNode)).UpdateSettings();
    } // nodeCollapsed()
  } // class PatternWizard definition
} // namespace

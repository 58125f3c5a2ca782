/*
 * Shows a modal dialog that lets the user set up and apply one design pattern, taken from a
 * registry item, to the model element an action was invoked on. The constructor builds the
 * controls from localized resources and replaces the main captions. It records the target entity
 * and an optional class diagram from the action context, shows the item's description, then
 * prepares the pattern and embeds the property control the pattern supplies. The pattern instance
 * is fetched once through the pattern manager and cached, and the dialog exchanges data with it
 * only through its property dictionary, using the keys "$ui", "$container", "$class_diagram" and
 * "$out_errors". When the user closes with OK, the closing handler passes the target IDs and
 * applies the pattern, and keeps the dialog open with the Errors tab shown unless Apply returns
 * true. Two flags, one for an Apply attempt and one for errors on display, decide whether the OK
 * button is enabled.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

namespace Elrevia.Together.DesignPatterns.UI
{
    /// <summary>
    /// Wizard form that applies a design pattern to the selected element.
    /// </summary>
    public class PatternActionWizard : Form
    {
        #region Ctor & Dispose().

        /// <summary>
        /// Builds the dialog for one registry item and the context the action came from. The steps
        /// run in a fixed order because each relies on state set by the ones before it.
        /// </summary>
        internal PatternActionWizard(IPatternRegistryItem item, IActionContext objContext)
        {
            // Stored first because initPatternStore reads its description and getPatternObject
            // uses its UPID to fetch the pattern.
            this.cert_outRegItem = item;

            // Called before any control or string is loaded from resources.
            Elrevia.Globalization.ResourceStringManager.InitLocale();
            // Every control field must exist before translateStrings sets captions and before
            // later steps write to the panels and text boxes. Running a later step first would
            // dereference null fields.
            this.initComponents();
            // Overwrites the tab, button and window captions that initComponents just loaded from
            // the form resources with strings from DPResources.
            this.translateStrings();

            // Fills cert_inEntity and cert_inClassDiagram, which the closing handler later passes
            // to the pattern. Nothing else in the constructor reads them.
            this.initEnvironment(objContext);
            // Selects the Description tab. This must come before initSecondPage, whose error
            // display may switch to the Errors tab; in the other order that switch would be
            // undone.
            this.initPatternStore();
            // Fetches and prepares the pattern, embeds its property control, shows any early
            // errors and decides whether OK starts enabled.
            this.initSecondPage();
        }

        /// <summary>
        /// Handles the form's Closing event. Only a close with DialogResult.OK, which BtnOk sets,
        /// reaches the apply logic; any other result, such as Cancel, closes the form without
        /// touching the pattern. On OK the close goes through only when Apply returns true.
        /// Otherwise the event is cancelled and the dialog stays open with whatever errors the
        /// pattern reported.
        /// </summary>
        void PatternActionWizardFormClosing(object sender,CancelEventArgs ce)
        {
            // DialogResult is already set by the clicked button when Closing fires, so it tells
            // which button started the close.
            if (this.DialogResult == DialogResult.OK)
            {
                // Returns the instance cached by initSecondPage, or repeats the manager lookup if
                // that earlier lookup gave null.
                IPattern pattern = this.getPatternObject();
                // Starts false, so every path that skips Apply (no pattern, no target entity,
                // CanApply false) ends with the close cancelled.
                bool     applied = false;
                // With no target entity, for example when the action subject was neither an Entity
                // nor a Reference, nothing is passed to the pattern and the dialog cannot close
                // with OK.
                if (pattern != null && this.cert_inEntity != null)
                {
                    // The target is handed over by ID. The unique-name ID of the entity goes into
                    // "$container" before CanApply and Apply run, so both see it.
                    pattern.GetProperties()["$container"] = this.cert_inEntity.getUniqueName().getID();
                    // This metaclass test repeats the one in initEnvironment, which only stores a
                    // diagram that passed it. "$class_diagram" is left unset when no class diagram
                    // was in the context.
                    if(this.cert_inClassDiagram!=null)
                        if("Class Diagram".Equals(this.cert_inClassDiagram.getUniqueName().getMetaclass()))
                            pattern.GetProperties()["$class_diagram"] = this.cert_inClassDiagram.getUniqueName().getID();
                    // When CanApply is false, Apply is not attempted and mb_ApplyCalled keeps its
                    // value. The handler then falls through to show errors and cancel the close.
                    if (pattern.CanApply())
                    {
                        // Set before Apply so that an Apply call returning false still counts as
                        // an attempt when the OK button is handled below.
                        this.mb_ApplyCalled = true;
                        // Only a true result from Apply lets the dialog close.
                        applied = pattern.Apply();
                    }
                }
                // Lists any errors the pattern put into "$out_errors" and brings the Errors tab
                // forward if there are any. This is skipped on success because the form is about
                // to close.
                if (!applied && pattern != null)
                    this.refreshExecArea(pattern);
                // mb_ApplyCalled is reset only in initSecondPage, which runs once from the
                // constructor. After the first Apply attempt, OK therefore stays disabled for the
                // rest of this dialog's life. Example: CanApply true and Apply returns false lead
                // to errors shown, OK disabled and the close cancelled, so the user can only
                // cancel.
                if (this.mb_ApplyCalled)
                {
                    // When Apply succeeded this has no visible effect, because the close is not
                    // cancelled.
                    BtnOk.Enabled = false;
                }
                // Cancelling the event keeps the modal dialog open. It closes through OK only when
                // applied is true.
                ce.Cancel = !applied;
            }
        }

        #endregion

        /// <summary>
        /// True once Apply has been called on the pattern from this dialog. The closing handler
        /// uses it to disable OK, and initSecondPage clears it.
        /// </summary>
        private bool mb_ApplyCalled = false;

        #region Components's management.

        /// <summary>
        /// Creates every control and reads almost all of their properties from the form's resource
        /// file, so sizes, docking, fonts and default texts come from resources rather than code.
        /// The closing handler is also wired up here.
        /// </summary>
        private void initComponents()
        {
            // Resources are looked up by this type's name. ResourceManager picks the variant for
            // the current UI culture and falls back to the neutral resources.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PatternActionWizard));
            // All controls are created before any is configured, so the Controls.Add calls below
            // can reference children that are set up later.
            this.BkgrPanel = new System.Windows.Forms.Panel();
            this.pnlPatternProperties = new System.Windows.Forms.Panel();
            this.horizSplitter = new System.Windows.Forms.Splitter();
            this.DescrPanel = new System.Windows.Forms.Panel();
            this.tabctrlInfo = new System.Windows.Forms.TabControl();
            this.tabpageDescription = new System.Windows.Forms.TabPage();
            this.rtbxDescription = new System.Windows.Forms.RichTextBox();
            this.tabpageErrors = new System.Windows.Forms.TabPage();
            this.rtbxErrors = new System.Windows.Forms.RichTextBox();
            this.PnlBottom = new System.Windows.Forms.Panel();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.BtnOk = new System.Windows.Forms.Button();
            this.divider = new System.Windows.Forms.GroupBox();
            // Layout is suspended on every container while properties are assigned, so docking and
            // sizing run at the ResumeLayout calls at the end instead of after each change.
            this.BkgrPanel.SuspendLayout();
            this.DescrPanel.SuspendLayout();
            this.tabctrlInfo.SuspendLayout();
            this.tabpageDescription.SuspendLayout();
            this.tabpageErrors.SuspendLayout();
            this.PnlBottom.SuspendLayout();
            this.SuspendLayout();
            //
            // BkgrPanel
            //
            this.BkgrPanel.AccessibleDescription = ((string)(resources.GetObject("BkgrPanel.AccessibleDescription")));
            this.BkgrPanel.AccessibleName = ((string)(resources.GetObject("BkgrPanel.AccessibleName")));
            this.BkgrPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BkgrPanel.Anchor")));
            this.BkgrPanel.AutoScroll = ((bool)(resources.GetObject("BkgrPanel.AutoScroll")));
            this.BkgrPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("BkgrPanel.AutoScrollMargin")));
            this.BkgrPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("BkgrPanel.AutoScrollMinSize")));
            this.BkgrPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BkgrPanel.BackgroundImage")));
            // The order of these Add calls sets the children's z-order, which Windows Forms uses
            // when it lays out docked controls. Together with the Dock values from resources, it
            // decides which panel takes the remaining space, so reordering them can change the
            // layout.
            this.BkgrPanel.Controls.Add(this.pnlPatternProperties);
            this.BkgrPanel.Controls.Add(this.horizSplitter);
            this.BkgrPanel.Controls.Add(this.DescrPanel);
            this.BkgrPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BkgrPanel.Dock")));
            // The bottom padding is fixed in code rather than read from resources, leaving a gap
            // under the docked children.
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
            // pnlPatternProperties
            //
            this.pnlPatternProperties.AccessibleDescription = ((string)(resources.GetObject("pnlPatternProperties.AccessibleDescription")));
            this.pnlPatternProperties.AccessibleName = ((string)(resources.GetObject("pnlPatternProperties.AccessibleName")));
            this.pnlPatternProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlPatternProperties.Anchor")));
            this.pnlPatternProperties.AutoScroll = ((bool)(resources.GetObject("pnlPatternProperties.AutoScroll")));
            this.pnlPatternProperties.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlPatternProperties.AutoScrollMargin")));
            this.pnlPatternProperties.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlPatternProperties.AutoScrollMinSize")));
            this.pnlPatternProperties.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlPatternProperties.BackgroundImage")));
            // This panel hosts the pattern's own UI control, which initSecondPage docks to fill
            // it.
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
            // horizSplitter
            //
            this.horizSplitter.AccessibleDescription = ((string)(resources.GetObject("horizSplitter.AccessibleDescription")));
            this.horizSplitter.AccessibleName = ((string)(resources.GetObject("horizSplitter.AccessibleName")));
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
            // The splitter lets the user resize the neighbouring panels with the mouse. TabStop is
            // false, so keyboard focus skips it.
            this.horizSplitter.TabStop = false;
            this.horizSplitter.Visible = ((bool)(resources.GetObject("horizSplitter.Visible")));
            //
            // DescrPanel
            //
            this.DescrPanel.AccessibleDescription = ((string)(resources.GetObject("DescrPanel.AccessibleDescription")));
            this.DescrPanel.AccessibleName = ((string)(resources.GetObject("DescrPanel.AccessibleName")));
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
            this.tabctrlInfo.AccessibleDescription = ((string)(resources.GetObject("tabctrlInfo.AccessibleDescription")));
            this.tabctrlInfo.AccessibleName = ((string)(resources.GetObject("tabctrlInfo.AccessibleName")));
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
            // Index 0 is the Description page, which was added first. initPatternStore selects it
            // again explicitly.
            this.tabctrlInfo.SelectedIndex = 0;
            this.tabctrlInfo.ShowToolTips = ((bool)(resources.GetObject("tabctrlInfo.ShowToolTips")));
            this.tabctrlInfo.Size = ((System.Drawing.Size)(resources.GetObject("tabctrlInfo.Size")));
            this.tabctrlInfo.TabIndex = ((int)(resources.GetObject("tabctrlInfo.TabIndex")));
            this.tabctrlInfo.Text = resources.GetString("tabctrlInfo.Text");
            this.tabctrlInfo.Visible = ((bool)(resources.GetObject("tabctrlInfo.Visible")));
            //
            // tabpageDescription
            //
            this.tabpageDescription.AccessibleDescription = ((string)(resources.GetObject("tabpageDescription.AccessibleDescription")));
            this.tabpageDescription.AccessibleName = ((string)(resources.GetObject("tabpageDescription.AccessibleName")));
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
            this.rtbxDescription.AccessibleDescription = ((string)(resources.GetObject("rtbxDescription.AccessibleDescription")));
            this.rtbxDescription.AccessibleName = ((string)(resources.GetObject("rtbxDescription.AccessibleName")));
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
            this.tabpageErrors.AccessibleDescription = ((string)(resources.GetObject("tabpageErrors.AccessibleDescription")));
            this.tabpageErrors.AccessibleName = ((string)(resources.GetObject("tabpageErrors.AccessibleName")));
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
            this.rtbxErrors.AccessibleDescription = ((string)(resources.GetObject("rtbxErrors.AccessibleDescription")));
            this.rtbxErrors.AccessibleName = ((string)(resources.GetObject("rtbxErrors.AccessibleName")));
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
            // PnlBottom
            //
            this.PnlBottom.AccessibleDescription = ((string)(resources.GetObject("PnlBottom.AccessibleDescription")));
            this.PnlBottom.AccessibleName = ((string)(resources.GetObject("PnlBottom.AccessibleName")));
            this.PnlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PnlBottom.Anchor")));
            this.PnlBottom.AutoScroll = ((bool)(resources.GetObject("PnlBottom.AutoScroll")));
            this.PnlBottom.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PnlBottom.AutoScrollMargin")));
            this.PnlBottom.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PnlBottom.AutoScrollMinSize")));
            this.PnlBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PnlBottom.BackgroundImage")));
            this.PnlBottom.Controls.Add(this.BtnCancel);
            this.PnlBottom.Controls.Add(this.BtnOk);
            this.PnlBottom.Controls.Add(this.divider);
            this.PnlBottom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PnlBottom.Dock")));
            this.PnlBottom.Enabled = ((bool)(resources.GetObject("PnlBottom.Enabled")));
            this.PnlBottom.Font = ((System.Drawing.Font)(resources.GetObject("PnlBottom.Font")));
            this.PnlBottom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PnlBottom.ImeMode")));
            this.PnlBottom.Location = ((System.Drawing.Point)(resources.GetObject("PnlBottom.Location")));
            this.PnlBottom.Name = "PnlBottom";
            this.PnlBottom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PnlBottom.RightToLeft")));
            this.PnlBottom.Size = ((System.Drawing.Size)(resources.GetObject("PnlBottom.Size")));
            this.PnlBottom.TabIndex = ((int)(resources.GetObject("PnlBottom.TabIndex")));
            this.PnlBottom.Text = resources.GetString("PnlBottom.Text");
            this.PnlBottom.Visible = ((bool)(resources.GetObject("PnlBottom.Visible")));
            //
            // BtnCancel
            //
            this.BtnCancel.AccessibleDescription = ((string)(resources.GetObject("BtnCancel.AccessibleDescription")));
            this.BtnCancel.AccessibleName = ((string)(resources.GetObject("BtnCancel.AccessibleName")));
            this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnCancel.Anchor")));
            this.BtnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnCancel.BackgroundImage")));
            // A button with a DialogResult closes a modal form when clicked and sets the form's
            // DialogResult. Cancel therefore bypasses the apply logic in the closing handler.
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
            this.BtnOk.AccessibleDescription = ((string)(resources.GetObject("BtnOk.AccessibleDescription")));
            this.BtnOk.AccessibleName = ((string)(resources.GetObject("BtnOk.AccessibleName")));
            this.BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnOk.Anchor")));
            this.BtnOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnOk.BackgroundImage")));
            // Clicking OK sets DialogResult.OK and starts a close, which is what triggers the
            // apply attempt in PatternActionWizardFormClosing.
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
            this.divider.AccessibleDescription = ((string)(resources.GetObject("divider.AccessibleDescription")));
            this.divider.AccessibleName = ((string)(resources.GetObject("divider.AccessibleName")));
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
            // PatternActionWizard
            //
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.PnlBottom);
            this.Controls.Add(this.BkgrPanel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            // The window has no maximize or minimize box, and its size limits come from resources
            // just below.
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "PatternActionWizard";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            // The Closing event passes a CancelEventArgs, which lets the handler keep the form
            // open by setting Cancel.
            this.Closing += new CancelEventHandler(PatternActionWizardFormClosing);
            // ResumeLayout(false) re-enables layout without forcing an immediate pass; layout then
            // happens when the form is shown.
            this.BkgrPanel.ResumeLayout(false);
            this.DescrPanel.ResumeLayout(false);
            this.tabctrlInfo.ResumeLayout(false);
            this.tabpageDescription.ResumeLayout(false);
            this.tabpageErrors.ResumeLayout(false);
            this.PnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        
        #endregion
        
        #region Elements declaration.       

        /// <summary>
        /// The controls created in initComponents. They stay null until it runs, so no other
        /// initialization method may be called before it.
        /// </summary>
        private Panel BkgrPanel;
        private Panel pnlPatternProperties;
        private Splitter horizSplitter;
        private Panel DescrPanel;
        private TabControl tabctrlInfo;
        private TabPage tabpageDescription;
        private RichTextBox rtbxDescription;
        private TabPage tabpageErrors;
        private RichTextBox rtbxErrors;
        private Panel PnlBottom;
        private Button BtnCancel;
        private Button BtnOk;
        private GroupBox divider;

        #endregion
        
        #region Second Page Operations

        /// <summary>
        /// Builds the property page: it clears the host panel, asks the pattern to prepare, docks
        /// the control the pattern returns under "$ui", lists any errors, and then enables OK only
        /// when a pattern exists and no errors are shown.
        /// </summary>
        private void initSecondPage()
        {
            // A freshly built page has no Apply attempt recorded, so the closing handler's OK
            // disabling starts from a clean state.
            this.mb_ApplyCalled = false;
            // Clearing first keeps the panel from holding more than one pattern control if the
            // page is built again.
            this.pnlPatternProperties.Controls.Clear(); // Clear the page.

            // If the manager returns no pattern, the panel stays empty and the final check leaves
            // OK disabled.
            IPattern pattern = this.getPatternObject();
            
            if (pattern != null)
            {
                // Prepare runs before "$ui" and "$out_errors" are read, so values it sets in the
                // property dictionary are seen here.
                pattern.Prepare();
                
                // The pattern supplies its own editing control through "$ui". A null value, or
                // anything that is not a Control, is ignored and the panel stays empty.
                Control objUI = pattern.GetProperties()["$ui"] as Control;

                if(objUI != null)
                {
                    // Fill docking makes the pattern's control take the whole properties panel and
                    // resize with it.
                    objUI.Dock = DockStyle.Fill;
                    this.pnlPatternProperties.Controls.Add(objUI);
                    // Requests a repaint of the panel now that it has a new child.
                    this.pnlPatternProperties.Invalidate();
                }

                // If the apply had any errors, it must be displayed, 
                // in case it will be reopened
               
                this.refreshExecArea(pattern);
            }

            // Actions if apply isn't called.
            this.BtnOk.Enabled = this.iPattern != null && !this.mb_AreErrorsShown;
        }

        /// <summary>
        /// Shows the registry item's description; the item comes from the constructor, and a null
        /// item would throw here.
        /// </summary>
        private void initPatternStore()
        {
            // Description is assigned as plain text, so the rich text box shows it without
            // formatting.
            this.rtbxDescription.Text = this.cert_outRegItem.Description;

            // Display the description of the pattern
            // by default. Case the pattern failed
            // to execute, the error tab will be activated
            this.tabctrlInfo.SelectedTab = this.tabpageDescription;
        }

        /// <summary>
        /// Fetches the pattern lazily by the registry item's UPID and keeps it in iPattern, so the
        /// property page and the closing handler work on the same instance.
        /// </summary>
        private IPattern getPatternObject()
        {
            // Only a null cache triggers a lookup. If the manager returns null, the next call asks
            // again.
            if (this.iPattern == null)
                this.iPattern = PatternManagerAccess.Manager.GetPattern(this.cert_outRegItem.UPID);

            // The caller must handle a null result. Both callers in this class check for it.
            return this.iPattern;
        }

        /// <summary>
        /// Updates the display area of the control for execute functions.
        /// </summary>
        private void refreshExecArea(IPattern pattern)
        {
            // The flag and the text are cleared first, so only the errors of the latest refresh
            // are shown. With an empty or missing list the Errors tab is not selected and the flag
            // stays false.
            this.mb_AreErrorsShown = false;
            this.rtbxErrors.Clear();

            // The pattern reports problems as an ArrayList under "$out_errors". Any other type, or
            // a null value, is treated as no errors.
            ArrayList errors = pattern.GetProperties()["$out_errors"] as ArrayList;
                        
            if (errors != null)
            {
                // Each error becomes a block: a bold, underlined stage heading, a blank line, then
                // labelled Message, Source and Detail lines with each value after a tab. Example:
                // one Prepare-stage error with Message "x" yields the prepare heading, an empty
                // line, the message label followed by a tab and x, then the source and detail
                // lines in the same form.
                for (int i = 0; i < errors.Count; ++i)
                {
                    IPatternError error = errors[i] as IPatternError;
                    
                    // The fonts are built from the box's current family and size, so only the
                    // style differs between headings and body text.
                    Font boldBaseFont   = new Font(
                                            this.rtbxErrors.Font.FontFamily,
                                            this.rtbxErrors.Font.Size,
                                            FontStyle.Bold | FontStyle.Underline);

                    Font normalBaseFont = new Font(
                                            this.rtbxErrors.Font.FontFamily,
                                            this.rtbxErrors.Font.Size,
                                            FontStyle.Regular);

                    // This has the same family, size and style as normalBaseFont, so labels and
                    // values currently render alike.
                    Font detailsFont    = new Font(
                                            this.rtbxErrors.Font.FontFamily,
                                            this.rtbxErrors.Font.Size,
                                            FontStyle.Regular);

                    // Setting SelectionFont and then SelectedText inserts text at the caret in
                    // that font and moves the caret past it, so the writes below append in order.
                    this.rtbxErrors.SelectionFont = boldBaseFont;
                    // A stage that matches none of the three checks gets no heading, but the rest
                    // of its block is still written.
                    if (error.Stage == PatternErrorStage.Load)
                        this.rtbxErrors.SelectedText = DPResources.loadString("$error_pattern_stage_load") + " \n";
                    else if (error.Stage == PatternErrorStage.Prepare)
                                this.rtbxErrors.SelectedText = DPResources.loadString("$error_pattern_stage_prepare") + " \n";
                    // This is a separate if rather than an else-if, but a single Stage value can
                    // match at most one of the three checks.
                    if (error.Stage == PatternErrorStage.Execute)
                        this.rtbxErrors.SelectedText = DPResources.loadString("$error_pattern_stage_execute") + " \n";
                    
                    // Adds an empty line between the stage heading and the message.
                    this.rtbxErrors.SelectedText = "\n";

                    // Message area
                    this.rtbxErrors.SelectionFont = normalBaseFont;
                    // The label from DPResources carries no newline; the tab and value written
                    // next complete the line.
                    this.rtbxErrors.SelectedText = DPResources.loadString("$error_pattern_message");
                    this.rtbxErrors.SelectionFont = detailsFont;
                    // Each value line ends with its own newline, so the next label starts on a
                    // fresh line.
                    this.rtbxErrors.SelectedText = "\t" + error.Message + "\n";

                    this.rtbxErrors.SelectionFont = normalBaseFont;
                    // Source is written in the same label, tab, value form as the message.
                    this.rtbxErrors.SelectedText = DPResources.loadString("$error_pattern_source");
                    this.rtbxErrors.SelectionFont = detailsFont;
                    this.rtbxErrors.SelectedText = "\t" + error.Source + "\n";

                    this.rtbxErrors.SelectionFont = normalBaseFont;
                    // Detail closes the block. The next error's heading follows directly, with no
                    // separator line.
                    this.rtbxErrors.SelectedText = DPResources.loadString("$error_pattern_details");
                    this.rtbxErrors.SelectionFont = detailsFont;
                    this.rtbxErrors.SelectedText = "\t" + error.Detail + "\n";
                }

                // Clearing the list in place empties the pattern's own "$out_errors" list, so the
                // same errors are not listed again on the next refresh.
                errors.Clear();
            }

            // Any text in the box means at least one error block was written, because every block
            // adds labels and newlines.
            if (this.rtbxErrors.Text.Length > 0)
            {
                // Brings the errors forward, overriding the Description tab selected by
                // initPatternStore.
                this.tabctrlInfo.SelectedTab = this.tabpageErrors;

                // initSecondPage reads this flag to keep OK disabled while errors are shown.
                this.mb_AreErrorsShown = true;
            }
        }

        #endregion
          
        #region Members

        /// <summary>
        /// This member will be filled only after the getPatternObject()
        /// method of the class is called.
        /// </summary>
        private IPattern iPattern   = null;

        /// <summary>
        /// This is the member used to decide if there were errors 
        /// when executing the pattern.
        /// </summary>
        private bool mb_AreErrorsShown = false;

        /// <summary>
        /// The model entity the action was invoked on, or the entity behind a Reference subject. It
        /// is null when the subject is neither, and then the closing handler does not apply the
        /// pattern.
        /// </summary>
        private Entity cert_inEntity                        = null;
        /// <summary>
        /// Set only when the action context's diagram is a class diagram, and passed to the pattern
        /// as "$class_diagram".
        /// </summary>
        private Entity cert_inClassDiagram                  = null;
        /// <summary>
        /// The registry item this dialog was opened for. It provides the description text and the
        /// UPID used to fetch the pattern.
        /// </summary>
        private IPatternRegistryItem cert_outRegItem        = null;

		#endregion

        /// <summary>
        /// Reads the action context: its subject decides the target entity, and its diagram decides
        /// whether a class diagram is recorded.
        /// </summary>
        private void initEnvironment(IActionContext objContext)
        {
            // Add the entity on which the wizard has been invoked.
            this.cert_inEntity = null;
            // An Entity subject is used directly.
            if (objContext.Subject is Entity)
            {
                this.cert_inEntity = (Entity)objContext.Subject;
            }
            else if (objContext.Subject is Reference)
            {
                // A Reference subject is followed to its entity. Any other subject type leaves
                // cert_inEntity null.
                this.cert_inEntity = ((Reference) objContext.Subject).getEntity();
            }
            // No diagram, or a diagram whose unique-name metaclass is not "Class Diagram", leaves
            // cert_inClassDiagram at its initial null.
            if (objContext.Diagram != null &&"Class Diagram".Equals(objContext.Diagram.getUniqueName().getMetaclass()))
            {
                // Only the diagram is kept; its ID is read later in the closing handler.
                this.cert_inClassDiagram = objContext.Diagram;
            }
        }

        /// <summary>
        /// Replaces the captions of both tab pages, both buttons and the window with strings from
        /// DPResources looked up by key. It runs after initComponents, so these texts override the
        /// resource values set there.
        /// </summary>
        private void translateStrings()
        {
            ((this.tabpageErrors)).Text = DPResources.loadString("$dlg_pattern_action_errors");
            ((this.tabpageDescription)).Text = DPResources.loadString("$dlg_pattern_action_description");
            // The button captions are reset while their DialogResult values stay as initComponents
            // set them.
            this.BtnCancel.Text = DPResources.loadString("$dlg_pattern_action_cancel");
            this.BtnOk.Text = DPResources.loadString("$dlg_pattern_action_ok");
            // Sets the window title.
            this.Text = DPResources.loadString("$dlg_pattern_action_title");

        }
    }
}

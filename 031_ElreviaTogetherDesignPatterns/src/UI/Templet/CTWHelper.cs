/*
 * Backs the pattern template wizard's forms. It fills combo boxes, checked lists and the design
 * tree view, maps selection, add, remove and refresh actions onto the CTWTreeNode model, validates
 * input and saves the template as XML. The constructor first gathers template parameters from the
 * current model selection, then builds the general data from them and picks an unused file name.
 * Tree view nodes carry their CTWTreeNode in Tag, and the handlers read it back. Design validation
 * writes the model to a temporary file and compiles it, and DoShowXml reads that same temporary
 * file.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.DesignPatterns.Core.Registry;
using Elrevia.Together.DesignPatterns.Core.Templet.IO;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns.UI.Templet {
  internal class CTWHelper {
    private CTWData.General m_objGeneralData             = null;
    /// <summary>
    /// Model behind the design tree view, created with its four fixed section roots; it is handed
    /// to ContextUtil, CTWWriter and the validation code.
    /// </summary>
    private CTWTreeNode m_objDesignTree                  = CTWTreeNode.CreateRoot();
    /// <summary>
    /// Template parameters taken from the model selection; the constructor fills the list once and
    /// passes it to the general data.
    /// </summary>
    private ArrayList m_arlUIParameters                  = new ArrayList();
      
    public CTWHelper() {
      // Must run before General is built, because General receives the filled list.
      InitialUIParameters(m_arlUIParameters);
      m_objGeneralData = new CTWData.General(m_arlUIParameters);
      // The default name is the first PatternN.xml not already present in the templets folder.
      m_objGeneralData.FileName = GenerateNewFileName();
    }

    public CTWData.General GeneralData {
      get { return m_objGeneralData; }
    }

    /// <summary>
    /// Clears the list first, so repeated calls do not duplicate entries; items appear in the order
    /// the resource strings are added.
    /// </summary>
    public void InitializeGoalList(ComboBox chxReceiver) {
      chxReceiver.Items.Clear();
      chxReceiver.Items.Add(ResourcesAccess.ResManager.CoreResourceProvider().GetString("designpatterns.ui.scrcode"));
      chxReceiver.Items.Add(ResourcesAccess.ResManager.CoreResourceProvider().GetString("designpatterns.ui.design"));
    }

    public void InitializeCategoryList(ComboBox chxReceiver) {
      chxReceiver.Items.Clear();
      chxReceiver.Items.Add(ResourcesAccess.ResManager.CoreResourceProvider().GetString("designpatterns.ui.unused"));
      chxReceiver.Items.Add(ResourcesAccess.ResManager.CoreResourceProvider().GetString("designpatterns.ui.class"));
      chxReceiver.Items.Add(ResourcesAccess.ResManager.CoreResourceProvider().GetString("designpatterns.ui.link"));
      chxReceiver.Items.Add(ResourcesAccess.ResManager.CoreResourceProvider().GetString("designpatterns.ui.member"));
    }

    /// <summary>
    /// Each item pairs a localized caption with its raw metaclass name and starts unchecked; the
    /// resource key is the fixed prefix plus the metaclass name.
    /// </summary>
    public void InitializeDiagramsList(CheckedListBox chlbxReceiver) {
      chlbxReceiver.Items.Clear();
      foreach (string strMetaClass in PatternConstants.DiagramMetaclasses) {
        chlbxReceiver.Items.Add(new MetaclassItem(DPResources.getString("$pattern_diagram_" + strMetaClass), strMetaClass), false);
      }
    }

    public void InitializeShapetypesList(CheckedListBox chlbxReceiver) {
      chlbxReceiver.Items.Clear();
      foreach (string strMetaClass in PatternConstants.ContainerNodeMetaclasses) {
        chlbxReceiver.Items.Add(new MetaclassItem(DPResources.getString("$pattern_shapetype_" + strMetaClass), strMetaClass), false);
      }
    }

    /// <summary>
    /// Rebuilds the view from scratch. The root wrapper is tagged with the model root, and
    /// ContextUtil gets the model and general data before FillTree copies the model's current
    /// children under that wrapper.
    /// </summary>
    public void InitializeDesignTree(TreeView tvwReceiver, TemplateUIParameterTable parameters, bool isCreatePattern){
      tvwReceiver.BeginUpdate();
      tvwReceiver.Nodes.Clear();

      TreeNode objRootWrapper = tvwReceiver.Nodes.Add(m_objDesignTree.Caption);
      objRootWrapper.Tag = m_objDesignTree;

      ContextUtil contextUtil = new ContextUtil(m_objDesignTree, m_objGeneralData);
      contextUtil.InitializeSelectedElements(parameters, isCreatePattern);

      // Passing false reuses the existing root wrapper, so only descendants are added.
      m_objDesignTree.FillTree(objRootWrapper, false);

      tvwReceiver.EndUpdate();
    }

    /// <summary>
    /// Collects one TemplateUIParameter per usable selected element. A reference resolves to its
    /// entity and keeps the reference alongside it. Elements with no entity, and entities of
    /// metaclass Pattern, are skipped. The first accepted element decides whether only link
    /// metaclasses or only non-link metaclasses are taken, and later elements of the other kind are
    /// dropped.
    /// </summary>
    private void InitialUIParameters(ArrayList arlReceiver) {
      // Does nothing if the list already holds parameters.
      if (arlReceiver.Count > 0)
        return;

      bool bModelLinkFilter = false;
      Hashtable table = new Hashtable();

      Elrevia.Together.Core.Selection.ISelectionContext sContext = Elrevia.Together.Core.Selection.SelectionControllerImpl.getInstance().getCurrentContext();

      for (int i = 0; i < sContext.SelectedCount; i++) {
        int nSelectedId = sContext.getSelectedId(i);
        Elrevia.Together.OpenAPI3.Model.Elements.Element objSelectedElement = ModelAccess.getInstance().findElement(nSelectedId);

        Elrevia.Together.OpenAPI3.Model.Elements.Entity mtEntity     = null;
        Elrevia.Together.OpenAPI3.Model.Elements.Reference  mtReference  = null;

        if (objSelectedElement is Elrevia.Together.OpenAPI3.Model.Elements.Entity) {
          mtEntity = objSelectedElement as Elrevia.Together.OpenAPI3.Model.Elements.Entity;
        }
        else if (objSelectedElement is Elrevia.Together.OpenAPI3.Model.Elements.Reference) {
          mtReference = objSelectedElement as Elrevia.Together.OpenAPI3.Model.Elements.Reference;
          mtEntity = ((Elrevia.Together.OpenAPI3.Model.Elements.Reference)objSelectedElement).getEntity();
        }

        if ((mtEntity == null) ||
            "Pattern".Equals(((Elrevia.Together.OpenAPI3.Model.Elements.Element)mtEntity).getUniqueName().getMetaclass())) continue;

        string strMetaClass = ((Elrevia.Together.OpenAPI3.Model.Elements.Element)mtEntity).getUniqueName().getMetaclass();

        // Re-evaluated for every candidate until one is added, so the filter follows the first
        // element that passes the checks above.
        if (arlReceiver.Count == 0) {
          bModelLinkFilter = CompilerTables.IsLinkMetaclass(((Elrevia.Together.OpenAPI3.Model.Elements.Element) mtEntity).getUniqueName().getMetaclass());
        }

        if (bModelLinkFilter != CompilerTables.IsLinkMetaclass(strMetaClass)) continue;

        TemplateUIParameter uiParameter = new TemplateUIParameter(mtEntity, mtReference);
        string strName = uiParameter.Name;
        // A duplicate name gets the first free numeric suffix. A third 'Item' arriving after
        // 'Item' and 'Item.1' becomes 'Item.2'.
        if (table.Contains(strName)) {
          int i1 = 1;
          while (true) {
            if (!table.Contains(strName + "." + i1)) {
              uiParameter.Name = strName + "." + i1;
              break;
            }
            i1++;
          }
        }
        // Keyed by the final, possibly suffixed name, so later duplicates see it as taken.
        table.Add(uiParameter.Name, strName);
        arlReceiver.Add(uiParameter);
      }
    }

    /// <summary>
    /// Shows the node's data in the property grid. Untagged wrappers and the section roots, whose
    /// data is null, leave the grid empty.
    /// </summary>
    public void DoSelectDesignTreeNode(TreeNode objNode, PropertyGrid objGrid) {
      CTWTreeNode objNodeData = objNode.Tag as CTWTreeNode;
      if (objNodeData != null) {
        objGrid.SelectedObject = objNodeData.Data;
      }
      else {
        objGrid.SelectedObject = null;
      }
    }

    /// <summary>
    /// Button state follows the model node's CanAdd and CanDelete rules; a node without a
    /// CTWTreeNode tag disables both buttons.
    /// </summary>
    public void DesignButtonsEnabler(TreeNode objNode, Button btnAdd, Button btnRemove) {
      CTWTreeNode objNodeData = objNode.Tag as CTWTreeNode;
      if (objNodeData != null) {
        btnAdd.Enabled = objNodeData.CanAdd();
        btnRemove.Enabled = objNodeData.CanDelete();
      }
      else {
        btnAdd.Enabled = false; btnRemove.Enabled = false;
      }
    }

    public void DoAddToDesignTree(TreeView tvwDesign, ComboBox cbxAddType) {
      CTWCreator.Create(tvwDesign, cbxAddType);
    }

    /// <summary>
    /// Removes the node from the model first, then from the view, then selects the former parent
    /// and focuses the tree.
    /// </summary>
    public void DoRemoveFromDesignTree(TreeView tvwDesign) {
      TreeNode objWrapper = tvwDesign.SelectedNode;
      if (objWrapper != null) {
        TreeNode parent = objWrapper.Parent;
        CTWTreeNode objNodeData = objWrapper.Tag as CTWTreeNode;
        if (objNodeData != null) {
          objNodeData.Delete();
          tvwDesign.BeginUpdate();
          objWrapper.Remove();
          tvwDesign.EndUpdate();

          tvwDesign.SelectedNode = parent;
          tvwDesign.Focus();
        }
      }
    }

    /// <summary>
    /// Re-reads the caption after the selected node's data is edited. For example, a Create
    /// statement renumbered to 30 shows '#30 Create'.
    /// </summary>
    public void DoRefreshDesignTree(TreeView tvwDesign) {
      TreeNode objNode = tvwDesign.SelectedNode;
      if (objNode != null) {
        CTWTreeNode objNodeData = objNode.Tag as CTWTreeNode;
        if (objNodeData != null) {
          tvwDesign.BeginUpdate();
          objNode.Text = objNodeData.Caption;
          tvwDesign.EndUpdate();
        }
      }
    }

    /// <summary>
    /// Writes to the fixed temporary file that CheckDesignData compiles and DoShowXml displays.
    /// </summary>
    public bool DoWriteXML() {
      CTWWriter objWriter = new CTWWriter(m_objGeneralData, m_objDesignTree, TemporaryFileName);
      return objWriter.Write();
    }

    /// <summary>
    /// Writes to the chosen file name inside the templets folder.
    /// </summary>
    public bool DoFinalWriteXML() {
      CTWWriter objWriter = new CTWWriter(m_objGeneralData, m_objDesignTree, FileName);
      return objWriter.Write();
    }

    public string FileName {
      get { return CTWWriter.TempletsFolder + "\\" + m_objGeneralData.FileName; }
    }

    public string TemporaryFileName {
      get { return CTWWriter.TempletsFolder + "\\" + "$templet"; }
    }

    /// <summary>
    /// Needs the temporary file written by DoWriteXML, because File.OpenRead throws if the file
    /// does not exist. The content is read as ASCII.
    /// </summary>
    public void DoShowXml(TextBox txtReceiver) {
      StreamReader objReader = new StreamReader(File.OpenRead(TemporaryFileName), Encoding.ASCII);

      objReader.BaseStream.Seek(0, SeekOrigin.Begin);
      string strValue = objReader.ReadToEnd();
      objReader.Close();

      txtReceiver.Text = strValue;
    }

    /// <summary>
    /// Runs the checks in order and stops at the first failure: .xml extension; no '\', '/' or ':'
    /// in the name; overwrite confirmation and read-only check for an existing file; non-blank
    /// Name; at least one diagram. Only a failure writes txtLog; a pass leaves the log text
    /// untouched.
    /// </summary>
    public bool CheckGeneralData(TextBox txtLog) {
      bool bResult = false;
      string strError = null;

      // EndsWith here is case-sensitive, so 'Pattern1.XML' fails this check.
      if (!m_objGeneralData.FileName.EndsWith(".xml")) {
        strError = DPResources.getString("$error_save_template_file_extension");

      } else if ((m_objGeneralData.FileName.IndexOf("\\") >= 0) ||
                 (m_objGeneralData.FileName.IndexOf("/") >= 0) ||
                 (m_objGeneralData.FileName.IndexOf(":") >= 0)) {
        strError = DPResources.getString("$error_save_template_file_name");

      } else {
        bool bCanSave = true;

        // Overwriting an existing file needs the user's Yes. Declining replaces the existence
        // message with the refusal message.
        if (File.Exists(FileName)) {
          strError = DPResources.getString("$error_save_template_file_exist");
          if (MessageBox.Show(strError, DPResources.getString("$error_save_template_file_exist_confirm"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) {
            strError = DPResources.getString("$error_save_template_file_exist_message");
            bCanSave = false;
          } else {
            FileInfo fileInfo = new FileInfo(FileName);
            if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
              strError = DPResources.getString("$error_save_template_file_readonly", FileName);
              bCanSave = false;
            }
          }
        }

        if (bCanSave) {
          // A name made only of whitespace counts as missing.
          if ((m_objGeneralData.Name == null) || (m_objGeneralData.Name.Trim().Length == 0)) {
            strError = DPResources.getString("$error_save_template_name");

          } else if (m_objGeneralData.Diagrams.Count == 0) {
            strError = DPResources.getString("$error_save_template_select_diagram");

          } else {
            bResult = true;
          }
        }
      }
      
      if (!bResult) {
        txtLog.Text = strError;
      }

      return bResult;
    }

    /// <summary>
    /// Requires at least one statement under the statement root, then writes the temporary file and
    /// compiles it. On a compiler failure, the first error's message, source and detail are
    /// appended to the logged text.
    /// </summary>
    public bool CheckDesignData(TextBox txtLog) {
      bool bResult = false;
      string strError = null;

      if (m_objDesignTree.Find(CTWTreeNode.Kind.StatementRoot).Count == 0) {
        strError = DPResources.getString("$error_save_template_empty_body");

      } else {
        // The compiler reads the temporary file, so the file must be written before the context is
        // created.
        DoWriteXML();

        ITempletContext objContext = TempletEngineAccess.Engine.CreateTemporaryContext(TemporaryFileName);
        if (!TempletEngineAccess.Engine.Compile(objContext)) {
          strError = DPResources.getString("$error_save_template_compiler_error");
          if (objContext.ErrorCount > 0) {
            ITempletError objError = objContext.getError(0);
            strError += objError.Message;
            strError += ", " + DPResources.getString("$error_save_template_compiler_error_source") + objError.Source;
            strError += ", " + DPResources.getString("$error_save_template_compiler_error_detail") + objError.Detail;
          }
        } else {
          bResult = true;
        }
      }

      if (!bResult) {
        txtLog.Text = strError;
      }

      return bResult;
    }

    /// <summary>
    /// Counts up from 1. With Pattern1.xml and Pattern2.xml present, the result is Pattern3.xml.
    /// </summary>
    private string GenerateNewFileName() {
      string strResult = "";
      int i = 0;

      string strFullPath;
      do {
        i++;
        strResult = "Pattern" + i.ToString() + ".xml";
        strFullPath = CTWWriter.TempletsFolder + "\\" + strResult;
      } while (File.Exists(strFullPath));

      return strResult;
    }

    /// <summary>
    /// Returns true only when the selected node is the statement root.
    /// </summary>
    public bool IsAddTypeComboEnabled(TreeView tvwDesign) {
      bool bResult = false;

      TreeNode objWrapper = tvwDesign.SelectedNode;
      if (objWrapper != null) {
        CTWTreeNode objNodeData = objWrapper.Tag as CTWTreeNode;
        if (objNodeData != null) {
          bResult = (objNodeData.NodeKind == CTWTreeNode.Kind.StatementRoot);
        }
      }
      return bResult;
    }

    public ArrayList UIParameters {
      get { return m_arlUIParameters; }
    }
  }
}

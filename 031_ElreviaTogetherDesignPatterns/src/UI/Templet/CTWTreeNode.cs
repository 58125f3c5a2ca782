/*
 * Holds the template design as a tree of nodes. Each node has a Kind and, for the non-section
 * kinds, a CTWTreeNodeData payload. CreateRoot builds the fixed skeleton: a template root with
 * input, output, local and statement section roots. Add creates whichever child type a kind
 * allows, and Delete detaches a node from its parent. FillTree mirrors the model into WinForms
 * TreeNodes whose Tag points back at the model node, which the UI handlers use to map a clicked
 * node to its data.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.UI.Templet {
  internal class CTWTreeNode {

    public enum Kind {TempletRoot, InputRoot, OutputRoot, LocalRoot, StatementRoot,
                      Input, Output, Local, Statement, StatementProperty              }

    /// <summary>
    /// The four section roots are added in this order, and later lookups by Find on the template
    /// root depend on them being present.
    /// </summary>
    public static CTWTreeNode CreateRoot() {
      CTWTreeNode objTreeRoot = new CTWTreeNode(null, Kind.TempletRoot, null);
      objTreeRoot.m_arlChilds.Add(new CTWTreeNode(objTreeRoot, Kind.InputRoot, null));
      objTreeRoot.m_arlChilds.Add(new CTWTreeNode(objTreeRoot, Kind.OutputRoot, null));
      objTreeRoot.m_arlChilds.Add(new CTWTreeNode(objTreeRoot, Kind.LocalRoot, null));
      objTreeRoot.m_arlChilds.Add(new CTWTreeNode(objTreeRoot, Kind.StatementRoot, null));
      return objTreeRoot;
    }

    private Kind m_enKind                           = Kind.TempletRoot;
    private CTWTreeNodeData m_objData               = null;
    private CTWTreeNode m_objParent                 = null;

    /// <summary>
    /// Children kept in insertion order; Add appends to the list and Delete removes by reference.
    /// </summary>
    private ArrayList m_arlChilds                   = new ArrayList();

    protected CTWTreeNode(CTWTreeNode objParent, Kind enKind, CTWTreeNodeData objData) {
      m_objParent = objParent;
      m_enKind = enKind;
      m_objData = objData;
    }

    public CTWTreeNode ParentNode {
      get { return m_objParent; }
    }

    public int Count {
      get { return m_arlChilds.Count; }
    }

    public CTWTreeNode this[int nIndex] {
      get { return m_arlChilds[nIndex] as CTWTreeNode; }
    }

    /// <summary>
    /// Searches direct children only and returns the first with the given kind, or null if none
    /// matches.
    /// </summary>
    public CTWTreeNode Find(Kind enKind) {
      CTWTreeNode res = null;
      for (int i = 0; i < Count; i++) {
        CTWTreeNode objIterator = this[i];
        if (objIterator.m_enKind == enKind) {
          res = objIterator;
          break;
        }
      }
      return res;
    }

    /// <summary>
    /// Section kinds use resource captions. Data kinds delegate to their payload, which must be
    /// non-null for them.
    /// </summary>
    public string Caption {
      get {
        string strResult = null;
        switch (m_enKind) {
          case Kind.TempletRoot:    strResult = DPResources.getString("Templet.TempletRoot_Caption");         break;
          case Kind.InputRoot:      strResult = DPResources.getString("Templet.InputRoot_Caption");           break;
          case Kind.OutputRoot:     strResult = DPResources.getString("Templet.OutputRoot_Caption");          break;
          case Kind.LocalRoot:      strResult = DPResources.getString("Templet.LocalRoot_Caption");           break;
          case Kind.StatementRoot:  strResult = DPResources.getString("Templet.StatementRoot_Caption");       break;
            
          case Kind.Input:
          case Kind.Output:
          case Kind.Local:
          case Kind.Statement:
          case Kind.StatementProperty:  strResult = m_objData.GetCaption();                                   break;
        }
        return strResult;
      }
    }

    public Kind NodeKind {
      get { return m_enKind; }
    }

    public CTWTreeNodeData Data {
      get { return m_objData; }
    }

    /// <summary>
    /// With blnCreateSelf false, tnParent serves as this node's view so the root is not duplicated;
    /// every child is then added recursively with true.
    /// </summary>
    public void FillTree(TreeNode tnParent, bool blnCreateSelf) {
      TreeNode tnNode = null;

      if (blnCreateSelf) {
        tnNode = tnParent.Nodes.Add(Caption);
        tnNode.Tag = this;
      }
      else {
        tnNode = tnParent;
      }

      for (int i = 0; i < Count; i++) {
        this[i].FillTree(tnNode, true);
      }
    }

    /// <summary>
    /// Section roots and statements accept children; the template root and the leaf kinds do not.
    /// </summary>
    public bool CanAdd() {
      bool blnCanAdd = true;
      switch (m_enKind) {
        case Kind.TempletRoot:
        case Kind.Input:
        case Kind.Output:
        case Kind.Local:
        case Kind.StatementProperty:  blnCanAdd = false; break;
      }
      return blnCanAdd;
    }

    /// <summary>
    /// Returns the new child, or null for kinds that take no children. Each section root creates
    /// its matching payload type, and statement properties hang under a statement.
    /// </summary>
    public CTWTreeNode Add() {
      CTWTreeNode objResult = null;

      CTWTreeNodeData objData = null;
      switch (m_enKind) {
        case Kind.InputRoot:       objData = new CTWDataInput(GenerateNewTitle());
                                   objResult = new CTWTreeNode(this, Kind.Input, objData);
                                   break;
        case Kind.OutputRoot:      objData = new CTWDataOutput(GenerateNewTitle());
                                   objResult = new CTWTreeNode(this, Kind.Output, objData);
                                   break;
        case Kind.LocalRoot:       objData = new CTWDataLocal(GenerateNewTitle());
                                   objResult = new CTWTreeNode(this, Kind.Local, objData);
                                   break;

        // A new statement is numbered 10 above the highest existing statement number.
        case Kind.StatementRoot:   objData = new CTWDataStatement();
                                   (objData as CTWDataStatement).Number = "" + GetMaxNumber();
                                   objResult = new CTWTreeNode(this, Kind.Statement, objData);
                                   break;

        case Kind.Statement:       objData = new CTWDataStatementProperty();
                                   (objData as CTWDataStatementProperty).Name = GenerateNewTitle();
                                   objResult = new CTWTreeNode(this, Kind.StatementProperty, objData);
                                   break;
      }
      
      if (objResult != null) {
        m_arlChilds.Add(objResult);
      }
      return objResult;
    }

    /// <summary>
    /// Only the template root and the section roots are protected. Deleting a statement takes its
    /// properties with it, since they live in its child list.
    /// </summary>
    public bool CanDelete() {
      bool blnCanDelete = true;
      switch (m_enKind) {
        case Kind.TempletRoot:
        case Kind.InputRoot:
        case Kind.OutputRoot:
        case Kind.LocalRoot:
        case Kind.StatementRoot:   blnCanDelete = false; break;
      }
      return blnCanDelete;
    }

    /// <summary>
    /// Detaches the node from the model only; the caller removes the matching TreeView node.
    /// </summary>
    public void Delete() {
      if (ParentNode != null) {
        ParentNode.m_arlChilds.Remove(this);
      }
    }

    /// <summary>
    /// Tries Prefix1, Prefix2 and so on up to Prefix92, and returns the first name no sibling uses,
    /// compared case-sensitively. With InputParam1 and InputParam2 present, an input root yields
    /// InputParam3. If every candidate is taken, the last one tried is returned.
    /// </summary>
    private string GenerateNewTitle() {
      string strResult = null;
      
      string strPrefix = null;
      switch (m_enKind) {
        case Kind.InputRoot:      strPrefix = "InputParam";  break;
        case Kind.OutputRoot:     strPrefix = "OutputParam"; break;
        case Kind.LocalRoot:      strPrefix = "Var";         break;
        case Kind.Statement:      strPrefix = "Prop";        break;
      }

      for (int i = 1; i < 93; i++) {
        strResult = strPrefix + i.ToString();

        bool bUntitled = false;
        for (int j = 0; j < Count; j++) {
          CTWTreeNode objIterator = this[j];

          string strTitle = null;

          switch (m_enKind) {
            case Kind.InputRoot:    strTitle = (objIterator.Data as CTWDataInput).Name;              break;
            case Kind.OutputRoot:   strTitle = (objIterator.Data as CTWDataOutput).Name;             break;
            case Kind.LocalRoot:    strTitle = (objIterator.Data as CTWDataLocal).Name;              break;
            case Kind.Statement:    strTitle = (objIterator.Data as CTWDataStatementProperty).Name;  break;
          }

          if (strResult.Equals(strTitle)) {
            bUntitled = true;
            break;
          }
        }

        if (!bUntitled) break;
      }

      return strResult;
    }

    /// <summary>
    /// A number that does not parse counts as 0. Statements numbered '10' and '30' give 40, and no
    /// statements give 10. Every child is treated as a statement, so this is only meaningful on the
    /// statement root.
    /// </summary>
    private int GetMaxNumber() {
      int res = 0;
      for (int i = 0; i < Count; i++) {
        CTWTreeNode objIterator = this[i];

        string strValue = (objIterator.Data as CTWDataStatement).Number;
        int nValue = 0;
        try {
          nValue = Int32.Parse(strValue);
        } catch (Exception) {
        }

        if (nValue >= res) {
          res = nValue;
        }
      }
      return res + 10;
    }
  }
}

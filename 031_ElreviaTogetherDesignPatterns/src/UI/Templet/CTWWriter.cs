/*
 * Serializes the wizard's general data and design tree into a template XML file. Write creates a
 * document rooted at tgroot, adds a patternheader section from the general data and a templet
 * section from the tree, then saves it; any exception yields false. The design section walks the
 * four section roots created by CTWTreeNode.CreateRoot and writes input, output, locals and body
 * elements in that order.
 */
using System;
using Elrevia.Together.Core.Util.XmlUtil;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.DesignPatterns.Core.Registry;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;
using Elrevia.Together.DesignPatterns.Core.Templet.IO;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.UI.Templet {
  internal class CTWWriter {
    private CTWData.General m_objGeneralData              = null;
    private CTWTreeNode m_objDesignTree                   = null;
    private string m_strFileName                          = null;

    /// <summary>
    /// Templates live in a templets subfolder of the plugin directory; CTWHelper builds all its
    /// file paths from this folder.
    /// </summary>
    public static string TempletsFolder {
      get { return PluginConfigAccess.getInstance().getDirectory(PluginConfigDirectory.PLUGIN_FOLDER) + "\\templets"; }
    }

    public CTWWriter(CTWData.General objGeneralData, CTWTreeNode objDesignTree, string sFileName) {
      m_objGeneralData = objGeneralData;
      m_objDesignTree = objDesignTree;
      m_strFileName = sFileName;
    }

    public bool Write() {
      bool blnResult = false;
      try {
        XDocument objDocument = new XDocument(m_strFileName, "tgroot");
        objDocument.Clear();

        XDocNode objHeaderNode = objDocument.Root.AddNode("patternheader");
        AddGeneralData(objHeaderNode);

        XDocNode objTempletNode = objDocument.Root.AddNode("templet");
        AddDesignData(objTempletNode);
        
        // Returns Save's own result; an exception while building or saving maps to false instead.
        blnResult = objDocument.Save();

      } catch (Exception) {
        blnResult = false;
      }
      return blnResult;
    }

    private void AddGeneralData(XDocNode objNode) {
      XDocNode objChild = null;

      objChild = objNode.AddNode("upid");
      objChild.SetAttribute("value", m_objGeneralData.UPID);

      objChild = objNode.AddNode("name");
      objChild.SetAttribute("value", m_objGeneralData.Name);

      objChild = objNode.AddNode("description");
      objChild.SetAttribute("value", m_objGeneralData.Description);

      objChild = objNode.AddNode("goal");
      objChild.SetAttribute("value", DataConverter.PatternGoal2Str(m_objGeneralData.Goal));

      objChild = objNode.AddNode("category");
      objChild.SetAttribute("value", DataConverter.PatternCategory2Str(m_objGeneralData.Category));

      objChild = objNode.AddNode("language");
      objChild.SetAttribute("value", m_objGeneralData.Language);

      objChild = objNode.AddNode("default");
      objChild.SetAttribute("value", DataConverter.Bool2Str(m_objGeneralData.Default));

      // Diagram keys are mapped to templet metaclass names and comma-joined, so two keys give
      // 'A,B' and no keys give an empty value.
      string strValue = "";
      foreach (string strMetaClass in m_objGeneralData.Diagrams.Keys) {
        string strTempletMetaClass = CompilerTables.GetTempletMetaclass(strMetaClass);
        if (strValue.Length > 0) strValue += ",";
        strValue += strTempletMetaClass;
      }
      objChild = objNode.AddNode("diagrams");
      objChild.SetAttribute("value", strValue);

      // The container metaclasses are joined the same way as the diagrams.
      strValue = "";
      foreach (string strMetaClass in m_objGeneralData.Shapetypes.Keys) {
        string strTempletMetaClass = CompilerTables.GetTempletMetaclass(strMetaClass);
        if (strValue.Length > 0) strValue += ",";
        strValue += strTempletMetaClass;
      }
      objChild = objNode.AddNode("containerMetaclasses");
      objChild.SetAttribute("value", strValue);
    }

    /// <summary>
    /// Expects each section root to exist, as CreateRoot guarantees; if Find returned null, the
    /// Count access would throw.
    /// </summary>
    private void AddDesignData(XDocNode objNode) {
      XDocNode objWrapper = null;
      CTWTreeNode objChild = null;

      CTWTreeNode objNodeData = null;

      objWrapper = objNode.AddNode("input");
      objNodeData = m_objDesignTree.Find(CTWTreeNode.Kind.InputRoot);
      for (int i = 0; i < objNodeData.Count; i++) {
        objChild = objNodeData[i];

        CTWDataInput objIterator = objChild.Data as CTWDataInput;

        // Inputs write display name, description and default value in addition to name and type.
        XDocNode objParameter = objWrapper.AddNode("parameter"); 
        objParameter.SetAttribute("name", objIterator.Name);
        objParameter.SetAttribute("type", TempletDataConverter.VariableType2Str(objIterator.Type));
        
        objParameter.SetAttribute("displayname", objIterator.DisplayName);
        objParameter.SetAttribute("description", objIterator.Description);
        objParameter.SetAttribute("defaultvalue", objIterator.DefaultValue);
      }

      objWrapper = objNode.AddNode("output");
      objNodeData = m_objDesignTree.Find(CTWTreeNode.Kind.OutputRoot);
      for (int i = 0; i < objNodeData.Count; i++) {
        objChild = objNodeData[i];

        CTWDataOutput objIterator = objChild.Data as CTWDataOutput;

        XDocNode objParameter = objWrapper.AddNode("parameter"); 
        objParameter.SetAttribute("name", objIterator.Name);
        objParameter.SetAttribute("type", TempletDataConverter.VariableType2Str(objIterator.Type));
      }

      objWrapper = objNode.AddNode("locals");
      objNodeData = m_objDesignTree.Find(CTWTreeNode.Kind.LocalRoot);
      for (int i = 0; i < objNodeData.Count; i++) {
        objChild = objNodeData[i];

        CTWDataLocal objIterator = objChild.Data as CTWDataLocal;

        XDocNode objLocal = objWrapper.AddNode("local"); 
        objLocal.SetAttribute("name", objIterator.Name);
        objLocal.SetAttribute("type", TempletDataConverter.VariableType2Str(objIterator.Type));
      }

      objWrapper = objNode.AddNode("body");
      objNodeData = m_objDesignTree.Find(CTWTreeNode.Kind.StatementRoot);
      for (int i = 0; i < objNodeData.Count; i++) {
        objChild = objNodeData[i];
        AddStatement(objWrapper, objChild);
      }
    }

    /// <summary>
    /// useExistent is written only when true and omitted otherwise. Each property becomes an in or
    /// out child, in tree order, with its name and value.
    /// </summary>
    private void AddStatement(XDocNode objNode, CTWTreeNode objTreeNode) {
      CTWDataStatement objData = objTreeNode.Data as CTWDataStatement;

      XDocNode objStatement = objNode.AddNode("stmt");
      objStatement.SetAttribute("action", TempletDataConverter.Action2Str(objData.Type));
      objStatement.SetAttribute("number", objData.Number.ToString());
      if (objData.UseExistent) {
        objStatement.SetAttribute("useExistent", "true");
      }

      for (int i = 0; i < objTreeNode.Count; i++) {
        CTWTreeNode objChild = objTreeNode[i];

        CTWDataStatementProperty objProperty = objChild.Data as CTWDataStatementProperty;

        XDocNode objIn = null;
        switch (objProperty.Type) {
          case TempletStatementPropertyKind.In:     objIn = objStatement.AddNode("in");
                                                    objIn.SetAttribute("name", objProperty.Name);
                                                    objIn.SetAttribute("value", objProperty.Value);
                                                    break;

          case TempletStatementPropertyKind.Out:    objIn = objStatement.AddNode("out");
                                                    objIn.SetAttribute("name", objProperty.Name);
                                                    objIn.SetAttribute("value", objProperty.Value);
                                                    break;
        }
      }
    }
  }
}

/*
 * Defines the payloads attached to design tree nodes. Each payload exposes editable properties to
 * the wizard's PropertyGrid, where the Category and Description attributes group and describe
 * them, and supplies a caption for the tree view. Inputs and outputs extend the local-variable
 * type, inheriting its Name and Type. Statements carry an action, a number and a flag, and
 * statement properties carry a name, a value and an in/out kind.
 */
using System;
using System.ComponentModel;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.DesignPatterns.Core.Templet.IO;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.UI.Templet {
  internal abstract class CTWTreeNodeData {
    public abstract string GetCaption();
  }

  internal class CTWDataLocal : CTWTreeNodeData {
    private string m_strName                                     = null;
    /// <summary>
    /// New variables, parameters and outputs start as strings.
    /// </summary>
    private TempletVariableType m_enType                         = TempletVariableType.TVT_String;

    public CTWDataLocal(string sName) {
      m_strName = sName; m_enType = TempletVariableType.TVT_String;
    }

    [DescriptionAttribute("The name of the parameter or the variable"), CategoryAttribute("General")]
    public string Name {
      get { return m_strName; }
      set { m_strName = value; }
    }

    [CategoryAttribute("General"), DescriptionAttribute("The type of the parameter or the variable")]
    public TempletVariableType Type {
      get { return m_enType; }
      set { m_enType = value; }
    }

    public override string GetCaption() {
      return m_strName;
    }
  }

  internal class CTWDataInput : CTWDataLocal {
    private string m_strDisplayName                              = null;
    private string m_strDescription                              = null;
    private string m_strDefaultValue                             = null;

    public CTWDataInput(string sName) : base(sName) {
      // Display name and description start from strings of the caller resource provider, and the
      // default value starts empty.
      IResProvider provider = ResourcesAccess.ResManager.CallerResourceProvider();
      m_strDisplayName = provider.GetString("CTWHierarchyData_DisplayName");
      m_strDescription = provider.GetString("CTWHierarchyData_Description");
      m_strDefaultValue = "";
    }
    
    [CategoryAttribute("General"), DescriptionAttribute("The presentable name of the parameter that will be used in UI")]
    public string DisplayName {
      get { return m_strDisplayName; }
      set { m_strDisplayName = value; }
    }

    [CategoryAttribute("General"), DescriptionAttribute("The brief description of the parameter")]
    public string Description {
      get { return m_strDescription; }
      set { m_strDescription = value; }
    }

    [CategoryAttribute("General"), DescriptionAttribute("The default value of the parameter")]
    public string DefaultValue {
      get { return m_strDefaultValue; }
      set { m_strDefaultValue = value; }
    }

    public override string GetCaption() {
      return Name;
    }
  }
  
  internal class CTWDataOutput : CTWDataLocal {
    public CTWDataOutput(string sName) : base(sName) {
    }

    public override string GetCaption() {
      return Name;
    }
  }
  
  internal class CTWDataStatement : CTWTreeNodeData {
    private TempletStatementAction m_enType          = TempletStatementAction.Create;
    /// <summary>
    /// Kept as text; CTWTreeNode.Add overwrites it with the next number, and GetMaxNumber parses
    /// it.
    /// </summary>
    private string m_strNumber                       = "10";
    private bool m_blnUseExistent                    = false;

    public CTWDataStatement() {
      m_enType = TempletStatementAction.Create;
      m_strNumber = "10";
    }

    [DescriptionAttribute("The action that will be performed by the statement"), CategoryAttribute("General")]
    public TempletStatementAction Type {
      get { return m_enType; }
      set { m_enType = value; }
    }

    [CategoryAttribute("General"), DescriptionAttribute("The ordinal number of the statement")]
    public string Number {
      get { return m_strNumber; }
      set { m_strNumber = value; }
    }

    /// <summary>
    /// For example, number '20' with Let gives '#20 Let', while an action not listed here leaves
    /// just '#20'.
    /// </summary>
    public override string GetCaption() {
      string strTitle = "#" + m_strNumber;
      switch (m_enType) {
        case TempletStatementAction.Create:  strTitle += " Create";  break;
        case TempletStatementAction.Let:     strTitle += " Let";     break;
        case TempletStatementAction.Call:    strTitle += " Call";    break;
      }
      return strTitle;
    }

    [CategoryAttribute("General"), DescriptionAttribute("Use existent model element")]
    public bool UseExistent {
      get { return m_blnUseExistent; }
      set { m_blnUseExistent = value; }
    }
  }

  internal class CTWDataStatementProperty : CTWTreeNodeData {
    private string m_strName                              = null;
    private string m_strValue                             = null;
    private TempletStatementPropertyKind m_enType         = TempletStatementPropertyKind.In;

    public CTWDataStatementProperty() {
      m_strName = "";
      m_strValue = "";
      m_enType = TempletStatementPropertyKind.In;
    }

    [CategoryAttribute("General"), DescriptionAttribute("The name of the statement property")]
    public string Name {
      get { return m_strName; }
      set { m_strName = value; }
    }

    [DescriptionAttribute("The value of the statement property"), CategoryAttribute("General")]
    public string Value {
      get { return m_strValue; }
      set { m_strValue = value; }
    }

    [DescriptionAttribute("The type (input/output) of the statement property"), CategoryAttribute("General")]
    public TempletStatementPropertyKind Type {
      get { return m_enType; }
      set { m_enType = value; }
    }

    public override string GetCaption() {
      // Any kind other than In is shown as out.
      string strResult = (m_enType == TempletStatementPropertyKind.In ? "in " : "out ");
      return strResult + m_strName;
    }
  }
}

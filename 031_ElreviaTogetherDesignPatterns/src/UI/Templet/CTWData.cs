using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.Model.Utils;

namespace Elrevia.Together.DesignPatterns.UI.Templet
{
  /// <summary>
  /// This class collects a bunch of classes which store all the data of a templet.
  /// </summary>
  internal class CTWData
  {
    /// <summary>
    /// This class holds a general data structure for template data.
    /// </summary>
    public class General
    {
      /// <summary>
      /// These values key the hashtable of UI controls that is passed to GetData and SetData. Every
      /// key must be present with a control of the matching type, or the cast yields null and the
      /// access throws.
      /// </summary>
      public enum Exchange 
      {
        Upid,
        File,
        Name,
        Description,
        Goal,
        Category,
        LanguageSpecific,
        Language,
        Default,
        Diagrams,
        Shapetypes
      }
      //---------
      /// <summary>
      /// The generated UPID of the template
      /// </summary>
      private string sUpid;

      /// <summary>
      /// This is the default file name for a new template. The user can override it through the
      /// File control.
      /// </summary>
      private string sFileName;
      
      /// <summary>
      /// Defines the name of the template
      /// </summary>
      private string sName;
      
      /// <summary>
      /// Defines the description of a template
      /// </summary>
      private string sDescription;
      
      /// <summary>
      /// Holds a value from the enumeration #PatternGoal
      /// </summary>
      private PatternGoal enGoal;
      
      /// <summary>
      /// Holds a value from the enumeration #PatternCategory
      /// </summary>
      private PatternCategory enCategory;
      
      /// <summary>
      /// Indicates whether the #sLanguage property is valid or not.
      /// </summary>
      private bool bLanguageSpecific;
      
      /// <summary>
      /// Holds the name of the programming language for language specific
      /// templates. This name could be C++
      /// </summary>
      private string sLanguage;
      
      /// <summary>
      /// Indicates whether the template is the default or not.
      /// </summary>
      private bool bDefault;
      
      /// <summary>
      /// Contains all diagrams in which the user created patterns.
      /// Keys are the metaclasses of the diagrams,
      /// values are not used.
      /// </summary>
      private Hashtable htDiagram;
      
      /// <summary>
      /// This hashtable contains all relevant metaclasses of the entities
      /// that are in the analyzed pattern.
      /// </summary>
      private Hashtable htShapetype;
      //---------
      public General(ArrayList UIParameters)
      {
        // A fresh UPID is generated for each General instance. SetData never changes it.
        sUpid = PatternUPIDGenerator.Generate();
        sFileName = "Pattern1.xml";
        sName = DPResources.GetString("$dlg_save_template_new_name");
        sDescription = DPResources.GetString("$dlg_save_template_new_description");
        enGoal = PatternGoal.Design;
        enCategory = PatternCategory.Unused;
        bLanguageSpecific = false;
        sLanguage = "";
        bDefault = false;
        htDiagram = new Hashtable();
        htShapetype = new Hashtable();

        // Each counter counts the selected entities of its kind. All three are set to -1 as soon
        // as an entity of any other metaclass appears, and the ">= 0" guards keep them there. A
        // mixed selection therefore leaves the category Unused.
        int nClassCount = 0;
        int nOperationCount = 0;
        int nAttributeCount = 0;
        for (int i = 0; i < UIParameters.Count; i++)
        {
          TemplateUIParameter parameter = UIParameters[i] as TemplateUIParameter;
          // Every UIParameters entry must be a TemplateUIParameter whose Entity is an Element.
          // Otherwise the cast or the member access throws.
          string sMetaclass = ((Element)parameter.Entity).getUniqueName().getMetaclass();
          //register the parent shape type
          htShapetype[((Element)((Element)parameter.Entity).getParent()).getUniqueName().getMetaclass()] =
            "";
          //register the shape type
          if ("Class".Equals(sMetaclass) ||
            "Interface".Equals(sMetaclass))
          {
            // Classes and interfaces can live in a project or a package, so both container
            // metaclasses are registered.
            htShapetype["Project"] = "";
            htShapetype["Package"] = "";
            if (nClassCount >= 0)
              nClassCount++;
          }
          else if ("Operation".Equals(sMetaclass) ||
            "Property".Equals(sMetaclass))
          {
            // Members need a class or an interface as their owner.
            htShapetype["Class"] = "";
            htShapetype["Interface"] = "";
            if (nOperationCount >= 0)
              nOperationCount++;              
          }
          else if ("Attribute".Equals(sMetaclass))
          {
            htShapetype["Class"] = "";
            htShapetype["Interface"] = "";
            if (nAttributeCount >= 0)
              nAttributeCount++;
          }
          else
          {
            nClassCount = -1;
            nOperationCount = -1;
            nAttributeCount = -1;
          }

          //get the diagram in which the patterns is defined on
          Entity entity =
              ModelSearchHelper.FindDiagramForEntity(parameter.Entity);
          if (entity != null)
          {
            //register the diagram
            htDiagram[((Element)entity).getUniqueName().getMetaclass()] = "";
            // Package and class diagrams are treated as interchangeable: either one enables both
            // and switches the goal to SourceCode.
            if ("Package Diagram".Equals(((Element)entity).getUniqueName().getMetaclass()) ||
                "Class Diagram".Equals(((Element)entity).getUniqueName().getMetaclass()))
            {
              htDiagram["Package Diagram"] = "";
              htDiagram["Class Diagram"] = "";
              enGoal = PatternGoal.SourceCode;
            }
          }
        }

        // set internal template data from the counted entity kinds
        if (nClassCount > 0)
        {
          // Class takes priority over Member and Link when several counters are positive. For
          // example, two classes and one operation with nothing else counted gives Class, with
          // language C#.
          enCategory = PatternCategory.Class;
          bLanguageSpecific = true;
          sLanguage = "C#";
          // With a single selected class, the pattern can also be applied inside a class, so
          // "Class" is added as a shape type.
          if (nClassCount == 1)
          {
            htShapetype["Class"] = "";
          }
        }
        else if (nOperationCount > 0)
        {
          enCategory = PatternCategory.Member;
          bLanguageSpecific = true;
          sLanguage = "C#";
        }
        else if (nAttributeCount > 0)
        {
          // Attribute-only patterns become Link and stay language independent.
          enCategory = PatternCategory.Link;
        } 
      }
			//-----------------------------------------------

      /// <summary>
      /// Copies all relevant data of this object of the #CTWData.General class
      /// into the UI controls stored in the hashtable.
      /// </summary>
      /// <param name="htUI">The UI controls, keyed by #Exchange.</param>
      public void GetData(Hashtable htUI)
      {
        TextBox            tbxData = null;
        RichTextBox				 rtbxData = null;
        ComboBox           cbxData = null;
        CheckBox           ckbData = null;
        CheckedListBox     cklbData = null;
      
        tbxData = htUI[Exchange.File] as TextBox;
        tbxData.Text = this.sFileName;
        tbxData = htUI[Exchange.Name] as TextBox;
        tbxData.Text = this.sName;
        rtbxData = htUI[Exchange.Description] as RichTextBox;
		
        // Descriptions stored by SetData are RTF. Anything else, such as the resource default,
        // goes through the HTML conversion and is shown as plain text.
        if (this.sDescription.StartsWith("{\\rtf1\\"))
				{
				  rtbxData.Rtf = this.sDescription;
				}
				else
				{
				  rtbxData.Text = HtmlUtil.convertHtmlText(this.sDescription);
				}
      
        cbxData = htUI[Exchange.Goal] as ComboBox;
        // The enum values are used directly as combo indices, so the combo item order must match
        // the underlying enum values.
        cbxData.SelectedIndex = (int)this.enGoal;
      
        cbxData = htUI[Exchange.Category] as ComboBox;
        cbxData.SelectedIndex = (int)this.enCategory;
      
        ckbData = htUI[Exchange.LanguageSpecific] as CheckBox;
        ckbData.Checked = this.bLanguageSpecific;
      
        cbxData = htUI[Exchange.Language] as ComboBox;
        cbxData.Text = this.sLanguage;
      
        ckbData = htUI[Exchange.Default] as CheckBox;
        ckbData.Checked = this.bDefault;
      
        cklbData = htUI[Exchange.Diagrams] as CheckedListBox;
        // Items are only ever checked here, never cleared, so checks already present in the list
        // remain.
        for (int i = 0; i < cklbData.Items.Count; i++)
        {
          MetaclassItem item = cklbData.Items[i] as MetaclassItem;
          if (htDiagram.ContainsKey(item.Metaclass))
            cklbData.SetItemChecked(i, true);
        }
        
        cklbData = htUI[Exchange.Shapetypes] as CheckedListBox;
        for (int i = 0; i < cklbData.Items.Count; i++)
        {
          MetaclassItem item = cklbData.Items[i] as MetaclassItem;
          if (htShapetype.ContainsKey(item.Metaclass))
            cklbData.SetItemChecked(i, true);
        }
      }
			//-----------------------------------------------

			/// <summary>
			/// Overrides the data of this object with the data of the UI controls
			/// stored in the hash table.
			/// </summary>
			/// <param name="htUI">The UI controls, keyed by #Exchange.</param>
      public void SetData(Hashtable htUI)
      {
        TextBox        tbxData = null;
        ComboBox       cbxData = null;
        CheckBox       ckbData = null;
        CheckedListBox cklbData = null;

				// The description is always read back as RTF, whatever format it had when loaded.
				System.Windows.Forms.RichTextBox rtbxData=null;
	     
        tbxData = htUI[Exchange.File] as TextBox;
        sFileName = tbxData.Text;
        tbxData = htUI[Exchange.Name] as TextBox;
        sName = tbxData.Text;

				rtbxData = htUI[Exchange.Description] as RichTextBox;
				sDescription = rtbxData.Rtf;
      
        cbxData = htUI[Exchange.Goal] as ComboBox;
        // Any index other than those listed, including -1, leaves the previous goal unchanged.
        // Index 0 maps to SourceCode, and this mapping must agree with the cast used in GetData.
        switch(cbxData.SelectedIndex)
        {
          case 0: 
            enGoal = PatternGoal.SourceCode;
            break;
          case 1: 
            enGoal = PatternGoal.Design; 
            break;
        } 
      
        cbxData = htUI[Exchange.Category] as ComboBox;
        // Any index outside 0 to 3 keeps the current category.
        switch(cbxData.SelectedIndex)
        {
          case 0: 
            enCategory = PatternCategory.Unused; 
            break;
          case 1: 
            enCategory = PatternCategory.Class; 
            break;
          case 2: 
            enCategory = PatternCategory.Link; 
            break;
          case 3: 
            enCategory = PatternCategory.Member; 
            break;
        } 
      
        ckbData = htUI[Exchange.LanguageSpecific] as CheckBox;
        bLanguageSpecific = ckbData.Checked;
        cbxData = htUI[Exchange.Language] as ComboBox;
        sLanguage = cbxData.Text;

        ckbData = htUI[Exchange.Default] as CheckBox;
        bDefault = ckbData.Checked;

        cklbData = htUI[Exchange.Diagrams] as CheckedListBox;
        // The table is rebuilt from the checked items only. A duplicate metaclass among the items
        // would make Add throw.
        htDiagram.Clear();
        for (int i = 0; i < cklbData.Items.Count; i++)
        {
          if (cklbData.GetItemChecked(i))
          {
            MetaclassItem item = cklbData.Items[i] as MetaclassItem;
            htDiagram.Add(item.Metaclass, "");
          }
        }
        
        cklbData = htUI[Exchange.Shapetypes] as CheckedListBox;
        htShapetype.Clear();
        for (int i = 0; i < cklbData.Items.Count; i++)
        {
          if (cklbData.GetItemChecked(i))
          {
            MetaclassItem item = cklbData.Items[i] as MetaclassItem;
            htShapetype.Add(item.Metaclass, "");
          }
        }        
      }
      //---------
      
      /// <summary>
      /// The UPID of this templet. This member is not accessible from the UI.
      /// It will be generate for every new pattern.
      /// </summary>
      public string UPID
      {
        get { return sUpid; }
      }
      
      /// <summary>
      /// Gets or sets the file name for templet.
      /// </summary>
      public string FileName
      {
        get { return sFileName; }
        set { sFileName = value; }
      }

      /// <summary>
      /// Gets the name of the templet.
      /// </summary>
      public string Name
      {
        get { return sName; }
      }
      
      /// <summary>
      /// Gets the description of the templet.
      /// </summary>
      public string Description
      {
        get { return sDescription; }
      }
      
      /// <summary>
      /// Gets the goal of the templet.
      /// </summary>
      public PatternGoal Goal
      {
        get { return enGoal; }
      }
      
      /// <summary>
      /// Gets the category of the templet.
      /// </summary>
      public PatternCategory Category
      {
        get { return enCategory; }
      }
      
      /// <summary>
      /// Indicate whether the pattern is language specific or not.
      /// </summary>
      public bool LanguageSpecific
      {
        get { return bLanguageSpecific; }
      }
     
      /// <summary>
      /// Gets the programming language name which is language specific for the templet.
      /// </summary>
      public string Language
      {
        get { return sLanguage; }
      }

      /// <summary>
      /// Indicates whether the templete is default or not.
      /// </summary>
      public bool Default
      {
        get { return bDefault; }
      }

      /// <summary>
      /// Returns a hashtable containing the diagram metaclasses which are
      /// relevant for the underlying pattern.
      /// </summary>
      public Hashtable Diagrams
      {
        get { return htDiagram; }
      }
      
      /// <summary>
      /// Returns a hashtable containing the metaclasses of all entities used in
      /// the underlying pattern.
      /// </summary>
      public Hashtable Shapetypes
      {
        get { return htShapetype; }
      }
    } // General
    //-----------------------------------------------

    /// <summary>
    /// Data class for the design tree. Prepresents a node in this tree.
    /// </summary>
    public class DesignTreeNode
    {
      /// <summary>
      /// These kinds distinguish the root folders of the design tree from the entries placed under
      /// them.
      /// </summary>
      public enum Kind 
      {
        TempletRoot,
        InputRoot, 
        OutputRoot, 
        LocalRoot, 
        StatementRoot, 
        Input, 
        Output, 
        Local, 
        Statement,
        StatementProperty
      }
      //---------
      private Kind enKind;
      /// <summary>
      /// The type of this object depends on the kind, for example a statement or a statement
      /// property.
      /// </summary>
      private object objData;
      //---------
      public DesignTreeNode(Kind enKind,object objData)
      {
        this.enKind = enKind;
        this.objData = objData;
      }
      //-----------------------------------------------

      /// <summary>
      /// The kind of this node.
      /// </summary>
      public Kind NodeKind
      {
        get { return enKind; }
      }        
      
      /// <summary>
      /// The business data of the represented node.
      /// </summary>
      public object Data
      {
        get { return objData; }
      }
    } // DesignTreeNode
    //-----------------------------------------------
    
    /// <summary>
    /// Base class for templet variables.
    /// </summary>
    public class DTVariable
    {
      /// <summary>
      /// Stores the name of a templet variable. These names are unique in a templet.
      /// </summary>
      private string sName;

      /// <summary>
      /// Stores the type of a templet variable. Supported types are Boolean, Char,
      /// Float, Integer, and String.
      /// </summary>
      private TempletVariableType enType;
      //---------
      public DTVariable(string sName)
      {
        this.sName = sName;
        // New variables default to the String type.
        this.enType = TempletVariableType.TVT_String;
      }
			//-----------------------------------------------

      /// <summary>
      /// Returns the name of the variable.
      /// </summary>
      public string Name
      {
        get { return sName; }
        set { sName = value; }
      }

      /// <summary>
      /// Returns the type of the variable.
      /// </summary>
      public TempletVariableType Type
      {
        get { return enType; }
        set { enType = value; }
      }

    } // DTVariable
    //-----------------------------------------------

    /// <summary>
    /// Special data class for templet inputs.
    /// </summary>
    public class DTInput : DTVariable
    {
      /// <summary>
      /// Defines the display name of this input.
      /// </summary>
      private string sDisplayName;

      /// <summary>
      /// Defines the description of this input. This description explain the purpose
      /// of the input.
      /// </summary>
      private string sDescription;

      /// <summary>
      /// Defines the value of the input. String representation of the input value.
      /// </summary>
      private string sValue;

      /// <summary>
      /// Defines the default value of the input. String representation of the
      /// input value, which is used, if there is now value specified by the instantiator 
      /// of the templet.
      /// </summary>
      private string sDefaultValue;
      //---------
      public DTInput(string sName) : base(sName)
      {
        // The defaults for display name and description come from the resources of the calling
        // assembly.
        IResProvider resProvider =
          ResourcesAccess.ResManager.CallerResourceProvider();
        sDisplayName = resProvider.GetString("CTWData.DisplayName");
        sDescription = resProvider.GetString("CTWDataDescription");
        sValue = "";
        sDefaultValue = "";
      }
			//-----------------------------------------------

      public string DisplayName
      {
        get { return sDisplayName; }
        set { sDisplayName = value; }
      }

      public string Description
      {
        get { return sDescription; }
        set { sDescription = value; }
      }

      public string Value
      {
        get { return sValue; }
        set { sValue = value; }
      }

      public string DefaultValue
      {
        get { return sDefaultValue; }
        set { sDefaultValue = value; }
      }
    } // DTInput
    //-----------------------------------------------

    /// <summary>
    /// Special data class for templet outputs.
    /// </summary>
    public class DTOutput : DTVariable
    {
      //---------
      public DTOutput(string sName) : base(sName)
      {
      }
    } // DTOutput
    //-----------------------------------------------

    /// <summary>
    /// Data class for a statement. A templet statement represents templet
    /// commands which the user can apply to the pattern.
    /// </summary>
    public class DTStatement
    {
      /// <summary>
      /// Stores the type of the statement.
      /// </summary>
      private TempletStatementAction enType;
      /// <summary>
      /// This is the statement's sequence number within the templet.
      /// </summary>
      private int nNumber;
      /// <summary>
      /// List of properties.
      /// </summary>
      private ArrayList objProperties = new ArrayList();
      //---------
      public DTStatement()
      {
        this.enType = TempletStatementAction.Create;
        // Numbering starts at 10, apparently leaving room to insert statements in between.
        this.nNumber = 10; // start command numbering with 10
      }
			//-----------------------------------------------

      /// <summary>
      /// Returns the type of the statement.
      /// </summary>
      public TempletStatementAction Type
      {
        get { return enType; }
        set { enType = value; }
      }

      /// <summary>
      /// Returns the number of this statement.
      /// </summary>
      public int Number
      {
        get { return nNumber; }
        set { nNumber = value; }
      }
			//-----------------------------------------------

      /// <summary>
      /// Gets the number of properties.
      /// </summary>
      public int getPropertyCount()
      {
        return objProperties.Count;
      }
			//-----------------------------------------------

      /// <summary>
      /// Gets the property nIndex.
      /// </summary>
      /// <param name="nIndex">The index of the property.</param>
      public DTStatementProperty getProperty(int nIndex)
      {
        // An index outside 0 to getPropertyCount()-1 makes ArrayList throw
        // ArgumentOutOfRangeException.
        return objProperties[nIndex] as DTStatementProperty;
      }
			//-----------------------------------------------


      /// <summary>
      /// Adds a property.
      /// </summary>
      /// <param name="objProperty">The property to add.</param>
      public void AddProperty(DTStatementProperty objProperty)
      {
        objProperties.Add(objProperty);
      }
			//-----------------------------------------------

      /// <summary>
      /// Clears the property list.
      /// </summary>
      public void Clear()
      {
        objProperties.Clear();
      }
    } // DTStatement
    //-----------------------------------------------
    
    /// <summary>
    /// Data class for a statement property.
    /// </summary>
    public class DTStatementProperty
    {
      public enum Kind
      {
        In,
        Out
      }
      //---------
      /// <summary>
      /// The name of this statement property. If the type of this statement
      /// property is In this string contains the name of the corresponding
      /// attribute of the statement. If the Kind is Out this string contains
      /// the name of the templet variable to write.
      /// </summary>
      private string sName;

      /// <summary>
      /// For an In property this holds the attribute value. For an Out property it holds the
      /// variable that receives the result.
      /// </summary>
      private string sValue;
      private Kind enType;
			//-----------------------------------------------

      /// <summary>
      /// The standard constructor.
      /// </summary>
      public DTStatementProperty()
      {
        sName = "";
        sValue = "";
        enType = Kind.In;
      }
      //---------
      public string Name
      {
        get { return sName; }
        set { sName = value; }
      }
      public string Value
      {
        get { return sValue; }
        set { sValue = value; }
      }
			//-----------------------------------------------

      /// <summary>
      /// Gets or sets the kind of this statement property.
      /// </summary>
      public Kind Type
      {
        get { return enType; }
        set { enType = value; }
      }
    } // DTStatementProperty
  }
}

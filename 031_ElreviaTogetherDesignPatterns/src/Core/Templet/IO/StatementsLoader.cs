/*
 * Reads the stmt items of the templet's first body section into TempletStatement objects. For each
 * item, LoadStatement checks the action name, the uniqueness of the number attribute and the
 * useExistent flag, then collects in-properties and out-properties. The statement is added to the
 * templet only when all of these succeed. The first statement that fails stops Load; statements
 * before it stay added, and the error is recorded on the context.
 */
using Elrevia.Together.Core.Util.XmlUtil;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;

namespace Elrevia.Together.DesignPatterns.Core.Templet.IO
{
  internal class StatementsLoader
  {
    private TempletContext m_objContext;
    private TempletImpl m_objTemplet;

    public StatementsLoader(TempletContext objContext, TempletImpl objTemplet)
    {
      m_objContext = objContext;
      m_objTemplet = objTemplet;
    }


    public bool Load(XDocNode xmlParent)
    {
      bool bSuccess = true;

      // A templet with no body section has no statements and still counts as success.
      XDocNodes col = xmlParent.GetChilds("body");
      if (col.Count > 0)
      {
        XDocNode nodeSection = col[0];

        col = nodeSection.GetChilds("stmt");
        for (int i = 0; i < col.Count; i++)
        {
          XDocNode nodeItem = col[i];
          if (!LoadStatement(nodeItem))
          {
            bSuccess = false;
            break;
          }
        }
      }

      return bSuccess;
    }


    private bool LoadStatement(XDocNode nodeItem)
    {
      bool bSuccess = false;

      string sAction = nodeItem.GetAttribute("action", "");
      if (!TempletDataConverter.IsValidAction(sAction))
      {
        m_objContext.appendError(TempletErrorType.Loader,
          DPResources.GetString("$error_statement_action", sAction),
          "",
          sAction);
      }
      else
      {
        TempletStatementAction enAction = TempletDataConverter.Str2Action(sAction);

        // A missing number attribute is read as an empty string and checked like any other number.
        string sNumber = nodeItem.GetAttribute("number", "");
        if (m_objTemplet.IsStatementExist(sNumber))
        {
          m_objContext.appendError(TempletErrorType.Loader,
              DPResources.GetString("$error_statement_dupnumber", sNumber),
              "",
              sNumber);
        }
        else
        {
          // Defaults to false when the attribute is absent; only the exact strings true and false
          // are accepted.
          string sUseExistent = nodeItem.GetAttribute("useExistent", "false");
          if (!TempletDataConverter.IsValidUseExistent(sUseExistent))
          {
            m_objContext.appendError(TempletErrorType.Loader,
              DPResources.GetString("$error_statement_use_existent", sUseExistent),
              "",
              sUseExistent);
          }
          else
          {
            bool bUseExistent = TempletDataConverter.UseExistent2bool(sUseExistent);

            TempletStatement objStmt = new TempletStatement(enAction, sNumber, bUseExistent, m_objTemplet);

            // Out-properties are read only after all in-properties have loaded. If either step
            // fails, the statement is dropped and never added to the templet.
            if (LoadInPropeties(nodeItem, objStmt))
            {
              if (LoadOutProperties(nodeItem, objStmt))
              {
                m_objTemplet.AddStatement(objStmt);
                bSuccess = true;
              }
            }
          }
        }
      }

      return bSuccess;
    }


    private bool LoadInPropeties(XDocNode nodeItem, TempletStatement objStmt)
    {
      bool bSuccess = true;

      XDocNodes col = nodeItem.GetChilds("in");
      for (int i = 0; i < col.Count; i++)
      {
        XDocNode nodeProp = col[i];

        string sName = nodeProp.GetAttribute("name", "");           

        if (sName.Length == 0)
        {
          m_objContext.appendError(TempletErrorType.Loader,
            DPResources.GetString("$error_stmtprop_name", sName),
            DPResources.GetString("$error_detail_in"), sName);
          bSuccess = false;
          break;
        }
        // Names must be unique within one statement's in-properties; the first empty or repeated
        // name ends that statement's load.
        if (objStmt.getInProperty(sName) != null)
        {
          m_objContext.appendError(TempletErrorType.Loader,
            DPResources.GetString("$error_stmtprop_dupname", sName),
            DPResources.GetString("$error_detail_in"), sName);
          bSuccess = false;
          break;
        }


        // The null default tells an absent value attribute apart from an empty one, so only an
        // absent attribute falls back to the element's content.
        string sValue = nodeProp.GetAttribute("value", null);
        if (sValue == null)
        {


          System.Xml.XmlNode nodeCdata;

          // Example: for <in name="x"><![CDATA[a<b]]></in> the first child is the CDATA node,
          // which has no child, so its own Value a<b is used. When the first child has a child of
          // its own, that grandchild's Value is taken instead.
          nodeCdata = nodeProp.NodeApi.FirstChild;
          if( nodeCdata != null)
          {
            sValue = nodeCdata.FirstChild != null ? nodeCdata.FirstChild.Value : nodeCdata.Value;
          }

          // An element with neither a value attribute nor content yields an empty string, never
          // null.
          if (sValue == null)
          {
            sValue = "";
          }
        }

        TempletStatementProperty objProperty = new TempletStatementProperty(
              sName,
              sValue,
              TempletStatementPropertyKind.In, objStmt);
        objStmt.AddInProperty(objProperty);
      }

      return bSuccess;
    }



    private bool LoadOutProperties(XDocNode nodeItem, TempletStatement objStmt)
    {
      bool bSuccess = true;

      XDocNodes col = nodeItem.GetChilds("out");
      for (int i = 0; i < col.Count; i++)
      {
        XDocNode nodeProp = col[i];

        string sName = nodeProp.GetAttribute("name", "");

        if (sName.Length == 0)
        {
          m_objContext.appendError(TempletErrorType.Loader,
            DPResources.GetString("$error_stmtprop_name", sName),
            DPResources.GetString("$error_detail_out"),
            sName);
          bSuccess = false;
          break;
        }
        if (objStmt.getOutProperty(sName) != null)
        {
          m_objContext.appendError(TempletErrorType.Loader,
            DPResources.GetString("$error_stmtprop_dupname", sName),
            DPResources.GetString("$error_detail_out"),
            sName);
          bSuccess = false;
          break;
        }

        // Out-properties take their value only from the attribute, empty when absent; element
        // content is not read.
        string sValue = nodeProp.GetAttribute("value", "");

        TempletStatementProperty objProperty = new TempletStatementProperty(
              sName,
              sValue,
              TempletStatementPropertyKind.Out, objStmt);
        objStmt.AddOutProperty(objProperty);
      }

      return bSuccess;
    }
  }
}

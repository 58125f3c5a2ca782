/*
 * Loads a templet definition from the XML file named by its registry item. Load first checks that
 * the file exists and has a templet element under the root. It then runs the input, output, local
 * and statement loaders on that element in that order, each only if the one before succeeded, all
 * reporting into the same context. A properties table named after the file without its extension
 * is opened first and handed to the input loader for resolving $-keys. ExtractDisplayNames does
 * the reverse, moving display texts from the XML into such a properties file.
 */
using System;
using System.Collections;
using System.IO;

using Elrevia.Together.Core.Util.XmlUtil;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.Core.Registry.IO;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;

namespace Elrevia.Together.DesignPatterns.Core.Templet.IO
{
  internal class TempletLoader
  {
    private TempletContext m_objContext;
    private TempletImpl m_objTemplet;

    public TempletLoader(TempletContext objContext, TempletImpl objTemplet)
    {
      m_objContext = objContext;
      m_objTemplet = objTemplet;
    }


    public bool Load()
    {
      bool bSuccess = false;

      // When the file is missing, Load returns false without throwing, and the error goes to the
      // context.
      string sFileName = m_objTemplet.RegistryItem.Path;
      if (!File.Exists(sFileName))
      {
        m_objContext.appendError(TempletErrorType.Loader, 
          DPResources.GetString("$error_bad_file", sFileName), "", sFileName);
      }
      else
      {
        // Example: the path pattern.xml gives the base name pattern, which ExtendedProperties
        // receives.
        string sPropFileName = sFileName.Substring(0, sFileName.LastIndexOf("."));
        Hashtable htLocalProperties = new ExtendedProperties(sPropFileName);

        XDocument xml = new XDocument(sFileName);
        // Only the first templet element is read; any further ones are ignored.
        XDocNodes col= xml.Root.GetChilds("templet");
        if (col.Count == 0)
        {
          m_objContext.appendError(TempletErrorType.Loader, 
            DPResources.GetString("$error_bad_file_format", sFileName), DPResources.GetString("$error_bad_file_format_root_tag"), sFileName);
        }
        else
        {
          XDocNode nodeTemplet = col[0];

          // The chain below stops at the first loader that reports failure, leaving bSuccess
          // false.
          InputParametersLoader objInputParametersLoader=new InputParametersLoader(m_objContext, m_objTemplet, htLocalProperties);
          if (objInputParametersLoader.Load(nodeTemplet))
          {
            OutputParametersLoader objOutputParametersLoader=new OutputParametersLoader(m_objContext, m_objTemplet);
            if (objOutputParametersLoader.Load(nodeTemplet))
            {
              LocalVariablesLoader objLocalVariablesLoader=new LocalVariablesLoader(m_objContext, m_objTemplet);
              if (objLocalVariablesLoader.Load(nodeTemplet))
              {
                StatementsLoader objStmtLoader=new StatementsLoader(m_objContext, m_objTemplet);
                if (objStmtLoader.Load(nodeTemplet))
                {
                  bSuccess = true;
                }
              }
            }
          }
        }
      }

      return bSuccess;
    }


    private void ExtractDisplayNames(XDocument objContent, Hashtable htProperties, string sFileNameNoExt)
    {
      // Does nothing when the properties table already holds entries, so texts are extracted only
      // for a templet that has none.
      if (htProperties.Count != 0)
      {
        return;
      }

      try
      {
        // The properties file is named after the templet file without its extension, the same base
        // name Load opens.
        StreamWriter objWriter = new StreamWriter(sFileNameNoExt + ".properties");


        XDocNodes col = objContent.Root.GetChilds("patternheader");
        col = col[0].GetChilds();
        for (int i = 0; i < col.Count; i++)
        {
          XDocNode node = col[i];
          string sName = node.Name;

          // The header's name and description values are written as $name and $description
          // entries, and each XML attribute is replaced by its key.
          if ("name".Equals(sName))
          {
            string sValue = node.GetAttribute("value");
            node.SetAttribute("value", "$name");

            // Carriage returns, line feeds and NUL become character references so each entry stays
            // on one line. For example, a description of a, newline, b is written as $description
            // = a&#xA;b.
            if (sValue.IndexOf('\r') >= 0)
            {
              sValue = sValue.Replace('\r'.ToString(), "&#xD;");
            }

            if (sValue.IndexOf('\n') >= 0)
            {
              sValue = sValue.Replace('\n'.ToString(), "&#xA;");
            }

            if (sValue.IndexOf('\0') >= 0)
            {
              sValue = sValue.Replace('\0'.ToString(), "&#x0;");
            }

            objWriter.WriteLine("$name = " + sValue);
          }

          if ("description".Equals(sName))
          {
            string sValue = node.GetAttribute("value");
            node.SetAttribute("value", "$description");
            if (sValue.IndexOf('\r') >= 0)
            {
              sValue = sValue.Replace('\r'.ToString(), "&#xD;");
            }

            if (sValue.IndexOf('\n') >= 0)
            {
              sValue = sValue.Replace('\n'.ToString(), "&#xA;");
            }

            if (sValue.IndexOf('\0') >= 0)
            {
              sValue = sValue.Replace('\0'.ToString(), "&#x0;");
            }

            objWriter.WriteLine("$description = " + sValue);
          }
        }


        col = objContent.Root.GetChilds("templet");
        col = col[0].GetChilds("input");
        col = col[0].GetChilds();
        for (int i = 0; i < col.Count; i++)
        {
          XDocNode node = col[i];

          string sName = node.GetAttribute("name");

          string sDisplayName = node.GetAttribute("displayname");
          // For an input parameter named count, the attribute becomes $count.displayname, the same
          // key InputParametersLoader looks up when it sees a leading $.
          node.SetAttribute("displayname", "$" + sName + ".displayname");
          objWriter.WriteLine("$" + sName + ".displayname = " + sDisplayName);

          string sDescription = node.GetAttribute("description");
          node.SetAttribute("description", "$" + sName + ".description");
          objWriter.WriteLine("$" + sName + ".description = " + sDescription);
        }


        objWriter.Close();
        // The XML is saved only after the whole properties file is written; any exception along
        // the way is caught and ends the extraction.
        objContent.Save();
      }
      catch (Exception)
      {
      }
    }
  }
}

/*
 * Loads the input section's parameter items into the templet as TempletInputParameter objects.
 * Each item needs a non-empty name that the templet does not already report as existing, and a
 * type that TempletDataConverter accepts. The first failed check is reported as a loader error and
 * stops the load. Display name and description may be $-keys, resolved through the local
 * properties table the caller supplies.
 */
using System;
using System.Collections;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;

namespace Elrevia.Together.DesignPatterns.Core.Templet.IO
{
  internal class InputParametersLoader : AbstractVariableLoader
  {
    /// <summary>
    /// Key-to-text table read from the templet's properties file, used to resolve $-prefixed
    /// display names and descriptions.
    /// </summary>
    private Hashtable m_htLocalProperties;

    public InputParametersLoader(TempletContext objContext,
      TempletImpl objTemplet,
      Hashtable htLocalProperties) :
      base(objContext,
      objTemplet,
      "input",
      "parameter",
      new string[] { "name", "type", "defaultvalue", "displayname", "description", "valid" })
    {
      m_htLocalProperties = htLocalProperties;
    }


    protected override bool DoValidate()
    {
      bool bSuccess = false;

      string sName = Values["name"];
      // Checks run in the order name, uniqueness, type, and only the first failure is reported. A
      // missing name attribute arrives as an empty string, so it fails here.
      if (sName.Length == 0)
      {
        ContextRef.appendError(TempletErrorType.Loader,
          DPResources.GetString("$error_parameter_name", sName),
          DPResources.GetString("$error_detail_input"),
          "");
      }
      else if (TempletRef.IsIdentifierExist(sName))
      {
        ContextRef.appendError(TempletErrorType.Loader,
          DPResources.GetString("$error_parameter_dubname", sName),
          DPResources.GetString("$error_detail_input"), sName);
      }
      else
      {

        string sType = Values["type"];
        if (!TempletDataConverter.IsValidVariableType(sType))
        {
          ContextRef.appendError(TempletErrorType.Loader,
            DPResources.GetString("$error_parameter_type", sType),
            DPResources.GetString("$error_detail_input"), sType);
        }
        else
        {
          bSuccess = true;
        }
      }

      return bSuccess;
    }


    protected override void DoAddItem()
    {
      string sName = Values["name"];
      string sType = Values["type"];
      TempletVariableType enType = TempletDataConverter.Str2VariableType(sType);
      string sDefaultValue = Values["defaultvalue"];
      
      string sDisplayName = Values["displayname"];
      if (sDisplayName != null)
      {
        // Example: a displayname of $count.displayname is replaced by that key's text when the
        // table has the key; otherwise the $-string itself is kept.
        if (sDisplayName.StartsWith("$"))
        {
          if (m_htLocalProperties.Contains(sDisplayName))
          {
            sDisplayName = m_htLocalProperties[sDisplayName] as string;
          }
        }
      }

      string sDescription = Values["description"];
      if (sDescription != null)
      {
        if (sDescription.StartsWith("$"))
        {
          if (m_htLocalProperties.Contains(sDescription))
          {
            sDescription = m_htLocalProperties[sDescription] as string;
          }
        }
      }

      string sValid = Values["valid"];


      // The default value and valid attributes are passed through as read, and are empty when
      // absent.
      TempletInputParameter objParameter=new TempletInputParameter(sName, enType,sDisplayName, sDescription, sDefaultValue, sValid);
      TempletRef.AddInputParameter(objParameter);
    }
  }
}

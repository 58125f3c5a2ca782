/*
 * Loads the output section's parameter items, each with a name and a type, into the templet as
 * TempletOutputParameter objects. Validation follows the input loader: the name must be non-empty
 * and unused, and TempletDataConverter must know the type. The first failure is reported under the
 * output detail text and ends the load.
 */
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;

namespace Elrevia.Together.DesignPatterns.Core.Templet.IO
{
  internal class OutputParametersLoader : AbstractVariableLoader
  {
    public OutputParametersLoader(TempletContext objContext,
      TempletImpl objTemplet) :
      base(objContext,
      objTemplet,
      "output",
      "parameter",
      new string[] { "name", "type" })
    {
    }


    protected override bool DoValidate()
    {
      bool bSuccess = false;

      string sName = Values["name"];
      // The name checks come before the type check, so at most one error is reported per item.
      if (sName.Length == 0)
      {
        ContextRef.appendError(TempletErrorType.Loader,
          DPResources.GetString("$error_parameter_name", sName),
          DPResources.GetString("$error_detail_output"),
          "");
      }
      else if (TempletRef.IsIdentifierExist(sName))
      {
        ContextRef.appendError(TempletErrorType.Loader,
          DPResources.GetString("$error_parameter_dubname", sName),
          DPResources.GetString("$error_detail_output"), sName);
      }
      else
      {
        string sType = Values["type"];
        if (!TempletDataConverter.IsValidVariableType(sType))
        {
          ContextRef.appendError(TempletErrorType.Loader,
            DPResources.GetString("$error_parameter_type", sType),
            DPResources.GetString("$error_detail_output"), sType);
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
      // The type string already passed DoValidate, so Str2VariableType finds it in the table.
      TempletVariableType enType = TempletDataConverter.Str2VariableType(sType);

      TempletOutputParameter objParameter=new TempletOutputParameter(sName, enType);
      TempletRef.AddOutputParameter(objParameter);
    }
  }
}

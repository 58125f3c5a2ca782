/*
 * Loads the locals section's local items, each with a name and a type, into the templet as
 * TempletVariable objects. An item is reported as a loader error, and later items are not loaded,
 * when its name is empty, when the templet reports the name as existing, or when
 * TempletDataConverter rejects its type.
 */
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;

namespace Elrevia.Together.DesignPatterns.Core.Templet.IO
{
  internal class LocalVariablesLoader : AbstractVariableLoader
  {
    public LocalVariablesLoader(TempletContext objContext,
      TempletImpl objTemplet) :
      base(objContext,
      objTemplet,
      "locals",
      "local",
      new string[] { "name", "type" })
    {
    }


    protected override bool DoValidate()
    {
      bool bSuccess = false;

      string sName = Values["name"];
      // An absent name attribute is an empty string here, so this check catches it.
      if (sName.Length == 0)
      {
        ContextRef.appendError(TempletErrorType.Loader,
          DPResources.GetString("$error_variable_name", sName),
          DPResources.GetString("$error_detail_local"),
          "");
      }
      else if (TempletRef.IsIdentifierExist(sName))
      {
        ContextRef.appendError(TempletErrorType.Loader,
          DPResources.GetString("$error_variable_dupname", sName),
          DPResources.GetString("$error_detail_local"),
          sName);
      }
      else
      {

        string sType = Values["type"];
        if (!TempletDataConverter.IsValidVariableType(sType))
        {
          ContextRef.appendError(TempletErrorType.Loader,
            DPResources.GetString("$error_variable_type", sType),
            DPResources.GetString("$error_detail_local"),
            sType);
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
      // DoValidate has already accepted this type string, so the lookup finds a value.
      TempletVariableType enType = TempletDataConverter.Str2VariableType(sType);
      TempletVariable objVariable = new TempletVariable(sName, enType);
      TempletRef.AddVariable(objVariable);
    }
  }
}

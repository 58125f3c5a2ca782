/*
 * Executes a modify statement. It takes the Entity held by the statement's parent in-property and
 * writes each remaining in-property onto it through PropertyFactory, using the short name that
 * CompilerTables returns. It then publishes the entity as the Result out-property and as the
 * context's CreatedElement. DoExecute runs these steps in that order and keeps the entity in a
 * field that SetOutPropeties reads. A missing or non-entity parent is reported as an executor
 * error, and DoExecute then returns false.
 */
using System;
using System.Text;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.Core.Code;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Engine.Executors
{
  internal class ModifyStatementExecutor : AbstractStatementExecutor
  {

    /// <summary>
    /// Set by DoExecute from the parent in-property. SetOutPropeties reads it, so it must run only
    /// after this field is assigned.
    /// </summary>
    private Entity m_objEntity;
    private string m_sMetaclass;

    public ModifyStatementExecutor(TempletStatement objStatement) : base(objStatement)
    {
    }

    protected internal override bool DoExecute()
    {
      bool bSuccess = false;

      // Single-pass loop: each break leaves early after an error with bSuccess still false, and
      // the final break ends the pass after success.
      while (true)
      {
        // Locate an element.
        ITempletStatementProperty objParent = Statement.getInProperty("parent");
        if (objParent == null)
        {
          Statement.Context.appendError(TempletErrorType.Executor,
            DPResources.GetString("$error_bad_value"),
            "parent",
            Statement.Number);
          break;
        }
        m_objEntity = objParent.Operation.Value.Value as Entity;
        if (m_objEntity == null)
        {
          Statement.Context.appendError(TempletErrorType.Executor,
            DPResources.GetString("$error_bad_value"),
            "parent",
            Statement.Number);
          break;
        }
        m_sMetaclass = m_objEntity.getUniqueName().getMetaclass();


        // Modify properties of the element.
        for (int i = 0; i < Statement.InPropertyCount && !bSuccess; i++)
        {
          ITempletStatementProperty objStmtProperty = Statement.getInProperty(i);

          if (objStmtProperty.Kind != TempletStatementPropertyKind.In)
          {
            continue;
          }
          // These in-properties are not written to the entity as element properties; parent was
          // already used to find the entity.
          if (objStmtProperty.Name.Equals("shapetype") ||
            objStmtProperty.Name.Equals("parent") ||
            objStmtProperty.Name.Equals("client") ||
            objStmtProperty.Name.Equals("supplier"))
          {
            continue;
          }
          // The value is taken as a string; a value of any other type becomes null here.
          string sPropertyValue = objStmtProperty.Operation.Value.Value as string;

          string sPropertyShortName = CompilerTables.GetElementPropertyName(objStmtProperty.Name);

          // A failure on one property, whether thrown here or by PropertyFactory, is caught below.
          // The loop then goes on with the next property, so the statement as a whole still
          // succeeds.
          try
          {
            if (sPropertyShortName == null)
            {
              throw new Exception("Unsupported property " + objStmtProperty.Name);
            }
            int nRetCode = PropertyFactory.SetPropertyValue(m_objEntity, sPropertyShortName, sPropertyValue);
            // A negative return code from PropertyFactory marks a failed set.
            if (nRetCode < 0)
            {
              throw new Exception("Cannot set property " + objStmtProperty.Name + '(' + sPropertyShortName + ')' + "=" + sPropertyValue + System.Environment.StackTrace.ToString());
            }

            bool bSetOk = sPropertyValue.Equals(PropertyFactory.GetPropertyValue(m_objEntity, sPropertyShortName));
          }
          catch (Exception)
          {
          }
        }

        // Reached only once the entity is resolved, so this path never writes null to Result or
        // CreatedElement.
        SetOutPropeties();

        Statement.Context.CreatedElement = m_objEntity;
        bSuccess = true;

        break;
      }

      return bSuccess;
    }


    private void SetOutPropeties()
    {
      ITempletStatementProperty objStmtProperty = Statement.getOutProperty("Result");
      if (objStmtProperty != null)
      {
        objStmtProperty.Operation.Value.Value = m_objEntity;
      }
    }

  }
}

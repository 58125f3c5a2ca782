/*
 * Assigns the first in-property to the first out-property once their types match. With UseExistent
 * it appends instead: model elements are copied into a new array one longer with the input last,
 * and strings are joined with commas, so "a" plus "b" gives "a,b" while an empty or null target
 * gives just "b". Otherwise the value is replaced.
 */
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Engine.Executors
{
	internal class LetStatementExecutor : AbstractStatementExecutor
	{
		public LetStatementExecutor(TempletStatement objStatement)
			: base(objStatement)
		{
			;
		}

		protected internal override bool DoExecute()
		{
			bool isExecSucc = false;

			ITempletStatementProperty inProp = Statement.getInProperty(0);
			ITempletStatementProperty outProp = Statement.getOutProperty(0);
			// Mismatched types record an error and leave the target unchanged.
			if (inProp.Operation.Value.ValueType != outProp.Operation.Value.ValueType)
			{
				Statement.Context.appendError(TempletErrorType.Executor, DPResources.FormatString("$error_bad_assign_type"), "", Statement.Number);
				return isExecSucc;
			}

			if (Statement.UseExistent)
			{
				if (TempletVariableType.TVT_ModelElement.Equals(outProp.Operation.Value.ValueType))
				{
					object[] modelElemVal = outProp.Operation.Value.Values;
					Element[] newValues = new Element[modelElemVal.Length + 1];
					for (int idx = 0; idx < modelElemVal.Length; ++idx)
					{
						newValues[idx] = modelElemVal[idx] as Element;
					}

					newValues[newValues.Length - 1] = inProp.Operation.Value.Value as Element;
					outProp.Operation.Value.Value = newValues;
				}
				else
				{
					string strVal = outProp.Operation.Value.Value as string;
					if (strVal == null)
					{
						strVal = "";
					}
					if (strVal.Length > 0)
					{
						strVal += ",";
					}

					strVal += inProp.Operation.Value.Value.ToString();
					outProp.Operation.Value.Value = strVal;
				}
			}
			else
			{
				outProp.Operation.Value.Value = inProp.Operation.Value.Value;
			}

			isExecSucc = true;

			return isExecSucc;
		}
	}
}

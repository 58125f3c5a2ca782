/*
 * Evaluates an ifdef condition. A null or blank string, or a null model element, makes Next answer
 * End so the block is skipped; any other value, or any other value type, lets execution go on to
 * the next statement. The flag is reset on every execution, so an earlier outcome does not carry
 * over.
 */
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Engine.Executors
{
	using System;

	internal class IfDefStatementExecutor : AbstractStatementExecutor
	{
		private bool isIfSkip = false;

		public IfDefStatementExecutor(TempletStatement objStatement)
			: base(objStatement)
		{
			;
		}

		public override TempletNextStatement Next {
			get {
				if (this.isIfSkip)
				{
					return TempletNextStatement.End;
				}

				return TempletNextStatement.Next;
			}
		}

		protected internal override bool DoExecute()
		{
			ITempletStatementProperty inProp = this.Statement.getInProperty(0);
			this.isIfSkip = false;
			if (TempletVariableType.TVT_String.Equals(inProp.Operation.Value.ValueType))
			{
				string strVal = inProp.Operation.Value.Value as string;
				if (strVal == null || strVal.Trim().Length == 0)
				{
					this.isIfSkip = true;
				}
			}
			else if (TempletVariableType.TVT_ModelElement.Equals(inProp.Operation.Value.ValueType))
			{
				object wrapper = inProp.Operation.Value.Value;
				if (wrapper == null)
				{
					this.isIfSkip = true;
				}
			}

			return true;
		}
	}
}

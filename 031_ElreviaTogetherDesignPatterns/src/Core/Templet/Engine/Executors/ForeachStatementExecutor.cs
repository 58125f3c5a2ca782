/*
 * Drives a foreach loop over a list built on the first pass from the first in-property, assigning
 * one item per execution to the first out-property. Each DoExecute advances iterIndex. Next
 * reports End once the index runs past the list and resets the state, so the loop can start again
 * when it is reached later.
 */
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Engine.Executors
{
	using System.Collections;
	using Elrevia.Together.OpenAPI3.Model.Elements;

	internal class ForeachStatementExecutor : AbstractStatementExecutor
	{
		private ArrayList iterObjs;
		/// <summary>
		/// Starts at -1 because DoExecute increments before reading, so the first pass uses item 0.
		/// </summary>
		private int iterIndex = -1;

		public ForeachStatementExecutor(TempletStatement objStatement)
			: base(objStatement)
		{
			return;
		}

		private bool CollectSubElements()
		{
			if (this.iterObjs != null)
			{
				return true;
			}

			this.iterObjs = new ArrayList();
			ITempletStatementProperty inProp = this.Statement.getInProperty(0);
			if (TempletVariableType.TVT_String.Equals(inProp.Operation.Value.ValueType))
			{
				object[] subEntity = inProp.Operation.Value.Values;
				if (subEntity != null && subEntity.Length > 1)
				{
					for (int idx = 0; idx < subEntity.Length; ++idx)
					{
						this.iterObjs.Add(subEntity[idx]);
					}
				}
				else
				{
					string value = inProp.Operation.Value.Value as string;
					if (value.Trim().Length > 0)
					{
						// A single string is split on commas and semicolons and each piece is
						// trimmed, so "a, b;c" gives a, b and c. A blank string gives no items,
						// and the loop ends at once.
						string[] strArray = value.Split(',', ';');
						foreach (string str in strArray)
						{
							this.iterObjs.Add(str.Trim());
						}
					}
				}
			}
			else if (TempletVariableType.TVT_ModelElement.Equals(inProp.Operation.Value.ValueType))
			{
				object[] subEntity = inProp.Operation.Value.Values;
				for (int idx = 0; idx < subEntity.Length; ++idx)
				{
					this.iterObjs.Add(subEntity[idx]);
				}
			}

			return true;
		}

		public override TempletNextStatement Next {
			get {
				if (this.iterObjs == null || this.iterIndex >= this.iterObjs.Count)
				{
					// Clearing the list makes the next entry into the loop rebuild it from the
					// current input.
					this.iterObjs = null;
					this.iterIndex = -1;
					return TempletNextStatement.End;
				}

				return TempletNextStatement.Next;
			}
		}

		protected internal override bool DoExecute()
		{
			++this.iterIndex;
			if (!this.CollectSubElements())
			{
				this.Statement.Context.appendError(TempletErrorType.Executor, DPResources.FormatString("$error_bad_enumeration"), "", this.Statement.Number);
				return false;
			}

			if (this.iterObjs == null || this.iterIndex >= this.iterObjs.Count)
			{
				return true;
			}

			ITempletStatementProperty inProp = this.Statement.getInProperty(0);
			ITempletStatementProperty outProp = this.Statement.getOutProperty(0);
			if (inProp.Operation.Value.ValueType != outProp.Operation.Value.ValueType)
			{
				this.Statement.Context.appendError(TempletErrorType.Executor, DPResources.FormatString("$error_bad_assign_type"), "", this.Statement.Number);
				// Moving the index past the end makes Next report End.
				this.iterIndex = this.iterObjs.Count;
				return false;
			}

			outProp.Operation.Value.Value = this.iterObjs[this.iterIndex];

			return true;
		}
	}
}

/*
 * Validates one templet statement by dispatching on its action to a per-action check. Create,
 * Modify and Call first confirm that the required in-properties exist, using the name lists from
 * CompilerTables. They then compile every in-property and out-property through PropertyCompiler,
 * which attaches an operation to each property that passes. Let, Foreach and Ifdef check property
 * counts, compile, and then read the operations those compiles produced, so compiling must come
 * before any Operation access. The end markers only verify that they carry no properties. Failures
 * are reported to the context's compiler and turn the result false.
 */
using System.Resources;
using System.Collections.Specialized;

using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Compiler
{
	/// <summary>
	/// Checks if operation was written correctly: model elements samples belongs to the right kind of operation
	/// </summary>
	internal class StatementCompiler
	{
		private TempletStatement m_statement;

		/// <summary>
		/// Initializes a new instance of the StatementCompiler class
		/// </summary>
		/// <param name="objStatement">Operation to be compiled</param>
		public StatementCompiler(TempletStatement objStatement)
		{
			m_statement = objStatement;
		}

		/// <summary>
		/// Starts compiling
		/// </summary>
		/// <returns>True if the compiling has finished successfully, false otherwise</returns>
		public bool Compile()
		{
			bool result = false;
			// Any action not listed here leaves the result false without reporting an error.
			// CreateDeepSource reports an error explicitly.
			switch(m_statement.Action)
			{
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletStatementAction.Create:
					result = CreateStatementAction();
					break;
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletStatementAction.Modify:
					result = ModifyStatementAction();
					break;
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletStatementAction.Call:
					result = CallStatementAction();
					break;
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletStatementAction.Let:
					result = LetStatementAction();
					break;
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletStatementAction.Foreach:
					result = ForeachStatementAction();
					break;
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletStatementAction.Endforeach:
					result = EndForeachStatementAction();
					break;
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletStatementAction.Ifdef:
					result = IfdefStatementAction();
					break;
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletStatementAction.Endifdef:
					result = EndifdefStatementAction();
					break;
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletStatementAction.CreateDeepSource:
					m_statement.Context.Compiler.ReportErrorMessage("Action not supported yet.",	"",	m_statement.Action.ToString());
					result = false;
					break;
			}
			return result;
		}

		// checks if operation create ok
		private bool CreateStatementAction()
		{
			bool result = false;
			if(CheckInParameters(CompilerTables.GetInNamesForCreate()))
			{
				// Reading the shapetype property directly cannot return null here, because the
				// preceding check has already confirmed "shapetype" is present. The lookup uses
				// the raw property text, so a value that is not a metaclass sample name yields
				// null.
				string metaclass = CompilerTables.GetElementMetaclass(m_statement.getInProperty("shapetype").Value);
				// Link metaclasses must also have client and supplier inputs. For example,
				// shapetype "Association Link" maps to "Association Link", which IsLinkMetaclass
				// accepts, so both names are then required. A null metaclass skips this test,
				// leaving its validation to the per-property compile in CheckIns.
				if(metaclass == null || !CompilerTables.IsLinkMetaclass(metaclass) || CheckInParameters(CompilerTables.GetInNamesForCreateLink()))
				{
					// Short-circuiting means out-properties are compiled only when every
					// in-property compiled.
					if(CheckIns() && CheckOuts())
						result = true;
				}
			}
			return result;
		}

		// checks if operation modify ok
		private bool ModifyStatementAction()
		{
			bool result = false;
			if(CheckInParameters(CompilerTables.GetInNamesForModify()))
			{
				if(CheckIns() && CheckOuts())
					result = true;
			}
			return result;
		}

		// checks if operation call ok
		private bool CallStatementAction()
		{
			bool result = false;
			if(CheckInParameters(CompilerTables.GetInNamesForCall()))
			{
				if(CheckIns() && CheckOuts())
					result = true;
			}
			return result;
		}

		// checks if operation let ok
		private bool LetStatementAction()
		{
			bool result = false;
			// Let needs exactly one source and one destination. Any other count is rejected before
			// anything is compiled.
			if (m_statement.InPropertyCount != 1 || m_statement.OutPropertyCount != 1)
			{
				m_statement.Context.Compiler.ReportErrorMessage(DPResources.GetString("$error_in_required"), 
					m_statement.Number.ToString(), "");
			}
			else if (CheckIns() && CheckOuts())
			{
				// Operation is only read after CheckIns and CheckOuts succeed, since a property
				// receives its operation only when its PropertyCompiler succeeds. For example, a
				// source resolving to TVT_String against a destination of TVT_ModelElement fails
				// the comparison below.
				TempletStatementProperty objInProperty = m_statement.getInProperty(0) as TempletStatementProperty;
				TempletStatementProperty objOutProperty = m_statement.getOutProperty(0) as TempletStatementProperty;
				if (objInProperty.Operation.Value.ValueType != objOutProperty.Operation.Value.ValueType)
				{
					m_statement.Context.Compiler.ReportErrorMessage(DPResources.GetString("$error_bad_let", m_statement.Number.ToString()),
						"", "" + objInProperty.Operation.Value.ValueType + "!=" + objOutProperty.Operation.Value.ValueType);
				}
				else
					result = true;
			}
			return result;
		}

		// checks if operation foreach ok
		private bool ForeachStatementAction()
		{
			// Foreach needs exactly one enumeration input and one current-item output. Counts are
			// checked before compiling so that the index-0 accesses below are valid.
			if (m_statement.InPropertyCount != 1 || m_statement.OutPropertyCount != 1)
			{
				m_statement.Context.Compiler.ReportErrorMessage(DPResources.GetString("$error_in_required"), 
					m_statement.Number.ToString(), "");
				return false;
			}

			if (!CheckIns())
				return false;

			if (!CheckOuts())
				return false;

			TempletStatementProperty objInProperty = m_statement.getInProperty(0) as TempletStatementProperty;
			TempletStatementProperty objOutProperty = m_statement.getOutProperty(0) as TempletStatementProperty;
			// Both operation types come from PropertyCompiler's mapping of statement action and
			// property kind. The error detail lists both types found.
			if(!objInProperty.Operation.Type.Equals(Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.ForeachEnumeration) ||
				!objOutProperty.Operation.Type.Equals(Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.ForeachCurrent))
			{
				m_statement.Context.Compiler.ReportErrorMessage(DPResources.GetString("$error_bad_foreach", m_statement.Number.ToString()),
					"", 
					DPResources.GetString("$error_bad_foreach_detail", 
					objInProperty.Operation.Type.ToString(), objOutProperty.Operation.Type.ToString()));
				return false;
			}

			return true;
		}

		// checks if operation endforeach ok
		private bool EndForeachStatementAction()
		{
			if (m_statement.InPropertyCount > 0 || m_statement.OutPropertyCount > 0)
			{
				m_statement.Context.Compiler.ReportErrorMessage(DPResources.GetString("$error_bad_endforeach", m_statement.Number.ToString()),
					"", m_statement.Number.ToString());
				return false;
			}
			return true;
		}

		// checks if operation ifdef ok
		private bool IfdefStatementAction()
		{
			// Ifdef takes one input and no outputs, which is why CheckOuts is not called.
			if (m_statement.InPropertyCount != 1 || m_statement.OutPropertyCount != 0)
			{
				m_statement.Context.Compiler.ReportErrorMessage(DPResources.GetString("$error_in_required"), 
					m_statement.Number.ToString(), "");
				return false;
			}

			if (!CheckIns())
				return false;

			TempletStatementProperty objInProperty = m_statement.getInProperty(0) as TempletStatementProperty;
			// The single input must have compiled as an IfdefValue operation.
			if(!objInProperty.Operation.Type.Equals(Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.IfdefValue))
			{
				m_statement.Context.Compiler.ReportErrorMessage(DPResources.GetString("$error_bad_ifdef", m_statement.Number.ToString()),
					m_statement.Number.ToString(),
					DPResources.GetString("$error_bad_ifdef_detail", objInProperty.Operation.Type.ToString()));
				return false;
			}

			return true;
		}

		// checks if operation endifdef ok
		private bool EndifdefStatementAction()
		{
			// Like Endforeach, Endifdef is a bare marker. Any in- or out-property is an error.
			if (m_statement.InPropertyCount > 0 || m_statement.OutPropertyCount > 0)
			{
				m_statement.Context.Compiler.ReportErrorMessage(DPResources.GetString("$error_bad_endifdef", m_statement.Number.ToString()),
					"", m_statement.Number.ToString());
				return false;
			}
			return true;
		}

		// checks if the necessery properties exist in the operatoion statement
		private bool CheckInParameters(StringEnumerator parNames)
		{
			bool result = true;
			// Each call receives a fresh enumerator from CompilerTables. Checking stops at the
			// first missing name, and that name is reported. For example, a Call statement with
			// "upid" but no "parent" reports "parent".
			while (parNames.MoveNext())
			{
				string currentName = parNames.Current;
				if (m_statement.getInProperty(currentName) == null)
				{
					m_statement.Context.Compiler.ReportErrorMessage(DPResources.GetString("$error_in_required"), 
						m_statement.Number.ToString(), currentName);
					result = false;
					break;
				}
			}
			return result;
		}

		// checks if in properties are filled properly; checks if in properties if properly formatted
		private bool CheckIns()
		{
			bool result = true;
			for (int i = 0; i < m_statement.InPropertyCount; i++)
			{
				// A new PropertyCompiler per property. A successful compile stores the resulting
				// operation on that property, and the loop stops at the first property that fails.
				TempletStatementProperty objProperty = m_statement.getInProperty(i) as TempletStatementProperty;
				PropertyCompiler PropertyCompiler = new PropertyCompiler(objProperty);
				if (!PropertyCompiler.Compile())
				{
					result = false;
					break;
				}
			}
			return result;
		}

		// checks if out properties are filled properly; checks if in properties if properly formatted
		private bool CheckOuts()
		{
			bool result = true;
			for (int i = 0; i < m_statement.OutPropertyCount; i++)
			{
				// Same as CheckIns but over out-properties. The first failure ends the loop,
				// leaving later properties uncompiled.
				TempletStatementProperty objProperty = m_statement.getOutProperty(i) as TempletStatementProperty;
				PropertyCompiler PropertyCompiler = new PropertyCompiler(objProperty);
				if (!PropertyCompiler.Compile())
				{
					result = false; 
					break;
				}
			}
			return result;
		}
	}
}

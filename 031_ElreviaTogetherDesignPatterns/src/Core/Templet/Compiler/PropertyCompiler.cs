using System;
using System.Resources;


namespace Elrevia.Together.DesignPatterns.Core.Templet.Compiler
{
	/// <summary>
	/// Checks if operation was specified correcty: name, type, value...
	/// </summary>
	internal class PropertyCompiler
	{
		private TempletStatementProperty m_Prop;

		/// <summary>
		/// Initializes a new instance of the PropertyCompiler class
		/// </summary>
		/// <param name="objProperty">Operation to be compiled</param>
		public PropertyCompiler(TempletStatementProperty objProperty)
		{
			m_Prop = objProperty;
		}

		/// <summary>
		/// Starts compiling
		/// </summary>
		/// <returns>True if the compiling has finished successfully, false otherwise</returns>
		public bool Compile()
		{
			bool result = false;

			// Determines what operation should be created.
			Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType type = GetUsageType();

			// Checks if operations parameter name correct.
			if (CheckPropNameCorrect(type))
			{
				// Creates the operation one is surer that operation parameters match the kind of operation specified.
				TempletOperation objOperation = new TempletOperation(type, m_Prop.Name, m_Prop);

				// Creates the new expression; call static method Compile() supposed to pass the value only from this operation.
				TempletExpression objExpression = new TempletExpression(objOperation, m_Prop.Value);
				ExpressionCompiler expressionCompiler = new ExpressionCompiler(objExpression);
				
				// If operation parameter compiled
				if (expressionCompiler.Compile())
				{
					// if the operation is resolved
					if (objExpression.IsValueResolved())
					{
						// Type check runs first so a value of the wrong kind is reported before
						// its content is checked.
						if (CheckRightValueType(type, objExpression) && CheckValueProperty(type, objExpression))
						{
							// Adds right value expression to the operation.
							objOperation.setExpression(objExpression);

							// Adds the operation to the chain of operations.
							m_Prop.SetOperation(objOperation);

							result = true;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Determines the operation type from the statement action and the property kind.
		/// </summary>
		/// <returns>The operation type</returns>
		private Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType GetUsageType()
		{
			// CallInput is the default, used for any action the switch does not list, and also for
			// an output property of Ifdef, which is never changed from it.
			Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType type = Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.CallInput;

			bool isInput = m_Prop.Kind == InternalAPI.Templet.TempletStatementPropertyKind.In;
			switch(m_Prop.Owner.Action)
			{
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletStatementAction.Create:
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletStatementAction.Modify:
					if(isInput)
						type = Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.CreateInput;
					else
						type = Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.CreateOutput;
					break;
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletStatementAction.Call:
					if(isInput)
						type = Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.CallInput;
					else
						type = Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.CallOutput;
					break;
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletStatementAction.Let:
					if(isInput)
						type = Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.LetSource;
					else
						type = Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.LetDestination;
					break;
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletStatementAction.Foreach:
					if(isInput)
						type = Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.ForeachEnumeration;
					else
						type = Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.ForeachCurrent;
					break;
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletStatementAction.Ifdef:
					if(isInput)
						type = Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.IfdefValue;
					break;
			}
			return type;
		}

		/// <summary>
		/// Checks the type of operation and its type specified by the developer.
		/// </summary>
		/// <returns>True if the operation type and its parameter matches, false otherwise</returns>
		private bool CheckPropNameCorrect(Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType type)
		{
			bool result = true;

			switch(type)
			{
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.CreateOutput:
					// Output names are exact and case-sensitive: "Result" for Create and Modify,
					// "In" and "Current" for Foreach.
					if(!"Result".Equals(m_Prop.Name))
					{
						m_Prop.Context.Compiler.ReportErrorMessage(DPResources.GetString("$error_out_invalid_name", m_Prop.Name),
							"", m_Prop.Name);
						result = false;
					}
					break;
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.ForeachEnumeration:
					if(!"In".Equals(m_Prop.Name))
					{
						m_Prop.Context.Compiler.ReportErrorMessage(DPResources.GetString("$error_out_invalid_name", m_Prop.Name),
							"", m_Prop.Name);
						result = false;
					}
					break;
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.ForeachCurrent:
					if(!"Current".Equals(m_Prop.Name))
					{
						m_Prop.Context.Compiler.ReportErrorMessage(DPResources.GetString("$error_out_invalid_name", m_Prop.Name),
							"", m_Prop.Name);
						result = false;
					}
					break;
				default:
					result = true;
					break;
			}
			return result;
		}

		// Checks if value type is matches necessery templet operationtype
		private bool CheckRightValueType(Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType type, TempletExpression expr)
		{
			bool result = true;

			Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletVariableType valueType = expr.ValueType;
			Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType sampleType = type;
			switch (sampleType)
			{
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.CreateInput:
					// Property names not listed here pass without a type check.
					switch(m_Prop.Name)
					{
						case "parent":
							result = valueType == Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletVariableType.TVT_ModelElement;
							break;
						case "name":
							result = valueType == Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletVariableType.TVT_String;
							break;
						case "shapetype":
							result = valueType == Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletVariableType.TVT_String;
							break;
						case "client":
						case "supplier":
							result = valueType == Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletVariableType.TVT_ModelElement;
							break;
					}
					break;
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.CreateOutput:
					result = valueType == Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletVariableType.TVT_ModelElement;
					break;
				case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.CallInput:
					switch(m_Prop.Name)
					{
						case "upid":
							result = valueType == Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletVariableType.TVT_String;
							break;
						case "parent":
							result = valueType == Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletVariableType.TVT_ModelElement;
							break;
					}
					break;
				default:
					result = true;
					break;
			}
			// The error passes value then name, the reverse of the order used in
			// CheckValueProperty.
			if (!result)
			{				
				m_Prop.Context.Compiler.ReportErrorMessage(
					DPResources.GetString("$error_bad_type", m_Prop.Value), 
					m_Prop.Value, 
					m_Prop.Name);
			}
			return result;
		}

		private bool CheckValueProperty(Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType type, TempletExpression expr)
		{
			bool result = true;

			// The content check runs only when the last token is a constant string; values that
			// come from variables or functions are accepted here and resolved later.
			bool stringType = expr.LastToken as Tokens.ConstStringToken != null;
			if(stringType)
			{
				string sampleValueStr = expr.Value as string;
				switch(type)
				{
					// shapetype - check if the shape is among created and it was supported
					case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.CreateInput:
						if("shapetype".Equals(m_Prop.Name))
						{
							string executableValue = CompilerTables.GetElementMetaclass(sampleValueStr);
							// A shape type must both have a metaclass mapping and be among the
							// metaclasses that may be created; either missing fails.
							result = executableValue != null && PatternConstants.CreatedMetaclasses.Contains(executableValue);
							if(!result)
								m_Prop.Context.Compiler.ReportErrorMessage(
									DPResources.GetString("$error_bad_shapetype", m_Prop.Value), 
									m_Prop.Name, 
									m_Prop.Value
								);
						}
						break;
					case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletOperationType.CallInput:

						// upid
						if("upid".Equals(m_Prop.Name))
						{
							// The upid must already exist in the pattern registry when the templet
							// is checked.
							result = InternalAPI.Registry.PatternRegistryAccess.PatternRegistry.FindItem(sampleValueStr) != null;
							if(!result)
								m_Prop.Context.Compiler.ReportErrorMessage(
									DPResources.GetString("$error_bad_call_upid", m_Prop.Value), 
									m_Prop.Name, 
									m_Prop.Value
								);
						}

						break;
				}

			}
			return result;
		}
	}
}

/*
 * Runs a call statement, whose "upid" input names either a code pattern in the registry or a
 * template. Each is taken through a fixed chain of steps that stops at the first failure and
 * copies the callee's errors into the caller's context. For a code pattern the chain is Prepare,
 * fillInPattern, CanApply, Apply and fillOutPattern; for a template it is load (done by
 * CreateContext), Compile, fillInTemplet, Execute and fillOutTemplet. objCalledContext is assigned
 * in DoExecute and read by appendError(), fillInTemplet and fillOutTemplet, so those helpers
 * depend on that order.
 */
using Elrevia.Together.DesignPatterns.InternalAPI;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.OpenAPI3.Model.Elements;

using Elrevia.Together.DesignPatterns.Core.Pattern;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Engine.Executors
{
	/**
	 * 调用语句执行器
	 */
	internal class CallStatementExecutor : AbstractStatementExecutor
	{
	#region 私有数据
		/**
		 * 用于执行调用模板
		 */
		private ITempletContext objCalledContext;
	#endregion

	#region 公有方法
		/**
		 * 构建调用语句执行器的一个新实例
		 * @param objStatement 该执行器对应的模板语句
		 * @return  CallStatementExecutor 类的构造
		 */
		public CallStatementExecutor(TempletStatement objStatement) : base(objStatement)
		{
		}
		#endregion

	#region 框架方法
		/**
		 * 执行调用语句，完成对被调用模板或代码模式的执行
		 * @return bool 返回真表示执行调用模板成功，否则表示执行调用模板出现错误
		 */
		protected internal override bool DoExecute()
		{
			bool bResult = false;
			ITempletStatementProperty objUPIDProperty =
				Statement.getInProperty("upid");
			// A missing upid records a bad-value error naming "upid" and returns false without
			// trying either branch.
			if(objUPIDProperty == null)
			{
				Statement.Context.appendError(
					TempletErrorType.Executor,
					DPResources.GetString("$error_bad_value"),
					"upid",
					Statement.Number);
			}
			else
			{
				// The upid value is taken as a string; the "as" cast yields null for a value of
				// any other type.
				string sUPID = objUPIDProperty.Operation.Value.Value as string;
				// 首先在注册表中查找该模式
				IPatternRegistryItem objItem = PatternRegistryAccess.PatternRegistry.FindItem(sUPID);
				// Only a registry item whose type is CodePattern takes the pattern path. An
				// unknown upid, or any other type, goes to the template path, so a bad upid shows
				// up as the load error recorded by CreateContext.
				if(objItem != null && PatternType.CodePattern.Equals(objItem.Type))
				{
					PatternImpl objPattern = PatternToolSmithAccess.getToolSmith(sUPID);
					// Each step runs only if the previous one succeeded. On failure the pattern's
					// own error list is copied into the caller, so the messages come from the step
					// that failed.
					if(objPattern.Prepare() == false)
					{
						appendError(objPattern);
					}
					else if(fillInPattern(objPattern) == false)
					{
						appendError(objPattern);
					}
					else if(objPattern.CanApply() == false)
					{
						appendError(objPattern);
					}
					else if(objPattern.Apply() == false)
					{
						appendError(objPattern);
					}
					else if(fillOutPattern(objPattern) == false)
					{
						appendError(objPattern);
					}
					else
					{
						bResult = true;
					}
				}
				// 检查模板，以便根据装载错误类型给出错误
				else
				{
					// CreateContext has already attempted the load, so IsLoaded reports whether it
					// succeeded. Errors from the callee's load, compile or execute stay in the
					// called context until appendError() copies them across.
					objCalledContext = TempletEngineAccess.Engine.CreateContext(sUPID);
					if(objCalledContext.IsLoaded == false)
					{
						// 模板装载时出现了错误
						appendError();
					}
					else if(TempletEngineAccess.Engine.Compile(objCalledContext) == false)
					{
						// 模板编译时出现了错误
						appendError();
					}
					else if(fillInTemplet() == false)
					{
						// 给被调用模板填写输入参数发生错误
						appendError();
					}
					else if(TempletEngineAccess.Engine.Execute(objCalledContext) == false)
					{
						// 模板执行过程中出现了错误
						appendError();
					}
					else if(fillOutTemplet() == false)
					{
						// 从被调用模板填写输出参数发生错误
						appendError();
					}
					else
					{
						bResult = true;
					}
				}
			}
			return bResult;
		}
	#endregion

	#region 私有方法
		/**
		 * 传播被调用模板的错误到调用模板的错误列表中
		 */
		private void appendError()
		{
			// Copies every error of the called context into the caller's list, in order, including
			// errors from earlier steps.
			for(int i = 0; i < objCalledContext.ErrorCount; i++)
			{
				Statement.Context.appendError(objCalledContext.getError(i));
			}
		}

		/**
		 * 传播被调用模板的错误到调用模板的错误列表中
		 */
		private void appendError(PatternImpl objPattern)
		{
			for(int i = 0; i < objPattern.ErrorCount; i++)
			{
				Statement.Context.appendError(objPattern.getError(i));
			}
		}

		/**
		 * 填写调用模板的输入参数到被调用模板中
		 * @return bool 返回真表示给被调用模板填写输入参数成功，否则表示失败
		 */
		private bool fillInTemplet()
		{
			// "parent" must exist and hold a model element, and it becomes the callee's ApplyFor.
			// Every other input except "parent" and "upid" must name a declared input parameter of
			// the callee with the same value type.
			bool bResult = true;
			ITempletStatementProperty objParentProperty =
				Statement.getInProperty("parent");
			if(objParentProperty == null)
			{
				Statement.Context.appendError(
					TempletErrorType.Executor,
					DPResources.GetString("$error_bad_value"),
					"parent",
					Statement.Number);
				bResult = false;
			}
			else if(objParentProperty.Operation.Value.ValueType !=
				TempletVariableType.TVT_ModelElement)
			{
				Statement.Context.appendError(
					TempletErrorType.Executor,
					DPResources.GetString("$error_bad_value"),
					"parent",
					Statement.Number);
				bResult = false;
			}
			else
			{
				objCalledContext.ApplyFor = objParentProperty.Operation.Value.Value;
					
				// Stops at the first unknown name or type mismatch, and parameters assigned before
				// that point stay assigned. Example: with inputs parent, upid, name and count,
				// only name and count are looked up and assigned.
				for(int i = 0; i < Statement.InPropertyCount; i++)
				{
					ITempletStatementProperty objInputParam =
						Statement.getInProperty(i);
					string sName = objInputParam.Name;

					if(!"parent".Equals(sName) && !"upid".Equals(sName))
					{
						ITempletInputParameter objParameter =
							((IInputParameters)objCalledContext.Templet).getInputParameter(sName);
						if(objParameter == null)
						{
							Statement.Context.appendError(
								TempletErrorType.Executor,
								DPResources.GetString("$error_bad_input_parameter", sName),
								sName,
								Statement.Number);
							bResult = false;
							break;
						}
						// Compares the declared parameter type with the value type of the caller's
						// expression, so a string value passed to a model-element parameter
						// records a bad-assign error.
						if(objParameter.Type != objInputParam.Operation.Value.ValueType)
						{
							Statement.Context.appendError(
								TempletErrorType.Executor,
								DPResources.GetString("$error_bad_assign_type"),
								sName,
								Statement.Number);
							bResult = false;
							break;
						}
						objParameter.Value = objInputParam.Operation.Value.Value;
					}
				}
			}
			return bResult;
		}

		/**
		 * 填写调用模板的输入参数到被调用模板中
		 * @return bool 返回真表示给被调用模板填写输入参数成功，否则表示失败
		 */
		private bool fillInPattern(PatternImpl objPattern)
		{
			ITempletStatementProperty objParentProperty =
				Statement.getInProperty("parent");
			if(objParentProperty == null)
			{
				Statement.Context.appendError(
					TempletErrorType.Executor,
					DPResources.GetString("$error_bad_value"),
					"parent",
					Statement.Number);
				return false;
			}
			if(objParentProperty.Operation.Value.ValueType !=
				TempletVariableType.TVT_ModelElement)
			{
				Statement.Context.appendError(
					TempletErrorType.Executor,
					DPResources.GetString("$error_bad_value"),
					"parent",
					Statement.Number);
				return false;
			}
				
			// The parent entity is passed to the pattern as its unique-name id, stored under
			// "$container" in the pattern's property table.
			Entity objParent = objParentProperty.Operation.Value.Value as Entity;
			objPattern.GetProperties()["$container"] = objParent.getUniqueName().getID();
				
			for(int i = 0; i < Statement.InPropertyCount; i++)
			{
				ITempletStatementProperty objInputParam =
					Statement.getInProperty(i);
				string sName = objInputParam.Name;
			
				if(!"parent".Equals(sName) && !"upid".Equals(sName))
				{
					// Entity values are passed as their unique-name id, and other values as
					// strings (null if the value is not a string). Each value goes into the
					// property table and also into the input parameter of the same name, when the
					// pattern declares one.
					if(objInputParam.Operation.Value.Value is Entity)
					{
						Entity objEntity = objInputParam.Operation.Value.Value as Entity;
						objPattern.GetProperties()[sName] = objEntity.getUniqueName().getID();
						if(objPattern.Params.getInputParameter(sName) != null)
						{
							objPattern.Params.getInputParameter(sName).Value = objEntity.getUniqueName().getID();
						}
					}
					else
					{
						objPattern.GetProperties()[sName] = objInputParam.Operation.Value.Value as string;
						if(objPattern.Params.getInputParameter(sName) != null)
						{
							objPattern.Params.getInputParameter(sName).Value = objInputParam.Operation.Value.Value as string;
						}
					}
				}
			}
			// Unlike fillInTemplet, names the pattern does not declare cause no failure; they are
			// still written to the property table.
			return true;
		}

		/**
		 * 填写被调用模板的输出参数到调用模板中
		 * @return bool 返回真表示从被调用模板填写输出参数成功，否则表示失败
		 */
		private bool fillOutTemplet()
		{
			bool bResult = true;
			for(int i = 0; i < Statement.OutPropertyCount; i++)
			{
				ITempletStatementProperty objOutParam =
					Statement.getOutProperty(i);
				string sName = objOutParam.Name;
				// "Result" is bound to the element the callee created, not to a declared output
				// parameter.
				if("Result".Equals(sName))
				{
					objOutParam.Operation.Value.Value = objCalledContext.CreatedElement;
				}
				else
				{
					ITempletOutputParameter objParameter =
						objCalledContext.Templet.getOutputParameter(sName);
					if(objParameter == null)
					{
						Statement.Context.appendError(
							TempletErrorType.Executor,
							DPResources.GetString("$error_bad_output_parameter", sName),
							sName,
							Statement.Number);
						bResult = false;
						break;
					}
					// Same type rule as the input side: the callee's declared output type must
					// equal the value type of the caller's target, or copying stops with an error.
					if(objParameter.Type !=
						objOutParam.Operation.Value.ValueType)
					{
						Statement.Context.appendError(
							TempletErrorType.Executor,
							DPResources.GetString("$error_bad_assign_type"),
							sName,
							Statement.Number);
						bResult = false;
						break;
					}
					objOutParam.Operation.Value.Value = objParameter.Value;
				}
			}
			return bResult;
		}

		/**
		 * 填写被调用模板的输出参数到调用模板中
		 * @return bool 返回真表示从被调用模板填写输出参数成功，否则表示失败
		 */
		private bool fillOutPattern(PatternImpl objPattern)
		{
			bool bResult = true;
			for(int i = 0; i < Statement.OutPropertyCount; i++)
			{
				ITempletStatementProperty objOutParam =
					Statement.getOutProperty(i);
				string sName = objOutParam.Name;
				// Only "Result" is handled, and it is read from the pattern's "$out_element"
				// property. Other output properties are left unchanged and the method still
				// returns true.
				if("Result".Equals(sName))
				{
					objOutParam.Operation.Value.Value = objPattern.GetProperties()["$out_element"];
				}
			}
			return bResult;
		}
	#endregion
	}
}

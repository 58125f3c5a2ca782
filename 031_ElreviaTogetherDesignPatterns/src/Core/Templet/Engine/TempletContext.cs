/*
 * Holds the state of one template run and drives it through load, compile and execute. load finds
 * the template in the pattern registry, or builds a registry item from a header file, and has a
 * loader fill a TempletImpl. compile builds a TempletCompiler, and execute builds one executor per
 * statement and walks them with a position counter. Continue and End results move that counter
 * back to a foreach, or past the matching endforeach or endifdef. Each stage runs the earlier
 * stages on demand and refuses to start once any error is recorded, and errors from all stages and
 * from called templates collect in one list that callers read by index.
 */
using System;
using System.Collections;

using Elrevia.Together.OpenAPI3.Model.Elements;

using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.Core;
using Elrevia.Together.DesignPatterns.Core.Registry;
using Elrevia.Together.DesignPatterns.Core.Registry.IO;
using Elrevia.Together.DesignPatterns.Core.Templet.IO;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine.Executors;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Engine
{
	/**
	 * 模板的执行上下文实现
	 */
	internal class TempletContext : ITempletContext
	{
	#region 私有数据
		/**
		 * 模板的标识
		 */
		private string sUPID;

		/**
		 * 此上下文执行的模板
		 */
		private TempletImpl objTemplet;

		/**
		 * 模板将应用的对象
		 */
		private object objApplyFor;

		/**
		 * 模板建模所需的环境
		 */
		private object objClient;

		/**
		 * 模板建模所需的环境
		 */
		private object objSupplier;

		/**
		 * 模板建模所需的环境
		 */
		private object objClassDiagram;

		/**
		 * 图形化方式调用设计模式和手动修改的屏幕范围
		 */
		private System.Drawing.Rectangle objInvocationRectangle;

		/**
		 * 是否完成模板的装载
		 */
		private bool mbLoaded;

		/**
		 * 是否完成模板的编译
		 */
		private bool mbCompiled;

		/**
		 * 在模板编译和执行过程中产生的错误列表
		 */
		private ArrayList mcolErrors;

		/**
		 * 模板编译器
		 */
		private TempletCompiler mobjCompiler;

		/**
		 * 模板建立的模型元素
		 */
		private Element objCreatedElement;

		/**
		 * 模板执行时创建的需要搜索的元素
		 */
		private Hashtable mhsNamedElements = new Hashtable();

		/**
		 * 被嵌套执行的模板的标识
		 */
		private TempletImpl objCalledTemplet;

		/**
		 * 语句执行器数组
		 */
		private AbstractStatementExecutor[] maryExecutors;
	#endregion

	#region 公有方法
		/**
		 * 构建由指定模板的标识决定的模板上下文
		 * @param sUPID 模板的标识
		 * @return TempletContext 类的构造
		 */
		public TempletContext(string sUPID)
		{
			// Only the identifier is stored here; TempletEngine.CreateContext calls load right
			// after construction, and IsLoaded and IsCompiled stay false until their stages
			// succeed.
			this.sUPID = sUPID;
			this.objTemplet = null;
			this.objApplyFor = null;
			this.mbLoaded = false;
			this.mbCompiled = false;
			// The error list starts empty, which compile and execute require before they do any
			// work.
			this.mcolErrors = new ArrayList();
		}

		/**
		 * 返回模板的标识
		 * @return string 模板的标识
		 */
		public string UPID
		{
			get
			{
				return sUPID;
			}
		}

		/**
		 * 返回模板对象
		 * @return ITemplet 模板对象的接口
		 */
		public ITemplet Templet
		{
			get
			{
				return objTemplet;
			}
		}

		/**
		 * 返回或设置模板将应用的对象
		 * @return Object 模板应用的对象
		 */
		public Object ApplyFor
		{
			get
			{
				return objApplyFor;
			}
			set
			{
				objApplyFor = value;
			}
		}

		/**
		 * 返回或设置模板的 Client 实体对象
		 * @return Object 模板的 Client 实体对象
		 */
		public Object Client
		{
			get
			{
				return objClient;
			}
			set
			{
				objClient = value;
			}
		}

		/**
		 * 返回或设置模板的 Supplier 实体对象
		 * @return Object 模板的 Supplier 实体对象
		 */
		public Object Supplier
		{
			get
			{
				return objSupplier;
			}
			set
			{
				objSupplier = value;
			}
		}

		/**
		 * 返回或设置模板将修改的Class图
		 * @return Object 模板修改的Class图
		 */
		public Object ClassDiagram
		{
			get
			{
				return objClassDiagram;
			}
			set
			{
				objClassDiagram = value;
			}
		}

		/**
		 * 返回或设置图形化方式调用设计模式和手动修改的屏幕范围
		 * @return System.Drawing.Rectangle
		 */
		public System.Drawing.Rectangle InvocationRectangle
		{
			get
			{
				return objInvocationRectangle;
			}
			set
			{
				objInvocationRectangle = value;
			}
		}

		/**
		 * 按给定的名称设置模板的输入参数
		 * @param sName 参数名
		 * @param objValue 参数值
		 */
		public void setInputParameter(string sName, Object objValue)
		{
			// Before a successful load there is no template, so the call is silently ignored.
			// After a load, an unknown name records an Executor error with the name as detail.
			if(objTemplet != null)
			{
				ITempletInputParameter objParameter = objTemplet.getInputParameter(sName);
				if(objParameter != null)
				{
					objParameter.Value = objValue;
				}
				else
				{
					appendError(TempletErrorType.Executor, DPResources.GetString("$error_bad_input_parameter", sName), "", sName);
				}
			}
		}

		/**
		 * 根据给定的名字返回模板的输出参数
		 * @param sName 参数名
		 * @return Object 参数值
		 */
		public Object getOutputParameter(string sName)
		{
			// Returns null both before a load and for an unknown name; only the unknown name also
			// records an error.
			Object objResult = null;
			if(objTemplet != null)
			{
				ITempletOutputParameter objParameter = objTemplet.getOutputParameter(sName);
				if(objParameter != null)
				{
					objResult = objParameter.Value;
				}
				else
				{
					appendError(TempletErrorType.Executor, DPResources.GetString("$error_bad_output_parameter", sName), "", sName);
				}
			}
			return objResult;
		}

		/**
		 * 返回或设置模板建立的模型元素
		 * @return Element 模型元素的接口
		 */
		public Element CreatedElement
		{
			get
			{
				return objCreatedElement;
			}
			set
			{
				objCreatedElement = value;
			}
		}

		/**
		 * 返回或设置被调用执行的模板
		 * @return ITemplet 模板对象的接口
		 */
		public ITemplet CalledTemplet
		{
			get
			{
				return objCalledTemplet;
			}
			set
			{
				// The "as" cast stores null for any ITemplet that is not a TempletImpl.
				objCalledTemplet = value as TempletImpl;
			}
		}
	#endregion

	#region 框架方法
		/**
		 * 返回是否完成模板的装载
		 * @return bool 为 true 则已经装载，否则尚没有装载
		 */
		public bool IsLoaded
		{
			get
			{
				return mbLoaded;
			}
		}

		/**
		 * 返回是否完成模板的编译
		 * @return bool 为 true 则已经编译，否则尚没有成功编译
		 */
		public bool IsCompiled
		{
			get
			{
				return mbCompiled;
			}
		}

		/**
		 * 返回在模板编译和执行过程中产生的错误数量
		 * @return int 模板编译和执行过程中产生的错误数量
		 */
		public int ErrorCount
		{
			get
			{
				return mcolErrors.Count;
			}
		}

		/**
		 * 返回指定位置的错误信息
		 * @param nIndex 错误的位置
		 * @return ITempletError 错误信息的接口
		 */
		public ITempletError getError(int nIndex)
		{
			// nIndex must lie between 0 and ErrorCount - 1, because ArrayList throws outside that
			// range.
			return mcolErrors[nIndex] as ITempletError;
		}

		/**
		 * 返回或设置模板编译器
		 * @return TempletCompiler 模板编译器
		 */
		public TempletCompiler Compiler
		{
			get
			{
				return mobjCompiler;
			}
			set
			{
				mobjCompiler = value;
			}
		}

		/**
		 * 增加模板的编译和执行过程的错误信息
		 * @param enFrom 错误产生的来源
		 * @param sMessage 错误的错误信息
		 * @param sSource 错误产生的信息源
		 * @param sDetail 错误产生的详细信息
		 */
		internal void appendError(TempletErrorType enFrom, string sMessage, string sSource, string sDetail)
		{
			// Errors built here carry this context's identifier, while errors copied in from a
			// called template through the other overload keep that template's identifier.
			appendError(new TempletError(enFrom, sUPID, sMessage, sSource, sDetail));
		}

		/**
		 * 增加模板的编译和执行过程的错误信息
		 * @param objError 错误信息
		 */
		internal void appendError(ITempletError objError)
		{
			mcolErrors.Add(objError);
		}

		/**
		 * 根据模板的标识装载该模板
		 * @return bool 返回真表示装载模板成功，否则表示失败
		 */
		internal bool load()
		{
			// An unknown identifier records a Loader error. A known one is loaded into a fresh
			// TempletImpl, and the template field and loaded flag are set only if the loader
			// succeeds, so a failed load leaves Templet null.
			bool bResult = false;
			IPatternRegistryItem objItem = PatternRegistryAccess.PatternRegistry.FindItem(sUPID);
			if(objItem == null)
			{
				appendError(TempletErrorType.Loader, DPResources.GetString("$error_bad_upid", sUPID), "", sUPID);
			}
			else
			{
				TempletImpl objTemplet = new TempletImpl(objItem, this);
				TempletLoader objLoader = new TempletLoader(this, objTemplet);
				if(objLoader.Load() == true)
				{
					mbLoaded = true;
					this.objTemplet = objTemplet;
					bResult = true;
				}
			}
			return bResult;
		}

		/**
		 * 根据 CodePattern 的模板文件的绝对路径和名称装载该模板
		 * @return bool 返回真表示装载模板成功，否则表示失败
		 */
		internal bool load(string sRootFile)
		{
			// No registry lookup is made here: the header file read by loadCodePatternHeader
			// supplies the item, and its upid replaces this context's identifier before loading,
			// so later errors carry that upid.
			bool bResult = false;
            //获得模式的IPatternRegistryItem对象
			IPatternRegistryItem objItem = loadCodePatternHeader(sRootFile);
			
            //直接装载模板
            sUPID = objItem.UPID;
			
            // From here the steps match load(): the template and the loaded flag are set only when
            // the loader succeeds.
            TempletImpl objTemplet = new TempletImpl(objItem, this);
			TempletLoader objLoader = new TempletLoader(this, objTemplet);
			if(objLoader.Load() == true)
			{
				mbLoaded = true;
				this.objTemplet = objTemplet;
				bResult = true;
			}
				
			return bResult;
		}

		/**
		 * 编译给定模板
		 * @return bool 返回真表示编译模板成功，否则表示失败
		 */
		internal bool compile()
		{
			bool bResult = false;
			// Any earlier error, including a failed load, makes compile return false without
			// retrying.
			if(ErrorCount == 0)
			{
				// Loads first when needed. The compiler is stored in Compiler before Compile runs,
				// so it stays reachable even when compilation fails.
				if(mbLoaded == true || load())
				{
					TempletCompiler compiler = new TempletCompiler(this);
					this.Compiler = compiler;
					if(compiler.Compile() == true)
					{
						mbCompiled = true;
						bResult = true;
					}
				}
			}
			return bResult;
		}

		/**
		 * 根据给定的名称返回 Model 元素
		 * @param sName 模型元素的名称
		 * @return Entity 命名过的 Model 元素
		 */
		internal Entity getNamedElement(string sName)
		{
			// A name that was never stored returns null.
			return mhsNamedElements[sName] as Entity;
		}

		/**
		 * 按给定的名称存储 Model 元素
		 * @param sName 模型元素的名称
		 * @param objElement 需要存储的模型元素
		 */
		internal void setNamedElement(string sName, Entity objElement)
		{
			// Storing under an existing name replaces the earlier element.
			mhsNamedElements[sName] = objElement;
		}

		/**
		 * 執行該模板中的所有模板語句
		 * @return bool 返回真表示執行模板成功，否則表示失敗
		 */
		internal bool execute()
		{
			bool bResult = false;
			// Like compile, execution is refused once any error exists, and it compiles (and so
			// loads) on demand.
			if(ErrorCount == 0)
			{
				if(mbCompiled == true || compile())
				{
					bool bIsExecuted = true;
					TempletImpl objTemplet = this.Templet as TempletImpl;
					int nPosition;
					// All executors are built before any runs, one per statement in the same
					// order, so a jump by position lands on that statement's executor.
					maryExecutors = new AbstractStatementExecutor[objTemplet.StatementCount];
					for(nPosition = 0; nPosition < objTemplet.StatementCount; nPosition++)
					{
						maryExecutors[nPosition] = createStatementExecutor(objTemplet.getStatement(nPosition) as TempletStatement);
					}
					nPosition = 0;
					// The executor that just ran decides the next position. Next advances by one,
					// Continue jumps back to the matching foreach, and End jumps past the matching
					// endforeach or endifdef; a negative position means no match was found and
					// stops the run. Example: with foreach at 2 and endforeach at 5, Continue at 5
					// returns to 2, and End at 2 resumes at 6.
					while(nPosition < objTemplet.StatementCount)
					{
						AbstractStatementExecutor objStatementExecutor = maryExecutors[nPosition];
						objStatementExecutor = maryExecutors[nPosition];
						// A failed statement ends the run at once; its executor has already
						// recorded the error, and no later statement runs.
						if(objStatementExecutor.Execute() == false)
						{
							// 语句执行错误
							bIsExecuted = false;
							break;
						}
						if(TempletNextStatement.Continue.Equals(objStatementExecutor.Next))
						{
							nPosition = forwardToForeachEntry(nPosition, objTemplet);
							if(nPosition < 0)
							{
								bIsExecuted = false;
								break;
							}
						}
						else if(TempletNextStatement.End.Equals(objStatementExecutor.Next))
						{
							// End is accepted only on a foreach or an ifdef statement. On any
							// other statement it records a bad-end error with the statement's
							// action and number, and the run stops.
							TempletStatement objStatement = objTemplet.getStatement(nPosition) as TempletStatement;
							if(TempletStatementAction.Foreach.Equals(objStatement.Action))
							{
								nPosition = forwardToForeachExit(nPosition, objTemplet);
							}
							else if(TempletStatementAction.Ifdef.Equals(objStatement.Action))
							{
								nPosition = forwardToIfDefExit(nPosition, objTemplet);
							}
							else
							{
								appendError(TempletErrorType.Executor, DPResources.GetString("$error_bad_end"), "" + objStatement.Action, "" + objTemplet.getStatement(nPosition).Number);
								nPosition = -1;
							}
							if(nPosition < 0)
							{
								bIsExecuted = false;
								break;
							}
						}
						else
						{
							nPosition++;
						}
					}
					if(bIsExecuted == true)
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
		 * 用于向前找到使得连在一起的所有创建模型元素的语句的最后一条语句
		 */
		private int adjustCreateStatementPosition(int nPosition, TempletImpl objTemplet)
		{
			TempletStatement objStatement = objTemplet.getStatement(nPosition) as TempletStatement;
			if(TempletStatementAction.Create.Equals(objStatement.Action) == false)
			{
				return nPosition;
			}
			ITempletStatementProperty objProperty = objStatement.getInProperty("shapetype");
			bool bIsLink = false;
			if(objProperty != null)
			{
				string sMeta = CompilerTables.GetElementMetaclass(objProperty.Operation.Value.Value as string);
				bIsLink = CompilerTables.IsLinkMetaclass(sMeta);
			}
			int nNewPosition = nPosition;
			for(int i = nPosition + 1; i < objTemplet.StatementCount; i++)
			{
				objStatement = objTemplet.getStatement(i) as TempletStatement;
				if(TempletStatementAction.Create.Equals(objStatement.Action) == false)
				{
					break;
				}
				objProperty = objStatement.getInProperty("shapetype");
				if(objProperty == null)
				{
					break;
				}
				string sMeta = CompilerTables.GetElementMetaclass(objProperty.Operation.Value.Value as string);
				if(bIsLink == true)
				{
					if(CompilerTables.IsLinkMetaclass(sMeta) == false)
					{
						break;
					}
					nNewPosition = i;
				}
				else
				{
					if("Operation".Equals(sMeta) == false && "Attribute".Equals(sMeta) == false && "Property".Equals(sMeta) == false)
					{
						break;
					}
					nNewPosition = i;
				}
			}
			return nNewPosition;
		}

		/**
		 * 用于向前找到该 foreach 语句的开头语句
		 * 遇到 foreach 需要 +， endforeach 需要 -
		 */
		private int forwardToForeachEntry(int nPosition, TempletImpl objTemplet)
		{
			// Scans backwards from the statement before nPosition, adding one for each endforeach
			// and subtracting one for each foreach, so nested loops are skipped. Example: foreach
			// at 1, foreach at 3, endforeach at 5, Continue at 6; going back, 5 makes the count 2,
			// 3 makes it 1, and 1 makes it 0, so the result is 1.
			int nCounter = 1;
			for(int i = nPosition - 1; i >= 0; i--)
			{
				TempletStatement objStatement = objTemplet.getStatement(i) as TempletStatement;
				if(TempletStatementAction.Endforeach.Equals(objStatement.Action))
				{
					nCounter++;
				}
				else if(TempletStatementAction.Foreach.Equals(objStatement.Action))
				{
					nCounter--;
				}
				if(nCounter == 0)
				{
					nPosition = i;
					break;
				}
			}
			// If the scan reaches the first statement without a match, an error is recorded with
			// the starting statement's number, and -1 tells execute to stop.
			if(nCounter > 0)
			{
				appendError(TempletErrorType.Executor, DPResources.GetString("$error_continue_failed"), "", "" + objTemplet.getStatement(nPosition).Number);
				nPosition = -1;
			}
			return nPosition;
		}

		/**
		 * 用于向前找到该 foreach 语句的下一条语句
		 * 遇到 foreach 需要 -， endforeach 需要 +
		 */
		private int forwardToForeachExit(int nPosition, TempletImpl objTemplet)
		{
			// Scans forward from the statement after nPosition, adding one for each foreach and
			// subtracting one for each endforeach. When the count reaches 0 the result is the
			// statement after the matching endforeach, which may equal StatementCount and so
			// simply ends the loop in execute.
			int nCounter = 1;
			for(int i = nPosition + 1; i < objTemplet.StatementCount; i++)
			{
				TempletStatement objStatement = objTemplet.getStatement(i) as TempletStatement;
				if(TempletStatementAction.Endforeach.Equals(objStatement.Action))
				{
					nCounter--;
				}
				else if(TempletStatementAction.Foreach.Equals(objStatement.Action))
				{
					nCounter++;
				}
				if(nCounter == 0)
				{
					nPosition = i + 1;
					break;
				}
			}
			if(nCounter > 0)
			{
				appendError(TempletErrorType.Executor, DPResources.GetString("$error_endforeach_failed"), "", "" + objTemplet.getStatement(nPosition).Number);
				nPosition = -1;
			}
			return nPosition;
		}

		/**
		 * 用于向前找到该 ifdef 语句的下一条语句
		 * 遇到 ifdef 需要 -， endifdef 需要 +
		 */
		private int forwardToIfDefExit(int nPosition, TempletImpl objTemplet)
		{
			// Uses the same counting with ifdef and endifdef, so End on an ifdef skips its whole
			// body, nested ifdefs included, and resumes after the matching endifdef. With no
			// match, an error is recorded and the result is -1.
			int nCounter = 1;
			for(int i = nPosition + 1; i < objTemplet.StatementCount; i++)
			{
				TempletStatement objStatement = objTemplet.getStatement(i) as TempletStatement;
				if(TempletStatementAction.Endifdef.Equals(objStatement.Action))
				{
					nCounter--;
				}
				else if(TempletStatementAction.Ifdef.Equals(objStatement.Action))
				{
					nCounter++;
				}
				if(nCounter == 0)
				{
					nPosition = i + 1;
					break;
				}
			}
			if(nCounter > 0)
			{
				appendError(TempletErrorType.Executor, DPResources.GetString("$error_endifdef_failed"), "", "" + objTemplet.getStatement(nPosition).Number);
				nPosition = -1;
			}
			return nPosition;
		}

		/**
		 * 按照语句的类型创建执行该语句的实际对象
		 * @param objStatement 需要执行的语句
		 * @return AbstractStatementExecutor 用于执行语句的对象
		 */
		private AbstractStatementExecutor createStatementExecutor(TempletStatement objStatement)
		{
			AbstractStatementExecutor objResult = null;
			// Maps each statement action to a new executor bound to that statement, so every
			// executor reads its properties and context through the statement it was given.
			switch(objStatement.Action)
			{
				case TempletStatementAction.Call:
					objResult = new CallStatementExecutor(objStatement);
					break;
				case TempletStatementAction.Create:
					objResult = new CreateStatementExecutor(objStatement);
					break;
				case TempletStatementAction.Modify:
					objResult = new ModifyStatementExecutor(objStatement);
					break;
				case TempletStatementAction.CreateDeepSource:
					objResult = null;
					break;
				case TempletStatementAction.Let:
					objResult = new LetStatementExecutor(objStatement);
					break;
				case TempletStatementAction.Foreach:
					objResult = new ForeachStatementExecutor(objStatement);
					break;
				case TempletStatementAction.Endforeach:
					objResult = new EndForeachStatementExecutor(objStatement);
					break;
				case TempletStatementAction.Ifdef:
					objResult = new IfDefStatementExecutor(objStatement);
					break;
				case TempletStatementAction.Endifdef:
					objResult = new EndIfDefStatementExecutor(objStatement);
					break;
			}
			return objResult;
		}

		/**
		 * 从指定的URL文件中分析得到 IPatternRegistryItem
		 * @param sFileName 模式头部文件名
		 */
		private IPatternRegistryItem loadCodePatternHeader(string sFileName)
		{
			//创建IPatternRegistryItem对象
			PatternRegistryItem objItem = new PatternRegistryItem();
			
			//装载模式头部文件到内存中（单个装载）
			HeaderLoader objHeaderLoader = new HeaderLoader();
			objHeaderLoader.Load(sFileName);
			
			//设置IPatternRegistryItem的属性
			Hashtable objProperties = new Hashtable();
			
			// Each property comes from the header field of the same name, except "path", which is
			// the file name passed in, and "type", which is always DesignTemplate. The diagrams
			// and containerMetaclasses lists are converted by DataConverter before they are
			// stored.
			objProperties.Add("upid", objHeaderLoader.GetProperty("upid"));
			objProperties.Add("parent-upid", objHeaderLoader.GetProperty("parent-upid"));
			objProperties.Add("name", objHeaderLoader.GetProperty("name"));
			objProperties.Add("description", objHeaderLoader.GetProperty("description"));
			objProperties.Add("path", sFileName);
			objProperties.Add("goal", objHeaderLoader.GetProperty("goal"));
			objProperties.Add("type", DataConverter.PatternType2Str(PatternType.DesignTemplate));
			objProperties.Add("category", objHeaderLoader.GetProperty("category"));
			objProperties.Add("language", objHeaderLoader.GetProperty("language"));
			objProperties.Add("default", objHeaderLoader.GetProperty("default"));
			objProperties.Add("diagrams", DataConverter.TemplateMetaList2Model(objHeaderLoader.GetProperty("diagrams")));
			objProperties.Add("containerMetaclasses", DataConverter.TemplateMetaList2Model(objHeaderLoader.GetProperty("containerMetaclasses")));
			objItem.SetProperties(objProperties);				
				
			return objItem;
		}
	#endregion
	}
}

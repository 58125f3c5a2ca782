using Elrevia.Together.DesignPatterns.InternalAPI;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.OpenAPI3.Model.Elements;

using Elrevia.Together.DesignPatterns.Core.Templet.IO;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Engine
{
	/**
	 * 模板2.0执行框架的入口类
	 */
	internal class TempletEngine : ITempletEngine
	{
	#region 公有方法
		/**
		 * 构建模板执行框架的入口类类的一个新实例
		 */
		public TempletEngine()
		{
		}

		/**
		 * 根据给定的UPID构建一个模板的执行上下文对象<br />
		 * 在创建一个用于模板执行的上下文对象时，可以传递下列输入参数：
		 * <ul>
		 * <li>ApplyFor 作用同 DirectSourcePartition 模板变量</li>
		 * <li>Client 实体对象（一个类，类属性，类操作）</li>
		 * <li>Supplier 实体对象（一个类，类属性，类操作）</li>
		 * <li>ClassDiagram 一个Class图</li>
		 * <li>InvocationRectangle 一个Class图中的图形化的区域</li>
		 * </ul>
		 *	示例：
		 * <pre>
		 * ITempletEngine engine = TempletEngineAccess.Engine;
		 * ITempletContext context = engine.CreateContext(UPID);
		 * context.ApplyFor = sourcepartition;
		 * context.Client = class;
		 * context.Supplier = class;
		 * context.ClassDiagram = diagram;
		 * context.InvocationRectangle = rectangle;
		 * if(engine.Compile(context))
		 * {
		 * 	engine.Execute(context);
		 * }
		 * </pre>
		 *
		 * @param sUPID 需要执行的模板的惟一标识
		 * @return ITempletContext 新的模板上下文对象
		 */
		public ITempletContext CreateContext(string sUPID)
		{
			// Load errors are kept inside the context instead of being thrown; the caller checks
			// IsLoaded or ErrorCount.
			TempletContext objContext = new TempletContext(sUPID);
			objContext.load();
			return objContext;
		}

		/**
		 * 编译给定的执行上下文对象
		 * 
		 * @param objContext 需要编译的执行上下文对象
		 * @return bool 返回真表示编译成功，否则表示失败
		 */
		public bool Compile(ITempletContext objContext)
		{
			TempletContext objImpl = objContext as TempletContext;
			return objImpl.compile();
		}

		/**
		 * 执行给定的执行上下文对象
		 * 
		 * @param objContext 需要执行的执行上下文对象
		 * @return bool 返回真表示执行成功，否则表示失败
		 */
		public bool Execute(ITempletContext objContext)
		{
			TempletContext objImpl = objContext as TempletContext;
			
			// The whole template runs as one batch through the transaction helper, so its model
			// changes form a single undoable change.
			bool bResult =  ModelAccess.getInstance().getTransactionHelper().ExecuteBatchProcess(new TempletBatch(objImpl), 1);

			return bResult;
		}

		/**
		 * 根据给定的代码设计模式的头部文件名生成TempletContext对象
		 * 
		 * @param sFileName 代码设计模式的头部文件名
		 * @return ITempletContext 新的模板上下文对象
		 */
		public ITempletContext CreateTemporaryContext(string sFileName)
		{
			// The empty id is replaced by the header's upid during load.
			TempletContext objContext = new TempletContext("");
      objContext.load(sFileName);
			return objContext;
		}

	#endregion
	}
}

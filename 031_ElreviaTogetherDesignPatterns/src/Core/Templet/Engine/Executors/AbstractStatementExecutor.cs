/*
 * Base for template statement executors. Execute runs the subclass's DoExecute; if it throws, the
 * exception is recorded as an Executor error on the statement's context and the result is false.
 * Next tells the running context where to continue, and by default that is the following
 * statement.
 */
using System;

using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Engine.Executors
{
	/**
	 * 语句执行器的抽象, 定义语句执行的逻辑过程
	 * 子类实现具体的执行方法。
	 */
	internal abstract class AbstractStatementExecutor
	{
	#region 抽象方法
		/**
		 * 具体执行的过程, 用于派生类中实现
		 * @return bool 返回真表示执行成功，否则表示执行失败
		 */
		protected abstract internal bool DoExecute();
	#endregion

	#region 私有数据
		/**
		 * 该执行器对应的模板语句
		 */
		private TempletStatement mobjStatement;
	#endregion

	#region 公有方法
		/**
		 * 构建指定类型的语句执行器的一个新实例
		 * @param objStatement 该执行器对应的模板语句
		 * @return  AbstractStatementExecutor 类的构造
		 */
		protected AbstractStatementExecutor(TempletStatement objStatement)
		{
			mobjStatement = objStatement;
		}

		/**
		 * 执行该语句
		 * @return bool 返回真表示执行成功，否则表示执行失败
		 */
		public bool Execute()
		{
			// Starts false so that a thrown exception leaves the result as failure. A false return
			// from DoExecute is passed through without adding an error here, so subclasses must
			// record their own errors.
			bool bResult = false;
			try
			{
				bResult = DoExecute();
			}
			catch(Exception objException)
			{
				mobjStatement.Context.appendError(
					TempletErrorType.Executor,
					DPResources.GetString("$error_exception"),
					objException.Message,
					objException.StackTrace);
				bResult = false;
			}
			return bResult;
		}

		/// <summary>
		/// Lets code that catches its own exceptions record them in the same form as the catch
		/// block in Execute.
		/// </summary>
		internal void appendError(System.Exception ex){
				mobjStatement.Context.appendError(
					TempletErrorType.Executor,
					DPResources.GetString("$error_exception"),
					ex.Message,
					ex.StackTrace);
		}

		/**
		 * 以后应该继续执行的语句的语句类型
		 * @return TempletNextStatement 后续语句的类型
		 */
		public virtual TempletNextStatement Next
		{
			// Subclasses override this to return Continue or End. TempletContext.execute then
			// jumps back to a foreach, or past an endforeach or endifdef, instead of advancing by
			// one.
			get
			{
				return TempletNextStatement.Next;
			}
		}

		/**
		 * 该执行器对应的模板语句
		 * @return TempletStatement 该执行器对应的模板语句
		 */
		protected TempletStatement Statement
		{
			get
			{
				return mobjStatement;
			}
		}
	#endregion
	}
}

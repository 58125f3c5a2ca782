/*
 * Closes a foreach block: executing it does nothing and always succeeds, and Next always tells the
 * engine to Continue.
 */
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Engine.Executors
{
	internal class EndForeachStatementExecutor : AbstractStatementExecutor
	{
		public EndForeachStatementExecutor(TempletStatement objStatement)
			: base(objStatement)
		{
			return;
		}

		protected internal override bool DoExecute()
		{
			return true;
		}

		public override TempletNextStatement Next {
			get { return TempletNextStatement.Continue; }
		}
	}
}

/*
 * Marks the end of an ifdef block; executing it does nothing and always reports success.
 */
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Engine.Executors
{
	internal class EndIfDefStatementExecutor : AbstractStatementExecutor
	{
		public EndIfDefStatementExecutor(TempletStatement objStatement)
			: base(objStatement)
		{
			;
		}

		protected internal override bool DoExecute()
		{
			return true;
		}
	}
}

using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Update
{
	/**
	 * Generates default node elements updaters.
	 */
	public class NodeUpdaterFactory : IUpdaterFactory
	{
		
		/**
		 * Creates new node updater.
		 * @see Elrevia.Together.DiagramBasics.Update.NodeUpdater
		 */
		public IElementUpdater createUpdater()
		{
			// Each call returns a new updater, so no state is shared between callers.
			return new NodeUpdater();
		}

	}
}

/*
 * Hands out a new OperationPropertyPerformer on every createPerformer call.
 */
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

namespace Elrevia.Together.EcoPerformers
{
	public class OperationPropertyPerformerFactory : PerformerFactory
	{
		public Performer createPerformer()
		{
			return new OperationPropertyPerformer();
		}
	}
}

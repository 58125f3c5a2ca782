/*
 * Hands the performer framework a new DependencyLinkDeletePerformer on every createPerformer call;
 * the factory keeps no state.
 */
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

namespace Elrevia.Together.EcoPerformers
{
	/// <summary>
	/// Summary description for DependencyLinkDeletePerformerFactory.
	/// </summary>
	public class DependencyLinkDeletePerformerFactory : PerformerFactory
	{
		public Performer createPerformer()
		{
			return new DependencyLinkDeletePerformer();
		}
	}
}

/*
 * Hands the performer framework a new ClassCreateAttributePerformer on every createPerformer call;
 * the factory keeps no state.
 */
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

namespace Elrevia.Together.EcoPerformers
{
	/// <summary>
	/// Summary description for ClassCreateAttributePerformerFactory.
	/// </summary>
	public class ClassCreateAttributePerformerFactory : PerformerFactory
	{
		public Performer createPerformer()
		{
			return new ClassCreateAttributePerformer();
		}
	}
}

/*
 * Creates the participant-editing performer for association links, returning a new
 * AssociationLinkPerformer on each createPerformer call.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.Model.View;

namespace Elrevia.Together.EcoPerformers
{
	/// <summary>
	/// Summary description for AssociationLinkPerformerFactory.
	/// </summary>
	public class AssociationLinkPerformerFactory : Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerFactory
	{
		public Performer createPerformer()
		{
			return new AssociationLinkPerformer();
		}
	}
	
	
}

/*
 * Creates the property performer for association links, returning a new
 * AssociationLinkPropertyPerformer from each createPerformer call so the link's properties are
 * read and written through the Eco association.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers; 
using Elrevia.Together.OpenAPI3.Model.View;
using Elrevia.Together.OpenAPI3.Model.Enums;



namespace Elrevia.Together.EcoPerformers
{
	/// <summary>
	/// Summary description for AssociationLinkPropertyPerformerFactory.
	/// </summary>
	public class AssociationLinkPropertyPerformerFactory : Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerFactory
	{
		public Performer createPerformer()
		{
                return new AssociationLinkPropertyPerformer();
		}
	}
	
	
}

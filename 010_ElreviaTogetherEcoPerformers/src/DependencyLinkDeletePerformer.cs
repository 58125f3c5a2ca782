using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.EcoPerformers
{
	/// <summary>
	/// Summary description for DependencyLinkDeletePerformer.
	/// </summary>
	public class DependencyLinkDeletePerformer : SciDeletePerformer
	{
		/// <summary>
		/// Dependency links can always be deleted.
		/// </summary>
		protected override bool DoCanDelete(Element objElement)
		{
			bool bRet = true;
			return bRet;
		}

		protected override bool DoDelete(Element objElement)
		{
			bool bRet = true;

			//Remove DocComment property here before entity is removed from model, otherwise it wounldn't be found.
			EcoElement objCodeModelElement = FindLinkParticipant(objElement, "Client");

			if (objCodeModelElement != null) 
			{
				// The link's properties live in the client's doc comment, keyed by the link UIN;
				// passing null clears them.
				SciUtils.SetDocCommentProperty(objCodeModelElement, objElement.getUniqueName().getUin(), null);
			}

			// Reports success even when no client code element was found.
			return bRet;
		}
	}
}

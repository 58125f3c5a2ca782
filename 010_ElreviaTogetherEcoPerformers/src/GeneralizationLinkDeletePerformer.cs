/*
 * Deletes an inheritance link by clearing the client class's SuperClass, but only when both link
 * participants resolve to EcoClass code elements; deletion is always allowed and always reports
 * success.
 */
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.EcoPerformers
{
	/// <summary>
	/// Summary description for GeneralizationLinkDeletePerformer.
	/// </summary>
	public class GeneralizationLinkDeletePerformer : SciDeletePerformer
	{
		public GeneralizationLinkDeletePerformer()
		{
		}

		protected override bool DoCanDelete(Element objElement)
		{
			bool bRet = true;
			return bRet;
		}

		protected override bool DoDelete(Element objElement)
		{
			bool bRet = true;

			EcoClass objClient = FindLinkParticipant(objElement, "Client") as EcoClass;
			EcoClass objSupplier = FindLinkParticipant(objElement, "Supplier") as EcoClass;

			// If either participant is not a class, the code is left as it is and true is still
			// returned.
			if(objClient != null && objSupplier != null)
			{
				objClient.SuperClass = null;
			}
			return bRet;
		}
	}
}

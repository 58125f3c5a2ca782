/*
 * Keeps a class's superclass in step with edits to a generalization link. Deleting the supplier
 * clears the superclass of the link's parent. Replacing a participant rewrites SuperClass or
 * SubClass on the EcoGeneralization behind the link. DoCanReplaceParticipant approves only
 * supplier replacements.
 */
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;

namespace Elrevia.Together.EcoPerformers
{
	/// <summary>
	/// Summary description for GeneralizationLinkPerformer.
	/// </summary>
	public class GeneralizationLinkPerformer : BasicLinkPerformer
	{
		public GeneralizationLinkPerformer()
		{
		}

		protected override bool DoDeleteParticipant(string sRole, Element objParticipant)
		{
			bool bRet = false;

			if ("Supplier".Equals(sRole))
			{
				// The link's parent is treated as the client class whose superclass is cleared.
				bRet = this.RemoveGeneralizationLink(this.TheLink.getParent(), objParticipant);
			}
			else
			{
				// Removing the client changes no code and still counts as success.
				bRet = true;
			}
			return bRet;
		}

		protected bool RemoveGeneralizationLink(Element objClient, Element objSupplier) 
		{
			bool bRet = true;
			
			EcoClass objCodeClient = EcoUtil.FindCodeElement(objClient) as EcoClass;
			EcoClass objCodeSupplier = EcoUtil.FindCodeElement(objSupplier) as EcoClass;

			// Clears the superclass only when one is set, and returns true whether or not anything
			// changed.
			if (objCodeClient != null && objCodeClient.SuperClass != null) 
			{
				objCodeClient.SuperClass = null;
			}

			return bRet;
		}

		protected override bool DoReplaceParticipant(string sRole, Element objOldParticipant, Element objNewParticipant)
		{

			EcoClass objOldEcoClass = (EcoClass)EcoHelperImpl.FindEcoElement(objOldParticipant);
			EcoClass objNewEcoClass = (EcoClass)EcoHelperImpl.FindEcoElement(objNewParticipant);
			EcoGeneralization objEcoGeneralization = (EcoGeneralization)EcoHelperImpl.FindEcoElement(this.TheLink);

			if("Supplier".Equals(sRole))
			{
				// A supplier change points the generalization at the new superclass; roles other
				// than Supplier and Client return false.
				objEcoGeneralization.SuperClass = objNewEcoClass;
				return true;
			}
			else if("Client".Equals(sRole))
			{
				objEcoGeneralization.SubClass = objNewEcoClass;
				return true;
			}
			else
			{
				return false;
			}
		}
		protected override bool DoCanReplaceParticipant(string sRole, Element objOldParticipant, Element objNewParticipant)
		{
			if (!this.HasParticipant(sRole, objOldParticipant))
			{
				return false;
			}
			if (objOldParticipant.Equals(objNewParticipant))
			{
				return false;
			}
			EcoClass objOldEcoClass = (EcoClass)EcoHelperImpl.FindEcoElement(objOldParticipant);
			EcoClass objNewEcoClass = (EcoClass)EcoHelperImpl.FindEcoElement(objNewParticipant);
			EcoGeneralization objEcoGeneralization = (EcoGeneralization)EcoHelperImpl.FindEcoElement(this.TheLink);
			if("Supplier".Equals(sRole))
			{
				// A new superclass is allowed only when the link resolves to a generalization and
				// the new participant resolves to a class. That class must not InheritsFrom the
				// current subclass and must have no Association.
				return objEcoGeneralization != null
					&& objNewEcoClass != null
					&& !objNewEcoClass.InheritsFrom(objEcoGeneralization.SubClass) 
					&& objNewEcoClass.Association == null;
			}
			else if("Client".Equals(sRole))
			{
				// Replacing the subclass is always refused.
				return false; //do not allow replace subClass
			}
			else
			{
				return false;
			}
		}
	}
}

/*
 * Handles participant edits on association links, working through the Eco association mapped from
 * TheLink. Removing either the Client or the Supplier participant deletes the whole association.
 * Replacing a participant rewires the Class of the matching association end, after the same
 * CanReplaceParticipant rules the can-check applies. Roles other than "Client" and "Supplier" are
 * refused.
 */
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.EcoPerformers
{

    /// <summary>
    /// Summary description for AssociationLinkPerformer.
    /// </summary>
    public class AssociationLinkPerformer : BasicLinkPerformer
    {
        public AssociationLinkPerformer()
        {
        }

        protected override bool DoDeleteParticipant(string sRole, Element objParticipant)
        {
            bool bResult = false;

            // Removing the supplier deletes the association only when the link has at least one
            // client participant; with none, nothing is deleted and false is returned.
            if ("Supplier".Equals(sRole))
            {
                Element objClient = null;
                OpenAPI3.Model.Enums.ElementEnumeration participants = TheLink.participants("Client");
                while (participants.hasMoreElements())
                {
                    objClient = participants.next();
                    // Only the first client is needed, so the loop stops after one element.
                    break;
                }

                if (objClient != null)
                {
                    bResult = RemoveAssociationLink(objClient);
                }
            }
            else if ("Client".Equals(sRole))
            {
                bResult = RemoveAssociationLink(objParticipant);
            }

            return bResult;
        }

        /// <summary>
        /// A new participant is refused in three cases: it is the association's link class, it is
        /// the class already at that end, or its ContainsName reports the end's current name. For
        /// example, moving an end named "orders" onto a class that reports "orders" fails.
        /// </summary>
        private bool CanReplaceParticipant(EcoAssociation ecoAssociation, EcoClass ecoNewParticipant, EcoAssociationEnd ecoOldAssociationEnd)
        {
            if (ecoNewParticipant == ecoAssociation.LinkClass)
                return false;
            if (ecoNewParticipant == ecoOldAssociationEnd.Class)
                return false;
            if (ecoNewParticipant.ContainsName(ecoOldAssociationEnd.Name))
                return false;
            return true;
        }

        protected override bool DoReplaceParticipant(string sRole, Element objOldParticipant, Element objNewParticipant)
        {
            EcoClass ecoOldParticipant = (EcoClass)EcoHelperImpl.FindEcoElement(objOldParticipant);
            EcoClass ecoNewParticipant = (EcoClass)EcoHelperImpl.FindEcoElement(objNewParticipant);
            EcoAssociation ecoAssociation =
                (EcoAssociation)EcoHelperImpl.FindEcoElement(TheLink);
            // The role picks which end's Class is changed; a refused or unknown role returns false
            // and leaves the association untouched.
            if ("Supplier".Equals(sRole))
            {
                if (CanReplaceParticipant(ecoAssociation, ecoNewParticipant, ecoAssociation.SupplierEnd))
                {
                    ecoAssociation.SupplierEnd.Class = ecoNewParticipant;
                    return true;
                }
            }
            else if ("Client".Equals(sRole))
            {
                if (CanReplaceParticipant(ecoAssociation, ecoNewParticipant, ecoAssociation.ClientEnd))
                {
                    ecoAssociation.ClientEnd.Class = ecoNewParticipant;
                    return true;
                }
            }
            return false;
        }

        protected override bool DoCanReplaceParticipant(string sRole, Element objOldParticipant, Element objNewParticipant)
        {
            // Replacement is considered only when the old element really fills sRole and differs
            // from the new one; otherwise the answer is false.
            if (HasParticipant(sRole, objOldParticipant) && !(objOldParticipant.Equals(objNewParticipant)))
            {
                EcoClass ecoOldParticipant = (EcoClass)EcoHelperImpl.FindEcoElement(objOldParticipant);
                EcoClass ecoNewParticipant = (EcoClass)EcoHelperImpl.FindEcoElement(objNewParticipant);
                EcoAssociation ecoAssociation = (EcoAssociation)EcoHelperImpl.FindEcoElement(TheLink);
                if ("Supplier".Equals(sRole))
                {
                    return CanReplaceParticipant(ecoAssociation, ecoNewParticipant, ecoAssociation.SupplierEnd);
                }
                else if ("Client".Equals(sRole))
                {
                    return CanReplaceParticipant(ecoAssociation, ecoNewParticipant, ecoAssociation.ClientEnd);
                }
            }
            return false;
        }


        /// <summary>
        /// Removes the association.
        /// </summary>
        protected bool RemoveAssociationLink(Element objClient)
        {
            bool bResult = true;

            EcoAssociation ecoLink =
                (EcoAssociation)EcoHelperImpl.FindEcoElement(TheLink);
            // The association is deleted whenever it is found; the result stays true even when no
            // Eco association matches TheLink.
            if (ecoLink != null)
            {
                ecoLink.Delete();
            }
            return bResult;
        }
    }

}

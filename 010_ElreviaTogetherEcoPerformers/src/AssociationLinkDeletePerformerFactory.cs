/*
 * Supplies the delete performer for association links and defines SciDeletePerformer, the base
 * delete behaviour that performer extends. The base maps a model element to its Eco code element
 * through EcoUtil. It reports the element deletable only when that element exists and its own
 * CanDelete agrees. It deletes the element and turns any exception into false. FindLinkParticipant
 * resolves one named role of a link to its Eco element for subclasses.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

namespace Elrevia.Together.EcoPerformers
{

    public class AssociationLinkDeletePerformerFactory : Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerFactory
    {
        /// <summary>
        /// Each call builds a new performer instance.
        /// </summary>
        public Performer createPerformer()
        {
            return new AssociationLinkDeletePerformer();
        }
    }

}

namespace Elrevia.Together.EcoPerformers.Basics
{
    using System;
    using Elrevia.Together.ModelBasics.BasicPerformers;
    using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.OpenAPI3.Model.Enums;
    using Elrevia.Together.OpenAPI3.Model.View;
    using ElementEnumeration = Elrevia.Together.OpenAPI3.Model.Enums.ElementEnumeration;

    /// <summary>
    /// Basic deletePlatform
    /// </summary>
    public class SciDeletePerformer : BasicDeletePerformer
    {
        /// <summary>
        /// Contructor
        /// </summary>
        public SciDeletePerformer()
        {
        }

        /// <summary>
        /// Verify that the element can be deleted.
        /// </summary>
        /// <param name="objElement"></param>
        /// <returns></returns>
        protected override bool DoCanDelete(Elrevia.Together.OpenAPI3.Model.Elements.Element objElement)
        {
            // Starts false, so an element with no Eco counterpart cannot be deleted.
            bool bDelete = false;

            Elrevia.Together.EcoSourceModel.EcoElement ecoElement = EcoUtil.FindCodeElement(objElement);
            if (ecoElement != null)
            {
                bDelete = ecoElement.CanDelete();
            }

            return bDelete;

        }

        /// <summary>
        /// Delete the element from model.
        /// </summary>
        /// <param name="objElement"></param>
        protected override bool DoDelete(Element objElement)
        {
            // Starts true: an element with no Eco counterpart is treated as already gone, while a
            // failing Delete yields false.
            bool bResult = true;

            Elrevia.Together.EcoSourceModel.EcoElement ecoElement = EcoUtil.FindCodeElement(objElement);
            if (ecoElement != null)
            {
                try
                {
                    ecoElement.Delete();
                }
                catch (Exception)
                {
                    bResult = false;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Find the eco element who is participant of the mapped link specified by sRole.
        /// </summary>
        /// <param name="objElement"></param>
        /// <param name="sRole"></param>
        /// <returns></returns>
        protected Elrevia.Together.EcoSourceModel.EcoElement FindLinkParticipant(Elrevia.Together.OpenAPI3.Model.Elements.Element objElement, String sRole)
        {
            Elrevia.Together.EcoSourceModel.EcoElement objParticipant = null;

            Elrevia.Together.OpenAPI3.Model.Elements.Entity objLink = objElement as Elrevia.Together.OpenAPI3.Model.Elements.Entity;
            if (objLink != null)
            {
                Elrevia.Together.OpenAPI3.Model.Enums.ElementEnumeration objParticipants = objLink.participants(sRole);
                // The participant is resolved only when exactly one element fills the role; zero
                // or several participants give null. For example, a role with two participants
                // returns null.
                if (objParticipants.getCount() == 1)
                {
                  objParticipant = EcoUtil.FindCodeElement( (Elrevia.Together.OpenAPI3.Model.Elements.Element) objParticipants.next());
                }
            }
            return objParticipant;
        }
    }


}

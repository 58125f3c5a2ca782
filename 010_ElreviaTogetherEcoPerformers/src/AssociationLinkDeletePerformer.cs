/*
 * Deletes association links from the model. The link element is mapped to its Eco counterpart,
 * which is asked whether it can be deleted and is then deleted; any exception from Delete becomes
 * a false result instead of propagating. Every link passes the preliminary DoCanDelete check.
 */
namespace Elrevia.Together.EcoPerformers
{
    using System;

    using Elrevia.Together.EcoPerformers.Basics;
    using Elrevia.Together.EcoSourceModel;
    using Elrevia.Together.OpenAPI3.Model.Elements;

    /// <summary>
    /// Association deletePlatform
    /// </summary>
    public class AssociationLinkDeletePerformer : SciDeletePerformer
    {
        /// <summary>
        /// Is Association allowed to be removed?
        /// </summary>
        /// <param name="objElement"></param>
        /// <returns></returns>
        protected override bool DoCanDelete(Element objElement)
        {
            bool bDelete = true;
            return bDelete;
        }

        /// <summary>
        /// Remove the association link from model.
        /// </summary>
        /// <param name="objElement"></param>
        protected override bool DoDelete(Element objElement)
        {
            bool bResult = true;

            EcoElement ecoLink = EcoHelperImpl.FindEcoElement(objElement);
            if (ecoLink != null)
            {
                // If the element has no Eco counterpart, it counts as deleted and the result is
                // true. If CanDelete refuses, false is returned and Delete is never attempted.
                bResult = ecoLink.CanDelete();
                if (bResult)
                {
                    try
                    {
                        ecoLink.Delete();
                    }
                    catch (Exception)
                    {
                        bResult = false;
                    }
                }
            }

            return bResult;
        }

    }




}

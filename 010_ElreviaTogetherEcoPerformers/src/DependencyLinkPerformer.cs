/*
 * Clears a dependency link's stored data when one of its participants is deleted. The link's
 * values are kept as doc-comment entries on the client's code element, keyed by the link's UIN, so
 * deleting either role ends by clearing that entry on the client.
 */
using System;
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;

namespace Elrevia.Together.EcoPerformers
{
	/// <summary>
	/// Summary description for DependencyLinkPerformer.
	/// </summary>
	public class DependencyLinkPerformer : BasicLinkPerformer
	{
		public DependencyLinkPerformer()
		{
		}

		protected override bool DoDeleteParticipant(string sRole, Element objParticipant)
		{
			bool bRet = false;

			if ("Supplier".Equals(sRole))
			{
				Element objClient = null;

				// Deleting the supplier still requires the client, so the first Client participant
				// is taken and the loop stops after one.
				ElementEnumeration clients = TheLink.participants("Client");
				while(clients.hasMoreElements())
				{
					objClient = clients.next();
					break;
				}

				if (objClient != null) 
				{
					bRet = this.RemoveDependencyLink(objClient, this.TheLink);
				}
			}
			else if ("Client".Equals(sRole))
			{
				bRet = this.RemoveDependencyLink(objParticipant, this.TheLink);
			}

			return bRet;
		}

		protected bool RemoveDependencyLink(Element objClient, Element objLink) 
		{
			// bRet starts as true, so success is reported even when the link or the client's code
			// element is missing.
			bool bRet = true; 

			if (objLink != null) 
			{
				EcoElement objCodeClient = EcoUtil.FindCodeElement(objClient);
				if (objCodeClient != null) 
				{
					SciUtils.SetDocCommentProperty(objCodeClient, objLink.getUniqueName().getUin(), null);
					bRet = true;
				}
			}

			return bRet;
		}
	}
}

/*
 * Reads and writes the properties of a dependency link. Client and Supplier resolve to the names
 * of the participants' code elements. Label, the two roles and stereotype are stored as
 * doc-comment properties on the client's code element under the link's UIN. Only those four can be
 * written, and SciPropConverter converts stereotype text on the way in and on the way out.
 */
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.Model.Elements;
using System;

namespace Elrevia.Together.EcoPerformers
{
	/// <summary>
	/// Summary description for DependencyLinkPropertyPerformer.
	/// </summary>
	public class DependencyLinkPropertyPerformer : SciPropertyPerformer
	{
		public DependencyLinkPropertyPerformer()
		{
		}

		protected override string DoGetValue(Element objElement, string sPropertyName)
		{
			string sValue = "";
			Entity objEntity = objElement as Entity;
			string sLinkDsID = objElement.getUniqueName().getUin();
			// An element that is not an entity gives an empty string for every property.
			if (objEntity == null)
			{
				return sValue;
			}
			EcoElement objCodeClient = null;
			switch (sPropertyName)
			{
				case "$name":
					sValue = objEntity.getUniqueName().getName();
					break;
				case "Client":
					objCodeClient = this.FindCodeParticipant(objElement, "Client");
					if (objCodeClient != null)
					{
						sValue = objCodeClient.Name;
					}
					break;
				case "Supplier":
					objCodeClient = this.FindCodeParticipant(objElement, "Supplier");
					if (objCodeClient != null)
					{
						sValue = objCodeClient.Name;	
					}
					break;

				case "@label":
				case "@clientRole":
				case "@supplierRole":
					objCodeClient = this.FindCodeParticipant(objElement, "Client");
					if (objCodeClient != null)
					{
						sValue = SciUtils.GetDocCommentProperty(objCodeClient, sLinkDsID, sPropertyName);
					}
					break;
				case "@stereotype":
					objCodeClient = this.FindCodeParticipant(objElement, "Client");
					if (objCodeClient != null)
					{
						sValue = SciUtils.GetDocCommentProperty(objCodeClient, sLinkDsID, sPropertyName);
						// The stored text is converted back to link-stereotype form, the reverse
						// of the LinkStereotype2Str step in DoSetValue.
						sValue = SciPropConverter.getInstance().Str2LinkStereotype(sValue);
					}
					break;
			}
			return sValue;
		}

		protected override bool DoCanSetValue(string sPropertyName, string sPropValue, Element objElement)
		{
			// Accepts every property and value without checking them.
			bool bRet = true;

			int nPValueLen = sPropValue.Trim().Length;

			return bRet;
		}

		protected override bool DoSetValue(string sPropName, string sPropValue, Element objElement)
		{
			bool bRet = false;
			string sTrimmedValue = sPropValue.Trim();
			EcoElement objCodeClient = this.FindCodeParticipant(objElement, "Client");

			// Without a client code element there is nowhere to store the value, so nothing is
			// written and false is returned.
			if (objCodeClient == null)
			{
				return bRet;
			}
			// An exception from the conversion or the store is caught, and the result stays false.
			try
			{
				string sLinkDsID = objElement.getUniqueName().getUin();
				switch (sPropName)
				{
					case "@label":
					case "@clientRole":
					case "@supplierRole":
						bRet = SciUtils.SetDocCommentProperty(objCodeClient, sLinkDsID, sPropName, sTrimmedValue);
						break;
					case "@stereotype":
						sTrimmedValue = SciPropConverter.getInstance().LinkStereotype2Str(sTrimmedValue);
						bRet = SciUtils.SetDocCommentProperty(objCodeClient, sLinkDsID, sPropName, sTrimmedValue);
						break;
				}
			}
			catch(Exception ex)
			{
				//goto next
			}
			return bRet;
		}
	}
}

/*
 * Reads the name, Client and Supplier properties of a link element, and never lets them be set.
 * The metaclass of the link's parent chooses the source. Under an Actor or Use Case, names come
 * from the model's own link participants. Otherwise they come from the Client or Supplier code
 * participant in the eco model.
 */
using System;
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.EcoPerformers
{
	public class GeneralizationLinkPropertyPerformer : SciPropertyPerformer
	{
		public GeneralizationLinkPropertyPerformer()
			: base()
		{
		
		}

		protected override string DoGetValue(Element objElement, string sPropertyName)
		{
			Entity entity = objElement as Entity;
			// Elements that are not Entities have no readable properties, so every request returns
			// an empty string.
			if (entity==null) return "";

			string parentMetaClass = ((Element)objElement.getParent()).getUniqueName().getMetaclass();
			string sPropValue = "";

			if (parentMetaClass.Equals("Actor") || parentMetaClass.Equals("Use Case")) 
			{
				sPropValue = GetUseCaseDiagramLinkPropertyValue(objElement, sPropertyName);
			}
			else
			{
				// On the code path, $name reports the supplier's name: a link whose supplier code
				// element is Base shows Base. Any other property name returns an empty string
				// here.
				if ("$name".Equals(sPropertyName)) 
				{
					EcoElement ecoElement = FindCodeParticipant(objElement, "Supplier");
					if (ecoElement != null) sPropValue = ecoElement.Name;
				}
				else if ("Client".Equals(sPropertyName)) 
				{
					EcoElement ecoElement = FindCodeParticipant(objElement, "Client");
					if (ecoElement != null) sPropValue = ecoElement.Name;
				}
				else if ("Supplier".Equals(sPropertyName))
				{
					EcoElement ecoElement = FindCodeParticipant(objElement, "Supplier");
					if (ecoElement != null) sPropValue = ecoElement.Name;
				}
			}
			return sPropValue;
		}

		private string GetUseCaseDiagramLinkPropertyValue(Element objElement, string sPropertyName) 
		{
			string sPropValue = "";

			if ("$name".Equals(sPropertyName)) 
			{
				sPropValue = objElement.getUniqueName().getName();
			}
			else if ("Client".Equals(sPropertyName)) 
			{
				Element ecoElement = GetLinkParticipant(objElement, "Client");
				if (ecoElement != null) sPropValue = ecoElement.getUniqueName().getName();
			}
			else if ("Supplier".Equals(sPropertyName))
			{
				Element ecoElement = GetLinkParticipant(objElement, "Supplier");
				if (ecoElement != null) sPropValue = ecoElement.getUniqueName().getName();
			}
			else
			{
				// Only the Actor and Use Case path hands unknown property names to the base
				// performer.
				sPropValue = base.DoGetValue(objElement, sPropertyName);
			}

			return sPropValue;
		}

		/// <summary>
		/// Link properties are read-only: both the check and the set refuse every property.
		/// </summary>
		protected override bool DoCanSetValue(string sPropertyName, string sPropValue, Element objElement)
		{
			return false;
		}

		protected override bool DoSetValue(string sPropName, string sPropValue, Element objElement)
		{
			return false;
		}
	}
}

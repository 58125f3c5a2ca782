/*
 * Writes the type text of a model element: SetProperty maps the entity to its SCI counterpart and
 * sets a method's return type or a variable's type.
 */
using System;
using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns.Core.Code
{
	public class TypeName : PropertyProvider
	{
		public override string[] Metaclasses
		{
			get
			{
				return new string[] {"Operation", "Attribute", "Property"};
			}
		}


		public override string PropertyName
		{
			get 
			{
				return "TypeName";
			}
		}


		public override bool SetProperty(Entity entity, string propertyValue)
		{
			SciElement sciEntity = SciModelBridge.FindSciElement(entity);
	
			if(sciEntity != null)
			{
				if(sciEntity is SciMethod)
				{
					SciMethod sciMethod = (SciMethod)sciEntity;

					sciMethod.ReturnType.SetText(propertyValue);
					return true;

				}
				else if(sciEntity is SciVariable)
				{
					SciVariable sciAttr = sciEntity as SciVariable;
					sciAttr.Type.SetText(propertyValue);
					return true;
				}
			}
			// Reached when no SCI element exists or it is neither a method nor a variable, so the
			// caller sees the type as not set.
			return false;
		}
	}
}

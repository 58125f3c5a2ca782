/*
 * Accumulates pattern parameters on Pattern entities: each write appends to whatever GetProperty
 * currently returns. A non-empty current value V and a new value N are stored as "V;N". When the
 * call comes through PropertyFactory, a value equal to the current one is not appended, because
 * the factory returns early.
 */
namespace Elrevia.Together.DesignPatterns.Core.Code
{
	using System;
	using Elrevia.Together.OpenAPI3.Model;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.SCI;
	using Elrevia.SCI;


/// <summary>class PatternParameters 
/// </summary>
public class PatternParameters : PropertyProvider
{
	public override string[] Metaclasses
	{
		get	
		{
			return new string[]{"Pattern"};
		}
	}

	public override string PropertyName
	{
		get	
		{
			return "PatternParameters";
		}
	}

	public override bool  SetProperty(Entity entity, string propertyValue)
	{
		String val = GetProperty(entity);
		if (val != null && val.Length>0)
			entity.setPropertyValue(PropertyName,val+";"+propertyValue);
		else
			entity.setPropertyValue(PropertyName,propertyValue);
		return true;
	}

}
}

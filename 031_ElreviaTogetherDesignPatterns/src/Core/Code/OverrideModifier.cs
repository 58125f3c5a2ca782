/*
 * Reports the override modifier, preferring the code element's own override flag and falling back
 * to the base text scan when reading that flag throws.
 */
namespace Elrevia.Together.DesignPatterns.Core.Code
{
	using System;
	using Elrevia.Together.OpenAPI3.Model;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.SCI;
	using Elrevia.SCI;

	/// <summary>class OverrideModifier 
/// </summary>

public class OverrideModifier : Modifier
{
	protected internal override string CodeModifier
	{
		get	
		{
			return "override";
		}
	}

	public override string PropertyName
	{
		get	
		{
			return "Override";
		}
	}

	public override string GetProperty(Entity entity)
	{
		SciElement element = SciModelBridge.FindSciElement(entity);
		if (element != null)
		{
			try{
				if(element.SciProperties[SciProperty.OVERRIDE_MODIFIER])
					return "1";
				else
					return "0";
			}catch(Exception)
			{
			}
		}
		// Also reached when no code element exists, in which case the base returns null.
		return base.GetProperty(entity);
	}
}
}
